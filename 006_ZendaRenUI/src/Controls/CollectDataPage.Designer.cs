namespace ZendaRen.UI.Controls
{
    partial class CollectDataPage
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CollectDataPage));
            this.labelCollectingData = new System.Windows.Forms.Label();
            this.pictureBoxLink = new System.Windows.Forms.PictureBox();
            this.textBoxLocationUrl = new System.Windows.Forms.TextBox();
            this.labelPagesProcessed = new System.Windows.Forms.Label();
            this.labelPageCountPrompt = new System.Windows.Forms.Label();
            this.buttonShowData = new System.Windows.Forms.Button();
            this.labelError = new System.Windows.Forms.Label();
            this.downloadProgressBar = new System.Windows.Forms.ProgressBar();
            this.traceLog = new System.Windows.Forms.RichTextBox();
            this.pictureBoxWait = new System.Windows.Forms.PictureBox();
            this.buttonEdit = new System.Windows.Forms.Button();
            this.labelRowCount = new System.Windows.Forms.Label();
            this.labelRowCountPrompt = new System.Windows.Forms.Label();
            this.timerNavigationDelay = new System.Windows.Forms.Timer(this.components);
            this.timerStopDelay = new System.Windows.Forms.Timer(this.components);
            this.panelTop.SuspendLayout();
            this.panelButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLink)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxWait)).BeginInit();
            this.SuspendLayout();
            // 
            // panelTop
            // 
            this.panelTop.Controls.Add(this.labelRowCountPrompt);
            this.panelTop.Controls.Add(this.traceLog);
            this.panelTop.Controls.Add(this.downloadProgressBar);
            this.panelTop.Controls.Add(this.labelError);
            this.panelTop.Controls.Add(this.labelPagesProcessed);
            this.panelTop.Controls.Add(this.labelPageCountPrompt);
            this.panelTop.Controls.Add(this.pictureBoxWait);
            this.panelTop.Controls.Add(this.pictureBoxLink);
            this.panelTop.Controls.Add(this.textBoxLocationUrl);
            this.panelTop.Controls.Add(this.labelCollectingData);
            this.panelTop.Controls.Add(this.labelRowCount);
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.buttonEdit);
            this.panelButtons.Controls.Add(this.buttonShowData);
            this.panelButtons.Controls.SetChildIndex(this.buttonShowData, 0);
            this.panelButtons.Controls.SetChildIndex(this.buttonEdit, 0);
            // 
            // labelCollectingData
            // 
            resources.ApplyResources(this.labelCollectingData, "labelCollectingData");
            this.labelCollectingData.Name = "labelCollectingData";
            // 
            // pictureBoxLink
            // 
            resources.ApplyResources(this.pictureBoxLink, "pictureBoxLink");
            this.pictureBoxLink.Name = "pictureBoxLink";
            this.pictureBoxLink.TabStop = false;
            // 
            // textBoxLocationUrl
            // 
            resources.ApplyResources(this.textBoxLocationUrl, "textBoxLocationUrl");
            this.textBoxLocationUrl.BackColor = System.Drawing.Color.White;
            this.textBoxLocationUrl.Name = "textBoxLocationUrl";
            this.textBoxLocationUrl.ReadOnly = true;
            this.textBoxLocationUrl.TabStop = false;
            // 
            // labelPagesProcessed
            // 
            resources.ApplyResources(this.labelPagesProcessed, "labelPagesProcessed");
            this.labelPagesProcessed.Name = "labelPagesProcessed";
            // 
            // labelPageCountPrompt
            // 
            resources.ApplyResources(this.labelPageCountPrompt, "labelPageCountPrompt");
            this.labelPageCountPrompt.Name = "labelPageCountPrompt";
            // 
            // buttonShowData
            // 
            resources.ApplyResources(this.buttonShowData, "buttonShowData");
            this.buttonShowData.Image = ZendaRen.UI.Properties.Resources.table_go;
            this.buttonShowData.Name = "buttonShowData";
            this.buttonShowData.UseVisualStyleBackColor = true;
            this.buttonShowData.Click += new System.EventHandler(this.buttonShowData_Click);
            // 
            // labelError
            // 
            resources.ApplyResources(this.labelError, "labelError");
            this.labelError.Name = "labelError";
            // 
            // downloadProgressBar
            // 
            resources.ApplyResources(this.downloadProgressBar, "downloadProgressBar");
            this.downloadProgressBar.Name = "downloadProgressBar";
            this.downloadProgressBar.Step = 1;
            this.downloadProgressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            // 
            // traceLog
            // 
            resources.ApplyResources(this.traceLog, "traceLog");
            this.traceLog.BackColor = System.Drawing.Color.AliceBlue;
            this.traceLog.Name = "traceLog";
            this.traceLog.ReadOnly = true;
            // 
            // pictureBoxWait
            // 
            this.pictureBoxWait.Image = global::ZendaRen.UI.Properties.Resources.processingbar;
            resources.ApplyResources(this.pictureBoxWait, "pictureBoxWait");
            this.pictureBoxWait.Name = "pictureBoxWait";
            this.pictureBoxWait.TabStop = false;
            // 
            // buttonEdit
            // 
            resources.ApplyResources(this.buttonEdit, "buttonEdit");
            this.buttonEdit.Image = global::ZendaRen.UI.Properties.Resources.table_edit;
            this.buttonEdit.Name = "buttonEdit";
            this.buttonEdit.UseVisualStyleBackColor = true;
            this.buttonEdit.Click += new System.EventHandler(this.buttonEditFields_Click);
            // 
            // labelRowCount
            // 
            resources.ApplyResources(this.labelRowCount, "labelRowCount");
            this.labelRowCount.Name = "labelRowCount";
            // 
            // labelRowCountPrompt
            // 
            resources.ApplyResources(this.labelRowCountPrompt, "labelRowCountPrompt");
            this.labelRowCountPrompt.Name = "labelRowCountPrompt";
            // 
            // timerNavigationDelay
            // 
            this.timerNavigationDelay.Interval = 200;
            this.timerNavigationDelay.Tick += new System.EventHandler(this.timerNavigationDelay_Tick);
            // 
            // timerStopDelay
            // 
            this.timerStopDelay.Interval = 200;
            this.timerStopDelay.Tick += new System.EventHandler(this.timerStopDelay_Tick);
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "CollectDataPage";
            this.panelTop.ResumeLayout(false);
            this.panelTop.PerformLayout();
            this.panelButtons.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLink)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxWait)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Label labelCollectingData;
        private System.Windows.Forms.PictureBox pictureBoxLink;
        private System.Windows.Forms.TextBox textBoxLocationUrl;
        private System.Windows.Forms.Label labelPagesProcessed;
        private System.Windows.Forms.Label labelPageCountPrompt;
        private System.Windows.Forms.Button buttonShowData;
        private System.Windows.Forms.Label labelError;
        private System.Windows.Forms.ProgressBar downloadProgressBar;
        private System.Windows.Forms.RichTextBox traceLog;
        private System.Windows.Forms.PictureBox pictureBoxWait;
        private System.Windows.Forms.Button buttonEdit;
        private System.Windows.Forms.Label labelRowCount;
        private System.Windows.Forms.Label labelRowCountPrompt;
        private System.Windows.Forms.Timer timerNavigationDelay;
        private System.Windows.Forms.Timer timerStopDelay;      
    }
}
