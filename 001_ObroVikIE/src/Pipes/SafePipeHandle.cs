/*
 * Wraps a native pipe handle so it is closed through CloseHandle when released, treating zero and
 * -1 as invalid. The private constructor lets interop create an instance for a returned handle,
 * and the internal one adopts an existing handle, with or without ownership.
 */
using System;
using System.Security;
using System.Security.Permissions;
using Microsoft.Win32.SafeHandles;

namespace ObroVik.IE.Pipes
{
    [SecurityCritical(SecurityCriticalScope.Everything),
    SecurityPermission(SecurityAction.LinkDemand, UnmanagedCode = true),
    HostProtection(SecurityAction.LinkDemand, MayLeakOnAbort = true)]
    public class SafePipeHandle : SafeHandleZeroOrMinusOneIsInvalid
    {
        private SafePipeHandle() : base(true)
        {
        }

        internal SafePipeHandle(IntPtr preexistingHandle, bool ownsHandle)
            : base(ownsHandle)
        {
            this.SetHandle(preexistingHandle);
        }

        protected override bool ReleaseHandle()
        {
            return (Win32.CloseHandle(this.handle));
        }
    }
}
