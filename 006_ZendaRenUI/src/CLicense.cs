/*
 * Keeps a CryptoLicensing license in the registry and reports what it allows. GetCurrent builds an
 * instance with the static key and service URL and turns off the library's own storage, so the
 * Load and Save overrides below handle persistence. All values go under one registry key named
 * after the Licensing GUID: the license code under LicenseInfo and evaluation data under
 * EvaluationInfo. Callers then read GetMaxRows and GetLicenseStatusDescription, which both depend
 * on HasFeatures.
 */
using System;
using System.Net;
using System.Text;
using System.Windows.Forms;
using ZendaRen.DataAccess;
using LogicNP.CryptoLicensing;

namespace ZendaRen.UI
{
    public class CLicense : CryptoLicense
    {
        /// <summary>
        /// GetCurrent copies these into each new instance; evaluationLicense is the fallback code
        /// when no valid stored license exists.
        /// </summary>
        private static string validationKey = "VALIDATION_KEY_PLACEHOLDER";
        private static string evaluationLicense = "EVALUATION_LICENSE_PLACEHOLDER";
        private static string licenseServiceUrl = "http://licenseservice.example/service.asmx";

        private bool useProxy;
        public bool UseProxy
        {
            get { return this.useProxy; }
            set { this.useProxy = value; }
        }
        private Guid EvaluationInfo1 = new Guid("B8E0CB57-2127-44DD-95F1-805D83D93774");
        private Guid EvaluationInfo2 = new Guid("ABC570C3-9151-4C65-9D78-AB0A5EC94EBE");
        private Guid EvaluationInfo3 = new Guid("BCDF55D7-1B8E-4FBD-8B10-EA551C31676A");
        private Guid EvaluationInfo4 = new Guid("2C4B6CB6-16DB-4736-AAC3-0A8935690DED");

        /// <summary>
        /// The string form of each GUID is used as a registry name: Licensing names the key, and
        /// EvaluationInfo and LicenseInfo name values within it.
        /// </summary>
        private Guid Licensing = new Guid("4F83C0E9-1E55-45D6-9E27-D47C7FA51C25");
        private Guid EvaluationInfo = new Guid("7605BD26-9769-4D9A-9D73-5B2AF988345F");
        private Guid LicenseInfo = new Guid("40440CDF-8C31-4436-BD96-D4B0386B2A99");

        public CLicense(string licenseCode, string validationKey)
            : base(licenseCode, validationKey)
        { }

        public CLicense()
        { }

        /// <summary>
        /// Evaluation data is read from and written to the same key as the license, but under a
        /// separate value, so each can change without the other.
        /// </summary>
        protected override byte[] LoadEvaluationInfo()
        {
            return RegistryAccess.GetValueBytes(Licensing.ToString(), EvaluationInfo.ToString());
        }
        protected override void SaveEvaluationInfo(byte[] info)
        {
            RegistryAccess.SetValue(Licensing.ToString(), EvaluationInfo.ToString(), info);
        }

        public override void InitWebRequest(HttpWebRequest request)
        {
        }

        /// <summary>
        /// Load the crypto licensing info
        /// </summary>
        public override bool Load()
        {
            // If the value is missing or empty, the method returns false and GetCurrent falls back
            // to the evaluation license.
            byte[] data = RegistryAccess.GetValueBytes(Licensing.ToString(), LicenseInfo.ToString());
            if (data != null && data.Length > 0)
            {
                try
                {
                    // Bytes are decoded as UTF-16, matching Save. True means only that a code was
                    // assigned; GetCurrent checks whether it is valid.
                    string iLicenseCode = System.Text.Encoding.Unicode.GetString(data);
                    LicenseCode = iLicenseCode;
                    return true;
                }
                catch
                {
                }
            }
            return false;
        }


        /// <summary>
        /// Save the crypto licensing info
        /// </summary>
        public override bool Save()
        {
            // Only a valid code is written, so an invalid one never overwrites the stored value.
            // Registry errors are swallowed and give false.
            if (Status == LicenseStatus.Valid)
            {
                try
                {
                    RegistryAccess.SetValue(Licensing.ToString(), LicenseInfo.ToString(), System.Text.Encoding.Unicode.GetBytes(LicenseCode));
                    return true;
                }
                catch
                {
                }
            }
            return false;
        }

        /// <summary>
        /// Get license status string describing the state
        /// </summary>
        public string GetLicenseStatusDescription()
        {
            string iStatus = "";
            iStatus = "License status: " + Status.ToString();
            // If the base class holds an exception for MacAddressMismatch, its message goes on a
            // new line.
            Exception iException = GetStatusException(LicenseStatus.MacAddressMismatch);
            if (iException != null)
            {
                iStatus += Environment.NewLine + iException.Message;
            }
            if (HasFeatures)
            {
                iStatus += ", Standard";
            }
            else
            {
                iStatus += ", Evaluation";
            }
            return iStatus;
        }

        /// <summary>
        /// Return max rows to retreive. If no features were specified return 100
        /// </summary>
        public int GetMaxRows()
        {
            Exception iStatus = GetStatusException(LicenseStatus.MacAddressMismatch);
            // Returns 100 without features and 0 when any feature is present; the caller decides
            // what 0 means.
            int iMax = 100;
            if (this.HasFeatures)
            {
                iMax = 0;
            }
            return iMax;
        }

        /// <summary>
        /// Get current license and default it to evaluation if not licensed
        /// </summary>
        public static CLicense GetCurrent()
        {
            CLicense iLicense = new CLicense();
            iLicense.ValidationKey = validationKey;
            iLicense.LicenseServiceURL = licenseServiceUrl;
            // With library storage off, persistence goes through the Load and Save overrides.
            iLicense.StorageMode = LicenseStorageMode.None;
            if (!iLicense.Load() || iLicense.Status != LicenseStatus.Valid)
            {
                iLicense.LicenseCode = evaluationLicense;
                // The evaluation code is written only if it validates as Valid, so the returned
                // license may still not be valid.
                iLicense.Save();
            } 
            return iLicense;
        }
    }
}
