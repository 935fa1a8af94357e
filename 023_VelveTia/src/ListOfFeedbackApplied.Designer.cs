namespace VelveTia
{
    partial class ListOfFeedbackApplied
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.barButtonItemViewFeedback = new DevExpress.XtraBars.BarButtonItem();
            this.ribbonPageGroup2 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.barButtonItemApplyFeedback = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemProvideFeedbackWithFeedback = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemFlagFeedback = new DevExpress.XtraBars.BarButtonItem();
            this.ribbonPageGroup1 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.barButtonItemDeleteFeedback = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemEditFeedback = new DevExpress.XtraBars.BarButtonItem();
            this.ribbonPage1 = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.ribbonPageGroup4 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.barButtonItemCloseDialog = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemViewOperatingPrinciple = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemViewProblemSatement = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemViewWhatWeDo = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemViewProjectInformation = new DevExpress.XtraBars.BarButtonItem();
            this.xpCollectionFeedback = new DevExpress.Xpo.XPCollection();
            this.treeListFeedback = new DevExpress.XtraTreeList.TreeList();
            this.treeListColumn1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn2 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn3 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn4 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.ribbonControl1 = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.barButtonItemAnalyzePersonFunciton = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemFlagPersonFunctionForAnalysis = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem5 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem6 = new DevExpress.XtraBars.BarButtonItem();
            this.defaultLookAndFeelOffice = new DevExpress.LookAndFeel.DefaultLookAndFeel(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.xpCollectionFeedback)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeListFeedback)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl1)).BeginInit();
            this.SuspendLayout();
            // 
            // barButtonItemViewFeedback
            // 
            this.barButtonItemViewFeedback.Caption = "View Selected Feedback";
            this.barButtonItemViewFeedback.Id = 20;
            this.barButtonItemViewFeedback.LargeGlyph = global::VelveTia.Properties.Resources.viewfeedback;
            this.barButtonItemViewFeedback.Name = "barButtonItemViewFeedback";
            this.barButtonItemViewFeedback.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemViewFeedback_ItemClick);
            // 
            // ribbonPageGroup2
            // 
            this.ribbonPageGroup2.AllowTextClipping = false;
            this.ribbonPageGroup2.ItemLinks.Add(this.barButtonItemApplyFeedback);
            this.ribbonPageGroup2.ItemLinks.Add(this.barButtonItemProvideFeedbackWithFeedback);
            this.ribbonPageGroup2.ItemLinks.Add(this.barButtonItemFlagFeedback);
            this.ribbonPageGroup2.Name = "ribbonPageGroup2";
            this.ribbonPageGroup2.ShowCaptionButton = false;
            this.ribbonPageGroup2.Text = "Feedback Tools";
            // 
            // barButtonItemApplyFeedback
            // 
            this.barButtonItemApplyFeedback.Caption = "Apply Selected Feedback";
            this.barButtonItemApplyFeedback.Id = 19;
            this.barButtonItemApplyFeedback.LargeGlyph = global::VelveTia.Properties.Resources.applyfeedback;
            this.barButtonItemApplyFeedback.Name = "barButtonItemApplyFeedback";
            this.barButtonItemApplyFeedback.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemApplyFeedback_ItemClick);
            // 
            // barButtonItemProvideFeedbackWithFeedback
            // 
            this.barButtonItemProvideFeedbackWithFeedback.Caption = "Provide Feedback With Feedback";
            this.barButtonItemProvideFeedbackWithFeedback.Id = 17;
            this.barButtonItemProvideFeedbackWithFeedback.LargeGlyph = global::VelveTia.Properties.Resources.providefeedback;
            this.barButtonItemProvideFeedbackWithFeedback.Name = "barButtonItemProvideFeedbackWithFeedback";
            this.barButtonItemProvideFeedbackWithFeedback.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemProvideFeedbackWithFeedback_ItemClick);
            // 
            // barButtonItemFlagFeedback
            // 
            this.barButtonItemFlagFeedback.Caption = "Flag Feedback as Communication";
            this.barButtonItemFlagFeedback.Id = 18;
            this.barButtonItemFlagFeedback.LargeGlyph = global::VelveTia.Properties.Resources.flagfeedbackascommunication;
            this.barButtonItemFlagFeedback.Name = "barButtonItemFlagFeedback";
            this.barButtonItemFlagFeedback.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemFlagFeedback_ItemClick);
            // 
            // ribbonPageGroup1
            // 
            this.ribbonPageGroup1.ItemLinks.Add(this.barButtonItemViewFeedback);
            this.ribbonPageGroup1.ItemLinks.Add(this.barButtonItemDeleteFeedback);
            this.ribbonPageGroup1.ItemLinks.Add(this.barButtonItemEditFeedback);
            this.ribbonPageGroup1.Name = "ribbonPageGroup1";
            this.ribbonPageGroup1.ShowCaptionButton = false;
            this.ribbonPageGroup1.Text = "Edit";
            // 
            // barButtonItemDeleteFeedback
            // 
            this.barButtonItemDeleteFeedback.Caption = "Delete Selected Feedback";
            this.barButtonItemDeleteFeedback.Id = 22;
            this.barButtonItemDeleteFeedback.LargeGlyph = global::VelveTia.Properties.Resources.deletefeedback;
            this.barButtonItemDeleteFeedback.Name = "barButtonItemDeleteFeedback";
            this.barButtonItemDeleteFeedback.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemDeleteFeedback_ItemClick);
            // 
            // barButtonItemEditFeedback
            // 
            this.barButtonItemEditFeedback.Caption = "Edit Selected Feedback";
            this.barButtonItemEditFeedback.Id = 21;
            this.barButtonItemEditFeedback.LargeGlyph = global::VelveTia.Properties.Resources.editfeedback;
            this.barButtonItemEditFeedback.Name = "barButtonItemEditFeedback";
            this.barButtonItemEditFeedback.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemEditFeedback_ItemClick);
            // 
            // ribbonPage1
            // 
            this.ribbonPage1.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.ribbonPageGroup1,
            this.ribbonPageGroup2,
            this.ribbonPageGroup4});
            this.ribbonPage1.Name = "ribbonPage1";
            this.ribbonPage1.Text = "ribbonPage1";
            // 
            // ribbonPageGroup4
            // 
            this.ribbonPageGroup4.ItemLinks.Add(this.barButtonItemCloseDialog);
            this.ribbonPageGroup4.Name = "ribbonPageGroup4";
            this.ribbonPageGroup4.ShowCaptionButton = false;
            this.ribbonPageGroup4.Text = "Exit";
            // 
            // barButtonItemCloseDialog
            // 
            this.barButtonItemCloseDialog.Caption = "Close Dialog";
            this.barButtonItemCloseDialog.Id = 0;
            this.barButtonItemCloseDialog.LargeGlyph = global::VelveTia.Properties.Resources.cancel;
            this.barButtonItemCloseDialog.Name = "barButtonItemCloseDialog";
            this.barButtonItemCloseDialog.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemCloseDialog_ItemClick);
            // 
            // barButtonItemViewOperatingPrinciple
            // 
            this.barButtonItemViewOperatingPrinciple.Caption = "View Operating Principle";
            this.barButtonItemViewOperatingPrinciple.Id = 1;
            this.barButtonItemViewOperatingPrinciple.LargeGlyph = global::VelveTia.Properties.Resources.showprint;
            this.barButtonItemViewOperatingPrinciple.Name = "barButtonItemViewOperatingPrinciple";
            // 
            // barButtonItemViewProblemSatement
            // 
            this.barButtonItemViewProblemSatement.Caption = "View Problem Statement";
            this.barButtonItemViewProblemSatement.Id = 2;
            this.barButtonItemViewProblemSatement.LargeGlyph = global::VelveTia.Properties.Resources.problemstateent;
            this.barButtonItemViewProblemSatement.Name = "barButtonItemViewProblemSatement";
            // 
            // barButtonItemViewWhatWeDo
            // 
            this.barButtonItemViewWhatWeDo.Caption = "View What We Do";
            this.barButtonItemViewWhatWeDo.Id = 3;
            this.barButtonItemViewWhatWeDo.LargeGlyph = global::VelveTia.Properties.Resources.whatwedo;
            this.barButtonItemViewWhatWeDo.Name = "barButtonItemViewWhatWeDo";
            // 
            // barButtonItemViewProjectInformation
            // 
            this.barButtonItemViewProjectInformation.Caption = "View Project Information";
            this.barButtonItemViewProjectInformation.Id = 4;
            this.barButtonItemViewProjectInformation.LargeGlyph = global::VelveTia.Properties.Resources.projectinfo1;
            this.barButtonItemViewProjectInformation.Name = "barButtonItemViewProjectInformation";
            // 
            // xpCollectionFeedback
            // 
            this.xpCollectionFeedback.ObjectType = typeof(VelveTia.ProjectFeedback);
            // 
            // treeListFeedback
            // 
            this.treeListFeedback.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumn1,
            this.treeListColumn2,
            this.treeListColumn3,
            this.treeListColumn4});
            this.treeListFeedback.CustomizationFormBounds = new System.Drawing.Rectangle(1066, 601, 216, 178);
            this.treeListFeedback.DataSource = this.xpCollectionFeedback;
            this.treeListFeedback.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeListFeedback.Location = new System.Drawing.Point(0, 92);
            this.treeListFeedback.Name = "treeListFeedback";
            this.treeListFeedback.OptionsBehavior.Editable = false;
            this.treeListFeedback.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.treeListFeedback.OptionsView.ShowRoot = false;
            this.treeListFeedback.Size = new System.Drawing.Size(849, 469);
            this.treeListFeedback.TabIndex = 6;
            this.treeListFeedback.MouseDown += new System.Windows.Forms.MouseEventHandler(this.treeListFeedback_MouseDown);
            // 
            // treeListColumn1
            // 
            this.treeListColumn1.Caption = "Application Name";
            this.treeListColumn1.FieldName = "ApplicationName";
            this.treeListColumn1.Name = "treeListColumn1";
            this.treeListColumn1.Visible = true;
            this.treeListColumn1.VisibleIndex = 0;
            this.treeListColumn1.Width = 243;
            // 
            // treeListColumn2
            // 
            this.treeListColumn2.Caption = "Communication Function";
            this.treeListColumn2.FieldName = "CommunicationFunction";
            this.treeListColumn2.Name = "treeListColumn2";
            this.treeListColumn2.Visible = true;
            this.treeListColumn2.VisibleIndex = 1;
            this.treeListColumn2.Width = 247;
            // 
            // treeListColumn3
            // 
            this.treeListColumn3.AppearanceCell.Options.UseTextOptions = true;
            this.treeListColumn3.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.treeListColumn3.AppearanceHeader.Options.UseTextOptions = true;
            this.treeListColumn3.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.treeListColumn3.Caption = "Date Applied";
            this.treeListColumn3.FieldName = "FeedbackDate";
            this.treeListColumn3.Name = "treeListColumn3";
            this.treeListColumn3.Visible = true;
            this.treeListColumn3.VisibleIndex = 2;
            this.treeListColumn3.Width = 219;
            // 
            // treeListColumn4
            // 
            this.treeListColumn4.AppearanceCell.Options.UseTextOptions = true;
            this.treeListColumn4.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.treeListColumn4.AppearanceHeader.Options.UseTextOptions = true;
            this.treeListColumn4.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.treeListColumn4.Caption = "Time Applied";
            this.treeListColumn4.FieldName = "FeedbackTime";
            this.treeListColumn4.Name = "treeListColumn4";
            this.treeListColumn4.Visible = true;
            this.treeListColumn4.VisibleIndex = 3;
            this.treeListColumn4.Width = 119;
            // 
            // ribbonControl1
            // 
            this.ribbonControl1.ApplicationButtonText = null;
            this.ribbonControl1.ExpandCollapseItem.Id = 0;
            this.ribbonControl1.ExpandCollapseItem.Name = "";
            this.ribbonControl1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.ribbonControl1.ExpandCollapseItem,
            this.barButtonItemCloseDialog,
            this.barButtonItemViewOperatingPrinciple,
            this.barButtonItemViewProblemSatement,
            this.barButtonItemViewWhatWeDo,
            this.barButtonItemViewProjectInformation,
            this.barButtonItemAnalyzePersonFunciton,
            this.barButtonItemFlagPersonFunctionForAnalysis,
            this.barButtonItem5,
            this.barButtonItem6,
            this.barButtonItemProvideFeedbackWithFeedback,
            this.barButtonItemFlagFeedback,
            this.barButtonItemApplyFeedback,
            this.barButtonItemViewFeedback,
            this.barButtonItemEditFeedback,
            this.barButtonItemDeleteFeedback});
            this.ribbonControl1.Location = new System.Drawing.Point(0, 0);
            this.ribbonControl1.MaxItemId = 23;
            this.ribbonControl1.Name = "ribbonControl1";
            this.ribbonControl1.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.ribbonPage1});
            this.ribbonControl1.SelectedPage = this.ribbonPage1;
            this.ribbonControl1.ShowPageHeadersMode = DevExpress.XtraBars.Ribbon.ShowPageHeadersMode.Hide;
            this.ribbonControl1.ShowToolbarCustomizeItem = false;
            this.ribbonControl1.Size = new System.Drawing.Size(849, 92);
            this.ribbonControl1.Toolbar.ShowCustomizeItem = false;
            this.ribbonControl1.ToolbarLocation = DevExpress.XtraBars.Ribbon.RibbonQuickAccessToolbarLocation.Hidden;
            // 
            // barButtonItemAnalyzePersonFunciton
            // 
            this.barButtonItemAnalyzePersonFunciton.Caption = "Analyze Person Function";
            this.barButtonItemAnalyzePersonFunciton.Id = 13;
            this.barButtonItemAnalyzePersonFunciton.Name = "barButtonItemAnalyzePersonFunciton";
            // 
            // barButtonItemFlagPersonFunctionForAnalysis
            // 
            this.barButtonItemFlagPersonFunctionForAnalysis.Caption = "Flag Person Function For Analysis";
            this.barButtonItemFlagPersonFunctionForAnalysis.Id = 14;
            this.barButtonItemFlagPersonFunctionForAnalysis.Name = "barButtonItemFlagPersonFunctionForAnalysis";
            // 
            // barButtonItem5
            // 
            this.barButtonItem5.Caption = "View List of Feedback";
            this.barButtonItem5.Id = 15;
            this.barButtonItem5.Name = "barButtonItem5";
            // 
            // barButtonItem6
            // 
            this.barButtonItem6.Caption = "View List of Analysis";
            this.barButtonItem6.Id = 16;
            this.barButtonItem6.Name = "barButtonItem6";
            // 
            // defaultLookAndFeelOffice
            // 
            this.defaultLookAndFeelOffice.LookAndFeel.SkinName = "Office 2010 Blue";
            // 
            // ListOfFeedbackApplied
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(849, 561);
            this.Controls.Add(this.treeListFeedback);
            this.Controls.Add(this.ribbonControl1);
            this.Name = "ListOfFeedbackApplied";
            this.ShowIcon = false;
            this.Text = "List of Feedback Applied";
            this.Load += new System.EventHandler(this.ListOfFeedbackApplied_Load);
            ((System.ComponentModel.ISupportInitialize)(this.xpCollectionFeedback)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeListFeedback)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraBars.BarButtonItem barButtonItemViewFeedback;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup2;
        private DevExpress.XtraBars.BarButtonItem barButtonItemApplyFeedback;
        private DevExpress.XtraBars.BarButtonItem barButtonItemProvideFeedbackWithFeedback;
        private DevExpress.XtraBars.BarButtonItem barButtonItemFlagFeedback;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup1;
        private DevExpress.XtraBars.BarButtonItem barButtonItemDeleteFeedback;
        private DevExpress.XtraBars.BarButtonItem barButtonItemEditFeedback;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage1;
        private DevExpress.XtraBars.BarButtonItem barButtonItemViewOperatingPrinciple;
        private DevExpress.XtraBars.BarButtonItem barButtonItemViewProblemSatement;
        private DevExpress.XtraBars.BarButtonItem barButtonItemViewWhatWeDo;
        private DevExpress.XtraBars.BarButtonItem barButtonItemViewProjectInformation;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup4;
        private DevExpress.XtraBars.BarButtonItem barButtonItemCloseDialog;
        private DevExpress.Xpo.XPCollection xpCollectionFeedback;
        private DevExpress.XtraTreeList.TreeList treeListFeedback;
        private DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl1;
        private DevExpress.XtraBars.BarButtonItem barButtonItemAnalyzePersonFunciton;
        private DevExpress.XtraBars.BarButtonItem barButtonItemFlagPersonFunctionForAnalysis;
        private DevExpress.XtraBars.BarButtonItem barButtonItem5;
        private DevExpress.XtraBars.BarButtonItem barButtonItem6;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn2;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn3;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn4;
        private DevExpress.LookAndFeel.DefaultLookAndFeel defaultLookAndFeelOffice;
    }
}
