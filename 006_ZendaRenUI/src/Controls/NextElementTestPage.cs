using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ZendaRen.DataModel;
using Point = System.Drawing.Point;
using Size = System.Drawing.Size;
using ZendaRen.Web;

namespace ZendaRen.UI.Controls
{
    /// <summary>
    /// Tries the marked next-page element: the browser clicks it with the next-page settings and
    /// the page tells whether a new page came and how many rows it holds; Back returns to the
    /// first page.
    /// </summary>
    public class NextElementTestPage : BasePage
    {
        private Label labelResult;
        private Button buttonTest;
        private Button buttonBack;
        private Navigator navigator;
        private int clicks;
        private bool goingBack;

        public NextElementTestPage()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.labelResult = new Label();
            this.buttonTest = new Button();
            this.buttonBack = new Button();
            this.panelTop.SuspendLayout();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            this.panelTop.Controls.Add(this.labelResult);
            this.panelButtons.Controls.Add(this.buttonTest);
            this.panelButtons.Controls.Add(this.buttonBack);
            // 
            // labelResult
            // 
            this.labelResult.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.labelResult.Location = new Point(18, 20);
            this.labelResult.Name = "labelResult";
            this.labelResult.Size = new Size(453, 120);
            // 
            // buttonTest
            // 
            this.buttonTest.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.buttonTest.Image = global::ZendaRen.UI.Properties.Resources.NextElementImage;
            this.buttonTest.ImageAlign = ContentAlignment.MiddleLeft;
            this.buttonTest.Location = new Point(371, 7);
            this.buttonTest.Name = "buttonTest";
            this.buttonTest.Size = new Size(100, 23);
            this.buttonTest.Text = "Next page";
            this.buttonTest.TextAlign = ContentAlignment.MiddleRight;
            this.toolTipBase.SetToolTip(this.buttonTest, "Click the next-page element in the browser");
            this.buttonTest.Click += new EventHandler(this.buttonTest_Click);
            // 
            // buttonBack
            // 
            this.buttonBack.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.buttonBack.Image = global::ZendaRen.UI.Properties.Resources.table_edit;
            this.buttonBack.ImageAlign = ContentAlignment.MiddleLeft;
            this.buttonBack.Location = new Point(265, 7);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new Size(100, 23);
            this.buttonBack.Text = "< Back";
            this.buttonBack.TextAlign = ContentAlignment.MiddleRight;
            this.buttonBack.Click += new EventHandler(this.buttonBack_Click);
            // 
            // NextElementTestPage
            // 
            this.Name = "NextElementTestPage";
            this.panelTop.ResumeLayout(false);
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        public override void OnAttach()
        {
            clicks = 0;
            goingBack = false;
            DataTag nextElement = this.SharedData.SiteLayout.GetNextPageElement();
            buttonTest.Enabled = nextElement != null;
            labelResult.Text = nextElement == null ? "No next-page element is marked." : "Next-page element: " + nextElement.ProcessedData;
            base.OnAttach();
        }

        public override void OnDettach()
        {
            ReleaseNavigator();
            base.OnDettach();
        }

        private void buttonTest_Click(object sender, EventArgs e)
        {
            try
            {
                StartNavigator();
                if (navigator.StartClick(this.SharedData.SiteLayout.GetNextPageElement().Path))
                {
                    clicks++;
                    buttonTest.Enabled = false;
                    labelResult.Text = "Clicking the next-page element...";
                }
                else
                {
                    ReleaseNavigator();
                    labelResult.Text = "The next-page element is not on this page.";
                }
            }
            catch (Exception ex)
            {
                ShowException(ex);
            }
        }

        /// <summary>
        /// Goes back as many pages as the test went forward, then returns to marking fields.
        /// </summary>
        private void buttonBack_Click(object sender, EventArgs e)
        {
            try
            {
                goingBack = true;
                GoBack();
            }
            catch (Exception ex)
            {
                ShowException(ex);
            }
        }

        private void GoBack()
        {
            if (clicks > 0)
            {
                StartNavigator();
                if (navigator.StartGoBack())
                {
                    clicks--;
                    return;
                }
                ReleaseNavigator();
            }
            goingBack = false;
            SetPage(PageType.MarkDataFields);
        }

        private void StartNavigator()
        {
            ReleaseNavigator();
            navigator = new Navigator(Explorer, this.SharedData.SiteLayout.NextPageNavigation, this);
            navigator.NavigationComplete += navigator_NavigationComplete;
        }

        private void ReleaseNavigator()
        {
            if (navigator != null)
            {
                navigator.NavigationComplete -= navigator_NavigationComplete;
                navigator.ReleaseResources();
                navigator = null;
            }
        }

        private void navigator_NavigationComplete(Navigator sender, ZendaRen.DataModel.TreeNode tree)
        {
            ReleaseNavigator();
            if (goingBack)
            {
                GoBack();
                return;
            }
            DocumentTreeController controller = new DocumentTreeController(tree, this.SharedData.SiteLayout.ParserSettings.MinimumDataQuality);
            List<DataPage> rows = controller.LoadDataPages(this.SharedData.SiteLayout.GetMasterDataTags());
            labelResult.Text = string.Format("Page {0}: {1}\n{2} rows found.", clicks + 1, Explorer.LocationURL, rows.Count);
            buttonTest.Enabled = true;
        }
    }
}
