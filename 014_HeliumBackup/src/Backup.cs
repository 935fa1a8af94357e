/*
 * Keeps a file copy of a web page's localStorage and puts it back when the page's copy is older.
 * It works by running embedded scripts in matching pages. On the main host's pages an
 * IndocEventManager is exposed to those scripts, and its two events drive the rest. HeliumUpdated
 * writes the storage to the backup file. HasHelium compares the "_lastU" value of the page and of
 * the file, and if the file's is newer it restores the file's data and reloads the page. Hosts and
 * the URL prefix come from the app settings, and the backup file sits in a per-user folder
 * resolved once per process.
 */
using inWebo;
using inWebo.Logging;
using mshtml;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

namespace HeliumBackup
{
    public class Backup
    {
        private static readonly ILogger log = LogManager.GetLogger(typeof(Backup));
        /// <summary>
        /// Native known-folder lookup; the returned string buffer belongs to the caller and must be
        /// released with Marshal.FreeCoTaskMem, which GetAppDataPath does in its finally block.
        /// </summary>
        [DllImport("shell32.dll")]
        private static extern int SHGetKnownFolderPath([MarshalAs(UnmanagedType.LPStruct)] Guid rfid,
            uint dwFlags, IntPtr hToken, out IntPtr pszPath);

        private static string pathToFolder = null;
        private static string PathToFolder
        {
            get
            {
                // The folder is resolved on first access and then cached for the process lifetime.
                if (pathToFolder == null)
                {
                    pathToFolder = Path.Combine(GetAppDataPath(), "HeliumBackup");
                }
                return pathToFolder;
            }
        }

        private static string HttpPrefix
        {
            get
            {
                return ConfigurationManager.AppSettings["HttpPrefix"];
            }
        }

        public static string HeliumBackupHost
        {
            get
            {
                return ConfigurationManager.AppSettings["HeliumBackupHost"];
            }
        }

        public static string MyinweboHost
        {
            get
            {
                return ConfigurationManager.AppSettings["MyinweboHost"];
            }
        }

        private static string HeliumDomain
        {
            get
            {
                return HttpPrefix + HeliumBackupHost;
            }
        }

        private string BkpFileName
        {
            get
            {
                // The configured host is part of the file name, so each host setting keeps its own
                // backup file.
                return Path.Combine(PathToFolder, "ls." + HeliumBackupHost + ".bkp");
            }
        }

        public static bool IsHeliumDomain(string url)
        {
            try
            {
                Uri uri = new Uri(url);
                // The comparison is ordinal and case-sensitive, and Uri lowercases the scheme and
                // host, so a non-default port in the URL or uppercase letters in the settings make
                // this false.
                return uri.GetLeftPart(UriPartial.Authority).Equals(HeliumDomain);
            }
            catch (Exception e)
            {
                // A malformed or relative URL makes the Uri constructor throw, and that is
                // reported as "not a match" rather than rethrown.
                log.Error(e.Message + " " + e.StackTrace);
                return false;
            }
        }

        public void InjectInUltDoc(HTMLDocument doc)
        {
            log.Debug("InjectInUltDoc");

            Injecter injecter = new Injecter(doc);
            // If the document can't run scripts, nothing is injected and no event handlers are
            // attached.
            if (!injecter.CanExecJs)
            {
                return;
            }

            try
            {
                Assembly assembly = Assembly.GetExecutingAssembly();

                // The order matters: the config script and the two variables come first, then the
                // functions, then the event object, and only after that the backup and check
                // scripts run.
                string content = Helper.GetResourceContent(assembly, "HeliumBackup.Resources.indoc.common.config.js");
                injecter.execScript(content);
                injecter.setIndocVariable("httpPrefix", HttpPrefix);
                injecter.setIndocVariable("heliumBackupHost", HeliumBackupHost);

                content = Helper.GetResourceContent(assembly, "HeliumBackup.Resources.indoc.ieIndocFunctions.js");
                injecter.execScript(content);

                IndocEventManager evMgr = new IndocEventManager(doc);
                // Pages on this host save through HeliumUpdated and ask for a restore check
                // through HasHelium.
                evMgr.HeliumUpdated += HeliumUpdated;
                evMgr.HasHelium += HasHelium;
                injecter.setIndocVariable("HeliumBackupExtension", evMgr);


                content = Helper.GetResourceContent(assembly, "HeliumBackup.Resources.indoc.common.backup.js");
                injecter.execScript(content);
                content = Helper.GetResourceContent(assembly, "HeliumBackup.Resources.indoc.check.js");
                injecter.execScript(content);

            }
            catch (Exception e)
            {
                // An exception stops the rest of the injection sequence and is only logged.
                log.Error(e.Message + " " + e.StackTrace);
            }

        }

