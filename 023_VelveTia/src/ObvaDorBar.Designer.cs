using System.Windows.Forms;
using SHDocVw;
using mshtml;
using System;
using System.Diagnostics;

namespace VelveTia
{
    partial class ObvaDorBar
    {
        private ToolStrip toolStrip1;
        private ToolStripButton toolStripButtonObvaDorHome;        
        private ToolStripDropDownButton toolStripDropDownButton1;
        private ToolStripDropDownButton toolStripDropDownButton2;
        private ToolStripDropDownButton toolStripDropDownButton3;
        private ToolStripDropDownButton toolStripDropDownButton4;
        private ToolStripDropDownButton toolStripDropDownButton5;
        private ToolStripMenuItem analyzeSelectionToolStripMenuItem;
        private ToolStripMenuItem flagSelectionForAnalysisToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem analyzeThisPageToolStripMenuItem;
        private ToolStripMenuItem flagThisPageForAnalysisToolStripMenuItem;
        private ToolStripMenuItem applySelectionAsFeedbackToolStripMenuItem;
        private ToolStripMenuItem provideFeedbackWithSelectionToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem applyThisPageAsFeedbackToolStripMenuItem;
        private ToolStripMenuItem provideFeedbackWithThisPageToolStripMenuItem;
        private ToolStripMenuItem viewListOfSelectionToolStripMenuItem;
        private ToolStripMenuItem viewListOfFlaggedSelectionToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem viewListOfAnalysisToolStripMenuItem;
        private ToolStripMenuItem viewListOfFeedbackToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem viewListOfFeedbackProvidedToolStripMenuItem;
        private ToolStripMenuItem viewListOfFeedbackAppliedToolStripMenuItem;
        private ToolStripMenuItem requestFeedbackFromObvaDorToolStripMenuItem;
        private ToolStripMenuItem openHelpDocumentToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripMenuItem aboutVelveTiaToolbarToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripMenuItem viewListOfRetainedAnalysisToolStripMenuItem;
        private ToolStripMenuItem viewListOfFeedbackToolStripMenuItem1;
        private ToolStripSeparator toolStripSeparator8;        
        private ToolStripMenuItem communicationConfigurationToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator9;
        private ToolStripMenuItem requestFeedbackWithSelectionToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator10;
        private ToolStripMenuItem viewListOfFeedbackRequestedToolStripMenuItem;

        // Icon for principle section.
        private ToolStripDropDownButton toolStripDropDownButton6;
        private ToolStripMenuItem listIdentifiedPrincipleToolStripMenuItem;
        private ToolStripMenuItem listInterpretedPrincipleToolStripMenuItem;
        private ToolStripMenuItem listSelectionRelatedWithPrincipleToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator11;
        private ToolStripSeparator toolStripSeparator12;   
        private ToolStripSeparator toolStripSeparator13;
        private ToolStripMenuItem selectionConfigurationToolStripMenuItem;
        #region DeclareInterObjectsAsAprop
        public SHDocVw.WebBrowser IEApp
        {
            get { return this.IEObj as SHDocVw.WebBrowser; }
        }
        #endregion
        #region DeclarePublicHTMLDoc
        private DevExpress.XtraBars.Bar bar1;

        public new mshtml.HTMLDocument HTMLDocument
        {
            get { return this.HTMLDocumentObj as mshtml.HTMLDocument; }
        }
        #endregion

        private void aboutVelveTiaToolbarToolStripMenuItem_Click(
                                            object sender, 
                                            EventArgs e)
        {
            AboutVelveTia about = new AboutVelveTia();
            about.ShowDialog();
        }

