/*
 * Runs a tray-resident settings window that logs the user in to a telephony service and decides
 * what happens on inbound calls. The constructor loads saved settings from the current user's
 * registry, seeds a per-user copy of daemon.xml on first run, and reads the default and custom web
 * page lists from the XML files. Startup then attempts an automatic login when passwords are
 * remembered, fills the web page list and starts a background update checker. Calls from other
 * threads (login status, extension choice, inbound calls) are moved onto the UI thread with Invoke
 * or BeginInvoke. Closing the window normally only hides it; the Exit menu item sets a flag so
 * that FormClosing shuts down the popup, HTTP listener, CTI session and logger.
 */
namespace Click2Pop8x8
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Reflection;
    using System.Text;
    using System.Threading;
    using System.Web;
    using System.Windows.Forms;
    using System.Xml;
    using Microsoft.Win32;
    using Click2Pop8x8.Properties;

    internal class ConfigurationForm : Form
    {
        private IContainer components;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.NotifyIcon notifyIcon1;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemConfigure;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemExit;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemAbout;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.ToolStripProgressBar toolStripProgressBar1;
        private ToolStripMenuItem toolStripMenuItemLoginLogout;
        private ToolStripSeparator toolStripSeparator2;
        private GroupBox groupBoxInboundCalls;
        private CheckBox checkBoxOpenBrowser;
        private CheckBox checkBoxShowPopup;
        private GroupBox groupBox1;
        private Panel groupBox8x8;
        private TextBox textBox8x8CrmUsername;
        private Label label8x8CrmUsername;
        private ComboBox comboBoxNetwork;
        private Label label8x8CrmPassword;
        private CheckBox checkBoxRememberPassword;
        private TextBox textBox8x8CrmPassword;
        private Button buttonLoginLogout;
        private ComboBox comboBoxOpenBrowser;
        private Label labelNetwork;
        private CheckBox checkBoxCustomize;
        private Label labelWebPage;
        private ComboBox comboBoxWebPage;
        private Panel panelURL;
        private Label labelCallerName;
        private TextBox textBoxCallerName;
        private Label labelCallerNumber;
        private TextBox textBoxCallerNumber;
        private Label labelURL;
        private TextBox textBoxURL;
        private ToolStripComboBox toolStripComboBoxLogLevel;
        private Button buttonReset;
        /// <summary>
        /// Per-user XML holding the user's edited web page entries; saveCustomToFile and
        /// SaveCustomWebPages both rewrite it.
        /// </summary>
        private static readonly string customWebPagesFile = Program.AppDataPath + "customWebPages.xml";
        /// <summary>
        /// Per-user copy of daemon.xml; on first run the constructor copies it from the current
        /// working directory, and it supplies the default web pages.
        /// </summary>
        private static readonly string daemonFile = Program.AppDataPath + "daemon.xml";
        /// <summary>
        /// Read from the registry and toggled by the fixed unlock credentials; when true, the
        /// network selector is shown and the network value is loaded and saved.
        /// </summary>
        private bool unlocked = false;
        /// <summary>
        /// Honoured only when unlocked; otherwise it keeps its default value and InitPbxData falls
        /// through to the production server.
        /// </summary>
        private NetworkType network;
        /// <summary>
        /// Which icon the blink timer shows next; reset to false whenever the login status changes.
        /// </summary>
        private bool iconInverted = false;
        /// <summary>
        /// Lets FormClosing tell the Exit menu item apart from the window's close box, which only
        /// hides the form.
        /// </summary>
        private bool exitClicked = false;
        private bool rememberPasswords = true;
        private string crmUsername = "";
        private string crmPassword = "";
        private string ipbxName  = "";
        private string serverIpAddress = "";
        private string ipbxPassword = "";
        private string extensionNumber = "";
        private string voicemailPassword = "";
        private ExtensionForm extensionForm;
        /// <summary>
        /// The last status applied by UpdateLoginStatusMethod, without the extension suffix;
        /// Connected, the login button enabling and the repeat check all compare against it.
        /// </summary>
        private string loginStatus = "";
        private PopupForm popupForm = new PopupForm();
        /// <summary>
        /// Guards webPagesCustom and the combo and text boxes filled from it; the UI thread
        /// re-enters it during handlers, which Monitor allows.
        /// </summary>
        private object webPagesLock = new object();
        private Thread updateCheckingThread = null;
        /// <summary>
        /// Static so other classes can read the loaded XML; loaded once in the constructor.
        /// </summary>
        public static XmlDocument daemonDoc = null;
        /// <summary>
        /// Reloaded from disk on every web page selection change and saved by saveCustomToFile.
        /// </summary>
        public static XmlDocument customWebPagesDoc = null;
        /// <summary>
        /// The default entries from daemon.xml; Reset and the Customize checkbox copy from it by
        /// index.
        /// </summary>
        private WebPage[] webPagesDefault = new WebPage[0];
        /// <summary>
        /// The entries shown in the web page combo; their order must match the combo items, because
        /// indexes are used directly.
        /// </summary>
        private WebPage[] webPagesCustom = new WebPage[0];
        /// <summary>
        /// Cached page list from the last successful update check; defaultUrl reuses it when a new
        /// check returns null.
        /// </summary>
        private WebPage[] webPagesDefaultUrl = new WebPage[0];
        /// <summary>
        /// Name of the currently selected page; it is the key used to write text box edits back
        /// into the custom XML.
        /// </summary>
        private string webPageSelectedName = "";
        /// <summary>
        /// Volatile because the LogLevel property may be read from threads other than the UI thread
        /// that sets it.
        /// </summary>
        private volatile int logLevel = 0;
        private delegate void SetControlPropertyThreadSafeDelegate(Control control, string propertyName, object propertyValue);

        /// <summary>
        /// The order matters: controls must exist before LoadInfoFromRegistry writes to them, and
        /// InitializeForm then copies the loaded fields into the login boxes. The open-browser
        /// index is set to 0 first so that it keeps a valid value when the registry value is
        /// missing.
        /// </summary>
        public ConfigurationForm()
        {
            InitializeComponent();
            this.Text = Program.DisplayName;
            comboBoxOpenBrowser.SelectedIndex = 0;
            toolStripComboBoxLogLevel.SelectedIndex = logLevel;
            LoadInfoFromRegistry();
            InitializeForm();
            // On first run, the bundled daemon.xml is copied and the custom list is built from it
            // before the custom file is loaded; on later runs, both files are read as they are.
            if (!System.IO.File.Exists(daemonFile))
            {
                System.IO.File.Copy(Environment.CurrentDirectory + "\\daemon.xml", daemonFile);
                daemonDoc = Utilities.loadXMLDocument(daemonFile);
                webPagesCustom = Utilities.CreateCustomeWebPagesXML(daemonDoc);
                customWebPagesDoc = Utilities.loadXMLDocument(customWebPagesFile);
            }
            else
            {
                daemonDoc = Utilities.loadXMLDocument(daemonFile);
                customWebPagesDoc = Utilities.loadXMLDocument(customWebPagesFile);

                webPagesCustom = Utilities.GetWebPages(customWebPagesDoc, "/webPages/webPage");
            }
            // Defaults always come from daemon.xml, whichever branch ran.
            webPagesDefault = Utilities.GetWebPages(daemonDoc, "/daemon/webPages/webPage");
            // Stops HTTP requests made through ServicePointManager from sending an Expect:
            // 100-continue header and waiting for the interim response.
            System.Net.ServicePointManager.Expect100Continue = false;
            // Constructed only for its side effect; the reference is not kept.
            new configurationFormInstance(this);
        }
        #region Components
        /// <summary>
        /// Disposes the designer container, which owns the tray icon, context menu, timer and error
        /// provider.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. The tray menu's login item shares the button's click handler, and the
        /// button's Enabled and Text changes are mirrored onto that item. The 500 ms timer drives
        /// icon blinking, the URL panel starts hidden until Customize is checked, and the log level
        /// combo and its separators start hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigurationForm));
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripProgressBar1 = new System.Windows.Forms.ToolStripProgressBar();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemConfigure = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripComboBoxLogLevel = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemLoginLogout = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemExit = new System.Windows.Forms.ToolStripMenuItem();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.groupBoxInboundCalls = new System.Windows.Forms.GroupBox();
            this.buttonReset = new System.Windows.Forms.Button();
            this.panelURL = new System.Windows.Forms.Panel();
            this.labelCallerName = new System.Windows.Forms.Label();
            this.textBoxCallerName = new System.Windows.Forms.TextBox();
            this.labelCallerNumber = new System.Windows.Forms.Label();
            this.textBoxCallerNumber = new System.Windows.Forms.TextBox();
            this.labelURL = new System.Windows.Forms.Label();
            this.textBoxURL = new System.Windows.Forms.TextBox();
            this.checkBoxCustomize = new System.Windows.Forms.CheckBox();
            this.labelWebPage = new System.Windows.Forms.Label();
            this.comboBoxWebPage = new System.Windows.Forms.ComboBox();
            this.comboBoxOpenBrowser = new System.Windows.Forms.ComboBox();
            this.checkBoxOpenBrowser = new System.Windows.Forms.CheckBox();
            this.checkBoxShowPopup = new System.Windows.Forms.CheckBox();
            this.buttonLoginLogout = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox8x8 = new System.Windows.Forms.Panel();
            this.labelNetwork = new System.Windows.Forms.Label();
            this.textBox8x8CrmUsername = new System.Windows.Forms.TextBox();
            this.label8x8CrmUsername = new System.Windows.Forms.Label();
            this.comboBoxNetwork = new System.Windows.Forms.ComboBox();
            this.label8x8CrmPassword = new System.Windows.Forms.Label();
            this.checkBoxRememberPassword = new System.Windows.Forms.CheckBox();
            this.textBox8x8CrmPassword = new System.Windows.Forms.TextBox();
            this.statusStrip1.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.groupBoxInboundCalls.SuspendLayout();
            this.panelURL.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox8x8.SuspendLayout();
            this.SuspendLayout();
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1,
            this.toolStripProgressBar1});
            this.statusStrip1.Location = new System.Drawing.Point(0, 237);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(577, 22);
            this.statusStrip1.SizingGrip = false;
            this.statusStrip1.TabIndex = 300;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(0, 17);
            // 
            // toolStripProgressBar1
            // 
            this.toolStripProgressBar1.Name = "toolStripProgressBar1";
            this.toolStripProgressBar1.Size = new System.Drawing.Size(100, 16);
            this.toolStripProgressBar1.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.toolStripProgressBar1.Visible = false;
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.DefaultExt = "log";
            this.saveFileDialog1.FileName = "Click2Pop8x8.log";
            this.saveFileDialog1.Filter = "Log Files (*.log)|*.log";
            this.saveFileDialog1.Title = "Save Log As";
            // 
            // notifyIcon1
            // 
            this.notifyIcon1.ContextMenuStrip = this.contextMenuStrip1;
            this.notifyIcon1.Text = "notifyIcon1";
            this.notifyIcon1.Visible = true;
            this.notifyIcon1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.notifyIcon1_MouseClick);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemConfigure,
            this.toolStripMenuItemAbout,
            this.toolStripSeparator2,
            this.toolStripComboBoxLogLevel,
            this.toolStripSeparator1,
            this.toolStripMenuItemLoginLogout,
            this.toolStripMenuItemExit});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.ShowImageMargin = false;
            this.contextMenuStrip1.ShowItemToolTips = false;
            this.contextMenuStrip1.Size = new System.Drawing.Size(157, 131);
            // 
            // toolStripMenuItemConfigure
            // 
            this.toolStripMenuItemConfigure.Name = "toolStripMenuItemConfigure";
            this.toolStripMenuItemConfigure.Size = new System.Drawing.Size(156, 22);
            this.toolStripMenuItemConfigure.Text = "Configure...";
            this.toolStripMenuItemConfigure.Click += new System.EventHandler(this.toolStripMenuItemConfigure_Click);
            // 
            // toolStripMenuItemAbout
            // 
            this.toolStripMenuItemAbout.Name = "toolStripMenuItemAbout";
            this.toolStripMenuItemAbout.Size = new System.Drawing.Size(156, 22);
            this.toolStripMenuItemAbout.Text = "About...";
            this.toolStripMenuItemAbout.Click += new System.EventHandler(this.toolStripMenuItemAbout_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(153, 6);
            this.toolStripSeparator2.Visible = false;
            // 
            // toolStripComboBoxLogLevel
            // 
            this.toolStripComboBoxLogLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.toolStripComboBoxLogLevel.DropDownWidth = 121;
            this.toolStripComboBoxLogLevel.Items.AddRange(new object[] {
            "Log Level: Low",
            "Log Level: Med",
            "Log Level: High"});
            this.toolStripComboBoxLogLevel.MaxDropDownItems = 3;
            this.toolStripComboBoxLogLevel.Name = "toolStripComboBoxLogLevel";
            this.toolStripComboBoxLogLevel.Size = new System.Drawing.Size(121, 23);
            this.toolStripComboBoxLogLevel.Visible = false;
            this.toolStripComboBoxLogLevel.SelectedIndexChanged += new System.EventHandler(this.toolStripComboBoxLogLevel_SelectedIndexChanged);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(153, 6);
            this.toolStripSeparator1.Visible = false;
            // 
            // toolStripMenuItemLoginLogout
            // 
            this.toolStripMenuItemLoginLogout.Name = "toolStripMenuItemLoginLogout";
            this.toolStripMenuItemLoginLogout.Size = new System.Drawing.Size(156, 22);
            this.toolStripMenuItemLoginLogout.Text = "Log In";
            this.toolStripMenuItemLoginLogout.Click += new System.EventHandler(this.buttonLoginLogout_Click);
            // 
            // toolStripMenuItemExit
            // 
            this.toolStripMenuItemExit.Name = "toolStripMenuItemExit";
            this.toolStripMenuItemExit.Size = new System.Drawing.Size(156, 22);
            this.toolStripMenuItemExit.Text = "Exit";
            this.toolStripMenuItemExit.Click += new System.EventHandler(this.toolStripMenuItemExit_Click);
            // 
            // timer1
            // 
            this.timer1.Interval = 500;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // errorProvider1
            // 
            this.errorProvider1.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.AlwaysBlink;
            this.errorProvider1.ContainerControl = this;
            // 
            // groupBoxInboundCalls
            // 
            this.groupBoxInboundCalls.Controls.Add(this.buttonReset);
            this.groupBoxInboundCalls.Controls.Add(this.panelURL);
            this.groupBoxInboundCalls.Controls.Add(this.checkBoxCustomize);
            this.groupBoxInboundCalls.Controls.Add(this.labelWebPage);
            this.groupBoxInboundCalls.Controls.Add(this.comboBoxWebPage);
            this.groupBoxInboundCalls.Controls.Add(this.comboBoxOpenBrowser);
            this.groupBoxInboundCalls.Controls.Add(this.checkBoxOpenBrowser);
            this.groupBoxInboundCalls.Controls.Add(this.checkBoxShowPopup);
            this.groupBoxInboundCalls.Location = new System.Drawing.Point(216, 12);
            this.groupBoxInboundCalls.Name = "groupBoxInboundCalls";
            this.groupBoxInboundCalls.Size = new System.Drawing.Size(349, 210);
            this.groupBoxInboundCalls.TabIndex = 200;
            this.groupBoxInboundCalls.TabStop = false;
            this.groupBoxInboundCalls.Text = "Inbound calls";
            // 
            // buttonReset
            // 
            this.buttonReset.Location = new System.Drawing.Point(248, 17);
            this.buttonReset.Name = "buttonReset";
            this.buttonReset.Size = new System.Drawing.Size(75, 23);
            this.buttonReset.TabIndex = 301;
            this.buttonReset.Text = "Reset";
            this.buttonReset.UseVisualStyleBackColor = true;
            this.buttonReset.Click += new System.EventHandler(this.buttonReset_Click);
            // 
            // panelURL
            // 
            this.panelURL.Controls.Add(this.labelCallerName);
            this.panelURL.Controls.Add(this.textBoxCallerName);
            this.panelURL.Controls.Add(this.labelCallerNumber);
            this.panelURL.Controls.Add(this.textBoxCallerNumber);
            this.panelURL.Controls.Add(this.labelURL);
            this.panelURL.Controls.Add(this.textBoxURL);
            this.panelURL.Location = new System.Drawing.Point(3, 73);
            this.panelURL.Name = "panelURL";
            this.panelURL.Size = new System.Drawing.Size(337, 77);
            this.panelURL.TabIndex = 204;
            this.panelURL.Visible = false;
            // 
            // labelCallerName
            // 
            this.labelCallerName.AutoSize = true;
            this.labelCallerName.Location = new System.Drawing.Point(40, 54);
            this.labelCallerName.Name = "labelCallerName";
            this.labelCallerName.Size = new System.Drawing.Size(120, 13);
            this.labelCallerName.TabIndex = 209;
            this.labelCallerName.Text = "Variable for caller name:";
            // 
            // textBoxCallerName
            // 
            this.textBoxCallerName.Location = new System.Drawing.Point(175, 51);
            this.textBoxCallerName.Name = "textBoxCallerName";
            this.textBoxCallerName.Size = new System.Drawing.Size(145, 20);
            this.textBoxCallerName.TabIndex = 210;
            // 
            // labelCallerNumber
            // 
            this.labelCallerNumber.AutoSize = true;
            this.labelCallerNumber.Location = new System.Drawing.Point(40, 30);
            this.labelCallerNumber.Name = "labelCallerNumber";
            this.labelCallerNumber.Size = new System.Drawing.Size(129, 13);
            this.labelCallerNumber.TabIndex = 207;
            this.labelCallerNumber.Text = "Variable for caller number:";
            // 
            // textBoxCallerNumber
            // 
            this.textBoxCallerNumber.Location = new System.Drawing.Point(175, 27);
            this.textBoxCallerNumber.Name = "textBoxCallerNumber";
            this.textBoxCallerNumber.Size = new System.Drawing.Size(145, 20);
            this.textBoxCallerNumber.TabIndex = 208;
            // 
            // labelURL
            // 
            this.labelURL.AutoSize = true;
            this.labelURL.Location = new System.Drawing.Point(5, 5);
            this.labelURL.Name = "labelURL";
            this.labelURL.Size = new System.Drawing.Size(32, 13);
            this.labelURL.TabIndex = 205;
            this.labelURL.Text = "URL:";
            // 
            // textBoxURL
            // 
            this.textBoxURL.Location = new System.Drawing.Point(43, 2);
            this.textBoxURL.Name = "textBoxURL";
            this.textBoxURL.Size = new System.Drawing.Size(277, 20);
            this.textBoxURL.TabIndex = 206;
            // 
            // checkBoxCustomize
            // 
            this.checkBoxCustomize.AutoSize = true;
            this.checkBoxCustomize.Location = new System.Drawing.Point(252, 46);
            this.checkBoxCustomize.Name = "checkBoxCustomize";
            this.checkBoxCustomize.Size = new System.Drawing.Size(74, 17);
            this.checkBoxCustomize.TabIndex = 203;
            this.checkBoxCustomize.Text = "Customize";
            this.checkBoxCustomize.UseVisualStyleBackColor = true;
            this.checkBoxCustomize.CheckedChanged += new System.EventHandler(this.checkBoxCustomize_CheckedChanged);
            // 
            // labelWebPage
            // 
            this.labelWebPage.AutoSize = true;
            this.labelWebPage.Location = new System.Drawing.Point(8, 29);
            this.labelWebPage.Name = "labelWebPage";
            this.labelWebPage.Size = new System.Drawing.Size(57, 13);
            this.labelWebPage.TabIndex = 201;
            this.labelWebPage.Text = "Web page";
            // 
            // comboBoxWebPage
            // 
            this.comboBoxWebPage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxWebPage.FormattingEnabled = true;
            this.comboBoxWebPage.Location = new System.Drawing.Point(11, 44);
            this.comboBoxWebPage.Name = "comboBoxWebPage";
            this.comboBoxWebPage.Size = new System.Drawing.Size(231, 21);
            this.comboBoxWebPage.TabIndex = 202;
            this.comboBoxWebPage.SelectedIndexChanged += new System.EventHandler(this.comboBoxWebPage_SelectedIndexChanged);
            // 
            // comboBoxOpenBrowser
            // 
            this.comboBoxOpenBrowser.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxOpenBrowser.FormattingEnabled = true;
            this.comboBoxOpenBrowser.Items.AddRange(new object[] {
            "when I answer a call",
            "when I receive a call"});
            this.comboBoxOpenBrowser.Location = new System.Drawing.Point(197, 162);
            this.comboBoxOpenBrowser.Name = "comboBoxOpenBrowser";
            this.comboBoxOpenBrowser.Size = new System.Drawing.Size(129, 21);
            this.comboBoxOpenBrowser.TabIndex = 212;
            // 
            // checkBoxOpenBrowser
            // 
            this.checkBoxOpenBrowser.AutoSize = true;
            this.checkBoxOpenBrowser.Checked = true;
            this.checkBoxOpenBrowser.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxOpenBrowser.Location = new System.Drawing.Point(11, 164);
            this.checkBoxOpenBrowser.Name = "checkBoxOpenBrowser";
            this.checkBoxOpenBrowser.Size = new System.Drawing.Size(183, 17);
            this.checkBoxOpenBrowser.TabIndex = 211;
            this.checkBoxOpenBrowser.Text = "Automatically open the web page";
            this.checkBoxOpenBrowser.UseVisualStyleBackColor = true;
            this.checkBoxOpenBrowser.CheckedChanged += new System.EventHandler(this.checkBoxOpenBrowser_CheckedChanged);
            // 
            // checkBoxShowPopup
            // 
            this.checkBoxShowPopup.AutoSize = true;
            this.checkBoxShowPopup.Checked = true;
            this.checkBoxShowPopup.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxShowPopup.Location = new System.Drawing.Point(11, 187);
            this.checkBoxShowPopup.Name = "checkBoxShowPopup";
            this.checkBoxShowPopup.Size = new System.Drawing.Size(234, 17);
            this.checkBoxShowPopup.TabIndex = 213;
            this.checkBoxShowPopup.Text = "Display a desktop alert when I receive a call";
            this.checkBoxShowPopup.UseVisualStyleBackColor = true;
            // 
            // buttonLoginLogout
            // 
            this.buttonLoginLogout.Location = new System.Drawing.Point(56, 179);
            this.buttonLoginLogout.Name = "buttonLoginLogout";
            this.buttonLoginLogout.Size = new System.Drawing.Size(75, 23);
            this.buttonLoginLogout.TabIndex = 108;
            this.buttonLoginLogout.Text = "Log In";
            this.buttonLoginLogout.UseVisualStyleBackColor = true;
            this.buttonLoginLogout.EnabledChanged += new System.EventHandler(this.buttonLoginLogout_EnabledChanged);
            this.buttonLoginLogout.TextChanged += new System.EventHandler(this.buttonLoginLogout_TextChanged);
            this.buttonLoginLogout.Click += new System.EventHandler(this.buttonLoginLogout_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.groupBox8x8);
            this.groupBox1.Controls.Add(this.buttonLoginLogout);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(186, 210);
            this.groupBox1.TabIndex = 100;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Login";
            // 
            // groupBox8x8
            // 
            this.groupBox8x8.Controls.Add(this.labelNetwork);
            this.groupBox8x8.Controls.Add(this.textBox8x8CrmUsername);
            this.groupBox8x8.Controls.Add(this.label8x8CrmUsername);
            this.groupBox8x8.Controls.Add(this.comboBoxNetwork);
            this.groupBox8x8.Controls.Add(this.label8x8CrmPassword);
            this.groupBox8x8.Controls.Add(this.checkBoxRememberPassword);
            this.groupBox8x8.Controls.Add(this.textBox8x8CrmPassword);
            this.groupBox8x8.Location = new System.Drawing.Point(8, 19);
            this.groupBox8x8.Name = "groupBox8x8";
            this.groupBox8x8.Size = new System.Drawing.Size(170, 154);
            this.groupBox8x8.TabIndex = 101;
            // 
            // labelNetwork
            // 
            this.labelNetwork.AutoSize = true;
            this.labelNetwork.Location = new System.Drawing.Point(12, 127);
            this.labelNetwork.Name = "labelNetwork";
            this.labelNetwork.Size = new System.Drawing.Size(50, 13);
            this.labelNetwork.TabIndex = 108;
            this.labelNetwork.Text = "Network:";
            this.labelNetwork.Visible = false;
            // 
            // textBox8x8CrmUsername
            // 
            this.textBox8x8CrmUsername.Location = new System.Drawing.Point(15, 26);
            this.textBox8x8CrmUsername.Name = "textBox8x8CrmUsername";
            this.textBox8x8CrmUsername.Size = new System.Drawing.Size(144, 20);
            this.textBox8x8CrmUsername.TabIndex = 103;
            this.textBox8x8CrmUsername.TextChanged += new System.EventHandler(this.textBox8x8CrmUsername_TextChanged);
            // 
            // label8x8CrmUsername
            // 
            this.label8x8CrmUsername.AutoSize = true;
            this.label8x8CrmUsername.Location = new System.Drawing.Point(12, 10);
            this.label8x8CrmUsername.Name = "label8x8CrmUsername";
            this.label8x8CrmUsername.Size = new System.Drawing.Size(43, 13);
            this.label8x8CrmUsername.TabIndex = 102;
            this.label8x8CrmUsername.Text = "User ID";
            // 
            // comboBoxNetwork
            // 
            this.comboBoxNetwork.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxNetwork.FormattingEnabled = true;
            this.comboBoxNetwork.Items.AddRange(new object[] {
            "Production",
            "Pilot",
            "Lab"});
            this.comboBoxNetwork.Location = new System.Drawing.Point(68, 124);
            this.comboBoxNetwork.Name = "comboBoxNetwork";
            this.comboBoxNetwork.Size = new System.Drawing.Size(91, 21);
            this.comboBoxNetwork.TabIndex = 107;
            this.comboBoxNetwork.Visible = false;
            // 
            // label8x8CrmPassword
            // 
            this.label8x8CrmPassword.AutoSize = true;
            this.label8x8CrmPassword.Location = new System.Drawing.Point(12, 57);
            this.label8x8CrmPassword.Name = "label8x8CrmPassword";
            this.label8x8CrmPassword.Size = new System.Drawing.Size(53, 13);
            this.label8x8CrmPassword.TabIndex = 104;
            this.label8x8CrmPassword.Text = "Password";
            // 
            // checkBoxRememberPassword
            // 
            this.checkBoxRememberPassword.AutoSize = true;
            this.checkBoxRememberPassword.Checked = true;
            this.checkBoxRememberPassword.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxRememberPassword.Location = new System.Drawing.Point(15, 103);
            this.checkBoxRememberPassword.Name = "checkBoxRememberPassword";
            this.checkBoxRememberPassword.Size = new System.Drawing.Size(125, 17);
            this.checkBoxRememberPassword.TabIndex = 106;
            this.checkBoxRememberPassword.Text = "Remember password";
            this.checkBoxRememberPassword.UseVisualStyleBackColor = true;
            // 
            // textBox8x8CrmPassword
            // 
            this.textBox8x8CrmPassword.Location = new System.Drawing.Point(15, 73);
            this.textBox8x8CrmPassword.MaxLength = 20;
            this.textBox8x8CrmPassword.Name = "textBox8x8CrmPassword";
            this.textBox8x8CrmPassword.Size = new System.Drawing.Size(144, 20);
            this.textBox8x8CrmPassword.TabIndex = 105;
            this.textBox8x8CrmPassword.UseSystemPasswordChar = true;
            this.textBox8x8CrmPassword.TextChanged += new System.EventHandler(this.textBox8x8CrmPassword_TextChanged);
            // 
            // ConfigurationForm
            // 
            this.AcceptButton = this.buttonLoginLogout;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(577, 259);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.groupBoxInboundCalls);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConfigurationForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ConfigurationForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ConfigurationForm_FormClosed);
            this.Load += new System.EventHandler(this.ConfigurationForm_Load);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.groupBoxInboundCalls.ResumeLayout(false);
            this.groupBoxInboundCalls.PerformLayout();
            this.panelURL.ResumeLayout(false);
            this.panelURL.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox8x8.ResumeLayout(false);
            this.groupBox8x8.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region Properties
        /// <summary>
        /// Read-only state for other classes; these reflect the last SaveLoginInfoFromForm,
        /// InitPbxData or registry load, not the live text boxes.
        /// </summary>
        public bool Unlocked
        {
            get { return unlocked; }
        }

        public NetworkType Network
        {
            get { return network; }
        }

        public string CrmUsername
        {
            get { return crmUsername; }
        }

        public string CrmPassword
        {
            get { return crmPassword; }
        }

        public string IpbxName
        {
            get { return ipbxName; }
        }

        public string ServerIpAddress
        {
            get { return serverIpAddress; }
        }

        public string IpbxPassword
        {
            get { return ipbxPassword; }
        }

        public string ExtensionNumber
        {
            get { return extensionNumber; }
        }

        public string VoicemailPassword
        {
            get { return voicemailPassword; }
        }

        public int LogLevel
        {
            get { return logLevel; }
        }

        /// <summary>
        /// Constant prefix, independent of any setting.
        /// </summary>
        public string PstnDialPrefix
        {
            get { return "9"; }
        }

        /// <summary>
        /// True only while the last applied status is exactly "Logged in"; the displayed text gets
        /// an extension suffix, but loginStatus does not.
        /// </summary>
        public bool Connected
        {
            get { return "Logged in".Equals(loginStatus); }
        }

        /// <summary>
        /// The setter uses Invoke, so any thread may call it and it blocks until the UI thread has
        /// applied the value; the getter reads the control directly.
        /// </summary>
        public string TextBoxUserName
        {
            get { return textBox8x8CrmUsername.Text; }
            set { this.Invoke((Action)delegate { textBox8x8CrmUsername.Text = value; }); }
        }

        public string TextBoxPassword
        {
            get { return textBox8x8CrmPassword.Text; }
            set { this.Invoke((Action)delegate { textBox8x8CrmPassword.Text = value; }); }
        }
        #endregion

        #region LoginForm
        /// <summary>
        /// Copies the stored fields into the login controls; the password box is left empty when
        /// passwords are not remembered, and the network selector is shown only when unlocked.
        /// </summary>
        private void InitializeLoginForm()
        {
                textBox8x8CrmUsername.Text = crmUsername;
                textBox8x8CrmPassword.Text = rememberPasswords ? crmPassword : "";
                comboBoxNetwork.SelectedIndex = (int)network;
                labelNetwork.Visible = unlocked;
                comboBoxNetwork.Visible = unlocked;
        }
        #endregion

        public void InitializeForm()
        {
            InitializeLoginForm();
            checkBoxRememberPassword.Checked = rememberPasswords;
        }

        /// <summary>
        /// Every value is read inside one try, so the first failure stops the rest from loading and
        /// is only logged. When the key does not exist, OpenSubKey returns null and the first
        /// GetValue throws, so on a first run every setting keeps its field or designer default.
        /// </summary>
        private void LoadInfoFromRegistry()
        {
            RegistryKey rk = null;
            try
            {
                rk = Registry.CurrentUser.OpenSubKey("Software\\zaltatro Virtual Office\\Click2Pop");
                // Booleans written with SetValue are stored as text such as "True", so they are
                // read back with ToString and bool.Parse.
                unlocked = bool.Parse(rk.GetValue("unlocked", false).ToString());
                if (unlocked) network = (NetworkType)int.Parse(rk.GetValue("network", 0).ToString());
                rememberPasswords = bool.Parse(rk.GetValue("rememberPasswords", true).ToString());
                crmUsername = rk.GetValue("crmUsername", "").ToString();
                // The password is stored as encrypted binary and is decrypted only when passwords
                // are remembered.
                crmPassword = rememberPasswords ? Utilities.Decrypt(rk.GetValue("crmPassword")) : "";
                webPageSelectedName = rk.GetValue("webPageSelectedName", "").ToString();
                // Setting this to true fires checkBoxCustomize_CheckedChanged, which copies
                // webPagesDefault while it is still empty; the constructor replaces webPagesCustom
                // afterwards anyway.
                checkBoxCustomize.Checked = bool.Parse(rk.GetValue("customize", false).ToString());
                checkBoxOpenBrowser.Checked = bool.Parse(rk.GetValue("openBrowser", true).ToString());
                comboBoxOpenBrowser.SelectedIndex = int.Parse(rk.GetValue("openBrowserWhen", 0).ToString());
                checkBoxShowPopup.Checked = bool.Parse(rk.GetValue("showPopup", true).ToString());
                // Changing the index fires the combo's handler, which copies the value into
                // logLevel.
                toolStripComboBoxLogLevel.SelectedIndex = int.Parse(rk.GetValue("logLevel", logLevel).ToString());
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
            finally
            {
                if (rk != null) rk.Close();
            }
        }

        /// <summary>
        /// The user ID is trimmed but the password is kept exactly as typed.
        /// </summary>
        public void SaveLoginInfoFromForm()
        {
                crmUsername = textBox8x8CrmUsername.Text.Trim();
                crmPassword = textBox8x8CrmPassword.Text;
                if (unlocked) network = (NetworkType)comboBoxNetwork.SelectedIndex;
                rememberPasswords = checkBoxRememberPassword.Checked;
        }

        private void SaveInfoFromForm()
        {
            SaveLoginInfoFromForm();
        }

        /// <summary>
        /// Saves from the live controls rather than the fields. CreateSubKey opens the key, or
        /// creates it when missing.
        /// </summary>
        private void UpdateInfoInRegistry()
        {
            RegistryKey rk = null;
            try
            {
                rk = Registry.CurrentUser.CreateSubKey("Software\\zaltatro Virtual Office\\Click2Pop", RegistryKeyPermissionCheck.ReadWriteSubTree);
                if (unlocked)
                {
                    rk.SetValue("unlocked", true);
                    rk.SetValue("network", (int)network);
                }
                else
                {
                    // Passing false makes DeleteValue silent when the value is already absent.
                    rk.DeleteValue("unlocked", false);
                    rk.DeleteValue("network", false);
                }
                rk.SetValue("rememberPasswords", checkBoxRememberPassword.Checked);
                rk.SetValue("crmUsername", textBox8x8CrmUsername.Text);
                // When the password is not remembered, an encrypted empty string overwrites any
                // previously stored password.
                rk.SetValue("crmPassword", Utilities.Encrypt(checkBoxRememberPassword.Checked ? textBox8x8CrmPassword.Text : ""), RegistryValueKind.Binary);
                // The combo's display text is the page name, which LoadInfoFromRegistry reads back
                // into webPageSelectedName.
                rk.SetValue("webPageSelectedName", comboBoxWebPage.Text);
                rk.SetValue("customize", checkBoxCustomize.Checked);
                rk.SetValue("openBrowser", checkBoxOpenBrowser.Checked);
                rk.SetValue("openBrowserWhen", comboBoxOpenBrowser.SelectedIndex);
                rk.SetValue("showPopup", checkBoxShowPopup.Checked);
                rk.SetValue("logLevel", logLevel);
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
            finally
            {
                if (rk != null) rk.Close();
            }
        }

        /// <summary>
        /// Sets or clears the error icon for one box; an empty error string clears it. Only
        /// non-password boxes are trimmed, so "  " fails as a user ID but passes as a password.
        /// </summary>
        private bool ValidateField(TextBox textBox)
        {
            bool result = true;
            string error = "";
            string text = textBox.Text;
            if (!textBox.UseSystemPasswordChar && textBox.PasswordChar == 0) text = text.Trim();
            if (text.Length == 0)
            {
                error = "Required field";
                result = false;
            }
            errorProvider1.SetError(textBox, error);
            return result;
        }

        /// <summary>
        /// Only the user ID is checked here.
        /// </summary>
        private bool ValidateFields()
        {
            bool result = true;

            // Login
            if (!ValidateField(textBox8x8CrmUsername)) result = false;

            return result;
        }

        /// <summary>
        /// When the user ID and password boxes hold one fixed pair of values, flips unlocked,
        /// resets the network to Production and refreshes the login controls. Entering the pair
        /// twice locks again. Returning true makes login() stop without contacting the service.
        /// </summary>
        public bool unlockCodeEntered()
        {
                if (textBox8x8CrmUsername.Text.Trim().Equals("!**88!**") && textBox8x8CrmPassword.Text.Equals("admin123"))
                {
                    unlocked = !unlocked;
                    network = NetworkType.Production;
                    InitializeLoginForm();
                    return true;
                }
            return false;
        }
        /// <summary>
        /// Returns false without starting anything when the unlock pair was entered or either box
        /// is empty. Fields are saved before InitializeForm so the form shows the saved values, and
        /// "Logging in..." disables the inputs before the CTI conversation starts.
        /// </summary>
        private bool login()
        {
            if (unlockCodeEntered() || textBox8x8CrmUsername.Text.Trim().Length == 0 || textBox8x8CrmPassword.Text.Length == 0) return false;
            SaveLoginInfoFromForm();
            InitializeForm();
            UpdateLoginStatus("Logging in...", "", false, false);
            CTIClient.Instance.StartConversation();
            return true;
        }
        /// <summary>
        /// Hides any call popup before logging out, then shows the logged-out state.
        /// </summary>
        public void logout()
        {
            popupForm.Hide();
            CTIClient.Instance.Logout();
            UpdateLoginStatus("Logged out", "", false, false);
        }
        /// <summary>
        /// Chooses the action from the button's text, which UpdateLoginStatusMethod keeps in step
        /// with the login state; the tray menu's login item also uses this handler.
        /// </summary>
        private void buttonLoginLogout_Click(object sender, EventArgs e)
        {
            if (buttonLoginLogout.Text == "Log In")
            {
                login();
            }
            else
            {
                logout();
            }
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            this.Hide();
            unlockCodeEntered();
            SaveInfoFromForm();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.Hide();
        }

        /// <summary>
        /// The flag must be set before Close so that FormClosing does a full shutdown instead of
        /// hiding. Custom page edits are saved first.
        /// </summary>
        private void toolStripMenuItemExit_Click(object sender, EventArgs e)
        {
            exitClicked = true;
            saveCustomToFile(webPageSelectedName, textBoxURL.Text, textBoxCallerName.Text, textBoxCallerNumber.Text);
            Close();
        }

        /// <summary>
        /// Reading Handle forces the window handle to be created, so InvokeRequired and Invoke work
        /// for other threads even while the form has never been shown.
        /// </summary>
        public void Startup()
        {
            IntPtr handle = this.Handle; // Generate window handle
            HttpServer httpServer = HttpServer.Instance;
            // login() is attempted only when passwords are remembered; if it is skipped or
            // refuses, the form opens in the logged-out state.
            if (!rememberPasswords || !login())
            {
                UpdateLoginStatus("Logged out", "", false, false);
                Show();
            }
            try
            {
                // Selects the first page whose name matches the saved name, else the first page,
                // else -1. For example, pages [A, B, B] with saved name "B" give index 1, and a
                // saved name "C" gives 0.
                int selectedIndex = -1;
                int i;
                lock (webPagesLock)
                {
                    for (i = 0; i < webPagesCustom.Length; i++)
                    {
                        comboBoxWebPage.Items.Add(webPagesCustom[i].Name);
                        if (webPagesCustom[i].Name == webPageSelectedName && selectedIndex == -1) selectedIndex = i;
                    }
                    if (selectedIndex == -1 && webPagesCustom.Length > 0) selectedIndex = 0;

                    if (selectedIndex > -1)
                    {
                        textBoxURL.Text = webPagesCustom[selectedIndex].URL;
                        textBoxCallerNumber.Text = webPagesCustom[selectedIndex].CallerNumber;
                        textBoxCallerName.Text = webPagesCustom[selectedIndex].CallerName;
                    }
                    // Setting the index fires comboBoxWebPage_SelectedIndexChanged on this thread,
                    // which re-enters webPagesLock and reloads the page list from disk.
                    comboBoxWebPage.SelectedIndex = selectedIndex;
                }// end of lock (webPagesLock)
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }

            // Only one checker thread is started; FormClosing aborts it and clears the field.
            if (updateCheckingThread == null)
            {
                try
                {
                    updateCheckingThread = new Thread(new ThreadStart(checkForUpdate));
                    updateCheckingThread.Name = "Update Checking Thread";
                    updateCheckingThread.Start();
                }
                catch (Exception e)
                {
                    Logger.Error(e);
                }
            }
        }

        /// <summary>
        /// Chooses the CTI server from the network. Any value other than Pilot or Lab uses the
        /// production server.
        /// </summary>
        public void InitPbxData(Extension extension)
        {
            ipbxName = extension.PbxName;
            ipbxPassword = extension.PbxPassword;
            if (network == NetworkType.Pilot)
            {
                serverIpAddress = "ctiproxy.pilot.example";
            }
            else if (network == NetworkType.Lab)
            {
                serverIpAddress = "203.0.113.56";
            }
            else
            {
                serverIpAddress = "ctiproxy.example";
            }
            extensionNumber = extension.ExtensionNumber;
            voicemailPassword = extension.VmPassword;
        }

        /// <summary>
        /// BeginInvoke does not wait, so a caller on another thread goes on while the dialog is
        /// open.
        /// </summary>
        public void ShowExtensionForm(Extension[] extensions)
        {
            if (InvokeRequired)
            {
                this.BeginInvoke(new ShowExtensionFormDelegate(ShowExtensionFormMethod), new object[] { extensions });
            }
            else
            {
                ShowExtensionFormMethod(extensions);
            }
        }

        /// <summary>
        /// Turns 11-digit numbers that start with 1 into "(AAA) BBB-CCCC" form, so "14155550123"
        /// becomes "(415) 555-0123"; other numbers are shown unchanged. Each item's Tag is its
        /// position in extensions, and the dialog's SelectedExtension indexes that array.
        /// </summary>
        private void ShowExtensionFormMethod(Extension[] extensions)
        {
            int index = 0;
            List<ListViewItem> items = new List<ListViewItem>();
            foreach (Extension extension in extensions)
            {
                string phoneNumber = extension.PhoneNumber;
                if (phoneNumber.Length == 11 && phoneNumber.StartsWith("1"))
                {
                    StringBuilder sb = new StringBuilder("(");
                    sb.Append(phoneNumber.Substring(1, 3));
                    sb.Append(") ");
                    sb.Append(phoneNumber.Substring(4, 3));
                    sb.Append("-");
                    sb.Append(phoneNumber.Substring(7, 4));
                    phoneNumber = sb.ToString();
                }
                String[] values = new String[2] { phoneNumber, extension.ExtensionNumber };

                var listViewItem = new ListViewItem(values);
                listViewItem.Tag = index++;
                items.Add(listViewItem);
            }
            extensionForm = new ExtensionForm(items.ToArray());
            UpdateLoginStatus("Choose extension", "", false, false);
            // Remembers whether the form was hidden so it can hide again after a choice, then
            // shows it so the modal dialog has a visible owner. If the dialog ends with anything
            // but OK, such as the Abort that FormClosing sets, login does not continue and the
            // status stays "Choose extension".
            bool visible = Visible;
            ShowConfigurationMethod();
            if (extensionForm.ShowDialog(this) == DialogResult.OK)
            {
                if (!visible) Hide();
                UpdateLoginStatus("Logging in...", "", false, false);
                InitPbxData(extensions[extensionForm.SelectedExtension]);
                CTIClient.Instance.StartConversationPart2();
            }
            extensionForm.Close();
        }

        /// <summary>
        /// Invoke is synchronous, so callers on other threads wait until the form is shown.
        /// </summary>
        public void ShowConfiguration()
        {
            if (InvokeRequired)
            {
                this.Invoke(new VoidDelegate(ShowConfigurationMethod));
            }
            else
            {
                ShowConfigurationMethod();
            }
        }

        /// <summary>
        /// Error icons are cleared and the form is recentred only when it opens from hidden;
        /// Activate always brings it forward.
        /// </summary>
        private void ShowConfigurationMethod()
        {
            if (!Visible)
            {
                errorProvider1.Clear();
                CenterToScreen();
                Show();
            }
            Activate();
        }

        private void notifyIcon1_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                ShowConfiguration();
            }
        }

        private void toolStripMenuItemConfigure_Click(object sender, EventArgs e)
        {
            ShowConfiguration();
        }

        /// <summary>
        /// Acts only in the logged-out or failed states; while logging in or logged in,
        /// UpdateLoginStatusMethod controls the button.
        /// </summary>
        private void EnableLoginButtonIfFieldsAreValid()
        {
            if (loginStatus == "Logged out" || loginStatus == "Login failed")
            {
                buttonLoginLogout.Enabled = (textBox8x8CrmUsername.Text.Trim().Length > 0 && textBox8x8CrmPassword.Text.Length > 0);
            }
        }

        private void textBox8x8CrmUsername_TextChanged(object sender, EventArgs e)
        {
            EnableLoginButtonIfFieldsAreValid();
        }

        private void textBox8x8CrmPassword_TextChanged(object sender, EventArgs e)
        {
            EnableLoginButtonIfFieldsAreValid();
        }

        public void UpdateLoginStatus(String status, String detail, Boolean error, Boolean showBalloon)
        {
            if (InvokeRequired)
            {
                this.Invoke(new UpdateLoginStatusDelegate(UpdateLoginStatusMethod), new object[] { status, detail, error, showBalloon });
            }
            else
            {
                UpdateLoginStatusMethod(status, detail, error, showBalloon);
            }
        }

        /// <summary>
        /// A repeated status returns at once, so no second balloon or recolouring happens. "Logging
        /// in..." locks the inputs and starts the blinking icon. Any other status stops blinking.
        /// "Logged in" enables Log Out. "Logged out" or any error unlocks the inputs. A plain
        /// status such as "Choose extension" leaves the inputs locked and shows the disabled icon.
        /// </summary>
        private void UpdateLoginStatusMethod(String status, String detail, Boolean error, Boolean showBalloon)
        {
            if (loginStatus == status)
            {
                return;
            }
            loginStatus = status;
            if ("Logging in...".Equals(status))
            {
                buttonLoginLogout.Enabled = false;
                buttonLoginLogout.Text = "Log In";
                groupBox8x8.Enabled = false;
                checkBoxRememberPassword.Enabled = false;
                toolStripProgressBar1.Visible = true;
                iconInverted = false;
                notifyIcon1.Icon = Resources.Icon8x8;
                timer1.Enabled = true;
            }
            else
            {
                toolStripProgressBar1.Visible = false;
                timer1.Enabled = false;
                iconInverted = false;
                if ("Logged in" == status)
                {
                    notifyIcon1.Icon = Resources.Icon8x8;
                    buttonLoginLogout.Text = "Log Out";
                    buttonLoginLogout.Enabled = true;
                    // The suffix is for display only; loginStatus has already been stored without
                    // it.
                    status += " to extension " + extensionNumber;
                }
                else
                {
                    notifyIcon1.Icon = Resources.Icon8x8Disabled;
                    if ("Logged out" == status || error) 
                    {
                        groupBox8x8.Enabled = true;
                        checkBoxRememberPassword.Enabled = true;
                        buttonLoginLogout.Text = "Log In";
                        EnableLoginButtonIfFieldsAreValid();
                    }
                }
            }
            notifyIcon1.Text = this.Text + "\r\n" + status;
            if (showBalloon) notifyIcon1.ShowBalloonTip(5000, status, detail, error ? ToolTipIcon.Error : ToolTipIcon.Info);
            toolStripStatusLabel1.Text = status;
            toolStripStatusLabel1.ForeColor = error ? Color.Red : Control.DefaultForeColor;
        }

        public void ShowWarning(string title, string message)
        {
            notifyIcon1.ShowBalloonTip(5000, title, message, ToolTipIcon.Warning);
        }

        public void ShowNotLoggedIn()
        {
            popupForm.Show("You are not logged in.", "Please log in to place calls.", null, null, false, false, null);
        }

        public void ShowCallInProgress(String numberToCall)
        {
            popupForm.Show("A call is already in progress.", "Click continue to place a new call.", null, null, true, true, numberToCall);
        }

        /// <summary>
        /// Restores a fully transparent popup to opaque before showing it, using the thread-safe
        /// setter because this may run off the UI thread.
        /// </summary>
        public void ShowOutboundCall(String numberToCall)
        {
            if (popupForm.Opacity == 0)
            {
                SetControlPropertyThreadSafe(popupForm, "Opacity", 1);
            }
            popupForm.Show("Calling " + numberToCall, null, null, null, true, false, null);
        }

        /// <summary>
        /// Sets a property by name through reflection. On a non-UI thread it re-invokes itself on
        /// the control's thread, where the else branch does the work.
        /// </summary>
        public static void SetControlPropertyThreadSafe(Control control, string propertyName, object propertyValue)
        {
            if (control.InvokeRequired)
            {
                control.Invoke(new SetControlPropertyThreadSafeDelegate(SetControlPropertyThreadSafe), new object[] { control, propertyName, propertyValue });
            }
            else
            {
                control.GetType().InvokeMember(propertyName, BindingFlags.SetProperty, null, control, new object[] { propertyValue });
            }
        }

        public void ShowInboundCall(InboundCallEventType eventType, String phoneNumber, String name)
        {
            if (InvokeRequired)
            {
                this.Invoke(new ShowInboundCallDelegate(ShowInboundCallMethod), new object[] { eventType, phoneNumber, name });
            }
            else
            {
                ShowInboundCallMethod(eventType, phoneNumber, name);
            }
        }
        
        
        private void ShowInboundCallMethod(InboundCallEventType eventType, String phoneNumber, String name)
        {
            phoneNumber = Utilities.RemoveLeading1(phoneNumber);

            string url;
            if (checkBoxCustomize.Checked)
                url = textBoxURL.Text.Trim();
            else
                url = defaultUrl().Trim();
            if (url.Length > 0)
            {
                if (!url.Contains("://")) url = "http://" + url;
                string callerNumber = textBoxCallerNumber.Text.Trim();
                if (callerNumber.Length > 0) url = url.Replace(callerNumber, HttpUtility.UrlEncode(phoneNumber));
                string callerName = textBoxCallerName.Text.Trim();
                if (callerName.Length > 0) url = url.Replace(callerName, HttpUtility.UrlEncode(name));
            }

            // The desktop alert appears only for the Ringing event, with a link only when a URL
            // was built.
            if (checkBoxShowPopup.Checked && eventType == InboundCallEventType.Ringing)
                popupForm.Show("Incoming call" + (phoneNumber.Length > 0 ? " from " + phoneNumber : ""),
                    name, url.Length > 0 ? "View Web Page" : "", url, false, false, null);

            // The browser opens only when the combo index equals the event type's integer value,
            // so the combo's item order must follow the enum. Process.Start opens the URL with the
            // system's default handler.
            if (checkBoxOpenBrowser.Checked && url.Length > 0 && comboBoxOpenBrowser.SelectedIndex == (int)eventType)
            {
                try
                {
                    System.Diagnostics.Process.Start(url);
                }
                catch (Exception e)
                {
                    Logger.Error(e);
                }
            }
        }

        /// <summary>
        /// Runs every 500 ms while logging in, alternating the normal and inverted icons.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            iconInverted = !iconInverted;
            notifyIcon1.Icon = iconInverted ? Resources.Icon8x8Inverted : Resources.Icon8x8;
        }

        /// <summary>
        /// Custom pages and registry settings are saved on every close attempt, including ones that
        /// only hide. A user close without Exit is cancelled and the form hides. Any other close
        /// aborts a pending extension dialog and the update thread, stops the listener, logs out,
        /// rewrites the custom pages and closes the logger.
        /// </summary>
        private void ConfigurationForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            saveCustomToFile(webPageSelectedName, textBoxURL.Text, textBoxCallerName.Text, textBoxCallerNumber.Text);
            UpdateInfoInRegistry();
            if (e.CloseReason == CloseReason.UserClosing && !exitClicked)
            {
                e.Cancel = true;
                Hide();
            }
            else
            {
                if (extensionForm != null)
                {
                    extensionForm.DialogResult = DialogResult.Abort;
                }
                if (updateCheckingThread != null)
                {
                    try
                    {
                        updateCheckingThread.Abort();
                    }
                    catch (Exception x)
                    {
                        Logger.Warn(x);
                    }
                    updateCheckingThread = null;
                }
                popupForm.Close();
                HttpServer.Instance.StopListening();
                CTIClient.Instance.Logout();
                SaveCustomWebPages();
                Logger.Close();
            }
        }

        /// <summary>
        /// Ends the message loop on this thread once the form has really closed.
        /// </summary>
        private void ConfigurationForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            Application.ExitThread();
        }

        /// <summary>
        /// Runs the update check synchronously on the UI thread and adds the update link to the
        /// popup only when an update is required.
        /// </summary>
        private void toolStripMenuItemAbout_Click(object sender, EventArgs e)
        {
                String url = null;
                String urlText = null;
                UpdateInfo info = Utilities.CheckForUpdate();
                if (info != null && info.UpdateRequired)
                {
                    url = info.UrlText;
                    urlText = info.Url;
                }
                popupForm.Show(Text, "Version " + Program.Version, url, urlText, false, false, null);
        }
        
        /// <summary>
        /// Loops until aborted. When an update is required, it polls once a second until the popup
        /// is free, then shows the notice. The next check waits for the server's interval if that
        /// is at least one hour, otherwise 24 hours; for example, 30 minutes becomes 24 hours. A
        /// null result keeps the previous wait.
        /// </summary>
        private void checkForUpdate()
        {

            int sleepTime = 24 * 60 * 60 * 1000;
            while (true)
            {

                UpdateInfo info = Utilities.CheckForUpdate();
                if (info != null)
                {
                    if (info.UpdateRequired)
                    {
                        while (true)
                        {
                            if (!popupForm.IsVisible())
                            {
                                popupForm.Show("Update Available", null, info.UrlText, info.Url, false, false, null);
                                break;
                            }
                            else Thread.Sleep(1000);
                        }
                    }
                    sleepTime = info.MillisecondsTimeout >= 1 * 60 * 60 * 1000 ? info.MillisecondsTimeout : 24 * 60 * 60 * 1000;
                }
                Thread.Sleep(sleepTime);
            }
        }

        /// <summary>
        /// Keeps the tray menu's login item in step with the button.
        /// </summary>
        private void buttonLoginLogout_EnabledChanged(object sender, EventArgs e)
        {
            toolStripMenuItemLoginLogout.Enabled = this.buttonLoginLogout.Enabled;

        }

        private void buttonLoginLogout_TextChanged(object sender, EventArgs e)
        {
            toolStripMenuItemLoginLogout.Text = this.buttonLoginLogout.Text;

        }

        #region Form items code 
        /// <summary>
        /// The "when" choice matters only while automatic opening is on.
        /// </summary>
        private void checkBoxOpenBrowser_CheckedChanged(object sender, EventArgs e)
        {
            bool enabled = checkBoxOpenBrowser.Checked;
            comboBoxOpenBrowser.Enabled = enabled;
        }

        /// <summary>
        /// Checking builds webPagesCustom as new copies of the defaults, so later edits never
        /// change webPagesDefault. Unchecking writes the current text boxes into the custom file.
        /// The URL panel is visible only while checked.
        /// </summary>
        private void checkBoxCustomize_CheckedChanged(object sender, EventArgs e)
        {
            bool enabled = checkBoxCustomize.Checked;
            if (enabled)
            {
                lock (webPagesLock)
                {
                    webPagesCustom = new WebPage[webPagesDefault.Length];
                    for (int i = 0; i < webPagesDefault.Length; i++)
                    {
                        WebPage w = new WebPage(webPagesDefault[i].Name, webPagesDefault[i].URL, webPagesDefault[i].CallerName, webPagesDefault[i].CallerNumber);
                        webPagesCustom[i] = w;
                    }
                }
            }
            else
            {
                lock (webPagesLock)
                {
                    saveCustomToFile(webPageSelectedName, textBoxURL.Text, textBoxCallerName.Text, textBoxCallerNumber.Text);
                }
            }

            panelURL.Visible = enabled;
        }

        /// <summary>
        /// The order matters: the text boxes are saved under the previous page name before the list
        /// is reloaded from disk and the boxes are refilled. webPageSelectedName changes last, so
        /// saving afterwards would write the old page's text into the new entry. An index of -1
        /// throws here and is only logged.
        /// </summary>
        private void comboBoxWebPage_SelectedIndexChanged(object sender, EventArgs e)
        {

            lock (webPagesLock)
            {
                saveCustomToFile(webPageSelectedName, textBoxURL.Text, textBoxCallerName.Text, textBoxCallerNumber.Text);
                try
                {
                WebPage wp = null;
                
                customWebPagesDoc = Utilities.loadXMLDocument(customWebPagesFile);

                webPagesCustom = Utilities.GetWebPages(customWebPagesDoc, "/webPages/webPage");
                
                wp = webPagesCustom[comboBoxWebPage.SelectedIndex];
                textBoxURL.Text = wp.URL;
                textBoxCallerName.Text = wp.CallerName;
                textBoxCallerNumber.Text = wp.CallerNumber;
               
                // One named page locks customisation and the browser options. Choosing any other
                // page unlocks them only if they are currently locked, using the Customize
                // checkbox's Enabled state as the flag.
                if (wp.Name.Equals("Sugar CRM")) sugarCRMSelected(false);
                else if (!checkBoxCustomize.Enabled) sugarCRMSelected(true);

                if (wp != null)
                {
                    webPageSelectedName = wp.Name;
                }
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                }
            }
        }
        /// <summary>
        /// The argument is the enabled state to apply, not whether that page is selected.
        /// </summary>
        private void sugarCRMSelected(bool selected) 
        {
            this.checkBoxCustomize.Enabled = selected;
            this.panelURL.Enabled = selected;
            this.checkBoxOpenBrowser.Enabled = selected;
            this.comboBoxOpenBrowser.Enabled = selected;
        }
        /// <summary>
        /// For each saved entry, copies its URL and caller variables into the first in-memory entry
        /// with the same name; in-memory entries without a saved match keep their values.
        /// </summary>
        private void mergeCustomValue()
        {
            WebPage[] webPagesSaved = Utilities.GetWebPages(customWebPagesDoc, "/webPages/webPage");
            for (int k = 0; k < webPagesSaved.Length; k++)
            {
                for (int j = 0; j < webPagesCustom.Length; j++)
                {
                    if (webPagesSaved[k].Name == webPagesCustom[j].Name)
                    {
                        webPagesCustom[j].URL = webPagesSaved[k].URL;
                        webPagesCustom[j].CallerNumber = webPagesSaved[k].CallerNumber;
                        webPagesCustom[j].CallerName = webPagesSaved[k].CallerName;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Updates the first XML node whose name attribute matches, always saves the document even
        /// when no node matched, then merges the saved values back into webPagesCustom.
        /// </summary>
        private void saveCustomToFile(string name, string url, string callerName, string callerNumber)
        {
            string xpath = "/webPages/webPage";
            XmlNodeList nodeList = customWebPagesDoc.SelectNodes(xpath);
            foreach (XmlNode node in nodeList)
            {
                XmlAttribute attrName = node.Attributes["name"];
                if (attrName.Value == name)
                {
                    XmlAttribute attrURL = node.Attributes["url"];
                    XmlAttribute attrCallerName = node.Attributes["callerName"];
                    XmlAttribute attrCallerNumber = node.Attributes["callerNumber"];
                    attrURL.Value = url;
                    attrCallerName.Value = callerName;
                    attrCallerNumber.Value = callerNumber;
                    break;
                }
            }
            customWebPagesDoc.Save(customWebPagesFile);
            mergeCustomValue();
        }
        /// <summary>
        /// Runs an update check on every call and caches its page list; when the check returns
        /// null, the last cached list is used. The combo index is applied to that list, so it
        /// returns "" when the index is -1 or past the end.
        /// </summary>
        private string defaultUrl()
        {
            UpdateInfo info = Utilities.CheckForUpdate();
            if (info != null)
            {
                WebPage[] webPages = info.WebPages;
                webPagesDefaultUrl = webPages;
            }
            
            int index = comboBoxWebPage.SelectedIndex;
            if (index < 0 || index >= webPagesDefaultUrl.Length) return "";
            return webPagesDefaultUrl[index].URL;
        }
        #endregion
        #region Private functions
        /// <summary>
        /// Rewrites the whole custom file from webPagesCustom, putting each entry's ToString output
        /// between webPages tags. The selected entry first takes the text box values. An empty list
        /// is written as one blank entry so the file stays loadable.
        /// </summary>
        private void SaveCustomWebPages()
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine("<webPages>");
                lock (webPagesLock)
                {
                    if (webPagesCustom.Length == 0)
                    {
                        webPagesCustom = new WebPage[1] { new WebPage("", "", "", "") };
                    }
                    foreach (WebPage webPage in webPagesCustom)
                    {
                        if (webPage.Name == webPageSelectedName)
                        {
                            webPage.URL = textBoxURL.Text;
                            webPage.CallerName = textBoxCallerName.Text;
                            webPage.CallerNumber = textBoxCallerNumber.Text;
                        }
                        sb.AppendLine(webPage.ToString());
                    }
                }
                sb.AppendLine("</webPages>");
                using (StreamWriter outfile = new StreamWriter(customWebPagesFile, false))
                {
                    outfile.Write(sb.ToString());
                }
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
        }
        /// <summary>
        /// Copies the selection into the volatile field that LogLevel exposes.
        /// </summary>
        private void toolStripComboBoxLogLevel_SelectedIndexChanged(object sender, EventArgs e)
        {
            logLevel = this.toolStripComboBoxLogLevel.SelectedIndex;
        }

        private void ConfigurationForm_Load(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Refills the boxes from the daemon.xml default at the same index; nothing is written
        /// until the next save.
        /// </summary>
        private void buttonReset_Click(object sender, EventArgs e)
        {
            textBoxURL.Text = webPagesDefault[comboBoxWebPage.SelectedIndex].URL;
            textBoxCallerName.Text = webPagesDefault[comboBoxWebPage.SelectedIndex].CallerName;
            textBoxCallerNumber.Text = webPagesDefault[comboBoxWebPage.SelectedIndex].CallerNumber;
        }
        #endregion
    }
}
