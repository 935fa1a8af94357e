using System;
using ObroVik.IE;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace ZendaRen.Addon
{
    #region "Add-in Express cookie code - DO NOT EDIT!"
    [ComVisible(true)]
    [Guid("EA576C88-4993-4E97-9926-7C8379C29927")]
    public class IEModule : ADXIEModule
    {
        private System.Windows.Forms.NotifyIcon notifyIcon1;
        private ObroVik.IE.ADXIEToolBarItem adxieToolBarItem;
        private System.ComponentModel.IContainer components;

        public IEModule()
        {
            InitializeComponent();
        }

        public IEModule(System.ComponentModel.IContainer container)
        {
            container.Add(this);
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.adxieToolBarItem = new ObroVik.IE.ADXIEToolBarItem(this.components);
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            // 
            // adxieToolBarItem
            // 
            this.adxieToolBarItem.LoadAtStartup = true;
            this.adxieToolBarItem.MenuText = "ZendaRen";
            this.adxieToolBarItem.ToolBarType = "ZendaRen.Addon.IEToolbar";
            // 
            // notifyIcon1
            // 
            this.notifyIcon1.Text = "notifyIcon1";
            this.notifyIcon1.Visible = true;
            // 
            // IEModule
            // 
            this.HandleShortcuts = true;
            this.LoadInMainProcess = false;
            this.ModuleName = "ZendaRen Helper";
            this.ToolBars.Add(this.adxieToolBarItem);

        }

        public override System.ComponentModel.IContainer GetContainer()
        {
            if (this.components == null)
            {
                this.components = new System.ComponentModel.Container();
            }
            return this.components;
        }

        [ComRegisterFunction()]
        public static void RegisterIEModule(Type t)
        {
            ADXIEModule.RegisterIEModuleInternal(t);
            ElevationPolicy.Install();
        }

        [ComUnregisterFunction()]
        public static void UnregisterIEModule(Type t)
        {
            ADXIEModule.UnregisterIEModuleInternal(t);
            ElevationPolicy.Uninstall();
        }

        public SHDocVw.WebBrowser IEApp
        {
            get { return this.IEObj as SHDocVw.WebBrowser; }
        }

        public mshtml.HTMLDocument HTMLDocument
        {
            get { return this.HTMLDocumentObj as mshtml.HTMLDocument; }
        }

        #region Custom commands

        [ComVisible(true)]
        public class IECustomContextMenuCommands : ADXIEContextMenuCommandDispatcher
        {
            public IECustomContextMenuCommands()
            {
            }
        }

        [ComVisible(true)]
        public class IECustomCommands : ADXIECommandDispatcher
        {
            public IECustomCommands()
            {
            }
        }

        #endregion

    }
    #endregion
}
