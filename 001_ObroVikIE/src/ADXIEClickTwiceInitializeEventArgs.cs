namespace ObroVik.IE {
	using System;
	using System.Runtime.InteropServices;
	
    #region ADXIEClickTwiceInitializeEventArgs
    /// <summary> Corresponds to the OnInitialize event.</summary>
    [ComVisible(false)]
    public class ADXIEClickTwiceInitializeEventArgs : EventArgs {
        private string installerDirectory;
        private string productName;
        private string productCode;
        private string installationUrl;
        private string version;
        private int languageID;
        private string privileges;
        /// <summary>
        /// Starts false, so processing goes ahead unless a handler sets it.
        /// </summary>
        private bool cancel;
        #region  Methods (1) 
        // [ To Extenders ] 
        // Extenders are recommended to add additional overloads of this constructor that match overloads of base constructor.
        internal ADXIEClickTwiceInitializeEventArgs(string installerDirectory, string productName, string productCode, string installationUrl, string version, int languageID, string privileges):base() {
            // All values are stored as received and may be null; nothing is checked here.
            this.installerDirectory = installerDirectory;
            this.productName = productName;
            this.productCode = productCode;
            this.installationUrl = installationUrl;
            this.version = version;
            this.languageID = languageID;
            this.privileges = privileges;
        }

        #endregion
        #region Properties (8) 
        /// <summary> The installation directory of the add-in</summary>
        public string SourceLocation {
            // Exposes the installerDirectory constructor argument under a different name.
            get {
                return this.installerDirectory;
            }
        } // SourceLocation
        
		/// <summary> Product name of the add-in</summary>
        public string ProductName {
            get {
                return this.productName;
            }
        } // ProductName
		
		/// <summary> Product code of the add-in</summary>
        public string ProductCode {
            get {
                return this.productCode;
            }
        } // ProductCode
        
		/// <summary> The URL of the add-in</summary>
        public string InstallationUrl {
            get {
                return this.installationUrl;
            }
        } // InstallationUrl
		
		/// <summary> The version of the add-in</summary>
        public string Version {
            get {
                return this.version;
            }
        } // Version
		
		/// <summary> The language ID of the add-in</summary>
        public int LanguageID {
            get {
                return this.languageID;
            }
        } // LanguageID
		
		/// <summary> The ADXIEMsiInstallPrivilege value assigned to the installer</summary>
        public string Privileges {
            get {
                return this.privileges;
            }
        } // Privileges

        /// <summary> Enables you to cancel the processing of the Click Twice event</summary>
        public bool Cancel {
            // The only writable member, and the only result DoInitialize reads back after the
            // handlers run.
            get {
                return this.cancel;
            }
            set {
                this.cancel = value;
            }
        } // Cancel

        #endregion
    } // ADXIEClickTwiceInitializeEventArgs class
    #endregion
}
