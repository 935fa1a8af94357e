using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using TelneVik;

namespace GuncellemeProgrami
{
    public partial class FrmGuncelleme : Form
    {
        public FrmGuncelleme()
        {
            InitializeComponent();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            GuncellemeYap();
        }

        private void FrmGuncelleme_Load(object sender, EventArgs e)
        {
            if (Program.Tur == "masaustukisayolu")
            {
                MasaustuKisayolOlustur();
                return;
            }
            if (Program.Tur != string.Empty)
            {
                GuncellemeYap();
            }
        }

        public void HalkPatchDegistir()
        {
            //Güncelleme işlemini taklit etmek için timer kullanıyoruz her 1 saniyede IE'nin kapatılmış olup-olmadığına bakıyoruz
            Timer tmrYolGuncelle = new Timer();
            tmrYolGuncelle.Tick +=
                (s, ddd) =>
                {
                    //Internet Explorer kapanmamış ise kapatmaya gidelim
                    try
                    {
                        if (IExplorerVarmi())
                            IExploreruKapat();
                        else
                        {
                            tmrYolGuncelle.Stop();

                            string cmdDir = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86);

                            string jvmYolu = cmdDir + "\\Oracle\\JInitiator 1.3.1.22\\bin\\hotspot\\";
                            if (File.Exists(jvmYolu + "\\jvm.dll") && File.Exists(jvmYolu + "\\jvmYeni.dll"))
                            {
                                FileInfo fi2 = new FileInfo(jvmYolu + "\\jvm.dll");
                                long eskiBoyut = fi2.Length;

                                fi2 = new FileInfo(jvmYolu + "\\jvmYeni.dll");
                                long yeniBoyut = fi2.Length;
                                File.Delete(jvmYolu + "\\jvm.dll");
                                File.Move(jvmYolu + "\\jvmYeni.dll", jvmYolu + "\\jvm.dll");
                                Process p2 = Process.Start("IEXPLORE.EXE", "http://portal.example/sorgulamalar.aspx");
                            }

                            Application.Exit();
                            Close();
                        }
                    }
                    catch (Exception exx)
                    {
                        MessageBox.Show("Program güncellemesinde hata ile karşılaşıldı.\nHata mesajı:" + exx.Message);
                    }
                };
            tmrYolGuncelle.Interval = 1000;
            tmrYolGuncelle.Enabled = true;
            tmrYolGuncelle.Tag = 0;
        }

        public void GuncellemeYap()
        {
            //Güncelleme işlemini taklit etmek için timer kullanıyoruz her 1 saniyede IE'nin kapatılmış olup-olmadığına bakıyoruz
            Timer tmrYolGuncelle = new Timer();
            tmrYolGuncelle.Tick +=
                (s, ddd) =>
                {
                    //Internet Explorer kapanmamış ise kapatmaya gidelim
                    try
                    {
                        if (IExplorerVarmi())
                            IExploreruKapat();
                        else
                        {
                            tmrYolGuncelle.Stop();
                            //bulunduğumuz klasör bilgisini öğrenelim
                            string cmdDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                            string caminkoyu = ProgramFilesx86() + @"\Zalvedor Bilgisayar Yazılım\TelneVik";
                            cmdDir = caminkoyu;
                            if (Program.Tur == "exe")
                            {
                                if (File.Exists(cmdDir + "\\TelneVik.exe"))
                                { Process p2 = Process.Start(cmdDir + "\\TelneVik.exe"); }
                            }
                            else
                            {
                                if (File.Exists(cmdDir + "\\TelneVik.dll") && File.Exists(cmdDir + "\\TelneVikYeni.dll"))
                                {
                                    FileInfo fi2 = new FileInfo(cmdDir + "\\TelneVik.dll");
                                    long eskiBoyut = fi2.Length;

                                    fi2 = new FileInfo(cmdDir + "\\TelneVikYeni.dll");
                                    long yeniBoyut = fi2.Length;
                                    if (yeniBoyut > 2200000)
                                    {
                                        File.Delete(cmdDir + "\\TelneVik.dll");
                                        File.Move(cmdDir + "\\TelneVikYeni.dll", cmdDir + "\\TelneVik.dll");
                                        Process p2 = Process.Start("IEXPLORE.EXE", "http://portal.example/sorgulamalar.aspx");
                                    }
                                }
                            }
                            Application.Exit();
                            Close();
                        }
                    }
                    catch (Exception exx)
                    {
                        MessageBox.Show("Program güncellemesinde hata ile karşılaşıldı.\nHata mesajı:" + exx.Message);
                    }
                };
            tmrYolGuncelle.Interval = 1000;
            tmrYolGuncelle.Enabled = true;
            tmrYolGuncelle.Tag = 0;
        }

