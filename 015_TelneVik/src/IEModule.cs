/*
 * An Internet Explorer add-on module that registers a toolbar and an F8 shortcut and rewrites HTML
 * pages while they load. OnDataAvailable watches responses for any non-blank URL. For text/html it
 * first asks to preview the data, then, once the whole page is there, puts a meta tag setting
 * x-ua-compatible to IE=7 before </head> and writes the changed page back to the data stream and
 * the cache. A custom window message and the F8 shortcut both act through the UstToolbar instance
 * that the toolbar item creates, and COM registration is passed on to the base class.
 */
using ObroVik.IE;
using System.Windows.Forms;
using System.Data;
using System.Text;
using System;
using TelneVik;
using System.Management;
using mshtml;

namespace TelneVik
{
    /// <summary>
    /// This fixed Guid is the COM class identity used when the module is registered.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true), System.Runtime.InteropServices.Guid("1AA6F6F0-9C80-49FB-B8F1-6571300F3850")]
    public class IEModule : ObroVik.IE.ADXIEModule
    {

        /// <summary>
        /// Backing field for MevcutKayit, which only stores and returns it.
        /// </summary>
        private SigortaKayit mevcutKayit = null;

        public SigortaKayit MevcutKayit
        {
            get { return mevcutKayit; }
            set { mevcutKayit = value; }
        }

        /// <summary>
        /// Passed to GetQueryInfo to read the response's Content-Type header.
        /// </summary>
        const int HTTP_QUERY_CONTENT_TYPE = 1;
        const int WM_USER = 0x0400;
        /// <summary>
        /// WM_USER (0x0400) plus 1000 gives 0x07E8, or 2024, the message id that
        /// IEModule_OnSendMessage handles.
        /// </summary>
        const int MYMESSAGE = WM_USER + 1000;
        private SocketClient socketClient;

        private ObroVik.IE.ADXIEKeyboardShortcut adxıeKeyboardShortcut1;

        public UstToolbar TB;

        private ObroVik.IE.ADXIEToolBarItem adxıeToolBarItem1;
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

        /// <summary>
        /// Creates the toolbar item, which is built from the type name TelneVik.UstToolbar, and the
        /// F8 shortcut. It then sets the module properties and attaches the message and data
        /// handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.adxıeToolBarItem1 = new ObroVik.IE.ADXIEToolBarItem(this.components);
            this.adxıeKeyboardShortcut1 = new ObroVik.IE.ADXIEKeyboardShortcut(this.components);

            // obdelixIEToolBarItem1
            this.adxıeToolBarItem1.LoadAtStartup = true;
            this.adxıeToolBarItem1.MenuText = "VelroLia Sorgulama";
            this.adxıeToolBarItem1.Title = "VelroLia Sorgulama";
            this.adxıeToolBarItem1.ToolBarType = "TelneVik.UstToolbar";

            // adxıeKeyboardShortcut1
            this.adxıeKeyboardShortcut1.ShortcutText = "F8";
            this.adxıeKeyboardShortcut1.OnAction += new ObroVik.IE.ADXIEKeyboardShortcut_EventHandler(this.adxıeKeyboardShortcut1_OnAction);

            // properties - IEModule
            this.HandleShortcuts = true;
            this.LoadInMainProcess = false;
            this.ModuleName = "TelneVik";

            // properties - collections
            this.ToolBars.Add(this.adxıeToolBarItem1);
            this.OnSendMessage += new ADXIESendMessage_EventHandler(this.IEModule_OnSendMessage);
            this.OnDataAvailable += new ADXIEDataAvailable_EventHandler(this.IEModule_OnDataAvailable);
        }

        /// <summary>
        /// At DataReadyForDownload, setting PreviewData makes the content available for rewriting,
        /// so that at DataFullyAvailable e.Data holds the whole page. The header and the body are
        /// decoded with the same encoding.
        /// </summary>
        private void IEModule_OnDataAvailable(object sender, ADXIEDataAvailableEventArgs e)
        {
            if (IsTargetDomain(e.Url))
            {
                string contentType = string.Empty;
                Encoding encoding = Encoding.Default;

                byte[] ctData = e.GetQueryInfo(HTTP_QUERY_CONTENT_TYPE);
                if (ctData != null)
                    contentType = encoding.GetString(ctData);

                if (contentType.StartsWith("text/html"))
                {
                    switch (e.DataState)
                    {
                        case ADXIEDataAvailableEventArgs.ADXIEReportDataState.DataReadyForDownload:
                            e.PreviewData = true;
                            break;
                        case ADXIEDataAvailableEventArgs.ADXIEReportDataState.DataFullyAvailable:
                            if ((e.Data != null) && (e.Data.Length > 0))
                            {
                                // GetBuffer returns the stream's backing array, which can be
                                // longer than the content, so only Length bytes are decoded.
                                string source = encoding.GetString(e.Data.GetBuffer(), 0, (int)e.Data.Length);

                                if (InjectHTMLCode(ref source))
                                {
                                    // The stream is cut to zero before writing so the longer
                                    // rewritten page replaces the old one, and UpdateCacheFile
                                    // then saves it to the cache.
                                    e.Data.SetLength(0);
                                    byte[] buff = encoding.GetBytes(source);
                                    e.Data.Write(buff, 0, buff.Length);
                                    e.UpdateCacheFile(false);
                                }
                            }
                            break;
                    }
                }
            }


        }



