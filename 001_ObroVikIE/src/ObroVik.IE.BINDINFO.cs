using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace ObroVik.IE
{
    /// <summary>
    /// Field order and types must match the native BINDINFO layout exactly, since the URL-loading
    /// interfaces read it by offset; reordering or retyping any field corrupts the marshalled data.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct BINDINFO
    {
        /// <summary>
        /// Byte size of this structure, which the native side uses to tell which fields are
        /// present.
        /// </summary>
        private uint cbSize;
        [MarshalAs(UnmanagedType.LPWStr)]
        private string szExtraInfo;
        private STGMEDIUM stgmedData;
        private uint grfBindInfoF;
        private uint dwBindVerb;
        [MarshalAs(UnmanagedType.LPWStr)]
        private string szCustomVerb;
        /// <summary>
        /// Byte count of the data held in stgmedData.
        /// </summary>
        private uint cbStgmedData;
        private uint dwOptions;
        private uint dwOptionsFlags;
        private uint dwCodePage;
        private SECURITY_ATTRIBUTES securityAttributes;
        private Guid iid;
        private IntPtr pUnk;
        private uint dwReserved;
    }
}
