namespace ZendaRen.UI.Controls
{
    partial class SaveDataPage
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SaveDataPage));
            this.buttonContinue = new System.Windows.Forms.Button();
            this.infoLabel = new System.Windows.Forms.Label();
            this.radioButtonSaveToFile = new System.Windows.Forms.RadioButton();
            this.radioButtonGetMoreData = new System.Windows.Forms.RadioButton();
            this.buttonShowData = new System.Windows.Forms.Button();
            this.checkBoxEditTags = new System.Windows.Forms.CheckBox();
            this.comboBoxDataFormat = new System.Windows.Forms.ComboBox();
            this.labelDataFormat = new System.Windows.Forms.Label();
            this.comboBoxImagesLocation = new System.Windows.Forms.ComboBox();
            this.labelImagesLocation = new System.Windows.Forms.Label();
            this.downloadProgressBar = new System.Windows.Forms.ProgressBar();
            this.panelSaveParams = new System.Windows.Forms.Panel();
            this.panelSqlTable = new System.Windows.Forms.Panel();
            this.textBoxSqlTableName = new System.Windows.Forms.TextBox();
            this.labelTableName = new System.Windows.Forms.Label();
            this.checkBoxOpenFile = new System.Windows.Forms.CheckBox();
            this.panelAddMore = new System.Windows.Forms.Panel();
            this.labelEvaluationWarning = new System.Windows.Forms.Label();
            this.labelRowCountPrompt = new System.Windows.Forms.Label();
            this.labelRowCount = new System.Windows.Forms.Label();
            this.panelTop.SuspendLayout();
            this.panelButtons.SuspendLayout();
            this.panelSaveParams.SuspendLayout();
            this.panelSqlTable.SuspendLayout();
            this.panelAddMore.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelTop
            // 
            this.panelTop.Controls.Add(this.labelRowCountPrompt);
            this.panelTop.Controls.Add(this.labelRowCount);
            this.panelTop.Controls.Add(this.labelEvaluationWarning);
            this.panelTop.Controls.Add(this.panelAddMore);
            this.panelTop.Controls.Add(this.panelSaveParams);
            this.panelTop.Controls.Add(this.downloadProgressBar);
            this.panelTop.Controls.Add(this.infoLabel);
            this.panelTop.Controls.Add(this.radioButtonSaveToFile);
            this.panelTop.Controls.Add(this.radioButtonGetMoreData);
            resources.ApplyResources(this.panelTop, "panelTop");
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.buttonShowData);
            this.panelButtons.Controls.Add(this.buttonContinue);
            resources.ApplyResources(this.panelButtons, "panelButtons");
            this.panelButtons.Controls.SetChildIndex(this.buttonContinue, 0);
            this.panelButtons.Controls.SetChildIndex(this.buttonShowData, 0);
            // 
            // buttonContinue
            // 
            resources.ApplyResources(this.buttonContinue, "buttonContinue");
            this.buttonContinue.Image = global::ZendaRen.UI.Properties.Resources.table_go;
            this.buttonContinue.Name = "buttonContinue";
            this.toolTipBase.SetToolTip(this.buttonContinue, resources.GetString("buttonContinue.ToolTip"));
            this.buttonContinue.UseVisualStyleBackColor = true;
            this.buttonContinue.Click += new System.EventHandler(this.buttonContinue_Click);
            // 
            // infoLabel
            // 
            resources.ApplyResources(this.infoLabel, "infoLabel");
            this.infoLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.infoLabel.Name = "infoLabel";
            // 
            // radioButtonSaveToFile
            // 
            resources.ApplyResources(this.radioButtonSaveToFile, "radioButtonSaveToFile");
            this.radioButtonSaveToFile.Checked = true;
            this.radioButtonSaveToFile.Name = "radioButtonSaveToFile";
            this.radioButtonSaveToFile.TabStop = true;
            this.toolTipBase.SetToolTip(this.radioButtonSaveToFile, resources.GetString("radioButtonSaveToFile.ToolTip"));
            this.radioButtonSaveToFile.UseVisualStyleBackColor = true;
            // 
            // radioButtonGetMoreData
            // 
            resources.ApplyResources(this.radioButtonGetMoreData, "radioButtonGetMoreData");
            this.radioButtonGetMoreData.Name = "radioButtonGetMoreData";
            this.toolTipBase.SetToolTip(this.radioButtonGetMoreData, resources.GetString("radioButtonGetMoreData.ToolTip"));
            this.radioButtonGetMoreData.UseVisualStyleBackColor = true;
            // 
            // buttonShowData
            // 
            resources.ApplyResources(this.buttonShowData, "buttonShowData");
            this.buttonShowData.Image = global::ZendaRen.UI.Properties.Resources.table;
            this.buttonShowData.Name = "buttonShowData";
            this.toolTipBase.SetToolTip(this.buttonShowData, resources.GetString("buttonShowData.ToolTip"));
            this.buttonShowData.UseVisualStyleBackColor = true;
            this.buttonShowData.Click += new System.EventHandler(this.buttonShowData_Click);
            // 
            // checkBoxEditTags
            // 
            resources.ApplyResources(this.checkBoxEditTags, "checkBoxEditTags");
            this.checkBoxEditTags.Name = "checkBoxEditTags";
            this.checkBoxEditTags.UseVisualStyleBackColor = true;
            // 
            // comboBoxDataFormat
            // 
            this.comboBoxDataFormat.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxDataFormat, "comboBoxDataFormat");
            this.comboBoxDataFormat.Name = "comboBoxDataFormat";
            this.comboBoxDataFormat.SelectionChangeCommitted += new System.EventHandler(this.comboBoxDataFormat_SelectionChangeCommitted);
            // 
            // labelDataFormat
            // 
            resources.ApplyResources(this.labelDataFormat, "labelDataFormat");
            this.labelDataFormat.Name = "labelDataFormat";
            // 
            // comboBoxImagesLocation
            // 
            this.comboBoxImagesLocation.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxImagesLocation, "comboBoxImagesLocation");
            this.comboBoxImagesLocation.Name = "comboBoxImagesLocation";
            // 
            // labelImagesLocation
            // 
            resources.ApplyResources(this.labelImagesLocation, "labelImagesLocation");
            this.labelImagesLocation.Name = "labelImagesLocation";
            // 
            // downloadProgressBar
            // 
            resources.ApplyResources(this.downloadProgressBar, "downloadProgressBar");
            this.downloadProgressBar.Name = "downloadProgressBar";
            this.downloadProgressBar.Step = 1;
            this.downloadProgressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            // 
            // panelSaveParams
            // 
            resources.ApplyResources(this.panelSaveParams, "panelSaveParams");
            this.panelSaveParams.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelSaveParams.Controls.Add(this.panelSqlTable);
            this.panelSaveParams.Controls.Add(this.checkBoxOpenFile);
            this.panelSaveParams.Controls.Add(this.comboBoxDataFormat);
            this.panelSaveParams.Controls.Add(this.labelDataFormat);
            this.panelSaveParams.Controls.Add(this.labelImagesLocation);
            this.panelSaveParams.Controls.Add(this.comboBoxImagesLocation);
            this.panelSaveParams.Name = "panelSaveParams";
            // 
            // panelSqlTable
            // 
            resources.ApplyResources(this.panelSqlTable, "panelSqlTable");
            this.panelSqlTable.Controls.Add(this.textBoxSqlTableName);
            this.panelSqlTable.Controls.Add(this.labelTableName);
            this.panelSqlTable.Name = "panelSqlTable";
            // 
            // textBoxSqlTableName
            // 
            resources.ApplyResources(this.textBoxSqlTableName, "textBoxSqlTableName");
            this.textBoxSqlTableName.Name = "textBoxSqlTableName";
            // 
            // labelTableName
            // 
            resources.ApplyResources(this.labelTableName, "labelTableName");
            this.labelTableName.Name = "labelTableName";
            // 
            // checkBoxOpenFile
            // 
            resources.ApplyResources(this.checkBoxOpenFile, "checkBoxOpenFile");
            this.checkBoxOpenFile.Name = "checkBoxOpenFile";
            this.toolTipBase.SetToolTip(this.checkBoxOpenFile, resources.GetString("checkBoxOpenFile.ToolTip"));
            this.checkBoxOpenFile.UseVisualStyleBackColor = true;
            // 
            // panelAddMore
            // 
            resources.ApplyResources(this.panelAddMore, "panelAddMore");
            this.panelAddMore.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelAddMore.Controls.Add(this.checkBoxEditTags);
            this.panelAddMore.Name = "panelAddMore";
            // 
            // labelEvaluationWarning
            // 
            resources.ApplyResources(this.labelEvaluationWarning, "labelEvaluationWarning");
            this.labelEvaluationWarning.Name = "labelEvaluationWarning";
            // 
            // labelRowCountPrompt
            // 
            resources.ApplyResources(this.labelRowCountPrompt, "labelRowCountPrompt");
            this.labelRowCountPrompt.Name = "labelRowCountPrompt";
            // 
            // labelRowCount
            // 
            resources.ApplyResources(this.labelRowCount, "labelRowCount");
            this.labelRowCount.Name = "labelRowCount";
            // 
            // SaveDataPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "SaveDataPage";
            this.panelTop.ResumeLayout(false);
            this.panelTop.PerformLayout();
            this.panelButtons.ResumeLayout(false);
            this.panelSaveParams.ResumeLayout(false);
            this.panelSaveParams.PerformLayout();
            this.panelSqlTable.ResumeLayout(false);
            this.panelSqlTable.PerformLayout();
            this.panelAddMore.ResumeLayout(false);
            this.panelAddMore.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button buttonContinue;
        private System.Windows.Forms.Label infoLabel;
        private System.Windows.Forms.RadioButton radioButtonGetMoreData;
        private System.Windows.Forms.RadioButton radioButtonSaveToFile;
        private System.Windows.Forms.Button buttonShowData;
        private System.Windows.Forms.CheckBox checkBoxEditTags;
        private System.Windows.Forms.ProgressBar downloadProgressBar;
        private System.Windows.Forms.ComboBox comboBoxDataFormat;
        private System.Windows.Forms.Label labelDataFormat;
        private System.Windows.Forms.ComboBox comboBoxImagesLocation;
        private System.Windows.Forms.Label labelImagesLocation;
        private System.Windows.Forms.Panel panelAddMore;
        private System.Windows.Forms.Panel panelSaveParams;
        private System.Windows.Forms.CheckBox checkBoxOpenFile;
        private System.Windows.Forms.Label labelEvaluationWarning;
        private System.Windows.Forms.Label labelRowCountPrompt;
        private System.Windows.Forms.Label labelRowCount;
        private System.Windows.Forms.Panel panelSqlTable;
        private System.Windows.Forms.TextBox textBoxSqlTableName;
        private System.Windows.Forms.Label labelTableName;
    }
}
