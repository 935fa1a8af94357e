using System;
using System.IO;

namespace ZendaRen.DataAccess
{
    /// <summary>
    /// The application log: one time-stamped line per entry in ZendaRen.log in the data folder,
    /// written by the add-on, the scraper and the broker alike.
    /// </summary>
    public static class Log
    {
        private static readonly object logLock = new object();

        public static string FileName
        {
            get { return Path.Combine(FileSystem.DataFolder, ProductInfo.ProductName + ".log"); }
        }

        /// <summary>
        /// A log that cannot be written (another process holds it) loses the line rather than
        /// failing the caller.
        /// </summary>
        public static void WriteLine(string message)
        {
            lock (logLock)
            {
                try
                {
                    File.AppendAllText(FileName, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + message + Environment.NewLine);
                }
                catch (IOException)
                {
                }
            }
        }

        public static void Clear()
        {
            lock (logLock)
            {
                File.WriteAllText(FileName, "");
            }
        }
    }
}
