// Stands in for Internet Explorer's part in loading an add-on (IE cannot run here): registers the add-on assembly as
// regasm does (the class key, then its [ComRegisterFunction]), creates each Browser Helper Object that the
// registration listed, hands it a site and a browser through IObjectWithSite.SetSite, navigates to a URL through the
// event sinks the add-on advised, detaches with SetSite(null) and unregisters. The COM interfaces are the ones that
// ObroVik.IE declares. Usage: IEHost <add-on assembly> <url>
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using Microsoft.Win32;
using ObroVik.IE;
using ObroVik.Projects.Common;

namespace IEHost
{
    public static class Program
    {
        private const string HelperObjects = @"Software\Microsoft\Windows\CurrentVersion\Explorer\Browser Helper Objects";

        public static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: IEHost <add-on assembly> <url>");
                return 2;
            }
            Assembly assembly = Assembly.LoadFrom(args[0]);
            // The COM classes: public classes with a fixed GUID that are not hidden from COM.
            List<Type> classes = assembly.GetExportedTypes().Where(t => t.IsClass && !t.IsAbstract && t.IsDefined(typeof(GuidAttribute), false)
                && !t.GetCustomAttributes(typeof(ComVisibleAttribute), false).Cast<ComVisibleAttribute>().Any(a => !a.Value)).ToList();
            foreach (Type type in classes)
                Register(type);
            int result = 0;
            try
            {
                foreach (Type type in classes.Where(IsHelperObject))
                    result = Math.Max(result, Run(type, args[1]));
            }
            finally
            {
                foreach (Type type in classes)
                    Unregister(type);
            }
            return result;
        }

        /// <summary>
        /// What regasm does for one class: the class key under the user's classes, then the class's
        /// [ComRegisterFunction].
        /// </summary>
        private static void Register(Type type)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\Classes\CLSID\" + type.GUID.ToString("B").ToUpper()))
            {
                key.SetValue(string.Empty, type.FullName);
                using (RegistryKey server = key.CreateSubKey("InprocServer32"))
                {
                    server.SetValue(string.Empty, "mscoree.dll");
                    server.SetValue("Class", type.FullName);
                    server.SetValue("Assembly", type.Assembly.FullName);
                    server.SetValue("CodeBase", type.Assembly.CodeBase);
                }
            }
            CallMarked(type, typeof(ComRegisterFunctionAttribute));
            Console.WriteLine("registered " + type.FullName);
        }

        private static void Unregister(Type type)
        {
            CallMarked(type, typeof(ComUnregisterFunctionAttribute));
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\Classes\CLSID\" + type.GUID.ToString("B").ToUpper(), false);
            Console.WriteLine("unregistered " + type.FullName);
        }

        private static void CallMarked(Type type, Type attribute)
        {
            foreach (MethodInfo method in type.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.DeclaredOnly))
            {
                if (method.IsDefined(attribute, false))
                    method.Invoke(null, new object[] { type });
            }
        }

        private static bool IsHelperObject(Type type)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(HelperObjects + @"\" + type.GUID.ToString("B").ToUpper()))
                return key != null;
        }

        /// <summary>
        /// One tab's life of a Browser Helper Object: SetSite, a navigation, SetSite(null). Returns 1
        /// when SetSite stopped before the object listened to the browser.
        /// </summary>
        private static int Run(Type type, string url)
        {
            var browser = new Browser();
            var site = new Site(browser);
            var helper = (IObjectWithSite)Activator.CreateInstance(type);
            // IE knows nothing of the framework; the host listens to the module's errors only to say
            // where SetSite stopped, and leaves them unhandled.
            Exception firstError = null;
            var module = helper as ADXIEModule;
            if (module != null)
                module.OnError += e => firstError = firstError ?? e.Exception;
            Console.WriteLine("SetSite " + type.FullName);
            try
            {
                helper.SetSite(site);
            }
            catch (Exception ex)
            {
                // The add-on's error alert, for one, needs a display.
                Console.WriteLine("SetSite failed: " + ex.GetType().Name + ": " + ex.Message);
            }
            int result = 0;
            if (browser.SinkCount == 0)
            {
                Console.WriteLine("SetSite stopped at its first call into COM or Windows" + (firstError == null ? "." : ": " + firstError.GetType().Name + ": " + firstError.Message));
                result = 1;
            }
            else
            {
                Console.WriteLine(browser.Navigate(url) ? "navigated to " + url : "navigation to " + url + " cancelled by the add-on");
            }
            try
            {
                helper.SetSite(null);
                Console.WriteLine("SetSite(null) " + type.FullName);
            }
            catch (Exception ex)
            {
                Console.WriteLine("SetSite(null) failed: " + ex.Message);
                result = 1;
            }
            (helper as IDisposable)?.Dispose();
            return result;
        }
    }

    /// <summary>
    /// The site IE hands its Browser Helper Objects: its services are the browser and the tab's window.
    /// </summary>
    public class Site : IServiceProviderCOM, IOleWindow
    {
        private readonly Browser browser;

        public Site(Browser browser)
        {
            this.browser = browser;
        }

        public int QueryService(ref Guid guidService, ref Guid riid, out object ppvObject)
        {
            ppvObject = null;
            if (guidService == ExplorerGUIDs.IID_IWebBrowserApp)
                ppvObject = this.browser;
            else if (guidService == ExplorerGUIDs.IID_IShellBrowser && riid == ExplorerGUIDs.IID_IOleWindow)
                ppvObject = this;
            return ppvObject == null ? HRESULT.E_NOINTERFACE : HRESULT.S_OK;
        }

        /// <summary>
        /// The tab's window: there is none here, so its handle is zero.
        /// </summary>
        public void GetWindow(out IntPtr phwnd)
        {
            phwnd = IntPtr.Zero;
        }

        public void ContextSensitiveHelp(bool fEnterMode)
        {
        }
    }

    /// <summary>
    /// The browser: its DWebBrowserEvents2 connection point keeps the advised sinks, and Navigate
    /// fires BeforeNavigate2, then (unless a sink cancels) NavigateComplete2 and DocumentComplete.
    /// </summary>
    public class Browser : IConnectionPointContainer, IConnectionPoint
    {
        private readonly Dictionary<int, ADXIEWebBrowserEvents> sinks = new Dictionary<int, ADXIEWebBrowserEvents>();
        private int lastCookie;

        public int SinkCount
        {
            get { return this.sinks.Count; }
        }

        public bool Navigate(string url)
        {
            object address = url, flags = 0, target = null, postData = null, headers = null;
            bool cancel = false;
            foreach (ADXIEWebBrowserEvents sink in this.sinks.Values.ToArray())
                sink.BeforeNavigate2(this, ref address, ref flags, ref target, ref postData, ref headers, ref cancel);
            if (cancel)
                return false;
            foreach (ADXIEWebBrowserEvents sink in this.sinks.Values.ToArray())
                sink.NavigateComplete2(this, ref address);
            foreach (ADXIEWebBrowserEvents sink in this.sinks.Values.ToArray())
                sink.DocumentComplete(this, ref address);
            return true;
        }

        public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
        {
            ppCP = riid == typeof(ADXIEWebBrowserEvents).GUID ? this : null;
        }

        public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum)
        {
            throw new NotSupportedException();
        }

        public void GetConnectionInterface(out Guid pIID)
        {
            pIID = typeof(ADXIEWebBrowserEvents).GUID;
        }

        public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC)
        {
            ppCPC = this;
        }

        public void Advise(object pUnkSink, out int pdwCookie)
        {
            pdwCookie = ++this.lastCookie;
            this.sinks[pdwCookie] = (ADXIEWebBrowserEvents)pUnkSink;
        }

        public void Unadvise(int dwCookie)
        {
            this.sinks.Remove(dwCookie);
        }

        public void EnumConnections(out IEnumConnections ppEnum)
        {
            throw new NotSupportedException();
        }
    }
}