        private void analyzeSelectionToolStripMenuItem_Click(
                                    object sender, 
                                    EventArgs e)
        {
            // Performing text selection for HTML page.
            IHTMLDocument2 doc = HTMLDocument as IHTMLDocument2;

            try
            {
                IHTMLSelectionObject IHTMLSelectionObj = doc.selection;

                if (IHTMLSelectionObj != null)
                {
                    IHTMLTxtRange SA = IHTMLSelectionObj.createRange() as IHTMLTxtRange;
                    string htmlText = SA.text.Trim();

                    if (SA != null && htmlText != string.Empty)
                    {
                        // Writing the data to analyze to a file.
                        System.IO.StreamWriter SW;
                        SW = new System.IO.StreamWriter(InformationHelper.InformationDirectory + @"\DataToAnalyze.html");
                        SW.Write(SA.htmlText);
                        SW.Close();

                        HTMLDocument htmlDoc = HTMLDocument;
                        AnalysisHelper.ProjectName = htmlDoc.title;
                        AnalysisHelper.FileName = htmlDoc.url;
                        AnalysisDialog analysisDialog = new AnalysisDialog("WebPage");
                        analysisDialog.ShowDialog(); 
                    }
                    else if (SA == null || htmlText == string.Empty)
                    {
                        string message = "In order to analyze an entity, that entity must exist.  "
                                        + "In order to perform an analysis to an entity, that entity must "
                                        + "be identified. It is not possible to analyze an entity if that entity "
                                        + "is not identified or cannot be identified.  Here I will need to specify "
                                        + "the entity that I need to analyze.  In this case, I will to select the actual "
                                        + "text or put the cursor or point the mouse to the text that needs to "
                                        + "be analyzed.";

                        MyXtraMessageBox.Show(message, "Text Selection Message");
                    }
                }
            }
            catch (Exception exception)
            {
                string message = "  In order to analyze an entity, that entity must exist.  "
                                        + "In order to perform an analysis to an entity, that entity must "
                                        + "be identified. It is not possible to analyze an entity if that entity "
                                        + "is not identified or cannot be identified.  Here I will need to specify "
                                        + "the entity that I need to analyze.  In this case, I will to select the actual "
                                        + "text or put the cursor or point the mouse to the text that needs to "
                                        + "be analyzed.";

                message = exception.Message + message;

                MyXtraMessageBox.Show(message, "Text Selection Message");
            }
        }

        private void toolStripButtonObvaDorHome_Click(object sender, EventArgs e)
        {
            Process.Start("http://toolbar-home.example");
        }

        private void flagSelectionForAnalysisToolStripMenuItem_Click(
                                        object sender, 
                                        EventArgs e)
        {
            // Performing text selection for HTML page.            
            IHTMLDocument2 doc = HTMLDocument as IHTMLDocument2;

            try
            {
                IHTMLSelectionObject IHTMLSelectionObj = doc.selection;

                if (IHTMLSelectionObj != null)
                {
                    IHTMLTxtRange SA = IHTMLSelectionObj.createRange() as IHTMLTxtRange;
                    string htmlText = SA.text.Trim();

                    if (SA != null && htmlText != string.Empty)
                    {
                        // Writing the data to analyze to a file.
                        System.IO.StreamWriter SW;
                        SW = new System.IO.StreamWriter(InformationHelper.InformationDirectory + @"\DataToAnalyze.html");
                        SW.Write(SA.htmlText);
                        SW.Close();

                        FlagEntityForAnalysis flagEntityForAnalysis = new FlagEntityForAnalysis();
                        HTMLDocument htmlDoc = HTMLDocument;
                        AnalysisHelper.ProjectName = htmlDoc.title;
                        AnalysisHelper.FileName = htmlDoc.url; 
                        FlagEntityForAnalysisDialog flagEntityForAnalysisDialog = new FlagEntityForAnalysisDialog(flagEntityForAnalysis, "WebPage Document");
                        flagEntityForAnalysisDialog.ShowDialog();  
                    }
                    else if (SA == null || htmlText == string.Empty)
                    {
                        string message = "The process of flagging an entity for analysis enables "
                                        + "us to identify that entity.  Usually, we identify an entity "
                                        + "and we determine that entity needs to be analyzed.  "
                                        + "In the event that it is not possible for us to analyze that "
                                        + "entity at the same time we think that it needs analysis, "
                                        + "in this case we think analyzing that entity in a later time. "
                                        + "The flag for analysis process enables us to analyze an "
                                        + "entity that we identify at a later time.  It is not possible for us to flag "
                                        + "an entity for analysis if that entity has not been identified.  "
                                        + "Here I need to identify the paragraph or the selected text that I need to analyze later.";

                        MyXtraMessageBox.Show(message, "Text Selection Message");
                    } 
                }
            }
            catch (Exception exception)
            {
                string message = "  The process of flagging an entity for analysis enables "
                                        + "us to identify that entity.  Usually, we identify an entity "
                                        + "and we determine that entity needs to be analyzed.  "
                                        + "In the event that it is not possible for us to analyze that "
                                        + "entity at the same time we think that it needs analysis, "
                                        + "in this case we think analyzing that entity in a later time. "
                                        + "The flag for analysis process enables us to analyze an "
                                        + "entity that we identify at a later time.  It is not possible for us to flag "
                                        + "an entity for analysis if that entity has not been identified.  "
                                        + "Here I need to identify the paragraph or the selected text that I need to analyze later.";
                
                message = exception.Message + message;

                MyXtraMessageBox.Show(message, "Text Selection Message");
            }
        }

