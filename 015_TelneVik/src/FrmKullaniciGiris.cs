/*
 * Drives the login window: it collects a user name and password and opens a fresh SocketClient on
 * TB whenever a login, reconnect or update check starts. Through GirisYap it sends the
 * credentials, with disk, machine and CPU identifiers, as one serialized packet. RadUserLogin_Load
 * must run first, because it sets TB.UserLoginForm and the delegates that GirisYap and
 * KullaniciGirisiYapilamadi pass to Invoke when called off the UI thread. A failed login is
 * reported through a script alert in TB.HTMLDocument. The form also stores the last user name
 * through Utilities.GetRegister and offers a menu that starts support programs from the plugin
 * directory.
 */
#region Using Directives

using System;
using System.Data;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using mshtml;
using System.Diagnostics;
using System.Management;
using SHDocVw;
using System.Reflection;

#endregion

namespace TelneVik
{
    public partial class FrmKullaniciGiris : RadForm
    {
        #region Controls

        /// <summary>
        /// Designer container; Dispose releases it only when disposing is true and the container
        /// exists.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private RadPageView TabPageViewLogin;
        private RadPageViewPage radPageViewPageGiris;
        private RadLabel radLabel1;
        private RadTextBoxControl txtKullaniciAdi;
        private RadTextBoxControl txtParola;
        private RadButton cmdGiris;
        /// <summary>
        /// The password is read from this box, not from txtParola; entering txtParola reveals this
        /// box and moves focus to it.
        /// </summary>
        private RadTextBox txtParola2;
        private RadButton btnSifremiHatirlat;
        private RadPageView TabPageViewGirisYapilmis;
        private RadPageViewPage radPageViewPage2;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label lblKullaniciAdi;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label lblAdiSoyadi;
        private System.Windows.Forms.Label label12;
        private RadButton btnYonetimIslemleri;
        private RadButton btnGuncellemeYap;
        private RadCheckBox chkOtoGirisIptal;
        /// <summary>
        /// Re-enables cmdGiris after a login click disables it; the tick handler stops it first, so
        /// each Start gives exactly one re-enable.
        /// </summary>
        private System.Windows.Forms.Timer tmrGirisTusunuEnableYap;
        private System.Windows.Forms.Label label51;
        private System.Windows.Forms.Label lblBitisTarihi;
        private System.Windows.Forms.Label label54;
        private RadGroupBox radGroupBox4;
        private System.Windows.Forms.TextBox txtMevcutParola;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label5;
        private RadButton btnSifreDegistir;
        private System.Windows.Forms.TextBox txtYeniParola;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label18;
        private RadGroupBox radGroupBox2;
        private System.Windows.Forms.Label label50;
        private System.Windows.Forms.Label lblSubeAdi;
        private System.Windows.Forms.Label label52;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label lblSubeBitisTarihi;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label lblIlIlce;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lblFirmaAdi;
        private System.Windows.Forms.Label label1;
        private RadGroupBox radGroupBox3;
        private System.Windows.Forms.Label label53;
        private System.Windows.Forms.Label label55;
        private System.Windows.Forms.Label label56;
        private System.Windows.Forms.Label lblOnayDurumu;
        private System.Windows.Forms.Label lblKullandigiYetki;
        private System.Windows.Forms.Label label59;
        private System.Windows.Forms.Label label60;
        private System.Windows.Forms.Label lblKullandigiHesap;
        private System.Windows.Forms.Label label62;
        private System.Windows.Forms.Label label57;
        private System.Windows.Forms.Label lblFirmaBitisTarihi;
        private System.Windows.Forms.Label label61;
        private RadButton btnProgramAyarlari;
        private RadButton btnOturumuKapat;
        private RadButton btnUzakmasaYardim;
        private RadButton btnUzakmasaYardimDiger;
        private RadButton btnGuncellemeYap2;
        private RadGroupBox radGroupBox1;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Label lblIslemciAdi;
        private System.Windows.Forms.Label lblIslemciTarihi;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.LinkLabel linkCpuBenchmarkList;
        private RadButton btnCpuHiziniOgren;
        private RadProgressBar radProgressCpu;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Safe TimerStart

        /// <summary>
        /// Signature shared by the marshalling delegates; the string is the message carried through
        /// Invoke to the UI thread.
        /// </summary>
        private delegate void TestDelegate(string mesaj);

