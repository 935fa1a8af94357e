using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZendaRen.UI.Controls
{
    /// <summary>
    /// Asks before more rows are collected: the layout is crawled again from its start page (the
    /// browser goes back there from any other page), and the rows are added to those collected so far.
    /// </summary>
    public class ConfirmCollectDataPage : BasePage
    {
        private Label labelQuestion;
        private Button buttonCollect;
        private Button buttonEdit;

        public ConfirmCollectDataPage()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.labelQuestion = new Label();
            this.buttonCollect = new Button();
            this.buttonEdit = new Button();
            this.panelTop.SuspendLayout();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            this.panelTop.Controls.Add(this.labelQuestion);
            this.panelButtons.Controls.Add(this.buttonCollect);
            this.panelButtons.Controls.Add(this.buttonEdit);
            // 
            // labelQuestion
            // 
            this.labelQuestion.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.labelQuestion.Location = new Point(18, 20);
            this.labelQuestion.Name = "labelQuestion";
            this.labelQuestion.Size = new Size(453, 80);
            // 
            // buttonCollect
            // 
            this.buttonCollect.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.buttonCollect.Image = global::ZendaRen.UI.Properties.Resources.table_go;
            this.buttonCollect.ImageAlign = ContentAlignment.MiddleLeft;
            this.buttonCollect.Location = new Point(371, 7);
            this.buttonCollect.Name = "buttonCollect";
            this.buttonCollect.Size = new Size(100, 23);
            this.buttonCollect.Text = "Collect >";
            this.buttonCollect.TextAlign = ContentAlignment.MiddleRight;
            this.toolTipBase.SetToolTip(this.buttonCollect, "Collect the rows again, from the start page of the data fields");
            this.buttonCollect.Click += new EventHandler(this.buttonCollect_Click);
            // 
            // buttonEdit
            // 
            this.buttonEdit.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.buttonEdit.Image = global::ZendaRen.UI.Properties.Resources.table_edit;
            this.buttonEdit.ImageAlign = ContentAlignment.MiddleLeft;
            this.buttonEdit.Location = new Point(265, 7);
            this.buttonEdit.Name = "buttonEdit";
            this.buttonEdit.Size = new Size(100, 23);
            this.buttonEdit.Text = "< Edit";
            this.buttonEdit.TextAlign = ContentAlignment.MiddleRight;
            this.buttonEdit.Click += new EventHandler(this.buttonEdit_Click);
            // 
            // ConfirmCollectDataPage
            // 
            this.Name = "ConfirmCollectDataPage";
            this.panelTop.ResumeLayout(false);
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        public override void OnAttach()
        {
            labelQuestion.Text = string.Format("You have {0} rows of data collected.\nCollecting starts again from the page the data fields were marked on, and the rows it finds are added to these.",
                this.SharedData.CollectedData.DataPages.Count);
            buttonEdit.Visible = this.HostPanel.ContainsPage(PageType.MarkDataFields);
            base.OnAttach();
        }

        private void buttonCollect_Click(object sender, EventArgs e)
        {
            SetPage(PageType.CollectData);
        }

        private void buttonEdit_Click(object sender, EventArgs e)
        {
            SetPage(PageType.MarkDataFields);
        }
    }
}
