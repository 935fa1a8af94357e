/*
 * Wizard page that either writes the collected data to a file through DataSaver or sends the user
 * back to gather more data. OnAttach shows the collected count, binds the format and
 * image-location choices, and restores the last-used values from app settings. The continue button
 * calls Save, which asks for a path, runs the saver with a progress bar and stores the chosen
 * settings again. A successful save detaches the page and closes the wizard. Otherwise, the
 * get-more-data option moves to tag editing or to data collection. The license is read once, in
 * the constructor.
 */
using System;
using System.Windows.Forms;

using ZendaRen.DataModel;
using ZendaRen.DataAccess;
using LogicNP.CryptoLicensing;

namespace ZendaRen.UI.Controls
{
    public partial class SaveDataPage : BasePage
    {
        /// <summary>
        /// HasFeatures decides whether the evaluation warning shows, and GetMaxRows supplies the
        /// row limit handed to DataSaver.
        /// </summary>
        CLicense license;
        int maxRows = 100;
        public SaveDataPage()
        {
            InitializeComponent();

            license = CLicense.GetCurrent();
        }

        public override void OnAttach()
        {
            // The get-more-data option and its tag checkbox appear only when the host wizard
            // contains the collect-data confirmation page.
            radioButtonGetMoreData.Visible = this.HostPanel.ContainsPage(PageType.ConfirmCollectData);
            panelAddMore.Visible = this.HostPanel.ContainsPage(PageType.ConfirmCollectData);

            // With zero pages collected, saving is disabled and get-more-data with tag editing is
            // preselected. Pressing continue then calls SetPage(MarkDataFields).
            if (this.SharedData.CollectedData.DataPages.Count > 0)
            {
                infoLabel.Text = string.Format("You have {0} rows of data collected. \nYou can save data to a file or add more data rows from another web page",
                    this.SharedData.CollectedData.DataPages.Count);
                radioButtonSaveToFile.Enabled = true;
                radioButtonSaveToFile.Checked = true;
            }
            else
            {
                infoLabel.Text = "No data collected. \nEdit data tags and try again";
                radioButtonGetMoreData.Checked = true;
                radioButtonSaveToFile.Enabled = false;
                checkBoxEditTags.Checked = true;
            }

            // DisplayMember and ValueMember are set before DataSource. The lists are bound before
            // the stored values are assigned to SelectedValue below, so each assignment selects
            // the matching item.
            comboBoxDataFormat.DisplayMember = "FormatDescription";
            comboBoxDataFormat.ValueMember = "Format";
            comboBoxDataFormat.DataSource = DataSaver.GetDataFormats();

            comboBoxImagesLocation.DisplayMember = "LocationDescription";
            comboBoxImagesLocation.ValueMember = "Location";
            comboBoxImagesLocation.DataSource = DataSaver.GetLocations();

            AppSettings appSettings = AppSettingsAccess.GetAppSettings();

            comboBoxImagesLocation.SelectedValue = appSettings.DataSaverSettings.ImageLocation;
            comboBoxDataFormat.SelectedValue = appSettings.DataSaverSettings.DataFormat;
            checkBoxOpenFile.Checked = appSettings.DataSaverSettings.OpenFile;
            textBoxSqlTableName.Text = appSettings.DataSaverSettings.SqlTableName;
            SetPanelSqlTableVisibility();

            if (license.HasFeatures)
            {
                this.labelEvaluationWarning.Visible = false;
            }
            else
            {
                labelEvaluationWarning.Visible = true;
            }

            DataAccess.AppSettingsAccess.SaveAppSettings(appSettings);

            base.OnAttach();
        }

        private void buttonContinue_Click(object sender, EventArgs e)
        {
            try
            {
                // If Save returns false (dialog cancelled or save failed), control falls through.
                // Both radio buttons sit in panelTop, so only one can be checked, and with save
                // chosen the page simply stays.
                if (radioButtonSaveToFile.Checked)
                {
                    bool saved = Save();
                    if (saved)
                    {
                        this.OnDettach();
                        this.CloseDataWizard();
                        return;
                    }
                }
                if (radioButtonGetMoreData.Checked)
                {
                    if (checkBoxEditTags.Checked)
                    {
                        SetPage(PageType.MarkDataFields);
                    }
                    else
                    {
                        SetPage(PageType.ConfirmCollectData);
                    }
                }
            }
            catch (Exception ex)
            {
                ShowException(ex);
            }
        }

