/*
 * Declares P/Invoke entry points for the ieframe.dll protected-mode shims and the advapi32
 * registry calls, with the constants, flags and structs they take. Registry keys travel as uint
 * values rather than safe handles, so callers such as RegistryAccess must pair every open or
 * create with RegCloseKey. Most functions return a status in which 0 means success. Only
 * IsProtectedModeProcess holds managed logic, and it turns any failure to reach ieframe.dll into
 * false.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using Microsoft.Win32.SafeHandles;


namespace ZendaRen.DataAccess
{
    public class WindowsApi
    {
        public class HRESULT
        {
            public static readonly int S_OK = 0x0000;
            public static readonly int S_FALSE = 0x0001;
            public static readonly int E_NOTIMPL = 0x0002;
            public static readonly int E_INVALIDARG = 0x0003;
            public static readonly int E_FAIL = 0x0004;
        }

        public const int S_OK = 0x0000;
        public const int S_FALSE = 0x0001;
        /// <summary>
        /// E_ACCESSDENIED does not fit in a signed int, hence uint.
        /// </summary>
        public const uint E_ACCESSDENIED = 0x80070005;

        /// <summary>
        /// Bit flags combined with '|'. Some names share a value, for example OFN_READONLY and
        /// OFN_SHARENOWARN are both 1, so a combined value cannot be mapped back to names.
        /// </summary>
        public const int OFN_CREATEPROMPT = 8192;
        public const int OFN_DONTADDTORECENT = 33554432;
        public const int OFN_ENABLEHOOK = 32;
        public const int OFN_ENABLEINCLUDENOTIFY = 4194304;
        public const int OFN_ENABLESIZING = 8388608;
        public const int OFN_ENABLETEMPLATE = 64;
        public const int OFN_ENABLETEMPLATEHANDLE = 128;
        public const int OFN_EX_NOPLACESBAR = 1;
        public const int OFN_EXPLORER = 524288;
        public const int OFN_EXTENSIONDIFFERENT = 1024;
        public const int OFN_FILEMUSTEXIST = 4096;
        public const int OFN_FORCESHOWHIDDEN = 268435456;
        public const int OFN_HIDEREADONLY = 4;
        public const int OFN_LONGNAMES = 2097152;
        public const int OFN_NOCHANGEDIR = 8;
        public const int OFN_NODEREFERENCELINKS = 1048576;
        public const int OFN_NOLONGNAMES = 262144;
        public const int OFN_NONETWORKBUTTON = 131072;
        public const int OFN_NOREADONLYRETURN = 32768;
        public const int OFN_NOTESTFILECREATE = 65536;
        public const int OFN_NOVALIDATE = 256;
        public const int OFN_OVERWRITEPROMPT = 2;
        public const int OFN_PATHMUSTEXIST = 2048;
        public const int OFN_READONLY = 1;
        public const int OFN_SHAREAWARE = 16384;
        public const int OFN_SHAREFALLTHROUGH = 2;
        public const int OFN_SHARENOWARN = 1;
        public const int OFN_SHAREWARN = 0;
        public const int OFN_SHOWHELP = 16;
        public const int OFN_USEMONIKERS = 16777216;


        public const int OFS_MAXPATHNAME = 128;

        // Known Folders
        public const string FOLDERID_InternetCache = "{352481E8-33BE-4251-BA85-6007CAEDCF9D}"; // IE - Protected Mode Low
        public const string FOLDERID_History = "{D9DC8A3B-B784-432E-A781-5A1130A75963}"; // IE - Protected Mode Low
        public const string FOLDERID_Cookies = "{2B0F765D-C0E9-4171-908E-08A611B84FF6}"; // IE - Protected Mode Low
        public const string FOLDERID_LocalAppDataLow = "{A520A1A4-1780-4FF6-BD18-167343C5AF16}"; // Windows Vista and Windows 7 and later
        public const string FOLDERID_RoamingAppData = "{3EB685DB-65F9-4CF6-A03A-E3EF65729F3D}"; // Windows Vista and Windows 7 and later. The file system directory that serves as a common repository for application-specific data ” Under C:\Users\UserName\AppData\Roaming
        public const string FOLDERID_LocalAppData = "{F1B32785-6FBA-4FCF-9D55-7B8E7F157091}"; // Windows Vista and Windows 7 and later. The file system directory that serves as a data repository for local (non-roaming) applications. A roaming user works on more than one computer on a network. A roaming user's profile is kept on a server on the network and is loaded onto a system when the user logs on. ” Under C:\Users\UserName\AppData\Local

        [DllImport("ieframe.dll")]
        public static extern int IECancelSaveFile(uint hState);

        /// <summary>
        /// The marshaler copies the native wide string into lppwstrPath and then frees the native
        /// copy.
        /// </summary>
        [DllImport("ieframe.dll", CharSet = CharSet.Unicode)]
        public static extern int IEGetWriteableFolderPath(ref Guid clsidFolderID, out string lppwstrPath);

        [DllImport("ieframe.dll")]
        public static extern int IEIsProtectedModeProcess(ref bool pbResult);

        /// <summary>
        /// Takes a pointer, not a string, so the caller allocates a wide string (for example with
        /// Marshal.StringToHGlobalUni) and frees it after the call.
        /// </summary>
        [DllImport("ieframe.dll")]
        public static extern int IEIsProtectedModeURL(IntPtr pszUrl);

        /// <summary>
        /// lpInfo.cbSize must hold the struct size. The process and thread handles returned in
        /// pProcInfo belong to the caller, who must close them.
        /// </summary>
        [DllImport("ieframe.dll")]
        public static extern int IELaunchURL(IntPtr pszUrl, ref PROCESS_INFORMATION pProcInfo, ref IELAUNCHURLINFO lpInfo);

        [DllImport("ieframe.dll")]
        public static extern int IERefreshElevationPolicy();

        [DllImport("ieframe.dll", CharSet = CharSet.Unicode)]
        public static extern int IESaveFile(uint hState, string lpwstrSourceFile);

        /// <summary>
        /// The state returned in phState must then go to exactly one of IESaveFile, which copies
        /// the source file to the chosen path, or IECancelSaveFile.
        /// </summary>
        [DllImport("ieframe.dll", CharSet = CharSet.Unicode)]
        public static extern int IEShowSaveFileDialog(uint hwnd, string lpwstrInitialFileName, string lpwstrInitialDir, string lpwstrFilter, string lpwstrDefExt, uint dwFilterIndex, uint dwFlags, out string lppwstrDestinationFilePath, ref uint phState);

        public struct IELAUNCHURLINFO
        {
            public uint cbSize;
            public uint dwCreationFlags;
        }

        public struct PROCESS_INFORMATION
        {
            public IntPtr hProcess;
            public IntPtr hThread;
            public uint dwProcessId;
            public uint dwThreadId;
        }

        #region iershims.h
        /// <summary>
        /// Supplies a writable HKCU root for a protected-mode process; RegistryAccess uses it in
        /// place of the fixed HKEY_CURRENT_USER value.
        /// </summary>
        [DllImport("ieframe.dll")]
        public static extern int IEGetWriteableHKCU(ref uint phKey);

        /// <summary>
        /// Bit options for IERegCreateKeyEx that can be combined.
        /// </summary>
        [Flags]
        public enum RegOption
        {
            NonVolatile = 0,
            Volatile = 1,
            CreateLink = 2,
            BackupRestore = 4,
            OpenLink = 8
        }

        /// <summary>
        /// Filled by IERegCreateKeyEx to say whether the key was newly created or already existed.
        /// </summary>
        public enum RegResult
        {
            CreatedNewKey = 0x00000001,
            OpenedExistingKey = 0x00000002
        }

        [Flags]
        public enum RegSAM
        {
            QueryValue = 0x00000001,
            SetValue = 0x00000002,
            CreateSubKey = 0x00000004,
            EnumerateSubKeys = 0x00000008,
            Notify = 0x00000010,
            CreateLink = 0x00000020,
            /// <summary>
            /// The WOW64 flags choose the 32-bit or 64-bit registry view.
            /// </summary>
            WOW64_32Key = 0x00000200,
            WOW64_64Key = 0x00000100,
            WOW64_Res = 0x00000300,
            /// <summary>
            /// Read and Write add the standard read right 0x20000 to the specific bits; Execute is
            /// the same as Read.
            /// </summary>
            Read = 0x00020000 | QueryValue | EnumerateSubKeys | Notify,
            Write = 0x00020000 | SetValue | CreateSubKey,
            Execute = Read,
            AllAccess = 0x000f003f
        }

        /// <summary>
        /// nLength must hold the struct size before the struct is passed.
        /// </summary>
        public struct SECURITY_ATTRIBUTES
        {
            public int nLength;
            public IntPtr lpSecurityDescriptor;
            public int bInheritHandle;
        }

        /// <summary>
        /// Takes a subkey path rather than a parent key; the key returned in phkResult still needs
        /// RegCloseKey.
        /// </summary>
        [DllImport("ieframe.dll", CharSet = CharSet.Unicode)]
        public static extern int IERegCreateKeyEx(string lpSubKey, uint Reserved, string lpClass, RegOption dwOptions, RegSAM samDesired, ref SECURITY_ATTRIBUTES lpSecurityAttributes, out uint phkResult, ref RegResult lpdwDisposition);

        [DllImport("ieframe.dll", CharSet = CharSet.Unicode)]
        public static extern int IERegSetValueEx(string lpSubKey, string lpValueName, uint Reserved, uint dwType, byte[] lpData, int cbData);

        #endregion iershims.h

        #region advapi32.dll

        /// <summary>
        /// With no CharSet, the string marshals as ANSI to match the A entry point. The other
        /// registry imports use Unicode and bind to their W versions.
        /// </summary>
        [DllImport("advapi32.dll")]
        public static extern int RegCreateKeyA(uint hKey, string lpSubKey, out uint hkeyResult);

        [DllImport("advapi32.dll", CharSet = CharSet.Unicode)]
        public static extern int RegSetValueEx(uint hKey, string lpValueName, int Reserved, RegistryValueKind dwType, byte[] lpData, int cbData);

        [DllImport("advapi32.dll", CharSet = CharSet.Unicode)]
        public static extern int RegOpenKey(uint hKey, string lpSubKey, out uint phkResult);

        /// <summary>
        /// lpcbData goes both ways: it holds the buffer size on entry and the bytes written on
        /// return. A buffer that is too small gives a nonzero status.
        /// </summary>
        [DllImport("advapi32.dll", CharSet = CharSet.Unicode)]
        public static extern int RegQueryValueEx(uint hKey, string lpValueName, int Reserved, out uint lpType, byte[] lpData, ref int lpcbData);

        [DllImport("advapi32.dll", CharSet = CharSet.Unicode)]
        public static extern int RegCloseKey(uint hKey);

        [DllImport("advapi32.dll", CharSet = CharSet.Unicode)]
        public static extern int RegDeleteKey(uint hKey, string lpSubKey);

        #endregion advapi32.dll

        /// <summary>
        /// The answer comes only from pbResult, which stays false unless the call sets it. Any
        /// exception, such as the DLL or entry point not being found, also yields false, and
        /// RegistryAccess then takes the ordinary HKCU path.
        /// </summary>
        public static bool IsProtectedModeProcess()
        {
            bool pbResult = false;
            try
            {
                IEIsProtectedModeProcess(ref pbResult);
            }
            catch
            {
                pbResult = false;
            }
            return pbResult;
        }
    }
}