        /// <summary>
        /// Returns true only when &lt;/head&gt; is found after index 0, so a match at index 0
        /// counts as absent. Exact-case "x-ua-compatible" text is deleted first, and &lt;/head&gt;
        /// is searched again because the deletion moves it. For
        /// "&lt;html&gt;&lt;head&gt;&lt;/head&gt;", &lt;/head&gt; is at 12 and the result is
        /// "&lt;html&gt;&lt;head&gt;&lt;meta .../&gt;&lt;/head&gt;".
        /// </summary>
        private bool InjectHTMLCode(ref string source)
        {
            int pos;
            pos = source.IndexOf("</head>", StringComparison.InvariantCultureIgnoreCase);
            if (pos > 0)
            {

                if (source.IndexOf("x-ua-compatible", StringComparison.CurrentCultureIgnoreCase) != -1)
                {
                    source = source.Replace("x-ua-compatible", "");
                    pos = source.IndexOf("</head>", StringComparison.InvariantCultureIgnoreCase);
                }

                source = source.Substring(0, pos) + "<meta http-equiv=\"x-ua-compatible\" content=\"IE=7\" />" + source.Substring(pos, source.Length - pos);
                return true;
            }

            return false;
        }
        private bool IsTargetDomain(string url)
        {
            #region noClue
            try
            {
                // Any non-empty URL other than about:blank counts as a target, so nearly every
                // page is processed.
                if (!string.IsNullOrEmpty(url) && url != "about:blank")
                {
                    return true;
                }
            }
            catch { } // ignore parsing exceptions
            return false;
            #endregion
        }

        /// <summary>
        /// The UTF-8 bind option overrides the codepage. The UTF-7 and UTF-8 codepages map
        /// directly, and every other codepage falls back to Encoding.Default.
        /// </summary>
        private Encoding GetEncoding(ADXIEBindInfoOptions options, ADXIEBICodepage codepage)
        {
            if ((options & ADXIEBindInfoOptions.ADXIEBIO_UTF8_UNICODE) != 0)
                return Encoding.UTF8;

            switch (codepage)
            {
                case ADXIEBICodepage.ADXIEBIC_UTF_7:
                    return Encoding.UTF7;
                case ADXIEBICodepage.ADXIEBIC_UTF_8:
                    return Encoding.UTF8;
                default:
                    return Encoding.Default;
            }
        }

        private Encoding GetEncoding(ADXIEBindInfo binfo)
        {
            return GetEncoding(binfo.Options, binfo.CodePage);
        }

        public override System.ComponentModel.IContainer GetContainer()
        {
            // Creates the container on first use, so the base class gets one even if
            // InitializeComponent has not run.
            if (components == null)
                components = new System.ComponentModel.Container();
            return components;
        }

        [System.Runtime.InteropServices.ComRegisterFunctionAttribute()]
        public static new void RegisterIEModule(Type t)
        {
            // Runs during COM registration of the assembly and passes the type to the base class
            // helper. The "new" keyword hides the base class's static method of the same name.
            ObroVik.IE.ADXIEModule.RegisterIEModuleInternal(t);
        }

        [System.Runtime.InteropServices.ComUnregisterFunctionAttribute()]
        public static new void UnregisterIEModule(Type t)
        {
            ObroVik.IE.ADXIEModule.UnregisterIEModuleInternal(t);
        }

        [System.Runtime.InteropServices.ComVisible(true)]
        public class IECustomContextMenuCommands : ObroVik.IE.ADXIEModule.ADXIEContextMenuCommandDispatcher
        {
        }

        [System.Runtime.InteropServices.ComVisible(true)]
        public class IECustomCommands : ObroVik.IE.ADXIEModule.ADXIECommandDispatcher
        {
        }

        public SHDocVw.WebBrowser IEApp
        {
            get
            {
                // The "as" cast gives null when the browser object is not an SHDocVw.WebBrowser.
                return (IEObj as SHDocVw.WebBrowser);
            }
        }

        public mshtml.HTMLDocument HTMLDocument
        {
            get
            {
                return (HTMLDocumentObj as mshtml.HTMLDocument);
            }
        }

        #region Public Fonksiyonlar

        public void TabiGoster()
        {
            this.TabActivate();
        }

        #endregion

        private void IEModule_OnSendMessage(ADXIESendMessageEventArgs e)
        {
            // The tab is activated only when the toolbar's cmbSigortaSirketi combo box, found by
            // name anywhere in its control tree, has non-empty text.
            if (e.Message == MYMESSAGE)
            {
                UstToolbar t = (adxıeToolBarItem1.ToolBarObj as UstToolbar);
                if ((t.Controls.Find("cmbSigortaSirketi", true)[0] as ComboBox).Text != "")
                {
                    this.TabActivate();
                }
            }
        }

        #region Kısayol Tuşları

        private void adxıeKeyboardShortcut1_OnAction(object sender)
        {
            // F8 calls UzakMasaYardimGoster on the toolbar instance that the toolbar item created.
            UstToolbar t = (adxıeToolBarItem1.ToolBarObj as UstToolbar);
            t.UzakMasaYardimGoster();
        }

        #endregion

    }
}
