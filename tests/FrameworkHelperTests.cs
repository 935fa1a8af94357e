using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Microsoft.Win32;
using ObroVik.IE;
using Xunit;

namespace Tests
{
    public class FrameworkHelperTests
    {
        [Fact]
        public void TheHelperReadsThePagesHtmlThroughTheDocumentsStream()
        {
            Assert.Equal("<html><body>Test page</body></html>", ADXIEHelper.GetHTMLFromDocument(new SavingDocument("<html><body>Test page</body></html>")));
            Assert.Null(ADXIEHelper.GetHTMLFromDocument(new object()));
        }

        [Fact]
        public void TheTaskPanesAreCreatedFromTheirTypeAndLeaveTheCollectionWhenDisposed()
        {
            using var module = new TestAddonModule();
            var components = new Container();
            var pane = new ADXIETaskPaneItem(components) { TaskPaneType = "ObroVik.IE.ADXIETaskPane", Layout = ADXIETaskPaneLayout.tplRight };
            var unknown = new ADXIETaskPaneItem(components) { TaskPaneType = "ObroVik.IE.NoSuchPane" };
            module.TaskPanes.Add(pane);
            module.TaskPanes.Add(unknown);
            Assert.Same(pane, module.TaskPanes.Add(pane));
            Assert.Equal(2, module.TaskPanes.Count);

            var subClass = new TaskPaneSubClass(module);
            subClass.Initialize();
            Assert.IsType<ADXIETaskPane>(pane.TaskPaneObj);
            Assert.Null(unknown.TaskPaneObj);
            Assert.Equal(1, module.TaskPanes.IndexOf("ObroVik.IE.NoSuchPane"));

            subClass.Dispose();
            Assert.True(((ADXIETaskPane)pane.TaskPaneObj).IsDisposed);
            module.TaskPanes.Clear();
            Assert.Empty(module.TaskPanes);
        }

        [Fact]
        public void TheTaskPaneEditorWritesAnAddedPaneBackToTheModule()
        {
            using var module = new TestAddonModule();
            module.TaskPanes.Add(new ADXIETaskPaneItem { TaskPaneType = "ObroVik.IE.ADXIETaskPane" });
            var editor = (UITypeEditor)TypeDescriptor.GetEditor(module.TaskPanes, typeof(UITypeEditor));
            var designer = new EditorService(module, "TaskPanes");

            editor.EditValue(designer, designer, module.TaskPanes);

            Assert.Equal("ADXIETaskPane Collection Editor", designer.Shown.Text);
            Assert.Equal(2, module.TaskPanes.Count);
            Assert.Equal("(Task Panes)", TypeDescriptor.GetConverter(module.TaskPanes).ConvertToString(module.TaskPanes));
        }

        [Fact]
        public void TheLoaderRegistersAndUnregistersAnAssemblyAndLogsIt()
        {
            string log = Path.GetTempFileName();
            string classKey = @"Software\Classes\CLSID\" + typeof(TestAddonModule).GUID.ToString("B").ToUpper();
            string bho = @"Software\Microsoft\Windows\CurrentVersion\Explorer\Browser Helper Objects\" + typeof(TestAddonModule).GUID.ToString("B").ToUpper();
            try
            {
                using var loader = new OBDELIXLoaderSupport();
                Assert.Equal(0, loader.RegistrationService_3(true, typeof(TestAddonModule).Assembly.FullName, true, false, log));
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(classKey + @"\InprocServer32"))
                    Assert.Equal(typeof(TestAddonModule).FullName, key.GetValue("Class"));
                Assert.NotNull(Registry.CurrentUser.OpenSubKey(bho));

                Assert.Equal(0, loader.RegistrationService_3(false, typeof(TestAddonModule).Assembly.FullName, true, false, log));
                Assert.Null(Registry.CurrentUser.OpenSubKey(classKey));
                Assert.Null(Registry.CurrentUser.OpenSubKey(bho));

                string text = File.ReadAllText(log);
                Assert.Contains("assembly has been registered successfully.", text);
                Assert.Contains("assembly has been unregistered successfully.", text);
                Assert.Contains("The managed unregistration process is complete with HRESULT = 0.", text);
            }
            finally
            {
                File.Delete(log);
                Registry.CurrentUser.DeleteSubKeyTree(classKey, false);
            }
        }

        /// <summary>
        /// A page that saves its HTML into the stream it is given, as the browser's document does.
        /// </summary>
        private class SavingDocument : mshtml.IHTMLDocument, IPersistStreamInit
        {
            private readonly byte[] html;

            public SavingDocument(string html) => this.html = System.Text.Encoding.UTF8.GetBytes(html);

            public object Script => null;

            public void Save(System.Runtime.InteropServices.ComTypes.IStream pStm, bool fClearDirty) => pStm.Write(html, html.Length, IntPtr.Zero);
            public void GetClassID(out Guid pClassID) => throw new NotSupportedException();
            public int IsDirty() => 1;
            public void Load(System.Runtime.InteropServices.ComTypes.IStream pStm) => throw new NotSupportedException();
            public void GetSizeMax(out long pcbSize) => throw new NotSupportedException();
            public void InitNew() => throw new NotSupportedException();
        }

        /// <summary>
        /// What the designer hands a property's editor: the edited component and property, and a
        /// dialog service that clicks Add and then OK in the editor's form.
        /// </summary>
        private class EditorService : ITypeDescriptorContext, IWindowsFormsEditorService
        {
            public EditorService(object instance, string property)
            {
                Instance = instance;
                PropertyDescriptor = TypeDescriptor.GetProperties(instance)[property];
            }

            public Form Shown { get; private set; }
            public object Instance { get; }
            public PropertyDescriptor PropertyDescriptor { get; }
            public IContainer Container => null;
            public object GetService(Type serviceType) => serviceType == typeof(IWindowsFormsEditorService) ? this : null;
            public void OnComponentChanged() { }
            public bool OnComponentChanging() => true;
            public void CloseDropDown() { }
            public void DropDownControl(Control control) { }

            public DialogResult ShowDialog(Form dialog)
            {
                Shown = dialog;
                dialog.Show();
                Application.DoEvents();
                Click(dialog, "Add");
                Click(dialog, "OK");
                DialogResult result = dialog.DialogResult;
                dialog.Close();
                return result;
            }

            private static bool Click(Control parent, string text)
            {
                foreach (Control control in parent.Controls)
                {
                    if (control is Button button && button.Text == text)
                    {
                        button.PerformClick();
                        return true;
                    }
                    if (Click(control, text))
                        return true;
                }
                return false;
            }
        }
    }
}
