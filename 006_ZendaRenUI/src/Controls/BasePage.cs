using System;
using System.Windows.Forms;
using ZendaRen.DataAccess;

namespace ZendaRen.UI.Controls
{
    /// <summary>
    /// The base of the wizard's pages: a top panel for the page's own controls and a bottom strip
    /// for its buttons. A page reaches the wizard that hosts it, and through it the shared data,
    /// the browser and the other pages.
    /// </summary>
    public partial class BasePage : UserControl
    {
        public BasePage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// One new page of the given type, or null for a type that has no page.
        /// </summary>
        public static BasePage CreatePage(PageType pageType)
        {
            BasePage page;
            switch (pageType)
            {
                case PageType.MarkDataFields:
                    page = new MarkDataFieldsPage();
                    break;
                case PageType.ConfirmCollectData:
                    page = new ConfirmCollectDataPage();
                    break;
                case PageType.CollectData:
                    page = new CollectDataPage();
                    break;
                case PageType.ShowData:
                    page = new ShowDataPage();
                    break;
                case PageType.SaveData:
                    page = new SaveDataPage();
                    break;
                case PageType.Licensing:
                    page = new LicensingPage();
                    break;
                case PageType.Options:
                    page = new OptionsPage();
                    break;
                case PageType.EditDataTag:
                    page = new EditDataTagPage();
                    break;
                case PageType.Scheduler:
                    page = new SchedulerPage();
                    break;
                case PageType.NextElementTest:
                    page = new NextElementTestPage();
                    break;
                default:
                    return null;
            }
            page.PageType = pageType;
            return page;
        }

        public PageType PageType { get; private set; }

        /// <summary>
        /// The wizard this page is shown in: the pages sit in its panel.
        /// </summary>
        public DataWizardControl HostPanel
        {
            get
            {
                Control parent = this.Parent;
                while (parent != null && !(parent is DataWizardControl))
                {
                    parent = parent.Parent;
                }
                return (DataWizardControl)parent;
            }
        }

        public SharedData SharedData
        {
            get { return HostPanel.SharedData; }
        }

        public SHDocVw.WebBrowser Explorer
        {
            get { return HostPanel.Explorer; }
        }

        public string HostUrl
        {
            get { return HostPanel.HostUrl; }
        }

        /// <summary>
        /// Called when the page is shown.
        /// </summary>
        public virtual void OnAttach()
        {
            Log.WriteLine("Page " + PageType.ToString());
        }

        /// <summary>
        /// Called when the page is left.
        /// </summary>
        public virtual void OnDettach()
        {
        }

        protected void SetPage(PageType pageType)
        {
            HostPanel.ActivatePage(pageType);
        }

        protected void CloseDataWizard()
        {
            HostPanel.CloseWizard(this);
        }

        protected void ShowException(Exception ex)
        {
            Log.WriteLine(ex.ToString());
            MessageBox.Show(this, ex.Message, ProductInfo.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