        private event TestDelegate TimerBaslatDelegate;

        public void TimerBaslat(string mesaj = "")
        {
        }

        #endregion

        #region Private Variables

        public UstToolbar TB;

        /// <summary>
        /// Assigned to GirisYap in RadUserLogin_Load; GirisYap passes it to Invoke so that a call
        /// from another thread runs again on the UI thread.
        /// </summary>
        private event TestDelegate GirisYapDelegate1;

        /// <summary>
        /// Assigned to KullaniciGirisiYapilamadi in RadUserLogin_Load and used the same way as
        /// GirisYapDelegate1.
        /// </summary>
        private event TestDelegate GirisYapilmadiDelegate2;

        /// <summary>
        /// Builds the login request and sends it on the current socket client. Off the UI thread it
        /// re-invokes itself through GirisYapDelegate1, so controls are only read on their owning
        /// thread.
        /// </summary>
        public void GirisYap(string mesaj = "")
        {
            try
            {
                if (TB.UserLoginForm.InvokeRequired)
                {
                    TB.UserLoginForm.Invoke(GirisYapDelegate1, mesaj);
                }
                else
                {
                    // An empty second password box falls back to the password kept on TB, such as
                    // the one KullaniciAdiKaydet stores.
                    string parola = (txtParola2.Text != string.Empty) ? txtParola2.Text : TB.Parola;
                    // Nesne joins five fields with the <|> separator in a fixed order: user name,
                    // password, disk id, machine name, CPU name; for user demo and password pw it
                    // starts demo<|>pw<|>.
                    SocketPacket packet1 = new SocketPacket()
                    {
                        Islem = "Kullanıcı Girişi Yap",
                        Nesne =
                            (txtKullaniciAdi.Text + "<|>" + parola + "<|>" +
                             Utilities.GetWindowsPartionDiskId() + "<|>" + Environment.MachineName + "<|>" +
                             Utilities.GetCpuName())
                    };
                    byte[] WriteBuffer1 = Utilities.ObjectToByteArray(packet1);
                    TB.MevcutSocketClient.SendData(WriteBuffer1);
                    // Re-enables the login button as soon as the packet is handed to SendData,
                    // without waiting for the timer.
                    cmdGiris.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                TB.ErrorLog(ex);
            }
        }

        public void GirisYapildi()
        {
            try
            {
            }
            catch (Exception ex)
            {
                TB.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Shows the logged-in view at the left edge and restores the 369 by 316 size that
        /// RadUserLogin_Load also sets.
        /// </summary>
        public void KullaniciHesaplariPenceresiniKapat()
        {
            try
            {
                TabPageViewGirisYapilmis.Visible = true;
                TabPageViewGirisYapilmis.Left = 0;
                Width = 369;
                Height = 316;
            }
            catch (Exception ex)
            {
                TB.ErrorLog(ex);
            }
        }

        public void GirisSonrasiYapilacakIslemler()
        {
            try
            {
            }
            catch (Exception ex)
            {
                TB.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Reports a login failure as a browser alert and returns focus to the password field; like
        /// GirisYap, it re-invokes itself on the UI thread when needed.
        /// </summary>
        public void KullaniciGirisiYapilamadi(string mesaj)
        {
            if (TB.UserLoginForm.InvokeRequired)
            {
                TB.UserLoginForm.Invoke(GirisYapilmadiDelegate2, mesaj);
            }
            else
            {
                // Escapes the text for a single-quoted JScript string literal. Backslashes go
                // first so the backslashes added for quotes and line breaks are not doubled. For
                // example, it's, a line break, then ok becomes it\'s\nok with a literal
                // backslash-n. A null message gives an empty alert.
                string guvenliMesaj = (mesaj ?? string.Empty).Replace("\\", "\\\\").Replace("'", "\\'")
                    .Replace("\r", "\\r").Replace("\n", "\\n");
                TB.HTMLDocument.parentWindow.execScript("alert('" + guvenliMesaj + "');", "JScript");
                // Focuses txtParola, whose Enter handler then moves focus on to txtParola2.
                TB.UserLoginForm.txtParola.Focus();
            }
        }

        public void SigortaTablariniAc(string sigortaSirketi)
        {
        }

        /// <summary>
        /// Clears both password change boxes after a change.
        /// </summary>
        public void SifreDegistirmesiSonrasiIslemYap()
        {
            try
            {
                txtMevcutParola.Text = "";
                txtYeniParola.Text = "";
            }
            catch (Exception ex)
            {
                TB.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Popup shared by both remote support buttons; its items are added once, in
        /// RadUserLogin_Load.
        /// </summary>
        public RadContextMenu UzakMasaustuContextMenu = new RadContextMenu();

        #endregion

        #region Constructor

        public FrmKullaniciGiris()
        {
            InitializeComponent();
        }

        #endregion

        #region Private Event Handlers

        /// <summary>
        /// Because of this redirect, every focus on txtParola, including those from Load, Activated
        /// and KullaniciGirisiYapilamadi, ends up in txtParola2.
        /// </summary>
        private void txtParola_Enter(object sender, EventArgs e)
        {
            txtParola2.Visible = true;
            txtParola2.Focus();
        }

        /// <summary>
        /// Starts a login by checking input and opening a new connection; no credentials are sent
        /// in this method, because the packet is built by GirisYap.
        /// </summary>
        private void cmdGiris_Click(object sender, EventArgs e)
        {
            try
            {
                // Outside admin mode, accepting the prompt creates the shortcut and stops the
                // login; declining lets the login continue.
                if (!Utilities.isAdmin)
                {
                    if (Utilities.ShowPromt(
                        "Yönetici modda değilsiniz. Programın sağlıklı çalışabilmesi için Internet Explorer'u yönetici modda çalıştırınız. \n\nMasaüstüne kısayol oluşturulacaktır. Bu kısayolu kullanarak yönetici modda çalıştırabilirsiniz. Kısayol oluşturulmasını onaylıyor musunuz?",
                        "Masaüstü kısayolu oluşturulsun mu?"))
                    {
                        Utilities.MasaustuKisayolOlusturGuncellemeKullanarak();
                        return;
                    }
                }

                string nuserAgent = ((IOmNavigator) this.TB.HTMLDocument.parentWindow.navigator).userAgent;
                if (nuserAgent.IndexOf("rv:11.0") != -1 && nuserAgent.IndexOf("NT 6.1") != -1)
                {
                }

                // Step markers with tick counts go to TB.cmbErrorListAdd, which traces how far the
                // login got.
                TB.cmbErrorListAdd("Satır1:" + System.DateTime.Now.Ticks.ToString());
                // User name 1 acts as a command rather than an account: it creates the desktop
                // shortcut and returns before validation.
                switch (txtKullaniciAdi.Text)
                {
                    case "1":
                        TB.MessageBoxGoster("Masaüstü kısayol oluşturulacak.");
                        Utilities.MasaustuKisayolOlusturGuncellemeKullanarak();
                        return;
                }

                TB.cmbErrorListAdd("Satır2:" + System.DateTime.Now.Ticks.ToString());
                if (txtKullaniciAdi.Text == String.Empty)
                {
                    MessageBox.Show("Kullanıcı adı girilmemiş.");
                    txtKullaniciAdi.Focus();
                    return;
                }
                if (txtParola2.Text == string.Empty)
                {
                    MessageBox.Show("Parola girilmemiş.");
                    txtParola2.Focus();
                    return;
                }

                TB.cmbErrorListAdd("Satır3:" + (TB.MevcutSocketClient != null).ToString());


                // Any existing client is closed and dropped, so the null check below always passes
                // and each click connects on a new client.
                if (TB.MevcutSocketClient != null)
                {
                    TB.MevcutSocketClient.Close();
                    TB.MevcutSocketClient = null;
                }

                if (TB.MevcutSocketClient == null)
                {
                    TB.cmbErrorListAdd("Satır3a:" + System.DateTime.Now.Ticks.ToString());
                    TB.MevcutSocketClient = new SocketClient(TB);
                    TB.cmbErrorListAdd("Satır3b:" + System.DateTime.Now.Ticks.ToString());
                    // Removing the handler before adding it keeps Socket_BaglantiKuruldu attached
                    // at most once.
                    TB.MevcutSocketClient.BaglantiKuruldu -= Socket_BaglantiKuruldu;
                    TB.MevcutSocketClient.BaglantiKuruldu += Socket_BaglantiKuruldu;

                    TB.cmbErrorListAdd("Satır4:" + System.DateTime.Now.Ticks.ToString());
                    // Set to false here, whereas the update path in btnGuncellemeYap_MouseDown
                    // sets it to true before connecting.
                    TB.GuncellemeKontrolu = false;
                    TB.MevcutSocketClient.Connect();
                    TB.cmbErrorListAdd("Satır5:" + System.DateTime.Now.Ticks.ToString());
                }

                // Disabling the button also blocks Enter in txtParola2, which checks Enabled
                // before calling PerformClick.
                cmdGiris.Enabled = false;
                tmrGirisTusunuEnableYap.Start();
            }
            catch (Exception ex)
            {
                TB.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Runs when the client raises BaglantiKuruldu and attaches TB.Socket_KayitYuklendi to that
        /// client's KayitYuklendi; since every connection uses a new client, this happens once per
        /// client.
        /// </summary>
        private void Socket_BaglantiKuruldu(object sender, EventArgs args)
        {
            TB.MevcutSocketClient.KayitYuklendi += TB.Socket_KayitYuklendi;
            TB.cmbErrorListAdd("Satır6:" + System.DateTime.Now.Ticks.ToString());
        }

        /// <summary>
        /// Set to true when SunucuyaBaglantiyiTekrarKur starts a reconnect.
        /// </summary>
        private bool SunucuyaBaglantiyiTekrarKuruluyor = false;

        /// <summary>
        /// Reconnects with the credentials kept on TB, and only when both the user name and
        /// password are non-empty. They are copied into the text boxes because GirisYap reads them
        /// from there. Unlike cmdGiris_Click, this skips validation, the admin prompt and the
        /// button lockout.
        /// </summary>
        public void SunucuyaBaglantiyiTekrarKur()
        {
            if (TB.KullaniciAdi != String.Empty && TB.Parola != string.Empty)
            {
                txtKullaniciAdi.Text = TB.KullaniciAdi;
                txtParola2.Text = TB.Parola;
                SunucuyaBaglantiyiTekrarKuruluyor = true;

                if (TB.MevcutSocketClient != null)
                {
                    TB.MevcutSocketClient.Close();
                    TB.MevcutSocketClient = null;
                }

                if (TB.MevcutSocketClient == null)
                {
                    TB.MevcutSocketClient = new SocketClient(TB);
                    TB.MevcutSocketClient.BaglantiKuruldu -= Socket_BaglantiKuruldu;
                    TB.MevcutSocketClient.BaglantiKuruldu += Socket_BaglantiKuruldu;

                    TB.GuncellemeKontrolu = false;
                    TB.MevcutSocketClient.Connect();
                }
            }
        }


        /// <summary>
        /// Enter triggers a login only while cmdGiris is enabled, so the timer lockout applies to
        /// the keyboard too.
        /// </summary>
        private void txtParola2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                if (cmdGiris.Enabled)
                {
                    cmdGiris.PerformClick();
                }
            }
        }

        /// <summary>
        /// Stores the typed user name under UserName through Utilities.GetRegister, where
        /// RadUserLogin_Load reads it back. It also keeps the user name and password on TB for
        /// SunucuyaBaglantiyiTekrarKur and GirisYap. Any exception is logged and then rethrown to
        /// the caller.
        /// </summary>
        public void KullaniciAdiKaydet()
        {
            try
            {
                Utilities.GetRegister.SetValue("UserName", txtKullaniciAdi.Text);
                TB.KullaniciAdi = txtKullaniciAdi.Text;
                TB.Parola = txtParola2.Text;
            }
            catch (Exception ex)
            {
                TB.ErrorLog(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Appends the assembly version to the title and restores the saved user name, focusing the
        /// password when one exists. It then registers the form on TB, creates the marshalling
        /// delegates and builds the remote support menu.
        /// </summary>
        private void RadUserLogin_Load(object sender, EventArgs e)
        {
            try
            {
                this.Text = this.Text + " | VelroLia " + Assembly.GetExecutingAssembly().GetName().Version.ToString();
                // The default empty string means that on a first run the name box stays empty and
                // receives focus.
                txtKullaniciAdi.Text = Utilities.GetRegister.GetValue("UserName", "").ToString();

                Width = 369;
                Height = 316;
                if (txtKullaniciAdi.Text == string.Empty)
                {
                    txtKullaniciAdi.Focus();
                }
                else
                {
                    txtParola.Focus();
                }

                // GirisYap and KullaniciGirisiYapilamadi read TB.UserLoginForm and these
                // delegates, so they depend on this method having run.
                TB.UserLoginForm = this;

                this.TimerBaslatDelegate = new TestDelegate(this.TimerBaslat);
                this.GirisYapDelegate1 = new TestDelegate(this.GirisYap);
                this.GirisYapilmadiDelegate2 = new TestDelegate(this.KullaniciGirisiYapilamadi);

                RadMenuItem item = new RadMenuItem();
                item.Text = "Ammyy Kullan";
                // The item Name values are the keys that MenuItemUzakMasaustu_Click switches on;
                // changing one without the other leaves that item's click doing nothing.
                item.Name = "ammyy";
                item.Click += new EventHandler(this.MenuItemUzakMasaustu_Click);
                UzakMasaustuContextMenu.Items.Add(item);

                RadMenuSeparatorItem separator = new RadMenuSeparatorItem();
                UzakMasaustuContextMenu.Items.Add(separator);

                item = new RadMenuItem();
                item.Text = "TeamViewer Kullan";
                item.Name = "teamviewer";
                item.Click += new EventHandler(this.MenuItemUzakMasaustu_Click);
                UzakMasaustuContextMenu.Items.Add(item);

                // Same admin prompt as in cmdGiris_Click; accepting returns early, but the menu
                // and delegates above are already set up by then.
                if (!Utilities.isAdmin)
                {
                    if (Utilities.ShowPromt(
                        "Yönetici modda değilsiniz. Programın sağlıklı çalışabilmesi için Internet Explorer'u yönetici modda çalıştırınız. \n\nMasaüstüne kısayol oluşturulacaktır. Bu kısayolu kullanarak yönetici modda çalıştırabilirsiniz. Kısayol oluşturulmasını onaylıyor musunuz?",
                        "Masaüstü kısayolu oluşturulsun mu?"))
                    {
                        Utilities.MasaustuKisayolOlusturGuncellemeKullanarak();
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                TB.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Starts the support program matching the clicked item's Name from the plugin directory,
        /// using shell execute; a Name with no case does nothing.
        /// </summary>
        private void MenuItemUzakMasaustu_Click(object sender, EventArgs e)
        {
            RadMenuItem menu = sender as RadMenuItem;

            ProcessStartInfo startInfo;
            switch (menu.Name)
            {
                case "ammyy":
                    startInfo = new ProcessStartInfo();

                    if (Environment.OSVersion.Version.Major >= 6)
                    {
                    }

                    startInfo.WindowStyle = ProcessWindowStyle.Normal;
                    startInfo.UseShellExecute = true;
                    startInfo.FileName = Utilities.GetPluginDirectory() + "\\AA_v3.5.exe";
                    Process.Start(startInfo);
                    break;
                case "teamviewer":
                    startInfo = new ProcessStartInfo();

                    if (Environment.OSVersion.Version.Major >= 6)
                    {
                    }

                    startInfo.WindowStyle = ProcessWindowStyle.Normal;
                    startInfo.UseShellExecute = true;
                    startInfo.FileName = Utilities.GetPluginDirectory() + "\\destek.exe";
                    Process.Start(startInfo);
                    break;
            }
        }

        #endregion

        private void btnOturumuKapat_Click(object sender, EventArgs e)
        {
            OturumuKapat(false);
        }

        public void OturumuKapat(bool MukerrerOturummu = false)
        {
            try
            {
            }
            catch (Exception ex)
            {
                TB.ErrorLog(ex);
            }
        }

        private void btnSifreDegistir_Click(object sender, EventArgs e)
        {
            try
            {
            }
            catch (Exception ex)
            {
                TB.ErrorLog(ex);
            }
        }


        /// <summary>
        /// Shows the current password as plain text while the box has focus; the Leave handler
        /// masks it again.
        /// </summary>
        private void txtMevcutParola_Enter(object sender, EventArgs e)
        {
            txtMevcutParola.UseSystemPasswordChar = false;
        }

        /// <summary>
        /// Same unmasking as txtMevcutParola_Enter, for the new password box.
        /// </summary>
        private void txtYeniParola_Enter(object sender, EventArgs e)
        {
            txtYeniParola.UseSystemPasswordChar = false;
        }

        private void txtMevcutParola_Leave(object sender, EventArgs e)
        {
            txtMevcutParola.UseSystemPasswordChar = true;
        }

        private void txtYeniParola_Leave(object sender, EventArgs e)
        {
            txtYeniParola.UseSystemPasswordChar = true;
        }

        /// <summary>
        /// On Tab, sends one more Tab keystroke and waits until it has been processed.
        /// </summary>
        private void txt_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Tab)
            {
                SendKeys.SendWait("{TAB}");
            }
        }

        /// <summary>
        /// Each time the form is activated with a user name but an empty txtParola, focus goes to
        /// txtParola and from there to txtParola2.
        /// </summary>
        private void RadUserLogin_Activated(object sender, EventArgs e)
        {
            if (txtKullaniciAdi.Text != String.Empty && txtParola.Text == String.Empty)
            {
                txtParola.Focus();
            }
        }

        /// <summary>
        /// Escape closes the form.
        /// </summary>
        private void btnKullaniciAdlari_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                Close();
            }
        }

        private void btnGuncellemeYap_ClickEski(object sender, EventArgs e)
        {
        }


        /// <summary>
        /// Stops first, so the button is re-enabled once per Start rather than on every interval.
        /// </summary>
        private void tmrGirisTusunuEnableYap_Tick(object sender, EventArgs e)
        {
            tmrGirisTusunuEnableYap.Stop();
            cmdGiris.Enabled = true;
        }

        private void btnYonetimIslemleri_Click(object sender, EventArgs e)
        {
        }


        private void btnProgramAyarlari_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Shared by both remote support buttons; the sender's Name decides which button the menu
        /// drops below, at x 0 and y equal to that button's height.
        /// </summary>
        private void btnUzakmasaYardim_Click(object sender, EventArgs e)
        {
            RadButton btn = sender as RadButton;
            if (btn.Name == "btnUzakmasaYardimDiger")
            {
                UzakMasaustuContextMenu.Show(this.btnUzakmasaYardimDiger,
                    new Point(0, this.btnUzakmasaYardimDiger.Height));
            }
            else
            {
                UzakMasaustuContextMenu.Show(this.btnUzakmasaYardim, new Point(0, this.btnUzakmasaYardim.Height));
            }
        }

        /// <summary>
        /// ModifierKeys is read live inside the handler, so holding Ctrl alone while clicking this
        /// button opens the download page instead of reconnecting.
        /// </summary>
        private void btnGuncellemeYap2_Click(object sender, EventArgs e)
        {
            // btnGuncellemeYap works on MouseDown, which PerformClick does not raise.
            btnGuncellemeYap_MouseDown(btnGuncellemeYap, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
        }

        /// <summary>
        /// Ctrl alone with the left button asks TB.IEApp to navigate to the download page, with the
        /// open-in-new-tab flag and the _self target. Any other press replaces the client and
        /// connects with GuncellemeKontrolu set to true. Ctrl+Shift does not match, because
        /// ModifierKeys is compared for equality.
        /// </summary>
        private void btnGuncellemeYap_MouseDown(object sender, MouseEventArgs e)
        {
            if (Control.ModifierKeys == Keys.Control && e.Button == MouseButtons.Left)
            {
                object o = (int) BrowserNavConstants.navOpenInNewTab;
                object hedef = "_self";
                object postVerisi = null;
                // Missing.Value fills the omitted headers argument of the COM Navigate call.
                object omis = Missing.Value;
                TB.IEApp.Navigate("https://www.vendor.example/download.asp?id=telnevik", ref o, ref hedef,
                    ref postVerisi, ref omis);
            }
            else
            {
                // Same close-and-replace step as the login path, so the null check below always
                // passes.
                if (TB.MevcutSocketClient != null)
                {
                    TB.MevcutSocketClient.Close();
                    TB.MevcutSocketClient = null;
                }

                if (TB.MevcutSocketClient == null)
                {
                    TB.MevcutSocketClient = new SocketClient(TB);
                    // Only += is used here; the client is new, so the handler is attached once.
                    TB.MevcutSocketClient.BaglantiKuruldu += Socket_BaglantiKuruldu;

                    TB.GuncellemeKontrolu = true;
                    TB.MevcutSocketClient.Connect();
                }
            }
        }

        private void btnCpuHiziOgren_Click(object sender, EventArgs e)
        {
            try
            {
            }
            catch (Exception)
            {
            }
        }

        private void linkCpuBenchmarkList_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
        }
    }
}
