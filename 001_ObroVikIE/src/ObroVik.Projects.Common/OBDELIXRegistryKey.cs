using System;
using Microsoft.Win32;

namespace ObroVik.Projects.Common
{
    /// <summary>
    /// A registry key opened in the 32-bit or the 64-bit view. SwapPlatform reopens the same key in the
    /// other view, so one set of registration steps can run over both views.
    /// </summary>
    public class OBDELIXRegistryKey : IDisposable
    {
        private readonly RegistryHive hive;
        private readonly string path;
        private readonly bool writable;
        private OBDELIXTargetRegistryHive target;
        private RegistryKey key;

        internal OBDELIXRegistryKey(RegistryHive hive, string path, bool writable, OBDELIXTargetRegistryHive target, RegistryKey key)
        {
            this.hive = hive;
            this.path = path;
            this.writable = writable;
            this.target = target;
            this.key = key;
        }

        internal static OBDELIXRegistryKey Open(RegistryHive hive, string path, bool writable, OBDELIXTargetRegistryHive target)
        {
            RegistryKey baseKey = RegistryKey.OpenBaseKey(hive, ToView(target));
            if (string.IsNullOrEmpty(path))
                return new OBDELIXRegistryKey(hive, path, writable, target, baseKey);
            RegistryKey subKey = baseKey.OpenSubKey(path, writable);
            if (subKey == null)
                return null;
            return new OBDELIXRegistryKey(hive, path, writable, target, subKey);
        }

        private static RegistryView ToView(OBDELIXTargetRegistryHive target)
        {
            return target == OBDELIXTargetRegistryHive.trh64Bits ? RegistryView.Registry64 : RegistryView.Registry32;
        }

        private string Combine(string name)
        {
            return string.IsNullOrEmpty(this.path) ? name : this.path + "\\" + name;
        }

        public OBDELIXTargetRegistryHive TargetRegistryHive
        {
            get { return this.target; }
        }

        public OBDELIXRegistryKey OpenSubKey(string name, bool writable)
        {
            return Open(this.hive, Combine(name), writable, this.target);
        }

        public OBDELIXRegistryKey CreateSubKey(string name)
        {
            RegistryKey subKey = this.key.CreateSubKey(name);
            return new OBDELIXRegistryKey(this.hive, Combine(name), true, this.target, subKey);
        }

        /// <summary>
        /// Deletes the subkey, with its whole tree when recursive is set. A missing subkey is not an error.
        /// </summary>
        public void DeleteSubKey(string name, bool recursive)
        {
            if (recursive)
                this.key.DeleteSubKeyTree(name, false);
            else
                this.key.DeleteSubKey(name, false);
        }

        public void DeleteValue(string name)
        {
            this.key.DeleteValue(name, false);
        }

        public string[] GetSubKeyNames()
        {
            return this.key.GetSubKeyNames();
        }

        public string[] GetValueNames()
        {
            return this.key.GetValueNames();
        }

        /// <summary>
        /// Returns false, and leaves value as it was, when the key holds no such value.
        /// </summary>
        public bool GetValue(string name, ref object value)
        {
            object v = this.key.GetValue(name);
            if (v == null)
                return false;
            value = v;
            return true;
        }

        public void SetValue(string name, object value)
        {
            this.key.SetValue(name, value);
        }

        /// <summary>
        /// Reopens the key in the other registry view. The key stays null when it does not exist there.
        /// </summary>
        public void SwapPlatform()
        {
            this.target = this.target == OBDELIXTargetRegistryHive.trh32Bits ? OBDELIXTargetRegistryHive.trh64Bits : OBDELIXTargetRegistryHive.trh32Bits;
            if (this.key != null)
                this.key.Close();
            RegistryKey baseKey = RegistryKey.OpenBaseKey(this.hive, ToView(this.target));
            this.key = string.IsNullOrEmpty(this.path) ? baseKey : baseKey.OpenSubKey(this.path, this.writable);
        }

        public void Dispose()
        {
            if (this.key != null)
            {
                this.key.Close();
                this.key = null;
            }
        }
    }
}
