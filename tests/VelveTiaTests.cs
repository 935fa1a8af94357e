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
            Assert.Equal(14, classes.Length);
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
            var file = new AttachFileToProject { FileName = "notes.txt" };
            solution.Files.Add(file);
            solution.Save();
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
        /// Records and closes the next dialogs: a ViewFeedback with what it shows, a message box
        /// with its caption, answered Yes when it asks.
        /// </summary>
        private System.Windows.Forms.Timer AnswerDialogs()
        {
            var timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += delegate
            {
                foreach (Form open in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (open is ViewFeedback)
                    {
                        seen.Add(open.Text + ": " + string.Join(" ", open.Controls.OfType<TableLayoutPanel>().Single().Controls.OfType<TextBox>().Select(t => t.Text)));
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
    }
}
