using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Win32;
using ObroVik.IE;
using TelneVik;
using Xunit;

namespace Tests
{
    /// <summary>
    /// TelneVik's module and toolbar as the framework creates them, on a browser of the test's own;
    /// the test answers the add-on's socket from 127.0.0.1.
    /// </summary>
    public class TelneVikTests : IDisposable
    {
        private const string RegistryPath = @"Software\Zalvedor Bilgisayar Yazılım";
        private readonly TcpListener server = new TcpListener(IPAddress.Loopback, 0);
        private readonly IEModule module = new IEModule();
        private readonly TelneVikBrowser browser = new TelneVikBrowser();
        private readonly List<string> messages = new List<string>();
        private readonly System.Windows.Forms.Timer messageBoxCloser = new System.Windows.Forms.Timer { Interval = 100 };
        private readonly UstToolbar toolbar;

        public TelneVikTests()
        {
            server.Start();
            Utilities.GetRegister.SetValue("SunucuAdresi", "127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port);
            module.OnError += e =>
            {
                messages.Add("error " + e.Exception.Message);
                e.Handled = true;
            };
            FrameworkTests.AttachToBrowser(module, browser);
            FrameworkTests.Deliver(module, 11782, IntPtr.Zero, IntPtr.Zero);
            toolbar = (UstToolbar)module.ToolBars[0].ToolBarObj;
        }

        public void Dispose()
        {
            messageBoxCloser.Dispose();
            foreach (Form open in Application.OpenForms.Cast<Form>().ToList())
                open.Close();
            toolbar.Dispose();
            module.Dispose();
            server.Stop();
            Registry.CurrentUser.DeleteSubKeyTree(RegistryPath, false);
        }

        [Fact]
        public void TheLoginWindowOpensWithTheSavedUserNameAndAsksForTheEmptyFields()
        {
            Utilities.GetRegister.SetValue("UserName", "ayse");
            toolbar.GirisPenceresiniGoster();
            FrmKullaniciGiris form = toolbar.UserLoginForm;
            Assert.StartsWith("Kullanıcı Girişi | VelroLia ", form.Text);
            Assert.Equal("ayse", Control<TextBox>(form, "txtKullaniciAdi").Text);

            CloseMessageBoxes();
            Click(form, "cmdGiris");
            Control<TextBox>(form, "txtKullaniciAdi").Text = string.Empty;
            Click(form, "cmdGiris");

            Assert.Equal(new[] { "Parola girilmemiş.", "Kullanıcı adı girilmemiş." }, messages);
            Assert.False(server.Pending());
        }

        [Fact]
        public void ALoginSendsTheUserAndTheMachineAndTheServersAnswersReachTheLoginWindow()
        {
            FrmKullaniciGiris form = OpenLoginWindow("ayse", "yanlis");
            Task<SocketPacket> refused = Answer("Kullanıcı Girişi Yapılamadı", "Parola hatalı.");
            Click(form, "cmdGiris");
            Assert.True(Pump(() => refused.IsCompleted && Window.Scripts.Count > 0, 10000));
            Assert.Equal("Kullanıcı Girişi Yap", refused.Result.Islem);
            Assert.Equal("ayse<|>yanlis<|>" + Utilities.GetWindowsPartionDiskId() + "<|>" + Environment.MachineName + "<|>" + Utilities.GetCpuName(), refused.Result.Nesne);
            Assert.Equal("JScript: alert('Parola hatalı.');", Window.Scripts.Single());

            Control<TextBox>(form, "txtParola2").Text = "gizli";
            var more = new ManualResetEventSlim();
            Task<SocketPacket> accepted = Answer("Kullanıcı Girişi Yapıldı", null, then: stream =>
            {
                // A packet alone, two in one write, then one whose header comes in two writes.
                more.Wait(10000);
                Send(stream, new SocketPacket { Islem = "Kullanıcı Girişi Yapılamadı", Nesne = "a" });
                Thread.Sleep(300);
                byte[] b = Frame(new SocketPacket { Islem = "Kullanıcı Girişi Yapılamadı", Nesne = "b" });
                byte[] c = Frame(new SocketPacket { Islem = "Kullanıcı Girişi Yapılamadı", Nesne = "c" });
                stream.Write(b.Concat(c).ToArray(), 0, b.Length + c.Length);
                Thread.Sleep(300);
                byte[] d = Frame(new SocketPacket { Islem = "Kullanıcı Girişi Yapılamadı", Nesne = "d" });
                stream.Write(d, 0, 3);
                Thread.Sleep(300);
                stream.Write(d, 3, d.Length - 3);
            });
            Click(form, "cmdGiris");
            Assert.True(Pump(() => toolbar.KullaniciAdi == "ayse", 10000));
            Assert.Equal("gizli", toolbar.Parola);
            Assert.Equal("ayse", Utilities.GetRegister.GetValue("UserName"));
            Assert.True(form.Controls["TabPageViewGirisYapilmis"].Visible);

            // Each reaches the window, also after a handler of the first one fails.
            bool failed = false;
            toolbar.MevcutSocketClient.KayitYuklendi += (sender, args) =>
            {
                if (failed)
                    return;
                failed = true;
                throw new InvalidOperationException();
            };
            more.Set();
            Assert.True(Pump(() => accepted.IsCompleted && Window.Scripts.Count == 5, 10000));
            Assert.StartsWith("ayse<|>gizli<|>", (string)accepted.Result.Nesne);
            Assert.Equal(new[] { "a", "b", "c", "d" }.Select(m => "JScript: alert('" + m + "');"), Window.Scripts.Skip(1));
        }

        [Fact]
        public void ALostLinkLogsInAgainWithTheSavedUser()
        {
            FrmKullaniciGiris form = OpenLoginWindow("ayse", "gizli");
            Task<SocketPacket> first = Answer("Kullanıcı Girişi Yapıldı", null, closeAfter: true);
            Click(form, "cmdGiris");
            Assert.True(Pump(() => first.IsCompleted && toolbar.KullaniciAdi == "ayse", 10000));
            Control<TextBox>(form, "txtKullaniciAdi").Text = "baska";

            Task<SocketPacket> again = Answer("Kullanıcı Girişi Yapıldı", null);
            Assert.True(Pump(() => !toolbar.MevcutSocketClient.IsConnected(), 10000));
            form.GirisYap();
            Assert.True(Pump(() => again.IsCompleted, 10000));
            Assert.StartsWith("ayse<|>gizli<|>", (string)again.Result.Nesne);
            Assert.Contains(Application.OpenForms.OfType<FrmMessage>(), m => m.Controls["lblMessage"].Text.StartsWith("Bağlantı kesilmiş gözükmekte."));
        }

        [Fact]
        public void AClickOnUpdateAsksTheServerAndCtrlClickOpensTheDownloadPage()
        {
            FrmKullaniciGiris form = OpenLoginWindow(string.Empty, string.Empty);
            Task<SocketPacket> check = Answer("Güncelleme Kontrolü", "Yeni sürüm yok.");
            MouseDown(form, "btnGuncellemeYap", Keys.None);
            Assert.True(Pump(() => Application.OpenForms.OfType<FrmMessage>().Any(), 10000));
            Assert.Equal("Güncelleme Kontrolü", check.Result.Islem);
            Assert.Equal(typeof(UstToolbar).Assembly.GetName().Version.ToString(), check.Result.Nesne);
            Assert.Equal("Yeni sürüm yok.", Application.OpenForms.OfType<FrmMessage>().Single().Controls["lblMessage"].Text);

            MouseDown(form, "btnGuncellemeYap", Keys.Control);
            Assert.Equal("https://www.vendor.example/download.asp?id=telnevik " + 0x800, browser.Opened.Single());

            // A login after the check sends the login, not another check.
            OpenLoginWindow("ayse", "gizli");
            Task<SocketPacket> login = Answer("Kullanıcı Girişi Yapıldı", null);
            Click(form, "cmdGiris");
            Assert.True(Pump(() => login.IsCompleted, 10000));
            Assert.Equal("Kullanıcı Girişi Yap", login.Result.Islem);
            Assert.StartsWith("ayse<|>gizli<|>", (string)login.Result.Nesne);
        }

        [Fact]
        public void F8OpensTheRemoteHelpMenu()
        {
            var table = new SortedList();
            Globals.CollectShortcuts(table, module.GetContainer());
            int index = table.IndexOfKey(Globals.ToUpperOBDELIXString(Globals.TranslateToString(false, false, false, (int)Keys.F8)));
            Globals.ExecuteShortcutAction(table, null, IntPtr.Zero, IntPtr.Zero, index);

            ToolStripItemCollection items = toolbar.UserLoginForm.UzakMasaustuContextMenu.Items;
            Assert.Equal(new[] { "Ammyy Kullan", string.Empty, "TeamViewer Kullan" }, items.Cast<ToolStripItem>().Select(i => i.Text));
            Assert.Equal(new[] { "ammyy", "teamviewer" }, items.OfType<Telerik.WinControls.UI.RadMenuItem>().Select(i => i.Name));
            Assert.True(items[0].Owner.Visible);
        }

        [Fact]
        public void APageSentToThePipeOpensInANewTab()
        {
            var packet = new SocketPacket { Islem = "Web Sayfası Aç", Nesne = "http://127.0.0.1/kvkk" };
            string pipe = Utilities.GetRegister.GetValue("EnSonAnaPipeId", string.Empty).ToString();
            Assert.True(new PipeClient().Send(Utilities.ObjectToByteArray(packet), pipe, 1000));
            Assert.True(Pump(() => browser.Opened.Count > 0, 10000));
            Assert.Equal("http://127.0.0.1/kvkk " + 0x800, browser.Opened.Single());

            // The toolbar listens again for the next page.
            Assert.True(new PipeClient().Send(Utilities.ObjectToByteArray(packet), pipe, 1000));
            Assert.True(Pump(() => browser.Opened.Count > 1, 10000));
        }

        private WindowStandIn Window => (WindowStandIn)browser.Document.parentWindow;

        private FrmKullaniciGiris OpenLoginWindow(string user, string password)
        {
            toolbar.GirisPenceresiniGoster();
            FrmKullaniciGiris form = toolbar.UserLoginForm;
            Control<TextBox>(form, "txtKullaniciAdi").Text = user;
            Control<TextBox>(form, "txtParola2").Text = password;
            return form;
        }

        /// <summary>
        /// The server's side: accepts the add-on's connection, greets it with its connection id,
        /// reads the add-on's packet and answers it, then writes what `then` writes; returns the
        /// packet read.
        /// </summary>
        private Task<SocketPacket> Answer(string islem, object nesne, bool closeAfter = false, Action<NetworkStream> then = null)
        {
            return Task.Run(() =>
            {
                TcpClient client = server.AcceptTcpClient();
                NetworkStream stream = client.GetStream();
                Thread.Sleep(100);
                Send(stream, new SocketPacket { Islem = "Bağlantı Kuruldu", Nesne = 7 });
                SocketPacket received = Receive(stream);
                Send(stream, new SocketPacket { Islem = islem, Nesne = nesne });
                then?.Invoke(stream);
                if (closeAfter)
                {
                    Thread.Sleep(200);
                    client.Close();
                }
                return received;
            });
        }

        private static void Send(NetworkStream stream, SocketPacket packet)
        {
            // One frame in one write, as the add-on writes its own.
            byte[] frame = Frame(packet);
            stream.Write(frame, 0, frame.Length);
        }

        private static byte[] Frame(SocketPacket packet)
        {
            byte[] data = Utilities.ObjectToByteArray(packet);
            return new byte[] { 212, 216, 224, 232 }.Concat(BitConverter.GetBytes(data.Length)).Concat(data).ToArray();
        }

        private static SocketPacket Receive(NetworkStream stream)
        {
            byte[] header = ReadExactly(stream, 8);
            Assert.Equal(new byte[] { 212, 216, 224, 232 }, header.Take(4));
            using (var ms = new MemoryStream(ReadExactly(stream, BitConverter.ToInt32(header, 4))))
                return (SocketPacket)new BinaryFormatter().Deserialize(ms);
        }

        private static byte[] ReadExactly(NetworkStream stream, int count)
        {
            byte[] buffer = new byte[count];
            for (int read = 0; read < count;)
            {
                int n = stream.Read(buffer, read, count - read);
                Assert.True(n > 0);
                read += n;
            }
            return buffer;
        }

        private static bool Pump(Func<bool> until, int milliseconds)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!until() && watch.ElapsedMilliseconds < milliseconds)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return until();
        }

