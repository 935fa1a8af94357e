/*
 * Lets the user mark data fields on the web page shown in the embedded browser and edit the
 * resulting list of data tags for later collection. OnAttach binds the grid to the shared site
 * layout's DataTags and starts a Navigator on the current page. When navigator_NavigationComplete
 * fires, it hooks handlers that cancel browser navigation and routes the document's mouse events
 * to this page, where a mouse down either adds a data tag or attaches a prompt to one. The mode
 * buttons switch between master columns, detail columns and the next-page element, navigating to
 * the details page or back when needed. Every navigation this page starts must first unhook both
 * sets of handlers. navigationCallback can defer one action until the next navigation completes,
 * in which case the handlers are not re-hooked.
 */
namespace ZendaRen.UI.Controls
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    using mshtml;
    using SHDocVw;

    using ZendaRen.DataAccess;
    using ZendaRen.DataModel;
    using ZendaRen.Web;
    using System.IO;

    #endregion Using Directives

    [ComVisible(true)]
    public partial class MarkDataFieldsPage : BasePage, ZendaRen.Web.IMouseEventListener
    {
        /// <summary>
        /// Shown in textBoxCurrentElement when no element is under the mouse and no navigation is
        /// running, from OnAttach and NavigationStopped.
        /// </summary>
        private const string infoString = "Click on the data field on the web page to add it to the list";
        /// <summary>
        /// Container the designer gives to components such as dataTagBindingSource; disposed in
        /// Dispose(true).
        /// </summary>
        private IContainer components;
        private System.Windows.Forms.PictureBox pictureBoxInfo;
        private System.Windows.Forms.TextBox textBoxLocationUrl;
        private System.Windows.Forms.TextBox textBoxCurrentElement;
        private System.Windows.Forms.Button buttonGetData;
        /// <summary>
        /// Holds siteLayout.DataTags once OnAttach runs. Its Position is the current data tag used
        /// by AddElement, the move buttons and the prompt icons, and moving it cancels a running
        /// prompt selection.
        /// </summary>
        private System.Windows.Forms.BindingSource dataTagBindingSource;
        private System.Windows.Forms.DataGridView siteDataTagDataGridView;
        private System.Windows.Forms.PictureBox pictureBoxLink;
        private System.Windows.Forms.LinkLabel linkLabelClear;
        private System.Windows.Forms.RadioButton radioButtonNextElement;
        private System.Windows.Forms.RadioButton radioButtonMasterColumn;
        private System.Windows.Forms.LinkLabel linkLabelOptions;
        private System.Windows.Forms.TableLayoutPanel masterDetailNavigationPanel;
        private System.Windows.Forms.RadioButton radioButtonDetailColumn;
        private System.Windows.Forms.ProgressBar downloadProgressBar;
        private System.Windows.Forms.PictureBox pictureBoxWait;
        private System.Windows.Forms.Button buttonMoveDataTagUp;
        private System.Windows.Forms.Button buttonMoveDataTagDown;
        private System.Windows.Forms.LinkLabel linkLabelSchedule;
        private System.Windows.Forms.Button buttonRefresh;
        /// <summary>
        /// Unbound image column; siteDataTagDataGridView_DataBindingComplete fills it with the
        /// tag-type icon after every rebinding, and clicking it opens the edit page.
        /// </summary>
        private System.Windows.Forms.DataGridViewImageColumn DataTagTypeImageColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn FieldName;
        /// <summary>
        /// Unbound; its text is written in DataBindingComplete as the tag's ProcessedData, prefixed
        /// by the prompt data when there is one.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn ProcessedDataColumn;
        /// <summary>
        /// Unbound prompt toggle; shows an icon only when both the row's tag and the page are in
        /// DetailColumn mode.
        /// </summary>
        private System.Windows.Forms.DataGridViewImageColumn PromptSelectionColumn;
        private System.Windows.Forms.DataGridViewImageColumn DeleteButtonColumn;

        /// <summary>
        /// CurrentDataTagType can only be set after InitializeComponent, because its setter checks
        /// a radio button. The designer has already checked the master button, so this assignment
        /// changes no Checked state and raises no CheckedChanged.
        /// </summary>
        public MarkDataFieldsPage()
        {
            this.InitializeComponent();
            this.CurrentDataTagType = DataTagType.MasterColumn;
        }

        /// <summary>
        /// Disposing components also disposes dataTagBindingSource, which was created with that
        /// container.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MarkDataFieldsPage));
            DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
            this.pictureBoxInfo = new System.Windows.Forms.PictureBox();
            this.textBoxLocationUrl = new System.Windows.Forms.TextBox();
            this.textBoxCurrentElement = new System.Windows.Forms.TextBox();
            this.buttonGetData = new System.Windows.Forms.Button();
            this.siteDataTagDataGridView = new System.Windows.Forms.DataGridView();
            this.dataTagBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.pictureBoxLink = new System.Windows.Forms.PictureBox();
            this.linkLabelClear = new System.Windows.Forms.LinkLabel();
            this.radioButtonNextElement = new System.Windows.Forms.RadioButton();
            this.radioButtonMasterColumn = new System.Windows.Forms.RadioButton();
            this.linkLabelOptions = new System.Windows.Forms.LinkLabel();
            this.masterDetailNavigationPanel = new System.Windows.Forms.TableLayoutPanel();
            this.radioButtonDetailColumn = new System.Windows.Forms.RadioButton();
            this.downloadProgressBar = new System.Windows.Forms.ProgressBar();
            this.pictureBoxWait = new System.Windows.Forms.PictureBox();
            this.buttonMoveDataTagUp = new System.Windows.Forms.Button();
            this.buttonMoveDataTagDown = new System.Windows.Forms.Button();
            this.linkLabelSchedule = new System.Windows.Forms.LinkLabel();
            this.buttonRefresh = new System.Windows.Forms.Button();
            this.DataTagTypeImageColumn = new System.Windows.Forms.DataGridViewImageColumn();
            this.FieldName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ProcessedDataColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PromptSelectionColumn = new System.Windows.Forms.DataGridViewImageColumn();
            this.DeleteButtonColumn = new System.Windows.Forms.DataGridViewImageColumn();
            this.panelTop.SuspendLayout();
            this.panelButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxInfo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.siteDataTagDataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTagBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLink)).BeginInit();
            this.masterDetailNavigationPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxWait)).BeginInit();
            this.SuspendLayout();
            // 
            // panelTop
            // 
            this.panelTop.Controls.Add(this.buttonRefresh);
            this.panelTop.Controls.Add(this.linkLabelSchedule);
            this.panelTop.Controls.Add(this.buttonMoveDataTagDown);
            this.panelTop.Controls.Add(this.buttonMoveDataTagUp);
            this.panelTop.Controls.Add(this.pictureBoxWait);
            this.panelTop.Controls.Add(this.downloadProgressBar);
            this.panelTop.Controls.Add(this.masterDetailNavigationPanel);
            this.panelTop.Controls.Add(this.linkLabelOptions);
            this.panelTop.Controls.Add(this.linkLabelClear);
            this.panelTop.Controls.Add(this.pictureBoxLink);
            this.panelTop.Controls.Add(this.siteDataTagDataGridView);
            this.panelTop.Controls.Add(this.pictureBoxInfo);
            this.panelTop.Controls.Add(this.textBoxLocationUrl);
            this.panelTop.Controls.Add(this.textBoxCurrentElement);
            this.panelTop.Size = new System.Drawing.Size(484, 353);
            this.panelTop.TabIndex = 0;
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.buttonGetData);
            this.panelButtons.Controls.SetChildIndex(this.buttonGetData, 0);
            // 
            // pictureBoxInfo
            // 
            this.pictureBoxInfo.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxInfo.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxInfo.Image")));
            this.pictureBoxInfo.Location = new System.Drawing.Point(18, 35);
            this.pictureBoxInfo.Name = "pictureBoxInfo";
            this.pictureBoxInfo.Size = new System.Drawing.Size(29, 40);
            this.pictureBoxInfo.TabIndex = 13;
            this.pictureBoxInfo.TabStop = false;
            // 
            // textBoxLocationUrl
            // 
            this.textBoxLocationUrl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.textBoxLocationUrl.BackColor = System.Drawing.Color.White;
            this.textBoxLocationUrl.Location = new System.Drawing.Point(53, 10);
            this.textBoxLocationUrl.Name = "textBoxLocationUrl";
            this.textBoxLocationUrl.ReadOnly = true;
            this.textBoxLocationUrl.Size = new System.Drawing.Size(418, 20);
            this.textBoxLocationUrl.TabIndex = 1;
            this.textBoxLocationUrl.TabStop = false;
            // 
            // textBoxCurrentElement
            // 
            this.textBoxCurrentElement.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.textBoxCurrentElement.BackColor = System.Drawing.Color.White;
            this.textBoxCurrentElement.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxCurrentElement.Location = new System.Drawing.Point(53, 35);
            this.textBoxCurrentElement.Multiline = true;
            this.textBoxCurrentElement.Name = "textBoxCurrentElement";
            this.textBoxCurrentElement.ReadOnly = true;
            this.textBoxCurrentElement.Size = new System.Drawing.Size(418, 40);
            this.textBoxCurrentElement.TabIndex = 10;
            this.textBoxCurrentElement.TabStop = false;
            this.textBoxCurrentElement.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // buttonGetData
            // 
            this.buttonGetData.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonGetData.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonGetData.Image = global::ZendaRen.UI.Properties.Resources.wand;
            this.buttonGetData.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonGetData.Location = new System.Drawing.Point(371, 7);
            this.buttonGetData.Name = "buttonGetData";
            this.buttonGetData.Size = new System.Drawing.Size(100, 23);
            this.buttonGetData.TabIndex = 0;
            this.buttonGetData.Text = "Get Data >";
            this.buttonGetData.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolTipBase.SetToolTip(this.buttonGetData, "Collect data");
            this.buttonGetData.UseVisualStyleBackColor = true;
            this.buttonGetData.Click += new System.EventHandler(this.buttonGetData_Click);
            // 
            // siteDataTagDataGridView
            // 
            this.siteDataTagDataGridView.AllowUserToAddRows = false;
            this.siteDataTagDataGridView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.siteDataTagDataGridView.AutoGenerateColumns = false;
            this.siteDataTagDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.siteDataTagDataGridView.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllHeaders;
            this.siteDataTagDataGridView.BackgroundColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.AliceBlue;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.siteDataTagDataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.siteDataTagDataGridView.ColumnHeadersHeight = 30;
            this.siteDataTagDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.DataTagTypeImageColumn,
            this.FieldName,
            this.ProcessedDataColumn,
            this.PromptSelectionColumn,
            this.DeleteButtonColumn});
            this.siteDataTagDataGridView.DataSource = this.dataTagBindingSource;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.siteDataTagDataGridView.DefaultCellStyle = dataGridViewCellStyle2;
            this.siteDataTagDataGridView.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnKeystroke;
            this.siteDataTagDataGridView.EnableHeadersVisualStyles = false;
            this.siteDataTagDataGridView.Location = new System.Drawing.Point(19, 114);
            this.siteDataTagDataGridView.MultiSelect = false;
            this.siteDataTagDataGridView.Name = "siteDataTagDataGridView";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.AliceBlue;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.siteDataTagDataGridView.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.siteDataTagDataGridView.RowHeadersWidth = 30;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.siteDataTagDataGridView.RowsDefaultCellStyle = dataGridViewCellStyle4;
            this.siteDataTagDataGridView.RowTemplate.Height = 26;
            this.siteDataTagDataGridView.Size = new System.Drawing.Size(452, 197);
            this.siteDataTagDataGridView.TabIndex = 3;
            this.siteDataTagDataGridView.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.siteDataTagDataGridView_CellClick);
            this.siteDataTagDataGridView.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.siteDataTagDataGridView_CellFormatting);
            this.siteDataTagDataGridView.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.siteDataTagDataGridView_DataBindingComplete);
            // 
            // dataTagBindingSource
            // 
            this.dataTagBindingSource.DataSource = typeof(ZendaRen.DataModel.DataTag);
            this.dataTagBindingSource.Sort = "";
            this.dataTagBindingSource.PositionChanged += new System.EventHandler(this.dataTagBindingSource_PositionChanged);
            // 
            // pictureBoxLink
            // 
            this.pictureBoxLink.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxLink.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxLink.Image")));
            this.pictureBoxLink.Location = new System.Drawing.Point(18, 10);
            this.pictureBoxLink.Name = "pictureBoxLink";
            this.pictureBoxLink.Size = new System.Drawing.Size(29, 20);
            this.pictureBoxLink.TabIndex = 14;
            this.pictureBoxLink.TabStop = false;
            // 
            // linkLabelClear
            // 
            this.linkLabelClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.linkLabelClear.AutoSize = true;
            this.linkLabelClear.BackColor = System.Drawing.Color.Transparent;
            this.linkLabelClear.Location = new System.Drawing.Point(16, 314);
            this.linkLabelClear.Name = "linkLabelClear";
            this.linkLabelClear.Size = new System.Drawing.Size(31, 13);
            this.linkLabelClear.TabIndex = 4;
            this.linkLabelClear.TabStop = true;
            this.linkLabelClear.Text = "Clear";
            this.toolTipBase.SetToolTip(this.linkLabelClear, "Clear the datagrid");
            this.linkLabelClear.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelClear_LinkClicked);
            // 
            // radioButtonNextElement
            // 
            this.radioButtonNextElement.Appearance = System.Windows.Forms.Appearance.Button;
            this.radioButtonNextElement.AutoSize = true;
            this.radioButtonNextElement.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radioButtonNextElement.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.radioButtonNextElement.Image = global::ZendaRen.UI.Properties.Resources.NextElementImage;
            this.radioButtonNextElement.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.radioButtonNextElement.Location = new System.Drawing.Point(308, 3);
            this.radioButtonNextElement.Name = "radioButtonNextElement";
            this.radioButtonNextElement.Size = new System.Drawing.Size(145, 24);
            this.radioButtonNextElement.TabIndex = 3;
            this.radioButtonNextElement.Text = "Set \"&Next\" element";
            this.radioButtonNextElement.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolTipBase.SetToolTip(this.radioButtonNextElement, "Set Page Iterator");
            this.radioButtonNextElement.UseVisualStyleBackColor = true;
            this.radioButtonNextElement.CheckedChanged += new System.EventHandler(this.radioButtonNextElement_CheckedChanged);
            // 
            // radioButtonMasterColumn
            // 
            this.radioButtonMasterColumn.Appearance = System.Windows.Forms.Appearance.Button;
            this.radioButtonMasterColumn.AutoSize = true;
            this.radioButtonMasterColumn.Checked = true;
            this.radioButtonMasterColumn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radioButtonMasterColumn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.radioButtonMasterColumn.Image = global::ZendaRen.UI.Properties.Resources.MasterColumnImage;
            this.radioButtonMasterColumn.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.radioButtonMasterColumn.Location = new System.Drawing.Point(3, 3);
            this.radioButtonMasterColumn.Name = "radioButtonMasterColumn";
            this.radioButtonMasterColumn.Size = new System.Drawing.Size(144, 24);
            this.radioButtonMasterColumn.TabIndex = 1;
            this.radioButtonMasterColumn.TabStop = true;
            this.radioButtonMasterColumn.Text = "Add &Columns";
            this.radioButtonMasterColumn.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolTipBase.SetToolTip(this.radioButtonMasterColumn, "Add columns from a master page");
            this.radioButtonMasterColumn.UseVisualStyleBackColor = true;
            this.radioButtonMasterColumn.CheckedChanged += new System.EventHandler(this.radioButtonMasterColumn_CheckedChanged);
            // 
            // linkLabelOptions
            // 
            this.linkLabelOptions.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.linkLabelOptions.AutoSize = true;
            this.linkLabelOptions.BackColor = System.Drawing.Color.Transparent;
            this.linkLabelOptions.Location = new System.Drawing.Point(71, 314);
            this.linkLabelOptions.Name = "linkLabelOptions";
            this.linkLabelOptions.Size = new System.Drawing.Size(43, 13);
            this.linkLabelOptions.TabIndex = 15;
            this.linkLabelOptions.TabStop = true;
            this.linkLabelOptions.Text = "Options";
            this.toolTipBase.SetToolTip(this.linkLabelOptions, "Export or Import the project. \r\nAdvanced project settings");
            this.linkLabelOptions.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelOptions_LinkClicked);
            // 
            // masterDetailNavigationPanel
            // 
            this.masterDetailNavigationPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.masterDetailNavigationPanel.BackColor = System.Drawing.Color.Transparent;
            this.masterDetailNavigationPanel.ColumnCount = 3;
            this.masterDetailNavigationPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33F));
            this.masterDetailNavigationPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 34F));
            this.masterDetailNavigationPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33F));
            this.masterDetailNavigationPanel.Controls.Add(this.radioButtonDetailColumn, 1, 0);
            this.masterDetailNavigationPanel.Controls.Add(this.radioButtonMasterColumn, 0, 0);
            this.masterDetailNavigationPanel.Controls.Add(this.radioButtonNextElement, 2, 0);
            this.masterDetailNavigationPanel.Location = new System.Drawing.Point(15, 81);
            this.masterDetailNavigationPanel.MaximumSize = new System.Drawing.Size(600, 30);
            this.masterDetailNavigationPanel.MinimumSize = new System.Drawing.Size(400, 30);
            this.masterDetailNavigationPanel.Name = "masterDetailNavigationPanel";
            this.masterDetailNavigationPanel.RowCount = 1;
            this.masterDetailNavigationPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.masterDetailNavigationPanel.Size = new System.Drawing.Size(456, 30);
            this.masterDetailNavigationPanel.TabIndex = 16;
            // 
            // radioButtonDetailColumn
            // 
            this.radioButtonDetailColumn.Appearance = System.Windows.Forms.Appearance.Button;
            this.radioButtonDetailColumn.AutoSize = true;
            this.radioButtonDetailColumn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radioButtonDetailColumn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.radioButtonDetailColumn.Image = global::ZendaRen.UI.Properties.Resources.DetailColumnImage;
            this.radioButtonDetailColumn.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.radioButtonDetailColumn.Location = new System.Drawing.Point(153, 3);
            this.radioButtonDetailColumn.Name = "radioButtonDetailColumn";
            this.radioButtonDetailColumn.Size = new System.Drawing.Size(149, 24);
            this.radioButtonDetailColumn.TabIndex = 4;
            this.radioButtonDetailColumn.Text = "Add &Details";
            this.radioButtonDetailColumn.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolTipBase.SetToolTip(this.radioButtonDetailColumn, "Add data fields and images from an Item Details page.\r\nA link to the Item Detail" +
                    "s page has to exist in the columns list.");
            this.radioButtonDetailColumn.UseVisualStyleBackColor = true;
            this.radioButtonDetailColumn.CheckedChanged += new System.EventHandler(this.radioButtonDetailColumn_CheckedChanged);
            // 
            // downloadProgressBar
            // 
            this.downloadProgressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.downloadProgressBar.Location = new System.Drawing.Point(168, 314);
            this.downloadProgressBar.Name = "downloadProgressBar";
            this.downloadProgressBar.Size = new System.Drawing.Size(177, 12);
            this.downloadProgressBar.Step = 1;
            this.downloadProgressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.downloadProgressBar.TabIndex = 23;
            this.downloadProgressBar.Visible = false;
            // 
            // pictureBoxWait
            // 
            this.pictureBoxWait.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxWait.Image = global::ZendaRen.UI.Properties.Resources.processingbar;
            this.pictureBoxWait.Location = new System.Drawing.Point(1, 10);
            this.pictureBoxWait.Name = "pictureBoxWait";
            this.pictureBoxWait.Size = new System.Drawing.Size(50, 50);
            this.pictureBoxWait.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBoxWait.TabIndex = 25;
            this.pictureBoxWait.TabStop = false;
            // 
            // buttonMoveDataTagUp
            // 
            this.buttonMoveDataTagUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonMoveDataTagUp.FlatAppearance.BorderSize = 0;
            this.buttonMoveDataTagUp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonMoveDataTagUp.Image = global::ZendaRen.UI.Properties.Resources.arrow_up;
            this.buttonMoveDataTagUp.Location = new System.Drawing.Point(431, 117);
            this.buttonMoveDataTagUp.Name = "buttonMoveDataTagUp";
            this.buttonMoveDataTagUp.Size = new System.Drawing.Size(16, 25);
            this.buttonMoveDataTagUp.TabIndex = 26;
            this.buttonMoveDataTagUp.TabStop = false;
            this.toolTipBase.SetToolTip(this.buttonMoveDataTagUp, "Change columns order");
            this.buttonMoveDataTagUp.UseVisualStyleBackColor = true;
            this.buttonMoveDataTagUp.Click += new System.EventHandler(this.buttonMoveDataTagUp_Click);
            // 
            // buttonMoveDataTagDown
            // 
            this.buttonMoveDataTagDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonMoveDataTagDown.FlatAppearance.BorderSize = 0;
            this.buttonMoveDataTagDown.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonMoveDataTagDown.Image = global::ZendaRen.UI.Properties.Resources.arrow_down;
            this.buttonMoveDataTagDown.Location = new System.Drawing.Point(450, 117);
            this.buttonMoveDataTagDown.Name = "buttonMoveDataTagDown";
            this.buttonMoveDataTagDown.Size = new System.Drawing.Size(16, 25);
            this.buttonMoveDataTagDown.TabIndex = 27;
            this.buttonMoveDataTagDown.TabStop = false;
            this.toolTipBase.SetToolTip(this.buttonMoveDataTagDown, "Change columns order");
            this.buttonMoveDataTagDown.UseVisualStyleBackColor = true;
            this.buttonMoveDataTagDown.Click += new System.EventHandler(this.buttonMoveDataTagDown_Click);
            // 
            // linkLabelSchedule
            // 
            this.linkLabelSchedule.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.linkLabelSchedule.BackColor = System.Drawing.Color.Transparent;
            this.linkLabelSchedule.Image = global::ZendaRen.UI.Properties.Resources.clock;
            this.linkLabelSchedule.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.linkLabelSchedule.Location = new System.Drawing.Point(394, 314);
            this.linkLabelSchedule.Name = "linkLabelSchedule";
            this.linkLabelSchedule.Size = new System.Drawing.Size(77, 13);
            this.linkLabelSchedule.TabIndex = 28;
            this.linkLabelSchedule.TabStop = true;
            this.linkLabelSchedule.Text = "Schedule";
            this.linkLabelSchedule.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.toolTipBase.SetToolTip(this.linkLabelSchedule, "Schedule a data extraction task");
            this.linkLabelSchedule.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelSchedule_LinkClicked);
            // 
            // buttonRefresh
            // 
            this.buttonRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonRefresh.FlatAppearance.BorderSize = 0;
            this.buttonRefresh.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonRefresh.Image = global::ZendaRen.UI.Properties.Resources.refresh;
            this.buttonRefresh.Location = new System.Drawing.Point(409, 117);
            this.buttonRefresh.Name = "buttonRefresh";
            this.buttonRefresh.Size = new System.Drawing.Size(16, 25);
            this.buttonRefresh.TabIndex = 29;
            this.buttonRefresh.TabStop = false;
            this.toolTipBase.SetToolTip(this.buttonRefresh, "Refresh Data Sample");
            this.buttonRefresh.UseVisualStyleBackColor = true;
            this.buttonRefresh.Click += new System.EventHandler(this.buttonRefresh_Click);
            // 
            // DataTagTypeImageColumn
            // 
            this.DataTagTypeImageColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.DataTagTypeImageColumn.FillWeight = 9.234227F;
            this.DataTagTypeImageColumn.HeaderText = "";
            this.DataTagTypeImageColumn.MinimumWidth = 26;
            this.DataTagTypeImageColumn.Name = "DataTagTypeImageColumn";
            this.DataTagTypeImageColumn.ReadOnly = true;
            this.DataTagTypeImageColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.DataTagTypeImageColumn.ToolTipText = "Edit Column Details";
            this.DataTagTypeImageColumn.Width = 26;
            // 
            // FieldName
            // 
            this.FieldName.DataPropertyName = "FieldName";
            this.FieldName.FillWeight = 68.39015F;
            this.FieldName.HeaderText = "Column";
            this.FieldName.MinimumWidth = 80;
            this.FieldName.Name = "FieldName";
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopLeft;
            // 
            // ProcessedDataColumn
            // 
            this.ProcessedDataColumn.DefaultCellStyle = dataGridViewCellStyle5;
            this.ProcessedDataColumn.FillWeight = 256.1774F;
            this.ProcessedDataColumn.HeaderText = "Data Sample";
            this.ProcessedDataColumn.Name = "ProcessedDataColumn";
            this.ProcessedDataColumn.ReadOnly = true;
            // 
            // PromptSelectionColumn
            // 
            this.PromptSelectionColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.PromptSelectionColumn.FillWeight = 70.91392F;
            this.PromptSelectionColumn.HeaderText = "";
            this.PromptSelectionColumn.MinimumWidth = 26;
            this.PromptSelectionColumn.Name = "PromptSelectionColumn";
            this.PromptSelectionColumn.ReadOnly = true;
            this.PromptSelectionColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.PromptSelectionColumn.Width = 26;
            // 
            // DeleteButtonColumn
            // 
            this.DeleteButtonColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.DeleteButtonColumn.FillWeight = 47.59434F;
            this.DeleteButtonColumn.HeaderText = "";
            this.DeleteButtonColumn.Image = ((System.Drawing.Image)(resources.GetObject("DeleteButtonColumn.Image")));
            this.DeleteButtonColumn.MinimumWidth = 26;
            this.DeleteButtonColumn.Name = "DeleteButtonColumn";
            this.DeleteButtonColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.DeleteButtonColumn.ToolTipText = "Delete Column";
            this.DeleteButtonColumn.Width = 26;
            // 
            // MarkDataFieldsPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "MarkDataFieldsPage";
            this.panelTop.ResumeLayout(false);
            this.panelTop.PerformLayout();
            this.panelButtons.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxInfo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.siteDataTagDataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTagBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLink)).EndInit();
            this.masterDetailNavigationPanel.ResumeLayout(false);
            this.masterDetailNavigationPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxWait)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// The setter stores the mode and then checks the matching radio button. That raises its
        /// CheckedChanged, but the handler finds the mode already equal to its own and does nothing
        /// further. Assigning the current value to itself is how the handlers re-check the old
        /// button after a failed switch.
        /// </summary>
        private DataTagType CurrentDataTagType
        {
            get { return dataTagType; }
            set
            {
                dataTagType = value;
                // A value outside the three handled modes is stored but leaves the radio buttons
                // unchanged.
                switch (dataTagType)
                {
                    case DataTagType.MasterColumn:
                        radioButtonMasterColumn.Checked = true;
                        break;
                    case DataTagType.DetailColumn:
                        radioButtonDetailColumn.Checked = true;
                        break;
                    case DataTagType.PageIterator:
                        radioButtonNextElement.Checked = true;
                        break;
                    default:
                        break;
                }
            }
        }
        
        /// <summary>
        /// Signature of the one-shot action kept in navigationCallback.
        /// </summary>
        private delegate void NavigationCallback();

        /// <summary>
        /// Every navigator passed to SubscribeToNavigatorEvents is added here and is removed again
        /// by UnSubscribeFromNavigatorEvents.
        /// </summary>
        public List<Navigator> Navigators = new List<Navigator>();
        /// <summary>
        /// One-shot action that navigator_NavigationComplete runs instead of re-hooking the page.
        /// It is set by buttonGetData_Click and siteDataTagDataGridView_CellClick before a mode
        /// switch that navigates, and is cleared in OnAttach.
        /// </summary>
        private NavigationCallback navigationCallback;
        /// <summary>
        /// Backing field of CurrentDataTagType; CellClick also reads it directly.
        /// </summary>
        private DataTagType dataTagType;
        /// <summary>
        /// Created by HookDocumentControllerEvents for the loaded document and disposed by
        /// UnHookDocumentControllerEvents. AddElement uses it to build element paths, and
        /// LoadDetailsPage and LoadMasterPage do nothing while it is null.
        /// </summary>
        private HtmlDocumentController docController;
        private SiteLayout siteLayout;
        /// <summary>
        /// Non-null while the user is choosing a prompt for a detail tag. While it is set,
        /// AddElement attaches a prompt instead of adding a tag, and the hover colour changes.
        /// </summary>
        private PromptSelector promptSelector;
        /// <summary>
        /// Clone of the tree delivered by the last completed navigation; AddElement needs it to
        /// compute a prompt's relative path.
        /// </summary>
        private ZendaRen.DataModel.TreeNode DocumentTree;
        /// <summary>
        /// Together with documentControllerEventsSet, this makes the hook and unhook methods safe
        /// to call repeatedly, so each set of handlers is added at most once.
        /// </summary>
        private bool navigationEventsSet = false;
        private bool documentControllerEventsSet = false;
        /// <summary>
        /// Inline background of the element under the mouse, saved by MouseOverEvent and restored
        /// by MouseOutEvent. It holds one value, for the last element highlighted.
        /// </summary>
        private string oldbackgroundColor = "transparent";
        private string oldborderStyle = "";
        private string oldborderColor = "";
        private string oldborderWidth = "";
        private object lockObject = new object();
        /// <summary>
        /// Set by the first mouse down and cleared by any mouse over or out. Further mouse downs on
        /// the same element without moving are ignored, so one click adds one tag.
        /// </summary>
        private bool supressClickEvent = false;


        /// <summary>
        /// Resets any pending callback and prompt selection, then binds the grid to the shared
        /// layout. A Navigator built with no navigation settings reads the page already loaded.
        /// NavigationStarted disables the mode buttons and Get Data until
        /// navigator_NavigationComplete calls NavigationStopped. base.OnAttach runs even if a step
        /// fails, after the error is shown.
        /// </summary>
        public override void OnAttach()
        {
            try
            {
                navigationCallback = null;
                promptSelector = null;

                Log.WriteLine("Loading DataTags");
                siteLayout = SharedData.SiteLayout;
                
                Log.WriteLine("Binding Data Source");
                dataTagBindingSource.DataSource = siteLayout.DataTags;

                textBoxCurrentElement.Text = infoString;
                textBoxLocationUrl.Text = siteLayout.HostUrl;
                
                Navigator navigator = new Navigator(Explorer, null, this);
                SubscribeToNavigatorEvents(navigator);
                navigator.Start();
                
                NavigationStarted("Reading page data...");
                HookNavigationEvents();
                SetControlsVisibility();
            }
            catch (Exception ex)
            {
                ShowException(ex);
            }

            base.OnAttach();
        }

        /// <summary>
        /// The prompt selector and both sets of hooks are removed before the layout is saved.
        /// Passing false keeps the stored startup URL, title and thumbnail unchanged.
        /// </summary>
        public override void OnDettach()
        {
            try
            {
                DestroyPromptSelector();

                UnhookNavigationEvents();
                UnHookDocumentControllerEvents();
                SaveSiteLayout(false);
            }
            catch (Exception ex)
            {
                ShowException(ex);
            }
        }
        /// <summary>
        /// The Schedule link is shown and enabled only when the host panel holds a Scheduler page.
        /// </summary>
        private void SetControlsVisibility()
        {
            if (HostPanel.ContainsPage(PageType.Scheduler))
            {
                linkLabelSchedule.Visible = true;
                linkLabelSchedule.Enabled = true;
            }
            else
            {
                linkLabelSchedule.Visible = false;
                linkLabelSchedule.Enabled = false;
            }
        }

        // Navigation routines
        void navigator_NavigationComplete(Navigator sender, DataModel.TreeNode tree)
        {
            // Come here on initial page load when MarkDataFieldsPage active
            // And after clicking on MarkDataFields page link when page is refreshed
            if (HostPanel == null || HostPanel.ActivePage != this)
                return;

            // The check above ignores completions that arrive while another page is active. The
            // clone is kept for prompt paths in AddElement.
            DocumentTree = tree.CloneTree();
            
            // Each navigator serves one navigation and is released here, so every later navigation
            // builds a new one.
            UnSubscribeFromNavigatorEvents(sender);
            NavigationStopped();

            // When a callback is pending, for example CollectData queued by Get Data in detail
            // mode, it runs once and the method returns without re-hooking the document.
            if (navigationCallback != null)
            {
                navigationCallback();
                navigationCallback = null;
                return;
            }

            try
            {
                // Re-hooks after the navigation is done, then reloads the current mode's field
                // data from the new document before the grid is rebound. A failure here closes the
                // whole wizard.
                HookNavigationEvents();
                HookDocumentControllerEvents();
                RefreshDataTags();

                dataTagBindingSource.ResetBindings(false);
            }
            catch (Exception ex)
            {
                ShowException(ex);
                CloseDataWizard();
            }
        }

        void navigator_Notification(string message)
        {
            Log.WriteLine(message);
        }

        /// <summary>
        /// Maximum is set before Value so that a progress above the previous maximum is within
        /// range. A ProgressBar throws when Value falls outside Minimum..Maximum.
        /// </summary>
        void navigator_DownloadProgress(int Progress, int ProgressMax)
        {
            downloadProgressBar.Maximum = ProgressMax;
            downloadProgressBar.Value = Progress;
        }

        /// <summary>
        /// Hides the bar that navigator_DownloadBegin makes visible.
        /// </summary>
        void navigator_DownloadComplete()
        {
            downloadProgressBar.Visible = false;
        }

        void navigator_DownloadBegin()
        {
            downloadProgressBar.Visible = true;
        }

        void navigator_LogEvent(string message)
        {
            Log.WriteLine(message);
        }

        // Scraper event routines
        private void SubscribeToNavigatorEvents(Navigator navigator)
        {
            navigator.DataCollectionMode = false;

            navigator.DownloadComplete += navigator_DownloadComplete;
            navigator.DownloadProgress += navigator_DownloadProgress;
            navigator.NavigationComplete += navigator_NavigationComplete;
            navigator.LogEvent += navigator_LogEvent;
            Navigators.Add(navigator);
        }

        /// <summary>
        /// Removes the handlers, drops the navigator from Navigators and releases its resources, so
        /// the navigator must not be used afterwards.
        /// </summary>
        private void UnSubscribeFromNavigatorEvents(Navigator navigator)
        {
            navigator.DownloadBegin -= navigator_DownloadBegin;
            navigator.DownloadComplete -= navigator_DownloadComplete;
            navigator.DownloadProgress -= navigator_DownloadProgress;
            navigator.NavigationComplete -= navigator_NavigationComplete;
            navigator.LogEvent -= navigator_LogEvent;
            Navigators.Remove(navigator);
            
            navigator.ReleaseResources();
        }

        /// <summary>
        /// The three handlers below only set Cancel. They are attached by HookNavigationEvents and
        /// detached before each navigation this page starts itself.
        /// </summary>
        private void Explorer_NewProcess(int lCauseFlag, 
                                        object pWB2, 
                                        ref bool Cancel)
        {           
            Cancel = true;
        }

        private void Explorer_BeforeNavigate2(object pDisp, 
                                              ref object URL, 
                                              ref object Flags, 
                                              ref object TargetFrameName, 
                                              ref object PostData, 
                                              ref object Headers,
                                              ref bool Cancel)
        {
            Cancel = true;
        }

        void Explorer_NewWindow3(ref object ppDisp, ref bool Cancel, uint dwFlags, string bstrUrlContext, string bstrUrl)
        {
            Cancel = true;
        }

        /// <summary>
        /// While the user marks fields, the browser must stay on its page: navigation, new
        /// windows and new processes are cancelled. The flag keeps the handlers from being added
        /// twice.
        /// </summary>
        private void HookNavigationEvents()
        {
            if (navigationEventsSet == false)
            {
                Explorer.BeforeNavigate2 += Explorer_BeforeNavigate2;
                Explorer.NewWindow3 += Explorer_NewWindow3;
                Explorer.NewProcess += Explorer_NewProcess;
                navigationEventsSet = true;
            }
        }

        /// <summary>
        /// Must run before a Navigator starts, otherwise Explorer_BeforeNavigate2 would cancel the
        /// page's own navigation.
        /// </summary>
        private void UnhookNavigationEvents()
        {
            if (navigationEventsSet == true)
            {
                Explorer.BeforeNavigate2 -= Explorer_BeforeNavigate2;
                Explorer.NewWindow3 -= Explorer_NewWindow3;
                Explorer.NewProcess -= Explorer_NewProcess;
                navigationEventsSet = false;
            }
        }

        /// <summary>
        /// The flag is set first, and the controller is built on the document currently loaded, so
        /// this should only run after a navigation has completed. Text nodes are decorated and
        /// mouse events are routed to this page's IMouseEventListener methods.
        /// </summary>
        private void HookDocumentControllerEvents()
        {
            if (documentControllerEventsSet == false)
            {
                documentControllerEventsSet = true;
                
                docController = new HtmlDocumentController((HTMLDocument)Explorer.Document);
                HtmlDocumentController.DecorateTextNodes((HTMLDocument)Explorer.Document);
                HtmlDocumentController.SupressMouseEvents((HTMLDocument)Explorer.Document, (IMouseEventListener)this);
            }
        }

        /// <summary>
        /// Undoes the hook in reverse order: mouse events are restored and text nodes undecorated
        /// while the controller still exists, and only then is it disposed.
        /// </summary>
        private void UnHookDocumentControllerEvents()
        {
            if (documentControllerEventsSet == true)
            {
                HtmlDocumentController.RestoreMouseEvents((HTMLDocument)Explorer.Document);
                HtmlDocumentController.UnDecorateTextNodes((HTMLDocument)Explorer.Document);
                docController.Dispose();
                documentControllerEventsSet = false;
            }
        }

        /// <summary>
        /// Formats the hover text as tag name, colon, then the data the element's default capture
        /// type would extract. For example, a link whose data is "Next" gives "A: Next".
        /// </summary>
        private static string DisplayText(IHTMLElement elm)
        {
            DataCaptureType captureType = DataTag.GetDefaultDataCaptureType(elm);
            string elementData = HtmlDocumentController.GetElementData(elm, captureType);
            return elm.tagName + ": " + elementData;
        }

        /// <summary>
        /// Left empty; marking happens in MouseDownEvent instead.
        /// </summary>
        public void ClickEvent(IHTMLElement elm)
        {
        }

        /// <summary>
        /// Yellow during normal marking and light green while a prompt is being chosen, so the user
        /// can see which of the two a click will do.
        /// </summary>
        private string selectionColor
        { 
            get { return (promptSelector == null) ? "yellow" : "lightgreen"; }
        }

        /// <summary>
        /// Non-selectable elements are not highlighted. The element's inline background, or "" when
        /// it has none, is saved before it is painted, so MouseOutEvent can restore it.
        /// </summary>
        public void MouseOverEvent(IHTMLElement elm)
        {
            supressClickEvent = false;
            
            if (!HtmlDocumentController.IsSelectable(elm)) 
                return;
            
            textBoxCurrentElement.Text = DisplayText(elm);
            oldbackgroundColor = elm.style.backgroundColor == null ? "" : elm.style.backgroundColor.ToString();
            elm.style.backgroundColor = selectionColor;
        }

        /// <summary>
        /// The text box is cleared for every element, but the colour is restored only for
        /// selectable ones, the same elements MouseOverEvent painted.
        /// </summary>
        public void MouseOutEvent(IHTMLElement elm)
        {
            supressClickEvent = false;
            textBoxCurrentElement.Text = "";
            
            if (!HtmlDocumentController.IsSelectable(elm)) 
                return;
        
            elm.style.backgroundColor = oldbackgroundColor;
        }

        /// <summary>
        /// Only the first mouse down after a hover change passes. Errors from adding the element
        /// are shown rather than passed back to the document's event source.
        /// </summary>
        public void MouseDownEvent(IHTMLElement elm)
        {
            // There is a lot weirdness going on when ClickEvent is also processed
            if (supressClickEvent)
                return;
            else
                supressClickEvent = true;
                
            try
            {
                AddElement(elm);
                
            }
            catch (Exception ex)
            {
                ShowException(ex);
            }
        }

        public void MouseUpEvent(IHTMLElement elm)
        {
        }

        /// <summary>
        /// Null elements, non-selectable elements and elements with no tag name are ignored. The
        /// element's path, default capture type, data and href are read once and used by both
        /// branches below.
        /// </summary>
        private void AddElement(IHTMLElement elm)
        {

            if (elm == null)
                return;

            if (!HtmlDocumentController.IsSelectable(elm))
                return;

            if (string.IsNullOrEmpty(elm.tagName))
                return;

            List<PathElement> path = docController.GetPath(elm);

            DataCaptureType captureType = DataTag.GetDefaultDataCaptureType(elm);
            string name = HtmlDocumentController.GetElementData(elm, captureType);
            
            string href = HtmlDocumentController.GetElementHRef(elm);

            if (HtmlDocumentController.IsSelectable(elm))
            {
                // In prompt mode a click ends the selection. The prompt is attached only when the
                // grid's current tag belongs to the current mode and a document tree is loaded.
                // Its PathToData is the path from the tag's own path to the clicked element,
                // computed with the layout's minimum data quality.
                if (promptSelector != null)
                {
                    DestroyPromptSelector(); 
                    
                    // Create a prompt for the current selected item
                    DataTag dt = dataTagBindingSource.Current as DataTag;
                    if (DocumentTree != null && dt != null && dt.DataTagType == CurrentDataTagType)
                    {
                        DocumentTreeController docTreeController = new DocumentTreeController(DocumentTree, siteLayout.ParserSettings.MinimumDataQuality);
                        List<PathElement> relPath = docTreeController.GetRelativePath(path, dt.Path);

                        dt.Prompt = new DataPrompt()
                        {
                            Path = path,
                            DataCaptureType = captureType,
                            FieldName = "",
                            Data = name,
                            IsInvalid = false,
                            PathToData = relPath
                        };
                        
                        // The grid is rebound, then selection moves back to the tag so the user
                        // sees the new prompt. The PositionChanged this raises finds no selector
                        // left to destroy.
                        dataTagBindingSource.ResetBindings(false);
                        dataTagBindingSource.Position = dataTagBindingSource.IndexOf(dt);
                    }
                }
                else
                {            
                    // Outside prompt mode a new tag of the current mode is added to the layout,
                    // and the grid then selects it.
                    DataTag dt = siteLayout.AddDataTag(CurrentDataTagType, path, name, href, captureType);
                
                    dataTagBindingSource.ResetBindings(false);
                    dataTagBindingSource.Position = dataTagBindingSource.IndexOf(dt);
                }
            }
        }

        /// <summary>
        /// Returns true as soon as any element on the path is an A, INPUT or IMG tag, compared by
        /// exact uppercase name. For example, a path BODY, DIV, A returns true at A. Otherwise it
        /// shows a message box before returning false.
        /// </summary>
        bool IsClickable(List<PathElement> path)
        {
            foreach (PathElement el in path)
            {
                if (el.TagName == "A" || el.TagName == "INPUT" || el.TagName == "IMG")
                    return true;
            }
            
            // if path doesn't contain text element
            MessageBox.Show(this, "Wrong Element. Select a Link, a Button or an Image...", ProductInfo.ProductName);
            return false;
        }

        #region Event Handlers
        
        /// <summary>
        /// Detail fields are marked on the details page, so collection must start from the master
        /// page. The click on the master button starts LoadMasterPage, and CollectData runs as the
        /// callback once that navigation completes. In the other modes it runs at once.
        /// </summary>
        private void buttonGetData_Click(object sender, EventArgs e)
        {
            try
            {
                if (CurrentDataTagType == DataTagType.DetailColumn)
                {
                    navigationCallback = new NavigationCallback(CollectData);
                    radioButtonMasterColumn.PerformClick();
                }
                else
                {
                    CollectData();
                }
            }
            catch (Exception ex)
            {
                ShowException(ex);
            }
        }

        /// <summary>
        /// Saves the layout with the current page as the startup page, then empties earlier
        /// collected pages and the log. Explorer mode continues inside the wizard on the
        /// CollectData page, Standalone mode starts a separate process, and any other mode stops
        /// after saving.
        /// </summary>
        private void CollectData()
        {
            SaveSiteLayout(true);
            
            SharedData.CollectedData.DataPages.Clear();
            Log.Clear();

            switch (siteLayout.WebBrowserMode)
            {
                case WebBrowserMode.Explorer:
                    SetPage(PageType.CollectData);
                    break;
                case WebBrowserMode.Standalone:
                    StartExternalScraper();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Only CollectData passes true, recording the browser's current URL, its document title
        /// and a saved thumbnail as the startup navigation. Both paths then save
        /// SharedData.SiteLayout, the object siteLayout refers to since OnAttach.
        /// </summary>
        private void SaveSiteLayout(bool saveStartUrl)
        {
            if (saveStartUrl)
            {
                siteLayout.StartupNavigation.Url = Explorer.LocationURL;
                siteLayout.StartupNavigation.DocumentTitle = ((DispHTMLDocument)(HTMLDocument)Explorer.Document).title;
                        
                WebsiteThumbnailImage thumbnail = new WebsiteThumbnailImage();
                siteLayout.StartupNavigation.ThumbnailImageFile = thumbnail.SaveWebSiteThumbnailImage(Explorer.LocationURL);
            }

            SiteLayoutAccess.SaveSiteLayout(SharedData.SiteLayout);
        }

        /// <summary>
        /// The wizard is closed only when the process started without an exception; otherwise the
        /// error is shown and the wizard stays open.
        /// </summary>
        private void StartExternalScraper()
        {
            try
            {
                ScraperAccess.StartDataCollectionProcess(siteLayout);
                CloseDataWizard();
            }
            catch (Exception ex)
            {
                ShowException(ex);
            }
        }

        /// <summary>
        /// Same pattern as StartExternalScraper, but it starts the scheduler process.
        /// </summary>
        private void StartScheduler()
        {
            try
            {
                ScraperAccess.StartSchedulerProcess(siteLayout);
                CloseDataWizard();
            }
            catch (Exception ex)
            {
                ShowException(ex);
            }

        }
        /// <summary>
        /// Passes the current mode to siteLayout.Clear, then rebinds so the grid reflects the list.
        /// </summary>
        private void linkLabelClear_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            siteLayout.Clear(CurrentDataTagType);
            
            dataTagBindingSource.ResetBindings(false);
        }

        private void linkLabelOptions_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {            
            try
            {
                SetPage(PageType.Options);
            }
            catch (Exception ex)
            {
                ShowException(ex);
            }
        }

        /// <summary>
        /// Checking the button raises radioButtonNextElement_CheckedChanged, which performs the
        /// mode switch.
        /// </summary>
        private void labelNextElementSet1_MouseClick(object sender, MouseEventArgs e)
        {
            radioButtonNextElement.Checked = true;
        }

        /// <summary>
        /// Uses the wizard's own Scheduler page when the host has one; otherwise it starts the
        /// external scheduler and closes the wizard.
        /// </summary>
        private void linkLabelSchedule_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                if (HostPanel.ContainsPage(PageType.Scheduler))
                {
                    SetPage(PageType.Scheduler);
                }
                else
                {
                    StartScheduler();
                }
            }
            catch (Exception ex)
            {
                ShowException(ex);
            }
        }

        #endregion

        /// <summary>
        /// Needs both a marked master-to-detail link path from the layout and a document
        /// controller; without them it returns false and changes nothing. Hooks come off first so
        /// the click's navigation is not cancelled. The navigator gets a clone of the details
        /// navigation and clicks the link path. On failure it is released at once, and on success
        /// the page waits for navigator_NavigationComplete.
        /// </summary>
        private bool LoadDetailsPage()
        {
            bool result = false;
            
            List<PathElement> path = siteLayout.GetMasterDetailLink();

            if (path != null && docController != null)
            {
                DestroyPromptSelector();

                UnhookNavigationEvents();
                UnHookDocumentControllerEvents();
                
                // Navigate to details page to select details
                Navigator navigator = new Navigator(Explorer, siteLayout.DetailsPageNavigation.Clone(), this);
                SubscribeToNavigatorEvents(navigator);

                result = navigator.StartClick(path);
                
                if (!result)
                {
                    UnSubscribeFromNavigatorEvents(navigator);
                }
                else
                {
                    NavigationStarted("Navigating to Details page. Please wait...");
                }
            }
 
            return result;
        }

        /// <summary>
        /// Mirrors LoadDetailsPage but goes back in the browser history, passing the layout's
        /// NextPageNavigation itself rather than a clone. It needs no link path, only a document
        /// controller.
        /// </summary>
        private bool LoadMasterPage()
        {
            bool result = false;   
            
            if (docController != null)
            {
                DestroyPromptSelector(); 
            
                UnhookNavigationEvents();
                UnHookDocumentControllerEvents();
                
                Navigator navigator = new Navigator(Explorer, siteLayout.NextPageNavigation, this);
                SubscribeToNavigatorEvents(navigator);

                result = navigator.StartGoBack();
                
                if (!result)
                {
                    UnSubscribeFromNavigatorEvents(navigator);
                }
                else
                {
                    NavigationStarted("Navigating to Master page. Please wait...");
                }
            }
            
            return result;
        }

        /// <summary>
        /// The mode buttons and Get Data stay disabled until NavigationStopped, so no second
        /// navigation or collection can start on top of this one.
        /// </summary>
        private void NavigationStarted(string message)
        {
            // Navigation started
            pictureBoxWait.Visible = true;

            textBoxCurrentElement.Text = message;
            textBoxCurrentElement.BackColor = Color.AntiqueWhite;

            masterDetailNavigationPanel.Enabled = false;
            buttonGetData.Enabled = false;
        }

        /// <summary>
        /// Restores what NavigationStarted changed; it is called from navigator_NavigationComplete
        /// before any callback runs.
        /// </summary>
        private void NavigationStopped()
        {
            // Navigation finished
            pictureBoxWait.Visible = false;
                
            textBoxCurrentElement.Text = infoString;
            textBoxCurrentElement.BackColor = Color.White;

            masterDetailNavigationPanel.Enabled = true;
            buttonGetData.Enabled = true;
        }

        /// <summary>
        /// Reloads the current mode's field data from the live document into the layout. Callers
        /// rebind dataTagBindingSource afterwards to show it.
        /// </summary>
        private void RefreshDataTags()
        {
            SiteLayoutController.LoadDataFields((HTMLDocument)Explorer.Document, 
                                                siteLayout, 
                                                CurrentDataTagType);
        }

        private void checkBoxWrapText_CheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Rows and binding items share index i, which holds because the grid adds no new-row line.
        /// For example, a prompt with Data "Price" and ProcessedData "12.50" shows "[Price]:
        /// 12.50". Prompt icons follow three cases: remove for a tag with a prompt, edit for the
        /// current row while a selector runs, and add otherwise.
        /// </summary>
        private void siteDataTagDataGridView_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            for (int i = 0; i < siteDataTagDataGridView.Rows.Count; i++)
            {
                DataTag dt = dataTagBindingSource[i] as DataTag;
                DataGridViewImageCell iconCell = (DataGridViewImageCell) siteDataTagDataGridView[DataTagTypeImageColumn.Index, i];
                if (iconCell != null)
                {
                    switch (dt.DataTagType)
                    {
                        case DataTagType.MasterColumn:
                            iconCell.Value = Properties.Resources.MasterColumnImage;
                            break;
                        case DataTagType.DetailColumn:
                            iconCell.Value = Properties.Resources.DetailColumnImage;
                            break;
                        case DataTagType.PageIterator:
                            iconCell.Value = Properties.Resources.NextElementImage;
                            break;
                        default:
                            break;
                    }
                    iconCell.ToolTipText = "Advanced editing";
                }

                DataGridViewTextBoxCell dataCell =
                        (DataGridViewTextBoxCell)siteDataTagDataGridView[ProcessedDataColumn.Index, i];

                DataGridViewImageCell imageCell =
                    (DataGridViewImageCell) siteDataTagDataGridView[PromptSelectionColumn.Index, i];

                string prompt = dt.Prompt == null ? null : dt.Prompt.Data;
                dataCell.Value = dt.Prompt == null ? dt.ProcessedData : "[" + prompt + "]: " + dt.ProcessedData;

                if (dt.DataTagType == DataTagType.DetailColumn && this.CurrentDataTagType == DataTagType.DetailColumn)
                {
                    if (dt.Prompt != null)
                    {
                        imageCell.Value = Properties.Resources.link_delete;
                        imageCell.ToolTipText = "Remove prompt";
                    }
                    else
                    {
                        imageCell.Value = (promptSelector != null && i == dataTagBindingSource.Position)
                                        ? Properties.Resources.link_edit : Properties.Resources.link_add;
                        imageCell.ToolTipText = "Add prompt";
                    }
                }
                else
                {
                    imageCell.Value = Properties.Resources.empty;
                    imageCell.ToolTipText = null;
                }
            }
        }

        /// <summary>
        /// Tags with an href are drawn dark blue, and an invalid tag is drawn red; the red check
        /// comes second, so it wins when both apply.
        /// </summary>
        private void siteDataTagDataGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (siteDataTagDataGridView.Columns[e.ColumnIndex] == ProcessedDataColumn)
            {
                DataTag dt = dataTagBindingSource[e.RowIndex] as DataTag;
                if (dt != null)
                {
                    if (!String.IsNullOrEmpty(dt.HRef))
                    {
                        e.CellStyle.ForeColor = Color.DarkBlue;
                    }
                    
                    if (dt.IsInvalid)
                        e.CellStyle.ForeColor = Color.Red;
                }
            }
        }

        /// <summary>
        /// Header clicks with negative indexes are ignored. Removing a row through the bound grid
        /// removes the tag from the bound list.
        /// </summary>
        private void siteDataTagDataGridView_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex < 0 || e.RowIndex < 0 || e.RowIndex >= siteDataTagDataGridView.Rows.Count)
                return;

            DataTag dt = siteDataTagDataGridView.Rows[e.RowIndex].DataBoundItem as DataTag;
            
            if (siteDataTagDataGridView.Columns[e.ColumnIndex] == DeleteButtonColumn)
            {
                siteDataTagDataGridView.Rows.RemoveAt(e.RowIndex);
            }
            else if (siteDataTagDataGridView.Columns[e.ColumnIndex] == PromptSelectionColumn)
            {
                    if (dt.DataTagType == DataTagType.DetailColumn && this.CurrentDataTagType == DataTagType.DetailColumn)
                    {
                        if (promptSelector != null)
                        {
                            DestroyPromptSelector();
                        }
                        else
                        {
                            InitPromptSelector(dt);
                        }
                    }
            }
            else if (siteDataTagDataGridView.Columns[e.ColumnIndex] == DataTagTypeImageColumn && e.RowIndex >= 0 && dt != null && this.SharedData != null)
            {
                // Master and next-element tags live on the same page, so the edit opens at once
                // when the modes match or neither mode is DetailColumn. For example, a detail tag
                // clicked in master mode queues the edit, clicks the detail button, and opens it
                // after LoadDetailsPage completes.
                if (dt.DataTagType == dataTagType || (dt.DataTagType != DataTagType.DetailColumn && dataTagType != DataTagType.DetailColumn))
                {
                    this.SharedData.DataTagToEdit = dt.FieldName;
                    EditDataTag();
                }
                else
                {
                    navigationCallback = delegate() { this.SharedData.DataTagToEdit = dt.FieldName; EditDataTag(); };

                    if (dt.DataTagType == DataTagType.DetailColumn)
                        radioButtonDetailColumn.PerformClick();
                    else
                        radioButtonMasterColumn.PerformClick();
                }
            }
        }

        /// <summary>
        /// A selector belongs to the row that was current when it was created, so moving to another
        /// row cancels it.
        /// </summary>
        private void dataTagBindingSource_PositionChanged(object sender, EventArgs e)
        {
            if (promptSelector != null)
                DestroyPromptSelector();
        }

        /// <summary>
        /// Callers set SharedData.DataTagToEdit before calling this.
        /// </summary>
        private void EditDataTag()
        {
            SetPage(PageType.EditDataTag);
        }

      
        /// <summary>
        /// CheckedChanged fires for the button being unchecked too, so only the newly checked one
        /// acts. Entering detail mode needs LoadDetailsPage. When it fails, a message is shown and
        /// the previous mode's button is checked again. On success the mode changes at once while
        /// navigation is still running.
        /// </summary>
        private void radioButtonDetailColumn_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                RadioButton rb = sender as RadioButton;
                if (rb != null && rb.Checked)
                {
                    if (CurrentDataTagType != DataTagType.DetailColumn && LoadDetailsPage() == false)
                    {
                        MessageBox.Show("Cannot find a link to Details page. Mark the link.", ProductInfo.ProductName);   
                        CurrentDataTagType = this.CurrentDataTagType;   // just redraw radio button
                    }
                    else
                    {
                        if (CurrentDataTagType != DataTagType.DetailColumn)
                            CurrentDataTagType = DataTagType.DetailColumn;
                    }
                }
            }
            catch (Exception ex)
            {
                ShowException(ex);
            }
        }

        /// <summary>
        /// A navigation back is needed only when leaving DetailColumn; switching between master and
        /// next-element stays on the same page. When going back fails, the detail button is checked
        /// again.
        /// </summary>
        private void radioButtonMasterColumn_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                RadioButton rb = sender as RadioButton;
                if (rb != null && rb.Checked)
                {
                    if (CurrentDataTagType == DataTagType.DetailColumn && !LoadMasterPage())
                    {
                        CurrentDataTagType = this.CurrentDataTagType;   // just redraw radio button
                    }
                    else
                    {
                        if (CurrentDataTagType != DataTagType.MasterColumn)
                            CurrentDataTagType = DataTagType.MasterColumn;
                    }
                }
            }
            catch (Exception ex)
            {
                ShowException(ex);
            }
        }
        
        /// <summary>
        /// Same logic as the master handler, with PageIterator as the target mode.
        /// </summary>
        private void radioButtonNextElement_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                RadioButton rb = sender as RadioButton;
                if (rb != null && rb.Checked)
                {
                    if (CurrentDataTagType == DataTagType.DetailColumn && !LoadMasterPage())
                    {
                        CurrentDataTagType = this.CurrentDataTagType;   // just redraw radio button
                    }
                    else
                    {
                        if (CurrentDataTagType != DataTagType.PageIterator)
                            CurrentDataTagType = DataTagType.PageIterator;
                    }
                }
            }
            catch (Exception ex)
            {
                ShowException(ex);
            }

        }

        /// <summary>
        /// Does nothing unless this page is the host's active page; otherwise it logs the text and
        /// shows it in the element box.
        /// </summary>
        private void LogEvent(string eventDescription)
        {
            if (HostPanel == null || HostPanel.ActivePage != this)
                return;

            Log.WriteLine(eventDescription);


            textBoxCurrentElement.Text = eventDescription;
        }

        /// <summary>
        /// Removes the current tag and reinserts it one index earlier, then reselects it. For
        /// example, position 2 becomes 1. The guard stops this at position 0, and RemoveCurrent's
        /// position change cancels any prompt selection.
        /// </summary>
        private void buttonMoveDataTagUp_Click(object sender, EventArgs e)
        {
            if ((dataTagBindingSource.Count > 0) && (dataTagBindingSource.Position > 0))
            {
                int n = dataTagBindingSource.Position;
                object o = dataTagBindingSource.Current;

                if (o != null)
                {
                    dataTagBindingSource.RemoveCurrent();
                    
                    dataTagBindingSource.Insert(n - 1, o);
                    dataTagBindingSource.Position = dataTagBindingSource.IndexOf(o);
                }
            }
        }

        /// <summary>
        /// With 4 tags and position 1, the tag is removed, leaving 3, and inserted at index 2, one
        /// place lower. The guard blocks the last row, position 3 of 4.
        /// </summary>
        private void buttonMoveDataTagDown_Click(object sender, EventArgs e)
        {
            if ((dataTagBindingSource.Count > 0) && (dataTagBindingSource.Position < dataTagBindingSource.Count - 1))
            {
                int n = dataTagBindingSource.Position;
                object o = dataTagBindingSource.Current;

                if (o != null)
                {
                    dataTagBindingSource.RemoveCurrent();
                    dataTagBindingSource.Insert(n + 1, o);
                    dataTagBindingSource.Position = dataTagBindingSource.IndexOf(o);
                }
            }
        }

        /// <summary>
        /// Re-reads the current mode's fields from the page and redraws the data samples.
        /// </summary>
        private void buttonRefresh_Click(object sender, EventArgs e)
        {
            RefreshDataTags();
            dataTagBindingSource.ResetBindings(false);
        }

        /// <summary>
        /// Does nothing when no selection is running. Otherwise the selector is destroyed and the
        /// grid rebound, so the prompt icons and hover colour return to normal.
        /// </summary>
        private void DestroyPromptSelector()
        {
            if (promptSelector != null)
            {
                promptSelector.Destroy();
                promptSelector = null;

                dataTagBindingSource.ResetBindings(false);
            }
        }

        /// <summary>
        /// A tag that already has a prompt loses it and no selector starts. Otherwise a selector
        /// starts using the current document controller. Rebinding redraws the prompt column, which
        /// shows the edit icon on the current row while selecting.
        /// </summary>
        private void InitPromptSelector(DataTag dt)
        {
            if (dt.Prompt != null)
            {
                dt.Prompt = null;
            }
            else
                promptSelector = new PromptSelector(dt, docController);

            dataTagBindingSource.ResetBindings(false);
        }

    }
}
