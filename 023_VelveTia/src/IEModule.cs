/*
 * Adds a right-click submenu and a top toolbar to Internet Explorer, and sends each menu command
 * to one of the application's dialogs along with the part of the current page the user chose. When
 * the browser connects, IEModule_OnConnect finds the user's Documents folder and makes sure an
 * ObvaDor information folder exists under it. It then stores that path in InformationHelper and
 * opens a password-protected SQLite database there as the process-wide XPO data layer. Each click
 * handler reads the current selection, or first selects the whole page, and writes the selection's
 * HTML markup to DataToAnalyze.html in that folder. It then records the page title and URL in
 * AnalysisHelper and shows a modal dialog, so the handlers rely on OnConnect having set
 * InformationHelper.InformationDirectory before any click. When the selection yields no text range
 * or only whitespace, or any step throws, the handler shows an explanatory message box instead of
 * a dialog.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ObroVik.IE;
using mshtml;
using System.IO;
using HTMLDocument = mshtml.HTMLDocument;
using DevExpress.XtraTreeList.Nodes;

using System.Runtime.InteropServices;
using DevExpress.Xpo.DB;
using DevExpress.Xpo;

namespace VelveTia
{
    /// <summary>
    ///   <para>Represents the OBDELIX module  incorporating an Internet Explorer ADD-in.</para>
    ///   <para>Class implementing an IAddin interface of the Internet Explorer ADD-in.</para>
    ///   <para>Each ADD-in that uses the OBDELIX framework must have this class that implements the <see cref="T:ObroVik.IE.ADXIEModule"/> class.</para>
    /// <para>Note: The class without a class interface does not actually mean that class will not be exposed via dual-interface mechanism. The lacking of the class interface causes that the class interface cannot be strongly typed with the class name as its default interface, it cannot be included into type library and more over keep in mind that later on you cannot set class interface in the process of class evolving to prevent the versioning problem.</para></summary>
    /// <remarks>For details on the other properties / methods / events of this component, see the base class.</remarks>
    /// <seealso cref="T:ObroVik.IE.ADXIEModule"/>
    [Guid("6468068F-3B63-4E56-BC34-BA140569E43F"), ComVisible(true)]
    public class IEModule : ObroVik.IE.ADXIEModule
    {
        /// <summary>
        /// Popup submenu that becomes the module's right-click entry; InitializeComponent fills it
        /// with the command items and separators declared below, in display order.
        /// </summary>
        private ObroVik.IE.ADXIEContextMenuPopupItem adxieContextMenuPopupItem1;
        private ObroVik.IE.ADXIEMenuItem adxieMenuItemFlagSelectionForAnalysis;
        private ObroVik.IE.ADXIEMenuItem adxieMenuItemAnalyzeSelection;
        private ObroVik.IE.ADXIESeparatorMenuItem adxieSeparatorMenuItem1;
        private ObroVik.IE.ADXIEMenuItem adxieMenuItemApplySelectionAsFeedback;
        private ObroVik.IE.ADXIEMenuItem adxieMenuItemProvideFeedbackWithSelection;
        private ObroVik.IE.ADXIEContextMenuSeparatorItem adxieContextMenuSeparatorItem1;
        private ObroVik.IE.ADXIESeparatorMenuItem adxieSeparatorMenuItem2;
        private ObroVik.IE.ADXIEMenuItem adxieMenuItemFlagPageForAnalysis;
        private ObroVik.IE.ADXIEMenuItem adxieMenuItemAnalyzePage;
        private ObroVik.IE.ADXIEMenuItem adxieMenuItemRequestFeedbackSelection;
        /// <summary>
        /// Toolbar registration whose bar class is named only by a type-name string in
        /// InitializeComponent, so the compiler does not check that name against the class.
        /// </summary>
        private ObroVik.IE.ADXIEToolBarItem adxieToolBarItem1;
        static System.Data.IDbConnection oleDbConnection;
        /// <summary>
        /// Backing field for GetContainer; neither constructor assigns it, so it stays null until
        /// the first GetContainer call.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// COM activation needs a public parameterless constructor, so this is the path the browser
        /// host can use; it builds every menu, toolbar and event hookup through
        /// InitializeComponent.
        /// </summary>
        public IEModule()
            : base()
        {
            
            //
            // required for Windows.Forms Class Composition Designer support
            //
            this.InitializeComponent();
        }
        /// <summary>
        /// Registers the module with the supplied container before building the UI, then runs the
        /// same InitializeComponent as the parameterless constructor.
        /// </summary>
        public IEModule(System.ComponentModel.IContainer container)
        {
            //
            // Required for Windows.Forms Class Composition Designer support
            //
            container.Add(this);
            this.InitializeComponent();

        }
        /// <summary>
        /// Builds the UI once per instance. The popup's Contexts flags join document, image, text
        /// selection, controls, anchor and table, so the submenu appears when right-clicking on any
        /// of those. Items are added in display order: two selection-analysis commands, a
        /// separator, three selection-feedback commands, a separator and two whole-page commands;
        /// separators get no click handler. The context-menu separator is added to ContextMenu
        /// before the popup, so it precedes the submenu. OnConnect is wired last, after all menus
        /// and the toolbar are registered.
        /// </summary>
        private void InitializeComponent()
        {

            this.adxieContextMenuPopupItem1 = new ObroVik.IE.ADXIEContextMenuPopupItem();
            this.adxieMenuItemFlagSelectionForAnalysis = new ObroVik.IE.ADXIEMenuItem();
            this.adxieMenuItemAnalyzeSelection = new ObroVik.IE.ADXIEMenuItem();
            this.adxieSeparatorMenuItem1 = new ObroVik.IE.ADXIESeparatorMenuItem();
            this.adxieMenuItemApplySelectionAsFeedback = new ObroVik.IE.ADXIEMenuItem();
            this.adxieMenuItemProvideFeedbackWithSelection = new ObroVik.IE.ADXIEMenuItem();
            this.adxieMenuItemRequestFeedbackSelection = new ObroVik.IE.ADXIEMenuItem();
            this.adxieSeparatorMenuItem2 = new ObroVik.IE.ADXIESeparatorMenuItem();
            this.adxieMenuItemFlagPageForAnalysis = new ObroVik.IE.ADXIEMenuItem();
            this.adxieMenuItemAnalyzePage = new ObroVik.IE.ADXIEMenuItem();
            this.adxieToolBarItem1 = new ObroVik.IE.ADXIEToolBarItem();
            this.adxieContextMenuSeparatorItem1 = new ObroVik.IE.ADXIEContextMenuSeparatorItem(); 
            // 
            // adxieContextMenuPopupItem1
            // 
            this.adxieContextMenuPopupItem1.Caption = "ObvaDor";
            this.adxieContextMenuPopupItem1.Contexts = ((ObroVik.IE.ADXIEMenuContexts)((((((ObroVik.IE.ADXIEMenuContexts.mcDocument | ObroVik.IE.ADXIEMenuContexts.mcImage)
                        | ObroVik.IE.ADXIEMenuContexts.mcTextSelection)
                        | ObroVik.IE.ADXIEMenuContexts.mcControls)
                        | ObroVik.IE.ADXIEMenuContexts.mcAnchor)
                        | ObroVik.IE.ADXIEMenuContexts.mcTable)));
            this.adxieContextMenuPopupItem1.Items.Add(this.adxieMenuItemFlagSelectionForAnalysis);
            this.adxieContextMenuPopupItem1.Items.Add(this.adxieMenuItemAnalyzeSelection);
            this.adxieContextMenuPopupItem1.Items.Add(this.adxieSeparatorMenuItem1);
            this.adxieContextMenuPopupItem1.Items.Add(this.adxieMenuItemApplySelectionAsFeedback);
            this.adxieContextMenuPopupItem1.Items.Add(this.adxieMenuItemProvideFeedbackWithSelection);
            this.adxieContextMenuPopupItem1.Items.Add(this.adxieMenuItemRequestFeedbackSelection);
            this.adxieContextMenuPopupItem1.Items.Add(this.adxieSeparatorMenuItem2);
            this.adxieContextMenuPopupItem1.Items.Add(this.adxieMenuItemFlagPageForAnalysis);
            this.adxieContextMenuPopupItem1.Items.Add(this.adxieMenuItemAnalyzePage);

            
            //
            // adxieMenuItemFlagSelectionForAnalysis
            // 
            this.adxieMenuItemFlagSelectionForAnalysis.Caption = "Flag Selection for Analysis";
            this.adxieMenuItemFlagSelectionForAnalysis.Items = null;
            this.adxieMenuItemFlagSelectionForAnalysis.OnClick += new ObroVik.IE.ADXIEMenuItemClick_EventHandler(this.adxieMenuItemFlagSelectionForAnalysis_OnClick);
            // 
            // adxieMenuItemAnalyzeSelection
            // 
            this.adxieMenuItemAnalyzeSelection.Caption = "Analyze Selection";
            this.adxieMenuItemAnalyzeSelection.Items = null;
            this.adxieMenuItemAnalyzeSelection.OnClick += new ObroVik.IE.ADXIEMenuItemClick_EventHandler(this.adxieMenuItemAnalyzeSelection_OnClick);
            // 
            // adxieSeparatorMenuItem1
            // 
            this.adxieSeparatorMenuItem1.Caption = "";
            this.adxieSeparatorMenuItem1.Items = null;
            // 
            // adxieMenuItemApplySelectionAsFeedback
            // 
            this.adxieMenuItemApplySelectionAsFeedback.Caption = "Apply Selection as Feedback";
            this.adxieMenuItemApplySelectionAsFeedback.Items = null;
            this.adxieMenuItemApplySelectionAsFeedback.OnClick += new ObroVik.IE.ADXIEMenuItemClick_EventHandler(this.adxieMenuItemApplySelectionAsFeedback_OnClick);
            // 
            // adxieMenuItemProvideFeedbackWithSelection
            // 
            this.adxieMenuItemProvideFeedbackWithSelection.Caption = "Provide Feedback with Selection";
            this.adxieMenuItemProvideFeedbackWithSelection.Items = null;
            this.adxieMenuItemProvideFeedbackWithSelection.OnClick += new ObroVik.IE.ADXIEMenuItemClick_EventHandler(this.adxieMenuItemProvideFeedbackWithSelection_OnClick);
            
            // 
            // adxieMenuItemRequestFeedbackSelection
            // 
            this.adxieMenuItemRequestFeedbackSelection.Caption = "Request Feedback with Selection";
            this.adxieMenuItemRequestFeedbackSelection.Items = null;
            this.adxieMenuItemRequestFeedbackSelection.OnClick += new ObroVik.IE.ADXIEMenuItemClick_EventHandler(this.adxieMenuItemRequestFeedbackSelection_OnClick);

            // 
            // adxieSeparatorMenuItem2
            // 
            this.adxieSeparatorMenuItem2.Caption = "";
            this.adxieSeparatorMenuItem2.Items = null;
            // 
            // adxieMenuItemFlagPageForAnalysis
            // 
            this.adxieMenuItemFlagPageForAnalysis.Caption = "Flag This Page for Analysis";
            this.adxieMenuItemFlagPageForAnalysis.Items = null;
            this.adxieMenuItemFlagPageForAnalysis.OnClick += new ObroVik.IE.ADXIEMenuItemClick_EventHandler(this.adxieMenuItemFlagPageForAnalysis_OnClick);
            // 
            // adxieMenuItemAnalyzePage
            // 
            this.adxieMenuItemAnalyzePage.Caption = "Analyze This Page";
            this.adxieMenuItemAnalyzePage.Items = null;
            this.adxieMenuItemAnalyzePage.OnClick += new ObroVik.IE.ADXIEMenuItemClick_EventHandler(this.adxieMenuItemAnalyzePage_OnClick);
            // 
            // adxieToolBarItem1
            // 
            this.adxieToolBarItem1.LoadAtStartup = true;
            this.adxieToolBarItem1.MenuText = "ObvaDor";
            this.adxieToolBarItem1.Position = ObroVik.IE.ADXIEToolBarPosition.tbpTop;
            this.adxieToolBarItem1.ResetToolbarLayout = true;
            this.adxieToolBarItem1.ToolBarType = "VelveTia.ObvaDorBar";
            // 
            // adxieContextMenuSeparatorItem1

            this.adxieContextMenuSeparatorItem1.Items = null;
            this.ContextMenu.Add(this.adxieContextMenuSeparatorItem1);
            // 
            // this.ContextMenu
            // 
            this.ContextMenu.Add(this.adxieContextMenuPopupItem1);
            // 
            // this (module)
            // 
            this.ModuleName = "VelveTia";
            this.ToolBars.Add(this.adxieToolBarItem1); 
            this.OnConnect += new ObroVik.IE.ADXIEConnect_EventHandler(this.IEModule_OnConnect);

        }
        /// <summary>
        /// Returns the same container on every call and creates it lazily the first time.
        /// </summary>
        public override System.ComponentModel.IContainer GetContainer()
        {
            if (components == null)
            {
                components = new System.ComponentModel.Container();
            }
            return components;
        }

        /// <summary>
        /// Runs during COM registration of the assembly and hands all registration work to the base
        /// class, passing the concrete type so that this class is what gets registered.
        /// </summary>
        [System.Runtime.InteropServices.ComRegisterFunction()]
        public static void RegisterIEModule(Type t)
        {
            // Don't remove or change this function; only put custom code within it when needed.
            ObroVik.IE.ADXIEModule.RegisterIEModuleInternal(t);
        }

        /// <summary>
        /// Runs during COM unregistration and reverses, through the base class, what
        /// RegisterIEModule set up.
        /// </summary>
        [System.Runtime.InteropServices.ComUnregisterFunction()]
        public static void UnregisterIEModule(Type t)
        {
            // Don't remove or change this function; only put custom code within it when needed.
            ObroVik.IE.ADXIEModule.UnregisterIEModuleInternal(t);
        }

        /// <summary>
        /// Browser object of the hosting tab, or null when IEObj is not a SHDocVw.WebBrowser,
        /// because the as cast returns null on a mismatch instead of throwing.
        /// </summary>
        public SHDocVw.WebBrowser IEApp
        {
            get
            {
                return (this.IEObj) as SHDocVw.WebBrowser;
            }
        }

        /// <summary>
        /// DOM of the current page as an HTMLDocument, or null when the host document has another
        /// type; every click handler starts from this property.
        /// </summary>
        public mshtml.HTMLDocument HTMLDocument
        {
            get
            {
                return (this.HTMLDocumentObj) as mshtml.HTMLDocument;
            }
        }

        /// <summary>
        ///   A container for the custom context menu commands of the user code logic.
        /// </summary>
        [ComVisible(true)]
        public class IECustomContextMenuCommands : ADXIEContextMenuCommandDispatcher
        {

        }

        /// <summary>
        ///   A container for the custom commands of the user code logic.
        /// </summary>
        [ComVisible(true)]
        public class IECustomCommands : ADXIECommandDispatcher
        {

        }

        /// <summary>
        /// Flags the current text selection for later analysis: it saves the selection's HTML and
        /// opens FlagEntityForAnalysisDialog with a new FlagEntityForAnalysis.
        /// </summary>
        private void adxieMenuItemFlagSelectionForAnalysis_OnClick(object sender, object eventObject)
        {

            System.IO.StreamWriter SW;
            // If HTMLDocument is null or lacks IHTMLDocument2, ieDoc is null, and reading its
            // selection below throws NullReferenceException, which the catch turns into a message
            // box.
            IHTMLDocument2 ieDoc = this.HTMLDocument as IHTMLDocument2;

            try
            {
                IHTMLSelectionObject selection = ieDoc.selection;

                // A null selection object skips both inner blocks, so the click then does nothing
                // and shows no message.
                if (selection != null)
                {
                   

                        // createRange gives a text range for highlighted text; for a selected
                        // control such as an image it gives a control range, so the cast yields
                        // null and the explanatory message is shown.
                        IHTMLTxtRange txtRage = selection.createRange() as IHTMLTxtRange;
                        // Trimming makes a whitespace-only selection count as empty; for example,
                        // three spaces trim to an empty string and fall through to the message
                        // block.
                        string selectedText = txtRage != null && txtRage.text != null ? txtRage.text.Trim() : string.Empty;
                        if (txtRage != null && selectedText != string.Empty)
                        {
                            // A StreamWriter built from only a path overwrites the file, so
                            // DataToAnalyze.html holds just the latest capture from whichever of
                            // the six handlers ran last.
                            SW = new System.IO.StreamWriter(InformationHelper.InformationDirectory + "\\DataToAnalyze.html");
                            // htmlText keeps the tags and markup of the range, unlike the trimmed
                            // text, which is used only for the emptiness test.
                            SW.Write(txtRage.htmlText);
                            SW.Close();
                            FlagEntityForAnalysis flagEntity = new FlagEntityForAnalysis();
                            // Title and URL are stored on AnalysisHelper before the dialog is
                            // created, so they describe this page while the dialog is open.
                            AnalysisHelper.ProjectName = HTMLDocument.title;
                            AnalysisHelper.FileName = HTMLDocument.url;
                            FlagEntityForAnalysisDialog flagEntityForAnalysisDialog = new FlagEntityForAnalysisDialog(flagEntity, "WebPage Document");
                                    // ShowDialog is modal, so this handler returns only after the
                                    // user closes the dialog.
                                    flagEntityForAnalysisDialog.ShowDialog();

                        }
                    

                    // This condition is the exact negation of the one above, so once a selection
                    // object exists exactly one of the two blocks runs.
                    if (txtRage == null || selectedText == string.Empty)
                    {
                        // Shown only when a selection object exists but gives no usable text; the
                        // catch below shows the same text with the exception message in front.
                        string strMessage = "The process of flagging an entity for analysis enables us to identify that entity.  Usually, we identify an entity and we determine that entity needs to be analyzed.  In the event that it is not possible for us to analyze that entity at the same time we think that it needs analysis, in this case we think analyzing that entity in a later time. The flag for analysis process enables us to analyze an entity that we identify at a later time.  It is not possible for us to flag an entity for analysis if that entity has not been identified.  Here I need to identify the paragraph or the selected text that I need to analyze later.";
                        MyXtraMessageBox.Show(strMessage, "Text Selection Message");
                    }

                }



            }
            catch (Exception e)
            {
                string strMessage = "  The process of flagging an entity for analysis enables us to identify that entity.  Usually, we identify an entity and we determine that entity needs to be analyzed.  In the event that it is not possible for us to analyze that entity at the same time we think that it needs analysis, in this case we think analyzing that entity in a later time. The flag for analysis process enables us to analyze an entity that we identify at a later time.  It is not possible for us to flag an entity for analysis if that entity has not been identified.  Here I need to identify the paragraph or the selected text that I need to analyze later.";
                // The catch text begins with two spaces so the exception message joins it with a
                // gap, for example "Access denied." followed by "  The process of flagging...".
                strMessage = e.Message + strMessage;
                MyXtraMessageBox.Show(strMessage, "Text Selection Message");                
            }

        }

        /// <summary>
        /// Applies the selected text as feedback: the capture steps match the flag handler, but the
        /// dialog is ApplyFeedbackSelection, which receives only the source label and no entity
        /// object.
        /// </summary>
        private void adxieMenuItemApplySelectionAsFeedback_OnClick(object sender, object eventObject)
        {

            System.IO.StreamWriter SW;
            IHTMLDocument2 ieDoc = this.HTMLDocument as IHTMLDocument2;


            try
            {
                IHTMLSelectionObject selection = ieDoc.selection;

                if (selection != null)
                {

                    IHTMLTxtRange txtRage = selection.createRange() as IHTMLTxtRange;
                    string selectedText = txtRage != null && txtRage.text != null ? txtRage.text.Trim() : string.Empty;
                    if (txtRage != null && selectedText != string.Empty)
                    {
                        SW = new System.IO.StreamWriter(InformationHelper.InformationDirectory + "\\DataToAnalyze.html");
                        SW.Write(txtRage.htmlText);
                        SW.Close();
                        AnalysisHelper.ProjectName = HTMLDocument.title;
                        AnalysisHelper.FileName = HTMLDocument.url;
                        ApplyFeedbackSelection ApdFeedbackSelection = new ApplyFeedbackSelection("WebPage Document");
                        ApdFeedbackSelection.ShowDialog();

                    }


                    if (txtRage == null || selectedText == string.Empty)
                    {
                        string strMessage = "In order to apply an entity as feedback, that entity must exist. If an entity does not exist, then that entity cannot be applied as feedback.  In order for me to apply a paragraph or a selected text as feedback, I must I must select that paragraph by pointing to it or select the portion of the text that I want to apply as feedback.";
                        MyXtraMessageBox.Show(strMessage, "Text Selection Message");
                    }
                }

            }
            catch (Exception e)
            {
                string strMessage = "  In order to apply an entity as feedback, that entity must exist. If an entity does not exist, then that entity cannot be applied as feedback.  In order for me to apply a paragraph or a selected text as feedback, I must I must select that paragraph by pointing to it or select the portion of the text that I want to apply as feedback.";
                strMessage = e.Message + strMessage;
                MyXtraMessageBox.Show(strMessage, "Text Selection Message");
            }

        }

        /// <summary>
        /// Analyzes the current selection at once by opening AnalysisDialog after the usual capture
        /// of HTML, title and URL.
        /// </summary>
        private void adxieMenuItemAnalyzeSelection_OnClick(object sender, object eventObject)
        {

            System.IO.StreamWriter SW;
            IHTMLDocument2 ieDoc = this.HTMLDocument as IHTMLDocument2;

            try
            {
                IHTMLSelectionObject selection = ieDoc.selection;

                if (selection != null)
                {


                    IHTMLTxtRange txtRage = selection.createRange() as IHTMLTxtRange;
                    string selectedText = txtRage != null && txtRage.text != null ? txtRage.text.Trim() : string.Empty;
                    if (txtRage != null && selectedText != string.Empty)
                    {
                        SW = new System.IO.StreamWriter(InformationHelper.InformationDirectory + "\\DataToAnalyze.html");
                        SW.Write(txtRage.htmlText);
                        SW.Close();


                        AnalysisHelper.ProjectName = HTMLDocument.title;
                        AnalysisHelper.FileName = HTMLDocument.url;
                        // AnalysisDialog receives WebPage, while the flag and feedback dialogs
                        // receive a longer label; each string is passed on unchanged.
                        AnalysisDialog RetrieveAnalysisDialog = new
                         AnalysisDialog("WebPage");

                        RetrieveAnalysisDialog.ShowDialog();

                    }


                    if (txtRage == null || selectedText == string.Empty)
                    {

                        string strMessage = "In order to analyze an entity, that entity must exist.  In order to perform an analysis to an entity, that entity must be identified. It is not possible to analyze an entity if that entity is not identified or cannot be identified.  Here I will need to specify the entity that I need to analyze.  In this case, I will to select the actual text or put the cursor or point the mouse to the text that needs to be analyzed.";
                        MyXtraMessageBox.Show(strMessage, "Text Selection Message");
                    }
                }

            }
            catch (Exception e)
            {
                string strMessage = "  In order to analyze an entity, that entity must exist.  In order to perform an analysis to an entity, that entity must be identified. It is not possible to analyze an entity if that entity is not identified or cannot be identified.  Here I will need to specify the entity that I need to analyze.  In this case, I will to select the actual text or put the cursor or point the mouse to the text that needs to be analyzed.";
                strMessage = e.Message + strMessage;
                MyXtraMessageBox.Show(strMessage, "Text Selection Message");
            }
        }

        /// <summary>
        /// Offers the selection as feedback through ProvideFeedbackSelection, with the same capture
        /// and failure handling as the other selection handlers.
        /// </summary>
        private void adxieMenuItemProvideFeedbackWithSelection_OnClick(object sender, object eventObject)
        {

            System.IO.StreamWriter SW;
            IHTMLDocument2 ieDoc = this.HTMLDocument as IHTMLDocument2;

            try
            {
                IHTMLSelectionObject selection = ieDoc.selection;

                if (selection != null)
                {


                    IHTMLTxtRange txtRage = selection.createRange() as IHTMLTxtRange;
                    string selectedText = txtRage != null && txtRage.text != null ? txtRage.text.Trim() : string.Empty;
                    if (txtRage != null && selectedText != string.Empty)
                    {
                        SW = new System.IO.StreamWriter(InformationHelper.InformationDirectory + "\\DataToAnalyze.html");
                        SW.Write(txtRage.htmlText);
                        SW.Close();
                        AnalysisHelper.ProjectName = HTMLDocument.title;
                        AnalysisHelper.FileName = HTMLDocument.url;
                        
                        ProvideFeedbackSelection PrvdFeedbackSelection = new ProvideFeedbackSelection("WebPage Document");
                        PrvdFeedbackSelection.ShowDialog();

                    }


                    if (txtRage == null || selectedText == string.Empty)
                    {
                        string strMessage = "The feedback entity is an entity that enables us to make an adjustment to to another entity where the other entity contains error.  In this case, the feedback entity enables us to correct error in the other entity.  In order for that to happen, the feedback entity must exists.  It is not possible to correct error to an entity with the absence of the feedback entity.  For instance if we have a sentence that contains error, where that error is being viewed as a bad word, with the help and the existence of the feedback entity, it is possible for us to correct that error.  Since in order for the error to be corrected the feedback entity must exist, here I will need to identify that actual paragraph or selected text that I need to to provide as feedback.";
                        MyXtraMessageBox.Show(strMessage, "Text Selection Message");
                    }
                }

            }
            catch (Exception e)
            {
                string strMessage = "  The feedback entity is an entity that enables us to make an adjustment to to another entity where the other entity contains error.  In this case, the feedback entity enables us to correct error in the other entity.  In order for that to happen, the feedback entity must exists.  It is not possible to correct error to an entity with the absence of the feedback entity.  For instance if we have a sentence that contains error, where that error is being viewed as a bad word, with the help and the existence of the feedback entity, it is possible for us to correct that error.  Since in order for the error to be corrected the feedback entity must exist, here I will need to identify that actual paragraph or selected text that I need to to provide as feedback.";
                strMessage = e.Message + strMessage;
                MyXtraMessageBox.Show(strMessage, "Text Selection Message");
            }
        }

        /// <summary>
        /// Analyzes the whole page by selecting everything first, so the selection-based capture
        /// picks up the entire document.
        /// </summary>
        private void adxieMenuItemAnalyzePage_OnClick(object sender, object eventObject)
        {

            System.IO.StreamWriter SW;
            IHTMLDocument2 ieDoc = this.HTMLDocument as IHTMLDocument2;

            try
            {
                // SelectAll replaces any selection the user had made, so a partial highlight does
                // not limit what this command captures.
                ieDoc.execCommand("SelectAll", false, null);

                IHTMLSelectionObject selection = ieDoc.selection;

                if (selection != null)
                {


                    IHTMLTxtRange txtRage = selection.createRange() as IHTMLTxtRange;
                    string selectedText = txtRage != null && txtRage.text != null ? txtRage.text.Trim() : string.Empty;
                    // A page with no visible text, for example one with only images, trims to
                    // empty and shows the message; the SelectAll highlight then stays, because
                    // empty() runs only on the success path.
                    if (txtRage != null && selectedText != string.Empty)
                    {
                        SW = new System.IO.StreamWriter(InformationHelper.InformationDirectory + "\\DataToAnalyze.html");
                        SW.Write(txtRage.htmlText);
                        SW.Close();

                        // Clears the SelectAll highlight once the HTML is saved, so the page no
                        // longer looks selected while the dialog is open.
                        selection.empty();
  
                        AnalysisHelper.ProjectName = HTMLDocument.title;
                        AnalysisHelper.FileName = HTMLDocument.url;
                        AnalysisDialog RetrieveAnalysisDialog = new
                         AnalysisDialog("WebPage");

                        RetrieveAnalysisDialog.ShowDialog();

                    }


                    if (txtRage == null || selectedText == string.Empty)
                    {

                        string strMessage = "In order to analyze an entity, that entity must exist.  In order to perform an analysis to an entity, that entity must be identified. It is not possible to analyze an entity if that entity is not identified or cannot be identified.  Here I will need to specify the entity that I need to analyze.  In this case, I will to select the actual text or put the cursor or point the mouse to the text that needs to be analyzed.";
                                                MyXtraMessageBox.Show(strMessage, "Text Selection Message");
                    }
                }

            }
            catch (Exception e)
            {
                string strMessage = "  In order to analyze an entity, that entity must exist.  In order to perform an analysis to an entity, that entity must be identified. It is not possible to analyze an entity if that entity is not identified or cannot be identified.  Here I will need to specify the entity that I need to analyze.  In this case, I will to select the actual text or put the cursor or point the mouse to the text that needs to be analyzed.";
                strMessage = e.Message + strMessage;
                MyXtraMessageBox.Show(strMessage, "Text Selection Message");
            }
        }

        /// <summary>
        /// Flags the whole page for later analysis, joining the SelectAll capture of the
        /// page-analysis handler with the flag dialog of the selection flag handler.
        /// </summary>
        private void adxieMenuItemFlagPageForAnalysis_OnClick(object sender, object eventObject)
        {
            


            System.IO.StreamWriter SW;
            IHTMLDocument2 ieDoc = this.HTMLDocument as IHTMLDocument2;

            try
            {

                // Like the page-analysis handler, this discards the user's own selection and
                // captures the whole document.
                ieDoc.execCommand("SelectAll", false, null);

                IHTMLSelectionObject selection = ieDoc.selection;
                

                if (selection != null)
                {
                    
                    IHTMLTxtRange txtRage = selection.createRange() as IHTMLTxtRange;
                    string selectedText = txtRage != null && txtRage.text != null ? txtRage.text.Trim() : string.Empty;
                    if (txtRage != null && selectedText != string.Empty)
                    {
                        SW = new System.IO.StreamWriter(InformationHelper.InformationDirectory + "\\DataToAnalyze.html");
                        SW.Write(txtRage.htmlText);
                        SW.Close();

                        // As in the page-analysis handler, the highlight is cleared only when text
                        // was found and saved.
                        selection.empty();
                  
                        AnalysisHelper.ProjectName = HTMLDocument.title;
                        AnalysisHelper.FileName = HTMLDocument.url;
                        FlagEntityForAnalysis flagEntity = new FlagEntityForAnalysis();
                        FlagEntityForAnalysisDialog flagEntityForAnalysisDialog = new FlagEntityForAnalysisDialog(flagEntity, "WebPage Document");
                                flagEntityForAnalysisDialog.ShowDialog();

                    }
                    

                    if (txtRage == null || selectedText == string.Empty)
                    {
                        string strMessage = "The process of flagging an entity for analysis enables us to identify that entity.  Usually, we identify an entity and we determine that entity needs to be analyzed.  In the event that it is not possible for us to analyze that entity at the same time we think that it needs analysis, in this case we think analyzing that entity in a later time. The flag for analysis process enables us to analyze an entity that we identify at a later time.  It is not possible for us to flag an entity for analysis if that entity has not been identified.  Here I need to identify the paragraph or the selected text that I need to analyze later.";
                        MyXtraMessageBox.Show(strMessage, "Text Selection Message");
                    }

                }



            }
            catch (Exception e)
            {
                string strMessage = "  The process of flagging an entity for analysis enables us to identify that entity.  Usually, we identify an entity and we determine that entity needs to be analyzed.  In the event that it is not possible for us to analyze that entity at the same time we think that it needs analysis, in this case we think analyzing that entity in a later time. The flag for analysis process enables us to analyze an entity that we identify at a later time.  It is not possible for us to flag an entity for analysis if that entity has not been identified.  Here I need to identify the paragraph or the selected text that I need to analyze later.";
                strMessage = e.Message + strMessage;
                MyXtraMessageBox.Show(strMessage, "Text Selection Message");
            }
        
        }

        /// <summary>
        /// Requests feedback on the selected text through RequestFeedbackWithSelection, with the
        /// same capture and error handling as the other selection handlers.
        /// </summary>
        private void adxieMenuItemRequestFeedbackSelection_OnClick(object sender, object eventObject)
        {

            System.IO.StreamWriter SW;
            IHTMLDocument2 ieDoc = this.HTMLDocument as IHTMLDocument2;

            try
            {
                IHTMLSelectionObject selection = ieDoc.selection;

                if (selection != null)
                {


                    IHTMLTxtRange txtRage = selection.createRange() as IHTMLTxtRange;
                    string selectedText = txtRage != null && txtRage.text != null ? txtRage.text.Trim() : string.Empty;
                    if (txtRage != null && selectedText != string.Empty)
                    {
                        SW = new System.IO.StreamWriter(InformationHelper.InformationDirectory + "\\DataToAnalyze.html");
                        SW.Write(txtRage.htmlText);
                        SW.Close();

                        AnalysisHelper.ProjectName = HTMLDocument.title;
                        AnalysisHelper.FileName = HTMLDocument.url;
                        // The label here is spelled Webpage Document, which differs in case from
                        // the WebPage Document passed by the flag and feedback dialogs.
                        RequestFeedbackWithSelection requestFeedback = new RequestFeedbackWithSelection("Webpage Document");
                        requestFeedback.ShowDialog();

                    }


                    if (txtRage == null || selectedText == string.Empty)
                    {
                        string strMessage = "A feedback is requested to correct an identified error or solve an identified problem. Let's assume that a selection is identified, where that selection points to a valid entity, then it is possible for us to request a feedback in relationship with that selection to enable the correction of an error or solve and identified problem.  Since the feedback is requested in relationship with the actual selection, we assume that there is a relationship with the correction of the identified error in relationship with the feedback and that selection.  By understanding that, we can see the absence of the selection prevents the actual request for the feedback.  To enable the correction of the error with with the actual feedback requested in relationship with the actual selection, that selection must be identified.  Since the feedback is requested in relationship with the actual selection, it is not possible to request the feedback without the selection.  Here I will need to specify or identify the actual selection that I need to request the feedback with.";
                        MyXtraMessageBox.Show(strMessage, "Text Selection Message");
                    }
                }

            }
            catch (Exception e)
            {
                string strMessage = "  A feedback is requested to correct an identified error or solve an identified problem. Let's assume that a selection is identified, where that selection points to a valid entity, then it is possible for us to request a feedback in relationship with that selection to enable the correction of an error or solve and identified problem.  Since the feedback is requested in relationship with the actual selection, we assume that there is a relationship with the correction of the identified error in relationship with the feedback and that selection.  By understanding that, we can see the absence of the selection prevents the actual request for the feedback.  To enable the correction of the error with with the actual feedback requested in relationship with the actual selection, that selection must be identified.  Since the feedback is requested in relationship with the actual selection, it is not possible to request the feedback without the selection.  Here I will need to specify or identify the actual selection that I need to request the feedback with.";
                strMessage = e.Message + strMessage;
                MyXtraMessageBox.Show(strMessage, "Text Selection Message");
            }
        }

        /// <summary>
        /// Runs when the module connects to a browser thread and prepares what the click handlers
        /// depend on: skins, the information folder path and the database layer.
        /// </summary>
        private void IEModule_OnConnect(object sender, int threadId)
        {
            // Registering both DevExpress skin libraries makes their skins available to the
            // DevExpress dialogs this module opens.
            DevExpress.UserSkins.OfficeSkins.Register();
            DevExpress.UserSkins.BonusSkins.Register();


            Guid MyDocuments = new Guid("A520A1A4-1780-4FF6-BD18-167343C5AF16"); // MyDocuments GUID
            // The path is resolved through the shell rather than built by hand, so a relocated
            // Documents folder is still found.
            string mydocpath = GetKnownFolderPath(MyDocuments);

            string sDirectory;

            // Example: a documents folder of D:\Docs gives
            // D:\Docs\ObvaDor\InformationAnalysis\Information.
            sDirectory = mydocpath + "\\ObvaDor\\InformationAnalysis\\Information";
            if (!System.IO.Directory.Exists(sDirectory))
            {
                // CreateDirectory also creates every missing parent folder, so the first run
                // builds the whole ObvaDor tree in one call.
                System.IO.Directory.CreateDirectory(sDirectory);
                // InformationHelper.InformationDirectory is set in either branch, so from here on
                // the handlers' output path points into this folder.
                InformationHelper.InformationDirectory = sDirectory;
            }
            else if (System.IO.Directory.Exists(sDirectory))
            {
                InformationHelper.InformationDirectory = sDirectory;

            }

            string password = "DATABASE_PASSWORD";

            if (System.IO.Directory.Exists(sDirectory))
            {
                // The database file sits in the same information folder as DataToAnalyze.html.
                string conn = sDirectory + "\\Information.db";

                // Builds a SQLite connection string for Information.db from the file path and the
                // password above.
                string connectionString = DevExpress.Xpo.DB.SQLiteConnectionProvider.GetConnectionString(conn, password);
                // DatabaseAndSchema lets XPO create the database file and any missing tables on
                // first use; assigning XpoDefault.DataLayer makes this layer the default for all
                // XPO sessions in the process that are created without their own layer.
                DevExpress.Xpo.XpoDefault.DataLayer = DevExpress.Xpo.XpoDefault.GetDataLayer(connectionString, DevExpress.Xpo.DB.AutoCreateOption.DatabaseAndSchema);

          }
        }

        /// <summary>
        /// Wraps SHGetKnownFolderPath and returns the folder path as a managed string, or throws
        /// the exception that matches the failing HRESULT.
        /// </summary>
        private string GetKnownFolderPath(Guid knownFolderId)
        {
            IntPtr outPath = IntPtr.Zero;
            try
            {
                // Flags of 0 and a zero token ask for the current user's folder with default
                // behavior.
                int hr = SHGetKnownFolderPath(knownFolderId, 0, IntPtr.Zero, out outPath);
                // Any non-negative HRESULT counts as success, matching the SUCCEEDED macro.
                if (hr >= 0)
                    return Marshal.PtrToStringAuto(outPath);
                throw Marshal.GetExceptionForHR(hr);
            }
            finally
            {
                // The shell allocates the path with the COM task allocator, so it is freed here
                // with FreeCoTaskMem on both the success path and the throw path.
                if (outPath != IntPtr.Zero)
                    Marshal.FreeCoTaskMem(outPath);
            }
        }

        /// <summary>
        /// LPStruct marshals the Guid by reference, as the known-folder ID parameter expects, and
        /// the int result is the raw HRESULT checked by GetKnownFolderPath.
        /// </summary>
        [DllImport("shell32.dll")]
        static extern int SHGetKnownFolderPath(
[MarshalAs(UnmanagedType.LPStruct)] Guid rfid, uint dwFlags, IntPtr hToken, out IntPtr pszPath
);


    }
}
