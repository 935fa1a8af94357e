using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Click2Pop8x8;
using Microsoft.Win32;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Runs 017's tray program in this process (Program.Main on a thread of its own, as it starts) against the CTI
    /// stand-in on 127.0.0.1:23960. The client dials "ctiproxy.example", which this machine's hosts file points at
    /// 127.0.0.1 (.ci/run adds the line). The extension comes from the local extensions file of the unlocked mode.
    /// On Linux the popup's slide-in from its hidden state stops at user32 ShowWindow; tests that need the popup let that call
    /// fail (PrimePopup), after which the popup is "appearing" and later calls run the rest of the code.
    /// </summary>
    public class ClickToPopFixture : IDisposable
    {
        public const string RegistryPath = "Software\\zaltatro Virtual Office\\Click2Pop";
        public readonly CtiServer.CtiServer Cti;
        private readonly List<string> received = new List<string>();

        /// <summary>Every message the stand-in received, in order, as "first line|header|...".</summary>
        public string[] Received { get { lock (received) return received.ToArray(); } }
        public string AppData { get { return Program.AppDataPath; } }
        private Thread mainThread;

        public ClickToPopFixture()
        {
            string root = Path.Combine(Path.GetTempPath(), "c2p-" + Guid.NewGuid().ToString("N"));
            string oldConfig = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", root);
            Directory.CreateDirectory(Program.AppDataPath);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", oldConfig);
            string extensions = Path.Combine(AppData, "8x8extensions.xml");
            File.WriteAllText(extensions, "<response code=\"0\"><data><extension><P8_COMPANY_ID>acme</P8_COMPANY_ID>"
                + "<PASSWORD>pbxSecret</PASSWORD><P8_EXTN_NUMBER>1001</P8_EXTN_NUMBER><P8_VM_PSWD>4321</P8_VM_PSWD>"
                + "<PHONE>14155550100</PHONE></extension></data></response>");

            Registry.CurrentUser.DeleteSubKeyTree(RegistryPath, false);
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RegistryPath))
            {
                key.SetValue("unlocked", true);
                key.SetValue("crmUsername", "tester");
            }
            // The first run copies daemon.xml from the working folder.
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            Cti = new CtiServer.CtiServer(extensions);
            // The stand-in logs each message it receives as "<< first line | header | ...".
            Cti.Log += line => { if (line.StartsWith("<< ")) lock (received) received.Add(line.Substring(3).Replace(" | ", "|")); };
            Cti.Start();
            Start();
        }

        private void Start()
        {
            mainThread = new Thread(() => typeof(Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null));
            mainThread.SetApartmentState(ApartmentState.STA);
            mainThread.IsBackground = true;
            mainThread.Start();
            ClickToPopTests.WaitFor(() => Program.Configuration != null && Program.Configuration.IsHandleCreated);
            ClickToPopTests.WaitFor(() => { try { return ClickToPopTests.Get("/").Length > 0; } catch (WebException) { return false; } });
        }

        /// <summary>
        /// Exit ends the program for good (its message loop, the listener, the log), so the exit test runs it on a
        /// second configuration window of its own thread, and then hands the running program back what that took.
        /// </summary>
        public void ExitSecondWindow()
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RegistryPath)) key.SetValue("webPageSelectedName", "Contacts");
            ConfigurationForm second = null;
            var thread = new Thread(() =>
            {
                second = new ConfigurationForm();
                second.Show();
                Application.Run();
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            ClickToPopTests.WaitFor(() => second != null && second.IsHandleCreated);
            // Under Mono, Application.ExitThread, which the window calls once it has closed, posts its quit message to the
            // thread that first used Windows Forms, not to this one, and ends that thread's loop (the program's or a
            // test's): this window's loop is left running instead.
            second.FormClosed -= (FormClosedEventHandler)Delegate.CreateDelegate(typeof(FormClosedEventHandler), second, "ConfigurationForm_FormClosed");
            second.Invoke((Action)(() =>
            {
                ClickToPopTests.Field<TextBox>(second, "textBoxURL").Text = "http://crm.example/on-exit";
                ClickToPopTests.Field<CheckBox>(second, "checkBoxShowPopup").Checked = false;
            }));
            second.BeginInvoke((Action)(() => ClickToPopTests.Call(second, "toolStripMenuItemExit_Click", null, EventArgs.Empty)));
            ClickToPopTests.WaitFor(() => second.IsDisposed);

            new configurationFormInstance(Program.Configuration);
            typeof(HttpServer).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static)
                .SetValue(null, Activator.CreateInstance(typeof(HttpServer), true));
            typeof(Program).Assembly.GetType("Click2Pop8x8.Logger").GetField("writer", BindingFlags.NonPublic | BindingFlags.Static)
                .SetValue(null, new StreamWriter(Path.Combine(AppData, "Click2Pop8x8.log"), true) { AutoFlush = true });
        }

        public void Dispose()
        {
            // The program's threads are background threads of this process; the session ends with the stand-in.
            Cti.Stop();
        }
    }

    [Collection("Click2Pop")]
    public class ClickToPopTests
    {
        private readonly ClickToPopFixture fixture;
        private ConfigurationForm Form { get { return Program.Configuration; } }
        private Form Popup { get { return Field<Form>(Form, "popupForm"); } }

        public ClickToPopTests(ClickToPopFixture fixture)
        {
            this.fixture = fixture;
        }

        internal static string Get(string path)
        {
            using (var client = new WebClient()) return client.DownloadString("http://localhost:13001" + path);
        }

        internal static void WaitFor(Func<bool> condition)
        {
            DateTime end = DateTime.Now.AddSeconds(15);
            while (!condition())
            {
                if (DateTime.Now > end) throw new TimeoutException();
                Thread.Sleep(50);
            }
        }

        internal static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        }

        internal static object Call(object target, string name, params object[] args)
        {
            return target.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(target, args);
        }

        private T Ui<T>(Func<T> func)
        {
            return (T)Form.Invoke(func);
        }

        private void Ui(Action action)
        {
            Form.Invoke(action);
        }

        private T Control<T>(string name) where T : System.Windows.Forms.Control
        {
            return Field<T>(Form, name);
        }

        private string[] ReceivedSince(int count)
        {
            return fixture.Received.Skip(count).ToArray();
        }

        private void WaitForCti(int since, string startsWith, string contains = "")
        {
            WaitFor(() => ReceivedSince(since).Any(m => m.StartsWith(startsWith) && m.Contains(contains)));
        }

        private void LogIn()
        {
            if (CTIClient.Instance.IsLogin) return;
            Ui(() =>
            {
                Control<TextBox>("textBox8x8CrmUsername").Text = "tester";
                Control<TextBox>("textBox8x8CrmPassword").Text = "secret";
                return Call(Form, "login");
            });
            WaitFor(() => CTIClient.Instance.IsLogin && Form.Connected);
        }

        /// <summary>
        /// The popup's slide-in from hidden calls user32 ShowWindow, which Linux lacks: let that call fail here so
        /// that the popup is under way and the job's own Show runs the rest of its code.
        /// </summary>
        private void PrimePopup()
        {
            try { Form.ShowNotLoggedIn(); }
            catch (Exception e) when (e.GetBaseException() is EntryPointNotFoundException) { }
        }

        private string PopupLine(string name)
        {
            return Ui(() => Field<System.Windows.Forms.Control>(Popup, name).Text);
        }

        private static string ReadLog(string appData)
        {
            using (var stream = new FileStream(Path.Combine(appData, "Click2Pop8x8.log"), FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var reader = new StreamReader(stream)) return reader.ReadToEnd();
        }

        [Fact]
        public void SecondStartAsksTheFirstToShowItsWindow()
        {
            Ui(() => Form.Hide());
            typeof(Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            WaitFor(() => Ui(() => Form.Visible));
        }

        [Fact]
        public void TrayOpensTheConfigurationWhoseSettingsAreKeptOnClose()
        {
            Ui(() => Form.Hide());
            Ui(() => Call(Form, "notifyIcon1_MouseClick", null, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)));
            Assert.True(Ui(() => Form.Visible));
            Ui(() =>
            {
                Control<CheckBox>("checkBoxShowPopup").Checked = false;
                Control<ComboBox>("comboBoxOpenBrowser").SelectedIndex = 1;
                Control<CheckBox>("checkBoxCustomize").Checked = true;
                Control<TextBox>("textBoxURL").Text = "http://crm.example/kept";
                Form.Close();
            });
            // Closing by the user only hides the window; the settings go to the registry and the pages file.
            Assert.False(Ui(() => Form.Visible));
            Assert.False(Form.IsDisposed);
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(ClickToPopFixture.RegistryPath))
            {
                Assert.Equal("False", key.GetValue("showPopup").ToString());
                Assert.Equal("1", key.GetValue("openBrowserWhen").ToString());
                Assert.Equal("True", key.GetValue("customize").ToString());
                Assert.Equal("Contacts", key.GetValue("webPageSelectedName"));
            }
            Assert.Contains("url=\"http://crm.example/kept\"", File.ReadAllText(Path.Combine(fixture.AppData, "customWebPages.xml")));
            Ui(() => Control<CheckBox>("checkBoxCustomize").Checked = false);
        }

        [Fact]
        public void LogInAnswersTheDigestChallengeAndLogOutEndsTheSession()
        {
            if (CTIClient.Instance.IsLogin) Ui(() => Form.logout());
            int since = fixture.Received.Length;
            LogIn();
            Assert.Matches(@"^CTILOGIN \d+ CTI/1.0 TCP\|X: acme\|O: 1001\|AT: cti@click2pop/", ReceivedSince(since)[0]);
            Assert.Matches(@"^CTILOGIN \d+ CTI/1.0 TCP\|X: acme\|O: 1001\|A: digest=[0-9a-f]{32},nonce=", ReceivedSince(since)[1]);
            Assert.Equal("Logged in to extension 1001", Ui(() => Field<ToolStripStatusLabel>(Form, "toolStripStatusLabel1").Text));
            Assert.Equal("Log Out", Ui(() => Control<Button>("buttonLoginLogout").Text));

            since = fixture.Received.Length;
            Ui(() => Call(Form, "buttonLoginLogout_Click", null, EventArgs.Empty));
            WaitForCti(since, "CTILOGOUT ");
            Assert.False(CTIClient.Instance.IsLogin);
            Assert.Equal("Log In", Ui(() => Control<Button>("buttonLoginLogout").Text));
        }

        [Fact]
        public void IncomingCallPopsUpAndOpensTheChosenPageWithNumberAndName()
        {
            LogIn();
            Ui(() =>
            {
                Control<CheckBox>("checkBoxCustomize").Checked = false;
                Control<ComboBox>("comboBoxWebPage").SelectedIndex = 0;
                Control<TextBox>("textBoxCallerNumber").Text = "[callerNumber]";
                Control<TextBox>("textBoxCallerName").Text = "[callerName]";
                Control<CheckBox>("checkBoxShowPopup").Checked = true;
                Control<CheckBox>("checkBoxOpenBrowser").Checked = true;
                Control<ComboBox>("comboBoxOpenBrowser").SelectedIndex = 1;
            });
            PrimePopup();
            int since = fixture.Received.Length;
            string callId = fixture.Cti.Command("ring 14155550123 Jane Doe");
            WaitForCti(since, "CTI/1.0 200 TCP|R: ", " NOTIFY");
            Assert.Equal("Incoming call from 4155550123", PopupLine("labelLine1"));
            Assert.Equal("Jane Doe", PopupLine("labelLine2"));
            Assert.Equal("http://crm.example/contacts?phone=4155550123&name=Jane+Doe", Ui(() => Field<LinkLabel>(Popup, "linkLabelLine3").Tag));
            fixture.Cti.Command("hangup " + callId);

            // With the desktop alert off the page still opens: Process.Start on that URL, which finds no browser
            // here and is logged.
            Ui(() => Control<CheckBox>("checkBoxShowPopup").Checked = false);
            int logLength = ReadLog(fixture.AppData).Length;
            since = fixture.Received.Length;
            callId = fixture.Cti.Command("ring 5550142 Bob");
            WaitForCti(since, "CTI/1.0 200 TCP|R: ", " NOTIFY");
            string log = ReadLog(fixture.AppData).Substring(logLength);
            Assert.Contains("System.Diagnostics.Process.Start", log);
            Assert.Contains("ConfigurationForm.ShowInboundCallMethod", log);
            fixture.Cti.Command("hangup " + callId);
        }

        [Fact]
        public void ClickToDialPlacesTheCallAndABusyLineContinuesOrCancels()
        {
            LogIn();
            PrimePopup();
            int since = fixture.Received.Length;
            Assert.Contains("Calling...", Get("/click2dial/(415) 555-0100/0.123"));
            WaitForCti(since, "CLICK2CALL ", "|SP: 4155550100|");
            WaitFor(() => CTIClient.Instance.c2dCallId != "");
            string firstCall = CTIClient.Instance.c2dCallId;
            Assert.Equal("Calling 4155550100", PopupLine("labelLine1"));

            // A second number while the line is busy asks first; Continue drops the call and then dials.
            Assert.Equal("{\"message\":\"\"}", Get("/makeCall/555 0199/0.5"));
            Assert.Equal("A call is already in progress.", PopupLine("labelLine1"));
            since = fixture.Received.Length;
            Ui(() =>
            {
                Call(Popup, "buttonNewCall_Click", null, EventArgs.Empty);
                PrimePopup();
            });
            WaitForCti(since, "DROPCALL ", "|I: " + firstCall + "|");
            WaitForCti(since, "CLICK2CALL ", "|SP: 5550199|");
            WaitFor(() => CTIClient.Instance.c2dCallId != "" && CTIClient.Instance.c2dCallId != firstCall);
            string secondCall = CTIClient.Instance.c2dCallId;

            since = fixture.Received.Length;
            Ui(() => Call(Popup, "buttonCancelCall_Click", null, EventArgs.Empty));
            WaitForCti(since, "DROPCALL ", "|I: " + secondCall + "|");
            WaitFor(() => CTIClient.Instance.c2dCallId == "");
            Assert.DoesNotContain(ReceivedSince(since), m => m.StartsWith("CLICK2CALL "));
        }

        [Fact]
        public void PollAnswersListTheRingingCalls()
        {
            LogIn();
            Ui(() => Control<CheckBox>("checkBoxShowPopup").Checked = false);
            Ui(() => Control<CheckBox>("checkBoxOpenBrowser").Checked = false);
            WaitFor(() => Get("/poll") == "<messages></messages>");
            int since = fixture.Received.Length;
            string callId = fixture.Cti.Command("ring 4155550177 Ann Lee");
            WaitForCti(since, "CTI/1.0 200 TCP|R: ", " NOTIFY");

            Assert.Equal("<messages><message id=\"" + callId + "\">4155550177</message></messages>", Get("/poll"));
            Assert.Matches("^\\[\\{\"createTime\":\"[^\"]+\",\"id\":\"" + callId + "\",\"phone\":\"4155550177\",\"name\":\"Ann Lee\"\\}\\]$", Get("/poll1"));
            string inbound = "\"" + callId + "\":{\"callId\":\"" + callId + "\",\"direction\":\"INCOMING\",\"callState\":\"RINGING\"}";
            Assert.Contains(inbound, Get("/getInbound"));
            Assert.Matches("^jsonp\\(\\{.*" + inbound + ".*\\}\\)$", Get("/getInbound?jsonp"));

            // Queued calls expire after three seconds; a hung-up call leaves the status list.
            fixture.Cti.Command("hangup " + callId);
            WaitFor(() => !Get("/getInbound").Contains(callId));
            Thread.Sleep(3100);
            Assert.Equal("<messages></messages>", Get("/poll"));
            Assert.Equal("[]", Get("/poll1"));
        }

        [Fact]
        public void SessionAnswersLogInOutAndDropCalls()
        {
            if (CTIClient.Instance.IsLogin) Ui(() => Form.logout());
            Assert.Equal("<h4>HTTPS Activated</h4>", Get("/"));
            Assert.Equal("{\"message\":\"False\"}", Get("/isLogin"));
            Assert.Equal("{\"message\":\"Ok\"}", Get("/login/tester/secret"));
            WaitFor(() => CTIClient.Instance.IsLogin);
            Assert.Equal("{\"message\":\"True\"}", Get("/isLogin"));

            int since = fixture.Received.Length;
            Assert.Equal("{\"message\":\"Success\"}", Get("/dropCall/C77"));
            WaitForCti(since, "DROPCALL ", "|I: C77|");

            since = fixture.Received.Length;
            Assert.Equal("{\"message\":\"False\"}", Get("/logOut"));
            WaitForCti(since, "CTILOGOUT ");
        }

        [Fact]
        public void PageTemplatesAreKeptInTheCustomPagesFileAndReset()
        {
            string pagesFile = Path.Combine(fixture.AppData, "customWebPages.xml");
            Ui(() =>
            {
                Control<CheckBox>("checkBoxCustomize").Checked = true;
                Control<TextBox>("textBoxURL").Text = "crm.example/find?n={num}&who={who}";
                Control<TextBox>("textBoxCallerNumber").Text = "{num}";
                Control<TextBox>("textBoxCallerName").Text = "{who}";
                Call(Form, "comboBoxWebPage_SelectedIndexChanged", null, EventArgs.Empty);
            });
            Assert.Contains("<webPage name=\"Contacts\" url=\"crm.example/find?n={num}&amp;who={who}\" callerName=\"{who}\" callerNumber=\"{num}\" />",
                File.ReadAllText(pagesFile));
            Assert.Equal("{num}", Ui(() => Control<TextBox>("textBoxCallerNumber").Text));

            Ui(() => Call(Form, "buttonReset_Click", null, EventArgs.Empty));
            Assert.Equal("http://crm.example/contacts?phone=[callerNumber]&name=[callerName]", Ui(() => Control<TextBox>("textBoxURL").Text));
            Assert.Equal("[callerName]", Ui(() => Control<TextBox>("textBoxCallerName").Text));
            Ui(() => Control<CheckBox>("checkBoxCustomize").Checked = false);
            Assert.Contains("url=\"http://crm.example/contacts?phone=[callerNumber]&amp;name=[callerName]\"", File.ReadAllText(pagesFile));
        }

        [Fact]
        public void UpdateCheckFallsBackToDaemonXml()
        {
            // updates.example answers nothing on this machine, so the check reads the daemon.xml the program keeps.
            var info = Utilities.CheckForUpdate();
            Assert.False(info.UpdateRequired);
            Assert.Equal(24 * 3600000, info.MillisecondsTimeout);
            Assert.Equal("Contacts", Assert.Single(info.WebPages).Name);
        }

        [Fact]
        public void UnlockCodeTogglesTheNetworkChoice()
        {
            if (CTIClient.Instance.IsLogin) Ui(() => Form.logout());
            bool Toggle() => Ui(() =>
            {
                Control<TextBox>("textBox8x8CrmUsername").Text = "!**88!**";
                Control<TextBox>("textBox8x8CrmPassword").Text = "admin123";
                return (bool)Call(Form, "login");
            });
            Assert.True(Form.Unlocked);
            Assert.False(Toggle());
            Assert.False(Form.Unlocked);
            Assert.False(Ui(() => Control<ComboBox>("comboBoxNetwork").Visible));
            Assert.False(Toggle());
            Assert.True(Form.Unlocked);
            Assert.True(Ui(() => Control<ComboBox>("comboBoxNetwork").Visible));
            Assert.Equal(0, Ui(() => Control<ComboBox>("comboBoxNetwork").SelectedIndex));
        }

        [Fact]
        public void ExitSavesTheSettingsAndLogsOut()
        {
            LogIn();
            int since = fixture.Received.Length;
            fixture.ExitSecondWindow();
            WaitForCti(since, "CTILOGOUT ");
            Assert.False(CTIClient.Instance.IsLogin);
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(ClickToPopFixture.RegistryPath))
            {
                Assert.Equal("False", key.GetValue("showPopup").ToString());
            }
            Assert.Contains("url=\"http://crm.example/on-exit\"", File.ReadAllText(Path.Combine(fixture.AppData, "customWebPages.xml")));
        }
    }
}
