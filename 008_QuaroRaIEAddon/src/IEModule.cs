/*
 * Hosts an Internet Explorer sidebar through the ObroVik.IE framework, with a toolbar command that
 * toggles it and a page context-menu item. InitializeComponent builds the components and wires
 * every event handler. On connect, a first-run marker file decides whether to show the sidebar and
 * navigate to the registration page. After a document or download completes, the module places
 * itself on the page's script window as QuaroRaIEExt, but only for pages that contain the marker
 * script element and share the registration URL's host. BarInterface is set from outside and
 * carries calls to the bar.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ObroVik.IE;
using System.ComponentModel;
using System.Reflection;

namespace QuaroRa.IEAddon
{
    [Guid("632AB33B-92CF-47E1-9771-880130C2B2BF")]   
    [ComVisible(true)]
    public class IEModule : ADXIEModule
    {
        private ADXIEHTMLDocEvents _htmlEvents;
        private ADXIEAdvancedBarsManager adxieAdvancedBarsManager1;
        private ADXIECommandItem adxieCommandItem1;
        private ADXIEContextMenuCommandItem addToFolioContextItem;
        private ImageList _imageList;
        private ADXIEAdvancedBarItem quaroRaBarItem;
        private IContainer components;
        /// <summary>
        /// Used twice: as the first-run navigation target, and as the only host whose pages receive
        /// the QuaroRaIEExt object.
        /// </summary>
        private const string RegisterUrl = "http://www.sidebar-service.example/Register";

        public IEModule()
        {
            InitializeComponent();
        }

        public IEModule(IContainer container)
        {
            // Adding to the container first ties the module's disposal to that container.
            container.Add(this);
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IEModule));
            this.components = new System.ComponentModel.Container();
            this._htmlEvents = new ObroVik.IE.ADXIEHTMLDocEvents(this.components);
            this.adxieAdvancedBarsManager1 = new ObroVik.IE.ADXIEAdvancedBarsManager(this.components);
            this.quaroRaBarItem = new ObroVik.IE.ADXIEAdvancedBarItem(this.components);
            this.adxieCommandItem1 = new ObroVik.IE.ADXIECommandItem(this.components);
            this.addToFolioContextItem = new ObroVik.IE.ADXIEContextMenuCommandItem(this.components);
            this._imageList = new System.Windows.Forms.ImageList(this.components);
            // 
            // adxieAdvancedBarsManager1
            // 
            this.adxieAdvancedBarsManager1.ActiveBottomLayout = ((ObroVik.IE.ADXIEAdvancedBarsManager.LayoutInfo)(resources.GetObject("adxieAdvancedBarsManager1.ActiveBottomLayout")));
            this.adxieAdvancedBarsManager1.ActiveLeftLayout = ((ObroVik.IE.ADXIEAdvancedBarsManager.LayoutInfo)(resources.GetObject("adxieAdvancedBarsManager1.ActiveLeftLayout")));
            this.adxieAdvancedBarsManager1.ActiveRightLayout = ((ObroVik.IE.ADXIEAdvancedBarsManager.LayoutInfo)(resources.GetObject("adxieAdvancedBarsManager1.ActiveRightLayout")));
            this.adxieAdvancedBarsManager1.ActiveTopLayout = ((ObroVik.IE.ADXIEAdvancedBarsManager.LayoutInfo)(resources.GetObject("adxieAdvancedBarsManager1.ActiveTopLayout")));
            this.adxieAdvancedBarsManager1.Bars.Add(this.quaroRaBarItem);
            this.adxieAdvancedBarsManager1.BrowserState = ((ObroVik.IE.tagREADYSTATE)(0));
            this.adxieAdvancedBarsManager1.IsKeyboardLayoutChanging = false;
            this.adxieAdvancedBarsManager1.KeyboardLocked = true;
            this.adxieAdvancedBarsManager1.SplitterModeActive = false;
            // 
            // quaroRaBarItem
            // 
            this.quaroRaBarItem.AllowDragDrop = false;
            this.quaroRaBarItem.AllowResize = false;
            this.quaroRaBarItem.BarObj = null;
            this.quaroRaBarItem.BarType = "QuaroRa.IEAddon.DFAdvancedBar";
            this.quaroRaBarItem.Id = "{395E9E89-194E-433C-BF45-7B8BF3A3645E}";
            this.quaroRaBarItem.MenuText = "QuaroRa®";
            this.quaroRaBarItem.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftF;
            this.quaroRaBarItem.Visible = true;
            // 
            // adxieCommandItem1
            // 
            this.adxieCommandItem1.ActiveIcon = "Icons.df";
            this.adxieCommandItem1.Caption = "QuaroRa®";
            this.adxieCommandItem1.CommandGuid = "{E26380C5-490A-4FA5-9763-AE245C7F647F}";
            this.adxieCommandItem1.OnClick += new ObroVik.IE.ADXIECommandClick_EventHandler(this.adxieCommandItem1_OnClick);
            // 
            // addToFolioContextItem
            // 
            this.addToFolioContextItem.Caption = "Add to QuaroRa";
            this.addToFolioContextItem.Image = 0;
            this.addToFolioContextItem.ImageList = this._imageList;
            this.addToFolioContextItem.Items = null;
            this.addToFolioContextItem.OnClickEx += new ObroVik.IE.ADXIEMenuItemClickEx_EventHandler(this.addToFolioContextItem_OnClickEx);
            // 
            // _imageList
            // 
            this._imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_imageList.ImageStream")));
            this._imageList.TransparentColor = System.Drawing.Color.Transparent;
            this._imageList.Images.SetKeyName(0, "df.ico");
            // 
            // IEModule
            // 
            this.Commands.Add(this.adxieCommandItem1);
            this.ContextMenu.Add(this.addToFolioContextItem);
            this.HandleShortcuts = true;
            this.LoadInMainProcess = false;
            this.ModuleName = "QuaroRa® Sidebar";
            this.DocumentComplete += new ObroVik.IE.ADXIEDocumentComplete_EventHandler(this.IEModule_DocumentComplete);
            this.DownloadComplete += new ObroVik.IE.ADXIEDownloadComplete_EventHandler(this.IEModule_DownloadComplete);
            this.OnConnect += new ObroVik.IE.ADXIEConnect_EventHandler(this.IEModule_OnConnect);
            this.OnError += new ObroVik.IE.ADXIEError_EventHandler(this.IEModule_OnError);

        }

        /// <summary>
        /// Returns the container, creating one if this is called before InitializeComponent has
        /// assigned it.
        /// </summary>
        public override IContainer GetContainer()
        {
            if (this.components == null)
            {
                this.components = new System.ComponentModel.Container();
            }
            return components;
        }

        /// <summary>
        /// COM registration hook, so registering the assembly also registers the module with the
        /// framework.
        /// </summary>
        [ComRegisterFunction()]
        public static void RegisterIEModule(Type t)
        {
            ADXIEModule.RegisterIEModuleInternal(t);
        }

        [ComUnregisterFunction()]
        public static void UnregisterIEModule(Type t)
        {
            ADXIEModule.UnregisterIEModuleInternal(t);
        }

        public SHDocVw.WebBrowser IEApp
        {
            get { return IEObj as SHDocVw.WebBrowser; }
        }

        public mshtml.HTMLDocument HTMLDocument
        {
            get { return HTMLDocumentObj as mshtml.HTMLDocument; }
        }

        public ADXIEHTMLDocEvents HtmlEvents
        {
            get { return _htmlEvents; }
        }

        private void IEModule_DocumentComplete(object pDisp, string url)
        {
            try
            {
                // Frames also raise DocumentComplete with their own URL, so only a match with the
                // top document's URL triggers injection; a null document throws and is swallowed
                // below.
                if (url == HTMLDocument.url as string)
                {
                    InjectExtension();
                }
            }
            catch (Exception)
            {
                // Might be in "about:Tabs" or "about:blank" this is expected ! 
            }
        }

        private void IEModule_DownloadComplete()
        {
            // Runs the same checks on every download completion, so the property may be set more
            // than once per page.
            InjectExtension();
        }

        private void InjectExtension()
        {
            try
            {
                var doc = HTMLDocument;
                if (doc == null) return;

                // For normal pages, we will have a reference to the webservice script tag
                var webServiceScriptTag = doc.getElementById("QuaroRaSidebarComm");

                // If IE runs into javascript errors, no additional scripts will run, therefore check here
                if (webServiceScriptTag == null)
                {
                    return;
                }

                // Only pages served by the sidebar service receive the add-on object
                Uri pageUri;
                if (!Uri.TryCreate(doc.url, UriKind.Absolute, out pageUri) || pageUri.Host != new Uri(RegisterUrl).Host)
                {
                    return;
                }

                try
                {
                    var win = HTMLDocument.Script;
                    if (win != null)
                    {
                        // Late-bound property set on the script window object, so page script can
                        // reach this COM-visible module's public members such as Show and
                        // ChangeSidebarUrl.
                        win.GetType().InvokeMember("QuaroRaIEExt", BindingFlags.SetProperty, null, win, new object[] { this });
                    }
                }
                catch (Exception)
                {
                }
            }
            catch
            {
            }
        }

        public void Show()
        {
            quaroRaBarItem.Visible = true;
        }

        /// <summary>
        /// Must be assigned before ChangeSidebarUrl is called, because that method does not check
        /// for null.
        /// </summary>
        public BarInterface BarInterface { get; set; }

        public void ChangeSidebarUrl(string url)
        {
            BarInterface.ChangeSidebarUrl(url);
        }

        private void adxieCommandItem1_OnClick(object sender, object htmlDoc)
        {
            // Toggles rather than shows, so a second click hides the bar.
            quaroRaBarItem.Visible = !quaroRaBarItem.Visible;
        }

        private void IEModule_OnConnect(object sender, int threadId)
        {
            CheckForFirstRun();
        }

        private void CheckForFirstRun()
        {
            var path = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);

            // Fix for Windows Vista and Windows 7
            if (path.EndsWith(@"\Local"))
            {
                // On these systems the path ends in AppData\Local, and this turns it into
                // AppData\LocalLow, a folder IE's low-integrity process can write to.
                path += "Low";
            }

            var firstRunPath = string.Format(@"{0}\QuaroRa\firstrun.txt", path);

            // If the file doesnt exist yet, this is a first run
            if (!System.IO.File.Exists(firstRunPath))
            {
                CreateFirstRunFile(firstRunPath);
            }
            else
            {
                var contents = System.IO.File.ReadAllText(firstRunPath);
                // An empty marker file is treated like a missing one, so the first-run steps
                // repeat.
                if (string.IsNullOrEmpty(contents))
                {
                    CreateFirstRunFile(firstRunPath);
                }
            }
        }

        void CreateFirstRunFile(string path)
        {
            var dirPath = System.IO.Path.GetDirectoryName(path);
            if (!System.IO.Directory.Exists(dirPath))
            {
                System.IO.Directory.CreateDirectory(dirPath);
            }

            // Write the text enforces creation of the file
            System.IO.File.WriteAllText(path, DateTime.UtcNow.ToString());

            // Show the sidebar and navigate the QuaroRa IE for registration
            Show();
            // The WinForms timer fires on the UI thread after the current call returns; it is
            // stopped on its first tick, so the navigation happens only once, about 100 ms later.
            var navigateToRegistrationTimer = new Timer
                {
                    Interval = 100
                };
            navigateToRegistrationTimer.Tick += (s, e) =>
                {
                    navigateToRegistrationTimer.Stop();
                    // Navigate2 takes its optional arguments by ref, so Type.Missing values are
                    // boxed into locals.
                    object flags = System.Type.Missing;
                    object targetFrameName = System.Type.Missing;
                    object headers = System.Type.Missing;
                    object postData = System.Type.Missing;
                    object registerUrl = RegisterUrl;
                    IEApp.Navigate2(ref registerUrl, ref flags, ref targetFrameName, ref postData, ref headers);
                };
            navigateToRegistrationTimer.Start();
        }

        [ComVisible(true)]
        public class IECustomContextMenuCommands : ADXIEModule.ADXIEContextMenuCommandDispatcher
        {
            public IECustomContextMenuCommands()
            {

            }
        }

        [ComVisible(true)]
        public class IECustomCommands : ADXIEModule.ADXIECommandDispatcher
        {
            /// <summary>
            /// A public parameterless constructor lets COM create this dispatcher.
            /// </summary>
            public IECustomCommands()
            {

            }
        }

        private void addToFolioContextItem_OnClickEx(object sender, ADXIEMenuItemClickEventArgs e)
        {
            // The page URL is the default. For an img inside an anchor, the parent check picks up
            // the anchor's href. Anything nested two or more levels below the anchor falls back to
            // the page URL.
            string url = HTMLDocument.url;

            // Is the clicked element an href tag, if so - then we just grab the href and send it back to the HTML
            var element = e.HTMLElement as mshtml.IHTMLElement;
            if (element is mshtml.HTMLAnchorElement)
            {
                var htmlElement = element as mshtml.HTMLAnchorElement;
                url = htmlElement.href;
            }
            else
            {
                // Check if the parent is an anchor element, and if so use the href from the anchor
                if (element.parentElement != null && element.parentElement is mshtml.HTMLAnchorElement)
                {
                    var htmlElement = element.parentElement as mshtml.HTMLAnchorElement;
                    url = htmlElement.href;
                }
            }


            // The sidebar is shown even when BarInterface is null; in that case the URL is not
            // forwarded.
            Show();
            if (BarInterface != null)
            {
                BarInterface.NotifyBrowser1("UrlDropped", url);
            }
        }

        /// <summary>
        /// With an empty handler, errors raised by the framework are ignored.
        /// </summary>
        private void IEModule_OnError(ADXIEErrorEventArgs e)
        {
        }
    }
}