        private void applySelectionAsFeedbackToolStripMenuItem_Click(object sender, EventArgs e)
        {
            IHTMLDocument2 doc = HTMLDocument as IHTMLDocument2;

            try
            {
                IHTMLSelectionObject IHTMLSelectionObj = doc.selection;

                if (IHTMLSelectionObj != null)
                {
                    IHTMLTxtRange SA = IHTMLSelectionObj.createRange() as IHTMLTxtRange;
                    string htmlText = SA.text.Trim();

                    if (SA != null && htmlText != string.Empty)
                    {
                        // Writing the data to analyze to a file.
                        System.IO.StreamWriter SW;
                        SW = new System.IO.StreamWriter(InformationHelper.InformationDirectory + @"\DataToAnalyze.html");
                        SW.Write(SA.htmlText);
                        SW.Close();

                        HTMLDocument htmlDoc = HTMLDocument;
                        AnalysisHelper.ProjectName = htmlDoc.title;
                        AnalysisHelper.FileName = htmlDoc.url;
                        ApplyFeedbackSelection applyFeedbackSelectionDialog = new ApplyFeedbackSelection("WebPage Document");
                        applyFeedbackSelectionDialog.ShowDialog(); 
                    }
                    else if (SA == null || htmlText == string.Empty)
                    {
                        string message = "In order to apply an entity as feedback, that entity must exist. "
                                        + "If an entity does not exist, then that entity cannot be applied as feedback.  "
                                        + "In order for me to apply a paragraph or a selected text as feedback, I must "
                                        + "I must select that paragraph by pointing to it or select the portion of the "
                                        + "text that I want to apply as feedback.";

                        MyXtraMessageBox.Show(message, "Text Selection Message");
                    }
                }
            }
            catch (Exception exception)
            {
                string message = "  In order to apply an entity as feedback, that entity must exist. "
                                        + "If an entity does not exist, then that entity cannot be applied as feedback.  "
                                        + "In order for me to apply a paragraph or a selected text as feedback, I must "
                                        + "I must select that paragraph by pointing to it or select the portion of the "
                                        + "text that I want to apply as feedback.";

                message = exception.Message + message;
                
                MyXtraMessageBox.Show(message, "Text Selection Message");
            }
        }

