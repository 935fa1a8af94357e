namespace ObroVik.IE {
	using System;
	using System.Runtime.InteropServices;

    #region ADXIEClickTwiceBeforeInstallEventArgs
    /// <summary> Corresponds to the OnBeforeInstall event.</summary>
    [ComVisible(false)]
    public class ADXIEClickTwiceBeforeInstallEventArgs : EventArgs {		
        private string arguments;
        /// <summary>
        /// The caller's uint is converted on the way in and returned boxed as the enum on the way
        /// out.
        /// </summary>
        private ObroVik.IE.ADXIEMsiInstallUILevel uiLevel;
        private bool cancel;
        #region  Methods (1) 
        // [ To Extenders ] 
        // Extenders are recommended to add additional overloads of this constructor that match overloads of base constructor.
        internal ADXIEClickTwiceBeforeInstallEventArgs(string arguments, uint uiLevel):base() {
            this.arguments = arguments;
            // The cast accepts any uint, whether or not it matches a named level.
            this.uiLevel = (ObroVik.IE.ADXIEMsiInstallUILevel) uiLevel;
        }
        #endregion
        #region Properties (3) 
        /// <summary> Gets/Sets the MSI Arguments. </summary>
        public string MSIArguments {
            get {
                return this.arguments;
            }
            // A value set here, null included, replaces slot 0 of the caller's array after the
            // handlers return.
            set {
                this.arguments = value;
            }
        } // MSIArguments
		
		/// <summary> Gets/Sets the Windows Installer 3.0 MsiInstallUILevel enumeration value. </summary>
		/// <remarks>By default Windows Installer has the the ADXIE.ADXIEMsiInstallUILevel.MsiInstallUILevelNone flag. When you are using the ClickTwice technique 
		/// the end user will be asked by Windows Installer with the "Internet Explorer Security" dialog: 
		/// "Do you want to install this software?" Name:&lt;MSINAME&gt; Publisher:&lt;MSICOMPANY&gt; Install - Don't Install - More Info. To suppress this dialog, set
		/// the UILevel to ADXIE.ADXIEMsiInstallUILevel.ADXIEMsiInstallUILevel.MsiInstallUILevelBasic
		/// </remarks>
        public ObroVik.IE.ADXIEMsiInstallUILevel MSIUILevel {
            get {
                return this.uiLevel;
            }
            set {
                this.uiLevel = value;
            }
        } // MSIUILevel
		
		/// <summary> Enables you to cancel the processing of the Click Twice event</summary>
        public bool Cancel {
            // DoBeforeInstall returns this value after the arguments and UI level have been
            // written back.
            get {
                return this.cancel;
            }
            set {
                this.cancel = value;
            }
        } // Cancel

		#endregion
    }
    #endregion
}