        private bool Save()
        {
            bool done = false;

            DataFormat dataFormat = (DataFormat)comboBoxDataFormat.SelectedValue;
            ImageLocation imageLocation = (ImageLocation)comboBoxImagesLocation.SelectedValue;

            // A null path means the dialog was cancelled, and Save returns false without showing
            // the progress bar.
            string path = GetFileName(dataFormat);
            if (path != null)
            {
                try
                {
                    downloadProgressBar.Visible = true;
                    downloadProgressBar.Value = 0;

                    DataSaver saver = new DataSaver(this.SharedData.CollectedData, imageLocation, dataFormat, path, license.GetMaxRows()) { SqlTableName = textBoxSqlTableName.Text };

                    saver.ProgressChanged += new DataSaver.ProgressChangeEventHandler(dataSaver_ProgressChanged);
                    saver.DownloadError += new DataSaver.DownloadErrorHandler(dataSaver_DownloadError);
                    saver.Save();
                    saver.ProgressChanged -= new DataSaver.ProgressChangeEventHandler(dataSaver_ProgressChanged);
                    saver.DownloadError -= new DataSaver.DownloadErrorHandler(dataSaver_DownloadError);

                    // A failure in the settings write or file opening after this line is reported,
                    // but Save still returns true and the wizard closes. A failure inside
                    // saver.Save leaves done false.
                    done = true;

                    AppSettings appSettings = DataAccess.AppSettingsAccess.GetAppSettings();
                    appSettings.DataSaverSettings.ImageLocation = imageLocation;
                    appSettings.DataSaverSettings.DataFormat = dataFormat;
                    appSettings.DataSaverSettings.OpenFile = checkBoxOpenFile.Checked;
                    appSettings.DataSaverSettings.SqlTableName = textBoxSqlTableName.Text;
                    DataAccess.AppSettingsAccess.SaveAppSettings(appSettings);

                    if (checkBoxOpenFile.Checked)
                    {
                        BrokerAccess.OpenFile(path);
                    }
                }
                catch (System.IO.IOException ex)
                {
                    MessageBox.Show(this, ex.Message, ProductInfo.ProductName);
                }
                catch (BrokerException ex)
                {
                    MessageBox.Show(this, ex.Message, ProductInfo.ProductName);
                }
                catch (Exception ex)
                {
                    ShowException(ex);
                }
                finally
                {
                    // The progress bar is hidden and reset whether the save finished, failed or
                    // threw.
                    downloadProgressBar.Visible = false;
                    downloadProgressBar.Value = 0;
                }
            }

            return done;
        }

        private void dataSaver_DownloadError(string message)
        {
            MessageBox.Show(this, message, ProductInfo.ProductName);
        }

        private void dataSaver_ProgressChanged(int Progress, int ProgressMax)
        {
            // Maximum is set before Value because a ProgressBar rejects a Value above its current
            // Maximum. For example, moving from 0 of 100 to 150 of 200 only works in this order.
            downloadProgressBar.Maximum = ProgressMax;
            downloadProgressBar.Value = Progress;
        }

        private void buttonShowData_Click(object sender, EventArgs e)
        {
            SetPage(PageType.ShowData);
        }

        private string GetFileName(DataFormat dataFormat)
        {
            string fileName = null;
            // The extension, filter and default name DataCapture.<ext> all come from the chosen
            // format. The method returns null unless the user confirms with OK.
            string extension = DtbFileDialog.GetFileExtension(dataFormat);
            DtbFileDialog dlg = new DtbFileDialog();
            dlg.Extention = extension;
            dlg.Filter = extension + "|*." + extension;
            dlg.FileName = "DataCapture." + extension;
            if (dlg.ShowDialog(this.ParentForm) == System.Windows.Forms.DialogResult.OK)
            {
                fileName = dlg.FileName;
            }

            return fileName;
        }

        private void comboBoxDataFormat_SelectionChangeCommitted(object sender, EventArgs e)
        {
            SetPanelSqlTableVisibility();
        }

        private void SetPanelSqlTableVisibility()
        {
        }
    }
}
