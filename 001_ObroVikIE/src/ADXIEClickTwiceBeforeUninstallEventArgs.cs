namespace ObroVik.IE {
	using System;
	using System.Runtime.InteropServices;

    #region ADXIEClickTwiceBeforeUninstallEventArgs
    /// <summary> Corresponds to the OnBeforeUninstall event.</summary>
    [ComVisible(false)]
    public class ADXIEClickTwiceBeforeUninstallEventArgs : EventArgs {		
        private string productCode;
        private string installLocation;
        private string arguments;
        /// <summary>
        /// Holds the enum converted from the uint the caller supplies; DoBeforeUninstall writes it
        /// back boxed as the enum.
        /// </summary>
        private ObroVik.IE.ADXIEMsiInstallUILevel uiLevel;
        #region  Methods (1) 
        // [ To Extenders ] 
        // Extenders are recommended to add additional overloads of this constructor that match overloads of base constructor.
        internal ADXIEClickTwiceBeforeUninstallEventArgs(string productCode, string installLocation, string arguments, uint uiLevel):base() {
            this.productCode = productCode;
            this.installLocation = installLocation;
            this.arguments = arguments;
            // The unchecked cast keeps any uint, including values with no named enum member.
            this.uiLevel = (ObroVik.IE.ADXIEMsiInstallUILevel) uiLevel;
        }
        #endregion
        #region Properties (4) 
        /// <summary> Product code of the add-in</summary>
        public string ProductCode {
            get {
                return this.productCode;
            }
        } // ProductCode

        /// <summary> Installation location of the addin</summary>
        public string InstallLocation {
            get {
                return this.installLocation;
            }
        } // InstallLocation

        /// <summary> Gets/Sets the MSI Arguments. </summary>
        public string MSIArguments {
            get {
                return this.arguments;
            }
            // Any value set here, null included, is copied into slot 0 of the caller's array.
            set {
                this.arguments = value;
            }
        } // MSIArguments
		
		/// <summary> Gets/Sets the Windows Installer 3.0 MsiInstallUILevel enumeration value</summary>
        public ObroVik.IE.ADXIEMsiInstallUILevel MSIUILevel {
            get {
                return this.uiLevel;
            }
            set {
                this.uiLevel = value;
            }
        } // MSIUILevel
		#endregion
    }
    #endregion
}
