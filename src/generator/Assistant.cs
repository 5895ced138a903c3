/*
 * Builds T-SQL text for generated stored procedures from SMO table metadata: drop-and-create
 * headers, column lists, ROW_NUMBER ordering clauses driven by @OrderByExperssion and
 * @OrderByDirection, join aliases for foreign keys, and parameter declarations. The column-walking
 * methods look the table up again through Base.srv by database name, table name and schema instead
 * of using the passed Table's own columns, so Base.srv must be connected and that database must
 * hold the table. RowNumberHeader and RowNumberBody append to the caller's StringBuilder and
 * return it, so they chain header first, then body, and the caller closes the parenthesis
 * afterwards.
 */
using System;
using System.Text;
using Microsoft.SqlServer.Management.Smo;
using System.Configuration;

namespace Generator
{
    class Assistant
    {
        /// <summary>
        /// Returns an empty string, never null, when the key is absent or its value is empty.
        /// </summary>
        public static string GetAppSettingValue(string key)
        {
            string value = string.Empty;
            if (!string.IsNullOrEmpty(ConfigurationManager.AppSettings[key]))
            {
                value = ConfigurationManager.AppSettings[key];
            }
            return value;
        }

        /// <summary>
        /// The procedure name is the table name with spType appended, so schema dbo, table Orders
        /// and spType "_Insert" give [dbo].[Orders_Insert]; parameters and body are left for the
        /// caller to append.
        /// </summary>
        public static string CreateHeader(Table SelectedTable, string spType)
        {
            StringBuilder sb = new StringBuilder();
            string Schema = SelectedTable.Schema;
            string TableName = SelectedTable.Name;
            sb.AppendFormat("If exists (select * from dbo.sysobjects where id = object_id(N'[{0}].[{1}{2}]') and OBJECTPROPERTY(id, N'IsProcedure') = 1)", Schema, TableName, spType);
            sb.Append("\n\t");
            sb.AppendFormat("Drop procedure [{0}].[{1}{2}]", Schema, TableName, spType);
            // GO is a batch separator handled by client tools rather than T-SQL, and CREATE
            // PROCEDURE must begin its own batch, so the drop has to end before it.
            sb.Append("\n GO\n");
            sb.Append("CREATE PROCEDURE ");
            sb.AppendFormat("[{0}].[{1}{2}]\n", Schema, SelectedTable.Name, spType);
            return sb.ToString();

        }

        /// <summary>
        /// Each column is prefixed with the alias when one is given, else with the table's schema
        /// and name.
        /// </summary>
        public static string GetFields(Table table, string dbName, string alias = null)
        {
            StringBuilder sb = new StringBuilder();
            int i;
            // An empty column collection leaves the result as an empty string.
            for (i = 0; i < Base.srv.Databases[dbName].Tables[table.Name, table.Schema].Columns.Count; i++)
            {
                sb.Append("\t");
                string colName = Base.srv.Databases[dbName].Tables[table.Name, table.Schema].Columns[i].Name;       
                // The alias is inserted exactly as given, so it must already carry any brackets it
                // needs, as the aliases from JoinAlias do.
                sb.Append((alias ?? "[" + table.Schema + "].[" + table.Name + "]") + ".[" + colName+"]");
                // The separator goes only between columns, so no comma trails the last one and the
                // caller can follow the list directly with FROM.
                if (i != Base.srv.Databases[dbName].Tables[table.Name, table.Schema].Columns.Count - 1) sb.Append(",\n");
            }

            return sb.ToString();
        }

        /// <summary>
        ///  for queries use
        /// </summary>
        public static StringBuilder RowNumberHeader(StringBuilder sb)
        {
            sb.Append("ROW_NUMBER()OVER(ORDER BY \n");
            return sb;
        }

