using System;
using System.Diagnostics;
using System.Windows.Forms;
using ObroVik.IE;
using mshtml;
using System.Runtime.InteropServices;
using ZendaRen.UI.Forms;
using ZendaRen.DataAccess;
using ZendaRen.DataModel;
using Microsoft.Win32;
using ZendaRen.UI.Controls;
using System.Reflection;

namespace ZendaRen.Addon
{
    #region "Add-in Express cookie code - DO NOT EDIT!"

    [Guid("3745AA22-808C-4B64-AE23-1151CEF147D9")]
    [ComVisible(true)]
    public class IEToolbar : ADXIEToolbar
    {
        private System.Windows.Forms.ToolStrip toolStrip;
        private System.Windows.Forms.ToolStripSplitButton toolStripSplitButtonCapture;
        private ToolStripMenuItem applicationLogToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem toolStripMenuItemActivateLicense;
        private ToolStripMenuItem lastCollectionToolStripMenuItem;
        private ToolStripMenuItem standaloneScraperToolStripMenuItem;
        private ToolStripMenuItem aboutZendaRenToolStripMenuItem;
        private System.ComponentModel.IContainer components;
        private DataScrapingForm dataScrapingForm;

        public IEToolbar()
        {
            InitializeComponent();
        }

        public IEToolbar(int mode)
            : base(mode)
        {
            InitializeComponent();
        }

