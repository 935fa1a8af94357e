using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Windows.Forms;
using Microsoft.Win32;
using ObroVik.IE;
using Xunit;

namespace Tests
{
    public class FrameworkTests
    {
        [Fact]
        public void TwoProcessesSeeTheValuesOfOneSharedMemory()
        {
            string name = "FrameworkTests." + Guid.NewGuid().ToString("N");
            using var memory = new ADXIESharedMemory(name, 256, 4);
            memory[0] = "written by the test";

            string peer = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SharedMemoryPeer.exe");
            var start = new ProcessStartInfo("mono", "\"" + peer + "\" " + name)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            using (Process process = Process.Start(start))
            {
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                Assert.Equal("written by the test", output.Trim());
            }

            Assert.Equal(42L, memory[1]);
            Assert.Null(memory[2]);
        }
            [Fact]
        public void AShortcutIsNormalisedAndItsKeyRunsItsAction()
        {
            using var container = new Container();
            var shortcut = new ADXIEKeyboardShortcut(container);
            shortcut.ShortcutText = " CTRL+SHIFT+F5 ";
            Assert.Equal("Ctrl+Shift+F5", shortcut.ShortcutText);

            object raisedBy = null;
            shortcut.OnAction += sender => raisedBy = sender;
            var table = new SortedList();
            Globals.CollectShortcuts(table, container);
            int index = table.IndexOfKey(Globals.ToUpperOBDELIXString(Globals.TranslateToString(true, true, false, (int)Keys.F5)));
            Globals.ExecuteShortcutAction(table, null, IntPtr.Zero, IntPtr.Zero, index);

            Assert.Same(shortcut, raisedBy);
        }

        [Fact]
        public void TheDesignTimeConvertersTurnFlagsToAndFromText()
        {
            var contextItem = new ADXIEContextMenuCommandItem();
            var contexts = new GridContext(contextItem, "Contexts");
            contextItem.Contexts = (ADXIEMenuContexts)contexts.Converter.ConvertFromString(contexts, "Images; TextSelection;Nothing");
            Assert.Equal(ADXIEMenuContexts.mcImages | ADXIEMenuContexts.mcTextSelection, contextItem.Contexts);
            Assert.Equal("Images;TextSelection", contexts.Converter.ConvertToString(contexts, contextItem.Contexts));
            contextItem.Contexts = ADXIEMenuContexts.mcAll;
            Assert.Equal("All Contexts", contexts.Converter.ConvertToString(contexts, contextItem.Contexts));

            var eventsHolder = new SupportedEventsHolder();
            var events = new GridContext(eventsHolder, "SupportedEvents");
            eventsHolder.SupportedEvents = (ADXIEHTMLSupportedEvents)events.Converter.ConvertFromString(events, "Body;Form");
            Assert.Equal(ADXIEHTMLSupportedEvents.seBody | ADXIEHTMLSupportedEvents.seForm, eventsHolder.SupportedEvents);
            Assert.Equal("Body;Form", events.Converter.ConvertToString(events, eventsHolder.SupportedEvents));
            // A name inside a longer name is not read as set.
            Assert.Equal(ADXIEHTMLSupportedEvents.seInputButton | ADXIEHTMLSupportedEvents.seTableCaption,
                events.Converter.ConvertFromString(events, "InputButton; TableCaption"));

            using var commands = new ADXIECommands();
            var button = new ADXIECommandButton();
            commands.Controls.Add(button);
            var style = new GridContext(button, "Style");
            Assert.Equal(ADXIECommandStyle.csToggleButton, style.Converter.ConvertFromString(style, "togglebutton"));
            Assert.Equal("WholeDropDown", style.Converter.ConvertToString(style, ADXIECommandStyle.csWholeDropDown));

            commands.NormalImages = new ImageList();
            for (int i = 0; i < 3; i++)
                commands.NormalImages.Images.Add(new Bitmap(16, 16));
            using var surface = new DesignSurface();
            var image = new GridContext(button, "NormalImage", (IDesignerHost)surface.GetService(typeof(IDesignerHost)));
            Assert.Equal(2, image.Converter.ConvertFromString(image, "7"));
            Assert.Equal(-1, image.Converter.ConvertFromString(image, "(none)"));
            Assert.Equal("(none)", image.Converter.ConvertToString(image, -1));
            Assert.Equal(new object[] { 0, 1, 2, -1 }, image.Converter.GetStandardValues(image).Cast<object>());
        }

