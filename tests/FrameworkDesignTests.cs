using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Microsoft.Win32;
using ObroVik.IE;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The framework's design-time editors, opened as a designer opens them: the editor of the
    /// property's [Editor] attribute edits a component of a design surface, and the editor
    /// service shows its form, which the test works through its own controls.
    /// </summary>
    public class FrameworkDesignTests : IDisposable
    {
        private readonly DesignSurface surface = new DesignSurface(typeof(Form));
        private IDesignerHost Host => (IDesignerHost)surface.GetService(typeof(IDesignerHost));

        public FrameworkDesignTests()
        {
            ((IServiceContainer)surface.GetService(typeof(IServiceContainer))).AddService(typeof(INameCreationService), new NameCreation());
        }

        public void Dispose()
        {
            surface.Dispose();
            // The editor forms keep their size here.
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\ObroVik", false);
        }

        [Fact]
        public void TheCommandsEditorWritesAddedMovedAndRemovedItemsToTheCollection()
        {
            var commands = (ADXIECommands)Host.CreateComponent(typeof(ADXIECommands));
            var first = (ADXIECommandButton)Host.CreateComponent(typeof(ADXIECommandButton));
            commands.Controls.Add(first);

            Edit(commands, "Controls", form =>
            {
                TreeView tree = Find<TreeView>(form, "listBox");
                Menu.MenuItemCollection menu = tree.ContextMenu.MenuItems;
                tree.SelectedNode = tree.Nodes[0];
                menu[1].PerformClick();                       // a drop-down under the root
                tree.SelectedNode = tree.Nodes[0].Nodes[1];
                menu[3].PerformClick();                       // a menu item in the drop-down
                tree.SelectedNode = tree.Nodes[0].Nodes[1];
                Find<Button>(form, "upButton").PerformClick();
                tree.SelectedNode = tree.Nodes[0].Nodes[1];   // the first button, now second
                AnswerYes();
                menu[7].PerformClick();
                Find<Button>(form, "okButton").PerformClick();
            });

            var dropDown = Assert.IsType<ADXIECommandDropDown>(Assert.Single(commands.Controls.Cast<object>()));
            var item = Assert.IsType<ADXIEMenuItem>(Assert.Single(dropDown.Items.Cast<object>()));
            Assert.Equal(item.Site.Name, item.Caption);
            Assert.Null(first.Site);
        }

        [Fact]
        public void TheMainMenuEditorWritesMenusAndTheirItemsToTheCollection()
        {
            var mainMenu = (ADXIEMainMenu)Host.CreateComponent(typeof(ADXIEMainMenu));

            Edit(mainMenu, "Items", form =>
            {
                TreeView tree = Find<TreeView>(form, "listBox");
                Menu.MenuItemCollection menu = tree.ContextMenu.MenuItems;
                tree.SelectedNode = tree.Nodes[0];
                menu[0].PerformClick();                       // a menu of the menu bar
                tree.SelectedNode = tree.Nodes[0].Nodes[0];
                menu[2].PerformClick();                       // a menu item
                menu[3].PerformClick();                       // a separator
                menu[4].PerformClick();                       // a popup
                tree.SelectedNode = tree.Nodes[0].Nodes[0].Nodes[2];
                Find<Button>(form, "upButton").PerformClick();
                tree.SelectedNode = tree.Nodes[0].Nodes[0].Nodes[0];
                AnswerYes();
                menu[6].PerformClick();
                Find<Button>(form, "okButton").PerformClick();
            });

            ADXIEMainMenuItem menuBarItem = Assert.Single(mainMenu.Items.Cast<ADXIEMainMenuItem>());
            Assert.Collection(menuBarItem.Items.Cast<object>(),
                i => Assert.Equal(((ADXIEPopupMenuItem)i).Site.Name, ((ADXIEPopupMenuItem)i).Caption),
                i => Assert.IsType<ADXIESeparatorMenuItem>(i));
        }

        [Fact]
        public void TheCommandBarEditorWritesItsControlsToTheCollection()
        {
            var commandBar = (ADXIECommandBar)Host.CreateComponent(typeof(ADXIECommandBar));

            Edit(commandBar, "Controls", form =>
            {
                TreeView tree = Find<TreeView>(form, "listBox");
                Menu.MenuItemCollection menu = tree.ContextMenu.MenuItems;
                tree.SelectedNode = tree.Nodes[0];
                menu[0].PerformClick();                       // a button
                menu[4].PerformClick();                       // a popup
                menu[6].PerformClick();                       // an advanced control
                tree.SelectedNode = tree.Nodes[0].Nodes[1];
                Find<Button>(form, "downButton").PerformClick();
                tree.SelectedNode = tree.Nodes[0].Nodes[0];
                AnswerYes();
                Find<Button>(form, "removeButton").PerformClick();
                Find<Button>(form, "okButton").PerformClick();
            });

            Assert.Collection(commandBar.Controls.Cast<object>(),
                c => Assert.IsType<ADXIECommandBarAdvancedControl>(c),
                c => Assert.IsType<ADXIECommandBarPopup>(c));
            Assert.All(commandBar.Controls.Cast<ADXIECommandBarControl>(), c => Assert.Same(commandBar.Controls, c.Collection));
        }

        [Fact]
        public void TheExtendedContextsEditorOffersTheElementsOfTheItemsContexts()
        {
            var item = (ADXIEContextMenuCommandItem)Host.CreateComponent(typeof(ADXIEContextMenuCommandItem));
            item.Contexts = ADXIEMenuContexts.mcImage | ADXIEMenuContexts.mcAnchor;
            item.ExtendedContexts = ADXIEExtendedMenuContexts.ecLink;
            string[] offered = null;

            Edit(item, "ExtendedContexts", control =>
            {
                var list = (CheckedListBox)control;
                offered = list.Items.Cast<string>().ToArray();
                Assert.Equal(new[] { "Link" }, list.CheckedItems.Cast<string>());
                list.SetItemChecked(list.Items.IndexOf("InputImage"), true);
            });

            Assert.Equal(new[] { "Anchor", "Link", "Image", "InputImage" }, offered);
            Assert.Equal(ADXIEExtendedMenuContexts.ecLink | ADXIEExtendedMenuContexts.ecInputImage, item.ExtendedContexts);
        }

        [Fact]
        public void ADesignerGivesANewItemItsNameAsItsText()
        {
            Assert.Equal("ADXIEMenuItem1", New<ADXIEMenuItem>().Caption);
            Assert.Equal("ADXIEPopupMenuItem1", New<ADXIEPopupMenuItem>().Caption);
            Assert.Equal("ADXIEContextMenuCommandItem1", New<ADXIEContextMenuCommandItem>().Caption);
            Assert.Equal("ADXIEContextMenuPopupItem1", New<ADXIEContextMenuPopupItem>().Caption);
            Assert.Equal("ADXIECommandItem1", New<ADXIECommandItem>().Caption);
            Assert.Equal("ADXIEToolBarItem1", New<ADXIEToolBarItem>().MenuText);
            Assert.Equal("ADXIEBarItem1", New<ADXIEBarItem>().MenuText);
        }

        /// <summary>
        /// A component placed on the design surface: the host creates and sites it, then its
        /// designer initializes it as new.
        /// </summary>
        private T New<T>() where T : IComponent
        {
            var component = (T)Host.CreateComponent(typeof(T));
            ((IComponentInitializer)Host.GetDesigner(component)).InitializeNewComponent(null);
            return component;
        }

        /// <summary>
        /// Opens the property's editor on the component as the property grid does; act works the
        /// form (or the drop-down control) that the editor shows.
        /// </summary>
        private void Edit(object component, string property, Action<Control> act)
        {
            PropertyDescriptor descriptor = TypeDescriptor.GetProperties(component)[property];
            var editor = (UITypeEditor)descriptor.GetEditor(typeof(UITypeEditor));
            var context = new EditorContext(Host, component, descriptor, act);
            object value = editor.EditValue(context, context, descriptor.GetValue(component));
            if (!descriptor.IsReadOnly)
                descriptor.SetValue(component, value);
        }

        private static T Find<T>(Control form, string name) where T : Control
            => (T)form.Controls.Find(name, true).Single();

        /// <summary>
        /// Answers the next message box with Yes.
        /// </summary>
        private static void AnswerYes()
        {
            var timer = new Timer { Interval = 100 };
            timer.Tick += delegate
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().FullName.Contains("MessageBox"));
                if (box == null)
                    return;
                timer.Dispose();
                box.Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == "Yes").PerformClick();
            };
            timer.Start();
        }

        /// <summary>
        /// What the property grid hands an editor: the edited component and property, the design
        /// surface's services, and the editor service that shows the form or the drop-down.
        /// </summary>
        private class EditorContext : ITypeDescriptorContext, IWindowsFormsEditorService
        {
            private readonly IDesignerHost host;
            private readonly Action<Control> act;

            public EditorContext(IDesignerHost host, object instance, PropertyDescriptor descriptor, Action<Control> act)
            {
                this.host = host;
                this.act = act;
                Instance = instance;
                PropertyDescriptor = descriptor;
            }

            public object Instance { get; }
            public PropertyDescriptor PropertyDescriptor { get; }
            public IContainer Container => host.Container;

            public object GetService(Type serviceType)
                => serviceType == typeof(IWindowsFormsEditorService) ? this : host.GetService(serviceType);

            public bool OnComponentChanging() => true;

            public void OnComponentChanged()
                => ((IComponentChangeService)host.GetService(typeof(IComponentChangeService))).OnComponentChanged(Instance, PropertyDescriptor, null, null);

            public DialogResult ShowDialog(Form dialog)
            {
                dialog.Shown += delegate { act(dialog); };
                return dialog.ShowDialog();
            }

            public void DropDownControl(Control control) => act(control);

            public void CloseDropDown() { }
        }

        /// <summary>
        /// Names a new component after its type, numbered, as the designer does.
        /// </summary>
        private class NameCreation : INameCreationService
        {
            public string CreateName(IContainer container, Type dataType)
            {
                int n = 1;
                while (container.Components[dataType.Name + n] != null)
                    n++;
                return dataType.Name + n;
            }

            public bool IsValidName(string name) => !string.IsNullOrEmpty(name);

            public void ValidateName(string name) { }
        }
    }
}
