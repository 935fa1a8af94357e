using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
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
}
