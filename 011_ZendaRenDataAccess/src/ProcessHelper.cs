/*
 * Uses Win32 token APIs to start a process at low integrity and to read the current process's
 * integrity level. CreateLowIntegrityProcess opens and duplicates the current process token,
 * attaches a low mandatory label SID, and starts the given command line with that token.
 * GetProcessIntegrityLevel reads the label from the current token and returns its RID, which
 * GetProcessIntegrityLevelDescription maps to a name. Each method frees every handle, SID and
 * unmanaged buffer in a finally block.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using ZendaRen.DataAccess.ProcessIntegrity;

namespace ZendaRen.DataAccess
{
    public class ProcessHelper
    {
        /// <summary>
        /// Token access rights for OpenProcessToken, combined below with a bitwise OR.
        /// </summary>
        private const uint TOKEN_ASSIGN_PRIMARY = 0x0001;
        private const uint TOKEN_DUPLICATE = 0x0002;
        private const uint TOKEN_QUERY = 0x0008;
        private const uint TOKEN_ADJUST_DEFAULT = 0x0080;
        private const int ERROR_INSUFFICIENT_BUFFER = 122;

        public static void CreateLowIntegrityProcess(string commandLine)
        {
            SafeTokenHandle hToken = null, hNewToken = null;
            IntPtr pIntegritySid = IntPtr.Zero;
            int TokenInformationLength = 0;
            IntPtr TokenInformation = IntPtr.Zero;
            STARTUPINFO si = new STARTUPINFO();
            WindowsApi.PROCESS_INFORMATION pi = new WindowsApi.PROCESS_INFORMATION();
            TOKEN_MANDATORY_LABEL tml = new TOKEN_MANDATORY_LABEL();

            try
            {
                // The duplicate, adjust-default and assign-primary rights are needed to copy the
                // token, change its integrity label and start a process with it.
                if (!NativeMethod.OpenProcessToken(Process.GetCurrentProcess().Handle,
                    (uint)(TOKEN_DUPLICATE | TOKEN_ADJUST_DEFAULT | TOKEN_QUERY | TOKEN_ASSIGN_PRIMARY), out hToken))
                    throw new Win32Exception();

                // A desired access of 0 gives the copy the same access as the original.
                // CreateProcessAsUser needs a primary token, not an impersonation token.
                if (!NativeMethod.DuplicateTokenEx(hToken, 0, IntPtr.Zero, SECURITY_IMPERSONATION_LEVEL.SecurityImpersonation,
                    TOKEN_TYPE.TokenPrimary, out hNewToken))
                    throw new Win32Exception();

                // A one-sub-authority SID under the mandatory label authority whose single
                // sub-authority is the low RID.
                if (!NativeMethod.AllocateAndInitializeSid(ref NativeMethod.SECURITY_MANDATORY_LABEL_AUTHORITY, 1,
                    (int)NativeMethod.SECURITY_MANDATORY_LABEL.SECURITY_MANDATORY_LOW_RID, 0, 0, 0, 0, 0, 0, 0, out pIntegritySid))
                    throw new Win32Exception();

                // SE_GROUP_INTEGRITY marks the SID as the token's integrity label.
                tml.Label.Attributes = NativeMethod.SE_GROUP_INTEGRITY;
                tml.Label.Sid = pIntegritySid;

                TokenInformationLength = Marshal.SizeOf(tml);
                // The label is copied into unmanaged memory because SetTokenInformation takes a
                // raw pointer; false is passed because the new buffer holds no previous structure
                // to free.
                TokenInformation = Marshal.AllocHGlobal(TokenInformationLength);
                Marshal.StructureToPtr(tml, TokenInformation, false);

                // The length given is the structure size plus the SID length.
                if (!NativeMethod.SetTokenInformation(hNewToken, TOKEN_INFORMATION_CLASS.TokenIntegrityLevel,
                    TokenInformation, TokenInformationLength + NativeMethod.GetLengthSid(pIntegritySid)))
                    throw new Win32Exception();

                // STARTUPINFO must carry its own size in cb before the call.
                si.cb = Marshal.SizeOf(si);

                // With a null application name the first token of commandLine picks the
                // executable, so callers must put the (quoted) program path first. Handles are not
                // inherited and the child is not waited for.
                if (!NativeMethod.CreateProcessAsUser(hNewToken, null, commandLine, IntPtr.Zero, IntPtr.Zero, false, 0, IntPtr.Zero, null, ref si, out pi))
                    throw new Win32Exception();
            }
            finally
            {
                // Cleanup runs whether or not a step threw; each item is released only if it was
                // obtained.
                if (hToken != null)
                {
                    hToken.Close();
                    hToken = null;
                }
                if (hNewToken != null)
                {
                    hNewToken.Close();
                    hNewToken = null;
                }
                if (pIntegritySid != IntPtr.Zero)
                {
                    NativeMethod.FreeSid(pIntegritySid);
                    pIntegritySid = IntPtr.Zero;
                }
                if (TokenInformation != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(TokenInformation);
                    TokenInformation = IntPtr.Zero;
                    TokenInformationLength = 0;
                }
                // Closing the child's process and thread handles does not end the child, which
                // keeps running on its own.
                if (pi.hProcess != IntPtr.Zero)
                {
                    NativeMethod.CloseHandle(pi.hProcess);
                    pi.hProcess = IntPtr.Zero;
                }
                if (pi.hThread != IntPtr.Zero)
                {
                    NativeMethod.CloseHandle(pi.hThread);
                    pi.hThread = IntPtr.Zero;
                }
            }
        }

        public static int GetProcessIntegrityLevel()
        {
            int IL = -1;
            SafeTokenHandle safeTokenHandle = null;
            int TokenInfLength = 0;
            IntPtr ptrTokenInformation = IntPtr.Zero;

            try
            {
                if (!NativeMethod.OpenProcessToken(Process.GetCurrentProcess().Handle, TOKEN_QUERY, out safeTokenHandle))
                    throw new Win32Exception();

                // The first call passes no buffer only to learn the needed size in TokenInfLength;
                // ERROR_INSUFFICIENT_BUFFER is the expected failure and any other error is thrown.
                if (!NativeMethod.GetTokenInformation(safeTokenHandle, TOKEN_INFORMATION_CLASS.TokenIntegrityLevel, IntPtr.Zero, (int)TokenInfLength, out TokenInfLength))
                {
                    int ret = Marshal.GetLastWin32Error();

                    if (ret != ERROR_INSUFFICIENT_BUFFER)
                        throw new Win32Exception(ret);
                }

                ptrTokenInformation = Marshal.AllocHGlobal(TokenInfLength);
                if (ptrTokenInformation == IntPtr.Zero)
                    throw new Win32Exception();

                if (!NativeMethod.GetTokenInformation(safeTokenHandle,
                    TOKEN_INFORMATION_CLASS.TokenIntegrityLevel,
                    ptrTokenInformation,
                    TokenInfLength,
                    out TokenInfLength))
                    throw new Win32Exception();

                // The label's Sid points into the same buffer, so the buffer must stay allocated
                // until the RID is read; it is freed in finally.
                TOKEN_MANDATORY_LABEL tokenIL = (TOKEN_MANDATORY_LABEL)Marshal.PtrToStructure(ptrTokenInformation, typeof(TOKEN_MANDATORY_LABEL));

                // For a mandatory label SID, sub-authority 0 holds the integrity RID that is
                // compared with the constants in GetProcessIntegrityLevelDescription.
                IntPtr pSidSubAuthority = NativeMethod.GetSidSubAuthority(tokenIL.Label.Sid, 0);

                IL = Marshal.ReadInt32(pSidSubAuthority);
            }
            finally
            {
                if (safeTokenHandle != null)
                {
                    safeTokenHandle.Close();
                    safeTokenHandle = null;
                }
                if (ptrTokenInformation != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(ptrTokenInformation);
                    ptrTokenInformation = IntPtr.Zero;
                    TokenInfLength = 0;
                }
            }

            return IL;
        }

        public static string GetProcessIntegrityLevelDescription()
        {
            try
            {
                int il = GetProcessIntegrityLevel();

                // A RID that matches none of the five constants yields "Unknown".
                switch (il)
                {
                    case NativeMethod.SECURITY_MANDATORY_UNTRUSTED_RID: return "Untrusted";
                    case NativeMethod.SECURITY_MANDATORY_LOW_RID: return "Low";
                    case NativeMethod.SECURITY_MANDATORY_MEDIUM_RID: return "Medium";
                    case NativeMethod.SECURITY_MANDATORY_HIGH_RID: return "High";
                    case NativeMethod.SECURITY_MANDATORY_SYSTEM_RID: return "System";
                }
                return "Unknown";
            }
            catch (Exception)
            {
                // Any failure to read the token yields "N/A" instead of an exception.
                return "N/A";
            }
        }
    }
}
