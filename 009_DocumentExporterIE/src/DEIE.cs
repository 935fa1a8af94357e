/*
 * An Internet Explorer toolbar that exports the loaded page as PDF, XPS, DOC, DOCX, RTF or ODT.
 * The constructors hook the browser's download events, which disable the export controls while a
 * page loads and enable them again when it finishes. Each click handler passes a dialog, a file
 * filter, a format value, the browser object and the page title to modSaveToMHT. Save handlers
 * call SaveToFile with SaveFileDialog1, and email handlers call SavePage with an empty path. The
 * final boolean is true only for adding to an existing PDF.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ObroVik.IE;
using Microsoft.VisualBasic;
using SHDocVw;
using mshtml;

namespace DocumentExporterIE
{
    [Guid("DA153D37-A57E-4F22-A649-6AEEF4A10C28")]
    [ComVisible(true)]
    public partial class DEIE : ObroVik.IE.ADXIEToolbar
    {

        #region Constructors

        /// <summary>
        /// Subscribes the download handlers, then lets InitializeComponent create the controls; the
        /// designer property setters attach each control's click handler as it is assigned.
        /// </summary>
        public DEIE()
        {
            this.DownloadComplete += IEModule_DownloadComplete;
            this.DownloadBegin += DEIE_DownloadBegin;

            this.InitializeComponent();
        }

        /// <summary>
        /// Same setup as the parameterless constructor, with mode handed unchanged to the base
        /// toolbar constructor.
        /// </summary>
        public DEIE(int mode) : base(mode)
        {
            this.DownloadComplete += IEModule_DownloadComplete;
            this.DownloadBegin += DEIE_DownloadBegin;

            this.InitializeComponent();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Casts the base toolbar's browser object to the WebBrowser interface on every read; a
        /// null IEObj yields null, and an object of another type throws InvalidCastException.
        /// </summary>
        public SHDocVw.WebBrowser IEApp
        {
            get { return (SHDocVw.WebBrowser)this.IEObj; }
        }

        /// <summary>
        /// Every export handler reads title from this document, so it needs a page whose document
        /// is an HTMLDocument.
        /// </summary>
        public HTMLDocument HTMLDocument
        {
            get { return (HTMLDocument)this.HTMLDocumentObj; }
        }

        #endregion

        #region Handlers

        /// <summary>
        /// Disables both split buttons and their format items; AddToExistingPDFToolStripMenuItem
        /// and tbHomePage are not touched, so they stay enabled during a load.
        /// </summary>
        private void DEIE_DownloadBegin()
        {
            tbSave.Enabled = false;
            SaveAsXPSToolStripMenuItem.Enabled = false;
            SaveAsDOCToolStripMenuItem.Enabled = false;
            SaveAsDOCSToolStripMenuItem.Enabled = false;
            SaveAsRTFToolStripMenuItem.Enabled = false;
            SaveODTToolStripMenuItem.Enabled = false;
            tbForward.Enabled = false;
            EmailAsDOCToolStripMenuItem.Enabled = false;
            EmailAsXPSToolStripMenuItem.Enabled = false;
            EmailAsDOCXToolStripMenuItem.Enabled = false;
            EmailAsRTFToolStripMenuItem.Enabled = false;
            EmailAsODTToolStripMenuItem.Enabled = false;
        }

        /// <summary>
        /// Mirrors DEIE_DownloadBegin item for item, so the same set of controls is turned back on.
        /// </summary>
        private void IEModule_DownloadComplete()
        {
            tbSave.Enabled = true;
            SaveAsXPSToolStripMenuItem.Enabled = true;
            SaveAsDOCToolStripMenuItem.Enabled = true;
            SaveAsDOCSToolStripMenuItem.Enabled = true;
            SaveAsRTFToolStripMenuItem.Enabled = true;
            SaveODTToolStripMenuItem.Enabled = true;
            tbForward.Enabled = true;
            EmailAsDOCToolStripMenuItem.Enabled = true;
            EmailAsXPSToolStripMenuItem.Enabled = true;
            EmailAsDOCXToolStripMenuItem.Enabled = true;
            EmailAsRTFToolStripMenuItem.Enabled = true;
            EmailAsODTToolStripMenuItem.Enabled = true;
        }

        // SAVE AS
        private void SaveAsXPSToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            // The filter has the form description|pattern, so the dialog lists only .xps files;
            // the other save handlers differ only in this filter and the format value.
            string fileFilterString = "Paper Specification(*.xps)|*.xps";
            modSaveToMHT.SaveToFile(SaveFileDialog1, fileFilterString, modSaveToMHT.typExportToFile.wdFormatXPS, this.IEApp, this.HTMLDocument.title, false);
        }

        private void tbSave_ButtonClick(System.Object sender, System.EventArgs e)
        {
            // The button part of the split button exports PDF, while its dropdown offers the other
            // formats.
            string fileFilterString = "Adobe Portable Document(*.pdf)|*.pdf";
            modSaveToMHT.SaveToFile(SaveFileDialog1, fileFilterString, modSaveToMHT.typExportToFile.wdFormatPDF, this.IEApp, this.HTMLDocument.title, false);
        }

        private void SaveAsDOCToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            string fileFilterString = "Microsoft Word Document(*.doc)|*.doc";
            modSaveToMHT.SaveToFile(SaveFileDialog1, fileFilterString, modSaveToMHT.typExportToFile.wdFormatDocument, this.IEApp, this.HTMLDocument.title, false);
        }

        private void SaveAsDOCSToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            string fileFilterString = "Microsoft Word Document 2007(*.docx)|*.docx";
            modSaveToMHT.SaveToFile(SaveFileDialog1, fileFilterString, modSaveToMHT.typExportToFile.wdFormatDocumentDefault, this.IEApp, this.HTMLDocument.title, false);
        }

        private void SaveAsRTFToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            string fileFilterString = "Rich Text Document(*.rtf)|*.rtf";
            modSaveToMHT.SaveToFile(SaveFileDialog1, fileFilterString, modSaveToMHT.typExportToFile.wdFormatRTF, this.IEApp, this.HTMLDocument.title, false);
        }

        private void SaveODTToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            string fileFilterString = "Open Document Format(*.odt)|*.odt";
            modSaveToMHT.SaveToFile(SaveFileDialog1, fileFilterString, modSaveToMHT.typExportToFile.wdFormatOpenDocumentText, this.IEApp, this.HTMLDocument.title, false);
        }

        // EMAIL AS
        private void EmailAsXPSToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            // Passes an empty string as the path, unlike the save handlers, which go through
            // SaveFileDialog1; the other email handlers differ only in the format value.
            modSaveToMHT.SavePage(this.IEApp, "", modSaveToMHT.typExportToFile.wdFormatXPS, this.HTMLDocument.title, false);
        }

        private void tbForward_ButtonClick(System.Object sender, System.EventArgs e)
        {
            modSaveToMHT.SavePage(this.IEApp, "", modSaveToMHT.typExportToFile.wdFormatPDF, this.HTMLDocument.title, false);
        }

        private void EmailAsDOCToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            modSaveToMHT.SavePage(this.IEApp, "", modSaveToMHT.typExportToFile.wdFormatDocument, this.HTMLDocument.title, false);
        }

        private void EmailAsDOCXToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            modSaveToMHT.SavePage(this.IEApp, "", modSaveToMHT.typExportToFile.wdFormatDocumentDefault, this.HTMLDocument.title, false);
        }

        private void EmailAsRTFToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            modSaveToMHT.SavePage(this.IEApp, "", modSaveToMHT.typExportToFile.wdFormatRTF, this.HTMLDocument.title, false);
        }

        private void EmailAsODTToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            modSaveToMHT.SavePage(this.IEApp, "", modSaveToMHT.typExportToFile.wdFormatOpenDocumentText, this.HTMLDocument.title, false);

        }

        private void tbHomePage_Click(System.Object sender, System.EventArgs e)
        {
            // Navigate2 takes every argument by ref, so the URL and the placeholders must be
            // object locals.
            object url = "http://www.exporter-home.example/DocumentExporterIE/";
            // Missing.Value leaves the optional flags, target frame, post data and headers unset.
            object empty = System.Reflection.Missing.Value;
            IEApp.Navigate2(ref url, ref empty, ref empty, ref empty, ref empty);
        }

        private void AddToExistingPDFToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            string fileFilterString = "Adobe Portable Document(*.pdf)|*.pdf";
            // Uses OpenFileDialog1 so the user picks a file that already exists, and passes true
            // as the last argument, the only call here that does.
            modSaveToMHT.SaveToFile(OpenFileDialog1, fileFilterString, modSaveToMHT.typExportToFile.wdFormatPDF, this.IEApp, this.HTMLDocument.title, true);
        }
        #endregion

    }
}
