using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using DevExpress.XtraTreeList;
using ObroVik.IE;
using VelveTia;
using Xunit;

namespace Tests
{
    public class VelveTiaTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "VelveTiaTests." + Guid.NewGuid().ToString("N"));
        private readonly List<string> seen = new List<string>();

        public VelveTiaTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            XpoDefault.DataLayer = null;
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Opens the store in the test's folder as the module's OnConnect opens it in the user's.
        /// </summary>
        private string Connect()
        {
            string file = folder + "/Information.db";
            string connectionString = SQLiteConnectionProvider.GetConnectionString(file, "DATABASE_PASSWORD");
            XpoDefault.DataLayer = XpoDefault.GetDataLayer(connectionString, AutoCreateOption.DatabaseAndSchema);
            return file;
        }

        private static List<T> Stored<T>() where T : XPObject
        {
            return new XPCollection { ObjectType = typeof(T) }.Cast<T>().ToList();
        }

        [Fact]
        public void EachPersistentClassSavesAndLoadsEveryMember()
        {
            string file = Connect();
            Type[] classes = typeof(ProjectFeedback).Assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(XPObject))).ToArray();
            Assert.Equal(15, classes.Length);
            var written = new Dictionary<Type, Dictionary<string, object>>();
            var owner = new ProjectInformation { ProjectName = "Owner" };
            foreach (Type type in classes)
            {
                var obj = (XPObject)Activator.CreateInstance(type);
                var values = new Dictionary<string, object>();
                int n = 0;
                foreach (MemberInfo member in Members(type))
                {
                    Type memberType = member is FieldInfo f ? f.FieldType : ((PropertyInfo)member).PropertyType;
                    object value = memberType == typeof(string) ? member.Name + " <é & " + new string('x', 300) + ">"
                        : memberType == typeof(DateTime) ? new DateTime(2024, 5, 6, 7, 8, 9)
                        : memberType == typeof(bool) ? true
                        : memberType == typeof(ProjectInformation) ? owner
                        : typeof(XPObject).IsAssignableFrom(memberType) ? null
                        : Convert.ChangeType(++n + 0.5m, memberType);
                    SetValue(member, obj, value);
                    values[member.Name] = value;
                }
                obj.Save();
                Assert.True(obj.Oid > 0);
                written[type] = values;
            }

            // The next connect reads the file again.
            Connect();
            foreach (Type type in classes)
            {
                XPObject loaded = (XPObject)new XPCollection { ObjectType = type }.Cast<object>().Single(o => !(o is ProjectInformation p) || p.ProjectName != "Owner");
                foreach (MemberInfo member in Members(type))
                {
                    object value = member is FieldInfo f ? f.GetValue(loaded) : ((PropertyInfo)member).GetValue(loaded);
                    if (value is ProjectInformation p)
                        Assert.Equal("Owner", p.ProjectName);
                    else
                        Assert.Equal(written[type][member.Name], value);
                }
            }
            Assert.Contains("<Column Name=\"PrincipleDescription\" Type=\"System.String\" Size=\"-1\" />", File.ReadAllText(file));
            Assert.Equal(AttachFileToProject(), Stored<ProjectInformation>().Single(p => p.ProjectName == "Owner").Files.Single().FileName);
        }

        private static string AttachFileToProject() => "FileName <é & " + new string('x', 300) + ">";

        private static IEnumerable<MemberInfo> Members(Type type)
        {
            return type.GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => f.DeclaringType != typeof(XPObject)).Cast<MemberInfo>()
                .Concat(type.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanWrite && p.DeclaringType != typeof(XPObject)));
        }

        private static void SetValue(MemberInfo member, object obj, object value)
        {
            if (member is FieldInfo f)
                f.SetValue(obj, value);
            else
                ((PropertyInfo)member).SetValue(obj, value);
        }

        [Fact]
        public void NewRecordsAreNumberedOneAboveTheHighestStoredAndLoadingKeepsTheirNumber()
        {
            Connect();
            var first = new CommHolderInfo { PersonName = "First" };
            Assert.Equal(1, first.CommHolderID);
            first.Save();
            var unsaved = new CommHolderInfo();
            Assert.Equal(2, unsaved.CommHolderID);
            var second = new CommHolderInfo { PersonName = "Second" };
            Assert.Equal(2, second.CommHolderID);
            second.CommHolderID = 7;
            second.Save();

            var principle = new PrincipleInsideReference();
            principle.Save();
            var solution = new ProjectProblemSolution();
            // Saving the file saves the solution it is attached to.
            new AttachFileToProject { FileName = "notes.txt", ProjectProblemSolution = solution }.Save();
            Assert.Equal(1, principle.PrincipleID);
            Assert.Equal(1, solution.SolutionNumber);

            Connect();
            Assert.Equal(new[] { 1, 7 }, Stored<CommHolderInfo>().Select(c => c.CommHolderID).OrderBy(id => id));
            Assert.Equal(8, new CommHolderInfo().CommHolderID);
            Assert.Equal(2, new PrincipleInsideReference().PrincipleID);
            ProjectProblemSolution loaded = Stored<ProjectProblemSolution>().Single();
            Assert.Equal(1, loaded.SolutionNumber);
            Assert.Equal("notes.txt", loaded.Files.Single().FileName);
            Assert.Same(loaded, loaded.Files.Single().ProjectProblemSolution);
            Assert.Empty(Stored<PrincipleInsideReference>().Single().Files);
        }

        [Fact]
        public void TheAppliedListShowsAppliedFeedbackAndViewsAndDeletesARow()
        {
            ShowViewAndDelete(new ListOfFeedbackApplied(), "Applied", "Provided");
        }

        [Fact]
        public void TheProvidedListShowsProvidedFeedbackAndViewsAndDeletesARow()
        {
            ShowViewAndDelete(new ListOfFeedbackProvided(), "Provided", "Applied");
        }

        /// <summary>
        /// Stores two feedbacks of the list's type and one of the other, opens the list, clicks the
        /// second row, views it and deletes it, answering Yes.
        /// </summary>
        private void ShowViewAndDelete(Form list, string type, string other)
        {
            Connect();
            foreach (string name in new[] { "First", "Second" })
                new ProjectFeedback { FeedbackType = type, ApplicationName = name, CommunicationFunction = "Function " + name, FromPerson = "From " + name, ToPerson = "To " + name, FeedbackDate = "2024-05-06", FeedbackTime = "07:08", FeedbackContent = "<p>" + name + "</p>" }.Save();
            new ProjectFeedback { FeedbackType = other, ApplicationName = "Other", FromPerson = "From Other" }.Save();

            using (list)
            using (AnswerDialogs())
            {
                list.StartPosition = FormStartPosition.Manual;
                list.Location = new Point(0, 0);
                list.Show();
                var view = (ListView)((TreeList)list.Controls.Cast<Control>().Single(c => c is TreeList)).Controls[0];
                Assert.True(Pump(() => view.Items.Count == 2, 5000));
                Assert.Equal(new[] { "First", "Second" }, view.Items.Cast<ListViewItem>().Select(i => i.Text.Replace("From ", "")));
                ToolStripItem viewButton = Button(list, "View Selected Feedback");
                ToolStripItem deleteButton = Button(list, "Delete Selected Feedback");
                Assert.False(viewButton.Enabled);

                // A click on the second row's cell focuses it and enables the row commands.
                Rectangle bounds = view.Items[1].Bounds;
                Point screen = view.PointToScreen(new Point(bounds.Left + 20, bounds.Top + bounds.Height / 2));
                Process.Start("xdotool", "mousemove " + screen.X + " " + screen.Y + " click 1").WaitForExit();
                Assert.True(Pump(() => viewButton.Enabled && view.FocusedItem == view.Items[1], 5000));

                viewButton.PerformClick();
                Assert.Equal("View Feedback: " + type + " Second Function Second From Second To Second 2024-05-06 07:08 <p>Second</p>", seen.Single());

                seen.Clear();
                deleteButton.PerformClick();
                Assert.StartsWith("Delete Feedback Message", seen.Single());
                Assert.True(Pump(() => view.Items.Count == 1, 5000));
                Assert.Equal("First", view.Items[0].Text.Replace("From ", ""));
            }

            Connect();
            Assert.Equal(new[] { "First", "Other" }, Stored<ProjectFeedback>().Select(f => f.ApplicationName).OrderBy(n => n));
            Assert.DoesNotContain("Second", File.ReadAllText(folder + "/Information.db"));
        }

        private static ToolStripItem Button(Control form, string caption)
        {
            return form.Controls.Cast<Control>().Single(c => c is DevExpress.XtraBars.Ribbon.RibbonControl)
                .Controls.OfType<ToolStrip>().SelectMany(s => s.Items.Cast<ToolStripItem>()).Single(i => i.Text.Replace("\n", " ") == caption);
        }

        /// <summary>
        /// Answers the dialogs that open: a dialog of the add-on is recorded with what it shows
        /// (its read-only boxes), its empty boxes are filled with their caption and "entered", its
        /// check boxes ticked, and it is saved (or closed); a list shown modally is recorded with its
        /// rows' first cells and closed; a message box is recorded with its caption and answered Yes
        /// when it asks.
        /// </summary>
        private System.Windows.Forms.Timer AnswerDialogs()
        {
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += delegate
            {
                foreach (Form open in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (open is EntryForm)
                    {
                        TableLayoutPanel table = open.Controls.OfType<TableLayoutPanel>().Single();
                        List<Control> boxes = table.Controls.Cast<Control>().ToList();
                        seen.Add(open.Text + ": " + string.Join(" ", boxes.OfType<TextBox>().Where(t => t.ReadOnly && t.Text != "").Select(t => t.Text)));
                        for (int i = 1; i < boxes.Count; i += 2)
                        {
                            if (boxes[i] is TextBox box && !box.ReadOnly && box.Text == "")
                                box.Text = boxes[i - 1].Text + " entered";
                            else if (boxes[i] is CheckBox check)
                                check.Checked = true;
                        }
                        Control[] save = open.Controls.Find("buttonSave", true);
                        ((Button)(save.Length > 0 ? save[0] : open.Controls.Find("buttonClose", true)[0])).PerformClick();
                    }
                    else if (open.Modal && open.Controls.OfType<TreeList>().Any())
                    {
                        var view = (ListView)open.Controls.OfType<TreeList>().Single().Controls[0];
                        seen.Add(open.Text + ": " + string.Join("|", view.Items.Cast<ListViewItem>().Select(i => i.Text)));
                        open.Close();
                    }
                    else if (open.GetType().FullName.Contains("MessageBox"))
                    {
                        seen.Add(open.Text);
                        Button yes = open.Controls.OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == "Yes");
                        if (yes != null)
                            yes.PerformClick();
                        else
                            open.Close();
                    }
                }
            };
            timer.Start();
            return timer;
        }

        private static bool Pump(Func<bool> until, int milliseconds)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!until() && watch.ElapsedMilliseconds < milliseconds)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return until();
        }
    
        [Fact]
        public void TheModulesConnectRegistersTheSkinsAndAsksTheShellForTheUsersFolder()
        {
            using var module = new IEModule();
            var connect = (ADXIEConnect_EventHandler)typeof(ADXIEModule).GetField("onConnect", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(module);
            // SHGetKnownFolderPath is in shell32, which Windows alone has.
            Assert.Throws<DllNotFoundException>(() => connect(module, 1));
            var listed = new ListOfFeedbackApplied();
            Assert.Equal(System.Drawing.Color.FromArgb(207, 221, 238), list(listed).BackColor);
            listed.Dispose();

            static Control list(Form form) => form.Controls.Cast<Control>().Single(c => c is DevExpress.XtraBars.Ribbon.RibbonControl);
        }

        /// <summary>
        /// The module as the framework creates it, on the test's browser, whose page has the
        /// selection; the store in the test's folder, as OnConnect opens it.
        /// </summary>
        private IEModule Attach(BrowserStandIn browser, string text, string html)
        {
            Connect();
            InformationHelper.InformationDirectory = folder;
            var module = new IEModule();
            FrameworkTests.AttachToBrowser(module, browser);
            browser.Document.selection = new SelectionStandIn(text, html);
            return module;
        }

        private static void ClickContextItem(IEModule module, int index)
        {
            var popup = (ADXIEContextMenuPopupItem)module.ContextMenu[1];
            var active = (System.Collections.SortedList)typeof(ADXIEModule).GetField("activeContextMenuItems", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(module);
            active[0x7100u + (uint)index] = popup.Items[index];
            FrameworkTests.Deliver(module, 11820, (IntPtr)(0x7100 + index), IntPtr.Zero);
        }

        [Fact]
        public void EachContextMenuCommandSavesTheSelectionAndItsDialogSavesWhatTheListsShow()
        {
            var browser = new BrowserStandIn();
            using IEModule module = Attach(browser, " Chosen text ", "<b>Chosen</b> text");
            using (AnswerDialogs())
            {
                var popup = (ADXIEContextMenuPopupItem)module.ContextMenu[1];
                for (int i = 0; i < popup.Items.Count; i++)
                    if (!(popup.Items[i] is ADXIESeparatorMenuItem))
                        ClickContextItem(module, i);
            }
            Assert.Equal(new[]
            {
                "Flag Selection for Analysis: WebPage Document Test page http://127.0.0.1/page <b>Chosen</b> text",
                "Analyze Selection: WebPage Test page http://127.0.0.1/page <b>Chosen</b> text",
                "Apply Selection as Feedback: WebPage Document Test page http://127.0.0.1/page <b>Chosen</b> text",
                "Provide Feedback with Selection: WebPage Document Test page http://127.0.0.1/page <b>Chosen</b> text",
                "Request Feedback with Selection: Webpage Document Test page http://127.0.0.1/page <b>Chosen</b> text",
                "Flag Selection for Analysis: WebPage Document Test page http://127.0.0.1/page <b>Chosen</b> text",
                "Analyze Selection: WebPage Test page http://127.0.0.1/page <b>Chosen</b> text",
            }, seen);
            Assert.Equal(new[] { "SelectAll", "SelectAll" }, browser.Document.Commands);
            Assert.Equal(2, ((SelectionStandIn)browser.Document.selection).Emptied);

            seen.Clear();
            using (AnswerDialogs())
            {
                foreach (Form list in new Form[] { new ListOfFeedbackApplied(), new ListOfFeedbackProvided(), new ListOfFeedbackRequested(), new ListOfFeedback(),
                    new ListFlaggedSelection(), new ListOfAnalysis(), new ListOfRetainedAnalysis(), new SelectionHistory() })
                    using (list)
                        list.ShowDialog();
            }
            Assert.Equal(new[]
            {
                "List of Feedback Applied: Application Name entered",
                "List of Feedback Provided: " + Environment.UserName,
                "List of Feedback Requested: Application Name entered",
                "List of Feedback: Applied|Provided|Requested",
                "List of Flagged Selection: Test page|Test page",
                "List of Analysis: Problem Name entered|Problem Name entered",
                "List of Retained Analysis: 1|2",
                "List of Selection: Flagged for Analysis|Flagged for Analysis|Analysis|Analysis|Feedback Applied|Feedback Provided|Feedback Requested",
            }, seen);
            Assert.Equal("<b>Chosen</b> text", File.ReadAllText(folder + "/DataToAnalyze.html"));

            // Analyzing a selection on another page records that page.
            browser.Document.url = "http://127.0.0.1/second";
            using (AnswerDialogs())
                ClickContextItem(module, 1);
            Connect();
            Assert.Equal("http://127.0.0.1/second", Stored<ProblemStatement>().Last().ProblemStatementIdentification);
        }

        [Fact]
        public void AContextMenuCommandWithoutASelectionExplainsWhatToSelect()
        {
            var browser = new BrowserStandIn();
            using IEModule module = Attach(browser, "  ", "<p> </p>");
            using (AnswerDialogs())
            {
                ClickContextItem(module, 0);
                ClickContextItem(module, 7);
                browser.Document.selection = null;
                ClickContextItem(module, 4);
            }
            Assert.Equal(new[] { "Text Selection Message", "Text Selection Message" }, seen);
            Assert.False(File.Exists(folder + "/DataToAnalyze.html"));
        }

        [Fact]
        public void EachToolbarEntryOpensItsDialog()
        {
            var browser = new BrowserStandIn();
            using IEModule module = Attach(browser, "Chosen text", "<i>Chosen text</i>");
            FrameworkTests.Deliver(module, 11782, IntPtr.Zero, IntPtr.Zero);
            var toolbar = Assert.IsType<ObvaDorBar>(module.ToolBars[0].ToolBarObj);
            var strip = toolbar.Controls.OfType<ToolStrip>().Single();
            using (AnswerDialogs())
            {
                foreach (ToolStripDropDownButton menu in strip.Items.OfType<ToolStripDropDownButton>())
                    foreach (ToolStripMenuItem entry in menu.DropDownItems.OfType<ToolStripMenuItem>())
                    {
                        seen.Add(menu.Text + " > " + entry.Text);
                        entry.PerformClick();
                    }
            }
            Assert.Equal(new[]
            {
                "Analysis > Analyze Selection",
                "Analyze Selection: WebPage Test page http://127.0.0.1/page <i>Chosen text</i>",
                "Analysis > Flag Selection for Analysis",
                "Flag Selection for Analysis: WebPage Document Test page http://127.0.0.1/page <i>Chosen text</i>",
                "Analysis > Analyze This Page",
                "Analyze Selection: WebPage Test page http://127.0.0.1/page <i>Chosen text</i>",
                "Analysis > Flag This Page for Analysis",
                "Flag Selection for Analysis: WebPage Document Test page http://127.0.0.1/page <i>Chosen text</i>",
                "Analysis > Selection Configuration",
                "Selection Configuration: ",
                "Feedback > Apply Selection as Feedback",
                "Apply Selection as Feedback: WebPage Document Test page http://127.0.0.1/page <i>Chosen text</i>",
                "Feedback > Provide Feedback With Selection",
                "Provide Feedback with Selection: WebPage Document Test page http://127.0.0.1/page <i>Chosen text</i>",
                "Feedback > Apply This Page as Feedback",
                "Apply Selection as Feedback: WebPage Document Test page http://127.0.0.1/page <i>Chosen text</i>",
                "Feedback > Provide Feedback With This Page",
                "Provide Feedback with Selection: WebPage Document Test page http://127.0.0.1/page <i>Chosen text</i>",
                "Feedback > Request Feedback With Selection",
                "Request Feedback with Selection: Webpage Document Test page http://127.0.0.1/page <i>Chosen text</i>",
                "Analysis History > View List of Selection",
                "List of Selection: Flagged for Analysis|Flagged for Analysis|Analysis|Analysis|Feedback Applied|Feedback Provided|Feedback Applied|Feedback Provided|Feedback Requested",
                "Analysis History > View List of Flagged Selection",
                "List of Flagged Selection: Test page|Test page",
                "Analysis History > View List of Analysis",
                "List of Analysis: Problem Name entered|Problem Name entered",
                "Analysis History > View List of Feedback",
                "List of Feedback: Applied|Provided|Applied|Provided|Requested",
                "Analysis History > View List of Retained Analysis",
                "List of Retained Analysis: 1|2",
                "Feedback History > View List of Feedback",
                "List of Feedback: Applied|Provided|Applied|Provided|Requested",
                "Feedback History > View List of Feedback Provided",
                "List of Feedback Provided: " + Environment.UserName + "|" + Environment.UserName,
                "Feedback History > View List of Feedback Applied",
                "List of Feedback Applied: Application Name entered|Application Name entered",
                "Feedback History > View List of Feedback Requested",
                "List of Feedback Requested: Application Name entered",
                "Principle > List Identified Principle",
                "List of Identified Principle: ",
                "Principle > List Interpreted Principle",
                "List of Interpreted Principle: ",
                "Principle > List Selection Related with Principle",
                "List of Selection Related with Principle: ",
                "Help > About ObvaDor Information Analysis",
                "About ObvaDor Information Analysis: VelveTia toolbar for ObvaDor 1.0.0.0 " + folder,
                "Help > Request Feedback From ObvaDor",
                "Request Feedback from ObvaDor: ",
                "Help > Communication Configuration",
                "Communication Configuration: ",
                "Help > Open Help Document",
                "Open Help Message",
            }, seen);
            Assert.Equal("Project Name entered", Stored<ProjectInformation>().Single().ProjectName);
            Assert.Equal("Person Name entered", Stored<CommunicationData>().Single().PersonName);
            Assert.Equal(new[] { "VelveTia Toolbar" }, Stored<ProjectFeedback>().Where(f => f.ToPerson == "ObvaDor").Select(f => f.ApplicationName));
        }

        /// <summary>
        /// A selection of the test's page: its text, and its HTML.
        /// </summary>
        private class SelectionStandIn : mshtml.IHTMLSelectionObject, mshtml.IHTMLTxtRange
        {
            public SelectionStandIn(string text, string htmlText)
            {
                this.text = text;
                this.htmlText = htmlText;
            }

            public int Emptied;
            public string type => "Text";
            public string text { get; }
            public string htmlText { get; }
            public object createRange() => this;
            public void empty() => Emptied++;
        }
    }
}
