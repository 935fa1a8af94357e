/*
 * Shows a message in a fixed tool window with a single button that closes it; the window grows
 * with the label's height.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace TelneVik
{
    public class FrmMessage : RadForm
    {
        private RadButton btnTamam;
        private RadLabel lblMessage;
        private System.ComponentModel.IContainer components = null;

        public FrmMessage()
        {
            InitializeComponent();
        }

        public FrmMessage(string mesaj) : this()
        {
            lblMessage.Text = mesaj;
        }

        private void btnTamam_Click(object sender, EventArgs e)
        {
            Close();
        }


        /// <summary>
        /// Keeps 50 pixels below the label; with the label's height limits of 150 to 600, the
        /// window height runs from 200 to 650.
        /// </summary>
        private void lblMessage_SizeChanged(object sender, EventArgs e)
        {
            Height = lblMessage.Height + 50;
        }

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
            this.btnTamam = new Telerik.WinControls.UI.RadButton();
            this.lblMessage = new Telerik.WinControls.UI.RadLabel();
            ((System.ComponentModel.ISupportInitialize)(this.btnTamam)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblMessage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // btnTamam
            // 
            this.btnTamam.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnTamam.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.btnTamam.Location = new System.Drawing.Point(307, 119);
            this.btnTamam.Name = "btnTamam";
            this.btnTamam.Size = new System.Drawing.Size(108, 39);
            this.btnTamam.TabIndex = 1;
            this.btnTamam.Text = "Tamam";
            this.btnTamam.Click += new System.EventHandler(this.btnTamam_Click);
            // 
            // lblMessage
            // 
            this.lblMessage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblMessage.Font = new System.Drawing.Font("Segoe UI", 11F);
            this.lblMessage.Location = new System.Drawing.Point(15, 7);
            this.lblMessage.MaximumSize = new System.Drawing.Size(400, 600);
            this.lblMessage.MinimumSize = new System.Drawing.Size(400, 150);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.RootElement.MaxSize = new System.Drawing.Size(400, 600);
            this.lblMessage.RootElement.MinSize = new System.Drawing.Size(400, 150);
            this.lblMessage.Size = new System.Drawing.Size(400, 150);
            this.lblMessage.TabIndex = 3;
            this.lblMessage.SizeChanged += new System.EventHandler(this.lblMessage_SizeChanged);
            // 
            // FrmMessage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(427, 170);
            this.Controls.Add(this.btnTamam);
            this.Controls.Add(this.lblMessage);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "FrmMessage";
            this.RootElement.ApplyShapeToControl = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "İleti";
            this.ThemeName = "ControlDefault";
            ((System.ComponentModel.ISupportInitialize)(this.btnTamam)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblMessage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
