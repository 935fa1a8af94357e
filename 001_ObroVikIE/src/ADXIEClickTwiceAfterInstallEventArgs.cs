namespace ObroVik.IE {
	using System;
	using System.Runtime.InteropServices;

    #region ADXIEClickTwiceAfterInstallEventArgs
    /// <summary> Corresponds to the OnAfterInstall event.</summary>
    [ComVisible(false)]
    public class ADXIEClickTwiceAfterInstallEventArgs : EventArgs {		
        /// <summary>
        /// Read-only, since DoAfterInstall reads nothing back from the handlers.
        /// </summary>
        private string installLocation;
        #region  Methods (1) 
        // [ To Extenders ] 
        // Extenders are recommended to add additional overloads of this constructor that match overloads of base constructor.
        internal ADXIEClickTwiceAfterInstallEventArgs(string installLocation):base() {
            // Stored as given and may be null; nothing is checked here.
            this.installLocation = installLocation;
        }
        #endregion
        #region Properties (1) 
        /// <summary> Returns the path where the add-in has been installed</summary>
        public string InstallLocation {
            get {
                return this.installLocation;
            }
        } // InstallLocation
        #endregion
    }
    #endregion
}
