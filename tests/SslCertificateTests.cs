using System;
using System.Collections;
using System.IO;
using System.Runtime.CompilerServices;
using System.Security.Cryptography.X509Certificates;
using SSLCertificate;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The installer reads its certificate files from beside its own assembly, which is the test's
    /// output folder. Binding the port with netsh is Windows only, so here Install and Uninstall stop
    /// at that step with an error after the store work before it has been done.
    /// </summary>
    public class SslCertificateTests : IDisposable
    {
        private static readonly string Beside = AppDomain.CurrentDomain.BaseDirectory;
        private static readonly string Pfx = Path.Combine(Beside, "zaltatro_Localhost.pfx");
        private static readonly string Cer = Path.Combine(Beside, "zaltatro_Inc.cer");
        private static readonly string Data = Path.Combine(Beside, "data");
        private static readonly string Click2PopFolder;

        /// <summary>
        /// RemoveItems takes its folder from the user's application data when it is first used, so
        /// that is pointed at a folder of the test's own rather than the user's.
        /// </summary>
        static SslCertificateTests()
        {
            string oldConfig = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Path.GetTempPath(), "ssl-" + Guid.NewGuid().ToString("N")));
            Click2PopFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "zaltatro Virtual Office", "Click2Pop");
            RuntimeHelpers.RunClassConstructor(typeof(RemoveItems).TypeHandle);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", oldConfig);
        }

        public void Dispose()
        {
            File.Delete(Pfx);
            File.Delete(Cer);
            RemoveFromStore(StoreName.My, "localhost");
        }

        private static X509Certificate2Collection FindInStore(StoreName name, string subject)
        {
            var store = new X509Store(name, StoreLocation.LocalMachine);
            store.Open(OpenFlags.ReadOnly);
            try
            {
                return store.Certificates.Find(X509FindType.FindBySubjectName, subject, false);
            }
            finally
            {
                store.Close();
            }
        }

        private static void RemoveFromStore(StoreName name, string subject)
        {
            var store = new X509Store(name, StoreLocation.LocalMachine);
            store.Open(OpenFlags.ReadWrite);
            store.RemoveRange(store.Certificates.Find(X509FindType.FindBySubjectName, subject, false));
            store.Close();
        }

        [Fact]
        public void InstallStopsWhenACertificateFileIsMissing()
        {
            var error = Assert.Throws<Exception>(() => new CertificateInstaller_PortBinder().Install(new Hashtable()));
            Assert.Contains("zaltatro_Localhost.pfx Certificate Not Found", error.Message);
        }

        [Fact]
        public void InstallAddsThePersonalCertificateThenBindsThePort()
        {
            File.Copy(Path.Combine(Data, "zaltatro_Localhost.pfx"), Pfx, true);
            File.Copy(Path.Combine(Data, "zaltatro_Inc.cer"), Cer, true);
            var error = Assert.Throws<Exception>(() => new CertificateInstaller_PortBinder().Install(new Hashtable()));
            // The certificate is in the personal store; the port binding that follows needs netsh.
            Assert.StartsWith("Error Occured While Installing", error.Message);
            Assert.Contains("zaltatro_Localhost.pfx", error.Message);
            Assert.Contains("netsh", error.Message);
            Assert.Single(FindInStore(StoreName.My, "localhost"));
        }

        [Fact]
        public void CommitDeletesTheCertificateFiles()
        {
            File.Copy(Path.Combine(Data, "zaltatro_Localhost.pfx"), Pfx, true);
            File.Copy(Path.Combine(Data, "zaltatro_Inc.cer"), Cer, true);
            new CertificateInstaller_PortBinder().Commit(new Hashtable());
            Assert.False(File.Exists(Pfx));
            Assert.False(File.Exists(Cer));
        }

        [Fact]
        public void UninstallRemovesThePersonalCertificateThenUnbindsThePort()
        {
            var store = new X509Store(StoreName.My, StoreLocation.LocalMachine);
            store.Open(OpenFlags.ReadWrite);
            store.Add(new X509Certificate2(Path.Combine(Data, "zaltatro_Localhost.pfx"), "<PFX_PASSWORD>"));
            store.Close();
            var error = Assert.Throws<Exception>(() => new CertificateInstaller_PortBinder().Uninstall(new Hashtable()));
            Assert.Contains("netsh", error.Message);
            Assert.Empty(FindInStore(StoreName.My, "localhost"));
        }

        [Fact]
        public void RemoveXmlFilesDeletesTheFolderClick2PopWrites()
        {
            Directory.CreateDirectory(Click2PopFolder);
            File.WriteAllText(Path.Combine(Click2PopFolder, "configuration.xml"), "<configuration />");
            RemoveItems.RemoveXmlFiles();
            Assert.False(Directory.Exists(Click2PopFolder));
        }
    }
}