        public void IExploreruKapat()
        {
            string strProcessName = "iexplore";
            Process[] p = Process.GetProcesses();

            foreach (Process theprocess in p)
            {
                if (theprocess.ProcessName.ToLower() == strProcessName)
                {
                    try
                    {
                        theprocess.Kill();
                    }
                    catch (System.ComponentModel.Win32Exception wex)
                    {
                        string hata = wex.Message;
                    }
                }
            }
        }

        public bool IExplorerVarmi()
        {
            string strProcessName = "iexplore";
            Process[] p = Process.GetProcesses();

            foreach (Process theprocess in p)
            {
                if (theprocess.ProcessName.ToLower() == strProcessName)
                {
                    return true;
                }
            }
            return false;
        }

        public void MasaustuKisayolOlustur()
        {
            //masaustu kısayolu yolu
            try
            {
                string shortcutAddress = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory),
                                                             string.Format("{0} {1}.lnk", "Zalvedor Sigorta", "Sorgulama"));
                if (File.Exists(shortcutAddress))
                {
                    File.Delete(shortcutAddress);
                }
                // hedef yolu
                string targetPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86),
                                               
                                                         @"Internet Explorer\iexplore.exe");

                IWshRuntimeLibrary.WshShell shell = (IWshRuntimeLibrary.WshShell)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("72C24DD5-D70A-438B-8A42-98424B88AFB8")));
                
                object shortcut = shell.CreateShortcut(shortcutAddress);
                IWshRuntimeLibrary.IWshShortcut shct = shortcut as IWshRuntimeLibrary.IWshShortcut;
                shct.TargetPath = targetPath;
                shct.Arguments = @"-noframemerging";
                shct.Description = string.Format("{0} {1} için kısayol", "ISS Internet", "Explorer");
                shct.Save();

                using (FileStream stream = new FileStream(shortcutAddress, FileMode.Open, FileAccess.ReadWrite))
                {
                    stream.Seek(0x15, SeekOrigin.Begin);
                    stream.WriteByte(0x22);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Kısayol oluşturmada hata meydana geldi. \nHata mesajı:" + ex.Message);
            }

            Application.Exit();
            Close();
        }

        private void btnMasaustuKisayolOlustur_Click(object sender, EventArgs e)
        {
            MasaustuKisayolOlustur();
        }

        private void btnHalkPatchDegistir_Click(object sender, EventArgs e)
        {
            GarmemexIslemBildir("ihsanislem:https://test.portal.example/kvkksmsgonderimleri.aspx?id=20");
        }

        private void btnBileseniKaydet_Click(object sender, EventArgs e)
        {
            if (File.Exists(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "adxregistrator.exe")))
            {
                string yol = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                Process p2 = Process.Start(yol + "\\adxregistrator.exe", "/install=\"TelneVik.dll\" /privileges=admin");
            }
        }

        private void FrmGuncelleme_FormClosed(object sender, FormClosedEventArgs e)
        {
            Application.Exit();
        }

        private void btnGuncellemeIndir_Click(object sender, EventArgs e)
        {
            //bulunduğumuz klasör bilgisini öğrenelim
            string cmdDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string caminkoyu = ProgramFilesx86() + @"\Zalvedor Bilgisayar Yazılım\TelneVik";
            cmdDir = caminkoyu;
            if (File.Exists(cmdDir + "\\TelneVikYeni.dll"))
            {
                File.Delete(cmdDir + "\\TelneVikYeni.dll");
            }
            using (WebClient Client = new WebClient())
            {
                Client.DownloadFile("http://updates.example/telnevik/telnevik.dll", cmdDir + "\\TelneVikYeni.dll");
                MessageBox.Show("İndirme tamamlandı");
            }
        }

        private static string ProgramFilesx86()
        {
            if (8 == IntPtr.Size
                || (!String.IsNullOrEmpty(Environment.GetEnvironmentVariable("PROCESSOR_ARCHITEW6432"))))
            {
                return Environment.GetEnvironmentVariable("ProgramFiles(x86)");
            }
            else
            {
                return Environment.GetEnvironmentVariable("ProgramFiles");
            }
        }

        public static void GarmemexIslemBildir(string args)
        {
            args = args.Replace("ihsanislem:", "");
            PipeClient cli = new PipeClient();
            SocketPacket paket = new SocketPacket();
            paket.Islem = "Web Sayfası Aç";
            paket.Nesne = args;
            byte[] mesaj = ObjectToByteArray(paket);
            string anapipeid = Utilities.GetRegister.GetValue("EnSonAnaPipeId", string.Empty).ToString();
            MessageBox.Show("AnaPipeId:" + anapipeid);
            cli.Send(mesaj, anapipeid, 1000);
        }

        public static byte[] ObjectToByteArray(Object obj)
        {
            if (obj == null)
                return null;
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            MemoryStream ms = new MemoryStream();
            bf.Serialize(ms, obj);

            return ms.ToArray();
        }
    }
}
