namespace ZendaRen.UI.Controls
{
    partial class ShowDataPage
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.BindingSource dataPagesBindingSource;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ShowDataPage));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.buttonDeleteFilter = new System.Windows.Forms.Button();
            this.pictureBoxSearchBox = new System.Windows.Forms.PictureBox();
            this.textBoxFilter = new System.Windows.Forms.TextBox();
            this.dataGridViewPages = new System.Windows.Forms.DataGridView();
            this.picturePanel = new System.Windows.Forms.FlowLayoutPanel();
            this.dataPagesBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.buttonContinue = new System.Windows.Forms.Button();
            this.buttonEdit = new System.Windows.Forms.Button();
            this.checkBoxWrapText = new System.Windows.Forms.CheckBox();
            this.timerApplyFilter = new System.Windows.Forms.Timer(this.components);
            this.labelRowCount = new System.Windows.Forms.Label();
            this.labelRowCountPrompt = new System.Windows.Forms.Label();
            this.timerNavigationDelay = new System.Windows.Forms.Timer(this.components);
            this.panelTop.SuspendLayout();
            this.panelButtons.SuspendLayout();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxSearchBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPages)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataPagesBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // panelTop
            // 
            resources.ApplyResources(this.panelTop, "panelTop");
            this.panelTop.Controls.Add(this.labelRowCountPrompt);
            this.panelTop.Controls.Add(this.labelRowCount);
            this.panelTop.Controls.Add(this.checkBoxWrapText);
            this.panelTop.Controls.Add(this.splitContainer);
            this.toolTipBase.SetToolTip(this.panelTop, resources.GetString("panelTop.ToolTip"));
            // 
            // panelButtons
            // 
            resources.ApplyResources(this.panelButtons, "panelButtons");
            this.panelButtons.Controls.Add(this.buttonContinue);
            this.panelButtons.Controls.Add(this.buttonEdit);
            this.toolTipBase.SetToolTip(this.panelButtons, resources.GetString("panelButtons.ToolTip"));
            this.panelButtons.Controls.SetChildIndex(this.buttonEdit, 0);
            this.panelButtons.Controls.SetChildIndex(this.buttonContinue, 0);
            // 
            // splitContainer
            // 
            resources.ApplyResources(this.splitContainer, "splitContainer");
            this.splitContainer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.splitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer.Name = "splitContainer";
            // 
            // splitContainer.Panel1
            // 
            resources.ApplyResources(this.splitContainer.Panel1, "splitContainer.Panel1");
            this.splitContainer.Panel1.Controls.Add(this.buttonDeleteFilter);
            this.splitContainer.Panel1.Controls.Add(this.pictureBoxSearchBox);
            this.splitContainer.Panel1.Controls.Add(this.textBoxFilter);
            this.splitContainer.Panel1.Controls.Add(this.dataGridViewPages);
            this.toolTipBase.SetToolTip(this.splitContainer.Panel1, resources.GetString("splitContainer.Panel1.ToolTip"));
            // 
            // splitContainer.Panel2
            // 
            resources.ApplyResources(this.splitContainer.Panel2, "splitContainer.Panel2");
            this.splitContainer.Panel2.Controls.Add(this.picturePanel);
            this.toolTipBase.SetToolTip(this.splitContainer.Panel2, resources.GetString("splitContainer.Panel2.ToolTip"));
            this.toolTipBase.SetToolTip(this.splitContainer, resources.GetString("splitContainer.ToolTip"));
            // 
            // buttonDeleteFilter
            // 
            resources.ApplyResources(this.buttonDeleteFilter, "buttonDeleteFilter");
            this.buttonDeleteFilter.Image = global::ZendaRen.UI.Properties.Resources.cross;
            this.buttonDeleteFilter.Name = "buttonDeleteFilter";
            this.toolTipBase.SetToolTip(this.buttonDeleteFilter, resources.GetString("buttonDeleteFilter.ToolTip"));
            this.buttonDeleteFilter.UseVisualStyleBackColor = true;
            this.buttonDeleteFilter.Click += new System.EventHandler(this.buttonDeleteFilter_Click);
            // 
            // pictureBoxSearchBox
            // 
            resources.ApplyResources(this.pictureBoxSearchBox, "pictureBoxSearchBox");
            this.pictureBoxSearchBox.BackColor = System.Drawing.SystemColors.Window;
            this.pictureBoxSearchBox.Image = global::ZendaRen.UI.Properties.Resources.magnifier;
            this.pictureBoxSearchBox.Name = "pictureBoxSearchBox";
            this.pictureBoxSearchBox.TabStop = false;
            this.toolTipBase.SetToolTip(this.pictureBoxSearchBox, resources.GetString("pictureBoxSearchBox.ToolTip"));
            // 
            // textBoxFilter
            // 
            resources.ApplyResources(this.textBoxFilter, "textBoxFilter");
            this.textBoxFilter.Name = "textBoxFilter";
            this.toolTipBase.SetToolTip(this.textBoxFilter, resources.GetString("textBoxFilter.ToolTip"));
            // 
            // dataGridViewPages
            // 
            resources.ApplyResources(this.dataGridViewPages, "dataGridViewPages");
            this.dataGridViewPages.AllowUserToAddRows = false;
            this.dataGridViewPages.AllowUserToOrderColumns = true;
            this.dataGridViewPages.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dataGridViewPages.BackgroundColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.AliceBlue;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewPages.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridViewPages.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewPages.DefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridViewPages.EnableHeadersVisualStyles = false;
            this.dataGridViewPages.Name = "dataGridViewPages";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.AliceBlue;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewPages.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.toolTipBase.SetToolTip(this.dataGridViewPages, resources.GetString("dataGridViewPages.ToolTip"));
            // 
            // picturePanel
            // 
            resources.ApplyResources(this.picturePanel, "picturePanel");
            this.picturePanel.Name = "picturePanel";
            this.toolTipBase.SetToolTip(this.picturePanel, resources.GetString("picturePanel.ToolTip"));
            // 
            // dataPagesBindingSource
            // 
            this.dataPagesBindingSource.PositionChanged += new System.EventHandler(this.dataPagesBindingSource_PositionChanged);
            // 
            // buttonContinue
            // 
            resources.ApplyResources(this.buttonContinue, "buttonContinue");
            this.buttonContinue.Image = global::ZendaRen.UI.Properties.Resources.table_save;
            this.buttonContinue.Name = "buttonContinue";
            this.toolTipBase.SetToolTip(this.buttonContinue, resources.GetString("buttonContinue.ToolTip"));
            this.buttonContinue.UseVisualStyleBackColor = true;
            this.buttonContinue.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // buttonEdit
            // 
            resources.ApplyResources(this.buttonEdit, "buttonEdit");
            this.buttonEdit.Image = global::ZendaRen.UI.Properties.Resources.table_edit;
            this.buttonEdit.Name = "buttonEdit";
            this.toolTipBase.SetToolTip(this.buttonEdit, resources.GetString("buttonEdit.ToolTip"));
            this.buttonEdit.UseVisualStyleBackColor = true;
            this.buttonEdit.Click += new System.EventHandler(this.buttonEditFields_Click);
            // 
            // checkBoxWrapText
            // 
            resources.ApplyResources(this.checkBoxWrapText, "checkBoxWrapText");
            this.checkBoxWrapText.Name = "checkBoxWrapText";
            this.toolTipBase.SetToolTip(this.checkBoxWrapText, resources.GetString("checkBoxWrapText.ToolTip"));
            this.checkBoxWrapText.UseVisualStyleBackColor = true;
            this.checkBoxWrapText.CheckedChanged += new System.EventHandler(this.checkBoxWrapText_CheckedChanged);
            // 
            // labelRowCount
            // 
            resources.ApplyResources(this.labelRowCount, "labelRowCount");
            this.labelRowCount.Name = "labelRowCount";
            this.toolTipBase.SetToolTip(this.labelRowCount, resources.GetString("labelRowCount.ToolTip"));
            // 
            // labelRowCountPrompt
            // 
            resources.ApplyResources(this.labelRowCountPrompt, "labelRowCountPrompt");
            this.labelRowCountPrompt.Name = "labelRowCountPrompt";
            this.toolTipBase.SetToolTip(this.labelRowCountPrompt, resources.GetString("labelRowCountPrompt.ToolTip"));
            // 
            // timerNavigationDelay
            // 
            this.timerNavigationDelay.Interval = 200;
            this.timerNavigationDelay.Tick += new System.EventHandler(this.timerNavigationDelay_Tick);
            // 
            // ShowDataPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ShowDataPage";
            this.toolTipBase.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.panelTop.ResumeLayout(false);
            this.panelTop.PerformLayout();
            this.panelButtons.ResumeLayout(false);
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel1.PerformLayout();
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxSearchBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPages)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataPagesBindingSource)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button buttonContinue;
        private System.Windows.Forms.Button buttonEdit;
        private System.Windows.Forms.DataGridView dataGridViewPages;
        private System.Windows.Forms.FlowLayoutPanel picturePanel;
        private System.Windows.Forms.SplitContainer splitContainer;
        private System.Windows.Forms.PictureBox pictureBoxSearchBox;
        private System.Windows.Forms.TextBox textBoxFilter;
        private System.Windows.Forms.Timer timerApplyFilter;
        private System.Windows.Forms.Button buttonDeleteFilter;
        private System.Windows.Forms.CheckBox checkBoxWrapText;
        private System.Windows.Forms.Label labelRowCount;
        private System.Windows.Forms.Label labelRowCountPrompt;
        private System.Windows.Forms.Timer timerNavigationDelay;
    }
}
