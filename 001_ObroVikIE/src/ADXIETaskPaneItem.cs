using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.InteropServices;

namespace ObroVik.IE
{
	/// <summary>
	/// A task pane of the module: the type of the pane to create, the edge it docks to and its
	/// title. TaskPaneSubClass creates the pane from TaskPaneType when it initializes.
	/// </summary>
	[ToolboxItem(false), DesignTimeVisible(false)]
	[Designer("ObroVik.IE.ADXIETaskPaneItemDesigner, ObroVik.IE")]
	[ComVisible(false)]
	public sealed class ADXIETaskPaneItem : System.ComponentModel.Component
	{
		private bool disposed = false;
		private ADXIETaskPaneCollection collection = null;
		private object taskPaneObj = null;
		private string taskPaneType = string.Empty;
		private string title = string.Empty;
		private ADXIETaskPaneLayout layout = ADXIETaskPaneLayout.tplLeft;

		public ADXIETaskPaneItem(IContainer container)
		{
			container.Add(this);
		}

		public ADXIETaskPaneItem()
		{
		}

		protected override void Dispose(bool disposing)
		{
			// As with the bar items, disposing an item takes it out of its collection; the
			// collection's Clear and RemoveAt rely on it.
			if (disposing && !disposed)
			{
				disposed = true;
				if (collection != null)
					collection.Remove(this);
			}
			base.Dispose(disposing);
		}

		[Browsable(true), DefaultValue(""), Category("Add-in Express IE Task Pane"),
		Description("The type name of the task pane.")]
		public string TaskPaneType
		{
			get { lock (this) { return taskPaneType; } }
			set { lock (this) { taskPaneType = value; } }
		}

		[Browsable(true), DefaultValue(""), Category("Add-in Express IE Task Pane"), Localizable(true),
		Description("The title of the task pane.")]
		public string Title
		{
			get { lock (this) { return title; } }
			set { lock (this) { title = value; } }
		}

		[Browsable(true), DefaultValue(ADXIETaskPaneLayout.tplLeft), Category("Add-in Express IE Task Pane"),
		Description("The edge of the browser window the task pane docks to.")]
		public ADXIETaskPaneLayout Layout
		{
			get { lock (this) { return layout; } }
			set { lock (this) { layout = value; } }
		}

		/// <summary>
		/// The task pane created from TaskPaneType, or null before it is created.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object TaskPaneObj
		{
			get { lock (this) { return taskPaneObj; } }
		}

		internal void SetTaskPaneObj(ADXIETaskPane value)
		{
			lock (this) { taskPaneObj = value; }
		}

		internal void SetCollection(ADXIETaskPaneCollection value)
		{
			lock (this) { collection = value; }
		}
	}

	/// <summary>
	/// Shows the module's task pane collection in the property grid as "(Task Panes)".
	/// </summary>
	internal class ADXIETaskPaneCollectionConverter : CollectionConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(string) && value is ICollection)
				return "(Task Panes)";
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}

	/// <summary>
	/// The containers of the task panes docked to each edge of the browser window.
	/// </summary>
	internal class CTPWindowsLeft : CTPWindows
	{
	}

	internal class CTPWindowsRight : CTPWindows
	{
	}

	internal class CTPWindowsTop : CTPWindows
	{
	}

	internal class CTPWindowsBottom : CTPWindows
	{
	}

	public partial class ADXIEModule
	{
		private ADXIETaskPaneCollection taskPanes;

		/// <summary>
		/// The module's task panes.
		/// </summary>
		[Browsable(true), Category("Add-in Express IE"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ADXIETaskPaneCollection TaskPanes
		{
			get
			{
				lock (this)
				{
					if (taskPanes == null)
						taskPanes = new ADXIETaskPaneCollection(this);
					return taskPanes;
				}
			}
		}
	}
}
