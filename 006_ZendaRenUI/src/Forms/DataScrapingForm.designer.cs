namespace ZendaRen.UI.Forms
{
	partial class DataScrapingForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataScrapingForm));
			this.loadTimer = new System.Windows.Forms.Timer(this.components);
			this.dataTagBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.hostPanel = new ZendaRen.UI.Controls.DataWizardControl();
			((System.ComponentModel.ISupportInitialize)(this.dataTagBindingSource)).BeginInit();
			this.SuspendLayout();
			// 
			// dataTagBindingSource
			// 
			this.dataTagBindingSource.DataSource = typeof(ZendaRen.DataModel.DataTag);
			// 
			// hostPanel
			// 
			resources.ApplyResources(this.hostPanel, "hostPanel");
			this.hostPanel.ActivePage = null;
			this.hostPanel.BackColor = System.Drawing.Color.AliceBlue;
			this.hostPanel.Explorer = null;
			this.hostPanel.Name = "hostPanel";
			// 
			// DataScrapingForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.hostPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.Name = "DataScrapingForm";
			this.Opacity = 0.94;
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.DataScrapingForm_FormClosed);
			this.Load += new System.EventHandler(this.DataScrapingForm_Load);
			((System.ComponentModel.ISupportInitialize)(this.dataTagBindingSource)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion

		private ZendaRen.UI.Controls.DataWizardControl hostPanel;
		private System.Windows.Forms.Timer loadTimer;
		private System.Windows.Forms.BindingSource dataTagBindingSource;
	}
}
