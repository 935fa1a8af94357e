/*
 * Hosts a set of wizard pages stacked in one panel and switches between them, keeping a back-stack
 * of page types and a SharedData object. AddPages creates each page once and adds it hidden;
 * ActivatePage then detaches and hides the current page before showing and attaching the requested
 * one. GoBack walks the history, or raises CloseWizardRequested once it is empty. The browser
 * given to SetExplorer supplies HostUrl, which selects the site layout to load. Disposal empties
 * the collected records and the layout's tags.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SHDocVw;
using ZendaRen.DataAccess;

namespace ZendaRen.UI.Controls
{
    public partial class DataWizardControl : UserControl
    {
        /// <summary>
        /// Page types in the order they were left; the last entry is the page GoBack returns to.
        /// Only ActivatePage adds to it, and only when a page was active.
        /// </summary>
        private List<PageType> History =  new List<PageType>();
        /// <summary>
        /// One instance per page type; Dictionary.Add throws if AddPages is given a type that is
        /// already registered.
        /// </summary>
        private Dictionary<PageType, BasePage> pages = new Dictionary<PageType, BasePage>();
        /// <summary>
        /// Raised with the requesting page as sender, by CloseWizard and by GoBack when no history
        /// is left.
        /// </summary>
        public EventHandler CloseWizardRequested;
        public DataWizardControl()
            : base()
        {
            Log.WriteLine("Data folder :" + FileSystem.DataFolder);
            InitializeComponent();
            SharedData = new SharedData();
            this.Disposed += new EventHandler(DataScrapingForm_Disposed);
        }
        private SHDocVw.WebBrowser explorer;
        public SHDocVw.WebBrowser Explorer
        {
            get { return explorer; }
            set { explorer = value; }
        }

        public void SetSiteLayoutFromExplorer()
        {
            if (Explorer != null)
            {
                // Only loaded once a browser is set, since HostUrl is empty without one.
                SharedData.SiteLayout = SiteLayoutAccess.LoadSiteLayout(HostUrl);
            }
        }

        public void SetExplorer(object exp)
        {
            Explorer = (SHDocVw.WebBrowser)exp;
        }

        /// <summary>
        /// Just the host part of the browser's address; an address without a host, such as a local
        /// file, gives "localhost", and no browser or no address gives an empty string.
        /// </summary>
        public string HostUrl
       {
           get
           {
               if (Explorer == null || string.IsNullOrEmpty(Explorer.LocationURL))
               {
                   return "";
               }
               Uri myUri = new Uri(Explorer.LocationURL);
               if (!string.IsNullOrEmpty(myUri.Host))
               {
                   return myUri.Host;
               }
               else
               {
                   return "localhost";
               }
            }
        }



        public SharedData SharedData { get; private set; }

        public void AddPages(params PageType[] pageTypes)
        {
            if (SharedData == null)
            {
                SharedData = new SharedData();
            }

            if (pageTypes == null)
            {
                return;
            }

            foreach (PageType pt in pageTypes)
            {
                // Types that CreatePage returns null for are skipped, so ContainsPage reports them
                // as absent.
                BasePage page = BasePage.CreatePage(pt);
                if (page != null)
                {
                    pages.Add(pt, page);
                }
            }
            this.panel.SuspendLayout();
            this.SuspendLayout();

            foreach(KeyValuePair<PageType, BasePage> kvp in pages)
            {
                BasePage page = kvp.Value;

                // Each page covers the whole panel and keeps doing so on resize through the four
                // anchors; all start hidden until ActivatePage shows one.
                page.Anchor = AnchorStyles.Top | AnchorStyles.Bottom |
                    AnchorStyles.Left | AnchorStyles.Right;

                page.Location = new Point(0, 0);
                page.Size = new Size(this.panel.Size.Width,
                    this.panel.Size.Height);

                page.Visible = false;
                this.panel.Controls.Add(page);
            }

            this.panel.ResumeLayout();
            this.ResumeLayout();


        }


        /// <summary>
        /// Detaches the active page but leaves it visible and still active.
        /// </summary>
        public void CloseActivePage()
        {
            if (ActivePage != null)
            {
                ActivePage.OnDettach();
            }
        }

        /// <summary>
        /// Empties each record's Path and item lists, the record list and the layout's tags, then
        /// drops the browser reference.
        /// </summary>
        void DataScrapingForm_Disposed(object sender, EventArgs e)
        {
            if (SharedData != null && SharedData.CollectedData != null  && SharedData.CollectedData.DataPages != null)
            {
                foreach (var dp in SharedData.CollectedData.DataPages)
                {
                    foreach (var d in dp.DataItems)
                    {
                        if (d.Path != null)
                        {
                            d.Path.Clear();
                        }
                    }
                    dp.DataItems.Clear();
                }
                SharedData.CollectedData.DataPages.Clear();
                SharedData.SiteLayout.DataTags.Clear();
            }

            if (SharedData != null && SharedData.CollectedData != null && SharedData.CollectedData.DataPages != null)
            {
                this.SharedData.CollectedData.DataPages.Clear();
                    
            }

            this.Explorer = null;

        }

        private BasePage GetPage(PageType pageType)
        {
            BasePage retVal = null;
            if (pages.ContainsKey(pageType))
            {
                retVal = pages[pageType];

            }
            return retVal;
        }

        public bool ContainsPage(PageType pageType)
        {
            return pages.ContainsKey(pageType);
        }

        public BasePage ActivePage { get; set; }
        private void DataScrapingForm_Load(object sender, EventArgs e)
        {
            SetWindowTitle();
        }

        public void SetWindowTitle()
        {
            CLicense lic = CLicense.GetCurrent();
            System.Reflection.Assembly asm = System.Reflection.Assembly.GetExecutingAssembly();
            System.Reflection.AssemblyName assemblyName = asm.GetName();
            this.Text = "MelvoVia " + assemblyName.Version.ToString();
            if (!lic.HasFeatures)
            {
                this.Text += " (Free Edition)";
            }
        }

        /// <summary>
        /// Unknown types are logged and ignored, leaving the current page and the history
        /// unchanged.
        /// </summary>
        public void ActivatePage(PageType state)
        {

            BasePage newPage = GetPage(state);
            if (newPage == null)
            {
                Log.WriteLine("Attepmt to open page " + state.ToString());
                return;
            }


            // The page being left is recorded, detached and hidden before the new one is shown.
            if (ActivePage != null)
            {
                History.Add(ActivePage.PageType);
                ActivePage.OnDettach();
                ActivePage.Visible = false;
            }

            ActivePage = newPage;
            if (ActivePage != null)
            {
                ActivePage.Visible = true;
                ActivePage.OnAttach();
            }

            this.BringToFront();
        }

        /// <summary>
        /// No history entry is made, so GoBack afterwards returns to the last recorded page.
        /// </summary>
        public void Clear()
        {
            if (ActivePage != null)
            {
                ActivePage.OnDettach();
                ActivePage.Visible = false;
                ActivePage = null;
            }
        }

        /// <summary>
        /// ActivatePage pushes the page being left, so that entry and the target's are both removed
        /// afterwards: with history [A] and B active, ActivatePage(A) gives [A, B] and RemoveRange
        /// leaves [].
        /// </summary>
        public void GoBack(BasePage page)
        {
            if (History.Count > 0) // History contains last page in the end
            {
                ActivatePage(History[History.Count - 1]);
                if (History.Count >= 2)
                {
                    History.RemoveRange(History.Count - 2, 2);
                }
            }
            else
            {
                if (this.CloseWizardRequested != null)
                {
                    CloseWizardRequested(page, new EventArgs());
                }

            }
        }


        public void CloseWizard(BasePage sender)
        {
            if (this.CloseWizardRequested != null)
            {
                CloseWizardRequested(sender, new EventArgs());
            }
        }

    }
}
