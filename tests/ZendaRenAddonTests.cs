using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using Microsoft.Win32;
using SHDocVw;
using ZendaRen.Addon;
using ZendaRen.DataAccess;
using ZendaRen.DataModel;
using ZendaRen.UI.Controls;
using ZendaRen.UI.Forms;
using Xunit;

namespace Tests
{
    /// <summary>
    /// ZendaRen's IE add-on: its registration, and its toolbar created by the module from the
    /// toolbar item once the module is attached to a browser of the test. The data folder and the
    /// registry stand-in's home are a fresh folder for each test; message boxes are recorded and
    /// closed.
    /// </summary>
    public class ZendaRenAddonTests : IDisposable
    {
        private const string Url = "http://127.0.0.1/shop/list";
        private readonly string root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        private readonly string oldDataHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
        private readonly string oldHome = Environment.GetEnvironmentVariable("HOME");
        private readonly List<string> messages = new List<string>();
        private readonly ZendaRenBrowser browser = new ZendaRenBrowser();
        // The browser tab's window, which owns the add-on's windows.
        private readonly Form tab = new Form();
        private readonly System.Windows.Forms.Timer messageBoxCloser = new System.Windows.Forms.Timer { Interval = 200 };
        private IEModule module;

        public ZendaRenAddonTests()
        {
            Directory.CreateDirectory(root);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(root, "data"));
            Environment.SetEnvironmentVariable("HOME", root);
        }

        public void Dispose()
        {
            messageBoxCloser.Dispose();
            foreach (Form form in Open<DataScrapingForm>().Concat<Form>(Open<TracingForm>()))
                form.Close();
            tab.Dispose();
            if (module != null)
            {
                module.ToolBars[0].ToolBarObj?.Dispose();
                // The module's tray icon.
                module.GetContainer().Dispose();
                module.Dispose();
            }
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", oldDataHome);
            Environment.SetEnvironmentVariable("HOME", oldHome);
            Directory.Delete(root, true);
        }

