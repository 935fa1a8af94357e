using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;

namespace VelveTia
{
    /// <summary>
    /// Shows one stored feedback, found by its Oid, read-only.
    /// </summary>
    public class ViewFeedback : Form
    {
        public ViewFeedback(int oid)
        {
            XPCollection feedback = new XPCollection();
            feedback.ObjectType = typeof(ProjectFeedback);
            feedback.Criteria = CriteriaOperator.Parse("Oid == ?", oid);
            ProjectFeedback projectFeedback = feedback.Cast<ProjectFeedback>().FirstOrDefault() ?? new ProjectFeedback();

            this.Text = "View Feedback";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ClientSize = new System.Drawing.Size(560, 420);

            TableLayoutPanel table = new TableLayoutPanel();
            table.Dock = DockStyle.Fill;
            table.ColumnCount = 2;
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 150));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            AddRow(table, "Feedback Type", projectFeedback.FeedbackType, false);
            AddRow(table, "Application Name", projectFeedback.ApplicationName, false);
            AddRow(table, "Communication Function", projectFeedback.CommunicationFunction, false);
            AddRow(table, "From Person", projectFeedback.FromPerson, false);
            AddRow(table, "To Person", projectFeedback.ToPerson, false);
            AddRow(table, "Feedback Date", projectFeedback.FeedbackDate, false);
            AddRow(table, "Feedback Time", projectFeedback.FeedbackTime, false);
            AddRow(table, "Feedback", projectFeedback.FeedbackContent, true);

            Button buttonClose = new Button();
            buttonClose.Text = "Close";
            buttonClose.Dock = DockStyle.Bottom;
            buttonClose.DialogResult = DialogResult.OK;
            this.AcceptButton = buttonClose;
            this.CancelButton = buttonClose;

            this.Controls.Add(table);
            this.Controls.Add(buttonClose);
        }

        private static void AddRow(TableLayoutPanel table, string caption, string value, bool multiline)
        {
            table.RowStyles.Add(multiline ? new RowStyle(SizeType.Percent, 100) : new RowStyle(SizeType.AutoSize));
            Label label = new Label();
            label.Text = caption;
            label.AutoSize = true;
            TextBox textBox = new TextBox();
            textBox.Name = "textBox" + caption.Replace(" ", "");
            textBox.Text = value;
            textBox.ReadOnly = true;
            textBox.Multiline = multiline;
            textBox.ScrollBars = multiline ? ScrollBars.Vertical : ScrollBars.None;
            textBox.Dock = DockStyle.Fill;
            table.Controls.Add(label);
            table.Controls.Add(textBox);
        }
    }
}
