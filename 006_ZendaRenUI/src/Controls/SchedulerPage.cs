using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using ZendaRen.DataAccess;

namespace ZendaRen.UI.Controls
{
    /// <summary>
    /// Schedules the data collection of the current layout as a daily task of the Windows task
    /// scheduler: the task runs this program with "collect", the layout file and the file that
    /// receives the rows, both kept in the data folder under the task's name.
    /// </summary>
    public class SchedulerPage : BasePage
    {
        private Label labelTaskName;
        private TextBox textBoxTaskName;
        private Label labelStart;
        private DateTimePicker dateTimePickerStart;
        private Label labelInterval;
        private NumericUpDown numericInterval;
        private Label labelDays;
        private Button buttonSchedule;
        private Button buttonCancel;

        public SchedulerPage()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.labelTaskName = new Label();
            this.textBoxTaskName = new TextBox();
            this.labelStart = new Label();
            this.dateTimePickerStart = new DateTimePicker();
            this.labelInterval = new Label();
            this.numericInterval = new NumericUpDown();
            this.labelDays = new Label();
            this.buttonSchedule = new Button();
            this.buttonCancel = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.numericInterval)).BeginInit();
            this.panelTop.SuspendLayout();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            this.panelTop.Controls.Add(this.labelTaskName);
            this.panelTop.Controls.Add(this.textBoxTaskName);
            this.panelTop.Controls.Add(this.labelStart);
            this.panelTop.Controls.Add(this.dateTimePickerStart);
            this.panelTop.Controls.Add(this.labelInterval);
            this.panelTop.Controls.Add(this.numericInterval);
            this.panelTop.Controls.Add(this.labelDays);
            this.panelButtons.Controls.Add(this.buttonSchedule);
            this.panelButtons.Controls.Add(this.buttonCancel);
            // 
            // labelTaskName
            // 
            this.labelTaskName.Location = new Point(18, 23);
            this.labelTaskName.Name = "labelTaskName";
            this.labelTaskName.Size = new Size(120, 17);
            this.labelTaskName.Text = "Task name:";
            // 
            // textBoxTaskName
            // 
            this.textBoxTaskName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.textBoxTaskName.Location = new Point(145, 20);
            this.textBoxTaskName.Name = "textBoxTaskName";
            this.textBoxTaskName.Size = new Size(326, 20);
            // 
            // labelStart
            // 
            this.labelStart.Location = new Point(18, 53);
            this.labelStart.Name = "labelStart";
            this.labelStart.Size = new Size(120, 17);
            this.labelStart.Text = "First run:";
            // 
            // dateTimePickerStart
            // 
            this.dateTimePickerStart.CustomFormat = "yyyy-MM-dd HH:mm";
            this.dateTimePickerStart.Format = DateTimePickerFormat.Custom;
            this.dateTimePickerStart.Location = new Point(145, 50);
            this.dateTimePickerStart.Name = "dateTimePickerStart";
            this.dateTimePickerStart.Size = new Size(150, 20);
            // 
            // labelInterval
            // 
            this.labelInterval.Location = new Point(18, 83);
            this.labelInterval.Name = "labelInterval";
            this.labelInterval.Size = new Size(120, 17);
            this.labelInterval.Text = "Run every:";
            // 
            // numericInterval
            // 
            this.numericInterval.Location = new Point(145, 80);
            this.numericInterval.Maximum = new decimal(new int[] { 365, 0, 0, 0 });
            this.numericInterval.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericInterval.Name = "numericInterval";
            this.numericInterval.Size = new Size(60, 20);
            this.numericInterval.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // labelDays
            // 
            this.labelDays.Location = new Point(210, 83);
            this.labelDays.Name = "labelDays";
            this.labelDays.Size = new Size(60, 17);
            this.labelDays.Text = "days";
            // 
            // buttonSchedule
            // 
            this.buttonSchedule.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.buttonSchedule.Image = global::ZendaRen.UI.Properties.Resources.clock_add;
            this.buttonSchedule.ImageAlign = ContentAlignment.MiddleLeft;
            this.buttonSchedule.Location = new Point(371, 7);
            this.buttonSchedule.Name = "buttonSchedule";
            this.buttonSchedule.Size = new Size(100, 23);
            this.buttonSchedule.Text = "Schedule";
            this.buttonSchedule.TextAlign = ContentAlignment.MiddleRight;
            this.toolTipBase.SetToolTip(this.buttonSchedule, "Add the task to the Windows task scheduler");
            this.buttonSchedule.Click += new EventHandler(this.buttonSchedule_Click);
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
            // SchedulerPage
            // 
            this.Name = "SchedulerPage";
            ((System.ComponentModel.ISupportInitialize)(this.numericInterval)).EndInit();
            this.panelTop.ResumeLayout(false);
            this.panelTop.PerformLayout();
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        public override void OnAttach()
        {
            textBoxTaskName.Text = this.SharedData.SiteLayout.HostUrl;
            dateTimePickerStart.Value = DateTime.Now.AddHours(1);
            base.OnAttach();
        }

        private void buttonSchedule_Click(object sender, EventArgs e)
        {
            try
            {
                ScheduleTask();
                CloseDataWizard();
            }
            catch (Exception ex)
            {
                ShowException(ex);
            }
        }

        private void ScheduleTask()
        {
            string name = textBoxTaskName.Text.Trim();
            foreach (char c in Path.GetInvalidFileNameChars())
            {
                name = name.Replace(c, '_');
            }
            string layoutFile = Path.Combine(FileSystem.DataFolder, name + ".layout.json");
            string dataFile = Path.Combine(FileSystem.DataFolder, name + ".data.json");
            JavaScriptSerializer serializer = new JavaScriptSerializer { MaxJsonLength = int.MaxValue };
            FileSystem.WriteText(layoutFile, serializer.Serialize(this.SharedData.SiteLayout));

            // The task starts this program, ZendaRen.Scraper.exe, which also runs the wizard.
            TaskToSchedule task = new TaskToSchedule()
            {
                Name = name,
                Command = new Uri(Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath,
                Arguments = "\"collect\" \"" + layoutFile + "\" \"" + dataFile + "\"",
                StartDateTime = dateTimePickerStart.Value,
                Interval = (short)numericInterval.Value
            };
            Log.WriteLine("Scheduling task " + task.Name + ": " + task.Command + " " + task.Arguments);
            new TaskSchedulerAccess().AddTask(task);
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.HostPanel.GoBack(this);
        }
    }
}
