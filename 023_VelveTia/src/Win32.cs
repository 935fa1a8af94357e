/*
 * Declares a P/Invoke binding to the shell's SHGetFileInfo and the flag that asks for a file's
 * type name.
 */
using System;
using System.Runtime.InteropServices;

namespace VelveTia
{
    class Win32
    {
        [DllImport("shell32.dll")]
        public static extern IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes, ref SHFILEINFO psfi, uint cbSizeFileInfo, uint uFlags);

        public const uint SHGFI_TYPENAME = 0x400;

    }
}