        [Fact]
        public void RegistrationWritesTheBrowserKeysAndUnregistrationRemovesThem()
        {
            Type type = typeof(TestAddonModule);
            string clsid = type.GUID.ToString("B").ToUpper();
            string classKey = @"Software\Classes\CLSID\" + clsid;
            string bho = @"Software\Microsoft\Windows\CurrentVersion\Explorer\Browser Helper Objects\" + clsid;
            string extension = @"SOFTWARE\Microsoft\Internet Explorer\Extensions\" + TestAddonModule.CommandGuid;
            string bar = @"Software\Microsoft\Internet Explorer\Explorer Bars\" + typeof(TestBar).GUID.ToString("B").ToUpper();
            string toolBarId = typeof(TestToolbar).GUID.ToString("B").ToUpper();
            // What regasm writes for a per-user registration before it calls the add-on's function.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(classKey))
                key.SetValue(string.Empty, type.FullName);
            try
            {
                TestAddonModule.RegisterIEModule(type);

                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(classKey))
                    Assert.Equal("IEModule", key.GetValue("ObjectType"));
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(bho))
                    Assert.Equal(type.FullName, key.GetValue(string.Empty));
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(extension))
                    Assert.Equal(type.FullName, key.GetValue(string.Empty));
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(bar))
                    Assert.Equal(type.FullName, key.GetValue(string.Empty));
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Microsoft\Internet Explorer\Toolbar"))
                    Assert.Equal(type.FullName, key.GetValue(toolBarId));

                TestAddonModule.UnregisterIEModule(type);

                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(classKey))
                    Assert.Null(key?.GetValue("ObjectType"));
                Assert.Null(Registry.CurrentUser.OpenSubKey(bho));
                Assert.Null(Registry.CurrentUser.OpenSubKey(extension));
                Assert.Null(Registry.CurrentUser.OpenSubKey(bar));
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Microsoft\Internet Explorer\Toolbar"))
                    Assert.Null(key.GetValue(toolBarId));
            }
            finally
            {
                Registry.CurrentUser.DeleteSubKeyTree(classKey, false);
            }
        }

        [Fact]
        public void TheSinkThatSetSiteAdvisesDeliversTheNavigationToTheAddon()
        {
            using var module = new TestAddonModule();
            var browser = new BrowserStandIn();
            module.InitEvents(browser);

            Assert.True(browser.Navigate("http://127.0.0.1/page"));
            Assert.Equal(new[] { "before http://127.0.0.1/page", "navigated http://127.0.0.1/page", "complete http://127.0.0.1/page" }, module.Seen);

            module.Seen.Clear();
            Assert.False(browser.Navigate("http://127.0.0.1/blocked"));
            Assert.Equal(new[] { "before http://127.0.0.1/blocked" }, module.Seen);
        }

        [Fact]
        public void ACommandReachesItsOnClickWithTheDocument()
        {
            using var module = new TestAddonModule();
            var browser = new BrowserStandIn();
            AttachToBrowser(module, browser);
            Guid group = new Guid(TestAddonModule.CommandGuid);
            object input = null, output = null;
            Assert.Equal(HRESULT.S_OK, ((IOleCommandTarget)module).Exec(ref group, 0, 0, ref input, ref output));
            Assert.Equal(new[] { "click " + TestAddonModule.CommandGuid }, module.Seen);
            Assert.Same(browser.Document, module.Elements.Single());
        }

        [Fact]
        public void AToolbarCreatedFromItsTypeSeesTheModulesBrowserAndReceivesItsEvents()
        {
            using var module = new TestAddonModule();
            var browser = new BrowserStandIn();
            AttachToBrowser(module, browser);
            Deliver(module, 11782, IntPtr.Zero, IntPtr.Zero);

            var toolbar = Assert.IsType<TestToolbar>(module.ToolBars[0].ToolBarObj);
            Assert.Same(module, toolbar.Module);
            Assert.Same(browser, toolbar.IEObj);
            Assert.Same(browser.Document, toolbar.HTMLDocumentObj);
            var bar = Assert.IsType<TestBar>(module.Bars[0].BarObj);
            Assert.Same(browser.Document, bar.HTMLDocumentObj);

            toolbar.Hide();
            toolbar.Show();
            browser.Navigate("http://127.0.0.1/page");
            Deliver(module, 0x0400 + 1000, (IntPtr)7, (IntPtr)9);
            Assert.Equal(new[] { "connect", "before show", "download begin", "navigated http://127.0.0.1/page", "download complete", "message 2024" }, toolbar.Seen);
            Assert.Equal("message 2024 7 9", module.Seen.Last());
        }

        [Fact]
        public void AnAdvancedBarIsCreatedWhenItsItemIsShownAndFollowsIt()
        {
            using var module = new TestAddonModule();
            module.FindComponents();
            module.AdvancedBars.Initialize(IntPtr.Zero, module);
            ADXIEAdvancedBarItem item = module.AdvancedBars.Bars[0];
            Assert.Null(item.BarObj);

            item.Visible = true;
            var bar = Assert.IsType<TestAdvancedBar>(item.BarObj);
            Assert.Same(module, bar.Module);
            Assert.True(bar.Visible);

            // Another tab hid the bar.
            Deliver(module, 11840, (IntPtr)0, (IntPtr)0);
            Assert.False(item.Visible);
            Assert.False(bar.Visible);

            bar.Visible = true;
            Assert.True(item.Visible);
            Assert.Same(bar, item.BarObj);
        }

        [Fact]
        public void ContextMenuItemsAndThePopupsItemsReachTheirClickWithTheElement()
        {
            using var module = new TestAddonModule();
            var element = new object();
            SetField(module, "contextEventObject", element);
            var active = (SortedList)typeof(ADXIEModule).GetField("activeContextMenuItems", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(module);
            // What CreateContextMenuItems records when it puts the items into the browser's menu.
            active[0x7001u] = module.ContextMenu[0];
            active[0x7003u] = module.PopupItem;

            Deliver(module, 11820, (IntPtr)0x7001, IntPtr.Zero);
            Deliver(module, 11820, (IntPtr)0x7003, IntPtr.Zero);
            Deliver(module, 11820, (IntPtr)0x7005, IntPtr.Zero);

            Assert.Equal(new[] { "context click", "context click ex", "popup item click", "popup item click ex" }, module.Seen);
            Assert.All(module.Elements, e => Assert.Same(element, e));
        }

        [Fact]
        public void AClickOnThePageReachesOnClickAndItsCancelStopsTheDefaultAction()
        {
            using var module = new TestAddonModule();
            var browser = new BrowserStandIn();
            AttachToBrowser(module, browser);
            browser.Navigate("http://127.0.0.1/page");
            module.Seen.Clear();

            var link = new LinkClick();
            Assert.False(browser.Document.Click(link));
            Assert.True(browser.Document.Click(new object()));
            Assert.Equal(new[] { "page click", "page click" }, module.Seen);
            Assert.Same(link, module.Elements[0]);

            // Leaving the page lets the sink go.
            module.DisconnectSite(false);
            Assert.True(browser.Document.Click(link));
            Assert.Equal(2, module.Seen.Count);
        }

        [Fact]
        public void ARequestHandlerChangesTheAdditionalHeaders()
        {
            using var module = new TestAddonModule();
            module.OnRequest += (sender, e) => e.AdditionalHeaders = e.AdditionalHeaders + "X-Addon: 1\r\n";
            IntPtr headers = Marshal.StringToCoTaskMemUni("Accept: */*\r\n");
            IntPtr additional = Marshal.StringToCoTaskMemAuto("Referer: http://127.0.0.1/\r\n");
            try
            {
                Assert.Equal(0, ((IHttpNegotiate3)module).BeginningTransaction("http://127.0.0.1/page", headers, 0, ref additional));
                Assert.Equal("Referer: http://127.0.0.1/\r\nX-Addon: 1\r\n", Marshal.PtrToStringUni(additional));
            }
            finally
            {
                Marshal.FreeCoTaskMem(headers);
                Marshal.FreeCoTaskMem(additional);
            }
        }

        /// <summary>
        /// What SetSite does after its window work: keeps the browser, notes the browser's version
        /// and advises the module's event sink.
        /// </summary>
        internal static void AttachToBrowser(ADXIEModule module, BrowserStandIn browser)
        {
            SetField(module, "ieObj", browser);
            SetField(module, "ieVersion", 11);
            SetField(module, "connected", true);
            module.InitEvents(browser);
        }

        internal static void SetField(ADXIEModule module, string name, object value)
        {
            typeof(ADXIEModule).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(module, value);
        }

        /// <summary>
        /// Hands a message to the WndProc of a message window that SetSite would create for the
        /// module. The window's handle is let go, not destroyed: Mono's NativeWindow.DestroyHandle
        /// takes every window for a control's and fails on this one.
        /// </summary>
        internal static void Deliver(ADXIEModule module, int message, IntPtr wParam, IntPtr lParam)
        {
            var window = new ADXIEModule.InternalMessaging(module.GetType().FullName, module);
            try
            {
                MethodInfo wndProc = typeof(ADXIEModule.InternalMessaging).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic);
                wndProc.Invoke(window, new object[] { Message.Create(window.Handle, message, wParam, lParam) });
            }
            finally
            {
                window.ReleaseHandle();
                window.Dispose();
            }
        }

        private class SupportedEventsHolder
        {
            [TypeConverter(typeof(ADXIEEventsSetConvertor))]
            public ADXIEHTMLSupportedEvents SupportedEvents { get; set; }
        }

        /// <summary>
        /// What a property grid hands a property's converter: the edited object, the property and
        /// the designer's services.
        /// </summary>
        private class GridContext : ITypeDescriptorContext
        {
            private readonly IDesignerHost host;

            public GridContext(object instance, string property, IDesignerHost host = null)
            {
                Instance = instance;
                PropertyDescriptor = TypeDescriptor.GetProperties(instance)[property];
                this.host = host;
            }

            public TypeConverter Converter => PropertyDescriptor.Converter;
            public object Instance { get; }
            public PropertyDescriptor PropertyDescriptor { get; }
            public IContainer Container => null;
            public object GetService(Type serviceType) => serviceType == typeof(IDesignerHost) ? host : null;
            public void OnComponentChanged() { }
            public bool OnComponentChanging() => true;
        }
    }

    /// <summary>
    /// A small add-on of the test's own, built as the add-ons build theirs: a command, a toolbar
    /// and a bar in InitializeComponent, and handlers that note what reached them.
    /// </summary>
    [ComVisible(true), Guid("7C0B8E0A-2F4D-4C52-9E55-4B7A1D3C6E11")]
    public class TestAddonModule : ADXIEModule
    {
        public const string CommandGuid = "{5D3E2A41-9B7C-4F0E-8A61-2C4D7E9F1B23}";
        public readonly List<string> Seen = new List<string>();
        public readonly List<object> Elements = new List<object>();
        public readonly ADXIEAdvancedBarsManager AdvancedBars;
        public readonly ADXIEMenuItem PopupItem;
        private IContainer components;

        [ComVisible(true)]
        public class TestCommands : ADXIECommandDispatcher
        {
        }

        public TestAddonModule()
        {
            components = new Container();
            var command = new ADXIECommandItem(components) { Caption = "Test", CommandGuid = CommandGuid };
            command.OnClick += (sender, htmlDoc) =>
            {
                Seen.Add("click " + ((ADXIECommandItem)sender).CommandGuid);
                Elements.Add(htmlDoc);
            };
            Commands.Add(command);
            ToolBars.Add(new ADXIEToolBarItem(components) { ToolBarType = typeof(TestToolbar).FullName, LoadAtStartup = true });
            Bars.Add(new ADXIEBarItem(components) { BarType = typeof(TestBar).FullName, LoadAtStartup = true, MenuText = "Test bar" });
            AdvancedBars = new ADXIEAdvancedBarsManager(components);
            AdvancedBars.Bars.Add(new ADXIEAdvancedBarItem(components) { BarType = typeof(TestAdvancedBar).FullName, MenuText = "Test advanced bar" });

            var contextCommand = new ADXIEContextMenuCommandItem(components) { Caption = "Test command" };
            contextCommand.OnClick += (sender, eventObject) => { Seen.Add("context click"); Elements.Add(eventObject); };
            contextCommand.OnClickEx += (sender, e) => { Seen.Add("context click ex"); Elements.Add(e.HTMLElement); };
            ContextMenu.Add(contextCommand);
            var popup = new ADXIEContextMenuPopupItem(components) { Caption = "Test popup" };
            var popupItem = new ADXIEMenuItem(components) { Caption = "Test popup item" };
            popupItem.OnClick += (sender, eventObject) => { Seen.Add("popup item click"); Elements.Add(eventObject); };
            popupItem.OnClickEx += (sender, e) => { Seen.Add("popup item click ex"); Elements.Add(e.HTMLElement); };
            popup.Items.Add(popupItem);
            ContextMenu.Add(popup);
            PopupItem = popupItem;

            var pageEvents = new ADXIEHTMLDocEvents(components) { SupportedEvents = ADXIEHTMLSupportedEvents.seDocument };
            pageEvents.OnClick += (sender, eventObject, e) =>
            {
                Seen.Add("page click");
                Elements.Add(eventObject);
                e.Cancel = eventObject is LinkClick;
            };
            BeforeNavigate2 += e =>
            {
                Seen.Add("before " + e.Url);
                e.Cancel = e.Url.EndsWith("blocked");
            };
            NavigateComplete2 += e => Seen.Add("navigated " + e.Url);
            DocumentComplete += (pDisp, url) => Seen.Add("complete " + url);
            OnSendMessage += e => Seen.Add("message " + e.Message + " " + e.WParam + " " + e.LParam);
            OnError += e =>
            {
                Seen.Add("error " + e.Exception.Message);
                e.Handled = true;
            };
        }

        public override IContainer GetContainer() => components;

        [ComRegisterFunction]
        public static void RegisterIEModule(Type t) => RegisterIEModuleInternal(t);

        [ComUnregisterFunction]
        public static void UnregisterIEModule(Type t) => UnregisterIEModuleInternal(t);
    }

    [ComVisible(true), Guid("0E4F6B2C-3A1D-4E8B-9C7F-6D5A4B3C2E10")]
    public class TestToolbar : ADXIEToolbar
    {
        public readonly List<string> Seen = new List<string>();

        public TestToolbar()
        {
            OnConnect += (sender, threadId) => Seen.Add("connect");
            OnBeforeShow += (sender, e) => Seen.Add("before show");
            DownloadBegin += () => Seen.Add("download begin");
            NavigateComplete2 += e => Seen.Add("navigated " + e.Url);
            DownloadComplete += () => Seen.Add("download complete");
            OnSendMessage += e => Seen.Add("message " + e.Message);
            Controls.Add(new ToolStrip(new ToolStripButton("Test button"), new ToolStripTextBox { Text = "http://127.0.0.1/page" }));
        }
    }

    [ComVisible(true), Guid("3B1C5D7E-9F2A-4B6C-8D0E-2F4A6C8E0B13")]
    public class TestAdvancedBar : ADXIEAdvancedBar
    {
        public TestAdvancedBar()
        {
            Title = "Test advanced bar";
            Controls.Add(new Label { Text = "Advanced bar content", Dock = DockStyle.Fill });
        }
    }

    /// <summary>
    /// The event object of a click on a link of the test's page.
    /// </summary>
    public class LinkClick
    {
    }

    /// <summary>
    /// The page the browser stand-in shows: the document, whose connection point keeps the HTML
    /// event sinks, and Click, which hands a click to them and tells whether the browser would go
    /// on with its own action. A test gives it the selection and reads the commands it was sent.
    /// </summary>
    public class DocumentStandIn : mshtml.HTMLDocument, IConnectionPointContainer, IConnectionPoint
    {
        private readonly Dictionary<int, ADXIEHTMLDocumentEvents> sinks = new Dictionary<int, ADXIEHTMLDocumentEvents>();
        private int lastCookie;

        public DocumentStandIn(BrowserStandIn browser) => parentWindow = new WindowStandIn(browser);

        public bool Click(object eventObject)
        {
            bool goOn = true;
            foreach (ADXIEHTMLDocumentEvents sink in sinks.Values.ToArray())
                goOn &= sink.onclick(eventObject);
            return goOn;
        }

        public mshtml.IHTMLWindow2 parentWindow { get; }
        public string title => "Test page";
        public string url { get; set; } = "http://127.0.0.1/page";
        public string cookie => string.Empty;
        public string readyState => "complete";
        public object Script => null;
        public mshtml.IHTMLElementCollection all => throw new NotSupportedException();
        public mshtml.IHTMLSelectionObject selection { get; set; }
        public readonly List<string> Commands = new List<string>();
        public mshtml.IHTMLFramesCollection2 frames => throw new NotSupportedException();
        public mshtml.IHTMLElement createElement(string eTag) => throw new NotSupportedException();
        public mshtml.IHTMLElement elementFromPoint(int x, int y) => throw new NotSupportedException();
        public bool execCommand(string cmdID, bool showUI, object value)
        {
            Commands.Add(cmdID);
            return true;
        }

        public mshtml.IHTMLElement documentElement => throw new NotSupportedException();
        public mshtml.IHTMLElement getElementById(string v) => throw new NotSupportedException();
        public mshtml.IHTMLElementCollection getElementsByTagName(string v) => throw new NotSupportedException();
        public object onmouseover { get; set; }
        public object onmouseout { get; set; }
        public object onmousedown { get; set; }

        public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP) => ppCP = riid == typeof(ADXIEHTMLDocumentEvents).GUID ? this : null;
        public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum) => throw new NotSupportedException();
        public void GetConnectionInterface(out Guid pIID) => pIID = typeof(ADXIEHTMLDocumentEvents).GUID;
        public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC) => ppCPC = this;
        public void EnumConnections(out IEnumConnections ppEnum) => throw new NotSupportedException();

        public void Advise(object pUnkSink, out int pdwCookie)
        {
            pdwCookie = ++lastCookie;
            sinks[pdwCookie] = (ADXIEHTMLDocumentEvents)pUnkSink;
        }

        public void Unadvise(int dwCookie) => sinks.Remove(dwCookie);
    }

    /// <summary>
    /// The page's window: its service provider leads to the browser that shows it; it keeps the
    /// scripts run in it.
    /// </summary>
    public class WindowStandIn : mshtml.IHTMLWindow2, IServiceProviderCOM, mshtml.IOmNavigator
    {
        public readonly List<string> Scripts = new List<string>();

        private readonly BrowserStandIn browser;

        public WindowStandIn(BrowserStandIn browser) => this.browser = browser;

        public int QueryService(ref Guid guidService, ref Guid riid, out object ppvObject)
        {
            ppvObject = guidService == ExplorerGUIDs.IID_IWebBrowserApp ? browser : null;
            return ppvObject == null ? unchecked((int)0x80004002) : 0;
        }

        public mshtml.IHTMLEventObj @event => null;
        public mshtml.IOmNavigator navigator => this;
        public string userAgent => "Mozilla/5.0 (Windows NT 6.1; Trident/7.0; rv:11.0) like Gecko";
        public mshtml.IHTMLLocation location => throw new NotSupportedException();
        public object execScript(string code, string language)
        {
            Scripts.Add(language + ": " + code);
            return null;
        }
    }

    [ComVisible(true), Guid("9A8B7C6D-5E4F-4A3B-8C2D-1E0F9A8B7C6D")]
    public class TestBar : ADXIEBar
    {
    }

    /// <summary>
    /// The browser's side of what SetSite connects to: its connection point keeps the advised
    /// event sinks, and Navigate fires BeforeNavigate2, then (unless cancelled) NavigateComplete2
    /// and DocumentComplete to them.
    /// </summary>
    public class BrowserStandIn : IConnectionPointContainer, IConnectionPoint
    {
        private readonly Dictionary<int, ADXIEWebBrowserEvents> sinks = new Dictionary<int, ADXIEWebBrowserEvents>();
        private int lastCookie;

        public BrowserStandIn() => Document = new DocumentStandIn(this);

        /// <summary>
        /// A browser that shows a page of the caller's own making.
        /// </summary>
        protected BrowserStandIn(Func<BrowserStandIn, DocumentStandIn> page) => Document = page(this);

        public DocumentStandIn Document { get; }
        public string LocationURL { get; private set; } = "about:blank";

        public bool Navigate(string url)
        {
            object address = url, flags = 0, target = null, postData = null, headers = null;
            bool cancel = false;
            foreach (ADXIEWebBrowserEvents sink in sinks.Values.ToArray())
                sink.BeforeNavigate2(this, ref address, ref flags, ref target, ref postData, ref headers, ref cancel);
            if (cancel)
                return false;
            LocationURL = url;
            foreach (ADXIEWebBrowserEvents sink in sinks.Values.ToArray())
                sink.DownloadBegin();
            foreach (ADXIEWebBrowserEvents sink in sinks.Values.ToArray())
                sink.NavigateComplete2(this, ref address);
            foreach (ADXIEWebBrowserEvents sink in sinks.Values.ToArray())
                sink.DownloadComplete();
            foreach (ADXIEWebBrowserEvents sink in sinks.Values.ToArray())
                sink.DocumentComplete(this, ref address);
            return true;
        }

        public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP) => ppCP = riid == typeof(ADXIEWebBrowserEvents).GUID ? this : null;
        public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum) => throw new NotSupportedException();
        public void GetConnectionInterface(out Guid pIID) => pIID = typeof(ADXIEWebBrowserEvents).GUID;
        public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC) => ppCPC = this;
        public void EnumConnections(out IEnumConnections ppEnum) => throw new NotSupportedException();

        public void Advise(object pUnkSink, out int pdwCookie)
        {
            pdwCookie = ++lastCookie;
            sinks[pdwCookie] = (ADXIEWebBrowserEvents)pUnkSink;
        }

        public void Unadvise(int dwCookie) => sinks.Remove(dwCookie);
    }

    /// <summary>
    /// The browser stand-in as Internet Explorer's browser object (SHDocVw.WebBrowser), as the
    /// add-ons' code reads it. A test's subclass gives the document it shows and keeps what it is
    /// asked to open; its events reach the add-on through the connection point, so the interface's
    /// own events do nothing.
    /// </summary>
    public class WebBrowserStandIn : BrowserStandIn, SHDocVw.WebBrowser
    {
        public WebBrowserStandIn()
        {
        }

        protected WebBrowserStandIn(Func<BrowserStandIn, DocumentStandIn> page) : base(page)
        {
        }

        protected virtual object ShownDocument => Document;
        object SHDocVw.IWebBrowser2.Document => ShownDocument;
        public string StatusText { get; set; }
        public bool Busy => false;
        public virtual void Navigate(string URL, ref object Flags, ref object TargetFrameName, ref object PostData, ref object Headers) => throw new NotSupportedException();
        public virtual void Navigate2(ref object URL, ref object Flags, ref object TargetFrameName, ref object PostData, ref object Headers) => throw new NotSupportedException();
        public virtual void ShowBrowserBar(ref object pvaClsid, ref object pvarShow, ref object pvarSize) => throw new NotSupportedException();
        public virtual void Stop() => throw new NotSupportedException();
        public void GoBack() => throw new NotSupportedException();
        event SHDocVw.DWebBrowserEvents2_DocumentCompleteEventHandler SHDocVw.DWebBrowserEvents2_Event.DocumentComplete { add { } remove { } }
        event SHDocVw.DWebBrowserEvents2_DownloadBeginEventHandler SHDocVw.DWebBrowserEvents2_Event.DownloadBegin { add { } remove { } }
        event SHDocVw.DWebBrowserEvents2_DownloadCompleteEventHandler SHDocVw.DWebBrowserEvents2_Event.DownloadComplete { add { } remove { } }
        event SHDocVw.DWebBrowserEvents2_ProgressChangeEventHandler SHDocVw.DWebBrowserEvents2_Event.ProgressChange { add { } remove { } }
        event SHDocVw.DWebBrowserEvents2_BeforeNavigate2EventHandler SHDocVw.DWebBrowserEvents2_Event.BeforeNavigate2 { add { } remove { } }
        event SHDocVw.DWebBrowserEvents2_NewWindow3EventHandler SHDocVw.DWebBrowserEvents2_Event.NewWindow3 { add { } remove { } }
        event SHDocVw.DWebBrowserEvents2_NewProcessEventHandler SHDocVw.DWebBrowserEvents2_Event.NewProcess { add { } remove { } }
    }
}
