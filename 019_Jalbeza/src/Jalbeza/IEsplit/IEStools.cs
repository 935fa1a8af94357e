/*
 * Builds a browser toolbar strip hosted by the add-in toolbar base class and turns its clicks into
 * calls on the owning IEModule: navigate, refresh, history, cancel, print, save, send to main or
 * frame, and the hot-key and title-bar options. The module drives the strip back through the
 * public setters, which update the address text, the enabled state of Back, Forward and Cancel,
 * and the refresh icon. Several controls keep their state in their own text: modeBT's Text is the
 * normal/frames flag read by FrameMode, the Refresh tooltip chooses between Go and Refresh, and
 * the hot-key menu text chooses enable or disable.
 */
namespace Jalbeza.IEsplit {
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using ObroVik.IE;
    using SHDocVw;
    using mshtml;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The fixed Guid is the COM class identity under which the host creates this toolbar, so
    /// changing it changes the registered class.
    /// </summary>
    [ComVisible(true)]
    [Guid("D26B970F-D876-496E-B5B4-B7FCB5536F16")]
    public class IEStools : ObroVik.IE.ADXIEToolbar {
        /// <summary>
        /// The hot-key item's text is both its label and its state: hotkeyED_Click compares it with
        /// HOTKEY_ENABLE_TEXT to pick a direction, so setHotKeyMenuText should be given one of
        /// these two strings to keep the toggle consistent.
        /// </summary>
        private const string HOTKEY_ENABLE_TEXT = "Enable Hot Key";
        private const string HOTKEY_DISABLE_TEXT = "Disable Hot Key";
        private const string TITLEBAR_ENABLE_TEXT = "Show Title Bar";
        private const string TITLEBAR_DISABLE_TEXT = "Hide Title Bar";

        private ToolStripSeparator toolStripSeparator1;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripSeparator toolStripSeparator4;
        private ToolTip toolTip1;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripMenuItem printToolStripMenuItem;
        private ToolStripMenuItem printPreviewToolStripMenuItem;
        private MyCustomToolStrip IesTstrip;
        private ToolStripButton IESplitts;
        private ToolStripButton Cancelts;
        private ToolStripButton Refreshts;
        private ToolStripButton Backts;
        private ToolStripButton Forwardts;
        private ToolStripTextBox Navigationts;
        private ToolStripButton modeBT;
        private ToolStripSplitButton toolStripSplitButton1;
        private ToolStripButton toolStripButton1;
        private ToolStripButton sendtoBt;
        private ToolStripButton sentoframebt;
        private ToolStripDropDownButton toolStripDropDownButton1;
        private ToolStripMenuItem HotKeyMenuItem;
        private ToolStripMenuItem VisitWebMenuITem;
        private ToolStripMenuItem TitleBarMenuItem;

        private System.ComponentModel.IContainer components;

        public IEStools() {
            InitializeComponent();
        }

        /// <summary>
        /// Forwards mode to the base toolbar constructor; the layout is the same as in the
        /// parameterless form.
        /// </summary>
        public IEStools(int mode) : base(mode) {
            InitializeComponent();
        }