        private void provideFeedbackWithSelectionToolStripMenuItem_Click(
                                    object sender, 
                                    EventArgs e)
        {
            // Performing text selection for HTML page.
            IHTMLDocument2 doc = HTMLDocument as IHTMLDocument2;

            // Getting the analysis to start.
            try
            {
                // Getting the text we selected.
                IHTMLSelectionObject IHTMLSelectionObj = doc.selection;

                if (IHTMLSelectionObj != null)
                {
                    IHTMLTxtRange SA = IHTMLSelectionObj.createRange() as IHTMLTxtRange;
                    string htmlText = SA.text.Trim();

                    if (SA != null && htmlText != string.Empty)
                    {
                        // Writing the data to analyze to a file.
                        System.IO.StreamWriter SW;
                        SW = new System.IO.StreamWriter(InformationHelper.InformationDirectory + @"\DataToAnalyze.html");
                        SW.Write(SA.htmlText);
                        SW.Close();

                        HTMLDocument htmlDoc = HTMLDocument;
                        AnalysisHelper.ProjectName = htmlDoc.title;
                        AnalysisHelper.FileName = htmlDoc.url;
                        ProvideFeedbackSelection provideFeedbackSelectionDialog = new ProvideFeedbackSelection("WebPage Document");
                        provideFeedbackSelectionDialog.ShowDialog(); 
                    }
                    else if (SA == null || htmlText == string.Empty)
                    {
                        string message = "The feedback entity is an entity that enables us to make an "
                                        + "adjustment to to another entity where the other entity contains "
                                        + "error.  In this case, the feedback entity enables us to correct error in the "
                                        + "other entity.  In order for that to happen, the feedback entity must exists.  "
                                        + "It is not possible to correct error to an entity with the absence of the "
                                        + "feedback entity.  For instance if we have a sentence that contains "
                                        + "error, where that error is being viewed as a bad word, with the help and "
                                        + "the existence of the feedback entity, it is possible for us to correct that "
                                        + "error.  Since in order for the error to be corrected the feedback entity must exist, "
                                        + "here I will need to identify that actual paragraph or selected text that I need to to provide as feedback.";

                        MyXtraMessageBox.Show(message, "Text Selection Message");
                    }
                }
            }
            catch (Exception exception)
            {
                string message = "  The feedback entity is an entity that enables us to make an "
                                        + "adjustment to to another entity where the other entity contains "
                                        + "error.  In this case, the feedback entity enables us to correct error in the "
                                        + "other entity.  In order for that to happen, the feedback entity must exists.  "
                                        + "It is not possible to correct error to an entity with the absence of the "
                                        + "feedback entity.  For instance if we have a sentence that contains "
                                        + "error, where that error is being viewed as a bad word, with the help and "
                                        + "the existence of the feedback entity, it is possible for us to correct that "
                                        + "error.  Since in order for the error to be corrected the feedback entity must exist, "
                                        + "here I will need to identify that actual paragraph or selected text that I need to to provide as feedback.";
                message = exception.Message + message;

                MyXtraMessageBox.Show(message, "Text Selection Message");
            }
        }

        private void analyzeThisPageToolStripMenuItem_Click(
                            object sender, 
                            EventArgs e)
        {
            // Performing text selection for HTML page.
            IHTMLDocument2 doc = HTMLDocument as IHTMLDocument2;

            try
            {
                doc.execCommand("SelectAll", false, null);

                IHTMLSelectionObject IHTMLSelectionObj = doc.selection;

                if (IHTMLSelectionObj != null)
                {
                    IHTMLTxtRange SA = IHTMLSelectionObj.createRange() as IHTMLTxtRange;
                    string htmlText = SA.text.Trim();

                    if (SA != null && htmlText != string.Empty)
                    {
                        // Writing the data to analyze to a file.
                        System.IO.StreamWriter SW;
                        SW = new System.IO.StreamWriter(InformationHelper.InformationDirectory + @"\DataToAnalyze.html");
                        SW.Write(SA.htmlText);
                        SW.Close();

                        IHTMLSelectionObj.empty();

                        HTMLDocument htmlDoc = HTMLDocument;
                        AnalysisHelper.ProjectName = htmlDoc.title;
                        AnalysisHelper.FileName = htmlDoc.url;
                        AnalysisDialog analysisDialog = new AnalysisDialog("WebPage");
                        analysisDialog.ShowDialog(); 
                    }
                    else if (SA == null || htmlText == string.Empty)
                    {
                        string message = "In order to analyze an entity, that entity must exist.  "
                                        + "In order to perform an analysis to an entity, that entity must "
                                        + "be identified. It is not possible to analyze an entity if that entity "
                                        + "is not identified or cannot be identified.  Here I will need to specify "
                                        + "the entity that I need to analyze.  In this case, I will to select the actual "
                                        + "text or put the cursor or point the mouse to the text that needs to "
                                        + "be analyzed.";
                        
                        MyXtraMessageBox.Show(message, "Text Selection Message");
                    } 
                }
            }
            catch (Exception exception)
            {
                string message = "  In order to analyze an entity, that entity must exist.  "
                                        + "In order to perform an analysis to an entity, that entity must "
                                        + "be identified. It is not possible to analyze an entity if that entity "
                                        + "is not identified or cannot be identified.  Here I will need to specify "
                                        + "the entity that I need to analyze.  In this case, I will to select the actual "
                                        + "text or put the cursor or point the mouse to the text that needs to "
                                        + "be analyzed.";

                message = exception.Message + message;
                MyXtraMessageBox.Show(message, "Text Selection Message");
            }
        }

