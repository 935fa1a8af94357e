/*
 * The entry point lets one copy run per named mutex, then prepares the per-user application data
 * folder and offers browser extensions. It then builds the ConfigurationForm and runs a message
 * loop with no main form. The static constructor fills Name, Version and AppDataPath before Main
 * runs, and Logger and Utilities use them to build their file paths. Configuration stays null
 * until Main creates the form.
 */
using System;
using System.Reflection;
using System.Net;
using System.Windows.Forms;
using System.IO;
using System.Threading;

namespace Click2Pop8x8
{
	static class Program
	{
		public const string URL_ROOT_C2P = "http://updates.example/restvocti/";
		private const string DIR = "zaltatro Virtual Office\\Click2Pop";
		public const string REG_PATH = "Software\\zaltatro Virtual Office\\Click2Pop";
		public static readonly string Name;
		public static readonly string DisplayName;
		public static readonly string Version;
		public static readonly string AppDataPath;

		/// <summary>
		/// Kept in a static field so the mutex stays referenced for the whole run, and a second
		/// launch finds the name already taken.
		/// </summary>
		private static Mutex mutex;
		private static ConfigurationForm configuration;
		public static ConfigurationForm Configuration { get { return configuration; } }

		static Program()
		{

			AssemblyName assemblyName = Assembly.GetExecutingAssembly().GetName();
			Name = assemblyName.Name;
			DisplayName = "zaltatro Click2Pop";
			Version = assemblyName.Version.Major + "." + assemblyName.Version.Minor + "." + assemblyName.Version.Build;
			AppDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\" + DIR + "\\";
		}

		[STAThread]
		private static void Main()
		{
			// Any exception during startup is swallowed by the empty catch at the end, and the
			// process then exits.
			try
			{
				bool createdNew;
				// createdNew is false when another process already holds this name. The Global
				// prefix places the name in the namespace shared across sessions.
				mutex = new Mutex(false, @"Global\" + Name, out createdNew);
				if (!createdNew)
				{ // First instance is already running
					SignalFirstInstance();
					return;
				}

				if (!Directory.Exists(AppDataPath))
				{
					try { Directory.CreateDirectory(AppDataPath); }
					catch { }
				}

				Utilities.InstallBrowserExtension(WebBrowser.Firefox);
				Utilities.InstallBrowserExtension(WebBrowser.Chrome);

				Application.EnableVisualStyles();
				Application.SetCompatibleTextRenderingDefault(false);
				configuration = new ConfigurationForm();
				configuration.Startup();
				// Running with no form keeps the message loop alive after Startup; it returns only
				// when Application.Exit is called.
				Application.Run();
			}
			catch { }
		}

		private static void SignalFirstInstance()
		{
			WebClient webClient = new WebClient();
			// A second copy only sends an HTTP GET to port 13001 on localhost, with the program
			// name as the path, and then exits. A failure here goes to Main's catch.
			webClient.DownloadString("http://localhost:13001/" + Name);
		}
	}
}