        /// <summary>
        /// for queries use; the alias, when given, stands for the table's schema and name
        /// </summary>
        public static StringBuilder RowNumberBody(Table selectedTable, StringBuilder sb,string dbName, string alias = null)
        {
            string prefix = alias ?? "[" + selectedTable.Schema + "].[" + selectedTable.Name + "]";
            for (int i = 0; i < Base.srv.Databases[dbName].Tables[selectedTable.Name, selectedTable.Schema].Columns.Count; i++)
            {
                sb.Append("\t");
                // Each column yields two CASE expressions; for any column not named by
                // @OrderByExperssion both give NULL on every row and so have no effect on the
                // order. For column Id of [dbo].[Orders] this emits "CASE WHEN
                // @OrderByExperssion='Id' AND @OrderByDirection='D' THEN [dbo].[Orders].[Id] END
                // DESC ,".
                sb.Append("CASE WHEN @OrderByExperssion='" + Base.srv.Databases[dbName].Tables[selectedTable.Name, selectedTable.Schema].Columns[i].Name
                            + "' AND @OrderByDirection='D' THEN " + prefix + ".["
                            + Base.srv.Databases[dbName].Tables[selectedTable.Name, selectedTable.Schema].Columns[i].Name
                            + "] END DESC ,");

                // The ascending expression for the same column, chosen when the direction
                // parameter is 'A'.
                sb.Append("CASE WHEN @OrderByExperssion='" + Base.srv.Databases[dbName].Tables[selectedTable.Name, selectedTable.Schema].Columns[i].Name
                            + "' AND @OrderByDirection='A' THEN " + prefix + ".["
                            + Base.srv.Databases[dbName].Tables[selectedTable.Name, selectedTable.Schema].Columns[i].Name
                            + "] END ");

                // Commas go only between column pairs, so the list ends without one before the
                // caller's closing parenthesis.
                if (i != Base.srv.Databases[dbName].Tables[selectedTable.Name, selectedTable.Schema].Columns.Count - 1) sb.Append(",");
                sb.Append('\n');
            }
            return sb;
        }

        /// <summary>
        /// The alias for the table that a foreign key joins when that table is already in the
        /// query, as the key's own table or joined by an earlier key; null when its name will do.
        /// </summary>
        public static string JoinAlias(ForeignKey foreignKey)
        {
            // A self-referencing key counts as taken from the start, since the key's own table
            // already holds the unaliased name.
            Table table = foreignKey.Parent;
            bool taken = foreignKey.ReferencedTable == table.Name && foreignKey.ReferencedTableSchema == table.Schema;
            int position = 0;
            // Walks the table's keys in collection order up to this key, counting earlier keys in
            // position and marking the name taken if any earlier key points at the same table.
            // With Orders keys FK1 then FK2 both referencing Customers, FK1 gets null and FK2 gets
            // "[Customers1]". Callers must walk the keys in this same order for aliases to match.
            foreach (ForeignKey earlier in table.ForeignKeys)
            {
                if (earlier == foreignKey)
                    break;
                taken |= earlier.ReferencedTable == foreignKey.ReferencedTable && earlier.ReferencedTableSchema == foreignKey.ReferencedTableSchema;
                position++;
            }
            return taken ? "[" + foreignKey.ReferencedTable + position + "]" : null;
        }

        /// <summary>
        /// Produces the same text as CreateHeader for the same table and spType.
        /// </summary>
        public static string CreateMainHeader(Table SelectedTable, string spType)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("If exists (select * from dbo.sysobjects where id = object_id(N'[{0}].[{1}{2}]') and OBJECTPROPERTY(id, N'IsProcedure') = 1)", SelectedTable.Schema, SelectedTable.Name, spType);
            sb.Append("\n\t");
            sb.AppendFormat("Drop procedure [{0}].[{1}{2}]", SelectedTable.Schema, SelectedTable.Name, spType);
            sb.Append("\n GO\n");
            sb.Append("CREATE PROCEDURE ");
            sb.AppendFormat("[{0}].[{1}{2}]\n", SelectedTable.Schema, SelectedTable.Name, spType);

            return sb.ToString();
        }

