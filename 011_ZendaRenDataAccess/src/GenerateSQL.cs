using System;
using System.Data;
using System.Text;

namespace ZendaRen.DataAccess
{
    /// <summary>
    /// Writes a table as an export script of INSERT statements, one per row, into the table named
    /// (the DataTable's own name when none is given). The script is a file for another database, so the values are written as quoted
    /// literals: text in single quotes with inner quotes doubled, DBNull as NULL.
    /// </summary>
    public static class GenerateSQL
    {
        public static string BuildInsertSQL(DataTable table, string tableName)
        {
            StringBuilder columns = new StringBuilder();
            foreach (DataColumn column in table.Columns)
            {
                if (columns.Length > 0)
                    columns.Append(", ");
                columns.Append(QuoteName(column.ColumnName));
            }

            StringBuilder sql = new StringBuilder();
            foreach (DataRow row in table.Rows)
            {
                StringBuilder values = new StringBuilder();
                foreach (DataColumn column in table.Columns)
                {
                    if (values.Length > 0)
                        values.Append(", ");
                    values.Append(row.IsNull(column) ? "NULL" : "'" + row[column].ToString().Replace("'", "''") + "'");
                }
                sql.Append("INSERT INTO " + QuoteName(string.IsNullOrEmpty(tableName) ? table.TableName : tableName) + " (" + columns + ") VALUES (" + values + ");" + Environment.NewLine);
            }
            return sql.ToString();
        }

        private static string QuoteName(string name)
        {
            return "[" + name.Replace("]", "]]") + "]";
        }
    }
}
