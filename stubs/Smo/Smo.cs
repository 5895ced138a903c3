// Stand-in for SQL Server Management Objects (Microsoft.SqlServer.Management.Smo and .Common) and
// for the SQL Server behind them, which can't be had on these machines. It holds only the members
// the stored-procedure generator uses. The catalogue comes from SQLite through Mono.Data.Sqlite:
// the connection string's Data Source names a folder, each *.db file in it is a database, and
// every table is in schema dbo. Column types are the SQL Server types as declared, for example
// nvarchar(50), decimal(18,2), int IDENTITY(1,1) or nvarchar(-1) for MAX.
// SQLite can't run T-SQL, so ExecuteNonQuery is a plain stand-in for the server: it appends each
// batch of the script to <database>.executed.sql beside the database file.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.SqlServer.Management.Common;
using Mono.Data.Sqlite;

namespace Microsoft.SqlServer.Management.Common
{
    public class ServerConnection
    {
        private readonly SqlConnection connection;

        public ServerConnection(SqlConnection sqlConnection)
        {
            connection = sqlConnection;
        }

        /// <summary>
        /// The folder that holds the database files.
        /// </summary>
        internal string Folder
        {
            get { return connection.DataSource; }
        }
    }
}

namespace Microsoft.SqlServer.Management.Smo
{
    public enum SqlDataType
    {
        None, BigInt, Binary, Bit, Char, Date, DateTime, DateTime2, DateTimeOffset, Decimal, Float,
        Image, Int, Money, NChar, NText, NVarChar, Numeric, Real, SmallDateTime, SmallInt,
        SmallMoney, SysName, Text, Time, Timestamp, TinyInt, UniqueIdentifier, VarBinary, VarChar,
        Xml
    }

    public class Server
    {
        private readonly ServerConnection connection;
        private DatabaseCollection databases;

        public Server(ServerConnection serverConnection)
        {
            connection = serverConnection;
        }

        public DatabaseCollection Databases
        {
            get
            {
                if (databases == null)
                {
                    databases = new DatabaseCollection();
                    // Only the *.db files in the folder become databases, in file-name order, so
                    // master, model, msdb and tempdb never appear, unlike SMO on a real server,
                    // whose Databases also lists those system databases.
                    foreach (string file in Directory.GetFiles(connection.Folder, "*.db").OrderBy(f => f))
                        databases.Add(new Database(file));
                }
                return databases;
            }
        }
    }

    public class Database
    {
        private readonly string file;
        private TableCollection tables;

        internal Database(string file)
        {
            this.file = file;
            Name = Path.GetFileNameWithoutExtension(file);
        }

        public string Name { get; private set; }

        public TableCollection Tables
        {
            get
            {
                if (tables == null)
                    tables = ReadTables();
                return tables;
            }
        }