        private void flagThisPageForAnalysisToolStripMenuItem_Click(
                                object sender, 
                                EventArgs e)
        {
            // Performing text selection for HTML page.
            IHTMLDocument2 doc = HTMLDocument as IHTMLDocument2;

            try
            {
                doc.execCommand("SelectAll", false, null);

                IHTMLSelectionObject IHTMLSelectionObj = doc.selection;

                if (IHTMLSelectionObj != null)
                {
                    IHTMLTxtRange SA = IHTMLSelectionObj.createRange() as IHTMLTxtRange;
                    string htmlText = SA.text.Trim();

                    if (SA != null && htmlText != string.Empty)
                    {
                        // Writing the data to analyze to a file.
                        System.IO.StreamWriter SW;
                        SW = new System.IO.StreamWriter(InformationHelper.InformationDirectory + @"\DataToAnalyze.html");
                        SW.Write(SA.htmlText);
                        SW.Close();

                        IHTMLSelectionObj.empty();

                        FlagEntityForAnalysis flagEntityForAnalysis = new FlagEntityForAnalysis();
                        HTMLDocument htmlDoc = HTMLDocument;
                        AnalysisHelper.ProjectName = htmlDoc.title;
                        AnalysisHelper.FileName = htmlDoc.url;
                        FlagEntityForAnalysisDialog flagEntityForAnalysisDialog = new FlagEntityForAnalysisDialog(flagEntityForAnalysis, "WebPage Document");
                        flagEntityForAnalysisDialog.ShowDialog(); 
                    }
                    else if (SA == null || htmlText == string.Empty)
                    {
                        string message = "The process of flagging an entity for analysis enables "
                                        + "us to identify that entity.  Usually, we identify an entity "
                                        + "and we determine that entity needs to be analyzed.  "
                                        + "In the event that it is not possible for us to analyze that "
                                        + "entity at the same time we think that it needs analysis, "
                                        + "in this case we think analyzing that entity in a later time. "
                                        + "The flag for analysis process enables us to analyze an "
                                        + "entity that we identify at a later time.  It is not possible for us to flag "
                                        + "an entity for analysis if that entity has not been identified.  "
                                        + "Here I need to identify the paragraph or the selected text that I need to analyze later.";
                        MyXtraMessageBox.Show(message, "Text Selection Message");
                    }
                }
            }
            catch (Exception exception)
            {
                string message = "  The process of flagging an entity for analysis enables "
                                        + "us to identify that entity.  Usually, we identify an entity "
                                        + "and we determine that entity needs to be analyzed.  "
                                        + "In the event that it is not possible for us to analyze that "
                                        + "entity at the same time we think that it needs analysis, "
                                        + "in this case we think analyzing that entity in a later time. "
                                        + "The flag for analysis process enables us to analyze an "
                                        + "entity that we identify at a later time.  It is not possible for us to flag "
                                        + "an entity for analysis if that entity has not been identified.  "
                                        + "Here I need to identify the paragraph or the selected text that I need to analyze later.";

                message = exception.Message + message;

                MyXtraMessageBox.Show(message, "Text Selection Message");
            }
        }

