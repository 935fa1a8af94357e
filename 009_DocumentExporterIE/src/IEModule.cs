/*
 * Builds an Internet Explorer add-on module that offers export commands in the page context menu,
 * along with a toolbar, a settings bar and a settings command. InitializeComponent creates the
 * items. Each property setter for an item with a click handler moves that handler from the old
 * item to the new one, so assigning the item is what wires its click. Each format handler passes a
 * file dialog, a filter, a target format, the browser and the page title to
 * modSaveToMHT.SaveToFile. The download events disable the six format items and the settings item
 * while a download runs, and enable them again when it completes.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ObroVik.IE;
using SHDocVw;
using Microsoft.Win32;
using mshtml;

namespace DocumentExporterIE {
    [Guid("E88D1D51-70D0-4A24-B58C-B509D39FDBB9")]
    [ComVisible(true)]
    public partial class IEModule : ADXIEModule {
        /// <summary>
        /// Container that InitializeComponent creates and passes to each component constructor;
        /// GetContainer returns it, creating one if the field is still null.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// The field is meant to be reached only through cmdSettings, whose setter moves the click
        /// subscription; writing the field directly would skip that wiring.
        /// </summary>
        [AccessedThroughProperty("cmdSettings")]
        private ADXIECommandItem _cmdSettings;

        internal virtual ADXIECommandItem cmdSettings {
            [DebuggerNonUserCode]
            get {
                return this._cmdSettings;
            }
            // Synchronized locks on the instance for the whole setter, so two concurrent
            // assignments cannot interleave the detach, store and attach steps.
            [MethodImpl(MethodImplOptions.Synchronized)]
            [DebuggerNonUserCode]
            set {
                // A new delegate is built on each call, yet -= still removes the earlier
                // subscription, because delegates compare equal by target and method.
                ADXIECommandClick_EventHandler eventHandler = new ADXIECommandClick_EventHandler(this.cmdSettings_OnClick);
                if (this._cmdSettings != null) {
                    this._cmdSettings.OnClick -= eventHandler;
                }

                // The value is stored before attaching, so the handler always sits on the item now
                // held; assigning null detaches the old item and attaches nothing.
                this._cmdSettings = value;
                if (this._cmdSettings != null) {
                    this._cmdSettings.OnClick += eventHandler;
                }
            }
        }

        [AccessedThroughProperty("ContextPDF")]
        private ADXIEContextMenuCommandItem _ContextPDF;

        internal virtual ADXIEContextMenuCommandItem ContextPDF {
            [DebuggerNonUserCode]
            get {
                return this._ContextPDF;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            [DebuggerNonUserCode]
            set {
                // Same detach, store and attach steps as cmdSettings, routing this item's click to
                // ContextPDF_OnClick.
                ADXIEMenuItemClick_EventHandler eventHandler = new ADXIEMenuItemClick_EventHandler(this.ContextPDF_OnClick);
                if (this._ContextPDF != null) {
                    this._ContextPDF.OnClick -= eventHandler;
                }

                this._ContextPDF = value;
                if (this._ContextPDF != null) {
                    this._ContextPDF.OnClick += eventHandler;
                }
            }
        }

        [AccessedThroughProperty("TbDocumentExporter")]
        private ADXIEToolBarItem _TbDocumentExporter;

        internal virtual ADXIEToolBarItem TbDocumentExporter {
            [DebuggerNonUserCode]
            get {
                return this._TbDocumentExporter;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            [DebuggerNonUserCode]
            set {
                // No click handler is moved for the toolbar item, so the setter only stores the
                // value.
                this._TbDocumentExporter = value;
            }
        }

        [AccessedThroughProperty("ContextXPS")]
        private ADXIEContextMenuCommandItem _ContextXPS;

        internal virtual ADXIEContextMenuCommandItem ContextXPS {
            [DebuggerNonUserCode]
            get {
                return this._ContextXPS;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            [DebuggerNonUserCode]
            set {
                ADXIEMenuItemClick_EventHandler eventHandler = new ADXIEMenuItemClick_EventHandler(this.ContextXPS_OnClick);
                if (this._ContextXPS != null) {
                    this._ContextXPS.OnClick -= eventHandler;
                }

                this._ContextXPS = value;
                if (this._ContextXPS != null) {
                    this._ContextXPS.OnClick += eventHandler;
                }
            }
        }

        [AccessedThroughProperty("ContextDOC")]
        private ADXIEContextMenuCommandItem _ContextDOC;

        internal virtual ADXIEContextMenuCommandItem ContextDOC {
            [DebuggerNonUserCode]
            get {
                return this._ContextDOC;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            [DebuggerNonUserCode]
            set {
                ADXIEMenuItemClick_EventHandler eventHandler = new ADXIEMenuItemClick_EventHandler(this.ContextDOC_OnClick);
                if (this._ContextDOC != null) {
                    this._ContextDOC.OnClick -= eventHandler;
                }

                this._ContextDOC = value;
                if (this._ContextDOC != null) {
                    this._ContextDOC.OnClick += eventHandler;
                }
            }
        }

        [AccessedThroughProperty("ContextDOCX")]
        private ADXIEContextMenuCommandItem _ContextDOCX;

        internal virtual ADXIEContextMenuCommandItem ContextDOCX {
            [DebuggerNonUserCode]
            get {
                return this._ContextDOCX;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            [DebuggerNonUserCode]
            set {
                ADXIEMenuItemClick_EventHandler eventHandler = new ADXIEMenuItemClick_EventHandler(this.ContextDOCX_OnClick);
                if (this._ContextDOCX != null) {
                    this._ContextDOCX.OnClick -= eventHandler;
                }

                this._ContextDOCX = value;
                if (this._ContextDOCX != null) {
                    this._ContextDOCX.OnClick += eventHandler;
                }
            }
        }

        [AccessedThroughProperty("ContextRTF")]
        private ADXIEContextMenuCommandItem _ContextRTF;

        internal virtual ADXIEContextMenuCommandItem ContextRTF {
            [DebuggerNonUserCode]
            get {
                return this._ContextRTF;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            [DebuggerNonUserCode]
            set {
                ADXIEMenuItemClick_EventHandler eventHandler = new ADXIEMenuItemClick_EventHandler(this.ContextRTF_OnClick);
                if (this._ContextRTF != null) {
                    this._ContextRTF.OnClick -= eventHandler;
                }

                this._ContextRTF = value;
                if (this._ContextRTF != null) {
                    this._ContextRTF.OnClick += eventHandler;
                }
            }
        }

        [AccessedThroughProperty("ContextODT")]
        private ADXIEContextMenuCommandItem _ContextODT;

        internal virtual ADXIEContextMenuCommandItem ContextODT {
            [DebuggerNonUserCode]
            get {
                return this._ContextODT;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            [DebuggerNonUserCode]
            set {
                ADXIEMenuItemClick_EventHandler eventHandler = new ADXIEMenuItemClick_EventHandler(this.ContextODT_OnClick);
                if (this._ContextODT != null) {
                    this._ContextODT.OnClick -= eventHandler;
                }

                this._ContextODT = value;
                if (this._ContextODT != null) {
                    this._ContextODT.OnClick += eventHandler;
                }
            }
        }

        [AccessedThroughProperty("ContextSep1")]
        private ADXIEContextMenuSeparatorItem _ContextSep1;

        /// <summary>
        /// Separators get no handler, so only the field is stored.
        /// </summary>
        internal virtual ADXIEContextMenuSeparatorItem ContextSep1 {
            [DebuggerNonUserCode]
            get {
                return this._ContextSep1;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            [DebuggerNonUserCode]
            set {
                this._ContextSep1 = value;
            }
        }

        /// <summary>
        /// Image list whose images InitializeComponent keys pdf, xps, doc, docx, rtf and odt, at
        /// indexes 0 to 5.
        /// </summary>
        [AccessedThroughProperty("ilContext")]
        private ImageList _ilContext;

        internal virtual ImageList ilContext {
            [DebuggerNonUserCode]
            get {
                return this._ilContext;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            [DebuggerNonUserCode]
            set {
                this._ilContext = value;
            }
        }

        /// <summary>
        /// One save dialog instance shared by all six format handlers; each handler passes its own
        /// filter string with it.
        /// </summary>
        [AccessedThroughProperty("SaveFileDialog1")]
        private SaveFileDialog _SaveFileDialog1;

        internal virtual SaveFileDialog SaveFileDialog1 {
            [DebuggerNonUserCode]
            get {
                return this._SaveFileDialog1;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            [DebuggerNonUserCode]
            set {
                this._SaveFileDialog1 = value;
            }
        }

        [AccessedThroughProperty("DocumentExporterSettings")]
        private ADXIEBarItem _DocumentExporterSettings;

        internal virtual ADXIEBarItem DocumentExporterSettings {
            [DebuggerNonUserCode]
            get {
                return this._DocumentExporterSettings;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            [DebuggerNonUserCode]
            set {
                this._DocumentExporterSettings = value;
            }
        }

        [AccessedThroughProperty("AdxieContextMenuCommandItem1")]
        private ADXIEContextMenuCommandItem _AdxieContextMenuCommandItem1;

        internal virtual ADXIEContextMenuCommandItem AdxieContextMenuCommandItem1 {
            [DebuggerNonUserCode]
            get {
                return this._AdxieContextMenuCommandItem1;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            [DebuggerNonUserCode]
            set {
                // This item is captioned "Document Exporter Settings"; its click goes to
                // AdxieContextMenuCommandItem1_OnClick (IEModule.Settings.cs), which shows the settings bar.
                ADXIEMenuItemClick_EventHandler eventHandler = new ADXIEMenuItemClick_EventHandler(this.AdxieContextMenuCommandItem1_OnClick);
                if (this._AdxieContextMenuCommandItem1 != null) {
                    this._AdxieContextMenuCommandItem1.OnClick -= eventHandler;
                }

                this._AdxieContextMenuCommandItem1 = value;
                if (this._AdxieContextMenuCommandItem1 != null) {
                    this._AdxieContextMenuCommandItem1.OnClick += eventHandler;
                }
            }
        }

        [AccessedThroughProperty("AdxieMainMenu1")]
        private ADXIEMainMenu _AdxieMainMenu1;

        internal virtual ADXIEMainMenu AdxieMainMenu1 {
            [DebuggerNonUserCode]
            get {
                return this._AdxieMainMenu1;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            [DebuggerNonUserCode]
            set {
                this._AdxieMainMenu1 = value;
            }
        }

        [AccessedThroughProperty("AdxieContextMenuCommandItem2")]
        private ADXIEContextMenuCommandItem _AdxieContextMenuCommandItem2;

        internal virtual ADXIEContextMenuCommandItem AdxieContextMenuCommandItem2 {
            [DebuggerNonUserCode]
            get {
                return this._AdxieContextMenuCommandItem2;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            [DebuggerNonUserCode]
            set {
                // Routes the click of the item captioned "Add to an existing PDF" to
                // AdxieContextMenuCommandItem2_OnClick.
                ADXIEMenuItemClick_EventHandler eventHandler = new ADXIEMenuItemClick_EventHandler(this.AdxieContextMenuCommandItem2_OnClick);
                if (this._AdxieContextMenuCommandItem2 != null) {
                    this._AdxieContextMenuCommandItem2.OnClick -= eventHandler;
                }

                this._AdxieContextMenuCommandItem2 = value;
                if (this._AdxieContextMenuCommandItem2 != null) {
                    this._AdxieContextMenuCommandItem2.OnClick += eventHandler;
                }
            }
        }

        /// <summary>
        /// Open dialog used only by AdxieContextMenuCommandItem2_OnClick; InitializeComponent
        /// presets its FileName to "OpenFileDialog1".
        /// </summary>
        [AccessedThroughProperty("OpenFileDialog1")]
        private OpenFileDialog _OpenFileDialog1;

        internal virtual OpenFileDialog OpenFileDialog1 {
            [DebuggerNonUserCode]
            get {
                return this._OpenFileDialog1;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            [DebuggerNonUserCode]
            set {
                this._OpenFileDialog1 = value;
            }
        }

        [AccessedThroughProperty("AdxieContextMenuSeparatorItem1")]
        private ADXIEContextMenuSeparatorItem _AdxieContextMenuSeparatorItem1;

        internal virtual ADXIEContextMenuSeparatorItem AdxieContextMenuSeparatorItem1 {
            [DebuggerNonUserCode]
            get {
                return this._AdxieContextMenuSeparatorItem1;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            [DebuggerNonUserCode]
            set {
                this._AdxieContextMenuSeparatorItem1 = value;
            }
        }

        /// <summary>
        /// Creates every component with the shared container, then sets captions and icons and
        /// registers the items with the module. Items appear in the context menu in Add order:
        /// separator, Add to an existing PDF, separator, the six formats from PDF to ODT, then the
        /// settings item. Only ContextDOC gets ilContext as its ImageList. ToolBarType and BarType
        /// give namespace-qualified type names as strings, so the compiler will not catch a rename
        /// of those types. Assigning through the properties here is what hooks the click handlers.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IEModule));
            this.cmdSettings = new ADXIECommandItem(this.components);
            this.ContextPDF = new ADXIEContextMenuCommandItem(this.components);
            this.ilContext = new ImageList(this.components);
            this.TbDocumentExporter = new ADXIEToolBarItem(this.components);
            this.ContextXPS = new ADXIEContextMenuCommandItem(this.components);
            this.ContextDOC = new ADXIEContextMenuCommandItem(this.components);
            this.ContextDOCX = new ADXIEContextMenuCommandItem(this.components);
            this.ContextRTF = new ADXIEContextMenuCommandItem(this.components);
            this.ContextODT = new ADXIEContextMenuCommandItem(this.components);
            this.ContextSep1 = new ADXIEContextMenuSeparatorItem(this.components);
            this.SaveFileDialog1 = new SaveFileDialog();
            this.DocumentExporterSettings = new ADXIEBarItem(this.components);
            this.AdxieContextMenuCommandItem1 = new ADXIEContextMenuCommandItem(this.components);
            this.AdxieMainMenu1 = new ADXIEMainMenu(this.components);
            this.AdxieContextMenuCommandItem2 = new ADXIEContextMenuCommandItem(this.components);
            this.OpenFileDialog1 = new OpenFileDialog();
            this.AdxieContextMenuSeparatorItem1 = new ADXIEContextMenuSeparatorItem(this.components);
            this.cmdSettings.ActiveIcon = "Icons.SampleIcon1";
            this.cmdSettings.Caption = "Document Exporter Settings";
            this.cmdSettings.CommandGuid = "{22B54AE0-66FC-4D7E-83F8-4ECE0C335344}";
            this.cmdSettings.HelpText = "Document Exporter Settings";
            this.cmdSettings.ShowInToolbar = false;
            this.ContextPDF.Caption = "Save As Portable Document (PDF)";
            this.ilContext.ImageStream = ((ImageListStreamer)(resources.GetObject("ilContext.ImageStream")));
            this.ilContext.TransparentColor = System.Drawing.Color.Transparent;
            this.ilContext.Images.SetKeyName(0, "pdf");
            this.ilContext.Images.SetKeyName(1, "xps");
            this.ilContext.Images.SetKeyName(2, "doc");
            this.ilContext.Images.SetKeyName(3, "docx");
            this.ilContext.Images.SetKeyName(4, "rtf");
            this.ilContext.Images.SetKeyName(5, "odt");
            this.TbDocumentExporter.LoadAtStartup = true;
            this.TbDocumentExporter.MenuText = "Document Exporter";
            this.TbDocumentExporter.Position = (ObroVik.IE.ADXIEToolBarPosition)(1);
            this.TbDocumentExporter.Title = "Document Exporter";
            this.TbDocumentExporter.ToolBarType = "DocumentExporterIE.DEIE";
            this.ContextXPS.Caption = "Save As Paper Specification (XPS)";
            this.ContextDOC.Caption = "Save As Word Document 97 (DOC)";
            this.ContextDOC.ImageList = this.ilContext;
            this.ContextDOCX.Caption = "Save As Word Document 2007 (DOCX)";
            this.ContextRTF.Caption = "Save As Rich Text (RTF)";
            this.ContextODT.Caption = "Save As OpenDocument (ODT)";
            this.DocumentExporterSettings.BarType = "DocumentExporterIE.DEIE_bar";
            this.DocumentExporterSettings.MenuText = "Document Exporter Settings";
            this.DocumentExporterSettings.Title = "Document Exporter Settings";
            this.DocumentExporterSettings.ToolButtonActiveIcon = "Icons.SampleIcon1";
            this.AdxieContextMenuCommandItem1.Caption = "Document Exporter Settings";
            this.AdxieContextMenuCommandItem2.Caption = "Add to an existing PDF";
            this.OpenFileDialog1.FileName = "OpenFileDialog1";
            this.Bars.Add(this.DocumentExporterSettings);
            this.Commands.Add(this.cmdSettings);
            this.ContextMenu.Add(this.ContextSep1);
            this.ContextMenu.Add(this.AdxieContextMenuCommandItem2);
            this.ContextMenu.Add(this.AdxieContextMenuSeparatorItem1);
            this.ContextMenu.Add(this.ContextPDF);
            this.ContextMenu.Add(this.ContextXPS);
            this.ContextMenu.Add(this.ContextDOC);
            this.ContextMenu.Add(this.ContextDOCX);
            this.ContextMenu.Add(this.ContextRTF);
            this.ContextMenu.Add(this.ContextODT);
            this.ContextMenu.Add(this.AdxieContextMenuCommandItem1);
            this.ModuleName = "DocumentExporterIE";
            this.ToolBars.Add(this.TbDocumentExporter);
        }

        /// <summary>
        /// Returns the components container, creating one on first use so the result is never null;
        /// InitializeComponent assigns a fresh container regardless.
        /// </summary>
        public override IContainer GetContainer() {
            if (this.components == null) {
                this.components = new System.ComponentModel.Container();
            }

            return this.components;
        }

        /// <summary>
        /// Runs when the assembly is registered for COM and passes the type on to the base class
        /// registration.
        /// </summary>
        [ComRegisterFunction]
        public static void RegisterIEModule(Type t) {
            ADXIEModule.RegisterIEModuleInternal(t);
        }

        /// <summary>
        /// Counterpart that runs when the assembly is unregistered from COM.
        /// </summary>
        [ComUnregisterFunction]
        public static void UnregisterIEModule(Type t) {
            ADXIEModule.UnregisterIEModuleInternal(t);
        }

        /// <summary>
        /// Public, COM-visible subclass that adds no members; all of its behaviour comes from the
        /// base dispatcher.
        /// </summary>
        [ComVisible(true)]
        public class IECustomContextMenuCommands : ADXIEModule.ADXIEContextMenuCommandDispatcher {
        }

        /// <summary>
        /// Likewise an empty COM-visible subclass of the command dispatcher.
        /// </summary>
        [ComVisible(true)]
        public class IECustomCommands : ADXIEModule.ADXIECommandDispatcher {
        }

        /// <summary>
        /// The download handlers are attached before InitializeComponent, but the context items
        /// they enable and disable exist only once InitializeComponent has run.
        /// </summary>
        public IEModule() {
            this.DownloadBegin += new ADXIEDownloadBegin_EventHandler(this.IEModule_DownloadBegin);
            this.DownloadComplete += new ADXIEDownloadComplete_EventHandler(this.IEModule_DownloadComplete);
            this.InitializeComponent();
        }

        /// <summary>
        /// Same setup as the parameterless constructor; container.Add registers the module with the
        /// supplied container, so disposing that container disposes the module.
        /// </summary>
        public IEModule(IContainer container) : base(container) {
            this.DownloadBegin += new ADXIEDownloadBegin_EventHandler(this.IEModule_DownloadBegin);
            this.DownloadComplete += new ADXIEDownloadComplete_EventHandler(this.IEModule_DownloadComplete);

            container.Add(this);
            this.InitializeComponent();
        }

        /// <summary>
        /// Typed view of IEObj; the cast throws InvalidCastException if the object is not a
        /// SHDocVw.WebBrowser.
        /// </summary>
        public SHDocVw.WebBrowser IEApp {
            get {
                return (SHDocVw.WebBrowser)this.IEObj;
            }
        }

        /// <summary>
        /// Cast of HTMLDocumentObj; a null object yields null, and a handler that then reads .title
        /// throws NullReferenceException.
        /// </summary>
        public HTMLDocument HTMLDocument {
            get {
                return (HTMLDocument)this.HTMLDocumentObj;
            }
        }

        /// <summary>
        /// Disables the six format items and the settings item; AdxieContextMenuCommandItem2 and
        /// the separators keep their state.
        /// </summary>
        private void IEModule_DownloadBegin() {
            this.ContextDOC.Enabled = false;
            this.ContextDOCX.Enabled = false;
            this.ContextODT.Enabled = false;
            this.ContextPDF.Enabled = false;
            this.ContextRTF.Enabled = false;
            this.ContextXPS.Enabled = false;
            this.AdxieContextMenuCommandItem1.Enabled = false;
        }

        /// <summary>
        /// Re-enables exactly the items that IEModule_DownloadBegin disabled, so the two lists must
        /// be kept in step.
        /// </summary>
        private void IEModule_DownloadComplete() {
            this.ContextDOC.Enabled = true;
            this.ContextDOCX.Enabled = true;
            this.ContextODT.Enabled = true;
            this.ContextPDF.Enabled = true;
            this.ContextRTF.Enabled = true;
            this.ContextXPS.Enabled = true;
            this.AdxieContextMenuCommandItem1.Enabled = true;
        }

        /// <summary>
        /// Pairs the .doc filter with wdFormatDocument; like every format handler, it passes the
        /// shared save dialog and false.
        /// </summary>
        private void ContextDOC_OnClick(object sender, object eventObject) {
            // Filter in the dialog's "description|pattern" form; with a single pair, the dialog
            // offers only one file type.
            string filter = "Microsoft Word Document(*.doc)|*.doc";

            // The page title is read at click time, so it reflects whichever document is loaded
            // then.
            modSaveToMHT.SaveToFile(
                this.SaveFileDialog1,
                filter,
                modSaveToMHT.typExportToFile.wdFormatDocument,
                this.IEApp,
                this.HTMLDocument.title,
                false
            );
        }

        /// <summary>
        /// Pairs the .docx filter with wdFormatDocumentDefault.
        /// </summary>
        private void ContextDOCX_OnClick(object sender, object eventObject) {
            string filter = "Microsoft Word Document 2007(*.docx)|*.docx";

            modSaveToMHT.SaveToFile(
                this.SaveFileDialog1,
                filter,
                modSaveToMHT.typExportToFile.wdFormatDocumentDefault,
                this.IEApp,
                this.HTMLDocument.title,
                false
            );
        }

        /// <summary>
        /// Pairs the .odt filter with wdFormatOpenDocumentText.
        /// </summary>
        private void ContextODT_OnClick(object sender, object eventObject) {
            string filter = "Open Document Format(*.odt)|*.odt";

            modSaveToMHT.SaveToFile(
                this.SaveFileDialog1,
                filter,
                modSaveToMHT.typExportToFile.wdFormatOpenDocumentText,
                this.IEApp,
                this.HTMLDocument.title,
                false
            );
        }

        /// <summary>
        /// Pairs the .pdf filter with wdFormatPDF; AdxieContextMenuCommandItem2_OnClick uses the
        /// same filter and format but a different dialog and flag.
        /// </summary>
        private void ContextPDF_OnClick(object sender, object eventObject) {
            string filter = "Adobe Portable Document(*.pdf)|*.pdf";

            modSaveToMHT.SaveToFile(
                this.SaveFileDialog1,
                filter,
                modSaveToMHT.typExportToFile.wdFormatPDF,
                this.IEApp,
                this.HTMLDocument.title,
                false
            );
        }

        /// <summary>
        /// Pairs the .rtf filter with wdFormatRTF.
        /// </summary>
        private void ContextRTF_OnClick(object sender, object eventObject) {
            string filter = "Rich Text Document(*.rtf)|*.rtf";

            modSaveToMHT.SaveToFile(
                this.SaveFileDialog1,
                filter,
                modSaveToMHT.typExportToFile.wdFormatRTF,
                this.IEApp,
                this.HTMLDocument.title,
                false
            );
        }

        /// <summary>
        /// Pairs the .xps filter with wdFormatXPS.
        /// </summary>
        private void ContextXPS_OnClick(object sender, object eventObject) {
            string filter = "Paper Specification(*.xps)|*.xps";

            modSaveToMHT.SaveToFile(
                this.SaveFileDialog1,
                filter,
                modSaveToMHT.typExportToFile.wdFormatXPS,
                this.IEApp,
                this.HTMLDocument.title,
                false
            );
        }

        /// <summary>
        /// Differs from ContextPDF_OnClick only in passing OpenFileDialog1 and true, where
        /// ContextPDF_OnClick passes SaveFileDialog1 and false.
        /// </summary>
        private void AdxieContextMenuCommandItem2_OnClick(object sender, object eventObject) {
            string filter = "Adobe Portable Document(*.pdf)|*.pdf";

            modSaveToMHT.SaveToFile(
                this.OpenFileDialog1,
                filter,
                modSaveToMHT.typExportToFile.wdFormatPDF,
                this.IEApp,
                this.HTMLDocument.title,
                true
            );
        }
    }
}
