/*
 * A paper-size and orientation settings panel built on ADXIEBar. Loading fills the combo box with
 * nine fixed paper names and then calls GetSettingsFromRegistry. Changing the combo box or either
 * radio button enables the save button. Saving calls SaveSettingsToRegistry, disables the button
 * and hides the bar. The license button hands off to modSaveToMHT.
 */
using System.Drawing;
using System.Windows.Forms;
using ObroVik.IE;
using System;

namespace DocumentExporterIE
{
	
	[System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("98B1071E-3F73-40C1-9F04-256AE8C7B5DF")]
    public partial class DEIE_bar : ADXIEBar
    {
        internal Label Label1;
        internal ComboBox cboPaperSize;
        internal GroupBox GroupBox1;
        internal RadioButton rbLandscape;
        internal RadioButton rbPortrait;
        internal Button cmdSave;
        internal Button cmdRegister;
        private System.ComponentModel.IContainer components;

        public DEIE_bar()
            : base()
        {
            // The handler is attached before InitializeComponent, but the paper list is only
            // filled when Load fires, after every control exists.
            this.Load += new EventHandler(DEIE_bar_Load);

            InitializeComponent();

        }
        public DEIE_bar(System.Int32 mode)
            : base(mode)
        {
            this.Load += new EventHandler(DEIE_bar_Load);
            InitializeComponent();
        }
        private void InitializeComponent()
        {
            cboPaperSize = new ComboBox();
            Label1 = new Label();
            GroupBox1 = new GroupBox();
            rbLandscape = new RadioButton();
            rbPortrait = new RadioButton();
            cmdSave = new Button();
            cmdRegister = new Button();
            GroupBox1.SuspendLayout();
            this.SuspendLayout();
            // cboPaperSize
            cboPaperSize.DropDownStyle = ComboBoxStyle.DropDownList;
            cboPaperSize.FormattingEnabled = true;
            cboPaperSize.Location = new Point(7, 31);
            cboPaperSize.Name = "cboPaperSize";
            cboPaperSize.Size = new Size(197, 21);
            cboPaperSize.TabIndex = 0;
            cboPaperSize.SelectedIndexChanged += new EventHandler(cboPaperSize_SelectedIndexChanged);
            // Label1
            Label1.AutoSize = true;
            Label1.Location = new Point(7, 12);
            Label1.Name = "Label1";
            Label1.Size = new Size(58, 13);
            Label1.TabIndex = 1;
            Label1.Text = "Paper Size";
            // GroupBox1
            GroupBox1.Controls.Add(rbLandscape);
            GroupBox1.Controls.Add(rbPortrait);
            GroupBox1.Location = new Point(10, 58);
            GroupBox1.Name = "GroupBox1";
            GroupBox1.Size = new Size(194, 72);
            GroupBox1.TabIndex = 2;
            GroupBox1.TabStop = false;
            GroupBox1.Text = "Orientation";
            // rbLandscape
            rbLandscape.AutoSize = true;
            rbLandscape.Location = new Point(11, 42);
            rbLandscape.Name = "rbLandscape";
            rbLandscape.Size = new Size(78, 17);
            rbLandscape.TabIndex = 1;
            rbLandscape.TabStop = true;
            rbLandscape.Text = "Landscape";
            rbLandscape.UseVisualStyleBackColor = true;
            rbLandscape.CheckedChanged += new EventHandler(rbLandscape_CheckedChanged);
            // rbPortrait
            rbPortrait.AutoSize = true;
            rbPortrait.Location = new Point(11, 22);
            rbPortrait.Name = "rbPortrait";
            rbPortrait.Size = new Size(58, 17);
            rbPortrait.TabIndex = 0;
            rbPortrait.TabStop = true;
            rbPortrait.Text = "Portrait";
            rbPortrait.UseVisualStyleBackColor = true;
            rbPortrait.CheckedChanged += new EventHandler(rbPortrait_CheckedChanged);
            // cmdSave
            cmdSave.Location = new Point(96, 139);
            cmdSave.Name = "cmdSave";
            cmdSave.Size = new Size(107, 25);
            cmdSave.TabIndex = 3;
            cmdSave.Text = "Save Setings";
            cmdSave.UseVisualStyleBackColor = true;
            cmdSave.Click += new EventHandler(cmdSave_Click);
            // cmdRegister
            cmdRegister.Location = new Point(96, 180);
            cmdRegister.Name = "cmdRegister";
            cmdRegister.Size = new Size(106, 29);
            cmdRegister.TabIndex = 4;
            cmdRegister.Text = "License ...";
            cmdRegister.UseVisualStyleBackColor = true;
            cmdRegister.Click += new EventHandler(cmdRegister_Click);
            // DEIE_bar
            this.AutoScaleDimensions = new SizeF(96f, 96f);
            this.BackColor = Color.Transparent;
            this.Controls.Add(cmdRegister);
            this.Controls.Add(cboPaperSize);
            this.Controls.Add(cmdSave);
            this.Controls.Add(GroupBox1);
            this.Controls.Add(Label1);
            this.Name = "DEIE_bar";
            this.Size = new Size(215, 401);
            GroupBox1.ResumeLayout(false);
            GroupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        public SHDocVw.WebBrowser IEApp
        {
            get
            {
                // This is a direct cast of the base object, so a non-null IEObj of another type
                // throws InvalidCastException.
                return (SHDocVw.WebBrowser)IEObj;
            }
        }
        public mshtml.HTMLDocument HTMLDocument
        {
            get
            {
                return (mshtml.HTMLDocument)HTMLDocumentObj;
            }
        }
        private void DEIE_bar_Load(object sender, EventArgs e)
        {
            cboPaperSize.Items.Add("Letter");
            cboPaperSize.Items.Add("Tabloid");
            cboPaperSize.Items.Add("Ledger");
            cboPaperSize.Items.Add("Legal");
            cboPaperSize.Items.Add("Executive");
            cboPaperSize.Items.Add("A3");
            cboPaperSize.Items.Add("A4");
            cboPaperSize.Items.Add("11 x 17");
            cboPaperSize.Items.Add("10 x 14");

            // This runs after all nine items are added, so the list is complete while settings are
            // read.
            GetSettingsFromRegistry();

        }
        private void cmdSave_Click(object sender, EventArgs e)
        {
            SaveSettingsToRegistry();
            // The button stays disabled until one of the change handlers below enables it again.
            cmdSave.Enabled = false;
            this.Hide();
        }
        private void cboPaperSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            cmdSave.Enabled = true;
        }

        private void rbPortrait_CheckedChanged(object sender, EventArgs e)
        {
            cmdSave.Enabled = true;
        }

        private void rbLandscape_CheckedChanged(object sender, EventArgs e)
        {
            cmdSave.Enabled = true;
        }

        private void cmdRegister_Click(object sender, EventArgs e)
        {
            modSaveToMHT.DisplayLicenseInfo();
        }

        public override System.ComponentModel.IContainer GetContainer()
        {
            // The container is created on the first call, and later calls return that same
            // instance.
            if (components == null)
            {
                components = new System.ComponentModel.Container();
            }
            return components;
        }
    }
}