        private void applyThisPageAsFeedbackToolStripMenuItem_Click(object sender, EventArgs e)
        {
            IHTMLDocument2 doc = HTMLDocument as IHTMLDocument2;

            try
            {
                doc.execCommand("SelectAll", false, null);

                IHTMLSelectionObject IHTMLSelectionObj = doc.selection;

                if (IHTMLSelectionObj != null)
                {
                    IHTMLTxtRange SA = IHTMLSelectionObj.createRange() as IHTMLTxtRange;
                    string htmlText = SA.text.Trim();

                    if (SA != null && htmlText != string.Empty)
                    {
                        // Writing the data to analyze to a file.
                        System.IO.StreamWriter SW;
                        SW = new System.IO.StreamWriter(InformationHelper.InformationDirectory + @"\DataToAnalyze.html");
                        SW.Write(SA.htmlText);
                        SW.Close();

                        IHTMLSelectionObj.empty();

                        HTMLDocument htmlDoc = HTMLDocument;
                        AnalysisHelper.ProjectName = htmlDoc.title;
                        AnalysisHelper.FileName = htmlDoc.url;
                        ApplyFeedbackSelection applyFeedbackSelectionDialog = new ApplyFeedbackSelection("WebPage Document");
                        applyFeedbackSelectionDialog.ShowDialog(); 
                    }
                    else if (SA == null || htmlText == string.Empty)
                    {
                        string message = "In order to apply an entity as feedback, that entity must exist. "
                                        + "If an entity does not exist, then that entity cannot be applied as feedback.  "
                                        + "In order for me to apply a paragraph or a selected text as feedback, I must "
                                        + "I must select that paragraph by pointing to it or select the portion of the "
                                        + "text that I want to apply as feedback.";

                        MyXtraMessageBox.Show(message, "Text Selection Message");
                    }
                }
            }
            catch (Exception exception)
            {
                string message = "  In order to apply an entity as feedback, that entity must exits. "
                                        + "If an entity does not exist, then that entity cannot be applied as feedback.  "
                                        + "In order for me to apply a paragraph or a selected text as feedback, I must "
                                        + "I must select that paragraph by pointing to it or select the portion of the "
                                        + "text that I want to apply as feedback.";

                message = exception.Message + message;

                MyXtraMessageBox.Show(message, "Text Selection Message");
            }
        }

        private void provideFeedbackWithThisPageToolStripMenuItem_Click(
                                object sender, 
                                EventArgs e)
        {
            // Performing text selection for HTML page.
            IHTMLDocument2 doc = HTMLDocument as IHTMLDocument2;

            // Getting the analysis to start.
            try
            {
                doc.execCommand("SelectAll", false, null);

                // Getting the text we selected.
                IHTMLSelectionObject IHTMLSelectionObj = doc.selection;

                if (IHTMLSelectionObj != null)
                {
                    IHTMLTxtRange SA = IHTMLSelectionObj.createRange() as IHTMLTxtRange;
                    string htmlText = SA.text.Trim();

                    if (SA != null && htmlText != string.Empty)
                    {
                        // Writing the data to analyze to a file.
                        System.IO.StreamWriter SW;
                        SW = new System.IO.StreamWriter(InformationHelper.InformationDirectory + @"\DataToAnalyze.html");
                        SW.Write(SA.htmlText);
                        SW.Close();

                        IHTMLSelectionObj.empty();

                        HTMLDocument htmlDoc = HTMLDocument;
                        AnalysisHelper.ProjectName = htmlDoc.title;
                        AnalysisHelper.FileName = htmlDoc.url;
                        ProvideFeedbackSelection provideFeedbackSelectionDialog = new ProvideFeedbackSelection("WebPage Document");
                        provideFeedbackSelectionDialog.ShowDialog(); 
                    }
                    else if (SA == null || htmlText == string.Empty)
                    {
                        string message = "The feedback entity is an entity that enables us to make an "
                                        + "adjustment to to another entity where the other entity contains "
                                        + "error.  In this case, the feedback entity enables us to correct error in the "
                                        + "other entity.  In order for that to happen, the feedback entity must exists.  "
                                        + "It is not possible to correct error to an entity with the absence of the "
                                        + "feedback entity.  For instance if we have a sentence that contains "
                                        + "error, where that error is being viewed as a bad word, with the help and "
                                        + "the existence of the feedback entity, it is possible for us to correct that "
                                        + "error.  Since in order for the error to be corrected the feedback entity must exist, "
                                        + "here I will need to identify that actual paragraph or selected text that I need to to provide as feedback.";

                        MyXtraMessageBox.Show(message, "Text Selection Message");
                    }
                }
            }
            catch (Exception exception)
            {
                string message = "  The feedback entity is an entity that enables us to make an "
                                        + "adjustment to to another entity where the other entity contains "
                                        + "error.  In this case, the feedback entity enables us to correct error in the "
                                        + "other entity.  In order for that to happen, the feedback entity must exists.  "
                                        + "It is not possible to correct error to an entity with the absence of the "
                                        + "feedback entity.  For instance if we have a sentence that contains "
                                        + "error, where that error is being viewed as a bad word, with the help and "
                                        + "the existence of the feedback entity, it is possible for us to correct that "
                                        + "error.  Since in order for the error to be corrected the feedback entity must exist, "
                                        + "here I will need to identify that actual paragraph or selected text that I need to to provide as feedback.";
                message = exception.Message + message;

                MyXtraMessageBox.Show(message, "Text Selection Message");
            }
        }