        #region Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IEToolbar));
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.toolStripSplitButtonCapture = new System.Windows.Forms.ToolStripSplitButton();
            this.applicationLogToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lastCollectionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.standaloneScraperToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemActivateLicense = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.aboutZendaRenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip
            // 
            this.toolStrip.BackColor = System.Drawing.Color.Transparent;
            this.toolStrip.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStrip.GripMargin = new System.Windows.Forms.Padding(0);
            this.toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSplitButtonCapture});
            this.toolStrip.Location = new System.Drawing.Point(0, 0);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Padding = new System.Windows.Forms.Padding(0);
            this.toolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStrip.Size = new System.Drawing.Size(290, 24);
            this.toolStrip.Stretch = true;
            this.toolStrip.TabIndex = 5;
            this.toolStrip.Text = "toolStrip";
            // 
            // toolStripSplitButtonCapture
            // 
            this.toolStripSplitButtonCapture.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.applicationLogToolStripMenuItem,
            this.lastCollectionToolStripMenuItem,
            this.standaloneScraperToolStripMenuItem,
            this.toolStripMenuItemActivateLicense,
            this.toolStripSeparator3,
            this.aboutZendaRenToolStripMenuItem});
            this.toolStripSplitButtonCapture.Image = ((System.Drawing.Image)(resources.GetObject("toolStripSplitButtonCapture.Image")));
            this.toolStripSplitButtonCapture.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.toolStripSplitButtonCapture.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripSplitButtonCapture.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripSplitButtonCapture.Margin = new System.Windows.Forms.Padding(0);
            this.toolStripSplitButtonCapture.Name = "toolStripSplitButtonCapture";
            this.toolStripSplitButtonCapture.Size = new System.Drawing.Size(83, 24);
            this.toolStripSplitButtonCapture.ToolTipText = "Collect data from the current page";
            this.toolStripSplitButtonCapture.ButtonClick += new System.EventHandler(this.toolStripSplitButtonCapture_ButtonClick);
            // 
            // applicationLogToolStripMenuItem
            // 
            this.applicationLogToolStripMenuItem.Image = global::ZendaRen.Addon.Properties.Resources.folder_table;
            this.applicationLogToolStripMenuItem.Name = "applicationLogToolStripMenuItem";
            this.applicationLogToolStripMenuItem.Size = new System.Drawing.Size(187, 22);
            this.applicationLogToolStripMenuItem.Text = "Application Log...";
            this.applicationLogToolStripMenuItem.Click += new EventHandler(applicationLogToolStripMenuItem_Click);
            // 
            // lastCollectionToolStripMenuItem
            // 
            this.lastCollectionToolStripMenuItem.Image = global::ZendaRen.Addon.Properties.Resources.table;
            this.lastCollectionToolStripMenuItem.Name = "lastCollectionToolStripMenuItem";
            this.lastCollectionToolStripMenuItem.Size = new System.Drawing.Size(187, 22);
            this.lastCollectionToolStripMenuItem.Text = "View Last Data...";
            this.lastCollectionToolStripMenuItem.ToolTipText = "View data collected during the last run.";
            this.lastCollectionToolStripMenuItem.Click += new System.EventHandler(this.lastCollectionToolStripMenuItem_Click);
            // 
            // standaloneScraperToolStripMenuItem
            // 
            this.standaloneScraperToolStripMenuItem.Image = global::ZendaRen.Addon.Properties.Resources.application_view_tile;
            this.standaloneScraperToolStripMenuItem.Name = "standaloneScraperToolStripMenuItem";
            this.standaloneScraperToolStripMenuItem.Size = new System.Drawing.Size(187, 22);
            this.standaloneScraperToolStripMenuItem.Text = "Standalone Scraper";
            this.standaloneScraperToolStripMenuItem.ToolTipText = "Start stanalone scraper";
            this.standaloneScraperToolStripMenuItem.Click += new System.EventHandler(this.standaloneScraperToolStripMenuItem_Click);
            // 
            // toolStripMenuItemActivateLicense
            // 
            this.toolStripMenuItemActivateLicense.Image = global::ZendaRen.Addon.Properties.Resources.key;
            this.toolStripMenuItemActivateLicense.Name = "toolStripMenuItemActivateLicense";
            this.toolStripMenuItemActivateLicense.Size = new System.Drawing.Size(187, 22);
            this.toolStripMenuItemActivateLicense.Text = "Enter License...";
            this.toolStripMenuItemActivateLicense.Click += new EventHandler(toolStripMenuItemActivateLicense_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(184, 6);
            // 
            // aboutZendaRenToolStripMenuItem
            // 
            this.aboutZendaRenToolStripMenuItem.Image = global::ZendaRen.Addon.Properties.Resources.information;
            this.aboutZendaRenToolStripMenuItem.Name = "aboutZendaRenToolStripMenuItem";
            this.aboutZendaRenToolStripMenuItem.Size = new System.Drawing.Size(187, 22);
            this.aboutZendaRenToolStripMenuItem.Text = "About ZendaRen...";
            this.aboutZendaRenToolStripMenuItem.Click += new EventHandler(aboutZendaRenToolStripMenuItem_Click);
            // 
            // IEToolbar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.Controls.Add(this.toolStrip);
            this.Name = "IEToolbar";
            this.Size = new System.Drawing.Size(290, 24);
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        public override System.ComponentModel.IContainer GetContainer()
        {
            if (this.components == null)
            {
                this.components = new System.ComponentModel.Container();
            }
            return this.components;
        }

        public SHDocVw.WebBrowser IEApp
        {
            get { return this.IEObj as SHDocVw.WebBrowser; }
        }

        public mshtml.HTMLDocument HTMLDocument
        {
            get { return this.HTMLDocumentObj as mshtml.HTMLDocument; }
        }

        #region Commands

        public class Win32Window : IWin32Window
        {
            private IntPtr theHandle;
            public Win32Window(IntPtr aHandle)
            {
                theHandle = aHandle;
            }

            public IntPtr Handle
            {
                get { return theHandle; }
            }
        }

        #endregion

        private void toolStripSplitButtonCapture_ButtonClick(object sender, EventArgs e)
        {
            if (dataScrapingForm != null) return;

            try
            {
                dataScrapingForm = new DataScrapingForm();

                dataScrapingForm.DataWizard.SetExplorer(this.IEObj);
                dataScrapingForm.DataWizard.SetSiteLayoutFromExplorer();

                dataScrapingForm.DataWizard.AddPages(PageType.MarkDataFields, PageType.ConfirmCollectData, PageType.CollectData, PageType.ShowData, PageType.SaveData, PageType.Options, PageType.EditDataTag, PageType.Scheduler, PageType.NextElementTest);

                dataScrapingForm.FormClosed += new FormClosedEventHandler(dataScrapingForm_FormClosed);

                Win32Window win = new Win32Window(this.ParentHandle);

                dataScrapingForm.Show(win);
                dataScrapingForm.DataWizard.ActivatePage(PageType.MarkDataFields);
            }
            catch (Exception ex)
            {
                if (dataScrapingForm != null && !dataScrapingForm.Visible)
                {
                    dataScrapingForm.Dispose();
                    dataScrapingForm = null;
                }
                MessageBox.Show(ex.Message);
            }
        }

        void dataScrapingForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            this.dataScrapingForm = null;

            DataScrapingForm form = sender as DataScrapingForm;
            if (form != null)
            {
                form.DataWizard.CloseActivePage();
                form.FormClosed -= new FormClosedEventHandler(dataScrapingForm_FormClosed);
            }
        }

        void applicationLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TracingForm form = new TracingForm();
            form.Show();
        }

        void lastCollectionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DataPageList dataPageList = DataSaver.GetAutoSaveData();

            try
            {
                DataScrapingForm form = new DataScrapingForm();
                form.DataWizard.SharedData.CollectedData = dataPageList;

                form.DataWizard.AddPages(PageType.ShowData, PageType.SaveData);

                form.FormClosed += new FormClosedEventHandler(dataScrapingForm_FormClosed);

                Win32Window win = new Win32Window(this.ParentHandle);
                form.Show(win);
                form.DataWizard.ActivatePage(PageType.ShowData);

            }
            catch (Exception ex)
            {
                Log.WriteLine("Scraper Error: " + ex.Message);
            }
        }

        void toolStripMenuItemActivateLicense_Click(object sender, EventArgs e)
        {
            if (dataScrapingForm == null)
            {
                dataScrapingForm = new DataScrapingForm();
                dataScrapingForm.DataWizard.SetExplorer(this.IEObj);
                dataScrapingForm.DataWizard.AddPages(PageType.Licensing);

                dataScrapingForm.FormClosed += new FormClosedEventHandler(dataScrapingForm_FormClosed);

                Win32Window win = new Win32Window(this.ParentHandle);

                dataScrapingForm.Show(win);
                dataScrapingForm.DataWizard.ActivatePage(PageType.Licensing);
            }
        }

        void aboutZendaRenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Assembly thisExe = System.Reflection.Assembly.GetExecutingAssembly();
            AssemblyName aName = thisExe.GetName();

            string version = aName.Version.ToString();
            string memory = "";

            GC.Collect();
            memory = GC.GetTotalMemory(true).ToString("n") + " / " + Process.GetCurrentProcess().PrivateMemorySize64.ToString("n");

            MessageBox.Show("ZendaRen " + aName.Version.ToString() + "\nThe world’s easiest data scraping tool\nhttp://zendaren.example\nMelvoVia Services\n© 2010\n" + memory, Properties.Resources.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        private void standaloneScraperToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                ScraperAccess.StartBrowserProcess(IEApp.LocationURL);
            }
            catch (Exception ex)
            {
                Log.WriteLine("Scraper Error: " + ex.Message);
            }
        }
    }
    #endregion
}
