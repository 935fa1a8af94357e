/*
 * Writes a DataTable as delimited text, either to any TextWriter or to a string. WriteToStream
 * writes an optional header of column captions, then one line per row, with the separator between
 * fields and '\n' after the last field. WriteItem quotes a field when asked to or when its text
 * would otherwise break the format.
 */
using System.Data;
using System.IO;
namespace ZendaRen.DataAccess
{
    public class CsvWriter
    {
        public static string WriteToString(DataTable table, bool header, bool quoteall, string separator)
        {
            using (StringWriter writer = new StringWriter())
            {
                WriteToStream(writer, table, header, quoteall, separator);
                return writer.ToString();
            }
        }
        public static void WriteToStream(TextWriter stream, DataTable table, bool header, bool quoteall, string separator)
        {
            int interval;
            // With zero columns neither loop writes anything, not even a newline.
            if (header)
            {
                for (interval = 0; interval < table.Columns.Count; interval++)
                {
                    WriteItem(stream, table.Columns[interval].Caption, quoteall, separator);
                    if (interval < table.Columns.Count - 1)
                    {
                        stream.Write(separator);
                    }
                    else
                    {
                        stream.Write('\n');
                    }
                }
            }
            foreach (DataRow row in table.Rows)
            {
                for (interval = 0; interval < table.Columns.Count; interval++)
                {
                    // Missing cell values are DBNull, whose ToString is an empty string, so they
                    // are written as empty fields.
                    WriteItem(stream, row[interval], quoteall, separator);
                    if (interval < table.Columns.Count - 1)
                    {
                        stream.Write(separator);
                    }
                    else
                    {
                        stream.Write('\n');
                    }
                }
            }
        }
        private static void WriteItem(TextWriter stream, object item, bool quoteall, string separator)
        {
            // A null item writes nothing; the separator is still written by the caller.
            if (item == null)
            {
                return;
            }
            string s = item.ToString();
            // Commas always trigger quoting, even when the separator is something else such as
            // ";".
            if (quoteall || s.IndexOfAny("\",\n\r".ToCharArray()) > -1
                || (!string.IsNullOrEmpty(separator) && s.Contains(separator)))
            {
                // Inner quotes are doubled: the value a"b is written as "a""b".
                stream.Write("\"" + s.Replace("\"", "\"\"") + "\"");
            }
            else
            {
                stream.Write(s);
            }
        }
    }
}
