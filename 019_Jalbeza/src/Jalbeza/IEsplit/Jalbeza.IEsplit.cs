/*
 * Registers the add-on with the browser, wires up a navigation bar (IEsNavigationBar), a toolbar
 * (IEStools), a second bar and document click events, and then connects them. The public Navigate*
 * and NavigationBar_* methods find the live bar through NavBarItem.BarObj and forward the call to
 * it. The bar calls back into the *Enabled and setAddressText methods, which pass the change on to
 * the toolbar object. Link clicks in the main page are intercepted, and depending on the toolbar's
 * frame mode, the Alt key and the bar's hot-key flag, they open in the side bar instead of the
 * main window.
 */
using ObroVik.IE;
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Jalbeza.IEsplit
{
    [ComVisible(true), GuidAttribute("283BF3EA-F661-4a73-951F-D24178804399")]
    public class IEModule : ObroVik.IE.ADXIEModule
    {
        /// <summary>
        /// All designer components are owned by the components container. NavBarItem and
        /// adxieToolBarItem1 give access to the live bar and toolbar through BarObj and ToolBarObj,
        /// which most methods below check for null before use.
        /// </summary>
        private ObroVik.IE.ADXIEAdvancedBarsManager adxieAdvancedBarsManager1;
        private ObroVik.IE.ADXIEAdvancedBarItem NavBarItem;
        private ObroVik.IE.ADXIEHTMLDocEvents adxiehtmlDocEvents1;
        private ObroVik.IE.ADXIEBarItem adxieBarItem1;
        private ObroVik.IE.ADXIEToolBarItem adxieToolBarItem1;
        private System.ComponentModel.IContainer components;

        #region Designer generated code
        public IEModule()
        {
            //This call is required by the Designer

            InitializeComponent();
        }
		
        /// <summary>
        /// The module adds itself to the given container before InitializeComponent, so that
        /// container owns it.
        /// </summary>
        public IEModule(System.ComponentModel.IContainer container)
        { 
            container.Add(this);

            InitializeComponent();
        }
		
        //Required by Designer
        private void InitializeComponent()
        { 
            this.components = new System.ComponentModel.Container();
            this.adxieAdvancedBarsManager1 = new ObroVik.IE.ADXIEAdvancedBarsManager(this.components);
            this.NavBarItem = new ObroVik.IE.ADXIEAdvancedBarItem(this.components);
            this.adxieToolBarItem1 = new ObroVik.IE.ADXIEToolBarItem(this.components);
            this.adxiehtmlDocEvents1 = new ObroVik.IE.ADXIEHTMLDocEvents(this.components);
            this.adxieBarItem1 = new ObroVik.IE.ADXIEBarItem(this.components);
            // 
            // adxieAdvancedBarsManager1
            // 
            this.adxieAdvancedBarsManager1.Bars.Add(this.NavBarItem);
            // 
            // NavBarItem
            // 
            this.NavBarItem.AllowAutoHide = true;
            this.NavBarItem.BarType = "Jalbeza.IEsplit.IEsNavigationBar";
            this.NavBarItem.Id = "{42583F7C-0439-429B-800E-243A138CE619}";
            this.NavBarItem.MenuText = "IE-Split Navigation Bar";
            this.NavBarItem.Shortcut = System.Windows.Forms.Shortcut.Ctrl9;
            this.NavBarItem.ShowInMenu = false;
            this.NavBarItem.Visible = true;
            // 
            // adxieToolBarItem1
            // 
            this.adxieToolBarItem1.MenuText = "Jalbeza.IESplit v.3.0.0 Toolbar";
            this.adxieToolBarItem1.ToolBarType = "Jalbeza.IEsplit.IEStools";
            // 
            // adxiehtmlDocEvents1
            // 
            this.adxiehtmlDocEvents1.SupportedEvents = ObroVik.IE.ADXIEHTMLSupportedEvents.seDocument;
            this.adxiehtmlDocEvents1.OnClick += new ObroVik.IE.ADXIEHTMLEventObjectEx_EventHandler(this.adxiehtmlDocEvents1_OnClick);
            // 
            // adxieBarItem1
            // 
            this.adxieBarItem1.MenuText = "ie-split bar";
            this.Bars.Add(this.adxieBarItem1);
            this.ModuleName = "Jalbeza.IEsplit v.3.0.0";
            this.ToolBars.Add(this.adxieToolBarItem1);
        }

        public override System.ComponentModel.IContainer GetContainer()
        {
            if (this.components == null)
				this.components = new System.ComponentModel.Container();
			return this.components;
        }

        #endregion
	
        #region Registration methods

        /// <summary>
        /// Registration and unregistration both hand the registered type to the base class helpers.
        /// </summary>
        [System.Runtime.InteropServices.ComRegisterFunction()]
        public static void RegisterIEModule(Type t)
        {
            ADXIEModule.RegisterIEModuleInternal(t);
        }
		
        [System.Runtime.InteropServices.ComUnregisterFunction()]
        public static void UnregisterIEModule(Type t)
        {
            ADXIEModule.UnregisterIEModuleInternal(t);
        }
        #endregion

        /// <summary>
        /// Uses the as operator, so it yields null when the host object is not of this COM type.
        /// NavigationBar_SendToMain casts the result without checking it.
        /// </summary>
        public SHDocVw.WebBrowser IEApp
        {
            get { return IEObj as SHDocVw.WebBrowser; }
        }

        public mshtml.HTMLDocument HTMLDocument
        {
            get { return HTMLDocumentObj as mshtml.HTMLDocument; }
        }

        public void NavigateBrowser(string url)
        {
            // BarObj is cast directly, so any other object type throws. When no bar object exists,
            // the call does nothing. A hidden bar is made visible before navigating so the page
            // can be seen.
            IEsNavigationBar navbarobj = (IEsNavigationBar)NavBarItem.BarObj;
            if (navbarobj != null)
            {
                if (navbarobj.Visible != true) navbarobj.Visible = true;
                navbarobj.NavigateBrowser(url);
            }
        }

        public void NavigateRefresh()
        {
            IEsNavigationBar navbarobj = (IEsNavigationBar)NavBarItem.BarObj;
            if (navbarobj != null)
            {
                if (navbarobj.Visible != true) navbarobj.Visible = true;
                navbarobj.NavigateRefresh();
            }
        }

        public void HistoryBackButtonEnabled(bool state)
        {
            // These forwarders call straight into the toolbar object, so it must exist when they
            // run. The navigation bar calls them from its browser events.
            IEStools tools = (IEStools)adxieToolBarItem1.ToolBarObj;
            tools.HistoryBackButtonEnabled(state);
        }

        public void HistoryForwardButtonEnabled(bool state)
        {
            IEStools tools = (IEStools)adxieToolBarItem1.ToolBarObj;
            tools.HistoryForwardButtonEnabled(state);
        }

        public void CancelButtonEnabled(bool state)
        {
            IEStools tools = (IEStools)adxieToolBarItem1.ToolBarObj;
            tools.CancelButtonEnabled(state);
        }

        public void setAddressText(string url)
        {
            IEStools tools = (IEStools)adxieToolBarItem1.ToolBarObj;
            tools.setAddressBar(url);
        }

        public void NavigateInHistory(string Direction)
        {
            IEsNavigationBar navbarobj = (IEsNavigationBar)NavBarItem.BarObj;
            // History and cancel act only on a visible bar. NavigateBrowser and NavigateRefresh
            // instead make a hidden bar visible first.
            if ((navbarobj != null) && navbarobj.Visible)
            {
                navbarobj.NavigateInHistory(Direction);
            }

        }

        public void CancelNavigation()
        {
            IEsNavigationBar navbarobj = (IEsNavigationBar)NavBarItem.BarObj;
            if ((navbarobj != null) && navbarobj.Visible)
            {
                navbarobj.CancelNavigation();
            }
        }

        public void RefreshIcon(string state)
        {
            IEStools tools = (IEStools)adxieToolBarItem1.ToolBarObj;
            tools.RefreshIcon(state);
        }

        /// <summary>
        /// Changes only the bar's in-memory hot-key flag. Nothing is written through GlobalData
        /// here.
        /// </summary>
        public void EnableHotKey()
        {
            IEsNavigationBar navbarobj = (IEsNavigationBar)NavBarItem.BarObj;
            if (navbarobj != null)
            {
                navbarobj.set_enable_hotkey(1);
            }
        }

        public void DisableHotKey()
        {
            IEsNavigationBar navbarobj = (IEsNavigationBar)NavBarItem.BarObj;
            if (navbarobj != null) navbarobj.set_enable_hotkey(0);
        }

        public void setTitleMenuText(string title)
        {
            IEStools tools = (IEStools)adxieToolBarItem1.ToolBarObj;
            if (tools != null) tools.setTitleMenuText(title);
        }

        public void setHotKeyMenuText(string title)
        {
            IEStools tools = (IEStools)adxieToolBarItem1.ToolBarObj;
            if (tools != null) tools.setHotKeyMenuText(title);
        }

        public void ShowHideNavigationBar()
        {
            // Looks up this thread's module in CurrentInstance by ThreadID, so the bar manager
            // that changes belongs to that thread's instance, not necessarily to this one.
            IEModule inst = ADXIEModule.CurrentInstance[ThreadID] as IEModule;
            if (inst != null)
            {

                Type t = typeof(IEsNavigationBar);
                // The bar item is found by the full type name of IEsNavigationBar. A negative
                // index means no such item, and nothing happens.
                int index = inst.adxieAdvancedBarsManager1.Bars.IndexOf(t.FullName);
                if (index >= 0)
                {

                    ADXIEAdvancedBarItem item = inst.adxieAdvancedBarsManager1.Bars[index];
                    // With no bar object yet, the item is enabled and shown. Otherwise the item's
                    // Visible is set to the bar control's current Visible value.
                    if (item.BarObj == null)
                    {
                        item.Enabled = true;
                        item.Visible = true;
                    }
                    else
                    {
                        IEsNavigationBar formBar = item.BarObj as IEsNavigationBar;
                        if (formBar != null)
                        {
                            if (formBar.Visible == true)
                            {
                                item.Visible = true;
                            }
                            else
                            {
                                item.Visible = false;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shows the update-check result in a message box. CheckForUpdates returns one of three
        /// messages.
        /// </summary>
        public void IESplit_Updates()
        {
            bool isnetworkdeployed = IsNetworkDeployed();
            string counter = CheckForUpdates();
            MessageBox.Show(counter);
        }

        /// <summary>
        /// True when the add-on was installed through ClickOnce, whose server it can ask for updates.
        /// </summary>
        public bool IsNetworkDeployed()
        {
            return System.Deployment.Application.ApplicationDeployment.IsNetworkDeployed;
        }

        /// <summary>
        /// Asks the ClickOnce server for a newer version and tells what it found.
        /// </summary>
        public string CheckForUpdates()
        {
            // The check runs only for ClickOnce installs, because CurrentDeployment throws when
            // the application was not network deployed. CheckForDetailedUpdate contacts the
            // deployment server and can throw on network or deployment errors.
            if (!IsNetworkDeployed())
                return "IE-Split was not installed from the web, so it cannot look for updates.";
            System.Deployment.Application.UpdateCheckInfo info = System.Deployment.Application.ApplicationDeployment.CurrentDeployment.CheckForDetailedUpdate();
            if (info.UpdateAvailable)
                return "IE-Split " + info.AvailableVersion + " is available.";
            return "IE-Split is up to date.";
        }

        /// <summary>
        /// Each NavigationBar_* wrapper forwards one tool command to the bar and does nothing when
        /// no bar object exists.
        /// </summary>
        public void NavigationBar_PrintDialog()
        {
            IEsNavigationBar navbarobj = (IEsNavigationBar)NavBarItem.BarObj;
            if (navbarobj != null) navbarobj.Tools_PrintDialog();
        }

        public void NavigationBar_PrintPreview()
        {
            IEsNavigationBar navbarobj = (IEsNavigationBar)NavBarItem.BarObj;
            if (navbarobj != null) navbarobj.Tools_PrintPreview();
        }

        public void NavigationBar_PageSetup()
        {
            IEsNavigationBar navbarobj = (IEsNavigationBar)NavBarItem.BarObj;
            if (navbarobj != null) navbarobj.Tools_PageSetup();
        }

        public void NavigationBar_Print()
        {
            IEsNavigationBar navbarobj = (IEsNavigationBar)NavBarItem.BarObj;
            if (navbarobj != null) navbarobj.Tools_PrintCurrentPage();
        }

        public void NavigationBar_SaveAsDialog()
        {
            IEsNavigationBar navbarobj = (IEsNavigationBar)NavBarItem.BarObj;
            if (navbarobj != null) navbarobj.Tools_SaveAsDialog();
        }

        public void NavigationBar_HideShowScrollbars()
        {
            IEsNavigationBar navbarobj = (IEsNavigationBar)NavBarItem.BarObj;
            if (navbarobj != null) navbarobj.Tools_HideShowScrollbars();
        }

        public void NavigationBar_HideShowHeader()
        {
            IEsNavigationBar navbarobj = (IEsNavigationBar)NavBarItem.BarObj;
            if (navbarobj != null) navbarobj.Tools_HideShowTitleBar();
        }

        public void NavigationBar_SendToMain(string url)
        {
            IEsNavigationBar navbarobj = (IEsNavigationBar)NavBarItem.BarObj;
            // Null, empty or whitespace-only URLs are ignored. Otherwise the main browser
            // navigates with every optional argument passed as Missing.Value, so COM treats them
            // as not supplied.
            if ((url != null) && (!url.Trim().Equals("")))
            {
                Object ObjBlank = System.Reflection.Missing.Value;
                Object ObjURL = System.Reflection.Missing.Value;
                Object ObjPost = System.Reflection.Missing.Value;
                Object ObjFrame = System.Reflection.Missing.Value;

                ((SHDocVw.IWebBrowser2)IEApp).Navigate(url, ref ObjBlank, ref ObjURL, ref ObjPost, ref ObjFrame);
            }
        }

        public void NavigationBar_SendToFrame(string url)
        {
            IEsNavigationBar navbarobj = (IEsNavigationBar)NavBarItem.BarObj;
            // Needs both a bar object and a non-blank URL. For example, "  " trims to empty and is
            // ignored.
            if ((navbarobj != null) && (url != null) && (!url.Trim().Equals(""))) navbarobj.NavigateBrowser(url);
        }

        private void adxiehtmlDocEvents1_OnClick(object sender, object eventObject, OBDELIXCancelEventArgs e)
        {
            // The clicked element is found by hit-testing the event's client coordinates. A link
            // is recognised only when that element or its immediate parent is an anchor.
            mshtml.IHTMLEventObj2 eventobj = ((mshtml.IHTMLEventObj2)eventObject);
            mshtml.IHTMLElement obj = HTMLDocument.elementFromPoint(eventobj.clientX, eventobj.clientY);

            if (obj != null)
            {
                mshtml.IHTMLAnchorElement anchor = null;
                if ((obj is mshtml.IHTMLAnchorElement) || (obj.parentElement is mshtml.IHTMLAnchorElement))
                {
                    if (obj is mshtml.IHTMLAnchorElement)
                    {
                        anchor = (mshtml.IHTMLAnchorElement)obj;
                    }
                    else
                    {
                        anchor = (mshtml.IHTMLAnchorElement)obj.parentElement;
                    }

                    IEStools tools = (IEStools)adxieToolBarItem1.ToolBarObj;
                    if (tools != null)
                    {
                        // In frame mode, Alt must be held. Outside frame mode, Alt must not be
                        // held. When this holds, the bar item is shown first.
                        if ((tools.FrameMode() && eventobj.altKey == true) || (!tools.FrameMode() && eventobj.altKey == false))
                        {
                            ShowHideNavigationBar();
                        }

                        IEsNavigationBar navbarobj = (IEsNavigationBar)NavBarItem.BarObj;
                        if (navbarobj != null)
                        {
                            // With the hot key off (0), links go to the bar in frame mode whatever
                            // the Alt state. With it on, the Alt rule above decides. Examples:
                            // frame mode on, hot key off, plain click opens in the bar. Frame mode
                            // on, hot key on, plain click leaves the click alone. Frame mode off,
                            // hot key on, plain click opens in the bar. Setting e.Cancel cancels
                            // the click in the main page.
                            if (navbarobj.get_enable_hotkey() == 0)
                            {
                                if (tools.FrameMode() == true)
                                {
                                    navbarobj.Visible = true;
                                    navbarobj.NavigateBrowser(anchor.href);
                                    e.Cancel = true;
                                }
                            }
                            else
                            {
                                if ((tools.FrameMode() && eventobj.altKey == true) || (!tools.FrameMode() && eventobj.altKey == false))
                                {
                                    navbarobj.Visible = true;
                                    navbarobj.NavigateBrowser(anchor.href);
                                    e.Cancel = true;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads frame mode straight from the toolbar object, which must exist.
        /// </summary>
        public bool GetFrameMode()
        {
            IEStools tools = (IEStools)adxieToolBarItem1.ToolBarObj;
            return tools.FrameMode();
        }

        #region Command Dispatchers
        /// <summary>
        /// Both dispatcher classes have empty bodies, so all their behaviour comes from the
        /// ADXIEModule base types.
        /// </summary>
        [ComVisible(true)]
        public class IECustomContextMenuCommands: ADXIEModule.ADXIEContextMenuCommandDispatcher
        {
            public IECustomContextMenuCommands()
            {
            }
        }

        [ComVisible(true)]
        public class IECustomCommands : ADXIEModule.ADXIECommandDispatcher
        {
            public IECustomCommands()
            {
            }
        }
        #endregion
    }
}
