using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Xml;
using Microsoft.Win32;

namespace ObroVik.Projects.Common
{
    /// <summary>
    /// Registration and environment helpers shared by the add-on framework and its loader.
    /// RegisterAssembly and UnregisterAssembly do what regasm does for the COM classes of an
    /// assembly (CLSID and ProgId keys, then the assembly's [ComRegisterFunction] methods), in the
    /// machine classes or, for a user registration, in HKCU\Software\Classes.
    /// </summary>
    public class Utilities
    {
        private const string ManagedCategory = "{62C8FE65-4EBB-45E7-B440-6E39B2CDBF29}";
        private static readonly Utilities instance = new Utilities();

        public static Utilities Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Returns true when the system has a 64-bit registry view beside the 32-bit one.
        /// is32BitsProcess comes back true when this process runs as a 32-bit process.
        /// </summary>
        public static bool CheckSystemWow64Support(ref bool is32BitsProcess)
        {
            is32BitsProcess = IntPtr.Size == 4;
            return Environment.Is64BitOperatingSystem;
        }

        /// <summary>
        /// True when the code runs inside Visual Studio (the designer).
        /// </summary>
        public static bool IsDTEProcess()
        {
            using (Process process = Process.GetCurrentProcess())
                return string.Compare(process.ProcessName, "devenv", StringComparison.OrdinalIgnoreCase) == 0;
        }

        /// <summary>
        /// True when a loader library beside the add-on's assembly is held open by another process.
        /// </summary>
        public static bool IsLoaderLocked(IApplicationContext context)
        {
            string folder = Path.GetDirectoryName(context.GetType().Assembly.Location);
            foreach (string name in new string[] { "adxloader.dll", "adxloader64.dll" })
            {
                string file = Path.Combine(folder, name);
                if (!File.Exists(file))
                    continue;
                try
                {
                    using (new FileStream(file, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                    {
                    }
                }
                catch (IOException)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Reads the log folder from the loader's manifest (attribute logFolder of its root element).
        /// Returns an empty string when there is no manifest or it names no folder.
        /// </summary>
        public static string GetLoaderLogPath(string manifestPath)
        {
            if (!File.Exists(manifestPath))
                return string.Empty;
            try
            {
                XmlDocument manifest = new XmlDocument();
                manifest.Load(manifestPath);
                return manifest.DocumentElement.GetAttribute("logFolder");
            }
            catch (XmlException)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Loads an image embedded in the framework assembly, or returns null when there is none.
        /// </summary>
        public static Bitmap GetEmbeddedBitmap(string resourceName)
        {
            Stream stream = typeof(Utilities).Assembly.GetManifestResourceStream(resourceName);
            if (stream == null)
                return null;
            using (stream)
                return new Bitmap(stream);
        }

        private static RegistryKey OpenClassesRoot(bool adminRegistration, OBDELIXTargetRegistryHive targetHive)
        {
            RegistryView view = targetHive == OBDELIXTargetRegistryHive.trh64Bits ? RegistryView.Registry64 : RegistryView.Registry32;
            if (adminRegistration)
                return RegistryKey.OpenBaseKey(RegistryHive.ClassesRoot, view);
            return RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, view).CreateSubKey("Software\\Classes");
        }

        /// <summary>
        /// A public, creatable, non-generic class that neither it nor its assembly marks ComVisible(false).
        /// </summary>
        private static bool IsComClass(Type t)
        {
            ComVisibleAttribute visible = (ComVisibleAttribute)Attribute.GetCustomAttribute(t, typeof(ComVisibleAttribute), false)
                ?? (ComVisibleAttribute)Attribute.GetCustomAttribute(t.Assembly, typeof(ComVisibleAttribute));
            return t.IsClass && t.IsPublic && !t.IsAbstract && !t.IsGenericType && (visible == null || visible.Value)
                && t.GetConstructor(Type.EmptyTypes) != null;
        }

        private static void CallUserFunctions(Type t, Type attributeType)
        {
            for (Type current = t; current != null; current = current.BaseType)
            {
                foreach (MethodInfo method in current.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (method.IsDefined(attributeType, false))
                    {
                        method.Invoke(null, new object[] { t });
                        return;
                    }
                }
            }
        }

        public void RegisterAssembly(Assembly assembly, bool setCodeBase, bool adminRegistration, OBDELIXTargetRegistryHive targetHive, bool callUserFunctions)
        {
            // The types' own functions run after the class keys are closed: they open the same keys,
            // and Mono's registry lets go of a key for every handle when one handle to it is closed.
            List<Type> registered = new List<Type>();
            using (RegistryKey classes = OpenClassesRoot(adminRegistration, targetHive))
            {
                foreach (Type t in assembly.GetExportedTypes())
                {
                    if (!IsComClass(t))
                        continue;
                    registered.Add(t);
                    string clsid = t.GUID.ToString("B").ToUpper();
                    string progId = Marshal.GenerateProgIdForType(t);
                    using (RegistryKey key = classes.CreateSubKey("CLSID\\" + clsid))
                    {
                        key.SetValue(string.Empty, t.FullName);
                        using (RegistryKey server = key.CreateSubKey("InprocServer32"))
                        {
                            server.SetValue(string.Empty, "mscoree.dll");
                            server.SetValue("ThreadingModel", "Both");
                            server.SetValue("Class", t.FullName);
                            server.SetValue("Assembly", assembly.FullName);
                            server.SetValue("RuntimeVersion", assembly.ImageRuntimeVersion);
                            if (setCodeBase)
                                server.SetValue("CodeBase", new Uri(assembly.Location).AbsoluteUri);
                        }
                        using (RegistryKey prog = key.CreateSubKey("ProgId"))
                            prog.SetValue(string.Empty, progId);
                        key.CreateSubKey("Implemented Categories\\" + ManagedCategory).Close();
                    }
                    using (RegistryKey prog = classes.CreateSubKey(progId))
                    {
                        prog.SetValue(string.Empty, t.FullName);
                        using (RegistryKey id = prog.CreateSubKey("CLSID"))
                            id.SetValue(string.Empty, clsid);
                    }
                }
            }
            if (callUserFunctions)
            {
                foreach (Type t in registered)
                    CallUserFunctions(t, typeof(ComRegisterFunctionAttribute));
            }
        }

        public void UnregisterAssembly(Assembly assembly, bool adminRegistration, OBDELIXTargetRegistryHive targetHive, bool callUserFunctions, bool removeProgIds)
        {
            foreach (Type t in assembly.GetExportedTypes())
            {
                if (IsComClass(t))
                    UnregisterType(t, adminRegistration, targetHive, callUserFunctions, removeProgIds);
            }
        }

        /// <summary>
        /// Runs the type's [ComUnregisterFunction] when asked, then removes its CLSID and ProgId keys.
        /// </summary>
        public void UnregisterType(Type t, bool adminRegistration, OBDELIXTargetRegistryHive targetHive, bool callUserFunctions, bool removeProgIds)
        {
            if (callUserFunctions)
                CallUserFunctions(t, typeof(ComUnregisterFunctionAttribute));
            using (RegistryKey classes = OpenClassesRoot(adminRegistration, targetHive))
            {
                if (removeProgIds)
                    classes.DeleteSubKeyTree(Marshal.GenerateProgIdForType(t), false);
                classes.DeleteSubKeyTree("CLSID\\" + t.GUID.ToString("B").ToUpper(), false);
            }
        }
    }
}
