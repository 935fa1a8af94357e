/*
 * Hosts a WinForms WebBrowser in a browser bar so pages can be shown beside the main window, and
 * reports its state back to the host. Navigation requests come in through public methods called by
 * IEModule. Browser events go back out through the Module property cast to IEModule, which updates
 * the toolbar's history, cancel and address controls, and the status text is copied to the host
 * browser. On Load the bar takes the saved title and hot-key flags from GlobalData.Instance into
 * its own fields, and toggling the header writes the title flag back there.
 */
using ObroVik.IE;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Jalbeza.IEsplit
{
    [ComVisible(true), GuidAttribute("79D23906-09AF-4E06-9EAF-31C39431E82E")]
    public class IEsNavigationBar : ObroVik.IE.ADXIEAdvancedBar
    {
        private WebBrowser FrameBrowser;

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Both flags hold 1 for on, and the getters report any other value as 0. They start at 1
        /// until Load copies the stored values in through RefreshOptions.
        /// </summary>
        private int ENABLE_HOT_KEY = 1;
        private int SHOW_TITLE = 1;

        public IEsNavigationBar()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.FrameBrowser = new WebBrowser();
            SuspendLayout();
            // 
            // FrameBrowser
            // 
            this.FrameBrowser.Dock = DockStyle.Fill;
            this.FrameBrowser.Location = new Point(0, 0);
            this.FrameBrowser.MinimumSize = new Size(20, 20);
            this.FrameBrowser.Name = "FrameBrowser";
            this.FrameBrowser.Size = new Size(826, 733);
            this.FrameBrowser.TabIndex = 4;
            this.FrameBrowser.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(this.browser_DocumentCompleted);
            this.FrameBrowser.Navigated += new WebBrowserNavigatedEventHandler(this.webBrowser1_Navigated);
            this.FrameBrowser.Navigating += new WebBrowserNavigatingEventHandler(this.webBrowser1_Navigating);
            this.FrameBrowser.ProgressChanged += new WebBrowserProgressChangedEventHandler(this.webBrowser1_ProgressChanged);
            this.FrameBrowser.StatusTextChanged += new System.EventHandler(this.webBrowser1_StatusTextChanged);
            // 
            // IEsNavigationBar
            // 
            this.ActiveHeaderBackColor = SystemColors.ControlLight;
            this.AutoValidate = AutoValidate.Disable;
            this.BackColor = Color.White;
            this.BorderStyle = BorderStyle.FixedSingle;
            this.Controls.Add(this.FrameBrowser);
            this.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(161)));
            this.ForeColor = SystemColors.WindowText;
            this.HeaderFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(161)));
            this.InactiveHeaderBackColor = SystemColors.Control;
            this.Name = "IEsNavigationBar";
            this.Size = new Size(826, 733);
            this.Title = "Jalbeza ie-split";
            this.Load += new System.EventHandler(this.IEsNavigationBar_Load);
            this.Click += new System.EventHandler(this.IEsNavigationBar_Click);
            ResumeLayout(false);
        }

        /// <summary>
        /// The container is created on the first request, so later calls return the same instance.
        /// </summary>
        public override System.ComponentModel.IContainer GetContainer()
        {
            if (this.components == null)
                this.components = new System.ComponentModel.Container();
            return this.components;
        }

        /// <summary>
        /// Both properties use the as operator, so they yield null when the host object is not of
        /// that COM type. The status handlers below write IEApp.StatusText directly.
        /// </summary>
        public SHDocVw.WebBrowser IEApp
        {
            get { return Module.IEObj as SHDocVw.WebBrowser; }
        }

        public mshtml.HTMLDocument HTMLDocument
        {
            get { return Module.HTMLDocumentObj as mshtml.HTMLDocument; }
        }

        public void NavigateBrowser(string url)
        {
            // Script errors are suppressed while the page loads. browser_DocumentCompleted clears
            // the flag again and instead attaches Window_Error, which marks each window error as
            // handled.
            FrameBrowser.ScriptErrorsSuppressed = true;
            FrameBrowser.Navigate(url);
        }

        public void NavigateRefresh()
        {
            FrameBrowser.Refresh();
        }

        public void NavigateInHistory(string Direction)
        {
            // Direction is matched case-sensitively against exactly "Forward" or "Back". Any other
            // string does nothing, and a null throws because Equals is called on it.
            if (Direction.Equals("Forward")) FrameBrowser.GoForward(); else if (Direction.Equals("Back")) FrameBrowser.GoBack();
        }

        public void CancelNavigation()
        {
            FrameBrowser.Stop();
            // Stopping ends the load, so the toolbar's cancel button is disabled. The cast throws
            // if the host module is not an IEModule.
            IEModule ie = (IEModule)Module;
            ie.CancelButtonEnabled(false);
        }

        public void set_show_title(int value)
        {
            SHOW_TITLE = value;
        }

        public int get_show_title()
        {
            // Any value other than 1, such as 2 or -1, reports 0, so callers always see a strict
            // 0/1 flag.
            if (SHOW_TITLE == 1) return 1; else return 0;
        }

        public void set_enable_hotkey(int value)
        {
            ENABLE_HOT_KEY = value;
        }

        public int get_enable_hotkey()
        {
            if (ENABLE_HOT_KEY == 1) return 1; else return 0;
        }

        private void webBrowser1_StatusTextChanged(object sender, EventArgs e)
        {
            IEApp.StatusText = FrameBrowser.StatusText;
        }

        //IE callback functions
        public void Tools_PrintDialog()
        {
            FrameBrowser.ShowPrintDialog();
        }

        public void Tools_PrintPreview()
        {
            FrameBrowser.ShowPrintPreviewDialog();
        }

        public void Tools_PageSetup()
        {
            FrameBrowser.ShowPageSetupDialog();
        }

        public void Tools_PrintCurrentPage()
        {
            FrameBrowser.Print();
        }

        public void Tools_SaveAsDialog()
        {
            FrameBrowser.ShowSaveAsDialog();
        }

        public void Tools_HideShowScrollbars()
        {
            if (FrameBrowser.ScrollBarsEnabled)
            {
                FrameBrowser.ScrollBarsEnabled = false;
            }
            else
            {
                FrameBrowser.ScrollBarsEnabled = true;
            }
        }

        public void Tools_HideShowTitleBar()
        {
            // Toggling the header also saves the choice. UpdateOptions(0, -1) stores title off and
            // leaves the stored hot-key value unchanged, because -1 means no change.
            if (ShowHeader)
            {
                ShowHeader = false;
                GlobalData.Instance.UpdateOptions(0,-1);
            }
            else
            {
                ShowHeader = true;
                GlobalData.Instance.UpdateOptions(1, -1);
            }

        }

        private void browser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            FrameBrowser.ScriptErrorsSuppressed = false;
            Title = FrameBrowser.DocumentTitle;
            IEModule ie = (IEModule)Module;

            // After each completed load the history buttons follow CanGoBack and CanGoForward.
            // Cancel is disabled because loading has finished.
            if (FrameBrowser.CanGoBack)
                ie.HistoryBackButtonEnabled(true);
            else
                ie.HistoryBackButtonEnabled(false);

            if (FrameBrowser.CanGoForward)
                ie.HistoryForwardButtonEnabled(true);
            else
                ie.HistoryForwardButtonEnabled(false);

            ie.CancelButtonEnabled(false);
            ((WebBrowser)sender).Document.Window.Error += new HtmlElementErrorEventHandler(Window_Error);
        }

        void Window_Error(object sender, HtmlElementErrorEventArgs e)
        {
            e.Handled = true;
        }

        private void webBrowser1_ProgressChanged(object sender, WebBrowserProgressChangedEventArgs e)
        {
            IEApp.StatusText = FrameBrowser.StatusText;
        }

        private void webBrowser1_Navigated(object sender, WebBrowserNavigatedEventArgs e)
        {
            IEModule ie = (IEModule)Module;
            // Navigated fires before the document completes. The title and address are updated
            // early, and cancel stays enabled until DocumentCompleted disables it.
            Title = FrameBrowser.DocumentTitle;
            ie.setAddressText(FrameBrowser.Url.ToString());
            ie.CancelButtonEnabled(true);
        }

        private void webBrowser1_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            IEApp.StatusText = FrameBrowser.StatusText;
        }

        /// <summary>
        /// Takes the saved title and hot key options when the bar is put into the browser's window.
        /// </summary>
        private void IEsNavigationBar_Load(object sender, EventArgs e)
        {
            // RefreshOptions copies the stored flags into SHOW_TITLE and ENABLE_HOT_KEY. The
            // header is then shown only when the title flag is exactly 1.
            GlobalData.Instance.RefreshOptions(this);
            ShowHeader = get_show_title() == 1;
        }

        private void IEsNavigationBar_Click(object sender, EventArgs e)
        {
            MessageBox.Show("IE Click");
        }
    }
}