        /// <summary>
        /// Designer layout: every item is created, added to IesTstrip in toolbar order and wired to
        /// its handler. Back, Forward and Cancel start disabled, modeBT starts as "normal" and the
        /// hot-key item starts as "Disable Hot Key", which are the initial states the toggle
        /// handlers read. Equal minimum and maximum heights pin the control at 32 pixels.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.IesTstrip = new Jalbeza.IEsplit.MyCustomToolStrip();
            this.IESplitts = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.Backts = new System.Windows.Forms.ToolStripButton();
            this.Forwardts = new System.Windows.Forms.ToolStripButton();
            this.Navigationts = new System.Windows.Forms.ToolStripTextBox();
            this.Refreshts = new System.Windows.Forms.ToolStripButton();
            this.Cancelts = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.sendtoBt = new System.Windows.Forms.ToolStripButton();
            this.sentoframebt = new System.Windows.Forms.ToolStripButton();
            this.modeBT = new System.Windows.Forms.ToolStripButton();
            this.toolStripSplitButton1 = new System.Windows.Forms.ToolStripSplitButton();
            this.printToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printPreviewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripDropDownButton1 = new System.Windows.Forms.ToolStripDropDownButton();
            this.TitleBarMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.HotKeyMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.VisitWebMenuITem = new System.Windows.Forms.ToolStripMenuItem();
            this.IesTstrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 31);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 31);
            // 
            // IesTstrip
            // 
            this.IesTstrip.AllowItemReorder = true;
            this.IesTstrip.BackColor = System.Drawing.Color.Transparent;
            this.IesTstrip.Dock = System.Windows.Forms.DockStyle.Fill;
            this.IesTstrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.IesTstrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.IESplitts,
            this.toolStripSeparator3,
            this.Backts,
            this.Forwardts,
            this.Navigationts,
            this.Refreshts,
            this.Cancelts,
            this.toolStripSeparator4,
            this.sendtoBt,
            this.sentoframebt,
            this.modeBT,
            this.toolStripSplitButton1,
            this.toolStripButton1,
            this.toolStripDropDownButton1});
            this.IesTstrip.Location = new System.Drawing.Point(0, 0);
            this.IesTstrip.Name = "IesTstrip";
            this.IesTstrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.IesTstrip.Size = new System.Drawing.Size(890, 32);
            this.IesTstrip.Stretch = true;
            this.IesTstrip.TabIndex = 0;
            this.IesTstrip.Text = "myCustomToolStrip1";
            // 
            // IESplitts
            // 
            this.IESplitts.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.IESplitts.Image = Jalbeza.IEsplit.Icons.IEsTr__11;
            this.IESplitts.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.IESplitts.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.IESplitts.Name = "IESplitts";
            this.IESplitts.Size = new System.Drawing.Size(59, 29);
            this.IESplitts.Text = "Show IE-Split Navigation Pane";
            this.IESplitts.Click += new System.EventHandler(this.IESplitts_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 32);
            // 
            // Backts
            // 
            this.Backts.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.Backts.Enabled = false;
            this.Backts.Image = Jalbeza.IEsplit.Icons.back_smallt;
            this.Backts.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Backts.Name = "Backts";
            this.Backts.Size = new System.Drawing.Size(23, 29);
            this.Backts.Text = "Back";
            this.Backts.Click += new System.EventHandler(this.Backts_Click);
            this.Backts.MouseHover += new System.EventHandler(this.Backts_MouseHover);
            // 
            // Forwardts
            // 
            this.Forwardts.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.Forwardts.Enabled = false;
            this.Forwardts.Image = Jalbeza.IEsplit.Icons.forw_smallt1;
            this.Forwardts.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Forwardts.Name = "Forwardts";
            this.Forwardts.Size = new System.Drawing.Size(23, 29);
            this.Forwardts.Text = "Forward";
            this.Forwardts.Click += new System.EventHandler(this.Forwardts_Click);
            // 
            // Navigationts
            // 
            this.Navigationts.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.Navigationts.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.HistoryList;
            this.Navigationts.Margin = new System.Windows.Forms.Padding(0);
            this.Navigationts.Name = "Navigationts";
            this.Navigationts.Size = new System.Drawing.Size(500, 32);
            this.Navigationts.ToolTipText = "Address Bar";
            this.Navigationts.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Navigationts_KeyDown);
            this.Navigationts.TextChanged += new System.EventHandler(this.Navigationts_TextChanged);
            // 
            // Refreshts
            // 
            this.Refreshts.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.Refreshts.Image = Jalbeza.IEsplit.Icons.refresh;
            this.Refreshts.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Refreshts.Name = "Refreshts";
            this.Refreshts.Size = new System.Drawing.Size(23, 29);
            this.Refreshts.Text = "Refresh Page";
            this.Refreshts.ToolTipText = "Refresh Page";
            this.Refreshts.Click += new System.EventHandler(this.Refreshts_Click);
            // 
            // Cancelts
            // 
            this.Cancelts.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.Cancelts.Enabled = false;
            this.Cancelts.Image = Jalbeza.IEsplit.Icons.cancel;
            this.Cancelts.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Cancelts.Margin = new System.Windows.Forms.Padding(0, 1, 2, 2);
            this.Cancelts.Name = "Cancelts";
            this.Cancelts.Size = new System.Drawing.Size(23, 29);
            this.Cancelts.Text = "Cancel Navigation";
            this.Cancelts.Click += new System.EventHandler(this.Cancelts_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 32);
            // 
            // sendtoBt
            // 
            this.sendtoBt.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.sendtoBt.Image = Jalbeza.IEsplit.Icons.ArrowRight;
            this.sendtoBt.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.sendtoBt.Name = "sendtoBt";
            this.sendtoBt.Size = new System.Drawing.Size(23, 29);
            this.sendtoBt.Text = "Send to Main";
            this.sendtoBt.ToolTipText = "Send to Main Window";
            this.sendtoBt.Click += new System.EventHandler(this.sendtoBt_Click);
            // 
            // sentoframebt
            // 
            this.sentoframebt.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.sentoframebt.Image = Jalbeza.IEsplit.Icons.ArrowLeft;
            this.sentoframebt.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.sentoframebt.Name = "sentoframebt";
            this.sentoframebt.Size = new System.Drawing.Size(23, 29);
            this.sentoframebt.Text = "Send to Frame";
            this.sentoframebt.Click += new System.EventHandler(this.sentoframebt_Click);
            // 
            // modeBT
            // 
            this.modeBT.AutoSize = false;
            this.modeBT.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.modeBT.Image = Jalbeza.IEsplit.Icons.online;
            this.modeBT.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.modeBT.Name = "modeBT";
            this.modeBT.Size = new System.Drawing.Size(23, 29);
            this.modeBT.Text = "normal";
            this.modeBT.ToolTipText = "Switch between  Normal and Frame mode";
            this.modeBT.Click += new System.EventHandler(this.toolStripButton7_CheckStateChanged);
            // 
            // toolStripSplitButton1
            // 
            this.toolStripSplitButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripSplitButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.printToolStripMenuItem,
            this.printPreviewToolStripMenuItem});
            this.toolStripSplitButton1.Image = Jalbeza.IEsplit.Icons.printer;
            this.toolStripSplitButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripSplitButton1.Name = "toolStripSplitButton1";
            this.toolStripSplitButton1.Size = new System.Drawing.Size(32, 29);
            this.toolStripSplitButton1.Text = "Print Page";
            this.toolStripSplitButton1.ButtonClick += new System.EventHandler(this.toolStripSplitButton1_ButtonClick);
            // 
            // printToolStripMenuItem
            // 
            this.printToolStripMenuItem.Image = Jalbeza.IEsplit.Icons.printer1;
            this.printToolStripMenuItem.Name = "printToolStripMenuItem";
            this.printToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.printToolStripMenuItem.Text = "Print...";
            this.printToolStripMenuItem.Click += new System.EventHandler(this.printToolStripMenuItem_Click);
            // 
            // printPreviewToolStripMenuItem
            // 
            this.printPreviewToolStripMenuItem.Image = Jalbeza.IEsplit.Icons.print_preview;
            this.printPreviewToolStripMenuItem.Name = "printPreviewToolStripMenuItem";
            this.printPreviewToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.printPreviewToolStripMenuItem.Text = "Print Preview...";
            this.printPreviewToolStripMenuItem.Click += new System.EventHandler(this.printPreviewToolStripMenuItem_Click);
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton1.Image = Jalbeza.IEsplit.Icons.save_as;
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(23, 29);
            this.toolStripButton1.Text = "Save As...";
            this.toolStripButton1.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // toolStripDropDownButton1
            // 
            this.toolStripDropDownButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripDropDownButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TitleBarMenuItem,
            this.HotKeyMenuItem,
            this.toolStripSeparator6,
            this.VisitWebMenuITem});
            this.toolStripDropDownButton1.Image = Jalbeza.IEsplit.Icons.options;
            this.toolStripDropDownButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton1.Name = "toolStripDropDownButton1";
            this.toolStripDropDownButton1.Size = new System.Drawing.Size(29, 29);
            this.toolStripDropDownButton1.Text = "Options";
            // 
            // TitleBarMenuItem
            // 
            this.TitleBarMenuItem.Name = "TitleBarMenuItem";
            this.TitleBarMenuItem.Size = new System.Drawing.Size(223, 22);
            this.TitleBarMenuItem.Text = "Hide/Show Title Bar";
            this.TitleBarMenuItem.Click += new System.EventHandler(this.TitleBarMenuItem_Click);
            // 
            // HotKeyMenuItem
            // 
            this.HotKeyMenuItem.Name = "HotKeyMenuItem";
            this.HotKeyMenuItem.Size = new System.Drawing.Size(223, 22);
            this.HotKeyMenuItem.Text = "Disable Hot Key";
            this.HotKeyMenuItem.Click += new System.EventHandler(this.hotkeyED_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(220, 6);
            // 
            // VisitWebMenuITem
            // 
            this.VisitWebMenuITem.Name = "VisitWebMenuITem";
            this.VisitWebMenuITem.Size = new System.Drawing.Size(223, 22);
            this.VisitWebMenuITem.Text = "Visit Jalbeza on the Web";
            this.VisitWebMenuITem.Click += new System.EventHandler(this.VisitWeb_Click);
            // 
            // IEStools
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.IesTstrip);
            this.MaximumSize = new System.Drawing.Size(890, 32);
            this.MinimumSize = new System.Drawing.Size(4, 32);
            this.Name = "IEStools";
            this.Size = new System.Drawing.Size(890, 32);
            this.IesTstrip.ResumeLayout(false);
            this.IesTstrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Returns the container that owns toolTip1, creating an empty one first if components is
        /// still null, so callers never get null.
        /// </summary>
        public override System.ComponentModel.IContainer GetContainer()   {
            if (components == null)
                components = new System.ComponentModel.Container();
            return components;
        }

        /// <summary>
        /// Uses an as-cast, so this yields null when the base browser object is not a
        /// SHDocVw.WebBrowser.
        /// </summary>
        public SHDocVw.WebBrowser IEApp {
            get { return base.IEObj as SHDocVw.WebBrowser; }
        }

        public mshtml.HTMLDocument HTMLDocument
        {
            get { return base.HTMLDocumentObj as mshtml.HTMLDocument; }
        }
        
        
        private void Navigationts_TextChanged(object sender, EventArgs e)
        {
         
        }

        /// <summary>
        /// Any key, including arrows, switches the Refresh button to its Go icon and tooltip, so a
        /// later click navigates to the typed text; Return navigates at once and restores the
        /// Refresh look.
        /// </summary>
        private void Navigationts_KeyDown(object sender, KeyEventArgs e)
        {
            Refreshts.Image = Jalbeza.IEsplit.Icons.arrow_s2_blue1_sh;
            Refreshts.ToolTipText = "Go";
            
            if(e.KeyCode == Keys.Return )
            {
                IEModule module = (IEModule)base.Module;
                module.NavigateBrowser(Navigationts.Text);
                Refreshts.Image = Jalbeza.IEsplit.Icons.refresh;
                Refreshts.ToolTipText = "Refresh";
            }
        }

        /// <summary>
        /// The tooltip selects the action: "Go" navigates to the address text, and anything
        /// starting with "Refresh" reloads. StartsWith matches the designer's initial "Refresh
        /// Page" as well as the "Refresh" this class writes. Either way, the button is reset to
        /// Refresh afterwards.
        /// </summary>
        private void Refreshts_Click(object sender, EventArgs e)
        {
           IEModule module = (IEModule)base.Module;
           if (Refreshts.ToolTipText.Equals("Go"))
                module.NavigateBrowser(Navigationts.Text);
           else if (Refreshts.ToolTipText.StartsWith("Refresh"))
               module.NavigateRefresh(); 

           Refreshts.Image = Jalbeza.IEsplit.Icons.refresh;
           Refreshts.ToolTipText = "Refresh";
        }

        /// <summary>
        /// Wired to modeBT.Click. It flips the button between "normal" (black, online image) and
        /// "frames" (red, offline image), and the Text value is the only record of the mode.
        /// </summary>
        private void toolStripButton7_CheckStateChanged(object sender, EventArgs e)
        {
            
            if (modeBT.Text.Equals("normal"))
            {
                modeBT.Text = "frames";
                modeBT.ForeColor = Color.Red;
                modeBT.Image = Jalbeza.IEsplit.Icons.offline;
            }
            else
            {
                modeBT.Text = "normal";
                modeBT.ForeColor = Color.Black;
                modeBT.Image = Jalbeza.IEsplit.Icons.online;
            }
        }
        
        /// <summary>
        /// True only when modeBT's text is exactly "frames".
        /// </summary>
        public bool FrameMode()
        {
            if (modeBT.Text.Equals("frames"))
                return true;
            else
                return false;
        }
        
        /// <summary>
        /// This sets the text that the Go and Send to Main actions read. Setting it in code does
        /// not raise KeyDown, so the Refresh/Go icon is left as it was.
        /// </summary>
        public void setAddressBar(string url)
        {
            Navigationts.Text = url;
        }

        /// <summary>
        /// This setter and the Forward and Cancel setters below copy state straight to Enabled; all
        /// three buttons start disabled, so none is clickable until its setter is called with true.
        /// </summary>
        public void HistoryBackButtonEnabled(bool state)
        {
            if (state)
                Backts.Enabled = true;
            else 
                Backts.Enabled = false;
        }

        public void HistoryForwardButtonEnabled(bool state)
        {
            if (state)
                Forwardts.Enabled = true;
            else
                Forwardts.Enabled = false;
        }

        public void CancelButtonEnabled(bool state)
        {
            if (state)
                Cancelts.Enabled = true;
            else
                Cancelts.Enabled = false;
        }
        /// <summary>
        /// Changes only the image, not the tooltip, so Refreshts_Click still acts on the last
        /// tooltip set; a string other than "Go" or "Refresh" leaves the icon unchanged.
        /// </summary>
        public void RefreshIcon(string state)
        {
            if (state.Equals("Go"))
                Refreshts.Image = Jalbeza.IEsplit.Icons.arrow_s2_blue1_sh;
            else if (state.Equals("Refresh"))
                Refreshts.Image = Jalbeza.IEsplit.Icons.refresh;
        }

        /// <summary>
        /// The history direction reaches the module as the literal string "Back" or "Forward".
        /// </summary>
        private void Backts_Click(object sender, EventArgs e)
        {
            IEModule module = (IEModule)base.Module;
            module.NavigateInHistory("Back");
        }

        private void Forwardts_Click(object sender, EventArgs e)
        {
            IEModule module = (IEModule)base.Module;
            module.NavigateInHistory("Forward");
        }

        private void Cancelts_Click(object sender, EventArgs e)
        {
            IEModule module = (IEModule)base.Module;
            module.CancelNavigation();
        }
        private void IESplitts_Click(object sender, EventArgs e)
        {
            IEModule module = (IEModule)base.Module;
            module.ShowHideNavigationBar();
        }
        /// <summary>
        /// IWebBrowser2.Navigate takes its optional arguments by reference as objects, so each is
        /// first boxed into a local; null PostData and Headers send no body and no extra headers.
        /// </summary>
        private void VisitWeb_Click(object sender, EventArgs e)
        {
            Object obj = IEApp;
            string URL = "http://www.jalbeza.example/";
            Object Flags = 0x0800;         // open in new tab
            Object TargetFrameName = "_self";
            Object PostData = null;
            Object Headers = null;
            ((IWebBrowser2)obj).Navigate(URL,
                                ref Flags,
                                ref TargetFrameName,
                               ref PostData,
                                ref Headers);
        }
        /// <summary>
        /// The menu text is switched and the hot key is enabled or disabled before the option is
        /// stored. If UpdateOptions throws, the error is only shown in a message box, and the new
        /// text and hot-key state remain.
        /// </summary>
        private void hotkeyED_Click(object sender, EventArgs e)
        {
            IEModule module = (IEModule)base.Module;
            if (HotKeyMenuItem.Text.Equals(HOTKEY_ENABLE_TEXT ))
            {
                HotKeyMenuItem.Text = HOTKEY_DISABLE_TEXT;
                module.EnableHotKey();
                try
                {
                    GlobalData.Instance.UpdateOptions(-1, 1);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "title", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                HotKeyMenuItem.Text = HOTKEY_ENABLE_TEXT;
                module.DisableHotKey();
                try
                {
                    GlobalData.Instance.UpdateOptions(-1, 0);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Title", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        public void setTitleMenuText(string title)
        {
            TitleBarMenuItem.Text = title;
        }

        public void setHotKeyMenuText(string title)
        {
            HotKeyMenuItem.Text = title;
        }

        /// <summary>
        /// The cast to IEModule throws if Module is some other type; the null check guards only
        /// against an unset Module.
        /// </summary>
        private void printToolStripMenuItem_Click(object sender, EventArgs e)
        {
            IEModule module = (IEModule)base.Module;
            if (module != null)
                module.NavigationBar_Print();
        }

        private void printPreviewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            IEModule module = (IEModule)base.Module;
            if (module != null)
                module.NavigationBar_PrintPreview();
        }

        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
           IEModule module = (IEModule)base.Module;
            if (module != null)
                module.NavigationBar_PageSetup(); 
        }

        private void toolStripSplitButton1_ButtonClick(object sender, EventArgs e)
        {
            IEModule module = (IEModule)base.Module;
            if (module != null)
                module.NavigationBar_Print(); 
        }

        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            IEModule module = (IEModule)base.Module;
            if (module != null)
                module.NavigationBar_SaveAsDialog(); 
        }

        private void Backts_MouseHover(object sender, EventArgs e)
        {
            
        }

        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            IEModule module = (IEModule)base.Module;
            if (module != null)
                module.NavigationBar_HideShowScrollbars();
        }

        /// <summary>
        /// Sends the address-bar text, which may have been typed but not yet navigated to, unlike
        /// sentoframebt_Click, which sends the browser's loaded LocationURL.
        /// </summary>
        private void sendtoBt_Click(object sender, EventArgs e)
        {
            IEModule module = (IEModule)base.Module;
            if (module != null)
                module.NavigationBar_SendToMain(Navigationts.Text);
        }

        /// <summary>
        /// Hiding or showing the title bar is left entirely to the module; this item's text changes
        /// only through setTitleMenuText.
        /// </summary>
        private void TitleBarMenuItem_Click(object sender, EventArgs e)
        {
            IEModule module = (IEModule)base.Module;
            if (module != null)
                module.NavigationBar_HideShowHeader();
        }

        private void sentoframebt_Click(object sender, EventArgs e)
        {
            IEModule module = (IEModule)base.Module;
            if (module != null)
                module.NavigationBar_SendToFrame(IEApp.LocationURL);
        }

   }
 }
