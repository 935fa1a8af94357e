/*
 * Appends timestamped entries to AppDataPath plus Name plus ".log" through one shared StreamWriter
 * that the static constructor opens. Info, Warn and Error map to types 2, 1 and 0, and WriteEntry
 * drops any type above the configured LogLevel. Failures, from opening the file to writing a line,
 * are caught and ignored.
 */
using System;
using System.IO;

namespace Click2Pop8x8
{
	internal static class Logger
	{
		public const int LEVEL_LOW = 0;
		public const int LEVEL_MED = 1;
		public const int LEVEL_HIGH = 2;

		private static readonly string logFile;
		private static StreamWriter writer;
		private static object writerLock;

		static Logger()
		{
			logFile = Program.AppDataPath + Program.Name + ".log";

			try
			{
				writerLock = new object();
				// AutoFlush writes each line out at once. If opening fails, writer stays null, so
				// each later WriteEntry fails inside its catch and writes nothing.
				writer = new StreamWriter(logFile, true); // "true" means append
				writer.AutoFlush = true;
			}
			catch { }
		}

		public static void Close()
		{
			try { writer.Close(); }
			catch { }
		}

		private static void WriteEntry(object message, int type)
		{ // 0:Error 1:Warning 2:Info
			try
			{
				// For example, LogLevel 1 keeps errors (0) and warnings (1) and skips info (2).
				// Until Program.Configuration is set, reading LogLevel throws and the entry is
				// dropped.
				if (type > Program.Configuration.LogLevel)
				{ // 0:Low 1:Med 2:High
					return; // Skip insufficiently severe log levels
				}
				string logType = type == 0 ? "ERROR" : (type == 1 ? "WARNING" : "INFO");
				// The lock keeps lines from concurrent threads whole and stops them from
				// interleaving.
				lock (writerLock)
				{
					writer.WriteLine(DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + " " + logType + " - " + message);
				}
			}
			catch { }
		}

		public static void Info(object message)
		{
			WriteEntry(message, 2);
		}

		public static void Warn(object message)
		{
			WriteEntry(message, 1);
		}

		public static void Error(object message)
		{
			WriteEntry(message, 0);
		}
	}
}
