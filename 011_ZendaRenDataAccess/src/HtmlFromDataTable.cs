using System.Data;
using System.IO;
using System.Net;
using System.Text;

namespace ZendaRen.DataAccess
{
    /// <summary>
    /// Writes a table as an HTML page: a header row of captions and one row per record, image
    /// columns as pictures, everything else as encoded text.
    /// </summary>
    public static class HtmlFromDataTable
    {
        /// <summary>
        /// Returns the page's text; the file name gives its title.
        /// </summary>
        public static string ConvertToHtmlFile(DataTable table, string fileName)
        {
            StringBuilder html = new StringBuilder();
            html.AppendLine("<!DOCTYPE html>");
            html.AppendLine("<html><head><meta charset=\"utf-16\"><title>" + WebUtility.HtmlEncode(Path.GetFileNameWithoutExtension(fileName)) + "</title></head>");
            html.AppendLine("<body><table border=\"1\">");
            html.Append("<tr>");
            foreach (DataColumn column in table.Columns)
                html.Append("<th>" + WebUtility.HtmlEncode(column.Caption) + "</th>");
            html.AppendLine("</tr>");
            foreach (DataRow row in table.Rows)
            {
                html.Append("<tr>");
                foreach (DataColumn column in table.Columns)
                {
                    string value = WebUtility.HtmlEncode(row[column].ToString());
                    html.Append("<td>" + (DataSaver.IsImage(column) && value.Length > 0 ? "<img src=\"" + value + "\">" : value) + "</td>");
                }
                html.AppendLine("</tr>");
            }
            html.AppendLine("</table></body></html>");
            return html.ToString();
        }
    }
}
