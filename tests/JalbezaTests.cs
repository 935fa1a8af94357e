using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Jalbeza.IEsplit;
using ObroVik.IE;
using Xunit;

namespace Tests
{
    /// <summary>
    /// 019's add-on as Internet Explorer runs it: the module attached to a browser of the test's own
    /// and its advanced bar (the second pane) created by the bars manager and put into a window that
    /// stands for the tab's. The toolbar (IEStools) cannot be created here: its tool strip loads
    /// UxTheme through kernel32 in its constructor. The tests call the module's members that the
    /// toolbar's buttons call.
    /// </summary>
    public class JalbezaTests : IDisposable
    {
        private readonly List<Tab> tabs = new List<Tab>();

        public JalbezaTests()
        {
            NewSession();
        }

        public void Dispose()
        {
            tabs.ForEach(tab => tab.Dispose());
            NewSession();
            File.Delete(Path.Combine(Path.GetTempPath(), "ADXIESharedMemory.IESplitProOptionPage"));
            CyviVanTests.DeleteOptionsFolder("IESplitProOptionPage");
            Assert.All(tabs, tab => Assert.Empty(tab.Errors));
        }

        /// <summary>
        /// What a new browser process starts with: no options read yet.
        /// </summary>
        private static void NewSession()
        {
            typeof(GlobalData).GetField("instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        }

        private Tab Open()
        {
            var tab = new Tab();
            tabs.Add(tab);
            return tab;
        }

        [Fact]
        public void TheTitleBarAndHotKeyOptionsAreSavedAndTheNextSessionsPaneTakesThem()
        {
            Tab tab = Open();
            Assert.True(tab.Bar.ShowHeader);
            Assert.Equal(1, tab.Bar.get_enable_hotkey());

            // Options > Hide Title Bar.
            tab.Module.NavigationBar_HideShowHeader();
            // Options > Disable Hot Key: the toolbar's handler tells the module and saves the option.
            tab.Module.DisableHotKey();
            GlobalData.Instance.UpdateOptions(-1, 0);
            Assert.False(tab.Bar.ShowHeader);
            Assert.Equal(0, tab.Bar.get_enable_hotkey());
            string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.InternetCache), "Low", "IESplitProOptionPage", "iesplit.cfg");
            Assert.Equal(new[] { "0", "0" }, File.ReadAllLines(file));

            NewSession();
            Tab next = Open();
            Assert.False(next.Bar.ShowHeader);
            Assert.Equal(0, next.Bar.get_enable_hotkey());
        }

        [Fact]
        public void SendToMainOpensTheAddressInTheBrowser()
        {
            Tab tab = Open();
            tab.Module.NavigationBar_SendToMain(" ");
            Assert.Empty(tab.Browser.Sent);

            tab.Module.NavigationBar_SendToMain("http://127.0.0.1/page");
            Assert.StartsWith("http://127.0.0.1/page flags ", tab.Browser.Sent.Single());
        }

        [Fact]
        public void AnAddressSentToTheHiddenPaneShowsIt()
        {
            Tab tab = Open();
            ADXIEAdvancedBarItem item = tab.Manager.Bars[0];
            // The pane closed in this or another tab.
            item.Visible = false;
            Assert.False(tab.Bar.Visible);

            // The address bar's Enter or Go; the pane's browser control has no engine here.
            tab.Module.NavigateBrowser("http://127.0.0.1/page");
            Assert.True(tab.Bar.Visible);
            Assert.True(item.Visible);
        }

        /// <summary>
        /// One browser tab with the add-on: the module attached to the browser as SetSite attaches it,
        /// and the bars manager that SetSite initializes, which creates the pane; a form stands for
        /// the tab's window that the pane is put into.
        /// </summary>
        private sealed class Tab : IDisposable
        {
            public readonly IEModule Module = new IEModule();
            public readonly CyviVanBrowser Browser = new CyviVanBrowser();
            public readonly ADXIEAdvancedBarsManager Manager;
            public readonly IEsNavigationBar Bar;
            public readonly List<string> Errors = new List<string>();
            private readonly Form window = new Form();

            public Tab()
            {
                Module.OnError += e =>
                {
                    Errors.Add(e.Exception.ToString());
                    e.Handled = true;
                };
                FrameworkTests.AttachToBrowser(Module, Browser);
                ADXIEModule.CurrentInstance[Module.ThreadID] = Module;
                Module.FindComponents();
                Manager = Module.GetContainer().Components.OfType<ADXIEAdvancedBarsManager>().Single();
                Manager.Initialize(IntPtr.Zero, Module);
                Bar = (IEsNavigationBar)Manager.Bars[0].BarObj;
                window.Controls.Add(Bar);
                window.Show();
            }

            public void Dispose()
            {
                window.Dispose();
                Module.Dispose();
            }
        }
    }
}
