/*
 * An options page that edits the site layout's parser and navigation settings through its own
 * siteLayout field and hands the result back to SharedData. OnAttach takes a clone of the shared
 * layout and fills the controls with SetFormFields. Save and Export copy the controls back with
 * ReadFormFields. Only Save and Import assign SharedData.SiteLayout, and then both switch to the
 * MarkDataFields page. Export writes the layout as JSON through a temp file, and Import reads that
 * JSON back after checking the host.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Web.UI;
using ZendaRen.UI.Properties;
using ZendaRen.DataModel;

namespace ZendaRen.UI.Controls
{
    public partial class OptionsPage : BasePage
    {
        /// <summary>
        /// Working layout the controls read from and write to; it holds an empty layout until
        /// OnAttach replaces it with the clone.
        /// </summary>
        SiteLayout siteLayout = new SiteLayout();
        public OptionsPage()
        {
            InitializeComponent();
            // The combo lists must be bound after InitializeComponent has created the combos;
            // SelectedItem later matches these boxed enum values.
            comboBoxWebBrowserMode.DataSource = Enum.GetValues(typeof(WebBrowserMode));
            comboBoxExpectedResponseNext.DataSource = Enum.GetValues(typeof(ResponseType));
            comboBoxExpectedResponseDetails.DataSource = Enum.GetValues(typeof(ResponseType));
        }

        public override void OnAttach()
        {
            try
            {
                // Edits go to this clone, so SharedData.SiteLayout keeps its old values until Save
                // or Import assigns it.
                this.siteLayout = this.SharedData.SiteLayout.Clone();
                // A stored value outside a control's designer range makes the NumericUpDown throw,
                // and that lands in the catch below.
                SetFormFields();
            }
            catch (Exception ex)
            {
                this.ShowException(ex);
            }
        }

        /// <summary>
        /// Converts stored units to display units: ratios become percent and milliseconds become
        /// seconds.
        /// </summary>
        void SetFormFields()
        {
            this.comboBoxWebBrowserMode.SelectedItem = this.siteLayout.WebBrowserMode;
            // Truncates toward zero, so 0.357 shows as 35; the control's minimum of 20 means a
            // stored ratio below 0.20 throws.
            this.numericDataQuality.Value = ((int)(this.siteLayout.ParserSettings.MinimumDataQuality * 100));
            this.checkBoxStopOnEmptyPage.Checked = this.siteLayout.ParserSettings.StopPagingOnEmptyPage;
            this.checkBoxAutoSave.Checked = this.siteLayout.ParserSettings.AutoSave;

            // 60000 ms shows as 60.0 seconds; the timeout controls accept only 10 to 120.
            this.numericTimeoutNext.Value = (decimal)(this.siteLayout.NextPageNavigation.NavigationTimeout / 1000.0);
            this.PoolingAfterDocCompleteNext.Value = (decimal)(this.siteLayout.NextPageNavigation.PoolingIntervalAfterDocumentComplete / 1000.0);
            this.checkBoxWaitForPendingDownloadsNext.Checked = this.siteLayout.NextPageNavigation.WaitForPendingDownloads;
            this.comboBoxExpectedResponseNext.SelectedItem = this.siteLayout.NextPageNavigation.ExpectedResponse;

            this.numericTimeoutDetails.Value = (decimal)(this.siteLayout.DetailsPageNavigation.NavigationTimeout / 1000.0);
            this.PoolingAfterDocCompleteDetails.Value = (decimal)(this.siteLayout.DetailsPageNavigation.PoolingIntervalAfterDocumentComplete / 1000.0);
            this.checkBoxWaitForPendingDownloadsDetails.Checked = this.siteLayout.DetailsPageNavigation.WaitForPendingDownloads;
            this.comboBoxExpectedResponseDetails.SelectedItem = this.siteLayout.DetailsPageNavigation.ExpectedResponse;
            this.checkBoxOpenDetailspageInNewWindow.Checked = this.siteLayout.DetailsPageNavigation.OpenInNewWindow;
        }

        /// <summary>
        /// Reverses SetFormFields: 35 percent is stored as 0.35 and 60.0 seconds as 60000 ms. It
        /// writes only into siteLayout, never into SharedData.
        /// </summary>
        void ReadFormFields()
        {
            this.siteLayout.ParserSettings.MinimumDataQuality = ((double)this.numericDataQuality.Value / 100.0);
            this.siteLayout.ParserSettings.StopPagingOnEmptyPage = this.checkBoxStopOnEmptyPage.Checked;
            // The unboxing cast throws if no item is selected, and the caller's catch then reports
            // it.
            this.siteLayout.WebBrowserMode = (WebBrowserMode)this.comboBoxWebBrowserMode.SelectedItem;

            this.siteLayout.NextPageNavigation.NavigationTimeout = (int)(this.numericTimeoutNext.Value * 1000);
            // A value such as 2.5 seconds becomes 2500; any fraction finer than a millisecond is
            // dropped by the int cast.
            this.siteLayout.NextPageNavigation.PoolingIntervalAfterDocumentComplete = (int)(this.PoolingAfterDocCompleteNext.Value * 1000);
            this.siteLayout.NextPageNavigation.WaitForPendingDownloads = this.checkBoxWaitForPendingDownloadsNext.Checked;
            this.siteLayout.NextPageNavigation.ExpectedResponse = (ResponseType)this.comboBoxExpectedResponseNext.SelectedItem;

            this.siteLayout.DetailsPageNavigation.NavigationTimeout = (int)(this.numericTimeoutDetails.Value * 1000);
            this.siteLayout.DetailsPageNavigation.PoolingIntervalAfterDocumentComplete = (int)(this.PoolingAfterDocCompleteDetails.Value * 1000);
            this.siteLayout.DetailsPageNavigation.WaitForPendingDownloads = this.checkBoxWaitForPendingDownloadsDetails.Checked;
            this.siteLayout.DetailsPageNavigation.ExpectedResponse = (ResponseType)this.comboBoxExpectedResponseDetails.SelectedItem;
            this.siteLayout.DetailsPageNavigation.OpenInNewWindow = this.checkBoxOpenDetailspageInNewWindow.Checked;
            this.siteLayout.ParserSettings.AutoSave = this.checkBoxAutoSave.Checked;
        }

        /// <summary>
        /// ReadFormFields must run before the assignment, or the shared layout would receive the
        /// values from before the edit.
        /// </summary>
        private void buttonSave_Click(object sender, EventArgs e)
        {
            try
            {
                ReadFormFields();

                // From here SharedData and this page hold the same instance, so later edits on
                // this page reach the shared layout directly.
                this.SharedData.SiteLayout = this.siteLayout;
                this.SetPage(PageType.MarkDataFields);
            }
            catch (Exception ex)
            {
                DataAccess.Log.WriteLine(ex.Message);
                this.ShowException(ex);
            }
        }

        private void linkLabelReset_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Only these four members are reset to fresh defaults; HostUrl and all other layout
            // data stay as they are.
            this.siteLayout.ParserSettings = new ParserSettings();
            this.siteLayout.NextPageNavigation = new NavigationSettings();
            this.siteLayout.DetailsPageNavigation = new NavigationSettings();
            this.siteLayout.WebBrowserMode = WebBrowserMode.Explorer;

            // Refreshes the controls from the reset values; nothing reaches SharedData until Save.
            SetFormFields();
        }

        /// <summary>
        /// Returns null when the dialog is cancelled; the suggested name is built from HostUrl plus
        /// ".datatags.json".
        /// </summary>
        string GetInputFileName()
        {
            string fileName = null;
            string ext = "json";
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = ext + "|*." + ext;
            openFileDialog.FileName = this.HostUrl + ".datatags." + ext;
            if (openFileDialog.ShowDialog(this.ParentForm) == DialogResult.OK)
            {
                fileName = openFileDialog.FileName;
            }
            return fileName;
        }

        /// <summary>
        /// Same default name and null-on-cancel contract as GetInputFileName, but it uses the
        /// DtbFileDialog type.
        /// </summary>
        string GetOutputFileName()
        {
            string fileName = null;
            string ext = "json";
            DataAccess.DtbFileDialog saveFileDialog = new DataAccess.DtbFileDialog();
            saveFileDialog.Extention = ext;
            saveFileDialog.Filter = ext + "|*." + ext;
            saveFileDialog.FileName = this.HostUrl + ".datatags." + ext;
            if (saveFileDialog.ShowDialog(this.ParentForm) == DialogResult.OK)
            {
                fileName = saveFileDialog.FileName;
            }
            return fileName;
        }

        private void buttonExport_Click(object sender, EventArgs e)
        {
            try
            {
                string fileName = GetOutputFileName();
                // ReadFormFields runs only after a name is chosen, so cancelling leaves siteLayout
                // untouched.
                if (!string.IsNullOrEmpty(fileName))
                {
                    ReadFormFields();

                    System.Web.Script.Serialization.JavaScriptSerializer javaScriptSerializer = new System.Web.Script.Serialization.JavaScriptSerializer();
                    // Lifts JavaScriptSerializer's default output length limit so large layouts
                    // still serialize.
                    javaScriptSerializer.MaxJsonLength = int.MaxValue;
                    string json = javaScriptSerializer.Serialize(this.siteLayout);
                    // The JSON goes into a temp file as UTF-16 first, and then MoveFile places
                    // that file at the chosen name.
                    string sourceTmpFile = DataAccess.FileSystem.SaveToTempFile(json, System.Text.Encoding.Unicode);
                    DataAccess.BrokerAccess.MoveFile(sourceTmpFile, fileName);

                    // Export assigns only siteLayout, not SharedData.SiteLayout, before changing
                    // page.
                    SetPage(PageType.MarkDataFields);
                }
            }
            catch (Exception ex)
            {
                DataAccess.Log.WriteLine(ex.Message);
                this.ShowException(ex);
            }
        }

        private void buttonImport_Click(object sender, EventArgs e)
        {
            try
            {
                string fileName = GetInputFileName();

                if (!string.IsNullOrEmpty(fileName))
                {
                    DataModel.SiteLayout importedData = new SiteLayout();
                    // Any read or parse failure is shown as an invalid file format message and
                    // ends the handler without touching any layout.
                    try
                    {
                        System.Web.Script.Serialization.JavaScriptSerializer javaScriptSerializer = new System.Web.Script.Serialization.JavaScriptSerializer();
                        javaScriptSerializer.MaxJsonLength = int.MaxValue;
                        importedData = javaScriptSerializer.Deserialize<DataModel.SiteLayout>(DataAccess.FileSystem.ReadText(fileName));
                    }
                    catch
                    {
                        MessageBox.Show(Resources.InvalidFileFormat);
                        return;
                    }
                    // A file whose JSON is the literal null deserializes to null and is silently
                    // ignored.
                    if (importedData != null)
                    {
                        // A layout exported from another host needs a Yes to continue; on Yes its
                        // HostUrl is overwritten with the current host, and on No nothing is
                        // imported.
                        if (importedData.HostUrl != this.HostUrl)
                        {
                            if (MessageBox.Show(Resources.WrongWebSite + "\n" + importedData.HostUrl, DataAccess.ProductInfo.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                            {
                                return;
                            }
                            // changes hosts.
                            importedData.HostUrl = this.HostUrl;
                        }

                        // The imported object replaces both the shared and the local layout, so
                        // any unsaved edits on this page are discarded.
                        this.SharedData.SiteLayout = importedData;
                        this.siteLayout = importedData;
                        SetPage(PageType.MarkDataFields);
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the message is logged here, while ShowException receives the whole
                // exception.
                DataAccess.Log.WriteLine(ex.Message);
                this.ShowException(ex);
            }
        }
    }
}
