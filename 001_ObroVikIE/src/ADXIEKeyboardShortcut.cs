/*
 * A component that holds one keyboard shortcut: an enabled flag, a normalized key-combination text
 * and an OnAction event. Setting ShortcutText rewrites the input into a fixed form, and DoAction
 * raises OnAction for subscribers. Neither member checks Enabled.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ObroVik.IE
{
	public delegate void ADXIEKeyboardShortcut_EventHandler(object sender);

	#region ADXIEShortcutsDesigner Component
	[OBDELIXToolBoxItem(typeof(ADXIEAdvancedBarsManager), new string[]{"Shortcut.bmp", "Shortcut-11.bmp"}), DesignTimeVisible(true), 
	ToolboxItem(false), System.Runtime.InteropServices.ComVisible(false),
	Designer("ObroVik.IE.Design.IEShortcutsDesigner, ObroVik.IE.Design")
	]
	public sealed class ADXIEKeyboardShortcut : System.ComponentModel.Component
	{
		[Description("Occurs when the user presses the shortcut key combination in the host application.")]
		public event ADXIEKeyboardShortcut_EventHandler OnAction;

		#region Private members
		private bool disposed = false;
		private bool enabled = true;
		private string shortcutText = "";
		private System.ComponentModel.Container components = null;
		#endregion

		public ADXIEKeyboardShortcut(IContainer container)
		{
			container.Add(this);			
			InitializeComponent();
		}

		public ADXIEKeyboardShortcut()
		{			
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing && !(disposed))
			{
				disposed = true;
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		private void InitializeComponent() 
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion

		#region Public members

		[Browsable(true), 
		Description("True if the keyboard shortcut is enabled."),
		DefaultValue (true)]
		public bool Enabled 
		{
			get
			{
				return this.enabled;
			}
			set
			{
				this.enabled = value;
			}
		}

		[Browsable(true), 
		Description("Returns or sets the key combination for the current instance of the shortcut component."),
		DefaultValue (""), 
		Editor("ObroVik.IE.Design.ADXIEShortcutEditor, ObroVik.IE.Design", "System.Drawing.Design.UITypeEditor, System.Drawing"), 
		Localizable(true)]
		public string ShortcutText
		{
			get
			{
				return this.shortcutText;
			}
			set
			{
				// Null becomes empty. Other input is trimmed first, and a value that is blank
				// after trimming stays empty.
				if (value != null)
				{
					this.shortcutText = value.Trim();

					if (this.shortcutText != string.Empty)
					{
						// The text is rebuilt as modifiers in the fixed order Ctrl, Shift, Alt,
						// whatever order they were typed in, followed by the key characters.
						int i;
						string keyName = string.Empty;

						i = Globals.IndexOfOBDELIXString(this.shortcutText, "CTRL");
						if (i >= 0)
						{
							keyName = keyName + "Ctrl+";
							// Only the occurrence reported by Globals.IndexOfOBDELIXString is cut
							// out. This keeps the token's letters from being copied again as key
							// characters below.
							this.shortcutText = this.shortcutText.Remove(i, "CTRL".Length);
						}

						i = Globals.IndexOfOBDELIXString(this.shortcutText, "SHIFT");
						if (i >= 0)
						{
							keyName = keyName + "Shift+";
							this.shortcutText = this.shortcutText.Remove(i, "SHIFT".Length);
						}

						i = Globals.IndexOfOBDELIXString(this.shortcutText, "ALT");
						if (i >= 0)
						{
							keyName = keyName + "Alt+";
							this.shortcutText = this.shortcutText.Remove(i, "ALT".Length);
						}

						this.shortcutText = Globals.ToUpperOBDELIXString(this.shortcutText);

						// Only letters and digits survive, so '+' and spaces are dropped. If Ctrl
						// was found and the remainder comes out as "++F5", the result is
						// "Ctrl+F5".
						for (i = 0; i < this.shortcutText.Length; i++)
						{
							if (char.IsLetterOrDigit(this.shortcutText[i]))
							{
								keyName = keyName + this.shortcutText[i];
							}
						}

						this.shortcutText = keyName;
					}
				}
				else
				{
					this.shortcutText = string.Empty;
				}
			}
		}
		#endregion

		#region Internal members

		internal void DoAction()
		{
			// With no subscribers this does nothing. Enabled is not consulted here.
			if (this.OnAction != null)
                this.OnAction(this);
		}
		#endregion
	}
	#endregion
}
