using System;
using System.Drawing;
using System.IO;
using System.IO.Pipes;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using ObroVik.IE;
using SHDocVw;

namespace TelneVik
{
    /// <summary>
    /// The "VelroLia Sorgulama" toolbar and the add-on's controller (TB): it holds the login window,
    /// the link to the server (MevcutSocketClient) and handles the server's packets, shows messages
    /// and the error list, opens remote help, and listens on a named pipe for the updater's
    /// "Web Sayfası Aç" packets.
    /// </summary>
    [ComVisible(true), Guid("A601180A-CAED-441C-8B68-66BCEFE79A82")]
    public class UstToolbar : ADXIEToolbar
    {
        private ComboBox cmbSigortaSirketi;
        private ComboBox cmbErrorList;
        private Button btnGiris;
        private Button btnUzakMasaYardim;
        private FlowLayoutPanel pnlAraclar;

        private SocketClient mevcutSocketClient;
        private NamedPipeServerStream pipeSunucu;
        private string pipeAdi;

        public UstToolbar()
        {
            InitializeComponent();
            // Packets arrive on the socket's and the pipe's threads; the toolbar's window carries
            // them over to this thread.
            CreateHandle();
            OnConnect += new ADXIEConnect_EventHandler(UstToolbar_OnConnect);
        }

        private void InitializeComponent()
        {
            pnlAraclar = new FlowLayoutPanel();
            btnGiris = new Button();
            cmbSigortaSirketi = new ComboBox();
            btnUzakMasaYardim = new Button();
            cmbErrorList = new ComboBox();
            pnlAraclar.SuspendLayout();
            SuspendLayout();

            btnGiris.Name = "btnGiris";
            btnGiris.Text = "Giriş";
            btnGiris.AutoSize = true;
            btnGiris.Click += new EventHandler(btnGiris_Click);

            cmbSigortaSirketi.Name = "cmbSigortaSirketi";
            cmbSigortaSirketi.Width = 160;
            foreach (string sirket in Enum.GetNames(typeof(SigortaSirketleri)))
                cmbSigortaSirketi.Items.Add(sirket.Replace('_', ' '));

            btnUzakMasaYardim.Name = "btnUzakMasaYardim";
            btnUzakMasaYardim.Text = "Uzak Masaüstü Yardım";
            btnUzakMasaYardim.AutoSize = true;
            btnUzakMasaYardim.Click += new EventHandler(btnUzakMasaYardim_Click);

            cmbErrorList.Name = "cmbErrorList";
            cmbErrorList.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbErrorList.Width = 220;

            pnlAraclar.Dock = DockStyle.Fill;
            pnlAraclar.WrapContents = false;
            pnlAraclar.Controls.Add(btnGiris);
            pnlAraclar.Controls.Add(cmbSigortaSirketi);
            pnlAraclar.Controls.Add(btnUzakMasaYardim);
            pnlAraclar.Controls.Add(cmbErrorList);

            Controls.Add(pnlAraclar);
            Name = "UstToolbar";
            Size = new Size(700, 30);
            pnlAraclar.ResumeLayout(false);
            ResumeLayout(false);
        }

        #region Properties

        /// <summary>
        /// The login window; it sets itself here when it loads.
        /// </summary>
        public FrmKullaniciGiris UserLoginForm { get; set; }

        /// <summary>
        /// The user name and password of the last successful login, used to log in again when the
        /// link to the server is lost.
        /// </summary>
        public string KullaniciAdi { get; set; } = string.Empty;

        public string Parola { get; set; } = string.Empty;

        /// <summary>
        /// True when the current connection checks for an update rather than logging in.
        /// </summary>
        public bool GuncellemeKontrolu { get; set; }

        public SocketClient MevcutSocketClient
        {
            get { return mevcutSocketClient; }
            set { mevcutSocketClient = value; }
        }

        public mshtml.HTMLDocument HTMLDocument
        {
            get { return HTMLDocumentObj as mshtml.HTMLDocument; }
        }

        public SHDocVw.WebBrowser IEApp
        {
            get { return IEObj as SHDocVw.WebBrowser; }
        }

        #endregion

        #region Messages and errors

        public void ErrorLog(Exception ex)
        {
            cmbErrorListAdd("Hata: " + ex.Message);
        }

