namespace CyviVan
{
    partial class MellaVikIEToolbar
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MellaVikIEToolbar));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.splitButton = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.mellaVikAddonSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.checkForUpdateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutMellaVikAddonToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.splitButton});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStrip1.Size = new System.Drawing.Size(300, 25);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // splitButton
            // 
            this.splitButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSeparator1,
            this.mellaVikAddonSettingsToolStripMenuItem,
            this.checkForUpdateToolStripMenuItem,
            this.aboutMellaVikAddonToolStripMenuItem});
            this.splitButton.Image = ((System.Drawing.Image)(resources.GetObject("splitButton.Image")));
            this.splitButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.splitButton.Name = "splitButton";
            this.splitButton.Size = new System.Drawing.Size(101, 22);
            this.splitButton.Text = "Report Issue";
            this.splitButton.ToolTipText = "Report an issue for this page";
            this.splitButton.ButtonClick += new System.EventHandler(this.splitButton_ButtonClick);
            this.splitButton.Click += new System.EventHandler(this.splitButton_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(211, 6);
            // 
            // mellaVikAddonSettingsToolStripMenuItem
            // 
            this.mellaVikAddonSettingsToolStripMenuItem.Name = "mellaVikAddonSettingsToolStripMenuItem";
            this.mellaVikAddonSettingsToolStripMenuItem.Size = new System.Drawing.Size(214, 22);
            this.mellaVikAddonSettingsToolStripMenuItem.Text = "MellaVik Add-on Settings";
            this.mellaVikAddonSettingsToolStripMenuItem.Click += new System.EventHandler(this.mellaVikAddonSettingsToolStripMenuItem_Click);
            // 
            // checkForUpdateToolStripMenuItem
            // 
            this.checkForUpdateToolStripMenuItem.Name = "checkForUpdateToolStripMenuItem";
            this.checkForUpdateToolStripMenuItem.Size = new System.Drawing.Size(214, 22);
            this.checkForUpdateToolStripMenuItem.Text = "Check for update";
            this.checkForUpdateToolStripMenuItem.Click += new System.EventHandler(this.checkForUpdateToolStripMenuItem_Click);
            // 
            // aboutMellaVikAddonToolStripMenuItem
            // 
            this.aboutMellaVikAddonToolStripMenuItem.Name = "aboutMellaVikAddonToolStripMenuItem";
            this.aboutMellaVikAddonToolStripMenuItem.Size = new System.Drawing.Size(214, 22);
            this.aboutMellaVikAddonToolStripMenuItem.Text = "About MellaVik Add-on";
            this.aboutMellaVikAddonToolStripMenuItem.Click += new System.EventHandler(this.aboutMellaVikAddonToolStripMenuItem_Click);
            // 
            // MellaVikIEToolbar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.Controls.Add(this.toolStrip1);
            this.Name = "MellaVikIEToolbar";
            this.Size = new System.Drawing.Size(300, 24);
            this.OnConnect += new ObroVik.IE.ADXIEConnect_EventHandler(this.MellaVikIEToolbar_OnConnect);
            this.OnSendMessage += new ObroVik.IE.ADXIESendMessage_EventHandler(this.MellaVikIEToolbar_OnSendMessage);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion Component Designer generated code

        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripSplitButton splitButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem mellaVikAddonSettingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem checkForUpdateToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutMellaVikAddonToolStripMenuItem;
    }
}
