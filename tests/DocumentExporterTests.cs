using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DocumentExporterIE;
using Microsoft.Win32;
using ObroVik.IE;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The document processor that the add-on starts (DocumentExporterIE.exe beside it) is outside
    /// code; each test puts a script in its place that writes its arguments to a file.
    /// </summary>
    public class DocumentExporterTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "DocumentExporterTests " + Guid.NewGuid().ToString("N"));
        private readonly string processor = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DocumentExporterIE.exe");
        private readonly string arguments;
        private readonly ArrayList messages = new ArrayList();
        private readonly List<System.Windows.Forms.Timer> answerers = new List<System.Windows.Forms.Timer>();

        public DocumentExporterTests()
        {
            Directory.CreateDirectory(folder);
            arguments = Path.Combine(folder, "arguments.txt");
            File.WriteAllText(processor, "#!/bin/sh\necho \"$@\" >> '" + arguments + "'\n");
            Process.Start("chmod", "+x '" + processor + "'").WaitForExit();
        }

        public void Dispose()
        {
            answerers.ForEach(timer => timer.Dispose());
            File.Delete(processor);
            Directory.Delete(folder, true);
        }

        private static IEModule Attach(QuaroRaBrowser browser)
        {
            var module = new IEModule();
            FrameworkTests.AttachToBrowser(module, browser);
            browser.Navigate("http://127.0.0.1/page");
            return module;
        }

        private static void ClickContextItem(IEModule module, ADXIEContextMenuCommandItem item)
        {
            var active = (SortedList)typeof(ADXIEModule).GetField("activeContextMenuItems", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(module);
            active[0x7001u] = item;
            FrameworkTests.Deliver(module, 11820, (IntPtr)0x7001, IntPtr.Zero);
        }

        /// <summary>
        /// The processor's command lines so far, once count of them have arrived; a test waits for
        /// each before the next export, since two processors may write in either order.
        /// </summary>
        private string[] Started(int count)
        {
            Stopwatch watch = Stopwatch.StartNew();
            string[] lines = new string[0];
            while (watch.ElapsedMilliseconds < 10000)
            {
                lines = File.Exists(arguments) ? File.ReadAllLines(arguments) : new string[0];
                if (lines.Length >= count)
                    break;
                Application.DoEvents();
                Thread.Sleep(50);
            }
            return lines;
        }

        /// <summary>
        /// Checks a "save" or "email" command line: the saved page, then the rest; the page file
        /// is the browser's page as MHT.
        /// </summary>
        private static void AssertExport(string line, string verb, string rest)
        {
            string[] parts = line.Split(' ');
            Assert.Equal(verb, parts[0]);
            Assert.Equal(rest, string.Join(" ", parts.Skip(2)));
            string page = parts[1].Replace("[WS]", " ");
            Assert.EndsWith(".mht", page);
            string mht = File.ReadAllText(page);
            File.Delete(page);
            Assert.Contains("Content-Type: multipart/related;", mht);
            Assert.Contains("Content-Location: http://127.0.0.1/page\r\n\r\n<html><body>Test page</body></html>", mht);
        }

        /// <summary>
        /// Answers the next file dialog with the path, through its file-name box and its button,
        /// and closes the message boxes, keeping their text.
        /// </summary>
        private void Answer(string path)
        {
            var timer = new System.Windows.Forms.Timer { Interval = 200 };
            answerers.Add(timer);
            timer.Tick += delegate
            {
                // Only the forms of this test's thread: other tests' windows are open beside them.
                foreach (Form open in Application.OpenForms.Cast<Form>().Where(f => !f.InvokeRequired).ToList())
                {
                    if (open.GetType().FullName.Contains("MessageBox"))
                    {
                        // Mono's message box paints its text, which it keeps in msgbox_text.
                        messages.Add(open.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(open));
                        open.Close();
                    }
                    else if (path != null && open.GetType().FullName.Contains("DialogForm"))
                    {
                        ComboBox name = open.Controls.OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown);
                        name.Text = path;
                        open.Controls.OfType<Button>().First(b => b.Text == "Save" || b.Text == "Open").PerformClick();
                        path = null;
                    }
                }
            };
            timer.Start();
        }

        [Fact]
        public void TheContextMenuSavesThePageAsTheFormatOrAddsItToAnExistingPdf()
        {
            var browser = new QuaroRaBrowser();
            using IEModule module = Attach(browser);
            string target = Path.Combine(folder, "page.docx");
            string existing = Path.Combine(folder, "existing.pdf");
            File.WriteAllText(existing, "%PDF-1.4");

            Answer(target);
            ClickContextItem(module, module.ContextDOCX);
            Started(1);
            Answer(existing);
            ClickContextItem(module, module.AdxieContextMenuCommandItem2);

            string[] started = Started(2);
            Assert.Equal(2, started.Length);
            AssertExport(started[0], "save", "16 " + target.Replace(" ", "[WS]") + " False Test[WS]page");
            AssertExport(started[1], "save", "17 " + existing.Replace(" ", "[WS]") + " True Test[WS]page");
            Assert.Empty(messages);
        }

        [Fact]
        public void TheToolbarSavesEmailsAndGoesHome()
        {
            var browser = new QuaroRaBrowser();
            using IEModule module = Attach(browser);
            FrameworkTests.Deliver(module, 11782, IntPtr.Zero, IntPtr.Zero);
            var toolbar = Assert.IsType<DEIE>(module.ToolBars[0].ToolBarObj);
            string target = Path.Combine(folder, "page.pdf");
            MethodInfo buttonClick = typeof(ToolStripSplitButton).GetMethod("OnButtonClick", BindingFlags.Instance | BindingFlags.NonPublic);

            Answer(target);
            buttonClick.Invoke(toolbar.tbSave, new object[] { EventArgs.Empty });
            Started(1);
            toolbar.EmailAsRTFToolStripMenuItem.PerformClick();

            string[] started = Started(2);
            Assert.Equal(2, started.Length);
            AssertExport(started[0], "save", "17 " + target.Replace(" ", "[WS]") + " False Test[WS]page");
            AssertExport(started[1], "email", "6 Test[WS]page");

            toolbar.tbHomePage.PerformClick();
            Assert.Equal("http://www.exporter-home.example/DocumentExporterIE/", browser.LocationURL);
        }

        [Fact]
        public void ExportsWaitForTheLoadedPageAndNeedTheProcessor()
        {
            var browser = new QuaroRaBrowser();
            using IEModule module = Attach(browser);

            // No dialog opens for a page that is still loading.
            browser.ReadyState = tagREADYSTATE.READYSTATE_INTERACTIVE;
            ClickContextItem(module, module.ContextPDF);

            File.Delete(processor);
            Answer(null);
            FrameworkTests.Deliver(module, 11782, IntPtr.Zero, IntPtr.Zero);
            ((DEIE)module.ToolBars[0].ToolBarObj).EmailAsODTToolStripMenuItem.PerformClick();

            Assert.Empty(Started(0));
            Assert.Contains("File 'DocumentExporterIE.exe' not found", Assert.Single(messages.Cast<string>()));
        }

        [Fact]
        public void TheSettingsCommandAndContextItemShowTheSettingsBar()
        {
            var browser = new QuaroRaBrowser();
            using IEModule module = Attach(browser);
            Guid group = new Guid(module.cmdSettings.CommandGuid);
            object input = null, output = null;

            ((IOleCommandTarget)module).Exec(ref group, 0, 0, ref input, ref output);
            ClickContextItem(module, module.AdxieContextMenuCommandItem1);

            string bar = typeof(DEIE_bar).GUID.ToString("B") + " True";
            Assert.Equal(new[] { bar, bar }, browser.BarsShown);
        }

        [Fact]
        public void TheSettingsBarKeepsPaperSizeAndOrientationAndStartsTheLicense()
        {
            const string key = @"Software\PeldeNor\DEIE";
            Registry.CurrentUser.DeleteSubKeyTree(key, false);
            try
            {
                using (var form = new Form())
                {
                    // Internet Explorer creates the bar from its class when the browser shows it.
                    var bar = (DEIE_bar)Activator.CreateInstance(typeof(DEIE_bar));
                    form.Controls.Add(bar);
                    form.Show();
                    Assert.Equal(new[] { "Letter", "Tabloid", "Ledger", "Legal", "Executive", "A3", "A4", "11 x 17", "10 x 14" }, bar.cboPaperSize.Items.Cast<string>());
                    Assert.Equal("Letter", bar.cboPaperSize.Text);
                    Assert.True(bar.rbPortrait.Checked);

                    bar.cboPaperSize.SelectedItem = "A4";
                    bar.rbLandscape.Checked = true;
                    bar.cmdSave.PerformClick();
                    Assert.False(bar.Visible);
                    using (RegistryKey settings = Registry.CurrentUser.OpenSubKey(key))
                    {
                        Assert.Equal("A4", settings.GetValue("PaperSize"));
                        Assert.Equal("Landscape", settings.GetValue("Orientation"));
                    }

                    var next = new DEIE_bar();
                    form.Controls.Add(next);
                    Application.DoEvents();
                    Assert.Equal("A4", next.cboPaperSize.Text);
                    Assert.True(next.rbLandscape.Checked);

                    next.cmdRegister.PerformClick();
                    Assert.Equal(new[] { "license" }, Started(1));
                }
            }
            finally
            {
                Registry.CurrentUser.DeleteSubKeyTree(@"Software\PeldeNor", false);
            }
        }

        [Fact]
        public void ExportItemsAreDisabledWhileAPageDownloads()
        {
            var browser = new QuaroRaBrowser();
            using IEModule module = Attach(browser);
            FrameworkTests.Deliver(module, 11782, IntPtr.Zero, IntPtr.Zero);
            var toolbar = (DEIE)module.ToolBars[0].ToolBarObj;
            ADXIEContextMenuCommandItem[] items = { module.ContextPDF, module.ContextXPS, module.ContextDOC, module.ContextDOCX, module.ContextRTF, module.ContextODT, module.AdxieContextMenuCommandItem1 };
            ToolStripItem[] buttons = { toolbar.tbSave, toolbar.tbForward, toolbar.SaveAsXPSToolStripMenuItem, toolbar.EmailAsODTToolStripMenuItem };
            bool[] whileLoading = null;
            module.NavigateComplete2 += e => whileLoading = items.Select(i => i.Enabled).Concat(buttons.Select(b => b.Enabled)).ToArray();

            browser.Navigate("http://127.0.0.1/page");

            Assert.All(whileLoading, Assert.False);
            Assert.All(items, i => Assert.True(i.Enabled));
            Assert.All(buttons, b => Assert.True(b.Enabled));
            Assert.True(module.AdxieContextMenuCommandItem2.Enabled);
            Assert.True(toolbar.tbHomePage.Enabled);
        }
    }
}
