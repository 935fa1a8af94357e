namespace ZendaRen.UI.Controls
{
    partial class BasePage
    {
        private System.ComponentModel.IContainer baseComponents = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (baseComponents != null))
            {
                baseComponents.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.baseComponents = new System.ComponentModel.Container();
            this.panelTop = new System.Windows.Forms.Panel();
            this.panelButtons = new System.Windows.Forms.Panel();
            this.toolTipBase = new System.Windows.Forms.ToolTip(this.baseComponents);
            this.SuspendLayout();
            // 
            // panelTop
            // 
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelTop.Location = new System.Drawing.Point(0, 0);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(484, 353);
            this.panelTop.TabIndex = 0;
            // 
            // panelButtons
            // 
            this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelButtons.Location = new System.Drawing.Point(0, 353);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(484, 37);
            this.panelButtons.TabIndex = 1;
            // 
            // BasePage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.AliceBlue;
            this.Controls.Add(this.panelTop);
            this.Controls.Add(this.panelButtons);
            this.Name = "BasePage";
            this.Size = new System.Drawing.Size(484, 390);
            this.ResumeLayout(false);
        }

        #endregion

        protected System.Windows.Forms.Panel panelTop;
        protected System.Windows.Forms.Panel panelButtons;
        protected System.Windows.Forms.ToolTip toolTipBase;
    }
}
