/*
 * Installs two certificate files shipped beside the assembly into the LocalMachine stores and
 * binds the personal one to HTTPS port 13002, then reverses this on uninstall. The constructor
 * resolves the installation folder and both file paths, which Install, Commit and the static
 * RunProcess all rely on. Install adds the .pfx to the personal store and passes its chain to
 * BindToPort, then adds the .cer to the trusted root store. Commit then deletes both files, so it
 * only makes sense after Install. Uninstall removes matching certificates by subject, unbinds the
 * port and clears an application data folder.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration.Install;
using System.IO;
using System.Reflection;
using System.Diagnostics;

using System.Security.Cryptography.X509Certificates;

namespace SSLCertificate
{
    /// <summary>
    /// RunInstaller(true) lets installer tooling such as InstallUtil or a setup custom action
    /// discover and run this class.
    /// </summary>
    [RunInstaller(true)]
    public class CertificateInstaller_PortBinder : Installer
    {
        private IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
        }

        /// <summary>
        /// Index 0 is the .pfx with its private key, bound to the port; index 1 is the .cer for the
        /// root store. Install relies on this order.
        /// </summary>
        string[] certificatePath = new string[2];

        static FileInfo fileInfo = null;
        /// <summary>
        /// Static so the static RunProcess can find httpcfg here; it is empty until the constructor
        /// has run.
        /// </summary>
        static string installationPath = string.Empty;

        /// <summary>
        /// Both the bind and unbind commands use this value, so install and uninstall must agree on
        /// it.
        /// </summary>
        static int port = 13002;
        public CertificateInstaller_PortBinder()
        {
            // AbsolutePath of the code base URI keeps escapes, so a folder like "Program%20Files"
            // must be unescaped on the next line; only %20 is turned back into a space.
            fileInfo = new FileInfo(new Uri(Assembly.GetExecutingAssembly().EscapedCodeBase).AbsolutePath);
            installationPath = fileInfo.Directory.ToString().Replace("%20", " ").ToString();
            certificatePath[0] = (installationPath + "\\zaltatro_Localhost.pfx").ToString();
            certificatePath[1] = (installationPath + "\\zaltatro_Inc.cer").ToString();
            InitializeComponent();
        }

        /// <summary>
        /// Install the certificates into trusted ca and personal and performs port binding.
        /// </summary>
        /// <param name="stateServer"></param>
        public override void Install(System.Collections.IDictionary stateServer)
        {
            // The .pfx is handled first; any throw stops the loop, so a failure there leaves the
            // root certificate uninstalled.
            for (int i = 0; i < certificatePath.Length; i++)
            {
                if (File.Exists(certificatePath[i].ToString()))
                {
                    try
                    {

                        if (i == 0)
                        {
                            BindToPort(InstallCertificate(StoreName.My, certificatePath[i].ToString()));
                        }
                        else
                        {
                            InstallCertificate(StoreName.Root, certificatePath[i].ToString());
                        }
                    }
                    catch (Exception e)
                    {
                        // The inner exception survives only as message text appended after the
                        // file path.
                        throw new Exception("Error Occured While Installing " + certificatePath[i].ToString() + "\n" + e.Message.ToString());
                    }
                }
                else
                {
                    // When i is 1, the .pfx has already been installed and bound before this
                    // aborts.
                    throw new Exception(certificatePath[i].ToString() + " Certificate Not Found, Please Contact zaltatro For Help");
                }
            }
        }

        /// <summary>
        /// Delete the existing certificate files in installation folder
        /// </summary>
        /// <param name="savedState"></param>
        public override void Commit(System.Collections.IDictionary savedState)
        {
            // Files that are already gone are skipped without error.
            for (int i = 0; i < certificatePath.Length; i++)
            {
                if (File.Exists(certificatePath[i]))
                {
                    try
                    {
                        File.Delete(certificatePath[i]);
                    }
                    catch (Exception e)
                    {
                        throw new Exception(e.Message.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Remove the certificates from trusted ca and personal and unbind port.
        /// </summary>
        /// <param name="savedState"></param>
        public override void Uninstall(System.Collections.IDictionary savedState)
        {

            // Stores and subject names are parallel arrays: index 0 pairs the personal store with
            // "localhost", index 1 the root store with the issuer's subject.
            X509Store[] x509Store = new X509Store[2];
            X509Certificate2Collection x509certificateCollection;
            string[] findBySubjectName = new string[2];

            x509Store[0] = new X509Store(StoreName.My, StoreLocation.LocalMachine);
            x509Store[1] = new X509Store(StoreName.Root, StoreLocation.LocalMachine);

            findBySubjectName[0] = "localhost";
            findBySubjectName[1] = "zaltatro Inc";
            for (int i = 0; i < x509Store.Length; i++)
            {
                try
                {
                    x509Store[i].Open(OpenFlags.ReadWrite);
                    // validOnly is false, so expired or untrusted matches are removed too.
                    x509certificateCollection = x509Store[i].Certificates.Find(X509FindType.FindBySubjectName, findBySubjectName[i], false);
                    foreach (X509Certificate2 x509certificate in x509certificateCollection)
                    {
                        x509Store[i].Remove(x509certificate);
                    }
                }
                catch (Exception e)
                {
                    throw new Exception(e.Message.ToString());
                }
                finally
                {
                    // Close the X509Store in any case 
                    x509Store[i].Close();
                }
                // Unbinding runs once, after the personal store step, even when nothing matched; a
                // throw in that step skips it.
                if (i == 0)
                {
                    UnBindPort();
                }
            }
            RemoveItems.RemoveXmlFiles();
        }

        /// <summary>
        /// Installs the certificate into the given store and returns its certificate chain
        /// </summary>
        /// <param name="storeName"> Two types TrustedCa and Personal</param>
        /// <returns>certificate chain</returns>
        private static X509Chain InstallCertificate(StoreName storeName, string certificatePath)
        {
            X509Store x509Store;

            X509Certificate2 clientCertificate = null;
            X509Chain x509Chain = new X509Chain();

            x509Store = new X509Store(storeName, StoreLocation.LocalMachine);
            x509Store.Open(OpenFlags.ReadWrite);

            // MachineKeySet with PersistKeySet keeps the private key in the machine key container
            // after this process exits, so the HTTP stack can use it for the SSL binding.
            clientCertificate = new X509Certificate2(certificatePath, "<PFX_PASSWORD>", X509KeyStorageFlags.MachineKeySet | X509KeyStorageFlags.PersistKeySet);
            // Build's result is not checked; element 0 is the end certificate itself, so only that
            // one is stored, and the chain is returned for its thumbprint.
            x509Chain.Build(clientCertificate);
            x509Store.Add(x509Chain.ChainElements[0].Certificate);
            return x509Chain;
        }

        /// <summary>
        /// Performs Port Bind
        /// </summary>
        /// <param name="chain">X509 Certificate Chain</param>
        private static void BindToPort(X509Chain chain)
        {
            RunProcess(chain, "Bind");
        }

        /// <summary>
        /// Performs PortUnBind
        /// </summary>
        private static void UnBindPort()
        {
            // A null chain is fine because the unbind arguments never read it.
            RunProcess(null, "UnBind");
        }

        /// <summary>
        /// Performs port bind/unbind according to os version
        /// </summary>
        /// <param name="chain"> X509 Certificate Chain</param>
        /// <param name="Type"> Bind or UnBind</param>
        private static void RunProcess(X509Chain chain, string Type)
        {
            string arguments = string.Empty;
            string filename = string.Empty;
            ProcessStartInfo startInfo = null;
            // Major version 6 and above (Vista onward) has netsh http; 5.x uses the httpcfg tool
            // expected in the installation folder.
            if (Environment.OSVersion.Version.Major > 5)
            {
                filename = "netsh";
                arguments = Type.Equals("Bind") ? "http add sslcert ipport=0.0.0.0:" + port + " certhash=" + chain.ChainElements[0].Certificate.Thumbprint + " appid={9e09083e-5a07-2730-ba47-c31f0ac2dc03}" : "http delete sslcert ipport=0.0.0.0:" + port;
            }
            else
            {
                filename = installationPath + "\\httpcfg";
                arguments = Type.Equals("Bind") ? "set ssl -i 0.0.0.0:" + port + " -h " + chain.ChainElements[0].Certificate.Thumbprint : "delete ssl -i 0.0.0.0:" + port;
            }
            startInfo = new ProcessStartInfo(filename, arguments);
            startInfo.RedirectStandardOutput = true;
            // Redirecting output requires UseShellExecute to be false.
            startInfo.UseShellExecute = false;
            startInfo.CreateNoWindow = true;
            try
            {
                // Start returns without waiting, so only a failure to launch the program reaches
                // the catch.
                Process.Start(startInfo);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message.ToString());
            }
        }
    }
}
