// Stands in for XPO's SQLite provider and AutoCreateOption (DevExpress.Xpo.DB), with only the
// members that 023 calls. No SQLite is used: the connection string only names the file, which the
// data layer of XpoDefault.GetDataLayer keeps as plain XML. The password is not applied; the file
// is not encrypted.
using System.Data.Common;

namespace DevExpress.Xpo.DB
{
    public enum AutoCreateOption
    {
        /// <summary>
        /// The file is created if it is missing, and a class's table when the class is first stored.
        /// </summary>
        DatabaseAndSchema
    }

    public static class SQLiteConnectionProvider
    {
        public static string GetConnectionString(string database, string password)
        {
            var builder = new DbConnectionStringBuilder();
            builder["XpoProvider"] = "SQLite";
            builder["Data Source"] = database;
            builder["Password"] = password;
            return builder.ConnectionString;
        }
    }
}
