using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using ObroVik.IE;

namespace SafeSearch
{
	/// <summary>
	/// The module that Internet Explorer loads for the SafeSearch toolbar (SafeSearch1).
	/// </summary>
	[ComVisible(true), GuidAttribute("DC9C0391-12C7-4FE1-9578-BA9CB5F5041B")]
	public class IEModule : ObroVik.IE.ADXIEModule
	{
		private System.ComponentModel.IContainer components;
		private ObroVik.IE.ADXIEToolBarItem ToolBarItem1;

		public IEModule()
		{
			InitializeComponent();
		}

		public IEModule(System.ComponentModel.IContainer container)
		{
			container.Add(this);
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.ToolBarItem1 = new ObroVik.IE.ADXIEToolBarItem(this.components);
			//
			//ToolBarItem1
			//
			this.ToolBarItem1.LoadAtStartup = true;
			this.ToolBarItem1.MenuText = "SafeSearch";
			this.ToolBarItem1.Title = "SafeSearch";
			this.ToolBarItem1.ToolBarType = "SafeSearch.SafeSearch1";
			//
			//IEModule
			//
			this.ModuleName = "SafeSearch";
			this.ToolBars.Add(this.ToolBarItem1);
		}

		public override System.ComponentModel.IContainer GetContainer()
		{
			if (components == null)
				components = new System.ComponentModel.Container();
			return components;
		}

		[ComRegisterFunction()]
		public static void RegisterIEModule(Type t)
		{
			ADXIEModule.RegisterIEModuleInternal(t);
		}

		[ComUnregisterFunction()]
		public static void UnregisterIEModule(Type t)
		{
			ADXIEModule.UnregisterIEModuleInternal(t);
		}
	}
}
