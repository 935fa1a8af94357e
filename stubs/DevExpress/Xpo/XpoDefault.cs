// Stands in for XpoDefault and IDataLayer of DevExpress.Xpo, with only the members that 023 uses:
// the process's default data layer, the data layer for a connection string, and the default session
// that persistent objects created without a session belong to.
using System;
using System.Data.Common;
using DevExpress.Xpo.DB;

namespace DevExpress.Xpo
{
    public interface IDataLayer
    {
    }

    public static class XpoDefault
    {
        private static Session session;

        /// <summary>
        /// The data layer of every session that was given none.
        /// </summary>
        public static IDataLayer DataLayer { get; set; }

        public static Session Session
        {
            get { return session ?? (session = new Session()); }
        }

        public static IDataLayer GetDataLayer(string connectionString, AutoCreateOption autoCreateOption)
        {
            var builder = new DbConnectionStringBuilder { ConnectionString = connectionString };
            if (!builder.TryGetValue("Data Source", out object file) || string.IsNullOrEmpty(file as string))
                throw new ArgumentException("The connection string names no Data Source.", "connectionString");
            return new FileDataLayer((string)file, autoCreateOption);
        }
    }
}
