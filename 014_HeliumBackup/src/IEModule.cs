/*
 * An Add-in Express Internet Explorer module, registered through COM, that wires browser events to
 * a Backup instance. OnConnect creates the Backup. Each top-level document completion then checks
 * the page URL against the two host settings and calls the matching injection method.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;

using ObroVik.IE;
using SHDocVw;
using mshtml;


using inWebo.Logging;

namespace HeliumBackup {
	
	///<summary>
	/// ADD-IN Express IE Module
	///</summary>
	[ComVisible(true)]
	[GuidAttribute("3F11EA23-1DCF-40AA-96A1-985794574208")]
	public class IEModule : ADXIEModule
	{
        private static readonly ILogger log = LogManager.GetLogger(typeof(IEModule));

		private IContainer components;

		[ComVisible(true)]
		public class IECustomCommands : ADXIEModule.ADXIECommandDispatcher
		{
		}

		[ComVisible(true)]
		public class IECustomContextMenuCommands : ADXIEModule.ADXIEContextMenuCommandDispatcher
		{
		}
		
		///<summary>
		/// Contructor
		///</summary>
		public IEModule() : base()
		{
			//
			// Required designer variable.
			//
			InitializeComponent();
		}

		public IEModule(IContainer container) : base()
		{
			///
			/// Required for Windows.Forms Class Composition Designer support
			///
			container.Add(this);
			//
			// Required designer variable.
			//
			InitializeComponent();
		}
		
		///<summary>
		/// Required by designer
		///</summary>
		private void InitializeComponent()
		{
			this.HandleShortcuts = true;
			this.LoadInMainProcess = false;
			this.ModuleName = "HeliumBackup";
			this.OnConnect += new ADXIEConnect_EventHandler(this.IEModule_OnConnect);
			this.DocumentComplete2 += new ObroVik.IE.ADXIEDocumentComplete2_EventHandler(this.IEModule_DocumentComplete2);
		}
		
		///<summary>
		/// Required by designer
		///</summary>
		public override IContainer GetContainer()
		{
			// The container is created on first request and reused after that.
			if (components == null)
				components = new Container();
			return components;
		}

		///<summary>
		/// To ensure Add-in registration with Regasm
		///</summary>
		[ComRegisterFunction()]
		public static void RegisterIEModule(Type t)
		{
			// Regasm calls this during COM registration, and the work is handed to the Add-in
			// Express base class.
			ADXIEModule.RegisterIEModuleInternal(t);
		}

		///<summary>
		/// To ensure Add-in unregistration with Regasm
		///</summary>
		[ComUnregisterFunction()]
		public static void UnregisterIEModule(Type t)
		{
			ADXIEModule.UnregisterIEModuleInternal(t);
		}
		
		public WebBrowser IEApp
		{
			get
			{
				// The "as" cast gives null when the underlying object is not a WebBrowser, and
				// likewise below for HTMLDocument.
				return IEObj as WebBrowser;
			}
		}
		
		public HTMLDocument HTMLDocument
		{
			get
			{
				return HTMLDocumentObj as HTMLDocument;
			}
		}

        /// <summary>
        /// Set in IEModule_OnConnect and used by IEModule_DocumentComplete2, so the connect event
        /// must come first.
        /// </summary>
        private Backup BackupObj;

        private void IEModule_DocumentComplete2(object pDisp, string url, bool rootDocLoaded)
        {
            //Only Top Level
            if (!(pDisp is WebBrowser))
            {
                return;
            }

            WebBrowser iDoc = (pDisp as WebBrowser);
            log.Info("IEModule_DocumentComplete2 " + iDoc.LocationURL);
            // The main host is checked first, so a URL matching both settings only gets the
            // main-host injection.
            if (Backup.IsHeliumDomain(iDoc.LocationURL))
            {
                // The "as" cast passes null if the document is not an HTMLDocument.
                BackupObj.InjectInUltDoc(iDoc.Document as HTMLDocument);
                return;
            }

            if (Backup.IsSelfcareDomain(iDoc.LocationURL))
            {
                BackupObj.InjectInSelfcareDoc(iDoc.Document as HTMLDocument);
            }
        }

        private void IEModule_OnConnect(object sender, Int32 threadId)
        {
            BackupObj = new Backup();
        }
	}
}
