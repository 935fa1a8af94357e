namespace ZendaRen.UI.Controls
{
    partial class LicensingPage
    {
        private System.ComponentModel.IContainer components;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LicensingPage));
            this.labelLicense = new System.Windows.Forms.Label();
            this.textBoxLicense = new System.Windows.Forms.TextBox();
            this.buttonContinue = new System.Windows.Forms.Button();
            this.buttonPurchase = new System.Windows.Forms.Button();
            this.labelMessage = new System.Windows.Forms.Label();
            this.labelThanks = new System.Windows.Forms.Label();
            this.textBoxMachineCode = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.labelHelp = new System.Windows.Forms.Label();
            this.panelTop.SuspendLayout();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelTop
            // 
            resources.ApplyResources(this.panelTop, "panelTop");
            this.panelTop.Controls.Add(this.labelHelp);
            this.panelTop.Controls.Add(this.label1);
            this.panelTop.Controls.Add(this.textBoxMachineCode);
            this.panelTop.Controls.Add(this.labelThanks);
            this.panelTop.Controls.Add(this.labelMessage);
            this.panelTop.Controls.Add(this.textBoxLicense);
            this.panelTop.Controls.Add(this.labelLicense);
            this.toolTipBase.SetToolTip(this.panelTop, resources.GetString("panelTop.ToolTip"));
            // 
            // panelButtons
            // 
            resources.ApplyResources(this.panelButtons, "panelButtons");
            this.panelButtons.Controls.Add(this.buttonPurchase);
            this.panelButtons.Controls.Add(this.buttonContinue);
            this.toolTipBase.SetToolTip(this.panelButtons, resources.GetString("panelButtons.ToolTip"));
            this.panelButtons.Controls.SetChildIndex(this.buttonContinue, 0);
            this.panelButtons.Controls.SetChildIndex(this.buttonPurchase, 0);
            // 
            // labelLicense
            // 
            resources.ApplyResources(this.labelLicense, "labelLicense");
            this.labelLicense.Name = "labelLicense";
            this.toolTipBase.SetToolTip(this.labelLicense, resources.GetString("labelLicense.ToolTip"));
            // 
            // textBoxLicense
            // 
            resources.ApplyResources(this.textBoxLicense, "textBoxLicense");
            this.textBoxLicense.Name = "textBoxLicense";
            this.toolTipBase.SetToolTip(this.textBoxLicense, resources.GetString("textBoxLicense.ToolTip"));
            // 
            // buttonContinue
            // 
            resources.ApplyResources(this.buttonContinue, "buttonContinue");
            this.buttonContinue.Image = global::ZendaRen.UI.Properties.Resources.key;
            this.buttonContinue.Name = "buttonContinue";
            this.toolTipBase.SetToolTip(this.buttonContinue, resources.GetString("buttonContinue.ToolTip"));
            this.buttonContinue.UseVisualStyleBackColor = true;
            this.buttonContinue.Click += new System.EventHandler(this.buttonContinue_Click);
            // 
            // buttonPurchase
            // 
            resources.ApplyResources(this.buttonPurchase, "buttonPurchase");
            this.buttonPurchase.Image = global::ZendaRen.UI.Properties.Resources.cart;
            this.buttonPurchase.Name = "buttonPurchase";
            this.toolTipBase.SetToolTip(this.buttonPurchase, resources.GetString("buttonPurchase.ToolTip"));
            this.buttonPurchase.UseVisualStyleBackColor = true;
            this.buttonPurchase.Click += new System.EventHandler(this.buttonPurchase_Click);
            // 
            // labelMessage
            // 
            resources.ApplyResources(this.labelMessage, "labelMessage");
            this.labelMessage.Name = "labelMessage";
            this.toolTipBase.SetToolTip(this.labelMessage, resources.GetString("labelMessage.ToolTip"));
            // 
            // labelThanks
            // 
            resources.ApplyResources(this.labelThanks, "labelThanks");
            this.labelThanks.Name = "labelThanks";
            this.toolTipBase.SetToolTip(this.labelThanks, resources.GetString("labelThanks.ToolTip"));
            // 
            // textBoxMachineCode
            // 
            resources.ApplyResources(this.textBoxMachineCode, "textBoxMachineCode");
            this.textBoxMachineCode.BackColor = System.Drawing.Color.AliceBlue;
            this.textBoxMachineCode.Name = "textBoxMachineCode";
            this.textBoxMachineCode.ReadOnly = true;
            this.toolTipBase.SetToolTip(this.textBoxMachineCode, resources.GetString("textBoxMachineCode.ToolTip"));
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            this.toolTipBase.SetToolTip(this.label1, resources.GetString("label1.ToolTip"));
            // 
            // labelHelp
            // 
            resources.ApplyResources(this.labelHelp, "labelHelp");
            this.labelHelp.Name = "labelHelp";
            this.toolTipBase.SetToolTip(this.labelHelp, resources.GetString("labelHelp.ToolTip"));
            // 
            // LicensingPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "LicensingPage";
            this.toolTipBase.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.panelTop.ResumeLayout(false);
            this.panelTop.PerformLayout();
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label labelLicense;
        private System.Windows.Forms.TextBox textBoxLicense;
        private System.Windows.Forms.Button buttonContinue;
        private System.Windows.Forms.Button buttonPurchase;
        private System.Windows.Forms.Label labelMessage;
        private System.Windows.Forms.Label labelThanks;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBoxMachineCode;
        private System.Windows.Forms.Label labelHelp;
    }
}
