/*
 * Stores and reads binary values in a per-user registry key whose name is joined from the string
 * fragments below, under Software\Classes\CLSID. Each public method opens or creates that key
 * through OpenAppDataKey, works on it and then closes it. In a protected-mode process, the root
 * comes from the ieframe.dll writable-HKCU shim. Otherwise the root is HKEY_CURRENT_USER, with the
 * AppDataLow branch spelled out in the path.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace ZendaRen.DataAccess
{
    public class RegistryAccess
    {
        private static uint CurrentUserKey = 0x80000001; // HKEY_CURRENT_USER
        private static string S1 = "Classes";
        private static string S2 = "CLSID";

        private static string S4 = "4EE25314";
        private static string S5 = "AAE1";
        private static string S6 = "4669";
        private static string S7 = "B93B";
        private static string S8 = @"A04ACD55411F";

        private static string S_10 = "4EE25314-AAE1-4661-B93B-A04A5D55411C"; 

        private static string AppDataLowName = "AppDataLow";
        private static string SoftwareKeyName = "SOFTWARE";

        /// <summary>
        /// Writes buffer as REG_BINARY under the subkey KeyName. A null buffer throws before the
        /// call. A key that cannot be opened or created is skipped, and nothing reports the outcome
        /// of the write.
        /// </summary>
        public static void SetValue(string KeyName, string ValueName, byte[] buffer)
        {
            uint hkey = OpenAppDataKey(KeyName);
            if (hkey != 0)
            {
                WindowsApi.RegSetValueEx(hkey, ValueName, 0, RegistryValueKind.Binary, buffer, buffer.Length);
                WindowsApi.RegCloseKey(hkey);
            }
        }

        /// <summary>
        /// Deletes the child KeyName of the base key. RegDeleteKey removes only a key without
        /// subkeys, and every failure, including an exception from OpenAppDataKey, is swallowed.
        /// </summary>
        public static void DeleteKey(string KeyName)
        {
            try
            {
                uint hkey = OpenAppDataKey(null);
                if (hkey != 0)
                {
                    WindowsApi.RegDeleteKey(hkey, KeyName);
                    WindowsApi.RegCloseKey(hkey);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// RegQueryValueEx replaces bufferLength with the number of bytes it wrote, and only those
        /// are copied out. Returns null when the key cannot be opened or the query fails, including
        /// a value larger than the 64000-byte buffer.
        /// </summary>
        public static byte[] GetValueBytes(string KeyName, string ValueName)
        {
            byte[] returnValue = null;
            uint hkey = OpenAppDataKey(KeyName);
            if (hkey != 0)
            {
                uint type;
                byte[] buffer = new byte[64000];
                int bufferLength = buffer.Length;
                int result = WindowsApi.RegQueryValueEx(hkey, ValueName, 0, out type, buffer, ref bufferLength);
                WindowsApi.RegCloseKey(hkey);
                if (result == 0)
                {
                    returnValue = new byte[bufferLength];
                    for (int i = 0; i < bufferLength; i++)
                        returnValue[i] = buffer[i];
                }
            }
            return returnValue;
        }



        /********************************************************************************************************/
        private static uint OpenAppDataKey(string KeyName)
        {
            string keyPath = "";
            uint hkeyRet = 0;
            int result = 0;
            uint hkeyRoot = 0;
            string SEP = @"\";
            string SEP_DASH = "-";


            // The fragments are joined with dashes into one key name beneath Classes\CLSID.
            string CLSIDKeyName = @S1 + SEP + @S2 + SEP + @S4 + SEP_DASH + @S5 + SEP_DASH + @S6 + SEP_DASH + @S7 + SEP_DASH + @S8;

            // A protected-mode process cannot write HKCU directly, so it gets a writable root from
            // the shim and uses a path relative to that root.
            bool run32bit = WindowsApi.IsProtectedModeProcess();
            if (run32bit)
            {
                result = WindowsApi.IEGetWriteableHKCU(ref hkeyRoot);
                if (result != 0)
                    throw new Exception("Cannot get writable registry HKCU");
                keyPath = "Software" + SEP + CLSIDKeyName;
            }
            else
            {
                hkeyRoot = CurrentUserKey;
                keyPath = "SOFTWARE" + SEP + "AppDataLow" + SEP + "Software" + SEP + CLSIDKeyName;
            }

            // Example: KeyName "Settings" appends "\Settings"; null or empty targets the base key
            // itself, which DeleteKey relies on.
            string key = keyPath + (!String.IsNullOrEmpty(KeyName) ? SEP + KeyName : "");

            uint hkey = 0;
            result = WindowsApi.RegOpenKey(hkeyRoot, key, out hkey);
            if (result != 0) // no such key, let's create it
            {
                // RegCreateKeyA also opens the key if it already exists.
                result = WindowsApi.RegCreateKeyA(hkeyRoot, key, out hkey);
                if (result != 0)
                {
                    hkeyRet = 0;
                }
                else
                {
  
                    hkeyRet = hkey;
                }
            }
            else
            {
                hkeyRet = hkey;
            }
            return hkeyRet;
        }

    }
}
