/*
 * Provides a toolbox bitmap attribute that chooses one of several icon resource names according to
 * the Visual Studio instance hosting the current process. The base constructor argument comes from
 * SelectIconName. It locates the DTE object through the COM Running Object Table and caches it in
 * a static field. From its RegistryRoot it takes a major version, maps 12 and 14 to 11, and picks
 * the first icon whose file name ends in a matching dash suffix. Without a match it falls back to
 * the first name, or to an empty string when none are given, and every error is swallowed.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using HINSTANCE = System.IntPtr;
using HMODULE = System.IntPtr;
using HWND = System.IntPtr;
using System.Reflection;
using System.Security.Permissions;
using System.IO;
using System.Diagnostics;
using System.Security;
using IRunningObjectTable = System.Runtime.InteropServices.ComTypes.IRunningObjectTable;
using IEnumMoniker = System.Runtime.InteropServices.ComTypes.IEnumMoniker;
using IMoniker = System.Runtime.InteropServices.ComTypes.IMoniker;
using IBindCtx = System.Runtime.InteropServices.ComTypes.IBindCtx;
using Microsoft.Win32;
using System.Drawing;


namespace ObroVik.IE
{
    [ComVisible(false)]
    [AttributeUsage(AttributeTargets.Class)]
    public class OBDELIXToolBoxItemAttribute : ToolboxBitmapAttribute
    {
        /// <summary>
        /// The icon is resolved each time the attribute is constructed; only the DTE lookup is
        /// cached across instances.
        /// </summary>
        public OBDELIXToolBoxItemAttribute(Type T, string[] iconNames):base(T, SelectIconName(iconNames)) { }

        /// <summary>
        /// The cache holds only a non-null result, so a failed lookup is retried on the next
        /// construction.
        /// </summary>
        private static object _DTE;
        private static Assembly[] assemblyList;

        /// <summary>
        /// These are the ole32 entry points for reading the Running Object Table and creating bind
        /// contexts for moniker display names.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("ole32.dll")]
        private static extern int GetRunningObjectTable(int reserved, out IRunningObjectTable prot);

        [System.Runtime.InteropServices.DllImport("ole32.dll")]
        private static extern int CreateBindCtx(int reserved, out IBindCtx ppbc);

        private static object GetDTE()
        {
            object returnObject;
            IntPtr nFetched = IntPtr.Zero;
            IRunningObjectTable rot;
            IEnumMoniker monikerEnumerator;
            IMoniker[] moniker = new IMoniker[1];
            string displayName;
            GetRunningObjectTable(0, out rot);
            IBindCtx bc;
            long hWndThis = 0;

            rot.EnumRunning(out monikerEnumerator);
            monikerEnumerator.Reset();
            Boolean bErrorCatched = false;
            string currProcId = Process.GetCurrentProcess().Id.ToString();
            int PID;
            try
            {
                PID = Process.GetCurrentProcess().Id;
                // If locating this process's main window throws, bErrorCatched makes the .sln
                // branch below accept the first solution object it reaches.
                hWndThis = (Int32)MainWindowFinder.Find(PID);
            }
            catch
            {
                bErrorCatched = true;
            }

            // Next returns 0 while it fetches a moniker, so the loop ends when the table is
            // exhausted.
            while (monikerEnumerator.Next(1, moniker, nFetched) == 0)
            {
                CreateBindCtx(0, out bc);
                moniker[0].GetDisplayName(bc, null, out displayName);

                // A DTE moniker whose display name ends with this process id is returned directly
                // as the automation object.
                if (displayName.StartsWith("!VisualStudio.DTE") && displayName.EndsWith(currProcId))
                {
                    rot.GetObject(moniker[0], out returnObject);
                    return returnObject;
                }
                else if (Path.HasExtension(displayName) && Globals.CompareOBDELIXStrings(Path.GetExtension(displayName), ".sln")) 
                {
                    rot.GetObject(moniker[0], out returnObject);

                    object /*Application*/ dteApp = returnObject.GetType().InvokeMember("Parent", BindingFlags.GetProperty, null, returnObject, null);
                    object /*IVsWindowFrame*/ dteWindow = dteApp.GetType().InvokeMember("MainWindow", BindingFlags.GetProperty, null, dteApp, null);
                    long nCheckHWnd = Convert.ToInt64(dteWindow.GetType().InvokeMember("HWnd", BindingFlags.GetProperty, null, dteWindow, null));
                    if (hWndThis == nCheckHWnd || bErrorCatched)
                        return dteApp;
                }
            }

            // A null result leaves _DTE unset, and GetDTEVersion then falls back to "8".
            return null;
        }

        private static string GetDTEVersion()
        {
            if (_DTE != null)
                try
                {
                    // The last path segment of RegistryRoot is cut at its first dot; a root ending
                    // in "10.0" yields "10".
                    string regroot = (string)_DTE.GetType().InvokeMember("RegistryRoot", BindingFlags.GetProperty, null, _DTE, null);

                    if (!String.IsNullOrEmpty(regroot))
                    {
                        string hyve = Path.GetFileName(regroot);
                        return hyve.Split('.')[0];
                    }
                }
                catch (System.Exception)
                {
                    // its fine
                }
            // "8" is returned when there is no DTE, the root is empty or the property read fails.
            return "8";
        }

        private static string GetCompatibleVSVersion(string vsVersion)
        {
            switch (vsVersion)
            {
                // For example, "12" and "14" both become "11", and any other value, such as "10",
                // passes through unchanged.
                case "12": //2013
                case "14": //2015
                    return "11";
            }
            return vsVersion;
        }

        
        private static string SelectIconName(string[] iconNames)
        {
            string selected = string.Empty;
            try
            {
                if (_DTE == null)
                    _DTE = GetDTE();
                
                if (iconNames != null && iconNames.Length > 0)
                {
                    selected = iconNames[0];
                    string[] tempParts;
                    string vsVersion = GetDTEVersion();
                    foreach (string element in iconNames)
                    {
                        // For "Icon-11.bmp" the parts are "Icon" and "11", so it matches when the
                        // mapped version is "11". Names without a dash never match.
                        tempParts = Path.GetFileNameWithoutExtension(element).Split('-');
                        if ((tempParts.Length > 1) && (tempParts[tempParts.Length - 1] == GetCompatibleVSVersion(vsVersion)))
                        {
                            selected = element;
                            break;
                        }
                    }
                }
            }
            catch (System.Exception)
            {//nothing
            }

            // On an exception, the result is whatever was selected before the failure: the first
            // name or the empty string.
            return selected;
        }
    }

}
