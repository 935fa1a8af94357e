namespace GuncellemeProgrami
{
    partial class FrmGuncelleme
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmGuncelleme));
            this.btnClose = new System.Windows.Forms.Button();
            this.btnBileseniKaydet = new System.Windows.Forms.Button();
            this.btnMasaustuKisayolOlustur = new System.Windows.Forms.Button();
            this.btnHalkPatchDegistir = new System.Windows.Forms.Button();
            this.btnGuncellemeIndir = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(40, 65);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(157, 23);
            this.btnClose.TabIndex = 0;
            this.btnClose.Text = "Güncelle";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnBileseniKaydet
            // 
            this.btnBileseniKaydet.Location = new System.Drawing.Point(40, 142);
            this.btnBileseniKaydet.Name = "btnBileseniKaydet";
            this.btnBileseniKaydet.Size = new System.Drawing.Size(157, 23);
            this.btnBileseniKaydet.TabIndex = 1;
            this.btnBileseniKaydet.Text = "Bileşeni Kaydet";
            this.btnBileseniKaydet.UseVisualStyleBackColor = true;
            this.btnBileseniKaydet.Click += new System.EventHandler(this.btnBileseniKaydet_Click);
            // 
            // btnMasaustuKisayolOlustur
            // 
            this.btnMasaustuKisayolOlustur.Location = new System.Drawing.Point(40, 104);
            this.btnMasaustuKisayolOlustur.Name = "btnMasaustuKisayolOlustur";
            this.btnMasaustuKisayolOlustur.Size = new System.Drawing.Size(157, 23);
            this.btnMasaustuKisayolOlustur.TabIndex = 2;
            this.btnMasaustuKisayolOlustur.Text = "Masaüstü Kısayolu Oluştur";
            this.btnMasaustuKisayolOlustur.UseVisualStyleBackColor = true;
            this.btnMasaustuKisayolOlustur.Click += new System.EventHandler(this.btnMasaustuKisayolOlustur_Click);
            // 
            // btnHalkPatchDegistir
            // 
            this.btnHalkPatchDegistir.Location = new System.Drawing.Point(40, 182);
            this.btnHalkPatchDegistir.Name = "btnHalkPatchDegistir";
            this.btnHalkPatchDegistir.Size = new System.Drawing.Size(157, 23);
            this.btnHalkPatchDegistir.TabIndex = 3;
            this.btnHalkPatchDegistir.Text = "Url Sayfası Aç";
            this.btnHalkPatchDegistir.UseVisualStyleBackColor = true;
            this.btnHalkPatchDegistir.Click += new System.EventHandler(this.btnHalkPatchDegistir_Click);
            // 
            // btnGuncellemeIndir
            // 
            this.btnGuncellemeIndir.Location = new System.Drawing.Point(40, 25);
            this.btnGuncellemeIndir.Name = "btnGuncellemeIndir";
            this.btnGuncellemeIndir.Size = new System.Drawing.Size(157, 23);
            this.btnGuncellemeIndir.TabIndex = 4;
            this.btnGuncellemeIndir.Text = "Güncelleme İndir";
            this.btnGuncellemeIndir.UseVisualStyleBackColor = true;
            this.btnGuncellemeIndir.Click += new System.EventHandler(this.btnGuncellemeIndir_Click);
            // 
            // FrmGuncelleme
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(234, 217);
            this.Controls.Add(this.btnGuncellemeIndir);
            this.Controls.Add(this.btnHalkPatchDegistir);
            this.Controls.Add(this.btnMasaustuKisayolOlustur);
            this.Controls.Add(this.btnBileseniKaydet);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FrmGuncelleme";
            this.Text = "Zalvedor Sigorta Güncelleme";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FrmGuncelleme_FormClosed);
            this.Load += new System.EventHandler(this.FrmGuncelleme_Load);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnBileseniKaydet;
        private System.Windows.Forms.Button btnMasaustuKisayolOlustur;
        private System.Windows.Forms.Button btnHalkPatchDegistir;
        private System.Windows.Forms.Button btnGuncellemeIndir;
    }
}
