using System;
using Microsoft.Win32;

namespace ObroVik.Projects.Common
{
    /// <summary>
    /// A registry key in the process's own view. CurrentKey is null when OpenKey found no such key, so
    /// callers test it instead of catching. The static *32/*64 members give the root keys of one view.
    /// </summary>
    public class OBDELIXRegistry : IDisposable
    {
        private RegistryKey currentKey;
        private readonly bool ownsKey;

        private OBDELIXRegistry(RegistryKey key, bool ownsKey)
        {
            this.currentKey = key;
            this.ownsKey = ownsKey;
        }

        public RegistryKey CurrentKey
        {
            get { return this.currentKey; }
        }

        public static OBDELIXRegistry CurrentUser
        {
            get { return new OBDELIXRegistry(Registry.CurrentUser, false); }
        }

        public static OBDELIXRegistry LocalMachine
        {
            get { return new OBDELIXRegistry(Registry.LocalMachine, false); }
        }

        public static OBDELIXRegistry ClassesRoot
        {
            get { return new OBDELIXRegistry(Registry.ClassesRoot, false); }
        }

        public static OBDELIXRegistryKey CurrentUser32
        {
            get { return OBDELIXRegistryKey.Open(RegistryHive.CurrentUser, null, true, OBDELIXTargetRegistryHive.trh32Bits); }
        }

        public static OBDELIXRegistryKey CurrentUser64
        {
            get { return OBDELIXRegistryKey.Open(RegistryHive.CurrentUser, null, true, OBDELIXTargetRegistryHive.trh64Bits); }
        }

        public static OBDELIXRegistryKey LocalMachine32
        {
            get { return OBDELIXRegistryKey.Open(RegistryHive.LocalMachine, null, true, OBDELIXTargetRegistryHive.trh32Bits); }
        }

        public static OBDELIXRegistryKey LocalMachine64
        {
            get { return OBDELIXRegistryKey.Open(RegistryHive.LocalMachine, null, true, OBDELIXTargetRegistryHive.trh64Bits); }
        }

        public static OBDELIXRegistryKey ClassesRoot32
        {
            get { return OBDELIXRegistryKey.Open(RegistryHive.ClassesRoot, null, true, OBDELIXTargetRegistryHive.trh32Bits); }
        }

        public static OBDELIXRegistryKey ClassesRoot64
        {
            get { return OBDELIXRegistryKey.Open(RegistryHive.ClassesRoot, null, true, OBDELIXTargetRegistryHive.trh64Bits); }
        }

        /// <summary>
        /// Opens a subkey of this key; the result's CurrentKey is null when the subkey does not exist.
        /// </summary>
        public OBDELIXRegistry OpenKey(string path, bool writable)
        {
            RegistryKey key = this.currentKey != null ? this.currentKey.OpenSubKey(path, writable) : null;
            return new OBDELIXRegistry(key, true);
        }

        public static OBDELIXRegistry OpenSubKey(OBDELIXRegistry parent, string path, bool writable)
        {
            return parent.OpenKey(path, writable);
        }

        public void Dispose()
        {
            if (this.ownsKey && this.currentKey != null)
                this.currentKey.Close();
            this.currentKey = null;
        }
    }
}
