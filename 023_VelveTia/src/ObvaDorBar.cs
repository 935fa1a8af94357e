/*
 * Builds the toolbar's interface: both constructors run InitializeComponent, which fills one tool
 * strip with a home button and six drop-down menus and hooks each menu item's Click to its
 * handler.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using SHDocVw;
using mshtml;
using System.Windows.Forms;

namespace VelveTia
{
    [ComVisible(true),
    Guid("B0C6F530-CFFD-47AD-B243-F1825A3F1F67")]
    public partial class ObvaDorBar : ObroVik.IE.ADXIEToolbar
    {
        public ObvaDorBar() : base() 
        {
            
            InitializeComponent();        
        }

        public ObvaDorBar(int mode)
            : base(mode)
        {
            
            InitializeComponent();            
        }

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Creates the container on the first call and returns that same instance afterwards.
        /// </summary>
        public override System.ComponentModel.IContainer GetContainer() 
        {
            if (components == null)
                components = new System.ComponentModel.Container();
            return components;
        }
        
        #region Component Designer generated code

        /// <summary>
        /// AddRange order sets on-screen order, so the Help menu comes after the Principle menu.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ObvaDorBar));
            this.bar1 = new DevExpress.XtraBars.Bar();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonObvaDorHome = new System.Windows.Forms.ToolStripButton();
            this.toolStripDropDownButton1 = new System.Windows.Forms.ToolStripDropDownButton();
            this.analyzeSelectionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.flagSelectionForAnalysisToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.analyzeThisPageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.flagThisPageForAnalysisToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripDropDownButton2 = new System.Windows.Forms.ToolStripDropDownButton();
            this.applySelectionAsFeedbackToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.provideFeedbackWithSelectionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.applyThisPageAsFeedbackToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.provideFeedbackWithThisPageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.requestFeedbackWithSelectionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripDropDownButton3 = new System.Windows.Forms.ToolStripDropDownButton();
            this.viewListOfSelectionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewListOfFlaggedSelectionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.viewListOfAnalysisToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewListOfFeedbackToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.viewListOfRetainedAnalysisToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripDropDownButton4 = new System.Windows.Forms.ToolStripDropDownButton();
            this.viewListOfFeedbackToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.viewListOfFeedbackProvidedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewListOfFeedbackAppliedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.viewListOfFeedbackRequestedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripDropDownButton6 = new System.Windows.Forms.ToolStripDropDownButton();
            this.listIdentifiedPrincipleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.listInterpretedPrincipleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.listSelectionRelatedWithPrincipleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripDropDownButton5 = new System.Windows.Forms.ToolStripDropDownButton();
            this.aboutVelveTiaToolbarToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.requestFeedbackFromObvaDorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.communicationConfigurationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.openHelpDocumentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.selectionConfigurationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // bar1
            // 
            this.bar1.BarName = "Tools";
            this.bar1.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Top;
            this.bar1.DockCol = 0;
            this.bar1.DockRow = 0;
            this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar1.OptionsBar.AllowQuickCustomization = false;
            this.bar1.Text = "Tools";
            // 
            // toolStrip1
            // 
            this.toolStrip1.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonObvaDorHome,
            this.toolStripDropDownButton1,
            this.toolStripDropDownButton2,
            this.toolStripDropDownButton3,
            this.toolStripDropDownButton4,
            this.toolStripDropDownButton6,
            this.toolStripDropDownButton5});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(689, 31);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripButtonObvaDorHome
            // 
            this.toolStripButtonObvaDorHome.Image = Icons.home;
            this.toolStripButtonObvaDorHome.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonObvaDorHome.Name = "toolStripButtonObvaDorHome";
            this.toolStripButtonObvaDorHome.Size = new System.Drawing.Size(98, 28);
            this.toolStripButtonObvaDorHome.Text = "ObvaDor";
            this.toolStripButtonObvaDorHome.Click += new System.EventHandler(this.toolStripButtonObvaDorHome_Click);
            // 
            // toolStripDropDownButton1
            // 
            this.toolStripDropDownButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.analyzeSelectionToolStripMenuItem,
            this.flagSelectionForAnalysisToolStripMenuItem,
            this.toolStripSeparator1,
            this.analyzeThisPageToolStripMenuItem,
            this.flagThisPageForAnalysisToolStripMenuItem,
            this.toolStripSeparator13,
            this.selectionConfigurationToolStripMenuItem});
            this.toolStripDropDownButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButton1.Image")));
            this.toolStripDropDownButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton1.Name = "toolStripDropDownButton1";
            this.toolStripDropDownButton1.Size = new System.Drawing.Size(87, 28);
            this.toolStripDropDownButton1.Text = "Analysis";
            // 
            // analyzeSelectionToolStripMenuItem
            // 
            this.analyzeSelectionToolStripMenuItem.Name = "analyzeSelectionToolStripMenuItem";
            this.analyzeSelectionToolStripMenuItem.Size = new System.Drawing.Size(214, 22);
            this.analyzeSelectionToolStripMenuItem.Text = "Analyze Selection";
            this.analyzeSelectionToolStripMenuItem.Click += new System.EventHandler(this.analyzeSelectionToolStripMenuItem_Click);
            // 
            // flagSelectionForAnalysisToolStripMenuItem
            // 
            this.flagSelectionForAnalysisToolStripMenuItem.Name = "flagSelectionForAnalysisToolStripMenuItem";
            this.flagSelectionForAnalysisToolStripMenuItem.Size = new System.Drawing.Size(214, 22);
            this.flagSelectionForAnalysisToolStripMenuItem.Text = "Flag Selection for Analysis";
            this.flagSelectionForAnalysisToolStripMenuItem.Click += new System.EventHandler(this.flagSelectionForAnalysisToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(211, 6);
            // 
            // analyzeThisPageToolStripMenuItem
            // 
            this.analyzeThisPageToolStripMenuItem.Name = "analyzeThisPageToolStripMenuItem";
            this.analyzeThisPageToolStripMenuItem.Size = new System.Drawing.Size(214, 22);
            this.analyzeThisPageToolStripMenuItem.Text = "Analyze This Page";
            this.analyzeThisPageToolStripMenuItem.Click += new System.EventHandler(this.analyzeThisPageToolStripMenuItem_Click);
            // 
            // flagThisPageForAnalysisToolStripMenuItem
            // 
            this.flagThisPageForAnalysisToolStripMenuItem.Name = "flagThisPageForAnalysisToolStripMenuItem";
            this.flagThisPageForAnalysisToolStripMenuItem.Size = new System.Drawing.Size(214, 22);
            this.flagThisPageForAnalysisToolStripMenuItem.Text = "Flag This Page for Analysis";
            this.flagThisPageForAnalysisToolStripMenuItem.Click += new System.EventHandler(this.flagThisPageForAnalysisToolStripMenuItem_Click);
            // 
            // toolStripDropDownButton2
            // 
            this.toolStripDropDownButton2.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.applySelectionAsFeedbackToolStripMenuItem,
            this.provideFeedbackWithSelectionToolStripMenuItem,
            this.toolStripSeparator2,
            this.applyThisPageAsFeedbackToolStripMenuItem,
            this.provideFeedbackWithThisPageToolStripMenuItem,
            this.toolStripSeparator9,
            this.requestFeedbackWithSelectionToolStripMenuItem});
            this.toolStripDropDownButton2.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButton2.Image")));
            this.toolStripDropDownButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton2.Name = "toolStripDropDownButton2";
            this.toolStripDropDownButton2.Size = new System.Drawing.Size(94, 28);
            this.toolStripDropDownButton2.Text = "Feedback";
            // 
            // applySelectionAsFeedbackToolStripMenuItem
            // 
            this.applySelectionAsFeedbackToolStripMenuItem.Name = "applySelectionAsFeedbackToolStripMenuItem";
            this.applySelectionAsFeedbackToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.applySelectionAsFeedbackToolStripMenuItem.Text = "Apply Selection as Feedback";
            this.applySelectionAsFeedbackToolStripMenuItem.Click += new System.EventHandler(this.applySelectionAsFeedbackToolStripMenuItem_Click);
            // 
            // provideFeedbackWithSelectionToolStripMenuItem
            // 
            this.provideFeedbackWithSelectionToolStripMenuItem.Name = "provideFeedbackWithSelectionToolStripMenuItem";
            this.provideFeedbackWithSelectionToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.provideFeedbackWithSelectionToolStripMenuItem.Text = "Provide Feedback With Selection";
            this.provideFeedbackWithSelectionToolStripMenuItem.Click += new System.EventHandler(this.provideFeedbackWithSelectionToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(246, 6);
            // 
            // applyThisPageAsFeedbackToolStripMenuItem
            // 
            this.applyThisPageAsFeedbackToolStripMenuItem.Name = "applyThisPageAsFeedbackToolStripMenuItem";
            this.applyThisPageAsFeedbackToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.applyThisPageAsFeedbackToolStripMenuItem.Text = "Apply This Page as Feedback";
            this.applyThisPageAsFeedbackToolStripMenuItem.Click += new System.EventHandler(this.applyThisPageAsFeedbackToolStripMenuItem_Click);
            // 
            // provideFeedbackWithThisPageToolStripMenuItem
            // 
            this.provideFeedbackWithThisPageToolStripMenuItem.Name = "provideFeedbackWithThisPageToolStripMenuItem";
            this.provideFeedbackWithThisPageToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.provideFeedbackWithThisPageToolStripMenuItem.Text = "Provide Feedback With This Page";
            this.provideFeedbackWithThisPageToolStripMenuItem.Click += new System.EventHandler(this.provideFeedbackWithThisPageToolStripMenuItem_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(246, 6);
            // 
            // requestFeedbackWithSelectionToolStripMenuItem
            // 
            this.requestFeedbackWithSelectionToolStripMenuItem.Name = "requestFeedbackWithSelectionToolStripMenuItem";
            this.requestFeedbackWithSelectionToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.requestFeedbackWithSelectionToolStripMenuItem.Text = "Request Feedback With Selection";
            this.requestFeedbackWithSelectionToolStripMenuItem.Click += new System.EventHandler(this.requestFeedbackWithSelectionToolStripMenuItem_Click);
            // 
            // toolStripDropDownButton3
            // 
            this.toolStripDropDownButton3.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.viewListOfSelectionToolStripMenuItem,
            this.viewListOfFlaggedSelectionToolStripMenuItem,
            this.toolStripSeparator3,
            this.viewListOfAnalysisToolStripMenuItem,
            this.viewListOfFeedbackToolStripMenuItem,
            this.toolStripSeparator7,
            this.viewListOfRetainedAnalysisToolStripMenuItem});
            this.toolStripDropDownButton3.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButton3.Image")));
            this.toolStripDropDownButton3.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton3.Name = "toolStripDropDownButton3";
            this.toolStripDropDownButton3.Size = new System.Drawing.Size(128, 28);
            this.toolStripDropDownButton3.Text = "Analysis History";
            // 
            // viewListOfSelectionToolStripMenuItem
            // 
            this.viewListOfSelectionToolStripMenuItem.Name = "viewListOfSelectionToolStripMenuItem";
            this.viewListOfSelectionToolStripMenuItem.Size = new System.Drawing.Size(230, 22);
            this.viewListOfSelectionToolStripMenuItem.Text = "View List of Selection";
            this.viewListOfSelectionToolStripMenuItem.Click += new System.EventHandler(this.viewListOfSelectionToolStripMenuItem_Click);
            // 
            // viewListOfFlaggedSelectionToolStripMenuItem
            // 
            this.viewListOfFlaggedSelectionToolStripMenuItem.Name = "viewListOfFlaggedSelectionToolStripMenuItem";
            this.viewListOfFlaggedSelectionToolStripMenuItem.Size = new System.Drawing.Size(230, 22);
            this.viewListOfFlaggedSelectionToolStripMenuItem.Text = "View List of Flagged Selection";
            this.viewListOfFlaggedSelectionToolStripMenuItem.Click += new System.EventHandler(this.viewListOfFlaggedSelectionToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(227, 6);
            // 
            // viewListOfAnalysisToolStripMenuItem
            // 
            this.viewListOfAnalysisToolStripMenuItem.Name = "viewListOfAnalysisToolStripMenuItem";
            this.viewListOfAnalysisToolStripMenuItem.Size = new System.Drawing.Size(230, 22);
            this.viewListOfAnalysisToolStripMenuItem.Text = "View List of Analysis";
            this.viewListOfAnalysisToolStripMenuItem.Click += new System.EventHandler(this.viewListOfAnalysisToolStripMenuItem_Click);
            // 
            // viewListOfFeedbackToolStripMenuItem
            // 
            this.viewListOfFeedbackToolStripMenuItem.Name = "viewListOfFeedbackToolStripMenuItem";
            this.viewListOfFeedbackToolStripMenuItem.Size = new System.Drawing.Size(230, 22);
            this.viewListOfFeedbackToolStripMenuItem.Text = "View List of Feedback";
            this.viewListOfFeedbackToolStripMenuItem.Click += new System.EventHandler(this.viewListOfFeedbackToolStripMenuItem_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(227, 6);
            // 
            // viewListOfRetainedAnalysisToolStripMenuItem
            // 
            this.viewListOfRetainedAnalysisToolStripMenuItem.Name = "viewListOfRetainedAnalysisToolStripMenuItem";
            this.viewListOfRetainedAnalysisToolStripMenuItem.Size = new System.Drawing.Size(230, 22);
            this.viewListOfRetainedAnalysisToolStripMenuItem.Text = "View List of Retained Analysis";
            this.viewListOfRetainedAnalysisToolStripMenuItem.Click += new System.EventHandler(this.viewListOfRetainedAnalysisToolStripMenuItem_Click);
            // 
            // toolStripDropDownButton4
            // 
            this.toolStripDropDownButton4.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.viewListOfFeedbackToolStripMenuItem1,
            this.toolStripSeparator4,
            this.viewListOfFeedbackProvidedToolStripMenuItem,
            this.viewListOfFeedbackAppliedToolStripMenuItem,
            this.toolStripSeparator10,
            this.viewListOfFeedbackRequestedToolStripMenuItem});
            this.toolStripDropDownButton4.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButton4.Image")));
            this.toolStripDropDownButton4.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton4.Name = "toolStripDropDownButton4";
            this.toolStripDropDownButton4.Size = new System.Drawing.Size(135, 28);
            this.toolStripDropDownButton4.Text = "Feedback History";
            // 
            // viewListOfFeedbackToolStripMenuItem1
            // 
            this.viewListOfFeedbackToolStripMenuItem1.Name = "viewListOfFeedbackToolStripMenuItem1";
            this.viewListOfFeedbackToolStripMenuItem1.Size = new System.Drawing.Size(245, 22);
            this.viewListOfFeedbackToolStripMenuItem1.Text = "View List of Feedback";
            this.viewListOfFeedbackToolStripMenuItem1.Click += new System.EventHandler(this.viewListOfFeedbackToolStripMenuItem1_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(242, 6);
            // 
            // viewListOfFeedbackProvidedToolStripMenuItem
            // 
            this.viewListOfFeedbackProvidedToolStripMenuItem.Name = "viewListOfFeedbackProvidedToolStripMenuItem";
            this.viewListOfFeedbackProvidedToolStripMenuItem.Size = new System.Drawing.Size(245, 22);
            this.viewListOfFeedbackProvidedToolStripMenuItem.Text = "View List of Feedback Provided";
            this.viewListOfFeedbackProvidedToolStripMenuItem.Click += new System.EventHandler(this.viewListOfFeedbackProvidedToolStripMenuItem_Click);
            // 
            // viewListOfFeedbackAppliedToolStripMenuItem
            // 
            this.viewListOfFeedbackAppliedToolStripMenuItem.Name = "viewListOfFeedbackAppliedToolStripMenuItem";
            this.viewListOfFeedbackAppliedToolStripMenuItem.Size = new System.Drawing.Size(245, 22);
            this.viewListOfFeedbackAppliedToolStripMenuItem.Text = "View List of Feedback Applied";
            this.viewListOfFeedbackAppliedToolStripMenuItem.Click += new System.EventHandler(this.viewListOfFeedbackAppliedToolStripMenuItem_Click);
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            this.toolStripSeparator10.Size = new System.Drawing.Size(242, 6);
            // 
            // viewListOfFeedbackRequestedToolStripMenuItem
            // 
            this.viewListOfFeedbackRequestedToolStripMenuItem.Name = "viewListOfFeedbackRequestedToolStripMenuItem";
            this.viewListOfFeedbackRequestedToolStripMenuItem.Size = new System.Drawing.Size(245, 22);
            this.viewListOfFeedbackRequestedToolStripMenuItem.Text = "View List of Feedback Requested";
            this.viewListOfFeedbackRequestedToolStripMenuItem.Click += new System.EventHandler(this.viewListOfFeedbackRequestedToolStripMenuItem_Click);
            // 
            // toolStripDropDownButton6
            // 
            this.toolStripDropDownButton6.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.listIdentifiedPrincipleToolStripMenuItem,
            this.toolStripSeparator11,
            this.listInterpretedPrincipleToolStripMenuItem,
            this.toolStripSeparator12,
            this.listSelectionRelatedWithPrincipleToolStripMenuItem});
            this.toolStripDropDownButton6.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButton6.Image")));
            this.toolStripDropDownButton6.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton6.Name = "toolStripDropDownButton6";
            this.toolStripDropDownButton6.Size = new System.Drawing.Size(90, 28);
            this.toolStripDropDownButton6.Text = "Principle";
            // 
            // listIdentifiedPrincipleToolStripMenuItem
            // 
            this.listIdentifiedPrincipleToolStripMenuItem.Name = "listIdentifiedPrincipleToolStripMenuItem";
            this.listIdentifiedPrincipleToolStripMenuItem.Size = new System.Drawing.Size(260, 22);
            this.listIdentifiedPrincipleToolStripMenuItem.Text = "List Identified Principle";
            this.listIdentifiedPrincipleToolStripMenuItem.Click += new System.EventHandler(this.listIdentifiedPrincipleToolStripMenuItem_Click);
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            this.toolStripSeparator11.Size = new System.Drawing.Size(257, 6);
            // 
            // listInterpretedPrincipleToolStripMenuItem
            // 
            this.listInterpretedPrincipleToolStripMenuItem.Name = "listInterpretedPrincipleToolStripMenuItem";
            this.listInterpretedPrincipleToolStripMenuItem.Size = new System.Drawing.Size(260, 22);
            this.listInterpretedPrincipleToolStripMenuItem.Text = "List Interpreted Principle";
            this.listInterpretedPrincipleToolStripMenuItem.Click += new System.EventHandler(this.listInterpretedPrincipleToolStripMenuItem_Click);
            // 
            // toolStripSeparator12
            // 
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            this.toolStripSeparator12.Size = new System.Drawing.Size(257, 6);
            // 
            // listSelectionRelatedWithPrincipleToolStripMenuItem
            // 
            this.listSelectionRelatedWithPrincipleToolStripMenuItem.Name = "listSelectionRelatedWithPrincipleToolStripMenuItem";
            this.listSelectionRelatedWithPrincipleToolStripMenuItem.Size = new System.Drawing.Size(260, 22);
            this.listSelectionRelatedWithPrincipleToolStripMenuItem.Text = "List Selection Related with Principle";
            this.listSelectionRelatedWithPrincipleToolStripMenuItem.Click += new System.EventHandler(this.listSelectionRelatedWithPrincipleToolStripMenuItem_Click);
            // 
            // toolStripDropDownButton5
            // 
            this.toolStripDropDownButton5.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutVelveTiaToolbarToolStripMenuItem,
            this.toolStripSeparator6,
            this.requestFeedbackFromObvaDorToolStripMenuItem,
            this.toolStripSeparator8,
            this.communicationConfigurationToolStripMenuItem,
            this.toolStripSeparator5,
            this.openHelpDocumentToolStripMenuItem});
            this.toolStripDropDownButton5.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButton5.Image")));
            this.toolStripDropDownButton5.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton5.Name = "toolStripDropDownButton5";
            this.toolStripDropDownButton5.Size = new System.Drawing.Size(69, 28);
            this.toolStripDropDownButton5.Text = "Help";
            // 
            // aboutVelveTiaToolbarToolStripMenuItem
            // 
            this.aboutVelveTiaToolbarToolStripMenuItem.Name = "aboutVelveTiaToolbarToolStripMenuItem";
            this.aboutVelveTiaToolbarToolStripMenuItem.Size = new System.Drawing.Size(285, 22);
            this.aboutVelveTiaToolbarToolStripMenuItem.Text = "About ObvaDor Information Analysis";
            this.aboutVelveTiaToolbarToolStripMenuItem.Click += new System.EventHandler(this.aboutVelveTiaToolbarToolStripMenuItem_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(282, 6);
            // 
            // requestFeedbackFromObvaDorToolStripMenuItem
            // 
            this.requestFeedbackFromObvaDorToolStripMenuItem.Name = "requestFeedbackFromObvaDorToolStripMenuItem";
            this.requestFeedbackFromObvaDorToolStripMenuItem.Size = new System.Drawing.Size(285, 22);
            this.requestFeedbackFromObvaDorToolStripMenuItem.Text = "Request Feedback From ObvaDor";
            this.requestFeedbackFromObvaDorToolStripMenuItem.Click += new System.EventHandler(this.requestFeedbackFromObvaDorToolStripMenuItem_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(282, 6);
            // 
            // communicationConfigurationToolStripMenuItem
            // 
            this.communicationConfigurationToolStripMenuItem.Name = "communicationConfigurationToolStripMenuItem";
            this.communicationConfigurationToolStripMenuItem.Size = new System.Drawing.Size(285, 22);
            this.communicationConfigurationToolStripMenuItem.Text = "Communication Configuration";
            this.communicationConfigurationToolStripMenuItem.Click += new System.EventHandler(this.communicationConfigurationToolStripMenuItem_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(282, 6);
            // 
            // openHelpDocumentToolStripMenuItem
            // 
            this.openHelpDocumentToolStripMenuItem.Name = "openHelpDocumentToolStripMenuItem";
            this.openHelpDocumentToolStripMenuItem.Size = new System.Drawing.Size(285, 22);
            this.openHelpDocumentToolStripMenuItem.Text = "Open Help Document";
            this.openHelpDocumentToolStripMenuItem.Click += new System.EventHandler(this.openHelpDocumentToolStripMenuItem_Click);
            // 
            // selectionConfigurationToolStripMenuItem
            // 
            this.selectionConfigurationToolStripMenuItem.Name = "selectionConfigurationToolStripMenuItem";
            this.selectionConfigurationToolStripMenuItem.Size = new System.Drawing.Size(214, 22);
            this.selectionConfigurationToolStripMenuItem.Text = "Selection Configuration";
            this.selectionConfigurationToolStripMenuItem.Click += new System.EventHandler(this.selectionConfigurationToolStripMenuItem_Click);
            // 
            // toolStripSeparator13
            // 
            this.toolStripSeparator13.Name = "toolStripSeparator13";
            this.toolStripSeparator13.Size = new System.Drawing.Size(211, 6);
            // 
            // ObvaDorBar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.Controls.Add(this.toolStrip1);
            this.Name = "ObvaDorBar";
            this.Size = new System.Drawing.Size(689, 32);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        
        #endregion
    }
}
