/*
 * Drives the generator end to end through its forms. Each test builds a throwaway SQLite server
 * folder from DDL, logs in through ConnectionForm, picks the shop database in frmMain, ticks
 * tables and clicks the buttons. It then checks the messages each click yields, the scripts
 * written as <table>(dbo).sql and the batches logged to shop.executed.sql. Shop covers identity,
 * timestamp, ntext, required and optional foreign keys and an index. Staff covers a
 * self-reference, two keys to one table, a composite key and names with spaces.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Generator;
using Microsoft.SqlServer.Management.Smo;
using Mono.Data.Sqlite;
using Xunit;

public class GeneratorTests
{
    /// <summary>
    /// Orders.CustomerId is NOT NULL and RegionId is not, so the two keys test inner against left
    /// joins. The identity OrderId and the timestamp RowVer must stay out of insert and update.
    /// Doc's ntext Body turns off ROW_NUMBER paging, and IX_Orders_Total adds a select by Total.
    /// </summary>
    static readonly string[] Shop =
    {
        "CREATE TABLE Customer (CustomerId int IDENTITY(1,1) PRIMARY KEY, Name nvarchar(50) NOT NULL)",
        "CREATE TABLE Region (RegionId uniqueidentifier PRIMARY KEY, Title varchar(20) NOT NULL)",
        "CREATE TABLE Orders (OrderId int IDENTITY(1,1) PRIMARY KEY, CustomerId int NOT NULL REFERENCES Customer(CustomerId), RegionId uniqueidentifier REFERENCES Region(RegionId), Total decimal(18,2) NOT NULL, RowVer timestamp)",
        "CREATE INDEX IX_Orders_Total ON Orders(Total)",
        "CREATE TABLE Doc (DocId int PRIMARY KEY, Body ntext)"
    };

    /// <summary>
    /// Employee refers to itself through ManagerId and twice to Country. Shelf has a two-column key
    /// that Bin refers to as a whole. [Order Line] and [Unit Price] have spaces that must be
    /// bracketed.
    /// </summary>
    static readonly string[] Staff =
    {
        "CREATE TABLE Country (Code nvarchar(3) PRIMARY KEY, Name nvarchar(50) NOT NULL)",
        "CREATE TABLE Employee (EmployeeId int IDENTITY(1,1) PRIMARY KEY, ManagerId int REFERENCES Employee(EmployeeId), HomeCode nvarchar(3) NOT NULL REFERENCES Country(Code), WorkCode nvarchar(3) REFERENCES Country(Code), Name varchar(40) NOT NULL)",
        "CREATE INDEX IX_Employee_Name ON Employee(Name)",
        "CREATE TABLE Shelf (Aisle int, Bay int, Label nvarchar(10), PRIMARY KEY (Aisle, Bay))",
        "CREATE TABLE Bin (BinId int IDENTITY(1,1) PRIMARY KEY, Aisle int NOT NULL, Bay int NOT NULL, FOREIGN KEY (Aisle, Bay) REFERENCES Shelf(Aisle, Bay))",
        "CREATE TABLE [Order Line] (LineId int IDENTITY(1,1) PRIMARY KEY, [Unit Price] decimal(18,2) NOT NULL)"
    };

    /// <summary>
    /// A new server folder holding the database name.db made from the statements.
    /// </summary>
    static string NewServer(string name, params string[] ddl)
    {
        // A fresh GUID-named folder per call keeps tests from seeing each other's .db, .sql or
        // executed.sql files. This folder, not a host name, is what the connection's Data Source
        // carries.
        string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        using (SqliteConnection db = new SqliteConnection("Data Source=" + Path.Combine(folder, name + ".db")))
        {
            db.Open();
            foreach (string sql in ddl)
                new SqliteCommand(sql, db).ExecuteNonQuery();
        }
        return folder;
    }

    static frmMain Connect(string folder)
    {
        ConnectionForm login = new ConnectionForm();
        login.Show();
        // Only the server is filled in, so the blank login takes the integrated-security branch
        // and the password box is never read.
        Ui.Get<TextBox>(login, "txtServer").Text = folder;
        Ui.Get<Button>(login, "btnConnect").PerformClick();
        Assert.False(login.Visible);
        // The main window is found as the single form owned by the login, which holds because
        // ConnectionForm shows it with itself as owner.
        return (frmMain)login.OwnedForms.Single();
    }

    static void ShowTables(frmMain main)
    {
        // The database name is fixed to shop, so every test that reaches the table list builds its
        // server under that name, Staff included.
        Ui.Get<ComboBox>(main, "cboDatabaseList").SelectedItem = "shop";
        Ui.Get<Button>(main, "btnRefresh").PerformClick();
    }

    /// <summary>
    /// Connects, ticks every table and generates into the server folder; returns the messages.
    /// </summary>
    static string[] Generate(string folder, out frmMain main)
    {
        main = Connect(folder);
        ShowTables(main);
        Ui.Get<CheckBox>(main, "cbSelectAll").Checked = true;
        // Pointing the output at the server folder puts the scripts beside shop.db, where Script
        // and the assertions read them.
        main.txtFolderPath.Text = folder;
        return Ui.Answer(Ui.Get<Button>(main, "btnGenerate").PerformClick).ToArray();
    }

    static string Script(string table, string[] ddl = null)
    {
        frmMain main;
        string folder = NewServer("shop", ddl ?? Shop);
        Generate(folder, out main);
        // Each table's script is named after the table and its schema, for example Orders(dbo).sql
        // or Order Line(dbo).sql.
        return File.ReadAllText(Path.Combine(folder, table + "(dbo).sql"));
    }

    [Fact]
    public void ConnectOpensMainWindowListingTheDatabases()
    {
        string folder = NewServer("shop", Shop);
        // The copy adds a second database. The expected order, archive then shop, follows the
        // stub's sort of the file names.
        File.Copy(Path.Combine(folder, "shop.db"), Path.Combine(folder, "archive.db"));

        frmMain main = Connect(folder);

        Assert.True(main.Visible);
        Assert.Equal(new[] { "archive", "shop" }, Ui.Get<ComboBox>(main, "cboDatabaseList").Items.Cast<string>());
        // The folder box starts at '.' before anything is generated.
        Assert.Equal(".", main.txtFolderPath.Text);
    }

    [Fact]
    public void ShowTablesListsEachTableAndSelectAllTicksAndUnticksThem()
    {
        frmMain main = Connect(NewServer("shop", Shop));
        ShowTables(main);
        CheckedListBox tables = Ui.Get<CheckedListBox>(main, "clbTables");
        CheckBox all = Ui.Get<CheckBox>(main, "cbSelectAll");

        // Items read Name(schema), sorted by name.
        Assert.Equal(new[] { "Customer(dbo)", "Doc(dbo)", "Orders(dbo)", "Region(dbo)" }, tables.Items.Cast<string>());
        all.Checked = true;
        Assert.Equal(4, tables.CheckedItems.Count);
        all.Checked = false;
        Assert.Empty(tables.CheckedItems);
    }

    [Fact]
    public void GenerateWritesOneScriptPerTableWithAllSixKinds()
    {
        string folder = NewServer("shop", Shop);
        frmMain main;

        Assert.Equal(new[] { "Stored Procedures Generated Successfully." }, Generate(folder, out main));

        Assert.Equal(new[] { "Customer(dbo).sql", "Doc(dbo).sql", "Orders(dbo).sql", "Region(dbo).sql" },
            Directory.GetFiles(folder, "*.sql").Select(Path.GetFileName).OrderBy(f => f));
        string orders = File.ReadAllText(Path.Combine(folder, "Orders(dbo).sql"));
        // The search starts again at each match, so the loop checks that these parts appear in
        // this order, not merely that they appear.
        int at = 0;
        foreach (string part in new[] { "USE shop", "CREATE PROCEDURE [dbo].[OrdersSelectAll]", "ROW_NUMBER()OVER",
            "JOIN [dbo].[Customer]", "[dbo].[OrdersSelectByRegionId]", "[dbo].[OrdersSelectByCustomerId]",
            "[dbo].[OrdersSelectByTotal]", "[dbo].[OrdersSelectByOrderId]", "[dbo].[OrdersInsert]",
            "[dbo].[OrdersUpdate]", "[dbo].[OrdersDelete]" })
        {
            at = orders.IndexOf(part, at, StringComparison.Ordinal);
            Assert.True(at >= 0, part);
        }
        // The execute button is usable after a successful generate; the execute test checks that
        // it is turned off again once the scripts have run.
        Assert.True(Ui.Get<Button>(main, "btnExe").Enabled);
    }

    [Fact]
    public void ExecuteSendsTheScriptsToTheServer()
    {
        string folder = NewServer("shop", Shop);
        frmMain main;
        Generate(folder, out main);

        Assert.Equal(new[] { "All stored procedure execute in SQL" }, Ui.Answer(Ui.Get<Button>(main, "btnExe").PerformClick));

        string executed = File.ReadAllText(Path.Combine(folder, "shop.executed.sql"));
        // The stub ends every batch with a GO line, so this text shows that OrdersInsert began a
        // batch of its own after a GO in the script.
        Assert.Contains("GO\nCREATE PROCEDURE [dbo].[OrdersInsert]", executed);
        Assert.False(Ui.Get<Button>(main, "btnExe").Enabled);
    }

    [Fact]
    public void MistakesGetTheCodesOwnAnswers()
    {
        frmMain main = Connect(NewServer("shop", Shop));

        Assert.Equal(new[] { "please select one database" }, Ui.Answer(Ui.Get<Button>(main, "btnRefresh").PerformClick));
        ShowTables(main);
        Assert.Equal(new[] { " Please select a Table and Store Procedure Type " }, Ui.Answer(Ui.Get<Button>(main, "btnGenerate").PerformClick));
        // txtFolderPath still holds '.', so this looks in the working directory for scripts that
        // the refused click must not have written.
        Assert.Empty(Directory.GetFiles(main.txtFolderPath.Text, "*(dbo).sql"));
    }

    [Fact]
    public void ParameterStringsFollowTheColumnType()
    {
        // Each column tests one branch of the parameter text: precision with scale, precision
        // alone, three -1 MAX lengths, xml, and date as a type the code rejects.
        string folder = NewServer("types", "CREATE TABLE T (a decimal(18,2), b decimal(10), c nvarchar(-1), d varbinary(-1), e varchar(-1), x xml, t date)");
        ColumnCollection columns = Base.CurrentServer(new SqlConnectionStringBuilder { DataSource = folder }.ConnectionString)
            .Databases["types"].Tables["T", "dbo"].Columns;

        Assert.Equal(new[] { "@a decimal(18, 2)", "@b decimal(10)", "@c nvarchar(Max)", "@d varbinary(Max)", "@e varchar(Max)", "@x Xml" },
            columns.Take(6).Select(Assistant.CreateParameterString));
        Exception unknown = Assert.Throws<Exception>(() => Assistant.CreateParameterString(columns["t"]));
        Assert.Equal("Invalid SQL Server data type specified: date", unknown.Message);
    }

    [Fact]
    public void TableWithNtextColumnGetsNoRowNumber()
    {
        string doc = Script("Doc");

        Assert.Contains("can not use Row_Number()", doc);
        Assert.DoesNotContain("ROW_NUMBER()", doc);
    }

    [Fact]
    public void IdentityAndTimestampColumnsAreLeftOutOfInsertAndUpdate()
    {
        string orders = Script("Orders");

        // Insert takes only CustomerId, RegionId and Total, since OrderId is identity and RowVer
        // is timestamp, while VALUES carries a fourth entry, DEFAULT.
        Assert.Contains("[dbo].[OrdersInsert]\n\n@CustomerId int,\n@RegionId uniqueidentifier,\n@Total decimal(18, 2)\n\n AS\n", orders);
        Assert.Contains("VALUES \n(\n\t@CustomerId,\n\t@RegionId,\n\t@Total,\n\tDEFAULT\n )\n\n SELECT Scope_Identity()", orders);
        // Update takes the key @OrderId to find the row but sets only the three other writable
        // columns.
        Assert.Contains("[dbo].[OrdersUpdate]\n@OrderId int, \n@CustomerId int, \n@RegionId uniqueidentifier, \n@Total decimal(18, 2) \n\n AS", orders);
        Assert.Contains("SET \n\n\t[dbo].[Orders].[CustomerId] = @CustomerId,\n\t[dbo].[Orders].[RegionId] = @RegionId,\n\t[dbo].[Orders].[Total] = @Total\n\t\n WHERE", orders);
    }

    [Fact]
    public void NullableForeignKeyJoinsLeftAndRequiredOneInner()
    {
        string orders = Script("Orders");

        Assert.Contains(" INNER JOIN [dbo].[Customer] ON  [dbo].[Customer].[CustomerId] = [dbo].[Orders].[CustomerId] ", orders);
        Assert.Contains(" LEFT  JOIN [dbo].[Region] ON  [dbo].[Region].[RegionId] = [dbo].[Orders].[RegionId] ", orders);
    }

    [Fact]
    public void RegeneratingAfterAFailedRunWritesEachProcedureOnce()
    {
        string folder = NewServer("shop", Shop);
        frmMain main;
        Generate(folder, out main);
        Button generate = Ui.Get<Button>(main, "btnGenerate");
        // The second click writes into a folder that does not exist, so it fails. The third click,
        // back in the real folder, must still put CustomerSelectAll in the script only once.
        main.txtFolderPath.Text = Path.Combine(folder, "missing");
        Ui.Answer(generate.PerformClick);
        main.txtFolderPath.Text = folder;

        Assert.Equal(new[] { "Stored Procedures Generated Successfully." }, Ui.Answer(generate.PerformClick));

        Assert.Equal(1, Count(File.ReadAllText(Path.Combine(folder, "Customer(dbo).sql")), "CREATE PROCEDURE [dbo].[CustomerSelectAll]"));
    }

    [Fact]
    public void NamesWithSpacesAreBracketed()
    {
        // The table name with a space also gives the file name: Order Line(dbo).sql.
        string line = Script("Order Line", Staff);

        Assert.Contains("THEN [dbo].[Order Line].[Unit Price] END DESC", line);
        Assert.Contains(" FROM [dbo].[Order Line]", line);
    }

    [Fact]
    public void KeyAndIndexParametersKeepTheirLength()
    {
        string employee = Script("Employee", Staff);

        // HomeCode is a foreign key and Name is indexed; both parameters keep their declared
        // lengths, (3) and (40).
        Assert.Contains("[dbo].[EmployeeSelectByHomeCode]\n\n@HomeCode nvarchar(3),\n", employee);
        Assert.Contains("[dbo].[EmployeeSelectByName]\n\n@Name varchar(40) \n AS", employee);
    }

    [Fact]
    public void TableJoinedTwiceIsAliasedAndCompositeKeyJoinsOnce()
    {
        string employee = Script("Employee", Staff);
        string bin = Script("Bin", Staff);

        // Employee joins itself through ManagerId and so needs the alias Employee2. Of the two
        // keys to Country, only HomeCode's join is aliased, as Country1. Columns taken from joined
        // rows use those aliases, as the Name lines below check.
        Assert.Equal(6, Count(employee, "JOIN [dbo].[Employee] AS [Employee2] ON  [Employee2].[EmployeeId] = [dbo].[Employee].[ManagerId] "));
        Assert.Equal(6, Count(employee, "JOIN [dbo].[Country] AS [Country1] ON  [Country1].[Code] = [dbo].[Employee].[HomeCode] "));
        Assert.Equal(6, Count(employee, "JOIN [dbo].[Country] ON  [dbo].[Country].[Code] = [dbo].[Employee].[WorkCode] "));
        Assert.Contains("\t[Employee2].[Name]\n FROM [dbo].[Employee]", employee);
        Assert.Contains("THEN [Country1].[Name] END DESC", employee);
        // Bin's two-column key to Shelf gives one join with both column pairs joined by AND. The
        // total of three ' JOIN ' hits shows that no extra join per column is made.
        Assert.Equal(3, Count(bin, "INNER JOIN [dbo].[Shelf] ON  [dbo].[Shelf].[Aisle] = [dbo].[Bin].[Aisle]  AND [dbo].[Shelf].[Bay] = [dbo].[Bin].[Bay] "));
        Assert.Equal(3, Count(bin, " JOIN "));
    }

    static int Count(string text, string part)
    {
        // Occurrences are the pieces minus one. For example, 'aXbXc' split on 'X' gives three
        // pieces, so two matches.
        return text.Split(new[] { part }, StringSplitOptions.None).Length - 1;
    }
}