        /// <summary>
        /// The module as IE creates it, on the browser's page; the framework then creates its
        /// toolbar from the toolbar item.
        /// </summary>
        private ToolStripSplitButton CreateToolbar()
        {
            module = new IEModule();
            FrameworkTests.AttachToBrowser(module, browser);
            typeof(ObroVik.IE.ADXIEModule).GetField("hwndTabWindow", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(module, tab.Handle);
            browser.Navigate(Url);
            FrameworkTests.Deliver(module, 11782, IntPtr.Zero, IntPtr.Zero);
            IEToolbar toolbar = Assert.IsType<IEToolbar>(module.ToolBars[0].ToolBarObj);
            return (ToolStripSplitButton)((ToolStrip)toolbar.Controls[0]).Items[0];
        }

        private static void ClickMenu(ToolStripSplitButton button, string text)
        {
            button.DropDownItems.Cast<ToolStripItem>().Single(item => item.Text == text).PerformClick();
        }

        /// <summary>
        /// Runs the message loop until the condition holds or the time is up.
        /// </summary>
        private bool Pump(Func<bool> until, int milliseconds)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!until() && watch.ElapsedMilliseconds < milliseconds)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return until();
        }

        /// <summary>
        /// From now on each message box is recorded (caption and text) and closed.
        /// </summary>
        private void CloseMessageBoxes()
        {
            messageBoxCloser.Tick += delegate
            {
                foreach (Form open in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (open.GetType().FullName.Contains("MessageBox"))
                    {
                        FieldInfo text = open.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                        messages.Add(open.Text + ": " + text?.GetValue(open));
                        open.Close();
                    }
                }
            };
            messageBoxCloser.Start();
        }

        private static T[] Open<T>() where T : Form
        {
            return Application.OpenForms.OfType<T>().Where(f => f.Visible).ToArray();
        }

        private T WaitFor<T>() where T : Form
        {
            Assert.True(Pump(() => Open<T>().Length > 0, 3000));
            Pump(() => false, 200);
            return Open<T>().Single();
        }

        [Fact]
        public void RegistrationWritesTheModuleAndElevationPolicyKeysAndUnregistrationRemovesThem()
        {
            Type type = typeof(IEModule);
            string classKey = @"Software\Classes\CLSID\" + type.GUID.ToString("B").ToUpper();
            string helper = @"Software\Microsoft\Windows\CurrentVersion\Explorer\Browser Helper Objects\" + type.GUID.ToString("B").ToUpper();
            string toolbarId = typeof(IEToolbar).GUID.ToString("B").ToUpper();
            string policies = @"SOFTWARE\Microsoft\Internet Explorer\Low Rights\ElevationPolicy\";
            var elevations = new[]
            {
                (Registry.LocalMachine, "{06054d3a-cc30-4b28-b3d0-6113fc422402}", "ZendaRen.Broker.exe"),
                (Registry.CurrentUser, "{ff1326ac-5271-442e-b7c9-69159286b835}", "ZendaRen.Broker.exe"),
                (Registry.LocalMachine, "{2d5415d5-338b-4ca1-9859-22ec3e554cd1}", "ZendaRen.Scraper.exe"),
                (Registry.CurrentUser, "{7fdfa840-1c66-47ad-a321-34e6e7738855}", "ZendaRen.Scraper.exe"),
            };
            string folder = Path.GetDirectoryName(type.Assembly.Location);
            // What regasm writes for a per-user registration before it calls the add-on's function.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(classKey))
                key.SetValue(string.Empty, type.FullName);
            try
            {
                IEModule.RegisterIEModule(type);

                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(helper))
                    Assert.Equal(type.FullName, key.GetValue(string.Empty));
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Microsoft\Internet Explorer\Toolbar"))
                    Assert.Equal(type.FullName, key.GetValue(toolbarId));
                foreach (var (hive, id, program) in elevations)
                {
                    using (RegistryKey key = hive.OpenSubKey(policies + id))
                    {
                        Assert.Equal(folder, key.GetValue("AppPath"));
                        Assert.Equal(program, key.GetValue("AppName"));
                        Assert.Equal(3, key.GetValue("Policy"));
                        Assert.Equal(RegistryValueKind.DWord, key.GetValueKind("Policy"));
                    }
                    // The programs that IE may start sit where the policy says.
                    Assert.True(File.Exists(Path.Combine(folder, program)));
                }

                IEModule.UnregisterIEModule(type);

                Assert.Null(Registry.CurrentUser.OpenSubKey(helper));
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Microsoft\Internet Explorer\Toolbar"))
                    Assert.Null(key.GetValue(toolbarId));
                foreach (var (hive, id, program) in elevations)
                    Assert.Null(hive.OpenSubKey(policies + id));
            }
            finally
            {
                Registry.CurrentUser.DeleteSubKeyTree(classKey, false);
                foreach (var (hive, id, program) in elevations)
                    hive.DeleteSubKeyTree(policies + id, false);
            }
        }

        [Fact]
        public void TheSplitButtonOpensOneWizardOnTheCurrentPageWithTheSavedLayoutOfItsHost()
        {
            SiteLayout saved = new SiteLayout { HostUrl = "127.0.0.1" };
            saved.DataTags.Add(new DataTag { FieldName = "Price" });
            SiteLayoutAccess.SaveSiteLayout(saved);
            CloseMessageBoxes();
            ToolStripSplitButton button = CreateToolbar();

            button.PerformButtonClick();
            DataScrapingForm form = WaitFor<DataScrapingForm>();
            DataWizardControl wizard = form.DataWizard;
            Assert.Same(browser, wizard.Explorer);
            Assert.Equal("Price", wizard.SharedData.SiteLayout.DataTags.Single().FieldName);
            Assert.IsType<MarkDataFieldsPage>(wizard.ActivePage);
            Assert.All(new[] { PageType.ConfirmCollectData, PageType.CollectData, PageType.ShowData, PageType.SaveData, PageType.Options, PageType.EditDataTag },
                pageType => Assert.True(wizard.ContainsPage(pageType)));
            // The page waits for the browser's page and keeps the browser from leaving it.
            Assert.True(browser.Listened);

            button.PerformButtonClick();
            Assert.Same(form, Open<DataScrapingForm>().Single());
            form.Close();
            button.PerformButtonClick();
            Assert.NotSame(form, WaitFor<DataScrapingForm>());
            Assert.Empty(messages);
        }

        [Fact]
        public void ApplicationLogOpensTheLogWindow()
        {
            Log.WriteLine("a line of the add-on's log");
            ClickMenu(CreateToolbar(), "Application Log...");
            TracingForm form = WaitFor<TracingForm>();
            Assert.Contains("a line of the add-on's log", form.Controls.Find("textBoxLog", true).Single().Text);
        }

        [Fact]
        public void ViewLastDataShowsTheAutoSavedRows()
        {
            DataPageList rows = new DataPageList();
            foreach (string name in new[] { "First", "Second" })
            {
                DataPage page = new DataPage();
                page.DataItems.Add(new DataItem { FieldName = "Name", Data = name, DataCaptureType = DataCaptureType.Text });
                rows.DataPages.Add(page);
            }
            Directory.CreateDirectory(FileSystem.DataFolder);
            File.WriteAllText(FileSystem.AutoSaveFileName, new JavaScriptSerializer().Serialize(rows));
            CloseMessageBoxes();

            ClickMenu(CreateToolbar(), "View Last Data...");
            DataWizardControl wizard = WaitFor<DataScrapingForm>().DataWizard;
            Assert.IsType<ShowDataPage>(wizard.ActivePage);
            Assert.True(wizard.ContainsPage(PageType.SaveData));
            DataGridView grid = (DataGridView)wizard.ActivePage.Controls.Find("dataGridViewPages", true).Single();
            Assert.Equal(new[] { "First", "Second" }, grid.Rows.Cast<DataGridViewRow>().Select(row => row.Cells["Name"].Value));
            Assert.Empty(messages);
        }

        [Fact]
        public void StandaloneScraperStartsTheScraperOnTheBrowsersPage()
        {
            string url = Url + "?run=" + Guid.NewGuid().ToString("N");
            ToolStripSplitButton button = CreateToolbar();
            browser.Navigate(url);
            ClickMenu(button, "Standalone Scraper");
            Process scraper = null;
            try
            {
                Assert.True(Pump(() => (scraper = FindProcess(url)) != null && File.ReadAllText(Log.FileName).Contains("Scraper: Browse " + url), 20000));
            }
            finally
            {
                scraper?.Kill();
            }
        }

        [Fact]
        public void EnterLicenseOpensTheLicensingPage()
        {
            CloseMessageBoxes();
            ClickMenu(CreateToolbar(), "Enter License...");
            DataWizardControl wizard = WaitFor<DataScrapingForm>().DataWizard;
            Assert.IsType<LicensingPage>(wizard.ActivePage);
            Assert.NotEqual("", wizard.ActivePage.Controls.Find("textBoxMachineCode", true).Single().Text);
            Assert.Empty(messages);
        }

        [Fact]
        public void AboutShowsTheVersion()
        {
            CloseMessageBoxes();
            ClickMenu(CreateToolbar(), "About ZendaRen...");
            Assert.StartsWith("ZendaRen: ZendaRen " + typeof(IEModule).Assembly.GetName().Version, Assert.Single(messages));
        }

        /// <summary>
        /// The scraper process started on the URL, if it runs.
        /// </summary>
        private static Process FindProcess(string url)
        {
            foreach (Process process in Process.GetProcesses())
            {
                string commandLine;
                try
                {
                    commandLine = File.ReadAllText("/proc/" + process.Id + "/cmdline");
                }
                catch (IOException)
                {
                    continue;
                }
                if (commandLine.Contains("ZendaRen.Scraper.exe") && commandLine.Contains(url))
                    return process;
            }
            return null;
        }
    }

    /// <summary>
    /// The test's browser as the ZendaRen wizard sees it: with Internet Explorer's WebBrowser
    /// interface, whose events the wizard's pages listen to.
    /// </summary>
    public class ZendaRenBrowser : WebBrowserStandIn, DWebBrowserEvents2_Event
    {
        public bool Listened => DocumentComplete != null && BeforeNavigate2 != null;

        public override void Navigate(string URL, ref object Flags, ref object TargetFrameName, ref object PostData, ref object Headers) => Navigate(URL);
        public override void Navigate2(ref object URL, ref object Flags, ref object TargetFrameName, ref object PostData, ref object Headers) => Navigate((string)URL);
        public override void Stop() { }

        public event DWebBrowserEvents2_DocumentCompleteEventHandler DocumentComplete;
        public event DWebBrowserEvents2_DownloadBeginEventHandler DownloadBegin;
        public event DWebBrowserEvents2_DownloadCompleteEventHandler DownloadComplete;
        public event DWebBrowserEvents2_ProgressChangeEventHandler ProgressChange;
        public event DWebBrowserEvents2_BeforeNavigate2EventHandler BeforeNavigate2;
        public event DWebBrowserEvents2_NewWindow3EventHandler NewWindow3;
        public event DWebBrowserEvents2_NewProcessEventHandler NewProcess;
    }
}
