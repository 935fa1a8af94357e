using System.IO;
using System.Reflection;
using ZendaRen.DataModel;
using System;
using System.Web.Script.Serialization;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading;

namespace ZendaRen.DataAccess
{
    /// <summary>
    /// Launches ZendaRen.Scraper.exe from this assembly's folder. Work is handed over through
    /// temp files and quoted arguments.
    /// </summary>
    public class ScraperAccess
    {
        /// <summary>
        /// Starts a new process of ZendaRen.Scraper.exe either low or medium rights are applied. Some sites require some low rights, otherwise weird cookie errors and data might be lost.
        /// </summary>
        /// <param name="siteLayout">The SiteLayout to process.</param>
        public static void StartDataCollectionProcess(SiteLayout siteLayout)
        {
            try
            {
                #region building process command
                // CodeBase is a file URI. Uri.LocalPath turns it into a normal path, and
                // GetDirectoryName drops the assembly name.
                Uri uri = new Uri(Assembly.GetExecutingAssembly().GetName().CodeBase);
                string currentDirectory = Path.GetDirectoryName(uri.LocalPath);
                string scraperPath = Path.Combine(currentDirectory, "ZendaRen.Scraper.exe");
                string tempFile = FileSystem.GetTempFileName();
                string browserFile = FileSystem.GetTempFileName();
                // The "collect" run gets the layout file and the browser file. The "show" run gets
                // only the browser file, so the two processes share browserFile.
                string commandLine = Quote("collect") + " " + Quote(tempFile) + " " + Quote(browserFile);
                string commandLineShowBrowser = Quote("show") + " " + Quote(browserFile);

                var serializer = new JavaScriptSerializer { MaxJsonLength = int.MaxValue };
                // The layout must be on disk before either process starts, because the scraper
                // reads it from tempFile.
                FileSystem.WriteText(tempFile, serializer.Serialize(siteLayout));

                #endregion

                // Low rights apply only when this process runs in protected mode and the OS major
                // version is above 5.
                bool protectedMode = WindowsApi.IsProtectedModeProcess();


                //only use low rights on Vista / Win7 for now. On XP it gree da beugz
                if (protectedMode && System.Environment.OSVersion.Version.Major > 5)
                {
                    // Path.Combine returns scraperPath unchanged because it is already absolute.
                    // The path is quoted here because CreateProcessAsUser receives only a command
                    // line.
                    string processCall = Quote(Path.Combine(currentDirectory, scraperPath)) + " "
                        + commandLine;

                    Log.WriteLine("Integrity Level: " + ProcessHelper.GetProcessIntegrityLevelDescription());
                    Log.WriteLine("Cookies: " + Environment.GetFolderPath(Environment.SpecialFolder.Cookies));
                    Log.WriteLine("Starting standalone scraper with low rights. Command file: " + processCall);


                    ProcessHelper.CreateLowIntegrityProcess(processCall);
                }
                else
                {
                    Log.WriteLine("Starting standalone scraper with medium rights. Input file: " + commandLineShowBrowser);

                    Process process = new Process();
                    process.StartInfo = new ProcessStartInfo()
                    {
                        UseShellExecute = false,
                        FileName = scraperPath,
                        Arguments = commandLine,
                    };


                    process.Start();
                }

                //a little wait to get the tempfiles not cleared before the low rights process has started.
                System.Threading.Thread.Sleep(200);

                // The show process always starts, whichever branch ran, about 200 ms after the
                // collect process. Neither process is waited on.
                Process browserProcess = new Process();
                browserProcess.StartInfo = new ProcessStartInfo()
                {
                    UseShellExecute = false,
                    FileName = scraperPath,
                    Arguments = commandLineShowBrowser,
                };

                browserProcess.Start();
            }
            catch (Win32Exception w32x)
            {
                // Launch errors are logged and rethrown, so callers must handle them.
                Log.WriteLine(w32x.Message + " Errorcode: " + w32x.NativeErrorCode.ToString());
                throw;
            }
            catch (Exception x)
            {
                Log.WriteLine(x.Message);
                throw;
            }

        }

        /// <summary>
        /// Starts the scraper with the scheduler command.
        /// </summary>
        /// <param name="siteLayout">The SiteLayout to process.</param>
        public static void StartSchedulerProcess(SiteLayout siteLayout)
        {
            try
            {
                #region building process command
                Uri uri = new Uri(Assembly.GetExecutingAssembly().GetName().CodeBase);
                string currentDirectory = Path.GetDirectoryName(uri.LocalPath);
                string scraperPath = Path.Combine(currentDirectory, "ZendaRen.Scraper.exe");
                string tempFile = FileSystem.GetTempFileName();
                // The argument is the enum member's name, so renaming ScraperCommand.Schedule
                // changes what the scraper receives.
                string commandLine = Quote(ScraperCommand.Schedule.ToString()) + " " + Quote(tempFile);

                var serializer = new JavaScriptSerializer { MaxJsonLength = int.MaxValue };
                FileSystem.WriteText(tempFile, serializer.Serialize(siteLayout));

                #endregion

                Log.WriteLine("Starting standalone scheduler with medium rights. Input file: " + commandLine);

                Process process = new Process();
                process.StartInfo = new ProcessStartInfo()
                {
                    UseShellExecute = false,
                    FileName = scraperPath,
                    Arguments = commandLine,
                };


                process.Start();
            }
            catch (Win32Exception w32x)
            {
                Log.WriteLine(w32x.Message + " Errorcode: " + w32x.NativeErrorCode.ToString());
                throw;
            }
            catch (Exception x)
            {
                Log.WriteLine(x.Message);
                throw;
            }

        }

        /// <summary>
        /// Starts the scraper with the browser command.
        /// </summary>
        /// <param name="url">The URL to open.</param>
        public static void StartBrowserProcess(string url)
        {
            try
            {
                #region building process command
                Uri uri = new Uri(Assembly.GetExecutingAssembly().GetName().CodeBase);
                string currentDirectory = Path.GetDirectoryName(uri.LocalPath);
                string scraperPath = Path.Combine(currentDirectory, "ZendaRen.Scraper.exe");
                // Double quotes become %22 so the URL cannot close the quoted argument early. A
                // null URL is passed as an empty quoted argument.
                string commandLine = Quote(ScraperCommand.Browse.ToString()) + " " + Quote(url == null ? null : url.Replace("\"", "%22"));

                #endregion

                Log.WriteLine("Starting standalone browser with medium rights. URL: " + commandLine);

                Process process = new Process();
                process.StartInfo = new ProcessStartInfo()
                {
                    UseShellExecute = false,
                    FileName = scraperPath,
                    Arguments = commandLine,
                };


                process.Start();
            }
            catch (Win32Exception w32x)
            {
                Log.WriteLine(w32x.Message + " Errorcode: " + w32x.NativeErrorCode.ToString());
                throw;
            }
            catch (Exception x)
            {
                Log.WriteLine(x.Message);
                throw;
            }

        }
        private static string Quote(string val)
        {
            // This only wraps the value in quotes and escapes nothing inside it. Callers must keep
            // double quotes out of val.
            return "\"" + val + "\"";
        }


        private static void NetOutputDataHandler(Object sendingProcess, DataReceivedEventArgs outLine)
        {
            if (!String.IsNullOrEmpty(outLine.Data))
            {
            }
        }

    }
}