        /// <summary>
        /// Adds a line to the toolbar's error list; callable from any thread.
        /// </summary>
        public void cmbErrorListAdd(string mesaj)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<string>(cmbErrorListAdd), mesaj);
                return;
            }
            cmbErrorList.Items.Add(mesaj);
            cmbErrorList.SelectedIndex = cmbErrorList.Items.Count - 1;
        }

        /// <summary>
        /// Shows a message window without waiting for it, at (x, y) on the screen, or in the middle
        /// of the screen when either is negative; callable from any thread.
        /// </summary>
        public void MessageBoxGoster(string mesaj, int x = -1, int y = -1)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<string, int, int>(MessageBoxGoster), mesaj, x, y);
                return;
            }
            FrmMessage frm = new FrmMessage(mesaj);
            if (x >= 0 && y >= 0)
            {
                frm.StartPosition = FormStartPosition.Manual;
                frm.Location = new Point(x, y);
            }
            frm.Show();
        }

        #endregion

        #region Login window and remote help

        /// <summary>
        /// Opens the login window, creating it with TB set when there is none.
        /// </summary>
        public void GirisPenceresiniGoster()
        {
            if (UserLoginForm == null || UserLoginForm.IsDisposed)
            {
                FrmKullaniciGiris frm = new FrmKullaniciGiris();
                frm.TB = this;
                frm.Show();
            }
            else
            {
                UserLoginForm.Show();
                UserLoginForm.Activate();
            }
        }

        /// <summary>
        /// Opens the remote help menu of the login window under the toolbar (F8).
        /// </summary>
        public void UzakMasaYardimGoster()
        {
            GirisPenceresiniGoster();
            UserLoginForm.UzakMasaustuContextMenu.Show(this, new Point(0, Height));
        }

        private void btnGiris_Click(object sender, EventArgs e)
        {
            GirisPenceresiniGoster();
        }

        private void btnUzakMasaYardim_Click(object sender, EventArgs e)
        {
            UzakMasaYardimGoster();
        }

        #endregion

        #region Server

        /// <summary>
        /// A packet from the server. "Bağlantı Kuruldu" gives the connection its id and is answered
        /// with the login, or with the update check when GuncellemeKontrolu is set;
        /// "Kullanıcı Girişi Yapıldı" and "Kullanıcı Girişi Yapılamadı" answer the login,
        /// "Güncelleme Kontrolü" the update check.
        /// </summary>
        public void Socket_KayitYuklendi(object sender, SocketClientEventArgs e)
        {
            try
            {
                SocketPacket paket = PaketCoz(e.Data);
                if (InvokeRequired)
                    BeginInvoke(new Action<SocketClient, SocketPacket>(PaketIsle), sender as SocketClient, paket);
                else
                    PaketIsle(sender as SocketClient, paket);
            }
            catch (Exception ex)
            {
                ErrorLog(ex);
            }
        }

        private void PaketIsle(SocketClient client, SocketPacket paket)
        {
            try
            {
                switch (paket.Islem)
                {
                    case "Bağlantı Kuruldu":
                        client.ConnectionId = Convert.ToInt32(paket.Nesne);
                        if (GuncellemeKontrolu)
                        {
                            SocketPacket kontrol = new SocketPacket()
                            {
                                Islem = "Güncelleme Kontrolü",
                                Nesne = Assembly.GetExecutingAssembly().GetName().Version.ToString()
                            };
                            client.SendData(Utilities.ObjectToByteArray(kontrol));
                        }
                        else
                        {
                            UserLoginForm.GirisYap();
                        }
                        break;
                    case "Kullanıcı Girişi Yapıldı":
                        UserLoginForm.KullaniciAdiKaydet();
                        client.KullaniciAdi = KullaniciAdi;
                        UserLoginForm.GirisYapildi();
                        UserLoginForm.KullaniciHesaplariPenceresiniKapat();
                        UserLoginForm.GirisSonrasiYapilacakIslemler();
                        break;
                    case "Kullanıcı Girişi Yapılamadı":
                        UserLoginForm.KullaniciGirisiYapilamadi(paket.Nesne as string);
                        break;
                    case "Güncelleme Kontrolü":
                        MessageBoxGoster(paket.Nesne as string);
                        break;
                    default:
                        cmbErrorListAdd("Bilinmeyen işlem: " + paket.Islem);
                        break;
                }
            }
            catch (Exception ex)
            {
                ErrorLog(ex);
            }
        }

        private static SocketPacket PaketCoz(byte[] data)
        {
            using (MemoryStream ms = new MemoryStream(data))
                return (SocketPacket)new BinaryFormatter().Deserialize(ms);
        }

        #endregion

        #region Pipe

        /// <summary>
        /// Once connected to the module, listens on a pipe of its own and keeps its name in the
        /// registry (EnSonAnaPipeId), where the updater looks for the latest toolbar.
        /// </summary>
        private void UstToolbar_OnConnect(object sender, int threadId)
        {
            try
            {
                if (pipeSunucu != null)
                    return;
                pipeAdi = "TelneVik" + Guid.NewGuid().ToString("N");
                PipeDinle();
                Utilities.GetRegister.SetValue("EnSonAnaPipeId", pipeAdi);
            }
            catch (Exception ex)
            {
                ErrorLog(ex);
            }
        }

        private void PipeDinle()
        {
            pipeSunucu = new NamedPipeServerStream(pipeAdi, PipeDirection.In, 1, PipeTransmissionMode.Byte, PipeOptions.Asynchronous);
            pipeSunucu.BeginWaitForConnection(new AsyncCallback(PipeBaglandi), pipeSunucu);
        }

        private void PipeBaglandi(IAsyncResult ar)
        {
            NamedPipeServerStream sunucu = (NamedPipeServerStream)ar.AsyncState;
            try
            {
                sunucu.EndWaitForConnection(ar);
                MemoryStream ms = new MemoryStream();
                sunucu.CopyTo(ms);
                sunucu.Dispose();
                if (IsDisposed)
                    return;
                PipeDinle();
                SocketPacket paket = PaketCoz(ms.ToArray());
                if (paket.Islem == "Web Sayfası Aç")
                    BeginInvoke(new Action<string>(SayfaAc), paket.Nesne as string);
            }
            catch (ObjectDisposedException)
            {
                // The toolbar closed its pipe.
            }
            catch (Exception ex)
            {
                ErrorLog(ex);
            }
        }

        /// <summary>
        /// Opens the URL in a new tab of the browser.
        /// </summary>
        private void SayfaAc(string url)
        {
            try
            {
                object o = (int)BrowserNavConstants.navOpenInNewTab;
                object hedef = "_self";
                object postVerisi = null;
                object omis = Missing.Value;
                IEApp.Navigate(url, ref o, ref hedef, ref postVerisi, ref omis);
            }
            catch (Exception ex)
            {
                ErrorLog(ex);
            }
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (pipeSunucu != null)
                    pipeSunucu.Dispose();
                if (mevcutSocketClient != null)
                    mevcutSocketClient.Close();
            }
            base.Dispose(disposing);
        }
    }
}
