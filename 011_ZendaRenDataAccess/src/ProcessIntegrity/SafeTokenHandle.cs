/*
 * Declares a SID authority struct marshaled as six inline bytes, and a safe handle that treats 0
 * and -1 as invalid and releases through NativeMethod.CloseHandle.
 */
using System;
using System.Data.SqlTypes;
using System.Security.Principal;
using Microsoft.Win32.SafeHandles;
using ZendaRen.DataAccess;
using System.Runtime.InteropServices;


namespace ZendaRen.DataAccess.ProcessIntegrity
{
    internal struct SID_IDENTIFIER_AUTHORITY
    {
        /// <summary>
        /// SizeConst fixes the marshaled array at six bytes, so Value must hold six.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6, ArraySubType = UnmanagedType.I1)]
        public byte[] Value;

        public SID_IDENTIFIER_AUTHORITY(byte[] value) 
        {
            Value = value;
        }
    }

    internal class SafeTokenHandle : SafeHandleZeroOrMinusOneIsInvalid
    {
        /// <summary>
        /// The parameterless constructor lets the interop marshaler create an instance for a
        /// returned handle.
        /// </summary>
        private SafeTokenHandle() : base(true) { }
        internal SafeTokenHandle(IntPtr handle) : base(true) { this.SetHandle(handle); }

        protected override bool ReleaseHandle()
        {
            return NativeMethod.CloseHandle(this.handle);
        }
    }
}
