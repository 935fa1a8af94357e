using System;
using System.Runtime.InteropServices;

namespace ObroVik.Projects.Common
{
    /// <summary>
    /// The COM interface through which the browser hands a Browser Helper Object its site.
    /// </summary>
    [ComImport, Guid("FC4801A3-2BA9-11CF-A229-00AA003D7352"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IObjectWithSite
    {
        void SetSite([MarshalAs(UnmanagedType.IUnknown)] object site);
        void GetSite(ref Guid riid, [MarshalAs(UnmanagedType.IUnknown)] out object site);
    }
}
