using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace VelveTia
{
    /// <summary>
    /// The add-on's dialogs: a caption and a box per value, with Save and Cancel (or Close when it
    /// only shows). Save stores what was entered and closes the dialog.
    /// </summary>
    public class EntryForm : Form
    {
        private readonly TableLayoutPanel table = new TableLayoutPanel();

        public EntryForm(string title, bool canSave)
        {
            this.Text = title;
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ClientSize = new Size(600, 480);

            this.table.Dock = DockStyle.Fill;
            this.table.AutoScroll = true;
            this.table.ColumnCount = 2;
            this.table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 160));
            this.table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));

            FlowLayoutPanel buttons = new FlowLayoutPanel();
            buttons.Dock = DockStyle.Bottom;
            buttons.FlowDirection = FlowDirection.RightToLeft;
            buttons.AutoSize = true;
            Button buttonClose = new Button();
            buttonClose.Name = "buttonClose";
            buttonClose.Text = canSave ? "Cancel" : "Close";
            buttonClose.DialogResult = DialogResult.Cancel;
            this.CancelButton = buttonClose;
            buttons.Controls.Add(buttonClose);
            if (canSave)
            {
                Button buttonSave = new Button();
                buttonSave.Name = "buttonSave";
                buttonSave.Text = "Save";
                buttonSave.Click += (sender, e) =>
                {
                    this.Save();
                    this.DialogResult = DialogResult.OK;
                };
                buttons.Controls.Add(buttonSave);
            }

            this.Controls.Add(this.table);
            this.Controls.Add(buttons);
        }

        /// <summary>
        /// What the last command saved of the page: the selection's HTML.
        /// </summary>
        public static string SavedSelection()
        {
            string file = InformationHelper.InformationDirectory + "\\DataToAnalyze.html";
            return File.Exists(file) ? File.ReadAllText(file) : string.Empty;
        }

        /// <summary>
        /// Adds the page that the selection comes from and the selection itself, read-only.
        /// </summary>
        protected void AddSelection(string documentType)
        {
            this.AddText("Document", documentType, false, true);
            this.AddText("Page Title", AnalysisHelper.ProjectName, false, true);
            this.AddText("Page Address", AnalysisHelper.FileName, false, true);
            this.AddText("Selection", SavedSelection(), true, true);
        }

        protected TextBox AddText(string caption, string value, bool multiline, bool readOnly)
        {
            TextBox textBox = new TextBox();
            textBox.Text = value;
            textBox.ReadOnly = readOnly;
            textBox.Multiline = multiline;
            textBox.ScrollBars = multiline ? ScrollBars.Vertical : ScrollBars.None;
            if (multiline)
                textBox.Height = 80;
            this.AddRow(caption, textBox);
            return textBox;
        }

        protected NumericUpDown AddNumber(string caption, decimal value)
        {
            NumericUpDown number = new NumericUpDown();
            number.Maximum = 65535;
            number.Value = value;
            this.AddRow(caption, number);
            return number;
        }

        protected CheckBox AddCheck(string caption, bool value)
        {
            CheckBox checkBox = new CheckBox();
            checkBox.Checked = value;
            this.AddRow(caption, checkBox);
            return checkBox;
        }

        /// <summary>
        /// Stores what was entered; the dialogs that save override it.
        /// </summary>
        protected virtual void Save()
        {
        }

        private void AddRow(string caption, Control box)
        {
            Label label = new Label();
            label.Text = caption;
            label.AutoSize = true;
            box.Name = "box" + caption.Replace(" ", "");
            box.Dock = DockStyle.Fill;
            this.table.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            this.table.Controls.Add(label);
            this.table.Controls.Add(box);
        }
    }
}
