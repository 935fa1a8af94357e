/*
 * Holds the settings and hosted controls of one toolbar in the browser window, and drives keyboard
 * navigation across its buttons by sending toolbar messages to the native window whose handle
 * SetHandle stores. GetNextControl turns the remembered active command id into a button index.
 * FindSelectableButton then walks the indices, using GetButtonByIndex to map each index back to a
 * control and CheckSeparator to decide whether a button that hosts a Windows Forms control can
 * take focus. SetFocus clears the remembered id so the next search starts at one end of the bar.
 * Refresh asks the object stored with the handle to redraw, then lines hosted controls up with
 * their buttons.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ObroVik.IE
{
    /// <summary>
    /// Represents a specific command bar on Internet Explorer window.
    /// </summary>
    [ToolboxBitmap(typeof(ObroVik.IE.ADXIECommandBar), "CommandBar.bmp")]
    [ComVisible(false)]
    [System.ComponentModel.DesignTimeVisible(true)]
    [System.ComponentModel.ToolboxItem(false)]
    internal class ADXIECommandBar : ADXIECustomCommandBar
    {
        /// <summary>
        /// Toolbar window messages sent to handle: the first fills a TBBUTTONINFO for a command id,
        /// the second fills the bounding RECT of a button for a command id.
        /// </summary>
        private const uint TB_GETBUTTONINFOW = 0x043F;
        private const uint TB_GETRECT = 0x0433;

        /// <summary>
        /// Object received together with the toolbar handle; Refresh calls its RefreshToolbar
        /// method by late binding, so it needs no compile-time interface.
        /// </summary>
        private object pDisp = null;
        private string menuText = String.Empty;
        private string helpText = String.Empty;
        private int height = 24;
        private ADXIEToolBarPosition position;
        private bool noGripper = false;
        /// <summary>
        /// Command id of the button that has keyboard focus; 0 means none, which makes
        /// GetNextControl start from the first or last button.
        /// </summary>
        private int activeControlId = 0;

        /// <summary>
        /// Native toolbar window that every SendMessage in this class is addressed to; stays zero
        /// until SetHandle runs.
        /// </summary>
        private IntPtr handle = IntPtr.Zero;

        /// <summary>
		/// Create an instance of ADXIECommandBar control.
		/// </summary>
		public ADXIECommandBar()
		{
			InitializeComponent();
		}
		/// <summary>
		/// Create an instance of ADXIECommandBar control and register it with the specified container.
		/// </summary>
		/// <param name="container">An object that implements IContainer and represents the container of the component.</param>
		public ADXIECommandBar(System.ComponentModel.IContainer container)
		{
            container.Add(this);
			InitializeComponent();
            
		}

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
        #region Component Designer generated code
		/// <summary>
		/// Required method for Designer support.
		/// The contents of this method may not be modified.
		/// </summary>
		private void InitializeComponent()
		{
		}
        #endregion

        #region Properties

        [Browsable(true)]
        [Description("Controls on the toolbar.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [TypeConverter("ObroVik.IE.Design.ADXIEToolbarControlCollectionConverter, ObroVik.IE.Design")]
        [Editor(typeof(ADXIECommandBarCollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public ADXIECommandBarControlCollection Controls
        {
            get { return GetControls(); }
            set { SetControls(value); }
        }
        [Browsable(true)]
        [Description("")]
        [DefaultValue("")]
        public string MenuText
        {
            // Each accessor locks on the instance, serializing access with the other locked
            // properties of this object; the simple properties below follow the same pattern.
            get { lock (this) { return menuText; } }
            set { lock (this) { menuText = value; } }
        }
        [Browsable(true)]
        [Description("")]
        [DefaultValue("")]
        public string HelpText
        {
            get { lock (this) { return helpText; } }
            set { lock (this) { helpText = value; } }
        }
        [Browsable(true)]
        [Description("")]
        [DefaultValue(24)]
        public int Height
        {
            // The initializer matches the DefaultValue attribute, so the designer writes this
            // property only when it has been changed.
            get { lock (this) { return height; } }
            set { lock (this) { height = value; } }
        }
        [Browsable(true)]
        [Description(" The position of the command bar.")]
        [DefaultValue(ADXIEToolBarPosition.tbpDefault)]
        [TypeConverter("ObroVik.IE.Design.ADXIEToolBarPositionConvertor, ObroVik.IE.Design")]
        public ADXIEToolBarPosition Position
        {
            get { lock (this) { return position; } }
            set { lock (this) { position = value; } }
        }
        [Browsable(true)]
        [Description(" If true, no gripper is shown. The gripper is used to indicate that the command bar can be 'gripped' and moved by the user.")]
        [DefaultValue(false)]
        public bool NoGripper
        {
            get { lock (this) { return noGripper; } }
            set { lock (this) { noGripper = value; } }
        }

        [Browsable(false)]
        [Description("")]
        public IntPtr Handle
        {
            // Read-only here; only SetHandle assigns the underlying field.
            get { lock (this) { return handle; } }
        }

        
        #endregion

        internal object PDisp
        {
            get { return pDisp; }
        }

        /// <summary>
        /// Must run before navigation or Refresh, which send messages to this handle and call into
        /// pDisp.
        /// </summary>
        internal void SetHandle(IntPtr hwnd, object pDisp)
        {
            this.handle = hwnd;
            this.pDisp = pDisp;
        }

        /// <summary>
        /// Resets navigation state. It forgets the active button so the next GetNextControl begins
        /// at an end of the bar. It also clears the active child of every hosted container, so
        /// CheckSeparator searches that container with no starting child. No keyboard focus is
        /// moved here.
        /// </summary>
        internal void SetFocus()
        {
            activeControlId = 0;
            for (int ix = 0; ix < this.Controls.Count; ix++)
            {
                ADXIECommandBarControl ctrl = this.Controls[ix];
                if (ctrl is ADXIECommandBarAdvancedControl)
                {
                    ADXIECommandBarAdvancedControl adv = ctrl as ADXIECommandBarAdvancedControl;
                    if (adv.Control != null &&
                        adv.Control.HasChildren &&
                        adv.Control is ContainerControl)
                    {
                        (adv.Control as ContainerControl).ActiveControl = null;
                    }
                }
            }
        }
        /// <summary>
        /// Records which button has focus, by command id; GetNextControl continues from it.
        /// </summary>
        internal void SelectControl(int id)
        {
            this.activeControlId = id;
        }
        /// <summary>
        /// Decides whether a button that hosts a Windows Forms control can take focus in the given
        /// direction. A container qualifies when another child follows its active child that way,
        /// and a control without children qualifies when it can be selected. Anything else returns
        /// false, including ordinary buttons and non-container controls that have children.
        /// </summary>
        private bool CheckSeparator(ADXIECommandBarControl control, bool forward)
        {
            if (control is ADXIECommandBarAdvancedControl)
            {
                ADXIECommandBarAdvancedControl item = control as ADXIECommandBarAdvancedControl;
                if (item.Control != null)
                {
                    if (item.Control.HasChildren)
                    {
                        if (item.Control is ContainerControl)
                        {
                            // GetNextControl walks the tab order from the current active child; a
                            // null result means focus would leave the container, so the search
                            // moves to another button.
                            if (item.Control.GetNextControl((item.Control as ContainerControl).ActiveControl, forward) != null)
                            {
                                return true;
                            }
                        }
                    }
                    else
                        if (item.Control.CanSelect)
                        {
                            return true;
                        }
                }
            }

            return false;
        }
        /// <summary>
        /// Maps a toolbar button index back to its control by asking the toolbar, for each
        /// control's command id, which index it sits at. This costs one message per control up to
        /// the match. It returns -1 and leaves control as passed when no id maps to index.
        /// </summary>
        private int GetButtonByIndex(int index, ref ADXIECommandBarControl control)
        {
            int id;
            for (int ix = 0; ix < this.Controls.Count; ix++)
            {
                id = ObroVik.IE.Win32.SendMessage(
                           handle
                         , Win32.TB_COMMANDTOINDEX
                         , (IntPtr)this.Controls[ix].Id
                         , IntPtr.Zero);
                if (id == index)
                {
                    control = this.Controls[ix];
                    return control.Id;
                }
            }

            return -1;
        }
        /// <summary>
        /// Looks for the button to focus next. It first checks the button at activeIndex: a
        /// separator-style button with children inside which CheckSeparator can still move is kept,
        /// so tabbing stays inside the hosted control. Otherwise it scans from startIndex toward
        /// maxCount (forward) or 0 (backward). It returns the first ordinary button or the first
        /// separator-style button that can take focus, or -1 if none can.
        /// </summary>
        private int FindSelectableButton(int activeIndex, int startIndex, int maxCount, bool forward, ref ADXIECommandBarControl control)
        {
            int result;
            Win32.TBBUTTONINFO btnInfo = new Win32.TBBUTTONINFO();
            // cbSize must be set before the message is sent; the mask asks only for the style
            // field, which the separator test reads.
            btnInfo.cbSize = Marshal.SizeOf(btnInfo);
            btnInfo.dwMask = Win32.TBIF_STYLE;

            result = GetButtonByIndex(activeIndex, ref control);
            // TB_GETBUTTONINFO replies -1 for an unknown id, so a negative result skips the
            // active-button check.
            if (ObroVik.IE.Win32.SendMessage(
                    handle
                  , TB_GETBUTTONINFOW
                  , (IntPtr)result
                  , ref btnInfo) >= 0)
            {
                // Only separator-style buttons are passed to CheckSeparator, which accepts just
                // those hosting a control that can take focus.
                if (((byte)(btnInfo.fsStyle & Win32.BTNS_SEP) == Win32.BTNS_SEP) &&
                     control.HasChildren)
                {
                    if (CheckSeparator(control, forward))
                    {
                        return control.Id;
                    }
                }
            }

            if (forward)
            {
                for (int ix = startIndex; ix < maxCount; ix++)
                {
                    // Cleared before each lookup so the previous index's control is not reused.
                    control = null;
                    result = GetButtonByIndex(ix, ref control);
                    if (ObroVik.IE.Win32.SendMessage(
                            handle
                          , TB_GETBUTTONINFOW
                          , (IntPtr)result
                          , ref btnInfo) >= 0)
                    {
                        if ((byte)(btnInfo.fsStyle & Win32.BTNS_SEP) == Win32.BTNS_SEP)
                        {
                            if (CheckSeparator(control, forward))
                            {
                                return control.Id;
                            }
                        }
                        else
                        {
                            // An ordinary button is taken at once and ends the scan.
                            return control.Id;
                        }
                    }
                }
            }
            else
            {
                // The backward scan ignores maxCount and stops after index 0.
                for (int ix = startIndex; ix >= 0; ix--)
                {
                    control = null;
                    result = GetButtonByIndex(ix, ref control);
                    if (ObroVik.IE.Win32.SendMessage(
                            handle
                          , TB_GETBUTTONINFOW
                          , (IntPtr)result
                          , ref btnInfo) >= 0)
                    {
                        if ((byte)(btnInfo.fsStyle & Win32.BTNS_SEP) == Win32.BTNS_SEP)
                        {
                            if (CheckSeparator(control, forward))
                            {
                                return control.Id;
                            }
                        }
                        else
                        {
                            return control.Id;
                        }
                    }
                }
            }

            return -1;
        }
        /// <summary>
        /// Finds the control that should receive focus next in the given direction, or null when
        /// none remains and focus should leave the bar.
        /// </summary>
        internal ADXIECommandBarControl GetNextControl(bool forward)
        {
            ADXIECommandBarControl control = null;

            int count = ObroVik.IE.Win32.SendMessage(handle, Win32.TB_BUTTONCOUNT, IntPtr.Zero, IntPtr.Zero);
            if (count > 0)
            {
                if (forward)
                {
                    // With nothing active, the forward search starts at index 0 and also treats
                    // index 0 as the active button.
                    if (activeControlId == 0)
                    {
                        // find next active button
                        int index = FindSelectableButton(0, 0, count, forward, ref control);
                        // Only a positive id counts as found; -1 from FindSelectableButton means
                        // no match.
                        if (index > 0) return control;
                    }
                    else
                    {
                        int idx = ObroVik.IE.Win32.SendMessage(
                                           handle
                                         , Win32.TB_COMMANDTOINDEX
                                         , (IntPtr)activeControlId
                                         , IntPtr.Zero);
                        if (idx >= 0)
                        {
                            // Example: with 5 buttons and the active one at index 2, the active
                            // button is checked first, then indices 3 and 4. An active button at
                            // index 4 gives startIndex 5, so null is returned.
                            int startIndex = idx + 1;
                            if (startIndex < count)
                            {
                                // find next active button
                                int index = FindSelectableButton(idx, startIndex, count, forward, ref control);
                                if (index > 0) return control;
                            }
                        }
                    }
                }
                else
                {
                    if (activeControlId == 0)
                    {
                        // find next active button
                        int index = FindSelectableButton(count - 1, count - 1, count, forward, ref control);
                        if (index > 0) return control;
                    }
                    else
                    {
                        int idx = ObroVik.IE.Win32.SendMessage(
                                           handle
                                         , Win32.TB_COMMANDTOINDEX
                                         , (IntPtr)activeControlId
                                         , IntPtr.Zero);
                        if (idx >= 0)
                        {
                            // Example: active at index 2 scans index 1 and then 0; active at index
                            // 0 gives -1, so null is returned.
                            int startIndex = idx - 1;
                            if (startIndex >= 0)
                            {
                                // find next active button
                                int index = FindSelectableButton(idx, startIndex, count, forward, ref control);
                                if (index > 0) return control;
                            }
                        }
                    }
                }
            }

            return null;
        }
        internal bool SelectNextControl(bool forward)
        {
            ADXIECommandBarControl control = GetNextControl(forward);

            // True only when a control was found and its own SetFocus accepted focus.
            return control == null ? false : control.SetFocus(forward);
        }

        /// <summary>
        /// Asks pDisp, by name through reflection, to rebuild the toolbar, then moves each hosted
        /// control to the horizontal extent of its button; vertical position and height are left
        /// alone. Does nothing until SetHandle has supplied pDisp.
        /// </summary>
        internal void Refresh()
        {
            if (pDisp != null)
            {
                pDisp.GetType().InvokeMember(
                    "RefreshToolbar"
                    , System.Reflection.BindingFlags.InvokeMethod
                    , null
                    , pDisp
                    , null);

                ADXIECommandBarControl ctrl;
                ObroVik.IE.Win32.RECT rect = new ObroVik.IE.Win32.RECT();
                for (int ix = 0; ix < this.Controls.Count; ix++)
                {
                    ctrl = this.Controls[ix];
                    if (ctrl is ADXIECommandBarAdvancedControl)
                    {
                        ADXIECommandBarAdvancedControl adv = ctrl as ADXIECommandBarAdvancedControl;
                        if (adv.Control != null)
                        {
                            // A zero reply means the toolbar gave no rectangle for that id, and
                            // the control keeps its place.
                            if (ObroVik.IE.Win32.SendMessage(
                                  this.handle
                                , TB_GETRECT
                                , (IntPtr)adv.Id
                                , ref rect) != 0)
                            {
                                adv.Control.Left = rect.Left;
                                // Example: a button rect running from 40 to 140 gives Left 40 and
                                // Width 100.
                                adv.Control.Width = rect.Right - rect.Left;
                            }
                        }
                    }
                }
            }
        }
    }
} // namespace ObroVik.IE