        /// <summary>
        /// Splits the script into batches at GO lines and appends each batch to
        /// &lt;database&gt;.executed.sql beside the database file.
        /// </summary>
        public void ExecuteNonQuery(string sqlCommand)
        {
            string log = Path.Combine(Path.GetDirectoryName(file), Name + ".executed.sql");
            // Nothing runs here and bad T-SQL raises no error, whereas SMO executes each batch on
            // the server and throws when one fails.
            foreach (string batch in Regex.Split(sqlCommand, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
            {
                if (batch.Trim().Length > 0)
                    File.AppendAllText(log, batch.Trim() + "\nGO\n");
            }
        }

        private TableCollection ReadTables()
        {
            TableCollection list = new TableCollection();
            SqliteConnectionStringBuilder csb = new SqliteConnectionStringBuilder();
            csb.DataSource = file;
            using (SqliteConnection db = new SqliteConnection(csb.ConnectionString))
            {
                db.Open();
                foreach (object[] row in Query(db, "SELECT name FROM sqlite_master WHERE type = 'table' AND name NOT LIKE 'sqlite%' ORDER BY name", null))
                {
                    Table table = new Table((string)row[0]);
                    foreach (object[] col in Query(db, "SELECT name, type, \"notnull\", pk FROM pragma_table_info(@name) ORDER BY cid", table.Name))
                    {
                        bool inPrimaryKey = Convert.ToInt64(col[3]) > 0;
                        // SQL Server keeps primary key columns NOT NULL.
                        table.Columns.Add(new Column((string)col[0], (string)col[1], Convert.ToInt64(col[2]) == 0 && !inPrimaryKey, inPrimaryKey));
                    }
                    foreach (object[] idx in Query(db, "SELECT name FROM pragma_index_list(@name) ORDER BY name", table.Name))
                    {
                        Index index = new Index(table, (string)idx[0]);
                        foreach (object[] col in Query(db, "SELECT name FROM pragma_index_info(@name) ORDER BY seqno", index.Name))
                            index.IndexedColumns.Add(new IndexedColumn((string)col[0]));
                        table.Indexes.Add(index);
                    }
                    list.Add(table);
                }
                foreach (Table table in list)
                {
                    ForeignKey fk = null;
                    object id = null;
                    List<string> referencedColumns = new List<string>();
                    foreach (object[] row in Query(db, "SELECT id, \"table\", \"from\", \"to\" FROM pragma_foreign_key_list(@name) ORDER BY id, seq", table.Name))
                    {
                        if (!row[0].Equals(id))
                        {
                            id = row[0];
                            fk = new ForeignKey(table, (string)row[1]);
                            referencedColumns = new List<string>();
                            table.ForeignKeys.Add(fk);
                        }
                        fk.Columns.Add(new ForeignKeyColumn((string)row[2]));
                        referencedColumns.Add(row[3] as string);
                        // ReferencedKey is left null when the referenced table is missing or has
                        // no index over exactly those columns, while SQL Server lets a foreign key
                        // refer only to a primary or unique key, so SMO always names one.
                        fk.ReferencedKey = ReferencedKeyName(list[fk.ReferencedTable, "dbo"], referencedColumns);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// The name of the referenced table's index over the referenced columns; a key that names
        /// no columns refers to the primary key.
        /// </summary>
        private static string ReferencedKeyName(Table referenced, List<string> columns)
        {
            if (referenced == null)
                return null;
            if (columns.Contains(null))
                columns = referenced.Columns.Where(c => c.InPrimaryKey).Select(c => c.Name).ToList();
            Index index = referenced.Indexes.FirstOrDefault(i => i.IndexedColumns.Select(c => c.Name)
                .SequenceEqual(columns, StringComparer.OrdinalIgnoreCase));
            return index == null ? null : index.Name;
        }

        private static List<object[]> Query(SqliteConnection db, string sql, string name)
        {
            List<object[]> rows = new List<object[]>();
            using (SqliteCommand cmd = new SqliteCommand(sql, db))
            {
                cmd.Parameters.AddWithValue("@name", name);
                using (SqliteDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        object[] row = new object[reader.FieldCount];
                        reader.GetValues(row);
                        rows.Add(row);
                    }
                }
            }
            return rows;
        }
    }

    public class Table
    {
        internal Table(string name)
        {
            Name = name;
            Schema = "dbo";
            Columns = new ColumnCollection();
            ForeignKeys = new ForeignKeyCollection();
            Indexes = new IndexCollection();
        }

        public string Name { get; private set; }
        public string Schema { get; private set; }
        public ColumnCollection Columns { get; private set; }
        public ForeignKeyCollection ForeignKeys { get; private set; }
        public IndexCollection Indexes { get; private set; }

        public override string ToString()
        {
            return "[" + Schema + "].[" + Name + "]";
        }
    }

    public class Column
    {
        internal Column(string name, string declaredType, bool nullable, bool inPrimaryKey)
        {
            Name = name;
            DataType = new DataType(declaredType);
            Nullable = nullable;
            InPrimaryKey = inPrimaryKey;
            Identity = declaredType.IndexOf("IDENTITY", StringComparison.OrdinalIgnoreCase) >= 0;
        }

        public string Name { get; private set; }
        public DataType DataType { get; private set; }
        public bool Nullable { get; private set; }
        public bool Identity { get; private set; }
        public bool InPrimaryKey { get; private set; }
    }

    /// <summary>
    /// The type name is the declared type's first word; the sizes come from the parentheses
    /// right after it: (length), (precision) or (precision, scale).
    /// </summary>
    public class DataType
    {
        private readonly string name;

        internal DataType(string declaredType)
        {
            Match m = Regex.Match(declaredType, @"^\s*(\w+)\s*(?:\(\s*(-?\d+|max)\s*(?:,\s*(\d+)\s*)?\))?", RegexOptions.IgnoreCase);
            // SQL Server names its types in lower case; SQLite upper-cases a plain INT.
            name = m.Groups[1].Value.ToLowerInvariant();
            SqlDataType type;
            // Types the enum lacks become None. A MAX size keeps the plain member, for example
            // NVarChar with MaximumLength -1, whereas SMO reports such columns as NVarCharMax,
            // VarCharMax or VarBinaryMax.
            SqlDataType = Enum.TryParse(name, true, out type) ? type : SqlDataType.None;
            int size;
            if (m.Groups[2].Success)
            {
                MaximumLength = int.TryParse(m.Groups[2].Value, out size) ? size : -1;
                NumericPrecision = MaximumLength;
            }
            if (m.Groups[3].Success)
                NumericScale = int.Parse(m.Groups[3].Value);
        }

        public SqlDataType SqlDataType { get; private set; }
        public int MaximumLength { get; private set; }
        public int NumericPrecision { get; private set; }
        public int NumericScale { get; private set; }

        public override string ToString()
        {
            return name;
        }
    }

    public class ForeignKey
    {
        internal ForeignKey(Table parent, string referencedTable)
        {
            Parent = parent;
            ReferencedTable = referencedTable;
            ReferencedTableSchema = "dbo";
            Columns = new ForeignKeyColumnCollection();
        }

        public Table Parent { get; private set; }
        public string ReferencedTable { get; private set; }
        public string ReferencedTableSchema { get; private set; }
        public string ReferencedKey { get; internal set; }
        public ForeignKeyColumnCollection Columns { get; private set; }
    }

    public class ForeignKeyColumn
    {
        internal ForeignKeyColumn(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    public class Index
    {
        internal Index(Table parent, string name)
        {
            Parent = parent;
            Name = name;
            IndexedColumns = new IndexedColumnCollection();
        }

        public string Name { get; private set; }
        public Table Parent { get; private set; }
        public IndexedColumnCollection IndexedColumns { get; private set; }
    }

    public class IndexedColumn
    {
        internal IndexedColumn(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    public class SmoCollection<T> : IEnumerable<T>
    {
        protected readonly List<T> items = new List<T>();

        public int Count
        {
            get { return items.Count; }
        }

        public T this[int index]
        {
            get { return items[index]; }
        }

        internal void Add(T item)
        {
            items.Add(item);
        }

        public IEnumerator<T> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class DatabaseCollection : SmoCollection<Database>
    {
        public Database this[string name]
        {
            get { return items.Find(d => string.Equals(d.Name, name, StringComparison.OrdinalIgnoreCase)); }
        }
    }

    public class TableCollection : SmoCollection<Table>
    {
        public Table this[string name, string schema]
        {
            get { return items.Find(t => string.Equals(t.Name, name, StringComparison.OrdinalIgnoreCase) && string.Equals(t.Schema, schema, StringComparison.OrdinalIgnoreCase)); }
        }
    }

    public class ColumnCollection : SmoCollection<Column>
    {
        public Column this[string name]
        {
            get { return items.Find(c => string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase)); }
        }
    }

    public class ForeignKeyCollection : SmoCollection<ForeignKey>
    {
    }

    public class IndexCollection : SmoCollection<Index>
    {
    }

    public class ForeignKeyColumnCollection : SmoCollection<ForeignKeyColumn>
    {
    }

    public class IndexedColumnCollection : SmoCollection<IndexedColumn>
    {
    }
}
