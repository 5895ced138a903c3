using Microsoft.SqlServer.Management.Smo;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace Generator
{
    public partial class frmMain : Form
    {
        #region fields

        /// <summary>
        /// True after a fully successful generation and false after a failed one; it enables
        /// Execute.
        /// </summary>
        bool generated = false;
        /// <summary>
        /// One builder per procedure kind, reused for every table and emptied after each file is
        /// written or a table fails.
        /// </summary>
        StringBuilder selectAll = new StringBuilder();
        StringBuilder getByFk = new StringBuilder();
        StringBuilder getByIndex = new StringBuilder();
        StringBuilder Insert = new StringBuilder();
        StringBuilder update = new StringBuilder();
        StringBuilder delete = new StringBuilder();

        public Server server { get; set; }
        private string SelectedDbName { get; set; }
        private Table SelectedTable { get; set; }
        /// <summary>
        /// Schema and name, each in brackets, joined with a dot.
        /// </summary>
        private string SelectedTableFullName { get { return "[" + SelectedTable.Schema + "].[" + SelectedTable.Name + "]"; } }
        private string spBody { get; set; }
        private string allSP { get; set; }
        /// <summary>
        /// Length of the last table's script only, not of allSP.
        /// </summary>
        public int spLength { get; set; }

        #endregion

        public frmMain()
        {
            InitializeComponent();
        }

        private void frmMain_Load(object sender, EventArgs e)
        {
            // The initial output folder comes from the FilePath application setting.
            txtFolderPath.Text = Assistant.GetAppSettingValue("FilePath");
            // This form expects a ConnectionForm as its Owner; any other owner makes this cast
            // throw.
            server = ((ConnectionForm)Owner).CurrentServer;
            // Select-all stays disabled until a table list is loaded.
            cbSelectAll.Enabled = false;
            foreach (Database db in server.Databases)
            {
                cboDatabaseList.Items.Add(db.Name);
            }
        }

        private void btnGenerate_Click(object sender, EventArgs e)
        {
            // Needs at least one checked table and at least one procedure type.
            if (clbTables.CheckedItems.Count > 0 && (cbGetAll.Checked || cbGetByF.Checked || cbGetByIndex.Checked || cbInsert.Checked || cbDelete.Checked || cbUpdate.Checked))
            {
                progressMain.Visible = true;
                progressMain.Minimum = 0;
                progressMain.Maximum = clbTables.CheckedItems.Count;
                // Starts at 1 and moves one step per table written.
                progressMain.Value = 1;
                progressMain.Step = 1;
                // The form is disabled while generating, so no input reaches it mid-loop. CreateSP
                // catches its own exceptions, so the next line always runs.
                Enabled = false;
                CreateSP();
                Enabled = true;
                btnExe.Enabled = generated;
            }
            else
                MessageBox.Show(" Please select a Table and Store Procedure Type ");
        }

        private void CreateSP()
        {
            // Only emptiness is checked here; a path that does not exist fails when the first file
            // is opened.
            if (txtFolderPath.Text.Trim() == "")
                MessageBox.Show("Please Select the Path");
            else
            {
                try
                {
                    // To get all the selected table in the CheckedListBox  
                    for (int i = 0; i < clbTables.CheckedItems.Count; i++)
                    {
                        //Extract Table Name and Schema Name
                        string itemName = clbTables.CheckedItems[i].ToString();
                        // Splits the "Name(Schema)" label built in btnRefresh_Click. LastIndexOf
                        // keeps a '(' inside the table name in the table part. For "Orders(dbo)",
                        // lIndexBracket is 6 and rIndexBracket is 10, which gives schema "dbo" and
                        // table "Orders".
                        int lIndexBracket = itemName.LastIndexOf('(');
                        int rIndexBracket = itemName.LastIndexOf(')');
                        string schemaName = itemName.Substring(lIndexBracket + 1, rIndexBracket - lIndexBracket - 1);
                        string tableName = itemName.Substring(0, lIndexBracket);

                        //To get the fields of SelectedTable
                        SelectedTable = server.Databases[SelectedDbName].Tables[tableName, schemaName];

                        string path = txtFolderPath.Text.Trim();


                        //Write all the Procedures together in one file
                        string fileName = string.Format("{0}\\{1}{2}", path, itemName, ".sql");

                        spSelectAll(tableName);
                        spGetByFK();
                        spGetByIndexes();
                        spInsert();
                        spUpdate();
                        spDelete();

                        StreamWriter sw = new StreamWriter(fileName, false);
                        // The order of concatenation fixes the order of procedures in the file:
                        // select all, by foreign key, by index, insert, update, delete.
                        spBody = selectAll.ToString() + getByFk.ToString() + getByIndex.ToString() + Insert.ToString() + update.ToString() + delete.ToString();
                        spLength = spBody.Length;
                        // allSP is only ever appended to, so it holds every script generated since
                        // the form opened. btnExe_Click sends all of it.
                        allSP += spBody;
                        sw.WriteLine(spBody);
                        sw.Close();
                        sw.Dispose();
                        // Each builder is emptied after its file is written, so the next table
                        // starts from empty text. Setting Capacity to 0 after Length reaches 0
                        // also releases the grown buffer.
                        selectAll.Remove(0, selectAll.Length);
                        selectAll.Capacity = 0;
                        getByFk.Remove(0, getByFk.Length);
                        getByFk.Capacity = 0;
                        getByIndex.Remove(0, getByIndex.Length);
                        getByIndex.Capacity = 0;
                        Insert.Remove(0, Insert.Length);
                        Insert.Capacity = 0;
                        update.Remove(0, update.Length);
                        update.Capacity = 0;
                        delete.Remove(0, delete.Length);
                        delete.Capacity = 0;
                        progressMain.PerformStep();
                    }
                    MessageBox.Show("Stored Procedures Generated Successfully.");
                    // Set only after every checked table is written. It enables Execute in
                    // btnGenerate_Click; a failed run sets it back to false.
                    generated = true;
                    progressMain.ResetText();
                }
                catch (Exception ex)
                {
                    // Any exception stops the loop. Files already written for earlier tables stay,
                    // Execute stays off, and the failed table's text is emptied from the builders.
                    generated = false;
                    selectAll.Clear();
                    getByFk.Clear();
                    getByIndex.Clear();
                    Insert.Clear();
                    update.Clear();
                    delete.Clear();
                    MessageBox.Show(ex.Message);
                }
            }
        }

        private void spSelectAll(string selectedTableName)
        {
            if (cbGetAll.Checked)
            {
                // The USE line names the database shown in the combo box, so the script targets it
                // when run from a file.
                selectAll.AppendFormat("USE {0}\n", cboDatabaseList.SelectedItem.ToString());
                string spHeader = Assistant.CreateHeader(SelectedTable, spType: "SelectAll");
                selectAll.AppendFormat("\n{0}\n", spHeader);

                List<string> columnTypeNames = new List<string>();
                // Type names are lowercased so the checks below match regardless of case.
                for (int k = 0; k < SelectedTable.Columns.Count; k++) columnTypeNames.Add(SelectedTable.Columns[k].DataType.ToString().ToLower());

                // These types cannot be used to order inside ROW_NUMBER(), so such tables get no
                // paging parameters and no RowNumber column, only the plain field list.
                if (columnTypeNames.Contains("image") || columnTypeNames.Contains("ntext") || columnTypeNames.Contains("text") || columnTypeNames.Contains("xml"))
                {
                    selectAll.Append(@"/***  Invalid SQL Server data type , so can not use Row_Number()  ***/");
                    selectAll.Append(" \n AS\n");
                    selectAll.Append("\n SELECT\n");
                }
                else
                {
                    selectAll.Append("@OrderByExperssion varchar(max)=null,\n@OrderByDirection char(1)='D'");

                    selectAll.Append(" \n AS\n");
                    // With no order argument the first column is used for ordering.
                    string initialOrderBy = SelectedTable.Columns[0].Name;
                    selectAll.Append("SET @OrderByDirection = COALESCE(@OrderByDirection,'D')\n");
                    selectAll.AppendFormat("SET @OrderByExperssion = COALESCE(@OrderByExperssion,'{0}')", initialOrderBy);
                    selectAll.Append("\nIF LEN(@OrderByDirection) > 1  SET @OrderByDirection = UPPER(LEFT(@OrderByDirection,1))");
                    selectAll.Append("\n \nSELECT\n");
                    Assistant.RowNumberHeader(selectAll);
                    Assistant.RowNumberBody(SelectedTable, selectAll, SelectedDbName);
                    // Each referenced table's part is preceded by a comma, so the list built for
                    // ROW_NUMBER() stays comma-separated.
                    if (SelectedTable.ForeignKeys.Count > 0)
                    {
                        for (int s = 0; s < SelectedTable.ForeignKeys.Count; s++)
                        {
                            Table tbl = server.Databases[SelectedDbName].Tables[SelectedTable.ForeignKeys[s].ReferencedTable, SelectedTable.ForeignKeys[s].ReferencedTableSchema];
                            selectAll.Append(",");
                            Assistant.RowNumberBody(tbl, selectAll, SelectedDbName, Assistant.JoinAlias(SelectedTable.ForeignKeys[s]));
                        }
                    }

                    // The closing parenthesis and the RowNumber alias end the expression built by
                    // the Assistant calls above.
                    selectAll.Append(")\nAS RowNumber ,\n");
                }

                string fields = Assistant.GetFields(SelectedTable, SelectedDbName);
                selectAll.AppendFormat("\n\r{0}", fields);

                if (SelectedTable.ForeignKeys.Count > 0)
                {
                    // The fields of every referenced table follow the table's own fields, each
                    // group preceded by a comma.
                    foreach (ForeignKey foreignKey in SelectedTable.ForeignKeys)
                    {
                        selectAll.Append(",\n");
                        Table tbl = server.Databases[SelectedDbName].Tables[foreignKey.ReferencedTable, foreignKey.ReferencedTableSchema];
                        selectAll.Append(Assistant.GetFields(tbl, SelectedDbName, Assistant.JoinAlias(foreignKey)));
                    }
                }

                selectAll.AppendFormat("\n FROM {0}", SelectedTableFullName);

                for (int i = 0; i < SelectedTable.ForeignKeys.Count; i++)
                {
                    string ReferencedTableName = SelectedTable.ForeignKeys[i].ReferencedTable;
                    string ReferencedTableSchemaName = SelectedTable.ForeignKeys[i].ReferencedTableSchema;
                    string ReferencedKey = SelectedTable.ForeignKeys[i].ReferencedKey;
                    string alias = Assistant.JoinAlias(SelectedTable.ForeignKeys[i]);

                    string joinClause = string.Empty;
                    string joinType = string.Empty;

                    IndexCollection indexes = server.Databases[SelectedDbName].Tables[ReferencedTableName, ReferencedTableSchemaName].Indexes;
                    for (int iIndex = 0; iIndex < indexes.Count; iIndex++)
                    {
                        // Only the index whose name equals the foreign key's ReferencedKey is
                        // used. Its indexed columns are paired by position with the foreign key
                        // columns, so both lists must be in the same order; the pairs after the
                        // first are added to the same JOIN with AND.
                        if (indexes[iIndex].Name == ReferencedKey)
                        {
                            for (int ii = 0; ii < indexes[iIndex].IndexedColumns.Count; ii++)
                            {
                                string FKColumn = SelectedTable.ForeignKeys[i].Columns[ii].Name;

                                // A nullable foreign key column gets a LEFT join, so rows whose
                                // key is NULL still come back; a non-nullable one gets an INNER
                                // join. "LEFT " is padded to the width of "INNER".
                                joinType = SelectedTable.Columns[FKColumn].Nullable ? "LEFT " : "INNER";

                                joinClause = joinClause + string.Format(ii == 0 ? "\t\n {0} JOIN {1}{7} ON  {2}.[{3}] = [{6}].[{4}].[{5}] " : " AND {2}.[{3}] = [{6}].[{4}].[{5}] ",
                                                          joinType,
                                                          indexes[iIndex].Parent,
                                                          alias ?? indexes[iIndex].Parent.ToString(),
                                                          indexes[iIndex].IndexedColumns[ii].Name,//Ref.Table Key name in ON...=
                                                          selectedTableName,//Table name which has FK
                                                          FKColumn,// Column name that FK (Relationship)
                                                          SelectedTable.Schema,// Schema of the table which has FK
                                                          alias == null ? "" : " AS " + alias);
                            }
                        }
                    }
                    selectAll.Append(joinClause);
                }
                selectAll.Append("\n GO \n");//used for  slq server
                selectAll.Append("/**********************************************************************************/");
                selectAll.Append("\n\n");
            }
        }

        private void spGetByFK()
        {
            if (cbGetByF.Checked)
            {
                if (SelectedTable.ForeignKeys.Count > 0)
                {

                    getByFk.AppendFormat("USE {0}\n", cboDatabaseList.SelectedItem.ToString());
                    for (int i = 0; i < SelectedTable.ForeignKeys.Count; i++)
                    {
                        string spName = string.Empty;
                        string parameter = string.Empty;
                        for (int j = 0; j < SelectedTable.ForeignKeys[i].Columns.Count; j++)
                        {
                            // The procedure suffix joins the key columns with "And". For
                            // CustomerId and RegionId it gives "SelectByCustomerIdAndRegionId".
                            spName += SelectedTable.ForeignKeys[i].Columns[j].Name;
                            if (j != SelectedTable.ForeignKeys[i].Columns.Count - 1)
                                spName += "And";
                        }
                        string spHeader = Assistant.CreateHeader(SelectedTable, spType: "SelectBy" + spName);
                        getByFk.Append(spHeader);
                        for (int inp = 0; inp < SelectedTable.ForeignKeys[i].Columns.Count; inp++)
                        {
                            string columnName = SelectedTable.ForeignKeys[i].Columns[inp].Name;
                            parameter = Assistant.CreateParameterString(SelectedTable.Columns[columnName]);
                            getByFk.AppendFormat("\n{0}", parameter);
                            if (inp != SelectedTable.ForeignKeys[i].Columns.Count - 1)
                                getByFk.Append(",");
                        }
                        // This comma separates the last key parameter from the two paging
                        // parameters that follow.
                        getByFk.Append(",\n");
                        getByFk.Append("@OrderByExperssion varchar(max)=null,\n@OrderByDirection char(1)='D'");
                        getByFk.Append(" \n AS\n");
                        // The default sort column is the table's second column, so this needs at
                        // least two columns. With one, the indexer throws and the catch in
                        // CreateSP shows the message.
                        string initialOrderBy = SelectedTable.Columns[1].Name;
                        getByFk.Append("SET @OrderByDirection = COALESCE(@OrderByDirection,'D')\n");
                        getByFk.AppendFormat("SET @OrderByExperssion = COALESCE(@OrderByExperssion,'{0}')", initialOrderBy);
                        getByFk.Append("\nIF LEN(@OrderByDirection) > 1  SET @OrderByDirection = UPPER(LEFT(@OrderByDirection,1))");
                        getByFk.Append("\n SELECT\n");
                        Assistant.RowNumberHeader(getByFk);
                        Assistant.RowNumberBody(SelectedTable, getByFk, SelectedDbName);

                        if (SelectedTable.ForeignKeys.Count > 0)
                        {
                            for (int inr = 0; inr < SelectedTable.ForeignKeys.Count; inr++)
                            {
                                Table tbl = server.Databases[SelectedDbName].Tables[SelectedTable.ForeignKeys[inr].ReferencedTable, SelectedTable.ForeignKeys[inr].ReferencedTableSchema];
                                getByFk.Append(",");
                                Assistant.RowNumberBody(tbl, getByFk, SelectedDbName, Assistant.JoinAlias(SelectedTable.ForeignKeys[inr]));
                            }
                        }

                        getByFk.Append(")\nAS RowNumber ,\n");
                        string fields = Assistant.GetFields(SelectedTable, SelectedDbName);
                        getByFk.AppendFormat("\n\r{0}", fields);

                        if (SelectedTable.ForeignKeys.Count > 0)
                        {
                            foreach (ForeignKey foreignKey in SelectedTable.ForeignKeys)
                            {
                                getByFk.Append(",\n");

                                Table tbl = server.Databases[SelectedDbName].Tables[foreignKey.ReferencedTable, foreignKey.ReferencedTableSchema];
                                getByFk.Append(Assistant.GetFields(tbl, SelectedDbName, Assistant.JoinAlias(foreignKey)));
                            }
                        }
                        getByFk.AppendFormat("\n FROM {0}\n ", SelectedTableFullName);

                        for (int x = 0; x < SelectedTable.ForeignKeys.Count; x++)
                        {
                            string ReferencedTableName = SelectedTable.ForeignKeys[x].ReferencedTable;
                            string ReferencedTableSchemaName = SelectedTable.ForeignKeys[x].ReferencedTableSchema;
                            string ReferencedKey = SelectedTable.ForeignKeys[x].ReferencedKey;
                            string alias = Assistant.JoinAlias(SelectedTable.ForeignKeys[x]);

                            string joinClause = string.Empty;
                            string joinType = string.Empty;

                            IndexCollection indexes = server.Databases[SelectedDbName].Tables[ReferencedTableName, ReferencedTableSchemaName].Indexes;
                            for (int iIndex = 0; iIndex < indexes.Count; iIndex++)
                            {
                                if (indexes[iIndex].Name == ReferencedKey)
                                {
                                    for (int ii = 0; ii < indexes[iIndex].IndexedColumns.Count; ii++)
                                    {
                                        string FKColumn = SelectedTable.ForeignKeys[x].Columns[ii].Name;

                                        joinType = SelectedTable.Columns[FKColumn].Nullable ? "LEFT " : "INNER";

                                        joinClause = joinClause + string.Format(ii == 0 ? "\t\n {0} JOIN {1}{7} ON  {2}.[{3}] = [{6}].[{4}].[{5}] " : " AND {2}.[{3}] = [{6}].[{4}].[{5}] ",
                                                                  joinType,
                                                                  indexes[iIndex].Parent,
                                                                  alias ?? indexes[iIndex].Parent.ToString(),
                                                                  indexes[iIndex].IndexedColumns[ii].Name,//Ref.Table Key name in ON...=
                                                                  SelectedTable.Name,//Table name which has FK
                                                                  FKColumn, // Column name that FK (Relationship)
                                                                  SelectedTable.Schema, // Schema of the table which has FK
                                                                  alias == null ? "" : " AS " + alias);
                                    }
                                    getByFk.Append(joinClause);

                                    // A line break follows the join of a multi-column key.
                                    if (indexes[iIndex].IndexedColumns.Count - 1 > 0)
                                        getByFk.Append("  \n");
                                }
                            }
                        }

                        getByFk.Append("\n WHERE \n ");
                        for (int g = 0; g < SelectedTable.ForeignKeys[i].Columns.Count; g++)
                        {
                            // Each key column is compared with the parameter of the same name, and
                            // the tests are joined with "and".
                            getByFk.AppendFormat("\t\t {0}.[{1}]=@{2}", SelectedTable.ForeignKeys[i].Parent, SelectedTable.ForeignKeys[i].Columns[g].Name, SelectedTable.ForeignKeys[i].Columns[g].Name);
                            if (g != SelectedTable.ForeignKeys[i].Columns.Count - 1)
                                getByFk.Append("  and \n");
                        }
                        getByFk.Append("\n GO \n");//used for  slq server
                        getByFk.Append("/**********************************************************************************/");
                        getByFk.Append("\n\n");
                    }
                }
            }
        }

        private void spGetByIndexes()
        {
            if (cbGetByIndex.Checked)
            {
                if (SelectedTable.Indexes.Count > 0)
                {
                    getByIndex.AppendFormat("USE {0}\n", cboDatabaseList.SelectedItem.ToString());
                    for (int i = 0; i < SelectedTable.Indexes.Count; i++)
                    {
                        string spName = string.Empty;
                        string parameter = string.Empty;
                        for (int j = 0; j < SelectedTable.Indexes[i].IndexedColumns.Count; j++)
                        {
                            // One procedure is written per index, named after its columns in the
                            // same way as the foreign key procedures.
                            spName += SelectedTable.Indexes[i].IndexedColumns[j].Name;
                            if (j != SelectedTable.Indexes[i].IndexedColumns.Count - 1)
                                spName += "And";
                        }
                        string spHeader = Assistant.CreateHeader(SelectedTable, spType: "SelectBy" + spName);
                        getByIndex.Append(spHeader);
                        for (int inp = 0; inp < SelectedTable.Indexes[i].IndexedColumns.Count; inp++)
                        {
                            string columnName = SelectedTable.Indexes[i].IndexedColumns[inp].Name;
                            parameter = Assistant.CreateParameterString(SelectedTable.Columns[columnName]);
                            getByIndex.AppendFormat("\n{0}", parameter);
                            if (inp != SelectedTable.Indexes[i].IndexedColumns.Count - 1)
                                getByIndex.Append(",");
                        }
                        // Index lookups get no paging parameters and no RowNumber column.
                        getByIndex.Append(" \n AS\n \nSELECT");
                        string fields = Assistant.GetFields(SelectedTable, SelectedDbName);
                        getByIndex.AppendFormat("\n\r{0}", fields);

                        if (SelectedTable.ForeignKeys.Count > 0)
                        {
                            foreach (ForeignKey foreignKey in SelectedTable.ForeignKeys)
                            {
                                getByIndex.Append(",\n");

                                Table tbl = server.Databases[SelectedDbName].Tables[foreignKey.ReferencedTable, foreignKey.ReferencedTableSchema];
                                getByIndex.Append(Assistant.GetFields(tbl, SelectedDbName, Assistant.JoinAlias(foreignKey)));
                            }
                        }
                        getByIndex.AppendFormat("\n FROM {0}\n ", SelectedTableFullName);

                        for (int x = 0; x < SelectedTable.ForeignKeys.Count; x++)
                        {
                            string ReferencedTableName = SelectedTable.ForeignKeys[x].ReferencedTable;
                            string ReferencedTableSchemaName = SelectedTable.ForeignKeys[x].ReferencedTableSchema;
                            string ReferencedKey = SelectedTable.ForeignKeys[x].ReferencedKey;
                            string alias = Assistant.JoinAlias(SelectedTable.ForeignKeys[x]);

                            string joinClause = string.Empty;
                            string joinType = string.Empty;

                            IndexCollection indexes = server.Databases[SelectedDbName].Tables[ReferencedTableName, ReferencedTableSchemaName].Indexes;
                            for (int iIndex = 0; iIndex < indexes.Count; iIndex++)
                            {
                                if (indexes[iIndex].Name == ReferencedKey)
                                {
                                    for (int ii = 0; ii < indexes[iIndex].IndexedColumns.Count; ii++)
                                    {
                                        string FKColumn = SelectedTable.ForeignKeys[x].Columns[ii].Name;

                                        joinType = SelectedTable.Columns[FKColumn].Nullable ? "LEFT " : "INNER";

                                        joinClause = joinClause + string.Format(ii == 0 ? "\t\n {0} JOIN {1}{7} ON  {2}.[{3}] = [{6}].[{4}].[{5}] " : " AND {2}.[{3}] = [{6}].[{4}].[{5}] ",
                                                                  joinType,
                                                                  indexes[iIndex].Parent,
                                                                  alias ?? indexes[iIndex].Parent.ToString(),
                                                                  indexes[iIndex].IndexedColumns[ii].Name,//Ref.Table Key name in ON...=
                                                                  SelectedTable.Name,//Table name which has FK
                                                                  FKColumn, // Column name that FK (Relationship)
                                                                  SelectedTable.Schema, // Schema of the table which has FK
                                                                  alias == null ? "" : " AS " + alias);
                                    }
                                    getByIndex.Append(joinClause);

                                    if (indexes[iIndex].IndexedColumns.Count - 1 > 0)
                                        getByIndex.Append("  \n");
                                }
                            }
                        }
                        getByIndex.Append("\n WHERE \n ");
                        for (int iSel = 0; iSel < SelectedTable.Indexes[i].IndexedColumns.Count; iSel++)
                        {
                            getByIndex.AppendFormat("\t\t {0}.[{1}]=@{2}", SelectedTable.Indexes[i].Parent, SelectedTable.Indexes[i].IndexedColumns[iSel].Name, SelectedTable.Indexes[i].IndexedColumns[iSel].Name);
                            if (iSel != SelectedTable.Indexes[i].IndexedColumns.Count - 1)
                                getByIndex.Append("  and \n");
                        }
                        getByIndex.Append("\n GO \n");//used for  slq server
                        getByIndex.Append("/**********************************************************************************/");
                        getByIndex.Append("\n\n");
                    }
                }
            }
        }

        private void spInsert()
        {
            int pk = 0;
            for (int i = 0; i < SelectedTable.Columns.Count; i++)
                if (SelectedTable.Columns[i].InPrimaryKey)
                    pk++;
            // Insert is written only for tables with a primary key. pk counts key columns, so pk
            // == 1 below means a single-column key.
            if (cbInsert.Checked && pk > 0)
            {
                Insert.AppendFormat("USE {0}\n", cboDatabaseList.SelectedItem.ToString());
                string spHeader = Assistant.CreateMainHeader(SelectedTable, "Insert");
                Insert.Append(spHeader);
                Insert.Append("\n");
                for (int i = 0; i < SelectedTable.Columns.Count; i++)
                {
                    // Identity and timestamp columns get no parameter because the server supplies
                    // their values.
                    if (!SelectedTable.Columns[i].Identity && SelectedTable.Columns[i].DataType.ToString().ToLower() != "timestamp")
                    {
                        Insert.AppendFormat("{0}", Assistant.CreateParameterString(SelectedTable.Columns[i]));
                        if (i < SelectedTable.Columns.Count - 1)
                            Insert.Append(",\n");
                    }
                }
                // When the last column is a timestamp it is skipped, but the parameter before it
                // already got a trailing ",\n", so the last comma is removed. With columns Id
                // (identity), Name, RowVer (timestamp), Name is written with a comma because its
                // index 1 is below 2, and that comma is dropped here. With no parameter written,
                // the last comma is the header's and stays.
                if (SelectedTable.Columns[SelectedTable.Columns.Count - 1].DataType.ToString().ToLower() == "timestamp" && SelectedTable.Columns.Cast<Column>().Any(c => !c.Identity && c.DataType.ToString().ToLower() != "timestamp"))
                {
                    Insert.Remove(Insert.ToString().LastIndexOf(','), 1);
                }
                Insert.Append("\n AS\n");

                //for UNIQUE IDENTIFIER RECORDS
                for (int i = 0; i < SelectedTable.Columns.Count; i++)
                {
                    // Only when the primary key is a single uniqueidentifier column: a NULL
                    // argument is replaced by NEWID(), so callers may omit the key.
                    if (SelectedTable.Columns[i].DataType.ToString().ToLower() == "uniqueidentifier" && SelectedTable.Columns[i].InPrimaryKey && pk == 1)
                    {
                        Insert.Append("DECLARE @temp UNIQUEIDENTIFIER\n");
                        Insert.Append("SET @temp=(SELECT NEWID())\n");
                        Insert.AppendFormat("SET @{0}=COALESCE(@{0},@temp)", SelectedTable.Columns[i].Name);
                        Insert.Append("\n");
                    }
                }

                // The INSERT has no column list, so the VALUES below must follow the table's
                // column order exactly. That is why every column is visited in order, and a
                // timestamp column gets DEFAULT instead of being left out.
                Insert.AppendFormat(" \n INSERT INTO [{0}].[{1}] \n", SelectedTable.Schema, SelectedTable.Name);
                Insert.Append("\n VALUES \n");
                Insert.Append("(\n\t");
                for (int i = 0; i < SelectedTable.Columns.Count; i++)
                {
                    if (!SelectedTable.Columns[i].Identity && SelectedTable.Columns[i].DataType.ToString().ToLower() != "timestamp")
                    {
                        Insert.AppendFormat("@{0}", SelectedTable.Columns[i].Name);
                        if (i < SelectedTable.Columns.Count - 1)
                            Insert.Append(",\n\t");
                    }
                    if (SelectedTable.Columns[i].DataType.ToString().ToLower() == "timestamp")
                    {
                        Insert.Append("DEFAULT");
                        if (i < SelectedTable.Columns.Count - 1)
                            Insert.Append(",\n\t");
                    }
                }
                Insert.Append("\n )\n");

                for (int i = 0; i < SelectedTable.Columns.Count; i++)
                {
                    // SCOPE_IDENTITY() is returned only when the key is one identity column; with
                    // a composite key nothing is selected.
                    if (SelectedTable.Columns[i].Identity && pk == 1 && SelectedTable.Columns[i].InPrimaryKey)
                        Insert.Append("\n SELECT Scope_Identity() \n");
                }
                Insert.Append("\n GO \n");//used for  slq server
                Insert.Append("/**********************************************************************************/");
                Insert.Append("\n\n");
            }
        }

        private void spUpdate()
        {
            // Puts each table's update section on its own line. It is appended even when no update
            // is written.
            update.Append("\n");
            List<Column> primaryKeyColumns = new List<Column>();
            for (int i = 0; i < SelectedTable.Columns.Count; i++)
                if (SelectedTable.Columns[i].InPrimaryKey)
                    primaryKeyColumns.Add(SelectedTable.Columns[i]);
            if (cbUpdate.Checked && primaryKeyColumns.Count > 0)
            {
                // An update is written only when at least one column is not part of the key and
                // some column is neither identity nor timestamp; otherwise there is nothing to SET.
                if (SelectedTable.Columns.Count > primaryKeyColumns.Count && SelectedTable.Columns.Cast<Column>().Any(c => !c.Identity && c.DataType.ToString().ToLower() != "timestamp"))
                {
                    update.AppendFormat("USE {0}\n", cboDatabaseList.SelectedItem.ToString());
                    string spHeader = Assistant.CreateMainHeader(SelectedTable, "Update");
                    update.Append(spHeader);
                    for (int i = 0; i < SelectedTable.Columns.Count; i++)
                    {
                        // Identity columns stay in the update parameters because they may be key
                        // columns needed in the WHERE. Only timestamp columns are left out.
                        if (SelectedTable.Columns[i].DataType.ToString().ToLower() != "timestamp")
                        {
                            update.AppendFormat("{0}", Assistant.CreateParameterString(SelectedTable.Columns[i]));
                            if (i < SelectedTable.Columns.Count - 1)
                                update.Append(", \n");
                        }
                    }
                    if (SelectedTable.Columns[SelectedTable.Columns.Count - 1].DataType.ToString().ToLower() == "timestamp")
                    {
                        update.Remove(update.ToString().LastIndexOf(','), 1);
                    }
                    update.AppendFormat("\n AS \n UPDATE [{0}].[{1}] \n", SelectedTable.Schema, SelectedTable.Name);
                    update.Append("\n SET \n");
                    update.Append("\n\t");
                    bool setColumnWritten = false;
                    for (int i = 0; i < SelectedTable.Columns.Count; i++)
                    {
                        // The SET list skips identity and timestamp columns, since neither can be
                        // assigned.
                        if (SelectedTable.Columns[i].DataType.ToString().ToLower() != "timestamp" && !SelectedTable.Columns[i].Identity)
                        {
                            setColumnWritten = true;
                            update.AppendFormat("[{3}].[{0}].[{1}] = @{2}", SelectedTable.Name, SelectedTable.Columns[i].Name, SelectedTable.Columns[i].Name, SelectedTable.Schema);
                            if (i < SelectedTable.Columns.Count - 1)
                                update.Append(",\n\t");
                        }
                    }
                    // The setColumnWritten guard keeps the parameter list's last comma should no SET
                    // item be written.
                    if (SelectedTable.Columns[SelectedTable.Columns.Count - 1].DataType.ToString().ToLower() == "timestamp" && setColumnWritten)
                    {
                        update.Remove(update.ToString().LastIndexOf(','), 1);
                    }
                    update.Append("\n WHERE \n");
                    // The WHERE matches every primary key column, so each call touches at most one
                    // row.
                    for (int i = 0; i < primaryKeyColumns.Count; i++)
                    {
                        update.AppendFormat("[{0}].[{1}].[{2}]=@{3}", SelectedTable.Schema, SelectedTable.Name, primaryKeyColumns[i].Name, primaryKeyColumns[i].Name);
                        if (i < primaryKeyColumns.Count - 1)
                            update.Append(" and \n");
                    }
                    update.Append("\n GO \n");//used for  slq server
                    update.Append("/**********************************************************************************/");
                    update.Append("\n\n");
                }
            }
        }

        private void spDelete()
        {
            List<Column> primaryKeyColumns = new List<Column>();
            for (int i = 0; i < SelectedTable.Columns.Count; i++) if (SelectedTable.Columns[i].InPrimaryKey) primaryKeyColumns.Add(SelectedTable.Columns[i]);

            if (cbDelete.Checked && primaryKeyColumns.Count > 0)
            {
                delete.AppendFormat("USE {0}\n", cboDatabaseList.SelectedItem.ToString());
                string spHeader = Assistant.CreateMainHeader(SelectedTable, "Delete");
                delete.Append(spHeader);

                // Delete takes only the primary key columns as parameters.
                for (int i = 0; i < primaryKeyColumns.Count; i++)
                {
                    delete.AppendFormat("{0}", Assistant.CreateParameterString(primaryKeyColumns[i]));
                    if (i < primaryKeyColumns.Count - 1)
                        delete.Append(", \n");
                }
                delete.AppendFormat("\n AS \n DELETE FROM [{0}].[{1}]", SelectedTable.Schema, SelectedTable.Name);
                delete.Append("\n WHERE \n");
                for (int i = 0; i < primaryKeyColumns.Count; i++)
                {
                    delete.AppendFormat("[{0}].[{1}].[{2}]=@{3}", SelectedTable.Schema, SelectedTable.Name, primaryKeyColumns[i].Name, primaryKeyColumns[i].Name);
                    if (i < primaryKeyColumns.Count - 1)
                        delete.Append(" and \n");
                }
                delete.Append("\n GO \n");//used for  slq server
                delete.Append("/**********************************************************************************/");
                delete.Append("\n\n");
            }
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(cboDatabaseList.Text))
            {
                clbTables.Items.Clear();
                cbSelectAll.Enabled = true;
                // Labels take the form "Name(Schema)"; CreateSP parses this exact format back.
                // Tables come from SelectedDbName, which is set when the combo selection changes.
                for (int i = 0; i < server.Databases[SelectedDbName].Tables.Count; i++)
                    clbTables.Items.Add(server.Databases[SelectedDbName].Tables[i].Name + "(" + server.Databases[SelectedDbName].Tables[i].Schema + ")");
            }
            else
                MessageBox.Show("please select one database");
        }

        /// <summary>
        /// Switching database disables Execute and table select-all until tables are listed and
        /// generated again.
        /// </summary>
        private void cboDatabaseList_SelectedIndexChanged(object sender, EventArgs e)
        {
            cbSelectAll.Checked = false;
            cbSelectAll.Enabled = false;
            btnExe.Enabled = false;
            SelectedDbName = cboDatabaseList.SelectedItem.ToString();
        }

        private void btnExe_Click(object sender, EventArgs e)
        {
            try
            {
                // The button is enabled only after a successful generation, by which point allSP
                // is set.
                if (allSP.Length > 0)
                {
                    // Runs the whole accumulated text in the selected database as one call.
                    server.Databases[SelectedDbName].ExecuteNonQuery(allSP);
                    MessageBox.Show("All stored procedure execute in SQL");
                }
                // Reached only on success. After an error the button stays enabled so execution
                // can be retried.
                btnExe.Enabled = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error occured : " + ex.Message);
            }
        }

        private void cbSelectAll_CheckedChanged(object sender, EventArgs e)
        {
            if (cbSelectAll.Checked)
            {
                for (int i = 0; i < clbTables.Items.Count; i++)
                {
                    clbTables.SetItemChecked(i, true);
                }
            }
            else
            {
                for (int i = 0; i < clbTables.Items.Count; i++)
                {
                    clbTables.SetItemChecked(i, false);
                }
            }
        }

        private void frmMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Closing this form ends the whole application, including the owning connection form.
            Application.Exit();
        }

        private void btnPath_Click(object sender, EventArgs e)
        {
            // The dialog result is not checked, so after cancelling, the path box takes whatever
            // SelectedPath already holds.
            folderBrowser.ShowDialog();
            txtFolderPath.Text = folderBrowser.SelectedPath;
        }

        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
        }
    }
}