        public static string CreateParameterString(Column column)
        {
            // xml is matched on the SqlDataType enum name and declared with that name alone,
            // before the switch on the type's text.
            if (column.DataType.SqlDataType.ToString().ToLower() == "xml")
             return "@" + column.Name + " " + column.DataType.SqlDataType;

            // Create each parameter in the right format for each data type.
            switch (column.DataType.ToString().ToLower())
            {
                // Length-bearing types put MaximumLength in parentheses.
                case "binary": return "@" + column.Name + " " + column.DataType + "(" + column.DataType.MaximumLength + ")";
                case "bigint": return "@" + column.Name + " " + column.DataType;
                case "bit": return "@" + column.Name + " " + column.DataType;
                case "char": return "@" + column.Name + " " + column.DataType + "(" + column.DataType.MaximumLength + ")";
                case "datetime": return "@" + column.Name + " " + column.DataType;
                // A scale of 0 drops the scale, so decimal(18,0) is declared as decimal(18) while
                // precision 10 with scale 2 gives decimal(10, 2).
                case "decimal":
                    if (column.DataType.NumericScale == 0)
                        return "@" + column.Name + " " + column.DataType + "(" + column.DataType.NumericPrecision + ")";
                    else
                        return "@" + column.Name + " " + column.DataType + "(" + column.DataType.NumericPrecision + ", " + column.DataType.NumericScale + ")";
                case "float": return "@" + column.Name + " " + column.DataType + "(" + column.DataType.NumericPrecision + ")";
                case "image": return "@" + column.Name + " " + column.DataType;
                case "int": return "@" + column.Name + " " + column.DataType;
                case "money": return "@" + column.Name + " " + column.DataType;
                case "nchar": return "@" + column.Name + " " + column.DataType + "(" + column.DataType.MaximumLength + ")";
                case "ntext": return "@" + column.Name + " " + column.DataType;
                case "nvarchar":
                    // A MaximumLength of -1 marks a max column and is written as (Max) rather than
                    // a number; varbinary and varchar below follow the same rule.
                    if (column.DataType.MaximumLength == -1)
                        return "@" + column.Name + " " + column.DataType + "(Max)";
                    else
                        return "@" + column.Name + " " + column.DataType + "(" + column.DataType.MaximumLength + ")";
                case "numeric":
                    if (column.DataType.NumericScale == 0)
                        return "@" + column.Name + " " + column.DataType + "(" + column.DataType.NumericPrecision + ")";
                    else
                        return "@" + column.Name + " " + column.DataType + "(" + column.DataType.NumericPrecision + ", " + column.DataType.NumericScale + ")";
                case "real": return "@" + column.Name + " " + column.DataType;
                case "smalldatetime": return "@" + column.Name + " " + column.DataType;
                case "smallint": return "@" + column.Name + " " + column.DataType;
                case "smallmoney": return "@" + column.Name + " " + column.DataType;
                case "sql_variant": return "@" + column.Name + " " + column.DataType;
                case "sysname": return "@" + column.Name + " " + column.DataType;
                case "text": return "@" + column.Name + " " + column.DataType;
                case "timestamp": return "@" + column.Name + " " + column.DataType;
                case "tinyint": return "@" + column.Name + " " + column.DataType;
                case "varbinary":
                    if (column.DataType.MaximumLength == -1)
                        return "@" + column.Name + " " + column.DataType + "(Max)";
                    else
                        return "@" + column.Name + " " + column.DataType + "(" + column.DataType.MaximumLength + ")";
                case "varchar":
                    if (column.DataType.MaximumLength == -1)
                        return "@" + column.Name + " " + column.DataType + "(Max)";
                    else
                        return "@" + column.Name + " " + column.DataType + "(" + column.DataType.MaximumLength + ")";
                case "uniqueidentifier": return "@" + column.Name + " " + column.DataType;
                default:
                    // Any type text not listed above, such as date or time, stops generation with
                    // an exception rather than emitting a declaration.
                    throw new Exception("Invalid SQL Server data type specified: " + column.DataType);
            }
        }
    }




}
