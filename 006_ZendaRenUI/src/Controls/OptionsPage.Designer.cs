namespace ZendaRen.UI.Controls
{
    partial class OptionsPage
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OptionsPage));
            this.buttonSave = new System.Windows.Forms.Button();
            this.linkLabelReset = new System.Windows.Forms.LinkLabel();
            this.PoolingAfterDocCompleteNext = new System.Windows.Forms.NumericUpDown();
            this.labelShortDelay = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.numericTimeoutNext = new System.Windows.Forms.NumericUpDown();
            this.label5 = new System.Windows.Forms.Label();
            this.buttonExport = new System.Windows.Forms.Button();
            this.buttonImport = new System.Windows.Forms.Button();
            this.checkBoxWaitForPendingDownloadsNext = new System.Windows.Forms.CheckBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabPageNavigationDetailsPage = new System.Windows.Forms.TabPage();
            this.label22 = new System.Windows.Forms.Label();
            this.checkBoxOpenDetailspageInNewWindow = new System.Windows.Forms.CheckBox();
            this.label13 = new System.Windows.Forms.Label();
            this.comboBoxExpectedResponseDetails = new System.Windows.Forms.ComboBox();
            this.label14 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.PoolingAfterDocCompleteDetails = new System.Windows.Forms.NumericUpDown();
            this.checkBoxWaitForPendingDownloadsDetails = new System.Windows.Forms.CheckBox();
            this.label18 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.numericTimeoutDetails = new System.Windows.Forms.NumericUpDown();
            this.label20 = new System.Windows.Forms.Label();
            this.tabPageNavigationNextPage = new System.Windows.Forms.TabPage();
            this.label11 = new System.Windows.Forms.Label();
            this.comboBoxExpectedResponseNext = new System.Windows.Forms.ComboBox();
            this.labelExpectedResponseNext1 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.tabPageGeneral = new System.Windows.Forms.TabPage();
            this.checkBoxAutoSave = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.labelDataQuality = new System.Windows.Forms.Label();
            this.numericDataQuality = new System.Windows.Forms.NumericUpDown();
            this.checkBoxStopOnEmptyPage = new System.Windows.Forms.CheckBox();
            this.label1Tip = new System.Windows.Forms.Label();
            this.comboBoxWebBrowserMode = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.panelTop.SuspendLayout();
            this.panelButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PoolingAfterDocCompleteNext)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericTimeoutNext)).BeginInit();
            this.tabControl.SuspendLayout();
            this.tabPageNavigationDetailsPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PoolingAfterDocCompleteDetails)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericTimeoutDetails)).BeginInit();
            this.tabPageNavigationNextPage.SuspendLayout();
            this.tabPageGeneral.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericDataQuality)).BeginInit();
            this.SuspendLayout();
            // 
            // panelTop
            // 
            resources.ApplyResources(this.panelTop, "panelTop");
            this.panelTop.Controls.Add(this.tabControl);
            this.toolTipBase.SetToolTip(this.panelTop, resources.GetString("panelTop.ToolTip"));
            // 
            // panelButtons
            // 
            resources.ApplyResources(this.panelButtons, "panelButtons");
            this.panelButtons.Controls.Add(this.buttonImport);
            this.panelButtons.Controls.Add(this.buttonExport);
            this.panelButtons.Controls.Add(this.buttonSave);
            this.toolTipBase.SetToolTip(this.panelButtons, resources.GetString("panelButtons.ToolTip"));
            this.panelButtons.Controls.SetChildIndex(this.buttonSave, 0);
            this.panelButtons.Controls.SetChildIndex(this.buttonExport, 0);
            this.panelButtons.Controls.SetChildIndex(this.buttonImport, 0);
            // 
            // buttonSave
            // 
            resources.ApplyResources(this.buttonSave, "buttonSave");
            this.buttonSave.Image = global::ZendaRen.UI.Properties.Resources.accept;
            this.buttonSave.Name = "buttonSave";
            this.toolTipBase.SetToolTip(this.buttonSave, resources.GetString("buttonSave.ToolTip"));
            this.buttonSave.UseVisualStyleBackColor = true;
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // linkLabelReset
            // 
            resources.ApplyResources(this.linkLabelReset, "linkLabelReset");
            this.linkLabelReset.Name = "linkLabelReset";
            this.linkLabelReset.TabStop = true;
            this.toolTipBase.SetToolTip(this.linkLabelReset, resources.GetString("linkLabelReset.ToolTip"));
            this.linkLabelReset.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelReset_LinkClicked);
            // 
            // PoolingAfterDocCompleteNext
            // 
            resources.ApplyResources(this.PoolingAfterDocCompleteNext, "PoolingAfterDocCompleteNext");
            this.PoolingAfterDocCompleteNext.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.PoolingAfterDocCompleteNext.DecimalPlaces = 1;
            this.PoolingAfterDocCompleteNext.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.PoolingAfterDocCompleteNext.Maximum = new decimal(new int[] {
            120,
            0,
            0,
            0});
            this.PoolingAfterDocCompleteNext.Name = "PoolingAfterDocCompleteNext";
            this.toolTipBase.SetToolTip(this.PoolingAfterDocCompleteNext, resources.GetString("PoolingAfterDocCompleteNext.ToolTip"));
            this.PoolingAfterDocCompleteNext.Value = new decimal(new int[] {
            25,
            0,
            0,
            65536});
            // 
            // labelShortDelay
            // 
            resources.ApplyResources(this.labelShortDelay, "labelShortDelay");
            this.labelShortDelay.Name = "labelShortDelay";
            this.toolTipBase.SetToolTip(this.labelShortDelay, resources.GetString("labelShortDelay.ToolTip"));
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            this.toolTipBase.SetToolTip(this.label1, resources.GetString("label1.ToolTip"));
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            this.toolTipBase.SetToolTip(this.label4, resources.GetString("label4.ToolTip"));
            // 
            // numericTimeoutNext
            // 
            resources.ApplyResources(this.numericTimeoutNext, "numericTimeoutNext");
            this.numericTimeoutNext.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.numericTimeoutNext.DecimalPlaces = 1;
            this.numericTimeoutNext.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.numericTimeoutNext.Maximum = new decimal(new int[] {
            120,
            0,
            0,
            0});
            this.numericTimeoutNext.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numericTimeoutNext.Name = "numericTimeoutNext";
            this.toolTipBase.SetToolTip(this.numericTimeoutNext, resources.GetString("numericTimeoutNext.ToolTip"));
            this.numericTimeoutNext.Value = new decimal(new int[] {
            60,
            0,
            0,
            0});
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            this.toolTipBase.SetToolTip(this.label5, resources.GetString("label5.ToolTip"));
            // 
            // buttonExport
            // 
            resources.ApplyResources(this.buttonExport, "buttonExport");
            this.buttonExport.Image = global::ZendaRen.UI.Properties.Resources.table_save;
            this.buttonExport.Name = "buttonExport";
            this.toolTipBase.SetToolTip(this.buttonExport, resources.GetString("buttonExport.ToolTip"));
            this.buttonExport.UseVisualStyleBackColor = true;
            this.buttonExport.Click += new System.EventHandler(this.buttonExport_Click);
            // 
            // buttonImport
            // 
            resources.ApplyResources(this.buttonImport, "buttonImport");
            this.buttonImport.Image = global::ZendaRen.UI.Properties.Resources.folder_explore;
            this.buttonImport.Name = "buttonImport";
            this.toolTipBase.SetToolTip(this.buttonImport, resources.GetString("buttonImport.ToolTip"));
            this.buttonImport.UseVisualStyleBackColor = true;
            this.buttonImport.Click += new System.EventHandler(this.buttonImport_Click);
            // 
            // checkBoxWaitForPendingDownloadsNext
            // 
            resources.ApplyResources(this.checkBoxWaitForPendingDownloadsNext, "checkBoxWaitForPendingDownloadsNext");
            this.checkBoxWaitForPendingDownloadsNext.Checked = true;
            this.checkBoxWaitForPendingDownloadsNext.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxWaitForPendingDownloadsNext.Name = "checkBoxWaitForPendingDownloadsNext";
            this.toolTipBase.SetToolTip(this.checkBoxWaitForPendingDownloadsNext, resources.GetString("checkBoxWaitForPendingDownloadsNext.ToolTip"));
            this.checkBoxWaitForPendingDownloadsNext.UseVisualStyleBackColor = true;
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            this.toolTipBase.SetToolTip(this.label6, resources.GetString("label6.ToolTip"));
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            this.toolTipBase.SetToolTip(this.label8, resources.GetString("label8.ToolTip"));
            // 
            // tabControl
            // 
            resources.ApplyResources(this.tabControl, "tabControl");
            this.tabControl.Controls.Add(this.tabPageNavigationDetailsPage);
            this.tabControl.Controls.Add(this.tabPageNavigationNextPage);
            this.tabControl.Controls.Add(this.tabPageGeneral);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.toolTipBase.SetToolTip(this.tabControl, resources.GetString("tabControl.ToolTip"));
            // 
            // tabPageNavigationDetailsPage
            // 
            resources.ApplyResources(this.tabPageNavigationDetailsPage, "tabPageNavigationDetailsPage");
            this.tabPageNavigationDetailsPage.BackColor = System.Drawing.Color.AliceBlue;
            this.tabPageNavigationDetailsPage.Controls.Add(this.label22);
            this.tabPageNavigationDetailsPage.Controls.Add(this.checkBoxOpenDetailspageInNewWindow);
            this.tabPageNavigationDetailsPage.Controls.Add(this.label13);
            this.tabPageNavigationDetailsPage.Controls.Add(this.comboBoxExpectedResponseDetails);
            this.tabPageNavigationDetailsPage.Controls.Add(this.label14);
            this.tabPageNavigationDetailsPage.Controls.Add(this.label15);
            this.tabPageNavigationDetailsPage.Controls.Add(this.label16);
            this.tabPageNavigationDetailsPage.Controls.Add(this.label17);
            this.tabPageNavigationDetailsPage.Controls.Add(this.PoolingAfterDocCompleteDetails);
            this.tabPageNavigationDetailsPage.Controls.Add(this.checkBoxWaitForPendingDownloadsDetails);
            this.tabPageNavigationDetailsPage.Controls.Add(this.label18);
            this.tabPageNavigationDetailsPage.Controls.Add(this.label19);
            this.tabPageNavigationDetailsPage.Controls.Add(this.numericTimeoutDetails);
            this.tabPageNavigationDetailsPage.Controls.Add(this.label20);
            this.tabPageNavigationDetailsPage.Name = "tabPageNavigationDetailsPage";
            this.toolTipBase.SetToolTip(this.tabPageNavigationDetailsPage, resources.GetString("tabPageNavigationDetailsPage.ToolTip"));
            // 
            // label22
            // 
            resources.ApplyResources(this.label22, "label22");
            this.label22.Name = "label22";
            this.toolTipBase.SetToolTip(this.label22, resources.GetString("label22.ToolTip"));
            // 
            // checkBoxOpenDetailspageInNewWindow
            // 
            resources.ApplyResources(this.checkBoxOpenDetailspageInNewWindow, "checkBoxOpenDetailspageInNewWindow");
            this.checkBoxOpenDetailspageInNewWindow.Name = "checkBoxOpenDetailspageInNewWindow";
            this.toolTipBase.SetToolTip(this.checkBoxOpenDetailspageInNewWindow, resources.GetString("checkBoxOpenDetailspageInNewWindow.ToolTip"));
            this.checkBoxOpenDetailspageInNewWindow.UseVisualStyleBackColor = true;
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            this.toolTipBase.SetToolTip(this.label13, resources.GetString("label13.ToolTip"));
            // 
            // comboBoxExpectedResponseDetails
            // 
            resources.ApplyResources(this.comboBoxExpectedResponseDetails, "comboBoxExpectedResponseDetails");
            this.comboBoxExpectedResponseDetails.FormattingEnabled = true;
            this.comboBoxExpectedResponseDetails.Name = "comboBoxExpectedResponseDetails";
            this.toolTipBase.SetToolTip(this.comboBoxExpectedResponseDetails, resources.GetString("comboBoxExpectedResponseDetails.ToolTip"));
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.Name = "label14";
            this.toolTipBase.SetToolTip(this.label14, resources.GetString("label14.ToolTip"));
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.Name = "label15";
            this.toolTipBase.SetToolTip(this.label15, resources.GetString("label15.ToolTip"));
            // 
            // label16
            // 
            resources.ApplyResources(this.label16, "label16");
            this.label16.Name = "label16";
            this.toolTipBase.SetToolTip(this.label16, resources.GetString("label16.ToolTip"));
            // 
            // label17
            // 
            resources.ApplyResources(this.label17, "label17");
            this.label17.Name = "label17";
            this.toolTipBase.SetToolTip(this.label17, resources.GetString("label17.ToolTip"));
            // 
            // PoolingAfterDocCompleteDetails
            // 
            resources.ApplyResources(this.PoolingAfterDocCompleteDetails, "PoolingAfterDocCompleteDetails");
            this.PoolingAfterDocCompleteDetails.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.PoolingAfterDocCompleteDetails.DecimalPlaces = 1;
            this.PoolingAfterDocCompleteDetails.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.PoolingAfterDocCompleteDetails.Maximum = new decimal(new int[] {
            120,
            0,
            0,
            0});
            this.PoolingAfterDocCompleteDetails.Name = "PoolingAfterDocCompleteDetails";
            this.toolTipBase.SetToolTip(this.PoolingAfterDocCompleteDetails, resources.GetString("PoolingAfterDocCompleteDetails.ToolTip"));
            this.PoolingAfterDocCompleteDetails.Value = new decimal(new int[] {
            25,
            0,
            0,
            65536});
            // 
            // checkBoxWaitForPendingDownloadsDetails
            // 
            resources.ApplyResources(this.checkBoxWaitForPendingDownloadsDetails, "checkBoxWaitForPendingDownloadsDetails");
            this.checkBoxWaitForPendingDownloadsDetails.Checked = true;
            this.checkBoxWaitForPendingDownloadsDetails.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxWaitForPendingDownloadsDetails.Name = "checkBoxWaitForPendingDownloadsDetails";
            this.toolTipBase.SetToolTip(this.checkBoxWaitForPendingDownloadsDetails, resources.GetString("checkBoxWaitForPendingDownloadsDetails.ToolTip"));
            this.checkBoxWaitForPendingDownloadsDetails.UseVisualStyleBackColor = true;
            // 
            // label18
            // 
            resources.ApplyResources(this.label18, "label18");
            this.label18.Name = "label18";
            this.toolTipBase.SetToolTip(this.label18, resources.GetString("label18.ToolTip"));
            // 
            // label19
            // 
            resources.ApplyResources(this.label19, "label19");
            this.label19.Name = "label19";
            this.toolTipBase.SetToolTip(this.label19, resources.GetString("label19.ToolTip"));
            // 
            // numericTimeoutDetails
            // 
            resources.ApplyResources(this.numericTimeoutDetails, "numericTimeoutDetails");
            this.numericTimeoutDetails.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.numericTimeoutDetails.DecimalPlaces = 1;
            this.numericTimeoutDetails.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.numericTimeoutDetails.Maximum = new decimal(new int[] {
            120,
            0,
            0,
            0});
            this.numericTimeoutDetails.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numericTimeoutDetails.Name = "numericTimeoutDetails";
            this.toolTipBase.SetToolTip(this.numericTimeoutDetails, resources.GetString("numericTimeoutDetails.ToolTip"));
            this.numericTimeoutDetails.Value = new decimal(new int[] {
            60,
            0,
            0,
            0});
            // 
            // label20
            // 
            resources.ApplyResources(this.label20, "label20");
            this.label20.Name = "label20";
            this.toolTipBase.SetToolTip(this.label20, resources.GetString("label20.ToolTip"));
            // 
            // tabPageNavigationNextPage
            // 
            resources.ApplyResources(this.tabPageNavigationNextPage, "tabPageNavigationNextPage");
            this.tabPageNavigationNextPage.BackColor = System.Drawing.Color.AliceBlue;
            this.tabPageNavigationNextPage.Controls.Add(this.label11);
            this.tabPageNavigationNextPage.Controls.Add(this.comboBoxExpectedResponseNext);
            this.tabPageNavigationNextPage.Controls.Add(this.labelExpectedResponseNext1);
            this.tabPageNavigationNextPage.Controls.Add(this.label10);
            this.tabPageNavigationNextPage.Controls.Add(this.labelShortDelay);
            this.tabPageNavigationNextPage.Controls.Add(this.label6);
            this.tabPageNavigationNextPage.Controls.Add(this.PoolingAfterDocCompleteNext);
            this.tabPageNavigationNextPage.Controls.Add(this.checkBoxWaitForPendingDownloadsNext);
            this.tabPageNavigationNextPage.Controls.Add(this.label4);
            this.tabPageNavigationNextPage.Controls.Add(this.label1);
            this.tabPageNavigationNextPage.Controls.Add(this.numericTimeoutNext);
            this.tabPageNavigationNextPage.Controls.Add(this.label5);
            this.tabPageNavigationNextPage.Name = "tabPageNavigationNextPage";
            this.toolTipBase.SetToolTip(this.tabPageNavigationNextPage, resources.GetString("tabPageNavigationNextPage.ToolTip"));
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            this.toolTipBase.SetToolTip(this.label11, resources.GetString("label11.ToolTip"));
            // 
            // comboBoxExpectedResponseNext
            // 
            resources.ApplyResources(this.comboBoxExpectedResponseNext, "comboBoxExpectedResponseNext");
            this.comboBoxExpectedResponseNext.FormattingEnabled = true;
            this.comboBoxExpectedResponseNext.Name = "comboBoxExpectedResponseNext";
            this.toolTipBase.SetToolTip(this.comboBoxExpectedResponseNext, resources.GetString("comboBoxExpectedResponseNext.ToolTip"));
            // 
            // labelExpectedResponseNext1
            // 
            resources.ApplyResources(this.labelExpectedResponseNext1, "labelExpectedResponseNext1");
            this.labelExpectedResponseNext1.Name = "labelExpectedResponseNext1";
            this.toolTipBase.SetToolTip(this.labelExpectedResponseNext1, resources.GetString("labelExpectedResponseNext1.ToolTip"));
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            this.toolTipBase.SetToolTip(this.label10, resources.GetString("label10.ToolTip"));
            // 
            // tabPageGeneral
            // 
            resources.ApplyResources(this.tabPageGeneral, "tabPageGeneral");
            this.tabPageGeneral.BackColor = System.Drawing.Color.AliceBlue;
            this.tabPageGeneral.Controls.Add(this.checkBoxAutoSave);
            this.tabPageGeneral.Controls.Add(this.label2);
            this.tabPageGeneral.Controls.Add(this.labelDataQuality);
            this.tabPageGeneral.Controls.Add(this.numericDataQuality);
            this.tabPageGeneral.Controls.Add(this.linkLabelReset);
            this.tabPageGeneral.Controls.Add(this.checkBoxStopOnEmptyPage);
            this.tabPageGeneral.Controls.Add(this.label1Tip);
            this.tabPageGeneral.Controls.Add(this.comboBoxWebBrowserMode);
            this.tabPageGeneral.Controls.Add(this.label9);
            this.tabPageGeneral.Controls.Add(this.label8);
            this.tabPageGeneral.Name = "tabPageGeneral";
            this.toolTipBase.SetToolTip(this.tabPageGeneral, resources.GetString("tabPageGeneral.ToolTip"));
            // 
            // checkBoxAutoSave
            // 
            resources.ApplyResources(this.checkBoxAutoSave, "checkBoxAutoSave");
            this.checkBoxAutoSave.Name = "checkBoxAutoSave";
            this.toolTipBase.SetToolTip(this.checkBoxAutoSave, resources.GetString("checkBoxAutoSave.ToolTip"));
            this.checkBoxAutoSave.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            this.toolTipBase.SetToolTip(this.label2, resources.GetString("label2.ToolTip"));
            // 
            // labelDataQuality
            // 
            resources.ApplyResources(this.labelDataQuality, "labelDataQuality");
            this.labelDataQuality.Name = "labelDataQuality";
            this.toolTipBase.SetToolTip(this.labelDataQuality, resources.GetString("labelDataQuality.ToolTip"));
            // 
            // numericDataQuality
            // 
            resources.ApplyResources(this.numericDataQuality, "numericDataQuality");
            this.numericDataQuality.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.numericDataQuality.Minimum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.numericDataQuality.Name = "numericDataQuality";
            this.toolTipBase.SetToolTip(this.numericDataQuality, resources.GetString("numericDataQuality.ToolTip"));
            this.numericDataQuality.Value = new decimal(new int[] {
            35,
            0,
            0,
            0});
            // 
            // checkBoxStopOnEmptyPage
            // 
            resources.ApplyResources(this.checkBoxStopOnEmptyPage, "checkBoxStopOnEmptyPage");
            this.checkBoxStopOnEmptyPage.Name = "checkBoxStopOnEmptyPage";
            this.toolTipBase.SetToolTip(this.checkBoxStopOnEmptyPage, resources.GetString("checkBoxStopOnEmptyPage.ToolTip"));
            this.checkBoxStopOnEmptyPage.UseVisualStyleBackColor = true;
            // 
            // label1Tip
            // 
            resources.ApplyResources(this.label1Tip, "label1Tip");
            this.label1Tip.Name = "label1Tip";
            this.toolTipBase.SetToolTip(this.label1Tip, resources.GetString("label1Tip.ToolTip"));
            // 
            // comboBoxWebBrowserMode
            // 
            resources.ApplyResources(this.comboBoxWebBrowserMode, "comboBoxWebBrowserMode");
            this.comboBoxWebBrowserMode.FormattingEnabled = true;
            this.comboBoxWebBrowserMode.Name = "comboBoxWebBrowserMode";
            this.toolTipBase.SetToolTip(this.comboBoxWebBrowserMode, resources.GetString("comboBoxWebBrowserMode.ToolTip"));
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            this.toolTipBase.SetToolTip(this.label9, resources.GetString("label9.ToolTip"));
            // 
            // OptionsPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "OptionsPage";
            this.toolTipBase.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.panelTop.ResumeLayout(false);
            this.panelButtons.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.PoolingAfterDocCompleteNext)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericTimeoutNext)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.tabPageNavigationDetailsPage.ResumeLayout(false);
            this.tabPageNavigationDetailsPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PoolingAfterDocCompleteDetails)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericTimeoutDetails)).EndInit();
            this.tabPageNavigationNextPage.ResumeLayout(false);
            this.tabPageNavigationNextPage.PerformLayout();
            this.tabPageGeneral.ResumeLayout(false);
            this.tabPageGeneral.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericDataQuality)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button buttonSave;
        private System.Windows.Forms.LinkLabel linkLabelReset;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown PoolingAfterDocCompleteNext;
        private System.Windows.Forms.Label labelShortDelay;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.NumericUpDown numericTimeoutNext;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button buttonImport;
        private System.Windows.Forms.Button buttonExport;
        private System.Windows.Forms.CheckBox checkBoxWaitForPendingDownloadsNext;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tabPageGeneral;
        private System.Windows.Forms.TabPage tabPageNavigationNextPage;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.ComboBox comboBoxWebBrowserMode;
        private System.Windows.Forms.TabPage tabPageNavigationDetailsPage;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label labelDataQuality;
        private System.Windows.Forms.NumericUpDown numericDataQuality;
        private System.Windows.Forms.CheckBox checkBoxStopOnEmptyPage;
        private System.Windows.Forms.Label label1Tip;
        private System.Windows.Forms.ComboBox comboBoxExpectedResponseNext;
        private System.Windows.Forms.Label labelExpectedResponseNext1;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.ComboBox comboBoxExpectedResponseDetails;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.NumericUpDown PoolingAfterDocCompleteDetails;
        private System.Windows.Forms.CheckBox checkBoxWaitForPendingDownloadsDetails;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.NumericUpDown numericTimeoutDetails;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.CheckBox checkBoxOpenDetailspageInNewWindow;
        private System.Windows.Forms.CheckBox checkBoxAutoSave;
    }
}
