using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using ZendaRen.DataAccess;
using ZendaRen.DataModel;
using ZendaRen.UI;
using ZendaRen.UI.Controls;
using ZendaRen.UI.Forms;
using Xunit;

namespace Tests
{
    /// <summary>
    /// ZendaRen's wizard under Xvfb, opened as the scraper program opens it. The data folder and
    /// the registry stand-in's home are pointed at a fresh folder for each test; file dialogs are
    /// answered through their own controls.
    /// </summary>
    public class ZendaRenUITests : IDisposable
    {
        private readonly string root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        private readonly string oldDataHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
        private readonly string oldHome = Environment.GetEnvironmentVariable("HOME");
        private readonly List<string> messages = new List<string>();
        private DataScrapingForm form;

        public ZendaRenUITests()
        {
            Directory.CreateDirectory(root);
            // Mono's file dialog opens on the desktop folder when its last folder is gone, and
            // stops on a message box when that folder does not exist either.
            Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory));
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(root, "data"));
            Environment.SetEnvironmentVariable("HOME", root);
        }

        public void Dispose()
        {
            if (form != null && !form.IsDisposed)
                form.Close();
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", oldDataHome);
            Environment.SetEnvironmentVariable("HOME", oldHome);
        }

        private static readonly JavaScriptSerializer serializer = new JavaScriptSerializer { MaxJsonLength = int.MaxValue };

        private string WriteRows(int count, string image)
        {
            DataPageList list = new DataPageList();
            for (int i = 1; i <= count; i++)
            {
                DataPage page = new DataPage();
                page.DataItems.Add(new DataItem { FieldName = "Name", Data = "Row" + i.ToString("0000"), DataCaptureType = DataCaptureType.Text });
                page.DataItems.Add(new DataItem { FieldName = "Price", Data = i + ".50", DataCaptureType = DataCaptureType.Text });
                if (image != null)
                    page.DataItems.Add(new DataItem { FieldName = "Photo", Data = i == 2 ? image : "", DataCaptureType = DataCaptureType.Image });
                list.DataPages.Add(page);
            }
            string file = Path.Combine(root, "rows.json");
            File.WriteAllText(file, serializer.Serialize(list));
            return file;
        }

        private static string PngDataUri()
        {
            using (Bitmap bitmap = new Bitmap(4, 4))
            using (MemoryStream stream = new MemoryStream())
            {
                bitmap.Save(stream, ImageFormat.Png);
                return "data:image/png;base64," + Convert.ToBase64String(stream.ToArray());
            }
        }

        private DataScrapingForm Open(params string[] args)
        {
            form = Program.OpenWizard(args);
            form.Show();
            Pump(() => false, 300);
            return form;
        }

        private T FindOnPage<T>(string name) where T : Control
        {
            return (T)form.DataWizard.ActivePage.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// Runs the message loop until the condition holds or the time is up. A message box that
        /// opens meanwhile is recorded and closed.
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
        /// Answers the next file dialog with the path, through its file-name box and its button,
        /// and closes any message box, keeping its text.
        /// </summary>
        private void AnswerFileDialog(string path)
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += delegate
            {
                foreach (Form open in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (open.GetType().FullName.Contains("MessageBox"))
                    {
                        messages.Add(string.Join(" ", open.Controls.Cast<Control>().Select(c => c.Text)));
                        open.Close();
                    }
                    else if (open.GetType().FullName.Contains("DialogForm"))
                    {
                        timer.Stop();
                        ComboBox name = open.Controls.OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.Text.Contains("."));
                        name.Text = path;
                        open.Controls.OfType<Button>().First(b => b.Text == "Save" || b.Text == "Open").PerformClick();
                    }
                }
            };
            timer.Start();
        }

        private static void Click(string name, Control page)
        {
            ((Button)page.Controls.Find(name, true).Single()).PerformClick();
        }

        [Fact]
        public void WizardOpensWithItsPagesAndGoesBackThroughThem()
        {
            Open();
            DataWizardControl wizard = form.DataWizard;
            Assert.Null(wizard.ActivePage);
            Assert.Contains("(Free Edition)", form.Text);

            // As the add-on fills it.
            PageType[] all = (PageType[])Enum.GetValues(typeof(PageType));
            wizard.SharedData.CollectedData = serializer.Deserialize<DataPageList>(File.ReadAllText(WriteRows(3, null)));
            wizard.AddPages(all);
            Assert.All(all, pageType => Assert.True(wizard.ContainsPage(pageType)));

            wizard.ActivatePage(PageType.ShowData);
            Assert.True(wizard.ActivePage is ShowDataPage && wizard.ActivePage.Visible);
            Click("buttonContinue", wizard.ActivePage);
            Assert.True(wizard.ActivePage is SaveDataPage);
            // Adding more rows goes through the confirmation page.
            ((RadioButton)FindOnPage<RadioButton>("radioButtonGetMoreData")).Checked = true;
            ((CheckBox)FindOnPage<CheckBox>("checkBoxEditTags")).Checked = false;
            Click("buttonContinue", wizard.ActivePage);
            Assert.True(wizard.ActivePage is ConfirmCollectDataPage);
            Assert.Contains("3 rows", FindOnPage<Label>("labelQuestion").Text);

            wizard.GoBack(wizard.ActivePage);
            Assert.True(wizard.ActivePage is SaveDataPage);
            wizard.GoBack(wizard.ActivePage);
            Assert.True(wizard.ActivePage is ShowDataPage);
            bool closed = false;
            form.FormClosed += delegate { closed = true; };
            wizard.GoBack(wizard.ActivePage);
            Assert.True(closed);
            Assert.Empty(messages);
        }

        [Fact]
        public void ShowOpensTheSavedDataWithDeleteFilterAndImagePreview()
        {
            Open("show", WriteRows(3, PngDataUri()));
            Assert.True(form.DataWizard.ActivePage is ShowDataPage);
            DataGridView grid = FindOnPage<DataGridView>("dataGridViewPages");
            Assert.Equal(3, grid.Rows.Count);
            Assert.Equal("3", FindOnPage<Label>("labelRowCount").Text);
            Assert.False(FindOnPage<SplitContainer>("splitContainer").Panel2Collapsed);

            // The filter is applied on the timer's next tick.
            FindOnPage<TextBox>("textBoxFilter").Text = "Row0002";
            Assert.True(Pump(() => grid.Rows.Count == 1, 3000));
            FlowLayoutPanel preview = FindOnPage<FlowLayoutPanel>("picturePanel");
            Assert.True(Pump(() => preview.Controls.Count == 1, 3000));
            PictureBox shown = (PictureBox)preview.Controls[0];
            Assert.NotNull(shown.Image);

            // The delete column deletes the row and the record under it, also under a filter.
            DataGridViewColumn delete = grid.Columns["DeleteButtonColumn"];
            typeof(DataGridView).GetMethod("OnCellClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(grid, new object[] { new DataGridViewCellEventArgs(delete.Index, 0) });
            Assert.Equal(new[] { "Row0001", "Row0003" }, form.DataWizard.SharedData.CollectedData.DataPages.Select(p => p.DataItems[0].Data));
            // The preview of the row shown before is disposed with its image.
            Assert.True(shown.IsDisposed);
            FindOnPage<Button>("buttonDeleteFilter").PerformClick();
            Assert.True(Pump(() => grid.Rows.Count == 2, 3000));
            Assert.Equal(new[] { "Row0001", "Row0003" }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["Name"].Value));

            Click("buttonContinue", form.DataWizard.ActivePage);
            FindOnPage<ComboBox>("comboBoxDataFormat").SelectedValue = DataFormat.CSV_ASCII;
            FindOnPage<CheckBox>("checkBoxOpenFile").Checked = false;
            string file = Path.Combine(root, "saved.csv");
            AnswerFileDialog(file);
            Click("buttonContinue", form.DataWizard.ActivePage);
            Assert.True(Pump(() => form.IsDisposed, 10000));
            string text = File.ReadAllText(file);
            Assert.Contains("Row0001", text);
            Assert.Contains("Row0003", text);
            Assert.DoesNotContain("Row0002", text);
            Assert.Empty(messages);
        }

        [Fact]
        public void SavePageWritesThroughTheBrokerUpToTheFreeEditionsLimit()
        {
            Open("show", WriteRows(120, null));
            Click("buttonContinue", form.DataWizard.ActivePage);
            Assert.True(form.DataWizard.ActivePage is SaveDataPage);
            Assert.True(FindOnPage<Label>("labelEvaluationWarning").Visible);
            FindOnPage<ComboBox>("comboBoxDataFormat").SelectedValue = DataFormat.SQL;
            FindOnPage<TextBox>("textBoxSqlTableName").Text = "Products";
            FindOnPage<ComboBox>("comboBoxImagesLocation").SelectedValue = ImageLocation.Web;
            FindOnPage<CheckBox>("checkBoxOpenFile").Checked = false;

            string file = Path.Combine(root, "saved.sql");
            AnswerFileDialog(file);
            Click("buttonContinue", form.DataWizard.ActivePage);
            Assert.True(Pump(() => form.IsDisposed, 10000));

            string text = File.ReadAllText(file);
            Assert.Contains("Row0100", text);
            Assert.DoesNotContain("Row0101", text);
            Assert.Contains(File.ReadAllLines(Log.FileName), line => line.Contains(" Broker command: movefile|") && line.EndsWith("|" + file));
            Assert.All(text.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries), line => Assert.StartsWith("INSERT INTO [Products] (", line));
            Assert.Empty(messages);
            Assert.Equal(DataFormat.SQL, AppSettingsAccess.GetAppSettings().DataSaverSettings.DataFormat);
        }

        [Fact]
        public void OptionsPageKeepsTheSettingsAndExportsAndImportsTheFieldLayout()
        {
            Open();
            // Without a browser the wizard's host is "", and an imported layout of another host
            // would ask first.
            form.DataWizard.SharedData.SiteLayout.HostUrl = "";
            form.DataWizard.AddPages(PageType.Options);
            form.DataWizard.ActivatePage(PageType.Options);
            FindOnPage<NumericUpDown>("numericDataQuality").Value = 50;
            FindOnPage<NumericUpDown>("numericTimeoutNext").Value = 30;
            FindOnPage<CheckBox>("checkBoxAutoSave").Checked = true;
            Click("buttonSave", form.DataWizard.ActivePage);
            SiteLayout kept = form.DataWizard.SharedData.SiteLayout;
            Assert.Equal(0.5, kept.ParserSettings.MinimumDataQuality);
            Assert.Equal(30000, kept.NextPageNavigation.NavigationTimeout);
            Assert.True(kept.ParserSettings.AutoSave);

            // The page shows the kept settings again, and exports what it shows.
            form.DataWizard.ActivatePage(PageType.Options);
            Assert.Equal(50, FindOnPage<NumericUpDown>("numericDataQuality").Value);
            string file = Path.Combine(root, "layout.datatags.json");
            AnswerFileDialog(file);
            Click("buttonExport", form.DataWizard.ActivePage);
            Assert.Equal(0.5, serializer.Deserialize<SiteLayout>(File.ReadAllText(file)).ParserSettings.MinimumDataQuality);

            form.DataWizard.SharedData.SiteLayout = new SiteLayout() { HostUrl = "" };
            form.DataWizard.ActivatePage(PageType.Options);
            AnswerFileDialog(file);
            Click("buttonImport", form.DataWizard.ActivePage);
            Assert.Equal(0.5, form.DataWizard.SharedData.SiteLayout.ParserSettings.MinimumDataQuality);
            Assert.Equal(30000, form.DataWizard.SharedData.SiteLayout.NextPageNavigation.NavigationTimeout);
            Assert.Empty(messages);
        }

        [Fact]
        public void LicensingPageShowsTheMachineCodeAndRefusesACode()
        {
            Open();
            form.DataWizard.AddPages(PageType.Licensing);
            form.DataWizard.ActivatePage(PageType.Licensing);
            Assert.NotEqual("", FindOnPage<TextBox>("textBoxMachineCode").Text);
            Assert.Contains("Evaluation", FindOnPage<Label>("labelMessage").Text);

            FindOnPage<TextBox>("textBoxLicense").Text = "AAAA-BBBB-CCCC-DDDD";
            Click("buttonContinue", form.DataWizard.ActivePage);
            Assert.Contains("InvalidSignature", FindOnPage<Label>("labelMessage").Text);
            Assert.False(form.IsDisposed);
            Assert.Contains("(Free Edition)", form.Text);
            // Nothing was stored: the registry stand-in holds no licence code.
            byte[] stored = RegistryAccess.GetValueBytes("4f83c0e9-1e55-45d6-9e27-d47c7fa51c25", "40440cdf-8c31-4436-bd96-d4b0386b2a99");
            Assert.Null(stored);
            Assert.Empty(messages);
        }

        /// <summary>
        /// The task scheduler is Windows' own: here its library's type initializer fails, and its
        /// finalizer then ends the process, so the program runs as its own process, on an X
        /// display of its own where nothing of this process stands over its window, and its
        /// Schedule button is clicked through X until the program has taken the click.
        /// </summary>
        [Fact]
        public void ScheduleCommandOpensTheSchedulerPageWhichReachesTheTaskScheduler()
        {
            string layout = Path.Combine(root, "layout.json");
            File.WriteAllText(layout, serializer.Serialize(new SiteLayout { HostUrl = "shop.example" }));
            string scraper = Path.Combine(Path.GetDirectoryName(typeof(ScraperAccess).Assembly.Location), "ZendaRen.Scraper.exe");
            string log = Log.FileName;
            string script = Path.Combine(root, "schedule.sh");
            File.WriteAllText(script, "mono '" + scraper + "' Schedule '" + layout + "' &\n"
                + "window=$(timeout 20 xdotool search --sync --onlyvisible --name 'MelvoVia.*Free Edition' | head -1)\n"
                + "for i in $(seq 20); do\n"
                + "  grep -q 'Page Scheduler' '" + log + "' && xdotool mousemove --window \"$window\" 343 388 click 1\n"
                + "  sleep 1\n"
                + "  grep -q TaskScheduler.TaskService '" + log + "' && break\n"
                + "done\n"
                + "kill $!\n");
            Run("xvfb-run", "-a sh '" + script + "'");

            string text = File.ReadAllText(log);
            Assert.Contains("Page Scheduler", text);
            Assert.Contains("The type initializer for 'Microsoft.Win32.TaskScheduler.TaskService' threw an exception", text);
            string dataFolder = FileSystem.DataFolder;
            Assert.Contains("Scheduling task shop.example: " + scraper + " \"collect\" \"" + Path.Combine(dataFolder, "shop.example.layout.json") + "\" \""
                + Path.Combine(dataFolder, "shop.example.data.json") + "\"", text);
            Assert.Equal("shop.example", serializer.Deserialize<SiteLayout>(File.ReadAllText(Path.Combine(dataFolder, "shop.example.layout.json"))).HostUrl);
        }

        private static string Run(string program, string arguments)
        {
            using (Process process = Process.Start(new ProcessStartInfo(program, arguments) { UseShellExecute = false, RedirectStandardOutput = true }))
            {
                string output = process.StandardOutput.ReadToEnd().Trim();
                process.WaitForExit();
                return output;
            }
        }
    }
}