        /// <summary>
        /// Closes each message box that opens, keeping its text.
        /// </summary>
        private void CloseMessageBoxes()
        {
            messageBoxCloser.Tick += delegate
            {
                foreach (Form open in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (!open.GetType().FullName.Contains("MessageBox"))
                        continue;
                    messages.AddRange(open.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
                        .Where(f => f.FieldType == typeof(string) && f.Name.Contains("text"))
                        .Select(f => (string)f.GetValue(open)));
                    open.Close();
                }
            };
            messageBoxCloser.Start();
        }

        private static T Control<T>(Form form, string name) where T : Control => (T)form.Controls.Find(name, true).Single();

        private static void Click(Form form, string name) => Control<Button>(form, name).PerformClick();

        /// <summary>
        /// A left mouse button press on the button, with Ctrl held or not: Mono's X11 keyboard keeps
        /// the keys held down in its key state table, where Control.ModifierKeys reads them.
        /// </summary>
        private static void MouseDown(Form form, string name, Keys modifiers)
        {
            Button button = Control<Button>(form, name);
            object keyboard = typeof(Form).Assembly.GetType("System.Windows.Forms.XplatUIX11").GetField("Keyboard", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            byte[] keys = (byte[])keyboard.GetType().GetField("key_state_table", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(keyboard);
            keys[(int)Keys.ControlKey] = (byte)(modifiers == Keys.Control ? 0x80 : 0);
            try
            {
                typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(button, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0) });
            }
            finally
            {
                keys[(int)Keys.ControlKey] = 0;
            }
        }
    }

    /// <summary>
    /// The browser as TelneVik sees it (SHDocVw.WebBrowser): it keeps the pages opened through
    /// Navigate with their flags.
    /// </summary>
    public class TelneVikBrowser : WebBrowserStandIn
    {
        public readonly List<string> Opened = new List<string>();

        public override void Navigate(string URL, ref object Flags, ref object TargetFrameName, ref object PostData, ref object Headers) => Opened.Add(URL + " " + Flags);
    }
}
