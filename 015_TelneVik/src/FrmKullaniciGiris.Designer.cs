namespace TelneVik
{
    partial class FrmKullaniciGiris
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// The login page, and the page of the logged-in user over it, shown after the login.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmKullaniciGiris));
            this.TabPageViewLogin = new Telerik.WinControls.UI.RadPageView();
            this.radPageViewPageGiris = new Telerik.WinControls.UI.RadPageViewPage();
            this.radLabel1 = new Telerik.WinControls.UI.RadLabel();
            this.txtKullaniciAdi = new Telerik.WinControls.UI.RadTextBoxControl();
            this.txtParola = new Telerik.WinControls.UI.RadTextBoxControl();
            this.txtParola2 = new Telerik.WinControls.UI.RadTextBox();
            this.chkOtoGirisIptal = new Telerik.WinControls.UI.RadCheckBox();
            this.cmdGiris = new Telerik.WinControls.UI.RadButton();
            this.btnSifremiHatirlat = new Telerik.WinControls.UI.RadButton();
            this.btnGuncellemeYap = new Telerik.WinControls.UI.RadButton();
            this.btnUzakmasaYardim = new Telerik.WinControls.UI.RadButton();
            this.TabPageViewGirisYapilmis = new Telerik.WinControls.UI.RadPageView();
            this.radPageViewPage2 = new Telerik.WinControls.UI.RadPageViewPage();
            this.label7 = new System.Windows.Forms.Label();
            this.lblKullaniciAdi = new System.Windows.Forms.Label();
            this.radGroupBox4 = new Telerik.WinControls.UI.RadGroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtMevcutParola = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.txtYeniParola = new System.Windows.Forms.TextBox();
            this.btnSifreDegistir = new Telerik.WinControls.UI.RadButton();
            this.radGroupBox1 = new Telerik.WinControls.UI.RadGroupBox();
            this.lblIslemciAdi = new System.Windows.Forms.Label();
            this.btnCpuHiziniOgren = new Telerik.WinControls.UI.RadButton();
            this.radProgressCpu = new Telerik.WinControls.UI.RadProgressBar();
            this.linkCpuBenchmarkList = new System.Windows.Forms.LinkLabel();
            this.btnOturumuKapat = new Telerik.WinControls.UI.RadButton();
            this.btnUzakmasaYardimDiger = new Telerik.WinControls.UI.RadButton();
            this.btnGuncellemeYap2 = new Telerik.WinControls.UI.RadButton();
            this.btnYonetimIslemleri = new Telerik.WinControls.UI.RadButton();
            this.btnProgramAyarlari = new Telerik.WinControls.UI.RadButton();
            this.tmrGirisTusunuEnableYap = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.TabPageViewLogin.SuspendLayout();
            this.radPageViewPageGiris.SuspendLayout();
            this.TabPageViewGirisYapilmis.SuspendLayout();
            this.radPageViewPage2.SuspendLayout();
            this.radGroupBox4.SuspendLayout();
            this.radGroupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // TabPageViewLogin
            // 
            this.TabPageViewLogin.Controls.Add(this.radPageViewPageGiris);
            this.TabPageViewLogin.Location = new System.Drawing.Point(0, 0);
            this.TabPageViewLogin.Name = "TabPageViewLogin";
            this.TabPageViewLogin.Size = new System.Drawing.Size(353, 277);
            this.TabPageViewLogin.TabIndex = 0;
            // 
            // radPageViewPageGiris
            // 
            this.radPageViewPageGiris.Controls.Add(this.radLabel1);
            this.radPageViewPageGiris.Controls.Add(this.txtKullaniciAdi);
            this.radPageViewPageGiris.Controls.Add(this.txtParola2);
            this.radPageViewPageGiris.Controls.Add(this.txtParola);
            this.radPageViewPageGiris.Controls.Add(this.chkOtoGirisIptal);
            this.radPageViewPageGiris.Controls.Add(this.cmdGiris);
            this.radPageViewPageGiris.Controls.Add(this.btnSifremiHatirlat);
            this.radPageViewPageGiris.Controls.Add(this.btnGuncellemeYap);
            this.radPageViewPageGiris.Controls.Add(this.btnUzakmasaYardim);
            this.radPageViewPageGiris.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radPageViewPageGiris.Name = "radPageViewPageGiris";
            this.radPageViewPageGiris.Text = "Giriş";
            // 
            // radLabel1
            // 
            this.radLabel1.Location = new System.Drawing.Point(20, 20);
            this.radLabel1.Name = "radLabel1";
            this.radLabel1.TabIndex = 0;
            this.radLabel1.Text = "Kullanıcı adınızı ve parolanızı giriniz.";
            // 
            // txtKullaniciAdi
            // 
            this.txtKullaniciAdi.Location = new System.Drawing.Point(20, 50);
            this.txtKullaniciAdi.Name = "txtKullaniciAdi";
            this.txtKullaniciAdi.Size = new System.Drawing.Size(310, 24);
            this.txtKullaniciAdi.TabIndex = 1;
            this.txtKullaniciAdi.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txt_KeyDown);
            // 
            // txtParola
            // 
            this.txtParola.Location = new System.Drawing.Point(20, 85);
            this.txtParola.Name = "txtParola";
            this.txtParola.Size = new System.Drawing.Size(310, 24);
            this.txtParola.TabIndex = 2;
            this.txtParola.Enter += new System.EventHandler(this.txtParola_Enter);
            // 
            // txtParola2
            // 
            this.txtParola2.Location = new System.Drawing.Point(20, 85);
            this.txtParola2.Name = "txtParola2";
            this.txtParola2.Size = new System.Drawing.Size(310, 24);
            this.txtParola2.TabIndex = 3;
            this.txtParola2.UseSystemPasswordChar = true;
            this.txtParola2.Visible = false;
            this.txtParola2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtParola2_KeyDown);
            // 
            // chkOtoGirisIptal
            // 
            this.chkOtoGirisIptal.Location = new System.Drawing.Point(20, 118);
            this.chkOtoGirisIptal.Name = "chkOtoGirisIptal";
            this.chkOtoGirisIptal.Size = new System.Drawing.Size(310, 24);
            this.chkOtoGirisIptal.TabIndex = 4;
            this.chkOtoGirisIptal.Text = "Otomatik girişi iptal et";
            // 
            // cmdGiris
            // 
            this.cmdGiris.Location = new System.Drawing.Point(20, 150);
            this.cmdGiris.Name = "cmdGiris";
            this.cmdGiris.Size = new System.Drawing.Size(150, 32);
            this.cmdGiris.TabIndex = 5;
            this.cmdGiris.Text = "Giriş";
            this.cmdGiris.Click += new System.EventHandler(this.cmdGiris_Click);
            // 
            // btnSifremiHatirlat
            // 
            this.btnSifremiHatirlat.Location = new System.Drawing.Point(180, 150);
            this.btnSifremiHatirlat.Name = "btnSifremiHatirlat";
            this.btnSifremiHatirlat.Size = new System.Drawing.Size(150, 32);
            this.btnSifremiHatirlat.TabIndex = 6;
            this.btnSifremiHatirlat.Text = "Şifremi Hatırlat";
            // 
            // btnGuncellemeYap
            // 
            this.btnGuncellemeYap.Location = new System.Drawing.Point(20, 192);
            this.btnGuncellemeYap.Name = "btnGuncellemeYap";
            this.btnGuncellemeYap.Size = new System.Drawing.Size(150, 32);
            this.btnGuncellemeYap.TabIndex = 7;
            this.btnGuncellemeYap.Text = "Güncelleme Kontrolü";
            this.btnGuncellemeYap.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnGuncellemeYap_MouseDown);
            // 
            // btnUzakmasaYardim
            // 
            this.btnUzakmasaYardim.Location = new System.Drawing.Point(180, 192);
            this.btnUzakmasaYardim.Name = "btnUzakmasaYardim";
            this.btnUzakmasaYardim.Size = new System.Drawing.Size(150, 32);
            this.btnUzakmasaYardim.TabIndex = 8;
            this.btnUzakmasaYardim.Text = "Uzak Masaüstü Yardım";
            this.btnUzakmasaYardim.Click += new System.EventHandler(this.btnUzakmasaYardim_Click);
            // 
            // TabPageViewGirisYapilmis
            // 
            this.TabPageViewGirisYapilmis.Controls.Add(this.radPageViewPage2);
            this.TabPageViewGirisYapilmis.Location = new System.Drawing.Point(0, 0);
            this.TabPageViewGirisYapilmis.Name = "TabPageViewGirisYapilmis";
            this.TabPageViewGirisYapilmis.Size = new System.Drawing.Size(353, 277);
            this.TabPageViewGirisYapilmis.TabIndex = 1;
            this.TabPageViewGirisYapilmis.Visible = false;
            // 
            // radPageViewPage2
            // 
            this.radPageViewPage2.Controls.Add(this.label7);
            this.radPageViewPage2.Controls.Add(this.lblKullaniciAdi);
            this.radPageViewPage2.Controls.Add(this.radGroupBox4);
            this.radPageViewPage2.Controls.Add(this.radGroupBox1);
            this.radPageViewPage2.Controls.Add(this.btnOturumuKapat);
            this.radPageViewPage2.Controls.Add(this.btnUzakmasaYardimDiger);
            this.radPageViewPage2.Controls.Add(this.btnGuncellemeYap2);
            this.radPageViewPage2.Controls.Add(this.btnYonetimIslemleri);
            this.radPageViewPage2.Controls.Add(this.btnProgramAyarlari);
            this.radPageViewPage2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radPageViewPage2.Name = "radPageViewPage2";
            this.radPageViewPage2.Text = "Hesap";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(10, 12);
            this.label7.Name = "label7";
            this.label7.Text = "Kullanıcı:";
            // 
            // lblKullaniciAdi
            // 
            this.lblKullaniciAdi.AutoSize = true;
            this.lblKullaniciAdi.Location = new System.Drawing.Point(120, 12);
            this.lblKullaniciAdi.Name = "lblKullaniciAdi";
            // 
            // radGroupBox4
            // 
            this.radGroupBox4.Controls.Add(this.label2);
            this.radGroupBox4.Controls.Add(this.txtMevcutParola);
            this.radGroupBox4.Controls.Add(this.label5);
            this.radGroupBox4.Controls.Add(this.txtYeniParola);
            this.radGroupBox4.Controls.Add(this.btnSifreDegistir);
            this.radGroupBox4.Location = new System.Drawing.Point(10, 35);
            this.radGroupBox4.Name = "radGroupBox4";
            this.radGroupBox4.Size = new System.Drawing.Size(333, 80);
            this.radGroupBox4.TabIndex = 0;
            this.radGroupBox4.Text = "Parola Değiştir";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(8, 22);
            this.label2.Name = "label2";
            this.label2.Text = "Mevcut Parola";
            // 
            // txtMevcutParola
            // 
            this.txtMevcutParola.Location = new System.Drawing.Point(110, 19);
            this.txtMevcutParola.Name = "txtMevcutParola";
            this.txtMevcutParola.Size = new System.Drawing.Size(120, 20);
            this.txtMevcutParola.TabIndex = 0;
            this.txtMevcutParola.UseSystemPasswordChar = true;
            this.txtMevcutParola.Enter += new System.EventHandler(this.txtMevcutParola_Enter);
            this.txtMevcutParola.Leave += new System.EventHandler(this.txtMevcutParola_Leave);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(8, 50);
            this.label5.Name = "label5";
            this.label5.Text = "Yeni Parola";
            // 
            // txtYeniParola
            // 
            this.txtYeniParola.Location = new System.Drawing.Point(110, 47);
            this.txtYeniParola.Name = "txtYeniParola";
            this.txtYeniParola.Size = new System.Drawing.Size(120, 20);
            this.txtYeniParola.TabIndex = 1;
            this.txtYeniParola.UseSystemPasswordChar = true;
            this.txtYeniParola.Enter += new System.EventHandler(this.txtYeniParola_Enter);
            this.txtYeniParola.Leave += new System.EventHandler(this.txtYeniParola_Leave);
            // 
            // btnSifreDegistir
            // 
            this.btnSifreDegistir.Location = new System.Drawing.Point(240, 19);
            this.btnSifreDegistir.Name = "btnSifreDegistir";
            this.btnSifreDegistir.Size = new System.Drawing.Size(85, 48);
            this.btnSifreDegistir.TabIndex = 2;
            this.btnSifreDegistir.Text = "Değiştir";
            this.btnSifreDegistir.Click += new System.EventHandler(this.btnSifreDegistir_Click);
            // 
            // radGroupBox1
            // 
            this.radGroupBox1.Controls.Add(this.lblIslemciAdi);
            this.radGroupBox1.Controls.Add(this.btnCpuHiziniOgren);
            this.radGroupBox1.Controls.Add(this.radProgressCpu);
            this.radGroupBox1.Controls.Add(this.linkCpuBenchmarkList);
            this.radGroupBox1.Location = new System.Drawing.Point(10, 120);
            this.radGroupBox1.Name = "radGroupBox1";
            this.radGroupBox1.Size = new System.Drawing.Size(333, 70);
            this.radGroupBox1.TabIndex = 1;
            this.radGroupBox1.Text = "İşlemci";
            // 
            // lblIslemciAdi
            // 
            this.lblIslemciAdi.Location = new System.Drawing.Point(8, 20);
            this.lblIslemciAdi.Name = "lblIslemciAdi";
            this.lblIslemciAdi.Size = new System.Drawing.Size(222, 18);
            // 
            // btnCpuHiziniOgren
            // 
            this.btnCpuHiziniOgren.Location = new System.Drawing.Point(240, 16);
            this.btnCpuHiziniOgren.Name = "btnCpuHiziniOgren";
            this.btnCpuHiziniOgren.Size = new System.Drawing.Size(85, 24);
            this.btnCpuHiziniOgren.TabIndex = 0;
            this.btnCpuHiziniOgren.Text = "Hızı Öğren";
            this.btnCpuHiziniOgren.Click += new System.EventHandler(this.btnCpuHiziOgren_Click);
            // 
            // radProgressCpu
            // 
            this.radProgressCpu.Location = new System.Drawing.Point(8, 44);
            this.radProgressCpu.Name = "radProgressCpu";
            this.radProgressCpu.Size = new System.Drawing.Size(222, 16);
            // 
            // linkCpuBenchmarkList
            // 
            this.linkCpuBenchmarkList.AutoSize = true;
            this.linkCpuBenchmarkList.Location = new System.Drawing.Point(240, 45);
            this.linkCpuBenchmarkList.Name = "linkCpuBenchmarkList";
            this.linkCpuBenchmarkList.TabIndex = 1;
            this.linkCpuBenchmarkList.TabStop = true;
            this.linkCpuBenchmarkList.Text = "Hız listesi";
            this.linkCpuBenchmarkList.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkCpuBenchmarkList_LinkClicked);
            // 
            // btnOturumuKapat
            // 
            this.btnOturumuKapat.Location = new System.Drawing.Point(10, 198);
            this.btnOturumuKapat.Name = "btnOturumuKapat";
            this.btnOturumuKapat.Size = new System.Drawing.Size(105, 30);
            this.btnOturumuKapat.TabIndex = 2;
            this.btnOturumuKapat.Text = "Oturumu Kapat";
            this.btnOturumuKapat.Click += new System.EventHandler(this.btnOturumuKapat_Click);
            // 
            // btnUzakmasaYardimDiger
            // 
            this.btnUzakmasaYardimDiger.Location = new System.Drawing.Point(124, 198);
            this.btnUzakmasaYardimDiger.Name = "btnUzakmasaYardimDiger";
            this.btnUzakmasaYardimDiger.Size = new System.Drawing.Size(105, 30);
            this.btnUzakmasaYardimDiger.TabIndex = 3;
            this.btnUzakmasaYardimDiger.Text = "Uzak Yardım";
            this.btnUzakmasaYardimDiger.Click += new System.EventHandler(this.btnUzakmasaYardim_Click);
            // 
            // btnGuncellemeYap2
            // 
            this.btnGuncellemeYap2.Location = new System.Drawing.Point(238, 198);
            this.btnGuncellemeYap2.Name = "btnGuncellemeYap2";
            this.btnGuncellemeYap2.Size = new System.Drawing.Size(105, 30);
            this.btnGuncellemeYap2.TabIndex = 4;
            this.btnGuncellemeYap2.Text = "Güncelleme";
            this.btnGuncellemeYap2.Click += new System.EventHandler(this.btnGuncellemeYap2_Click);
            // 
            // btnYonetimIslemleri
            // 
            this.btnYonetimIslemleri.Location = new System.Drawing.Point(10, 234);
            this.btnYonetimIslemleri.Name = "btnYonetimIslemleri";
            this.btnYonetimIslemleri.Size = new System.Drawing.Size(160, 30);
            this.btnYonetimIslemleri.TabIndex = 5;
            this.btnYonetimIslemleri.Text = "Yönetim İşlemleri";
            this.btnYonetimIslemleri.Click += new System.EventHandler(this.btnYonetimIslemleri_Click);
            // 
            // btnProgramAyarlari
            // 
            this.btnProgramAyarlari.Location = new System.Drawing.Point(183, 234);
            this.btnProgramAyarlari.Name = "btnProgramAyarlari";
            this.btnProgramAyarlari.Size = new System.Drawing.Size(160, 30);
            this.btnProgramAyarlari.TabIndex = 6;
            this.btnProgramAyarlari.Text = "Program Ayarları";
            this.btnProgramAyarlari.Click += new System.EventHandler(this.btnProgramAyarlari_Click);
            // 
            // tmrGirisTusunuEnableYap
            // 
            this.tmrGirisTusunuEnableYap.Interval = 5000;
            this.tmrGirisTusunuEnableYap.Tick += new System.EventHandler(this.tmrGirisTusunuEnableYap_Tick);
            // 
            // FrmKullaniciGiris
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(353, 277);
            this.Controls.Add(this.TabPageViewGirisYapilmis);
            this.Controls.Add(this.TabPageViewLogin);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "FrmKullaniciGiris";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = resources.GetString("$this.Text");
            this.Activated += new System.EventHandler(this.RadUserLogin_Activated);
            this.Load += new System.EventHandler(this.RadUserLogin_Load);
            this.radGroupBox1.ResumeLayout(false);
            this.radGroupBox1.PerformLayout();
            this.radGroupBox4.ResumeLayout(false);
            this.radGroupBox4.PerformLayout();
            this.radPageViewPage2.ResumeLayout(false);
            this.radPageViewPage2.PerformLayout();
            this.TabPageViewGirisYapilmis.ResumeLayout(false);
            this.radPageViewPageGiris.ResumeLayout(false);
            this.radPageViewPageGiris.PerformLayout();
            this.TabPageViewLogin.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
