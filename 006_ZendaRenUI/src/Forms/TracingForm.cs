using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ZendaRen.DataAccess;

namespace ZendaRen.UI.Forms
{
    /// <summary>
    /// The application log window: the lines of the log file, which Refresh reads again and
    /// Clear empties.
    /// </summary>
    public class TracingForm : Form
    {
        private TextBox textBoxLog;
        private Button buttonRefresh;
        private Button buttonClear;

        public TracingForm()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.textBoxLog = new TextBox();
            this.buttonRefresh = new Button();
            this.buttonClear = new Button();
            this.SuspendLayout();
            // 
            // textBoxLog
            // 
            this.textBoxLog.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.textBoxLog.BackColor = Color.White;
            this.textBoxLog.Location = new Point(8, 8);
            this.textBoxLog.Multiline = true;
            this.textBoxLog.Name = "textBoxLog";
            this.textBoxLog.ReadOnly = true;
            this.textBoxLog.ScrollBars = ScrollBars.Both;
            this.textBoxLog.Size = new Size(568, 316);
            this.textBoxLog.WordWrap = false;
            // 
            // buttonRefresh
            // 
            this.buttonRefresh.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonRefresh.Image = global::ZendaRen.UI.Properties.Resources.refresh;
            this.buttonRefresh.ImageAlign = ContentAlignment.MiddleLeft;
            this.buttonRefresh.Location = new Point(476, 332);
            this.buttonRefresh.Name = "buttonRefresh";
            this.buttonRefresh.Size = new Size(100, 23);
            this.buttonRefresh.Text = "Refresh";
            this.buttonRefresh.Click += new EventHandler(this.buttonRefresh_Click);
            // 
            // buttonClear
            // 
            this.buttonClear.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonClear.Image = global::ZendaRen.UI.Properties.Resources.delete;
            this.buttonClear.ImageAlign = ContentAlignment.MiddleLeft;
            this.buttonClear.Location = new Point(370, 332);
            this.buttonClear.Name = "buttonClear";
            this.buttonClear.Size = new Size(100, 23);
            this.buttonClear.Text = "Clear";
            this.buttonClear.Click += new EventHandler(this.buttonClear_Click);
            // 
            // TracingForm
            // 
            this.ClientSize = new Size(584, 362);
            this.Controls.Add(this.textBoxLog);
            this.Controls.Add(this.buttonRefresh);
            this.Controls.Add(this.buttonClear);
            this.Name = "TracingForm";
            this.Text = ProductInfo.ProductName + " Log";
            this.Load += new EventHandler(this.TracingForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void TracingForm_Load(object sender, EventArgs e)
        {
            ShowLog();
        }

        private void ShowLog()
        {
            textBoxLog.Text = File.Exists(Log.FileName) ? FileSystem.ReadText(Log.FileName) : "";
            textBoxLog.Select(textBoxLog.TextLength, 0);
            textBoxLog.ScrollToCaret();
        }

        private void buttonRefresh_Click(object sender, EventArgs e)
        {
            ShowLog();
        }

        private void buttonClear_Click(object sender, EventArgs e)
        {
            Log.Clear();
            ShowLog();
        }
    }
}
