/*
 * Wizard page that shows the current license status and machine code, accepts a new license code,
 * and can open a purchase page in the host browser. The continue button passes the trimmed code to
 * ActivateLicense, which saves it only when it is valid and then closes the hosting data scraping
 * form. Status text goes to the message label and, on attach, to the log.
 */
using System;
using System.Data;
using System.Reflection;
using System.Windows.Forms;

using Microsoft.Win32;
using LogicNP.CryptoLicensing;
using ZendaRen.DataAccess;
using ZendaRen.UI.Forms;

namespace ZendaRen.UI.Controls
{
    public partial class LicensingPage : BasePage
    {
        /// <summary>
        /// Passed with each entered code to the CLicense constructor, which checks the code against
        /// it.
        /// </summary>
        string validationKey = "YOUR_CRYPTOLICENSING_VALIDATION_KEY";
        string licenseServiceUrl = "http://www.vendor.example/licenseservice/service.asmx";
        public LicensingPage()
        {
            InitializeComponent();
        }

        public override void OnAttach()
        {
            try
            {
                CLicense license = CLicense.GetCurrent();
                string statusDescription = license.GetLicenseStatusDescription();
                textBoxMachineCode.Text = license.MachineCodeAsString;
                ShowMessage(statusDescription);

                Log.WriteLine(statusDescription);
            }
            catch (Exception ex)
            {
                ShowException(ex);
            }
        }

        private void buttonContinue_Click(object sender, EventArgs e)
        {
            try
            {
                string licenseCode = textBoxLicense.Text.Trim();
                // A blank or whitespace-only entry is ignored without any message.
                if (!String.IsNullOrEmpty(licenseCode))
                {
                    ActivateLicense(licenseCode);
                }
            }
            catch (Exception ex)
            {
                ShowException(ex);
            }
        }

        private void ActivateLicense(string licenseCode)
        {
            // Clears the previous status so it is not left showing while the new code is checked.
            ShowMessage("");
            Log.WriteLine("New license entered");
            CLicense license = new CLicense(licenseCode, validationKey);

            // The service URL is set before the status is queried so that query can use it.
            license.LicenseServiceURL = licenseServiceUrl;
            string statusDescription = license.GetLicenseStatusDescription();
            ShowMessage(statusDescription);

            // For any status other than Valid, nothing is saved and the page stays open with the
            // description shown. The title refresh and close happen only when the page is hosted
            // in a DataScrapingForm.
            if (license.Status == LicenseStatus.Valid)
            {
                license.Save();

                DataScrapingForm dsform = this.ParentForm as DataScrapingForm;
                if (dsform != null)
                {
                    dsform.SetWindowTitle();
                    dsform.Close();
                }
            }
        }

        private void ContinueToNextPage()
        {
            SetPage(PageType.MarkDataFields);
        }

        private void ShowMessage(string message)
        {
            this.labelMessage.Text = message;
        }

        private void buttonPurchase_Click(object sender, EventArgs e)
        {
            if (Explorer != null)
            {
                string url = this.GetPurchaseUrl();
                // Missing.Value fills the optional COM arguments of Navigate, which are passed by
                // reference.
                object Empty = System.Reflection.Missing.Value;
                Explorer.Navigate(url, ref Empty, ref Empty, ref Empty, ref Empty);
            }
        }

        private string GetPurchaseUrl()
        {
            string keyPath = "Software\\Digital River\\SoftwarePassport\\MelvoVia Services\\ZendaRen\\0";
            string url = "";
            // The machine-wide key is tried first, and the per-user key only when it is absent. A
            // missing key, or a missing or empty BuyURL value, leaves url empty, so the built-in
            // purchase address is used.
            RegistryKey key = Registry.LocalMachine.OpenSubKey(keyPath);
            if (key == null)
            {
                key = Registry.CurrentUser.OpenSubKey(keyPath);
            }
            if (key != null)
            {
                url = key.GetValue("BuyURL", "").ToString();
            }
            if (url == "")
            {
                url = "http://vendor.example/purchase.html";
            }
            return url;
        }
    }
}
