using System;
using System.IO;
using System.Diagnostics;
using System.Management;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Principal;
using System.Windows.Forms;
using Microsoft.Win32;

namespace TelneVik
{
    /// <summary>
    /// Helpers of the add-on: its registry key, its folder, the machine's fingerprint for the login,
    /// the packets' serialization, and the desktop shortcut made by the updater.
    /// </summary>
    public static class Utilities
    {
        private const string RegistryPath = @"Software\Zalvedor Bilgisayar Yazılım\TelneVik";

        /// <summary>
        /// The add-on's key under the current user: the saved user name ("UserName"), the pipe of the
        /// latest toolbar ("EnSonAnaPipeId") and the server's address ("SunucuAdresi").
        /// </summary>
        public static RegistryKey GetRegister
        {
            get { return Registry.CurrentUser.CreateSubKey(RegistryPath); }
        }

        /// <summary>
        /// True when Internet Explorer runs as an administrator.
        /// </summary>
        public static bool isAdmin
        {
            get { return new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator); }
        }

        /// <summary>
        /// The folder of the add-on's assembly, where its helper programs are installed.
        /// </summary>
        public static string GetPluginDirectory()
        {
            return Path.GetDirectoryName(typeof(Utilities).Assembly.Location);
        }

        /// <summary>
        /// The volume serial number of the Windows partition (WMI); empty when WMI cannot tell.
        /// </summary>
        public static string GetWindowsPartionDiskId()
        {
            try
            {
                string drive = Path.GetPathRoot(Environment.GetFolderPath(Environment.SpecialFolder.System)).TrimEnd('\\');
                using (ManagementObject disk = new ManagementObject("win32_logicaldisk.deviceid=\"" + drive + "\""))
                {
                    disk.Get();
                    return Convert.ToString(disk["VolumeSerialNumber"]);
                }
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// The name of the machine's processor (WMI); empty when WMI cannot tell.
        /// </summary>
        public static string GetCpuName()
        {
            try
            {
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT Name FROM Win32_Processor"))
                {
                    foreach (ManagementBaseObject cpu in searcher.Get())
                        return Convert.ToString(cpu["Name"]).Trim();
                }
            }
            catch (Exception)
            {
            }
            return string.Empty;
        }

        public static byte[] ObjectToByteArray(object obj)
        {
            if (obj == null)
                return null;
            BinaryFormatter bf = new BinaryFormatter();
            using (MemoryStream ms = new MemoryStream())
            {
                bf.Serialize(ms, obj);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Asks a yes/no question; true for yes.
        /// </summary>
        public static bool ShowPromt(string text, string caption)
        {
            return MessageBox.Show(text, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
        }

        /// <summary>
        /// Has the updater (GuncellemeProgrami.exe, installed beside the add-on) make the desktop
        /// shortcut that starts Internet Explorer as an administrator.
        /// </summary>
        public static void MasaustuKisayolOlusturGuncellemeKullanarak()
        {
            ProcessStartInfo startInfo = new ProcessStartInfo(Path.Combine(GetPluginDirectory(), "GuncellemeProgrami.exe"), "tur=masaustukisayolu");
            startInfo.UseShellExecute = true;
            Process.Start(startInfo);
        }
    }
}
