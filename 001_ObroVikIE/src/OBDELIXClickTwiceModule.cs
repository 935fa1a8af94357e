namespace ObroVik.IE
{
	using System;
	using System.ComponentModel;
	using System.Runtime.InteropServices;
	using System.Windows.Forms;

	#region OBDELIXClickTwiceModule[OBDELIXClickTwiceModule]
    /// <summary> 
    /// OBDELIXClickTwiceModule
    /// </summary>
    /// <example>The following example demonstrates how to add the <b>OBDELIXClickTwiceModule</b> component to your state.
    /// <code lang="CS">
    /// #region ComServerHooker Members
    /// public void DoBeforeInstall(object[] values)
    /// {
    ///     if (values[0] != null && values[0] is System.String)
    ///         System.Windows.Forms.MessageBox.Show(values[0] + " will be used as the MSIARG");
    ///     if (values[1].ToString() == "NONE")
    ///     {
    ///         System.Windows.Forms.DialogResult dr = MessageBox.Show("Do you want to skip the waiting dialog?", "C#", MessageBoxButtons.YesNo);
    ///         if (dr == DialogResult.Yes)
    ///             values[1] = ObroVik.MSO.OBDELIXMsiAutomation.OBDELIXMsiInstallUILevel.MsiInstallUILevelBasic;
    ///     }
    /// }
    /// 
    /// public bool DoInitialize(string installerDirectory, string productName, string productCode, string installationUrl, string version, int languageID, string privileges)
    /// {
    ///     System.Windows.Forms.MessageBox.Show("The Click Twice Installer Directory:" + installerDirectory);
    ///     System.Windows.Forms.MessageBox.Show("The Install URL:" + installationUrl);
    ///     return false;
    /// }
    /// 
    /// public void DoAfterInstall(string installLocation)
    /// {
    ///     if (installLocation != null)
    ///         MessageBox.Show("Your addin was installed here:" + installLocation);
    ///     else
    ///         MessageBox.Show("The installLocation value is null");
    /// }
    /// 
    /// public void DoBeforeUninstall(string productCode, string installLocation, object[] values)
    /// {
    ///     MessageBox.Show("Uninstalling ProductCode=" + productCode + "\nInstall Location=" + installLocation);
    /// }
    /// #endregion
    /// </code>
    /// <code lang="VB">
    /// Region "ComServerHooker Members"
    /// Public Sub DoBeforeInstall(ByVal values() As Object)
    ///     If Not values(0) Is Nothing AndAlso TypeOf values(0) Is System.String Then
    ///         MessageBox.Show(values(0).ToString() + " will be used as the MSIARG")
    ///     End If
    /// 
    ///     If values(1).ToString() = "NONE" Then
    ///         Dim dr As DialogResult = MessageBox.Show("Do you want to skip the waiting dialog?", "VB", MessageBoxButtons.YesNo)
    ///         If dr = DialogResult.Yes Then
    ///             values(1) = ObroVik.MSO.OBDELIXMsiAutomation.OBDELIXMsiInstallUILevel.MsiInstallUILevelBasic
    ///         End If
    ///     End If
    /// End Sub
    /// 
    /// 
    /// Public Function DoInitialize(ByVal installerDirectory As String, ByVal productName As String, ByVal productCode As String, ByVal installationUrl As String, ByVal version As String, ByVal languageID As Integer, ByVal privileges As String) As Boolean
    ///     MessageBox.Show("The InstallerDirectory is:" + installerDirectory)
    ///     MessageBox.Show("The Install URL is:" + installationUrl)
    ///     Return False
    /// End Function
    /// 
    /// Public Sub DoAfterInstall(ByVal installLocation As String)
    ///     If installLocation <> Nothing Then
    ///         MessageBox.Show("Your addin was installed here:" + installLocation)
    ///     Else
    ///         MessageBox.Show("The installLocation value is nothing")
    ///     End If
    /// End Sub
    /// 
    /// Public Sub DoBeforeUninstall(ByVal productCode As String, ByVal installLocation As String, ByVal values() As Object)
    ///     MessageBox.Show("Uninstalling ProductCode=" + productCode + vbCrLf + "Install Location=" + installLocation)
    /// End Sub
    /// #End Region
    /// </code>
    /// </example>
    /// <remarks>
    /// <para>
    /// When your IE Add-in integrates with sites that provide the Click Twice functionality, 
    /// use the <see cref="OBDELIXClickTwiceModule">OBDELIXClickTwiceModule</see> component. Use the <see cref="OBDELIXClickTwiceModule">OBDELIXClickTwiceModule</see> 
    /// component to:
    /// <list type="bullet">
    /// <item>Monitor the default arguments that are being passed to Microsoft Windows Installer</item>
    /// <item>Find out where your add-in will be installed</item>
    /// <item>Monitor whether processing of Click Twice events was canceled</item>
    /// </list>
    /// </para>
    /// <para>
    ///  <b>Note. </b>The Click Twice functionality is designed so that an add-in can integrate with a website and expose
    ///  each product in an add-in in the form of a web button which users can click to install the add-in. The add-in to be installed
    ///  must have a package file extended with .obdelix. The .obdelix package file is a Zip compressed package of the SetupIE.msi file and 
    ///  the manifest file of the add-in only. Resources of the add-in must be accessible from the server specified by the codebase attribute 
    ///  of the manifest. In that setup, the client can install and use the add-in by a double click only, thus the name Click Twice.
    /// </para>
    /// </remarks>
    [Localizable(true)]
    [ComVisible(false)]
    [Serializable]
    public class OBDELIXClickTwiceModule : Component, 
		System.Windows.Forms.IWin32Window {
        #region Private Variables and Properties
        private string moduleName = string.Empty;
        private IntPtr parentWindow = System.IntPtr.Zero;
        #endregion
        #region Class Constructors
        /// <summary> <see cref="OBDELIXClickTwiceModule">OBDELIXClickTwiceModule</see> Constructor</summary>
        /// <overload>OBDELIXClickTwiceModule</overload>
        public OBDELIXClickTwiceModule() {
		}

        /// <summary> <see cref="OBDELIXClickTwiceModule">OBDELIXClickTwiceModule</see> Constructor</summary>
        /// <param name="parentWindowHandle">The handle of the window that will own the dialog box</param>
        public OBDELIXClickTwiceModule(IntPtr parentWindowHandle) {
            // With the parameterless constructor the handle stays IntPtr.Zero, so Handle gives
            // dialogs no owner window.
            this.parentWindow = parentWindowHandle;
        }
        #endregion
        #region IADXClickTwiceModule Members
        /// <summary>
        /// <para>
        /// This property identifies an instance of the <see cref="OBDELIXClickTwiceModule">OBDELIXClickTwiceModule</see>
        /// component that is unique for an integration Click Twice-enabled add-in.
        /// </para>
        /// <para>
        /// <b>Note. </b>Because a variety of languages can be used for developing server-side software, such as ASP and JSP, the name of your module is very important.
        /// </para>
        /// <para>
        /// The Moduleame must be the same as you specified in the file list by using the DoDownload method of the OBDELIXWebSetupModule. In case you used the OBDELIXWebSetupModule, you pass the ModuleName to and from the anchor.href. 
        /// The example below lists typical ways you might want to pass the ModuleName to your parser file (*.jsp, *.asp, *.php).
        /// </para>
        /// <para>
        /// Below is an example to send the ModuleName in the querystring from your webpage to the parser and then forward the request to the IEADXSetup component.
        /// <para>HTM page:</para>
        /// <code lang="VBScript">
        /// &lt;a href="IEADXSetup.asp?ModuleName=Sample" &gt;Download and Install My Component Version 1&lt;/a&gt;
        /// </code>
        /// <para>ASP page:</para>
        /// <code lang="VBScript">
        /// &lt;%   
        /// Set oADXIESetup = Server.CreateObject("IEAddinPackageServer.ADXIESetup")
        /// oADXIESetup.DoAddin  Request.QueryString("ModuleName")
        /// %&gt;
        /// </code>
        /// <para>Below is the ASP code to send the ModuleName in the querystring:</para>
        /// <code lang="VBScript">
        /// &lt;%   
        /// Set oADXIESetup = Server.CreateObject("IEAddinPackageServer.ADXIESetup")
        ///     oADXIESetup.DoAddin  Request.form("name")
        /// %&gt;
        /// </code>
        /// <para>The same in PHP:</para>
        /// <code lang="HTML">
        /// &lt;?php
        ///         $webService = new COM("IEAddinPackageServer.ADXIESetup");	
        ///         $webService->DoAddin($_GET["ModuleName"]);	
        /// ?&gt;
        /// </code>
        /// <para>The same in JSP:</para>
        /// <code lang="JScript">
        /// &lt;%
        ///     ADXIESetup webService = new ADXIESetup();
        ///	webService.DoAddin(request.Parameter("ModuleName"));
        /// %&gt;
        /// </code>
        /// <para>Once you have a webpage/server file that is capable of passing the ModuleName to the MSI package, you are getting close to done. Remember, your module 
        /// is called from the ADXIESetup when your addin is being activated. In the OnInitialize event handler you have all the paramaters available you need in order to 
        /// get your files from your server.</para> 
        /// </para>
        /// <para>The Click Twice enabled .obdelix package must combine the SetupIE.msi file and the manifest file. Click Twice only works if the 
        /// SetupIE.msi contains the ModuleName property. The .obdelix package file is a Zip compressed package of the SetupIE.msi file and the manifest file of the add-in only.
        /// </para>
        /// </summary>
		[Browsable(true)]
		[Description("")]
		[Localizable(true)]
		public string  ModuleName {  
			get {
				return this.moduleName;
			}
			// Stored as given, with no check; null is accepted even though the default is an empty
			// string.
			set {
				this.moduleName = value;
			}
		}
        /// <summary>
		/// The IWin32Window interface's property that represents the handle of the window.
		/// </summary>
		/// <remarks>
		/// The Handle property is a property of the IWin32Window interface. The IWin32Window interface provides an easy way to get an HWND of a window: After implementing
		/// this interface, your class must implement the get procedure of an IWin32Window Handle property.
		/// <para>The System.Windows.Forms namespace controls all implement IWin32Window, and the MessageBox dialog takes an object that implements IWin32Window as its first parameter.
		/// Therfore, when developing your OBDELIXClickTwiceModule component, you can pass the parent window handle to your MessageBox class.</para>
		/// </remarks>
		[Browsable(false)]
		[Description("")]
		public IntPtr  Handle {  
			// Returns the handle given to the constructor, unchecked; the component creates no
			// window of its own.
			get {
				return this.parentWindow;
			}
		}

		#region Event OnInitialize ADXIEClickTwiceInitialize_EventHandler
        /// <summary> 
        /// Occurs when the add-in is being loaded
        /// </summary>
        public event ObroVik.IE.ADXIEClickTwiceInitialize_EventHandler OnInitialize;

        /// <summary>
        /// Returns true only when a handler set Cancel; with no handler attached, processing is
        /// never cancelled. Only the last handler's view of Cancel counts, since all handlers share
        /// one event args object.
        /// </summary>
        public bool DoInitialize(string installerDirectory, string productName, string productCode, string installationUrl, string version, int languageID, string privileges)
        {
            // The null check keeps the event from being raised with no subscribers, which would
            // throw NullReferenceException.
            if (this.OnInitialize != null)
            {
                ObroVik.IE.ADXIEClickTwiceInitializeEventArgs ea = new ObroVik.IE.ADXIEClickTwiceInitializeEventArgs(installerDirectory, productName, productCode, installationUrl, version, languageID, privileges);
                this.OnInitialize(this, ea);
                return ea.Cancel;
            }

            return false;
        }
        #endregion		
		#region Event OnBeforeUninstall ADXIEClickTwiceBeforeUninstall_EventHandler
        /// <summary> 
        /// Occurs just prior to execution of the uninstallation process
        /// </summary>
        public event ObroVik.IE.ADXIEClickTwiceBeforeUninstall_EventHandler OnBeforeUninstall;

        /// <summary>
        /// Unlike DoBeforeInstall, this returns nothing, so uninstall cannot be cancelled from
        /// here; handlers can only change the arguments and UI level.
        /// </summary>
        public void DoBeforeUninstall(string productCode, string installLocation, object[] values)
        {
            // values must hold at least two items: index 0 a string or null, index 1 a boxed uint.
            // A boxed int or enum in slot 1 makes the unbox cast throw InvalidCastException, and a
            // null there throws NullReferenceException, even when no handler is attached.
            string msiArguments = (string) values[0];
            uint ADXIEMsiInstallUILevel = (uint) values[1];
            
		    if (this.OnBeforeUninstall != null)
		    {
			    // The uint is converted to the UI level enum inside the event args; values with no
			    // named member pass through unchanged.
			    ObroVik.IE.ADXIEClickTwiceBeforeUninstallEventArgs ea = new ObroVik.IE.ADXIEClickTwiceBeforeUninstallEventArgs(productCode, installLocation, msiArguments, ADXIEMsiInstallUILevel);
			    this.OnBeforeUninstall(this, ea);
                // The handler's changes are written back into the caller's array, which is how
                // they reach the caller. Slot 1 now holds a boxed enum rather than a boxed uint,
                // so passing the same array in again would fail the uint cast.
                values[0] = ea.MSIArguments;
                values[1] = ea.MSIUILevel;
		    }
        }
        #endregion		
		#region Event OnBeforeInstall ADXIEClickTwiceBeforeInstall_EventHandler
        /// <summary> 
        /// Occurs just prior to execution of the installation process
        /// </summary>
        public event ObroVik.IE.ADXIEClickTwiceBeforeInstall_EventHandler OnBeforeInstall;

        /// <summary>
        /// values follows the same layout as in DoBeforeUninstall: index 0 holds the MSI argument
        /// string and index 1 holds a boxed uint UI level. The array is read before the handler
        /// check, so a bad array throws even when nothing listens.
        /// </summary>
        public bool DoBeforeInstall(object[] values)
        {
            string msiArguments = (string) values[0];
            uint ADXIEMsiInstallUILevel = (uint) values[1];

            if (this.OnBeforeInstall != null)
            {
                ObroVik.IE.ADXIEClickTwiceBeforeInstallEventArgs ea = new ObroVik.IE.ADXIEClickTwiceBeforeInstallEventArgs(msiArguments, ADXIEMsiInstallUILevel);
                this.OnBeforeInstall(this, ea);
                // These write-backs run before returning Cancel, so the caller receives the edited
                // arguments and UI level even when the install is cancelled.
                values[0] = ea.MSIArguments;
                values[1] = ea.MSIUILevel;
                return ea.Cancel;
            }

            // With no handler attached, values is left untouched and the install goes ahead.
            return false;
        }
		#endregion		
		#region Event OnAfterInstall ADXIEClickTwiceAfterInstall_EventHandler
        /// <summary> 
        /// Occurs after installation is complete
        /// </summary>
        public event ObroVik.IE.ADXIEClickTwiceAfterInstall_EventHandler OnAfterInstall;

        /// <summary>
        /// installLocation is passed through as given and may be null, so handlers must check for
        /// that.
        /// </summary>
        public void DoAfterInstall(string installLocation)
        {
            if (this.OnAfterInstall != null)
            {
                ObroVik.IE.ADXIEClickTwiceAfterInstallEventArgs ea = new ObroVik.IE.ADXIEClickTwiceAfterInstallEventArgs(installLocation);
                this.OnAfterInstall(this, ea);
            }
        }
		#endregion

        /// <summary>
        /// Takes part in the same call set as the other Do methods but ignores values and raises no
        /// event.
        /// </summary>
        public void DoInstallUIAction(object[] values)
        {
            // do nothing
        }
        #endregion
    }
    #endregion
}
