using System;
using System.Drawing;
using System.Windows.Forms;
using ZendaRen.DataModel;
using Point = System.Drawing.Point;
using Size = System.Drawing.Size;

namespace ZendaRen.UI.Controls
{
    /// <summary>
    /// Advanced editing of one data field, the one named by SharedData.DataTagToEdit: its column
    /// name and what is captured from its element.
    /// </summary>
    public class EditDataTagPage : BasePage
    {
        private Label labelFieldName;
        private TextBox textBoxFieldName;
        private Label labelDataCaptureType;
        private ComboBox comboBoxDataCaptureType;
        private Label labelData;
        private TextBox textBoxData;
        private Button buttonSave;
        private Button buttonCancel;
        private DataTag dataTag;

        public EditDataTagPage()
        {
            InitializeComponent();
            comboBoxDataCaptureType.DataSource = Enum.GetValues(typeof(DataCaptureType));
        }

        private void InitializeComponent()
        {
            this.labelFieldName = new Label();
            this.textBoxFieldName = new TextBox();
            this.labelDataCaptureType = new Label();
            this.comboBoxDataCaptureType = new ComboBox();
            this.labelData = new Label();
            this.textBoxData = new TextBox();
            this.buttonSave = new Button();
            this.buttonCancel = new Button();
            this.panelTop.SuspendLayout();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            this.panelTop.Controls.Add(this.labelFieldName);
            this.panelTop.Controls.Add(this.textBoxFieldName);
            this.panelTop.Controls.Add(this.labelDataCaptureType);
            this.panelTop.Controls.Add(this.comboBoxDataCaptureType);
            this.panelTop.Controls.Add(this.labelData);
            this.panelTop.Controls.Add(this.textBoxData);
            this.panelButtons.Controls.Add(this.buttonSave);
            this.panelButtons.Controls.Add(this.buttonCancel);
            // 
            // labelFieldName
            // 
            this.labelFieldName.Location = new Point(18, 23);
            this.labelFieldName.Name = "labelFieldName";
            this.labelFieldName.Size = new Size(120, 17);
            this.labelFieldName.Text = "Column name:";
            // 
            // textBoxFieldName
            // 
            this.textBoxFieldName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.textBoxFieldName.Location = new Point(145, 20);
            this.textBoxFieldName.Name = "textBoxFieldName";
            this.textBoxFieldName.Size = new Size(326, 20);
            // 
            // labelDataCaptureType
            // 
            this.labelDataCaptureType.Location = new Point(18, 53);
            this.labelDataCaptureType.Name = "labelDataCaptureType";
            this.labelDataCaptureType.Size = new Size(120, 17);
            this.labelDataCaptureType.Text = "Capture:";
            // 
            // comboBoxDataCaptureType
            // 
            this.comboBoxDataCaptureType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxDataCaptureType.Location = new Point(145, 50);
            this.comboBoxDataCaptureType.Name = "comboBoxDataCaptureType";
            this.comboBoxDataCaptureType.Size = new Size(150, 21);
            this.toolTipBase.SetToolTip(this.comboBoxDataCaptureType, "The text, image, link or HTML of the element");
            // 
            // labelData
            // 
            this.labelData.Location = new Point(18, 83);
            this.labelData.Name = "labelData";
            this.labelData.Size = new Size(120, 17);
            this.labelData.Text = "Sample:";
            // 
            // textBoxData
            // 
            this.textBoxData.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.textBoxData.Location = new Point(145, 80);
            this.textBoxData.Multiline = true;
            this.textBoxData.Name = "textBoxData";
            this.textBoxData.ReadOnly = true;
            this.textBoxData.Size = new Size(326, 250);
            // 
            // buttonSave
            // 
            this.buttonSave.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.buttonSave.Image = global::ZendaRen.UI.Properties.Resources.accept;
            this.buttonSave.ImageAlign = ContentAlignment.MiddleLeft;
            this.buttonSave.Location = new Point(371, 7);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new Size(100, 23);
            this.buttonSave.Text = "Save";
            this.buttonSave.TextAlign = ContentAlignment.MiddleRight;
            this.buttonSave.Click += new EventHandler(this.buttonSave_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.buttonCancel.Image = global::ZendaRen.UI.Properties.Resources.cancel;
            this.buttonCancel.ImageAlign = ContentAlignment.MiddleLeft;
            this.buttonCancel.Location = new Point(265, 7);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(100, 23);
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.TextAlign = ContentAlignment.MiddleRight;
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
            // 
            // EditDataTagPage
            // 
            this.Name = "EditDataTagPage";
            this.panelTop.ResumeLayout(false);
            this.panelTop.PerformLayout();
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// A name that matches no tag leaves the fields empty and nothing to save.
        /// </summary>
        public override void OnAttach()
        {
            dataTag = this.SharedData.SiteLayout.DataTags.Find(dt => dt.FieldName == this.SharedData.DataTagToEdit);
            buttonSave.Enabled = dataTag != null;
            textBoxFieldName.Text = dataTag == null ? "" : dataTag.FieldName;
            textBoxData.Text = dataTag == null ? "" : dataTag.ProcessedData;
            if (dataTag != null)
            {
                comboBoxDataCaptureType.SelectedItem = dataTag.DataCaptureType;
            }
            base.OnAttach();
        }

        public override void OnDettach()
        {
            this.SharedData.DataTagToEdit = null;
            dataTag = null;
            base.OnDettach();
        }

        private void buttonSave_Click(object sender, EventArgs e)
        {
            try
            {
                string fieldName = textBoxFieldName.Text.Trim();
                if (fieldName.Length > 0)
                {
                    dataTag.FieldName = fieldName;
                }
                dataTag.DataCaptureType = (DataCaptureType)comboBoxDataCaptureType.SelectedItem;
                SetPage(PageType.MarkDataFields);
            }
            catch (Exception ex)
            {
                ShowException(ex);
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            SetPage(PageType.MarkDataFields);
        }
    }
}
