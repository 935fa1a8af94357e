// Stands in for CryptoLicense of the LogicNP.CryptoLicensing library, with only the members that
// ZendaRen's CLicense and its pages call. It is a licence server that always refuses: no code is
// ever valid, no code carries a feature, and nothing is sent over the network.
using System;
using System.Net;
using System.Security.Cryptography;
using System.Text;

namespace LogicNP.CryptoLicensing
{
    public class CryptoLicense
    {
        public CryptoLicense()
        {
        }

        public CryptoLicense(string licenseCode, string validationKey)
        {
            LicenseCode = licenseCode;
            ValidationKey = validationKey;
        }

        public string LicenseCode { get; set; }
        public string ValidationKey { get; set; }
        public string LicenseServiceURL { get; set; }
        public LicenseStorageMode StorageMode { get; set; }

        /// <summary>
        /// No code can be verified here, so a code is never valid: without one the licence is not
        /// loaded, with one its signature is refused.
        /// </summary>
        public LicenseStatus Status
        {
            get { return string.IsNullOrEmpty(LicenseCode) ? LicenseStatus.NotValidated : LicenseStatus.InvalidSignature; }
        }

        /// <summary>
        /// Features come only with a valid licence, which there never is.
        /// </summary>
        public bool HasFeatures
        {
            get { return Status == LicenseStatus.Valid; }
        }

        /// <summary>
        /// The code that identifies this machine to the vendor: a hash of the machine and user
        /// names, in groups of four hexadecimal digits.
        /// </summary>
        public string MachineCodeAsString
        {
            get
            {
                using (SHA1 sha = SHA1.Create())
                {
                    byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(Environment.MachineName + "\\" + Environment.UserName));
                    StringBuilder code = new StringBuilder();
                    for (int i = 0; i < 10; i++)
                    {
                        if (i > 0 && i % 2 == 0)
                            code.Append('-');
                        code.Append(hash[i].ToString("X2"));
                    }
                    return code.ToString();
                }
            }
        }

        /// <summary>
        /// The reason for the given status when the licence is in it, otherwise null.
        /// </summary>
        public Exception GetStatusException(LicenseStatus status)
        {
            if (Status != status)
                return null;
            return new Exception("The licence status is " + status.ToString());
        }

        public virtual bool Load()
        {
            return false;
        }

        public virtual bool Save()
        {
            return false;
        }

        public virtual void InitWebRequest(HttpWebRequest request)
        {
        }

        protected virtual byte[] LoadEvaluationInfo()
        {
            return null;
        }

        protected virtual void SaveEvaluationInfo(byte[] info)
        {
        }
    }
}
