using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace ObroVik.IE
{
    /// <summary>
    /// The native BINDINFO of a download, as IInternetBindInfo.GetBindInfo fills it in.
    /// Field order and types must match the native BINDINFO layout exactly, since the URL-loading
    /// interfaces read it by offset; reordering or retyping any field corrupts the marshalled data.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    [ComVisible(false)]
    public struct ADXIEBindInfo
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

        public uint Size
        {
            get { return cbSize; }
            set { cbSize = value; }
        }

        public ADXIEBindInfoOptions Options
        {
            get { return (ADXIEBindInfoOptions)dwOptions; }
        }

        public ADXIEBICodepage CodePage
        {
            get { return (ADXIEBICodepage)dwCodePage; }
        }
    }
}
