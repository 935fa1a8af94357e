/*
 * Registers and removes Internet Explorer elevation-policy entries so that two companion
 * executables, located in the same folder as the running assembly, can be launched from the
 * browser. Install writes one key per executable in both the machine hive and the user hive, each
 * named by its own fixed GUID. Uninstall deletes those keys along with the scraper's
 * browser-emulation value. Both methods swallow every exception, so any failure, such as a denied
 * machine-hive write, silently stops the remaining steps. SetBrowserEmulation derives an emulation
 * value from the installed browser's major version.
 */
using System;
using System.Reflection;
using System.IO;
using Microsoft.Win32;
using System.Runtime.InteropServices;

namespace ZendaRen
{
    public class ElevationPolicy
    {
        /// <summary>
        /// Each executable has one GUID for the machine hive (the ones ending in 1) and one for the
        /// user hive (ending in 2). Install and Uninstall must use the same pairs, or the keys
        /// Install writes are never removed.
        /// </summary>
        static Guid brokerElevation1 = new Guid("06054d3a-cc30-4b28-b3d0-6113fc422402");
        static Guid scraperMediumElevation1 = new Guid("2D5415D5-338B-4CA1-9859-22EC3E554CD1");
        static Guid brokerElevation2 = new Guid("FF1326AC-5271-442E-B7C9-69159286B835");
        static Guid scraperMediumElevation2 = new Guid("7FDFA840-1C66-47AD-A321-34E6E7738855");
        static string scraperAppName = "ZendaRen.Scraper.exe";
        static string brokerAppName = "ZendaRen.Broker.exe";

        public static void Install()
        {
            try
            {
                Assembly thisExe = System.Reflection.Assembly.GetExecutingAssembly();
                // Both executables are expected to sit beside this assembly, so the directory of
                // its location becomes the AppPath for each policy.
                string brokerPath = System.IO.Path.GetDirectoryName(thisExe.Location);

                RegistryKey elevationPolicyKey;
                // The "B" format wraps the GUID in braces to form the subkey name under
                // ElevationPolicy. CreateSubKey opens the key if it already exists, so running
                // Install again overwrites the values.
                elevationPolicyKey = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\Internet Explorer\Low Rights\ElevationPolicy\" + brokerElevation1.ToString("B"));
                SerBrokerValues(brokerPath, brokerAppName, elevationPolicyKey);

                elevationPolicyKey = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Microsoft\Internet Explorer\Low Rights\ElevationPolicy\" + brokerElevation2.ToString("B"));
                SerBrokerValues(brokerPath, brokerAppName, elevationPolicyKey);

                string scraperPath = System.IO.Path.GetDirectoryName(thisExe.Location);

                elevationPolicyKey = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\Internet Explorer\Low Rights\ElevationPolicy\" + scraperMediumElevation1.ToString("B"));
                SetScraperValues(elevationPolicyKey, scraperPath, scraperAppName);

                elevationPolicyKey = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Microsoft\Internet Explorer\Low Rights\ElevationPolicy\" + scraperMediumElevation2.ToString("B"));
                SetScraperValues(elevationPolicyKey, scraperPath, scraperAppName);
            }
            catch { }
        }

        /// <summary>
        /// Writes the three values the elevation policy reads: the folder, the file name, and a
        /// policy of 3, which lets the browser launch that executable silently at medium integrity.
        /// </summary>
        static void SetScraperValues(RegistryKey elevationPolicyKey, string scraperPath, string scraperAppName)
        {
            elevationPolicyKey.SetValue("AppPath", scraperPath);
            elevationPolicyKey.SetValue("AppName", scraperAppName);
            elevationPolicyKey.SetValue("Policy", 0x03, RegistryValueKind.DWord);
        }

        /// <summary>
        /// Writes the same values as SetScraperValues, but takes its parameters in a different
        /// order, so callers must pass the key last here.
        /// </summary>
        static void SerBrokerValues(string brokerPath, string brokerAppName, RegistryKey elevationPolicyKey)
        {
            elevationPolicyKey.SetValue("AppPath", brokerPath);
            elevationPolicyKey.SetValue("AppName", brokerAppName);
            elevationPolicyKey.SetValue("Policy", 0x03, RegistryValueKind.DWord);
        }

        static void SetBrowserEmulation(string scraperAppName)
        {
            // Stays 0 when the first dot-separated part of Version is not a number, and in that
            // case no emulation value is written.
            int browserVersion = 0;

            string RegPath = @"SOFTWARE\Microsoft\Internet Explorer";
            RegistryKey ourKey = Registry.LocalMachine.OpenSubKey(RegPath);
            if (ourKey != null)
            {
                string versionString = ourKey.GetValue("Version").ToString();
                if (!string.IsNullOrEmpty(versionString))
                {
                    string[] versionResults = versionString.Split('.');
                    if (versionResults.Length > 0)
                    {
                        int.TryParse(versionResults[0], out browserVersion);
                    }
                }
            }

            // Only major versions 8 and 9 are handled. For a Version of "9.0.8112.16421", the
            // first part is 9, which gives 9000, and that is written under the scraper's name in
            // both hives.
            if (browserVersion == 8 || browserVersion == 9)
            {
                int regValue = browserVersion * 1000;
                RegistryKey regKey = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\Internet Explorer\MAIN\FeatureControl\FEATURE_BROWSER_EMULATION");
                regKey.SetValue("ZendaRen.Scraper.exe", regValue);

                regKey = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Microsoft\Internet Explorer\MAIN\FeatureControl\FEATURE_BROWSER_EMULATION");
                regKey.SetValue("ZendaRen.Scraper.exe", regValue);
            }
        }

        public static void Uninstall()
        {
            try
            {
                // Each line reopens the ElevationPolicy parent and deletes one GUID subtree. The
                // first exception jumps to the empty catch, which leaves the later keys and values
                // in place. Passing false to DeleteValue makes it ignore a missing emulation
                // value.
                Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\Internet Explorer\Low Rights\ElevationPolicy\").DeleteSubKeyTree(brokerElevation1.ToString("B"));
                Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\Internet Explorer\Low Rights\ElevationPolicy\").DeleteSubKeyTree(scraperMediumElevation1.ToString("B"));
                Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\Internet Explorer\MAIN\FeatureControl\FEATURE_BROWSER_EMULATION").DeleteValue(scraperAppName, false);

                Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Microsoft\Internet Explorer\Low Rights\ElevationPolicy\").DeleteSubKeyTree(brokerElevation2.ToString("B"));
                Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Microsoft\Internet Explorer\Low Rights\ElevationPolicy\").DeleteSubKeyTree(scraperMediumElevation2.ToString("B"));
                Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Microsoft\Internet Explorer\MAIN\FeatureControl\FEATURE_BROWSER_EMULATION").DeleteValue(scraperAppName, false);
            }
            catch (Exception)
            {

            }
        }
    }
}