        private void viewListOfSelectionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SelectionHistory selectionHistoryDialog = new SelectionHistory();
            selectionHistoryDialog.ShowDialog(); 
        }

        private void viewListOfFlaggedSelectionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ListFlaggedSelection listFlaggedSelectionDialog = new ListFlaggedSelection();
            listFlaggedSelectionDialog.ShowDialog(); 
        }

        private void viewListOfAnalysisToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ListOfAnalysis listOfAnalysisDialog = new ListOfAnalysis();
            listOfAnalysisDialog.ShowDialog(); 
        }

        private void viewListOfFeedbackToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            ListOfFeedback listOfFeedbackDialog = new ListOfFeedback();
            listOfFeedbackDialog.ShowDialog(); 
        }

        private void viewListOfRetainedAnalysisToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ListOfRetainedAnalysis listOfRetainedAnalysisDialog = new ListOfRetainedAnalysis();
            listOfRetainedAnalysisDialog.ShowDialog(); 
        }

        private void viewListOfFeedbackProvidedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ListOfFeedbackProvided listOfFeedbackProvidedDialog = new ListOfFeedbackProvided();
            listOfFeedbackProvidedDialog.ShowDialog();             
        }

        private void viewListOfFeedbackAppliedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ListOfFeedbackApplied listOfFeedbackAppliedDialog = new ListOfFeedbackApplied();
            listOfFeedbackAppliedDialog.ShowDialog(); 
        }

        private void requestFeedbackFromObvaDorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RequestFeedbackFromObvaDor requestFeedbackFromObvaDorDialog = new RequestFeedbackFromObvaDor();
            requestFeedbackFromObvaDorDialog.ShowDialog();
        }

        private void openHelpDocumentToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string message = "Currently, there is no help document available yet. Support request can be "
                               + "forwarded to by using the request feedback from the help menu.  In term of "
                               + "documentation, to enable the learning of the principle of communication, all "
                               + "documentations are downloadable from The ObvaDor website.";
            MyXtraMessageBox.Show(message, "Open Help Message");
        }

        private void communicationConfigurationToolStripMenuItem_Click(
                                        object sender, 
                                        EventArgs e)
        {
            CommunicationConfiguration communicationConfigurationDialog = new CommunicationConfiguration();
            communicationConfigurationDialog.ShowDialog(); 
        }

        private void viewListOfFeedbackToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ListOfFeedback listOfFeedbackDialog = new ListOfFeedback();
            listOfFeedbackDialog.ShowDialog(); 
        }

        private void requestFeedbackWithSelectionToolStripMenuItem_Click(
                                    object sender, 
                                    EventArgs e)
        {
            // Performing text selection for HTML page.
            IHTMLDocument2 doc = HTMLDocument as IHTMLDocument2;

            try
            {
                // Getting the text we selected.
                IHTMLSelectionObject IHTMLSelectionObj = doc.selection;

                if (IHTMLSelectionObj != null)
                {
                    IHTMLTxtRange SA = IHTMLSelectionObj.createRange() as IHTMLTxtRange;
                    string htmlText = SA.text.Trim();

                    if (SA != null && htmlText != string.Empty)
                    {
                        // Writing the data to analyze to a file.
                        System.IO.StreamWriter SW;
                        SW = new System.IO.StreamWriter(InformationHelper.InformationDirectory + @"\DataToAnalyze.html");
                        SW.Write(SA.htmlText);
                        SW.Close();

                        HTMLDocument htmlDoc = HTMLDocument;
                        AnalysisHelper.ProjectName = htmlDoc.title;
                        AnalysisHelper.FileName = htmlDoc.url;
                        RequestFeedbackWithSelection requestFeedbackWithSelectionDialog = new RequestFeedbackWithSelection("Webpage Document");
                        requestFeedbackWithSelectionDialog.ShowDialog(); 
                    }
                    else if (SA == null || htmlText == string.Empty)
                    {
                        string message = "A feedback is requested to correct an identified error or solve "
                                            + "an identified problem. Let's assume that a selection is identified, where "
                                            + "that selection points to a valid entity, then it is possible for us to "
                                            + "request a feedback in relationship with that selection to enable the "
                                            + "correction of an error or solve and identified problem.  Since the feedback is "
                                            + "requested in relationship with the actual selection, we assume that there is a "
                                            + "relationship with the correction of the identified error in relationship with the feedback and that selection.  "
                                            + "By understanding that, we can see the absence of the selection prevents the "
                                            + "actual request for the feedback.  To enable the correction of the error with with the actual feedback "
                                            + "requested in relationship with the actual selection, that selection must "
                                            + "be identified.  Since the feedback is requested in relationship with the actual selection, "
                                            + "it is not possible to request the feedback without the selection.  "
                                            + "Here I will need to specify or identify the actual selection that I need to request the feedback with.";

                        MyXtraMessageBox.Show(message, "Text Selection Message");
                    }
                }
            }
            catch (Exception exception)
            {
                string message = "  A feedback is requested to correct an identified error or solve "
                                        + "an identified problem. Let's assume that a selection is identified, where "
                                        + "that selection points to a valid entity, then it is possible for us to "
                                        + "request a feedback in relationship with that selection to enable the "
                                        + "correction of an error or solve and identified problem.  Since the feedback is "
                                        + "requested in relationship with the actual selection, we assume that there is a "
                                        + "relationship with the correction of the identified error in relationship with the feedback and that selection.  "
                                        + "By understanding that, we can see the absence of the selection prevents the "
                                        + "actual request for the feedback.  To enable the correction of the error with with the actual feedback "
                                        + "requested in relationship with the actual selection, that selection must "
                                        + "be identified.  Since the feedback is requested in relationship with the actual selection, "
                                        + "it is not possible to request the feedback without the selection.  "
                                        + "Here I will need to specify or identify the actual selection that I need to request the feedback with.";

                message = exception.Message + message;

                MyXtraMessageBox.Show(message, "Text Selection Message");
            }
        }

        private void viewListOfFeedbackRequestedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ListOfFeedbackRequested listOfFeedbackRequesteDialog = new ListOfFeedbackRequested();
            listOfFeedbackRequesteDialog.ShowDialog();
        }

        private void listIdentifiedPrincipleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ListIdentifiedPrinciple listIdentifiedPrincipleDialog = new ListIdentifiedPrinciple();
            listIdentifiedPrincipleDialog.ShowDialog();
        }

        private void listInterpretedPrincipleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ListInterpretedPrinciple listInterpretedPrincipleDialog = new ListInterpretedPrinciple();
            listInterpretedPrincipleDialog.ShowDialog();
        }

        private void listSelectionRelatedWithPrincipleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ListSelectionRelatedPrinciple listSelectionRelatedPrincipleDialog = new ListSelectionRelatedPrinciple();
            listSelectionRelatedPrincipleDialog.ShowDialog();
        }

        private void selectionConfigurationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AnalysisConfiguration analysisConfigurationDialog = new AnalysisConfiguration();
            analysisConfigurationDialog.ShowDialog();
        }        
    }
}