        public static bool IsSelfcareDomain(string url)
        {
            try
            {
                Uri uri = new Uri(url);
                string host = uri.Host;
                string suffix = MyinweboHost;
                // A suffix ".example.com" matches the bare host "example.com" here, with the
                // leading dot ignored.
                if (host.Equals(suffix.TrimStart('.'), StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
                string dottedSuffix = suffix.StartsWith(".") ? suffix : "." + suffix;
                return host.EndsWith(dottedSuffix, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception e)
            {
                log.Error(e.Message + " " + e.StackTrace);
                return false;
            }
        }

        public void InjectInSelfcareDoc(HTMLDocument doc)
        {
            log.Debug("InjectInSelfcareDoc");

            Injecter injecter = new Injecter(doc);
            if (!injecter.CanExecJs)
            {
                return;
            }

            try
            {
                Assembly assembly = Assembly.GetExecutingAssembly();

                // Self-care pages get only the config and self-care scripts, with no page
                // variables and no event object.
                string content = Helper.GetResourceContent(assembly, "HeliumBackup.Resources.indoc.common.config.js");
                injecter.execScript(content);

                content = Helper.GetResourceContent(assembly, "HeliumBackup.Resources.indoc.common.selfcare.js");
                injecter.execScript(content);
            }
            catch (Exception e)
            {
                log.Error(e.Message + " " + e.StackTrace);
            }
        }

        private void HeliumUpdated(object sender, IncomingMessage message)
        {
            log.Info("HeliumUpdated");
            if (message.storage == null)
            {
                log.Error("No localStorage in message");
                return;
            }

            // The storage object's JSON text replaces the whole backup file.
            if (!ToDisk(message.storage.ToString()))
            {
                log.Error("Can't save localStorage");
            }

            // The file is read back only for the debug log, and a failed read logs an empty
            // string.
            log.Debug("Saved: " + FromDisk());
        }

        private void HasHelium(object sender, IncomingMessage message)
        {
            // This stays 0 when the message has no storage or no "_lastU" entry, and any backup
            // with a positive stamp then wins.
            long UltLastU = 0;

            //Get Ult's Local Storage
            if (message.storage != null)
            {
                JProperty property = message.storage.Property("_lastU");
                if (property != null)
                {
                    UltLastU = (long)property.Value;
                }
            }

            //Get our Local Storage
            string bkpStr = FromDisk();
            // A missing or unreadable backup file gives an empty string, so there is nothing to
            // restore.
            if (bkpStr.Equals(string.Empty))
            {
                return;
            }
            // The backup is read as one flat JSON object with string values.
            Dictionary<string, string> bkpDic = JsonConvert.DeserializeObject<Dictionary<string, string>>(bkpStr);
            long bkpLastU = 0;
            if (bkpDic.ContainsKey("_lastU"))
            {
                // long.Parse throws if the stored stamp is not numeric, and the exception leaves
                // this handler.
                bkpLastU = long.Parse(bkpDic["_lastU"]);
            }

            // A backup without a stamp, or with a stamp of 0, is never restored.
            if (bkpLastU == 0)
            {
                return;
            }

            // For example, a page stamp of 100 against a backup stamp of 250 triggers a restore,
            // while an equal or higher page stamp leaves the page alone.
            if (UltLastU < bkpLastU)
            {
                log.Info(UltLastU + " < " + bkpLastU + ". Must restore Helium local Storage.");
                string JSONLocalStorage = JsonConvert.SerializeObject(bkpDic, Formatting.None);
                Injecter injecter = new Injecter(message.HTMLDocument);
                try
                {
                    RestoreLocalStorage(injecter, JSONLocalStorage);
                }
                catch (Exception)
                {
                    // RestoreLocalStorage has already logged the error, and returning here skips
                    // the page reload.
                    return;
                }
                ((DispHTMLDocument)message.HTMLDocument).parentWindow.location.reload(false);
            }
        }

        /// <summary>
        /// Injects the restore config, sets the backup JSON as a page variable, then runs the
        /// restore script, and rethrows any failure so that HasHelium does not reload.
        /// </summary>
        private void RestoreLocalStorage(Injecter injecter, string localStorage)
        {
            try
            {
                log.Info("RestoreLocalStorage");

                Assembly assembly = Assembly.GetExecutingAssembly();

                //First we inject indoc Config
                string content = Helper.GetResourceContent(assembly, "HeliumBackup.Resources.indoc.restoreConfig.js");
                injecter.execScript(content);

                injecter.setIndocVariable("backupLocalStorage", localStorage);

                content = Helper.GetResourceContent(assembly, "HeliumBackup.Resources.indoc.restore.js");
                log.Debug("Execute script: " + content);
                injecter.execScript(content);
            }
            catch (Exception e)
            {
                log.Error(e.Message + " " + e.StackTrace);
                throw;
            }
        }

        private string FromDisk()
        {
            string Ret = string.Empty;
            log.Info("FromDisk: " + BkpFileName);

            try
            {
                // Any read error, including a missing file, produces an empty string instead of an
                // exception.
                Ret = File.ReadAllText(BkpFileName);
            }
            catch (Exception e)
            {
                log.Warn("FromDisk: " + e.Message);
                Ret = string.Empty;
            }
            return Ret;
        }

        private bool ToDisk(string content)
        {
            bool Ret = true;
            log.Info("ToDisk " + BkpFileName);

            if (!Directory.Exists(PathToFolder))
            {
                // The folder is created outside the try block, so a failure here reaches the
                // caller as an exception instead of returning false.
                Directory.CreateDirectory(PathToFolder);
            }

            try
            {
                File.WriteAllText(BkpFileName, content);
            }
            catch (Exception e)
            {
                log.Error("ToDisk: " + e.Message);
                Ret = false;
            }
            return Ret;
        }

        private static string GetAppDataPath()
        {
            IntPtr pszPath = IntPtr.Zero;
            try
            {
                // On Windows Vista and later the folder comes from the known-folder API, and on
                // older systems from the roaming ApplicationData folder.
                if (IsWinVistaOrHigher())
                {
                    int hr = SHGetKnownFolderPath(new Guid("A520A1A4-1780-4FF6-BD18-167343C5AF16"), 0, IntPtr.Zero, out pszPath);
                    // A non-negative HRESULT means success, and the string is copied before the
                    // finally block frees the native buffer.
                    if (hr >= 0)
                        return Marshal.PtrToStringAuto(pszPath);
                    // A failing HRESULT is turned into a managed exception and thrown to the
                    // caller.
                    throw Marshal.GetExceptionForHR(hr);
                }
                else
                    return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            }
            finally
            {
                // The finally block frees the buffer on both the return path and the throw path.
                if (pszPath != IntPtr.Zero)
                    Marshal.FreeCoTaskMem(pszPath);
            }
        }

        private static bool IsWinVistaOrHigher()
        {
            OperatingSystem osInfo = Environment.OSVersion;
            return osInfo.Platform == PlatformID.Win32NT && osInfo.Version.Major >= 6;
        }
    }
}
