using System;
using System.Runtime.InteropServices;

namespace ZendaRen.DataAccess.ProcessIntegrity
{
    /// <summary>
    /// The advapi32 and kernel32 token calls and values that ProcessHelper uses to read and lower
    /// a process's integrity level.
    /// </summary>
    internal static class NativeMethod
    {
        public const int SECURITY_MANDATORY_UNTRUSTED_RID = 0x00000000;
        public const int SECURITY_MANDATORY_LOW_RID = 0x00001000;
        public const int SECURITY_MANDATORY_MEDIUM_RID = 0x00002000;
        public const int SECURITY_MANDATORY_HIGH_RID = 0x00003000;
        public const int SECURITY_MANDATORY_SYSTEM_RID = 0x00004000;

        public enum SECURITY_MANDATORY_LABEL
        {
            SECURITY_MANDATORY_UNTRUSTED_RID = NativeMethod.SECURITY_MANDATORY_UNTRUSTED_RID,
            SECURITY_MANDATORY_LOW_RID = NativeMethod.SECURITY_MANDATORY_LOW_RID,
            SECURITY_MANDATORY_MEDIUM_RID = NativeMethod.SECURITY_MANDATORY_MEDIUM_RID,
            SECURITY_MANDATORY_HIGH_RID = NativeMethod.SECURITY_MANDATORY_HIGH_RID,
            SECURITY_MANDATORY_SYSTEM_RID = NativeMethod.SECURITY_MANDATORY_SYSTEM_RID
        }

        /// <summary>
        /// The authority of integrity label SIDs (S-1-16-...). A field, since the call takes it by
        /// reference.
        /// </summary>
        public static SID_IDENTIFIER_AUTHORITY SECURITY_MANDATORY_LABEL_AUTHORITY =
            new SID_IDENTIFIER_AUTHORITY(new byte[] { 0, 0, 0, 0, 0, 16 });

        public const uint SE_GROUP_INTEGRITY = 0x00000020;

        [DllImport("advapi32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool OpenProcessToken(IntPtr hProcess, uint desiredAccess, out SafeTokenHandle hToken);

        [DllImport("advapi32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool DuplicateTokenEx(SafeTokenHandle hExistingToken, uint dwDesiredAccess, IntPtr lpTokenAttributes,
            SECURITY_IMPERSONATION_LEVEL impersonationLevel, TOKEN_TYPE tokenType, out SafeTokenHandle phNewToken);

        [DllImport("advapi32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool AllocateAndInitializeSid(ref SID_IDENTIFIER_AUTHORITY pIdentifierAuthority, byte nSubAuthorityCount,
            int dwSubAuthority0, int dwSubAuthority1, int dwSubAuthority2, int dwSubAuthority3,
            int dwSubAuthority4, int dwSubAuthority5, int dwSubAuthority6, int dwSubAuthority7, out IntPtr pSid);

        [DllImport("advapi32.dll")]
        public static extern IntPtr FreeSid(IntPtr pSid);

        [DllImport("advapi32.dll")]
        public static extern int GetLengthSid(IntPtr pSid);

        [DllImport("advapi32.dll")]
        public static extern IntPtr GetSidSubAuthority(IntPtr pSid, uint nSubAuthority);

        [DllImport("advapi32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool GetTokenInformation(SafeTokenHandle hToken, TOKEN_INFORMATION_CLASS tokenInfoClass,
            IntPtr pTokenInfo, int tokenInfoLength, out int returnLength);

        [DllImport("advapi32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool SetTokenInformation(SafeTokenHandle hToken, TOKEN_INFORMATION_CLASS tokenInfoClass,
            IntPtr pTokenInfo, int tokenInfoLength);

        [DllImport("advapi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool CreateProcessAsUser(SafeTokenHandle hToken, string applicationName, string commandLine,
            IntPtr pProcessAttributes, IntPtr pThreadAttributes, bool bInheritHandles, uint dwCreationFlags,
            IntPtr pEnvironment, string currentDirectory, ref STARTUPINFO startupInfo, out WindowsApi.PROCESS_INFORMATION processInformation);

        [DllImport("kernel32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool CloseHandle(IntPtr handle);
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct STARTUPINFO
    {
        public int cb;
        public string lpReserved;
        public string lpDesktop;
        public string lpTitle;
        public int dwX;
        public int dwY;
        public int dwXSize;
        public int dwYSize;
        public int dwXCountChars;
        public int dwYCountChars;
        public int dwFillAttribute;
        public int dwFlags;
        public short wShowWindow;
        public short cbReserved2;
        public IntPtr lpReserved2;
        public IntPtr hStdInput;
        public IntPtr hStdOutput;
        public IntPtr hStdError;
    }

    internal struct SID_AND_ATTRIBUTES
    {
        public IntPtr Sid;
        public uint Attributes;
    }

    internal struct TOKEN_MANDATORY_LABEL
    {
        public SID_AND_ATTRIBUTES Label;
    }

    internal enum SECURITY_IMPERSONATION_LEVEL
    {
        SecurityImpersonation = 2
    }

    internal enum TOKEN_TYPE
    {
        TokenPrimary = 1
    }

    internal enum TOKEN_INFORMATION_CLASS
    {
        TokenIntegrityLevel = 25
    }
}
