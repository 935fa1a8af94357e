/*
 * Provides a drop-down check-list editor for an ADXIEExtendedMenuContexts flags value. When the
 * property grid edits the value, EditValue refills a reused CheckedListBox with element names.
 * Which names appear depends on which ADXIEMenuContexts flags the owning
 * ADXIECustomContextMenuCommandItem has. It ticks each name whose flag is already set in the
 * incoming value and shows the list through the editor service. After the list closes, it ORs the
 * flags of the ticked names into the new value. GetEditStyle reports DropDown when there is an
 * instance, which is what makes the grid offer the drop-down arrow that leads to EditValue.
 */
namespace ObroVik.IE
{


    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Drawing.Design;
    using System.Windows.Forms.Design;

	/// <summary>
	/// Only one list box and one editor service reference live in the editor between calls; every
	/// edit rebuilds the list from scratch, so no selection state carries over except through the
	/// value passed in.
	/// </summary>
	internal class ADXIEExtendedContextsEditor : UITypeEditor
	{
		/// <summary>
		/// Fetched again from the provider on every EditValue call and only used inside that call.
		/// </summary>
		IWindowsFormsEditorService edSvc = null;
		/// <summary>
		/// Created on the first edit and reused afterwards; its items and height are reset at the
		/// start of each edit.
		/// </summary>
		CheckedListBox listBox;

		public ADXIEExtendedContextsEditor()
		{
		}
		// Displays the UI for value selection.
		public override object EditValue(ITypeDescriptorContext context,IServiceProvider provider, object value)
		{
			// Without a context instance or a provider nothing is shown and the incoming value is
			// returned unchanged.
			if(context != null && context.Instance != null && provider != null)
			{
				// Any exception below is reported in a message box, and the original value is
				// returned, because value is only reassigned after the drop-down has closed.
				try
				{
					if(listBox == null)
					{
						listBox = new CheckedListBox();
						// The list has no border of its own inside the drop-down frame.
						listBox.BorderStyle = BorderStyle.None;
					}
				
					// Clearing must come first because the list is reused; otherwise names would
					// pile up on each edit and FindStringExact would return the first, stale copy.
					listBox.Items.Clear();

					// Paired with EndUpdate below so the list does not repaint while dozens of
					// items are added.
					listBox.BeginUpdate();
					// Base height 20, grown per enabled group by roughly 20 pixels per two items.
					// For example, an item with only mcAnchor and mcTable gives 20 + 40 + 100 =
					// 160, and all four groups give 20 + 40 + 200 + 40 + 100 = 400.
					listBox.Height = 20;
					// For any other instance type the list stays empty, so every lookup below
					// fails and the returned value becomes ecNone.
					if(context.Instance is ADXIECustomContextMenuCommandItem)
					{
						ADXIECustomContextMenuCommandItem instance = context.Instance as ADXIECustomContextMenuCommandItem;
						// Each group is tested independently against the item's own Contexts mask,
						// so items are listed in group order: anchor names, HTML element names,
						// image names, then table names.
						if((instance.Contexts & ADXIEMenuContexts.mcAnchor) == ADXIEMenuContexts.mcAnchor)
						{
							listBox.Items.Add("Anchor");
							listBox.Items.Add("Link");
							listBox.Height += 40;
						}
						// The largest group, 29 names, which accounts for the 200-pixel height
						// increase.
						if((instance.Contexts & ADXIEMenuContexts.mcHtml) == ADXIEMenuContexts.mcHtml)
						{
							listBox.Items.Add("Button");
							listBox.Items.Add("Form");
							listBox.Items.Add("InputButton");
							listBox.Items.Add("InputText");
							listBox.Items.Add("InputFile");
							listBox.Items.Add("Label");
							listBox.Items.Add("List");
							listBox.Items.Add("Map");
							listBox.Items.Add("Marquee");
							listBox.Items.Add("Object");
							listBox.Items.Add("Option");
							listBox.Items.Add("OptionButton");
							listBox.Items.Add("Script");
							listBox.Items.Add("Select");
							listBox.Items.Add("TextArea");
							listBox.Items.Add("Title");
							listBox.Items.Add("Embed");
							listBox.Items.Add("Area");
							listBox.Items.Add("Block");
							listBox.Items.Add("Body");
							listBox.Items.Add("BR");
							listBox.Items.Add("FieldSet");
							listBox.Items.Add("Font");
							listBox.Items.Add("Frame");
							listBox.Items.Add("FrameSet");
							listBox.Items.Add("Para");
							listBox.Items.Add("Param");
							listBox.Items.Add("Phrase");
							listBox.Items.Add("Style");
							listBox.Height += 200;
						}
						// Image names are offered only when the item's contexts include mcImage.
						if((instance.Contexts & ADXIEMenuContexts.mcImage) == ADXIEMenuContexts.mcImage)
						{
							listBox.Items.Add("Image");
							listBox.Items.Add("InputImage");
							listBox.Height += 40;
						}
						// Six table names; the 100-pixel increase covers them.
						if((instance.Contexts & ADXIEMenuContexts.mcTable) == ADXIEMenuContexts.mcTable)
						{
							listBox.Items.Add("Table");
							listBox.Items.Add("TableCaption");
							listBox.Items.Add("TableCell");
							listBox.Items.Add("TableCol");
							listBox.Items.Add("TableRow");
							listBox.Items.Add("TableSection");
							listBox.Height += 100;
						}
					}
					// From here the list content is fixed for this edit; the checks and readback
					// below locate items by name, not by position.
					listBox.EndUpdate();
				    // If the provider does not offer the Windows Forms editor service, no
				    // drop-down is shown and the value is returned unchanged.
				    edSvc = (IWindowsFormsEditorService) provider.GetService(typeof(IWindowsFormsEditorService));
                
					if(edSvc != null)
					{
						// If value is not a boxed ADXIEExtendedMenuContexts, this unboxing throws
						// and the catch block reports it.
						ADXIEExtendedMenuContexts curContexts = (ADXIEExtendedMenuContexts) value;
					    // FindStringExact returns -1 for a name that is not in the list, which
					    // happens for every name whose group is not enabled; the index test skips
					    // those. An exact match is required because names such as "Table" and
					    // "Para" are prefixes of other names.
					    int index = listBox.FindStringExact("Anchor");
						// Each flag is tested with a mask equality, so the box is ticked only if
						// that flag's bits are all set in the current value.
						if(index >= 0)
							listBox.SetItemCheckState(index, ((curContexts & ADXIEExtendedMenuContexts.ecAnchor) == ADXIEExtendedMenuContexts.ecAnchor)? CheckState.Checked : CheckState.Unchecked);

					    index = listBox.FindStringExact("Area");
						if(index >= 0)
							listBox.SetItemCheckState(index, ((curContexts & ADXIEExtendedMenuContexts.ecArea) == ADXIEExtendedMenuContexts.ecArea)? CheckState.Checked : CheckState.Unchecked);

					    index = listBox.FindStringExact("Block");
						if(index >= 0)
							listBox.SetItemCheckState(index, ((curContexts & ADXIEExtendedMenuContexts.ecBlock) == ADXIEExtendedMenuContexts.ecBlock)? CheckState.Checked : CheckState.Unchecked);

					    index = listBox.FindStringExact("Body");
						if(index >= 0)
							listBox.SetItemCheckState(index, ((curContexts & ADXIEExtendedMenuContexts.ecBody) == ADXIEExtendedMenuContexts.ecBody)? CheckState.Checked : CheckState.Unchecked);

					    index = listBox.FindStringExact("BR");
						if(index >= 0)
							listBox.SetItemCheckState(index, ((curContexts & ADXIEExtendedMenuContexts.ecBR) == ADXIEExtendedMenuContexts.ecBR)? CheckState.Checked : CheckState.Unchecked);

					    index = listBox.FindStringExact("Button");
						if(index >= 0)
							listBox.SetItemCheckState(index, ((curContexts & ADXIEExtendedMenuContexts.ecButton) == ADXIEExtendedMenuContexts.ecButton)? CheckState.Checked : CheckState.Unchecked);

					    index = listBox.FindStringExact("Embed");
						if(index >= 0)
							listBox.SetItemCheckState(index, ((curContexts & ADXIEExtendedMenuContexts.ecEmbed) == ADXIEExtendedMenuContexts.ecEmbed)? CheckState.Checked : CheckState.Unchecked);

					    index = listBox.FindStringExact("FieldSet");
						if(index >= 0)
							listBox.SetItemCheckState(index, ((curContexts & ADXIEExtendedMenuContexts.ecFieldSet) == ADXIEExtendedMenuContexts.ecFieldSet)? CheckState.Checked : CheckState.Unchecked);

					    index = listBox.FindStringExact("Font");
						if(index >= 0)
							listBox.SetItemCheckState(index, ((curContexts & ADXIEExtendedMenuContexts.ecFont) == ADXIEExtendedMenuContexts.ecFont)? CheckState.Checked : CheckState.Unchecked);

					    index = listBox.FindStringExact("Form");
						if(index >= 0)
							listBox.SetItemCheckState(index, ((curContexts & ADXIEExtendedMenuContexts.ecForm) == ADXIEExtendedMenuContexts.ecForm)? CheckState.Checked : CheckState.Unchecked);

					    index = listBox.FindStringExact("Frame");
						if(index >= 0)
							listBox.SetItemCheckState(index, ((curContexts & ADXIEExtendedMenuContexts.ecFrame) == ADXIEExtendedMenuContexts.ecFrame)? CheckState.Checked : CheckState.Unchecked);

					    index = listBox.FindStringExact("FrameSet");
						if(index >= 0)
							listBox.SetItemCheckState(index, ((curContexts & ADXIEExtendedMenuContexts.ecFrameSet) == ADXIEExtendedMenuContexts.ecFrameSet)? CheckState.Checked : CheckState.Unchecked);

					    // "Image" is present only when the mcImage group was added above;
					    // otherwise this check is skipped.
					    index = listBox.FindStringExact("Image");
						if(index >= 0)
							listBox.SetItemCheckState(index, ((curContexts & ADXIEExtendedMenuContexts.ecImage) == ADXIEExtendedMenuContexts.ecImage)? CheckState.Checked : CheckState.Unchecked);

					    index = listBox.FindStringExact("InputButton");
						if(index >= 0)
							listBox.SetItemCheckState(index, ((curContexts & ADXIEExtendedMenuContexts.ecInputButton) == ADXIEExtendedMenuContexts.ecInputButton)? CheckState.Checked : CheckState.Unchecked);

					    index = listBox.FindStringExact("InputFile");
						if(index >= 0)
							listBox.SetItemCheckState(index, ((curContexts & ADXIEExtendedMenuContexts.ecInputFile) == ADXIEExtendedMenuContexts.ecInputFile)? CheckState.Checked : CheckState.Unchecked);

					    index = listBox.FindStringExact("InputImage");
						if(index >= 0)
							listBox.SetItemCheckState(index, ((curContexts & ADXIEExtendedMenuContexts.ecInputImage) == ADXIEExtendedMenuContexts.ecInputImage)? CheckState.Checked : CheckState.Unchecked);

					    index = listBox.FindStringExact("InputText");
						if(index >= 0)
							listBox.SetItemCheckState(index, ((curContexts & ADXIEExtendedMenuContexts.ecInputText) == ADXIEExtendedMenuContexts.ecInputText)? CheckState.Checked : CheckState.Unchecked);

					    index = listBox.FindStringExact("Label");
						if(index >= 0)
							listBox.SetItemCheckState(index, ((curContexts & ADXIEExtendedMenuContexts.ecLabel) == ADXIEExtendedMenuContexts.ecLabel)? CheckState.Checked : CheckState.Unchecked);

					    // "Link" belongs to the anchor group together with "Anchor".
					    index = listBox.FindStringExact("Link");
						if(index >= 0)
							listBox.SetItemCheckState(index, ((curContexts & ADXIEExtendedMenuContexts.ecLink) == ADXIEExtendedMenuContexts.ecLink)? CheckState.Checked : CheckState.Unchecked);

					    index = listBox.FindStringExact("List");
						if(index >= 0)
							listBox.SetItemCheckState(index, ((curContexts & ADXIEExtendedMenuContexts.ecList) == ADXIEExtendedMenuContexts.ecList)? CheckState.Checked : CheckState.Unchecked);

					    index = listBox.FindStringExact("Map");
						if(index >= 0)
							listBox.SetItemCheckState(index, ((curContexts & ADXIEExtendedMenuContexts.ecMap) == ADXIEExtendedMenuContexts.ecMap)? CheckState.Checked : CheckState.Unchecked);

					    index = listBox.FindStringExact("Marquee");
						if(index >= 0)
							listBox.SetItemCheckState(index, ((curContexts & ADXIEExtendedMenuContexts.ecMarquee) == ADXIEExtendedMenuContexts.ecMarquee)? CheckState.Checked : CheckState.Unchecked);

					    index = listBox.FindStringExact("Object");
						if(index >= 0)
							listBox.SetItemCheckState(index, ((curContexts & ADXIEExtendedMenuContexts.ecObject) == ADXIEExtendedMenuContexts.ecObject)? CheckState.Checked : CheckState.Unchecked);

					    index = listBox.FindStringExact("Option");
						if(index >= 0)
							listBox.SetItemCheckState(index, ((curContexts & ADXIEExtendedMenuContexts.ecOption) == ADXIEExtendedMenuContexts.ecOption)? CheckState.Checked : CheckState.Unchecked);

					    index = listBox.FindStringExact("OptionButton");
						if(index >= 0)
							listBox.SetItemCheckState(index, ((curContexts & ADXIEExtendedMenuContexts.ecOptionButton) == ADXIEExtendedMenuContexts.ecOptionButton)? CheckState.Checked : CheckState.Unchecked);

					    // "Para" and "Param" are told apart only because the search is exact.
					    index = listBox.FindStringExact("Para");
						if(index >= 0)
							listBox.SetItemCheckState(index, ((curContexts & ADXIEExtendedMenuContexts.ecPara) == ADXIEExtendedMenuContexts.ecPara)? CheckState.Checked : CheckState.Unchecked);

					    index = listBox.FindStringExact("Param");
						if(index >= 0)
							listBox.SetItemCheckState(index, ((curContexts & ADXIEExtendedMenuContexts.ecParam) == ADXIEExtendedMenuContexts.ecParam)? CheckState.Checked : CheckState.Unchecked);

					    index = listBox.FindStringExact("Phrase");
						if(index >= 0)
							listBox.SetItemCheckState(index, ((curContexts & ADXIEExtendedMenuContexts.ecPhrase) == ADXIEExtendedMenuContexts.ecPhrase)? CheckState.Checked : CheckState.Unchecked);

					    index = listBox.FindStringExact("Script");
						if(index >= 0)
							listBox.SetItemCheckState(index, ((curContexts & ADXIEExtendedMenuContexts.ecScript) == ADXIEExtendedMenuContexts.ecScript)? CheckState.Checked : CheckState.Unchecked);

					    index = listBox.FindStringExact("Select");
						if(index >= 0)
							listBox.SetItemCheckState(index, ((curContexts & ADXIEExtendedMenuContexts.ecSelect) == ADXIEExtendedMenuContexts.ecSelect)? CheckState.Checked : CheckState.Unchecked);

					    index = listBox.FindStringExact("Style");
						if(index >= 0)
							listBox.SetItemCheckState(index, ((curContexts & ADXIEExtendedMenuContexts.ecStyle) == ADXIEExtendedMenuContexts.ecStyle)? CheckState.Checked : CheckState.Unchecked);

					    // Here the exact match keeps "Table" from matching "TableCaption",
					    // "TableCell" and the other table names.
					    index = listBox.FindStringExact("Table");
						if(index >= 0)
							listBox.SetItemCheckState(index, ((curContexts & ADXIEExtendedMenuContexts.ecTable) == ADXIEExtendedMenuContexts.ecTable)? CheckState.Checked : CheckState.Unchecked);

					    index = listBox.FindStringExact("TableCaption");
						if(index >= 0)
							listBox.SetItemCheckState(index, ((curContexts & ADXIEExtendedMenuContexts.ecTableCaption) == ADXIEExtendedMenuContexts.ecTableCaption)? CheckState.Checked : CheckState.Unchecked);

					    index = listBox.FindStringExact("TableCell");
						if(index >= 0)
							listBox.SetItemCheckState(index, ((curContexts & ADXIEExtendedMenuContexts.ecTableCell) == ADXIEExtendedMenuContexts.ecTableCell)? CheckState.Checked : CheckState.Unchecked);

					    index = listBox.FindStringExact("TableCol");
						if(index >= 0)
							listBox.SetItemCheckState(index, ((curContexts & ADXIEExtendedMenuContexts.ecTableCol) == ADXIEExtendedMenuContexts.ecTableCol)? CheckState.Checked : CheckState.Unchecked);

					    index = listBox.FindStringExact("TableRow");
						if(index >= 0)
							listBox.SetItemCheckState(index, ((curContexts & ADXIEExtendedMenuContexts.ecTableRow) == ADXIEExtendedMenuContexts.ecTableRow)? CheckState.Checked : CheckState.Unchecked);

					    index = listBox.FindStringExact("TableSection");
						if(index >= 0)
							listBox.SetItemCheckState(index, ((curContexts & ADXIEExtendedMenuContexts.ecTableSection) == ADXIEExtendedMenuContexts.ecTableSection)? CheckState.Checked : CheckState.Unchecked);

					    index = listBox.FindStringExact("TextArea");
						if(index >= 0)
							listBox.SetItemCheckState(index, ((curContexts & ADXIEExtendedMenuContexts.ecTextArea) == ADXIEExtendedMenuContexts.ecTextArea)? CheckState.Checked : CheckState.Unchecked);

					    index = listBox.FindStringExact("Title");
						if(index >= 0)
							listBox.SetItemCheckState(index, ((curContexts & ADXIEExtendedMenuContexts.ecTitle) == ADXIEExtendedMenuContexts.ecTitle)? CheckState.Checked : CheckState.Unchecked);

						// Blocks until the drop-down closes, so the check states read below are
						// the user's final choices.
						edSvc.DropDownControl(listBox);

					    // The new value is built from nothing, not from the old one. A flag whose
					    // name was not listed is therefore dropped. Example: an old value with
					    // ecTable on an item without mcTable comes back without ecTable.
					    var result = ADXIEExtendedMenuContexts.ecNone;

					    // The readback uses the same names as the setup above; the order of the
					    // checks does not matter because the flags are combined with OR.
					    index = listBox.FindStringExact("Anchor");
						// Only a fully Checked state counts; any other state leaves the flag out.
						if(index >= 0 && listBox.GetItemCheckState(index) == CheckState.Checked)
							result |=  ADXIEExtendedMenuContexts.ecAnchor;

					    index = listBox.FindStringExact("Area");
						if(index >= 0 && listBox.GetItemCheckState(index) == CheckState.Checked)
							result |=  ADXIEExtendedMenuContexts.ecArea;

					    index = listBox.FindStringExact("Block");
						if(index >= 0 && listBox.GetItemCheckState(index) == CheckState.Checked)
							result |=  ADXIEExtendedMenuContexts.ecBlock;

					    index = listBox.FindStringExact("Body");
						if(index >= 0 && listBox.GetItemCheckState(index) == CheckState.Checked)
							result |=  ADXIEExtendedMenuContexts.ecBody;

					    index = listBox.FindStringExact("BR");
						if(index >= 0 && listBox.GetItemCheckState(index) == CheckState.Checked)
							result |=  ADXIEExtendedMenuContexts.ecBR;

					    index = listBox.FindStringExact("Button");
						if(index >= 0 && listBox.GetItemCheckState(index) == CheckState.Checked)
							result |=  ADXIEExtendedMenuContexts.ecButton;

					    index = listBox.FindStringExact("Embed");
						if(index >= 0 && listBox.GetItemCheckState(index) == CheckState.Checked)
							result |=  ADXIEExtendedMenuContexts.ecEmbed;

					    index = listBox.FindStringExact("FieldSet");
						if(index >= 0 && listBox.GetItemCheckState(index) == CheckState.Checked)
							result |=  ADXIEExtendedMenuContexts.ecFieldSet;

					    index = listBox.FindStringExact("Font");
						if(index >= 0 && listBox.GetItemCheckState(index) == CheckState.Checked)
							result |=  ADXIEExtendedMenuContexts.ecFont;

					    index = listBox.FindStringExact("Form");
						if(index >= 0 && listBox.GetItemCheckState(index) == CheckState.Checked)
							result |=  ADXIEExtendedMenuContexts.ecForm;

					    index = listBox.FindStringExact("Frame");
						if(index >= 0 && listBox.GetItemCheckState(index) == CheckState.Checked)
							result |=  ADXIEExtendedMenuContexts.ecFrame;

					    index = listBox.FindStringExact("FrameSet");
						if(index >= 0 && listBox.GetItemCheckState(index) == CheckState.Checked)
							result |=  ADXIEExtendedMenuContexts.ecFrameSet;

					    index = listBox.FindStringExact("Image");
						if(index >= 0 && listBox.GetItemCheckState(index) == CheckState.Checked)
							result |=  ADXIEExtendedMenuContexts.ecImage;

					    index = listBox.FindStringExact("InputButton");
						if(index >= 0 && listBox.GetItemCheckState(index) == CheckState.Checked)
							result |=  ADXIEExtendedMenuContexts.ecInputButton;

					    index = listBox.FindStringExact("InputFile");
						if(index >= 0 && listBox.GetItemCheckState(index) == CheckState.Checked)
							result |=  ADXIEExtendedMenuContexts.ecInputFile;

					    index = listBox.FindStringExact("InputImage");
						if(index >= 0 && listBox.GetItemCheckState(index) == CheckState.Checked)
							result |=  ADXIEExtendedMenuContexts.ecInputImage;

					    index = listBox.FindStringExact("InputText");
						if(index >= 0 && listBox.GetItemCheckState(index) == CheckState.Checked)
							result |=  ADXIEExtendedMenuContexts.ecInputText;

					    index = listBox.FindStringExact("Label");
						if(index >= 0 && listBox.GetItemCheckState(index) == CheckState.Checked)
							result |=  ADXIEExtendedMenuContexts.ecLabel;

					    // An unticked "Link" leaves ecLink out even if it was set before the edit.
					    index = listBox.FindStringExact("Link");
						if(index >= 0 && listBox.GetItemCheckState(index) == CheckState.Checked)
							result |=  ADXIEExtendedMenuContexts.ecLink;

					    index = listBox.FindStringExact("List");
						if(index >= 0 && listBox.GetItemCheckState(index) == CheckState.Checked)
							result |=  ADXIEExtendedMenuContexts.ecList;

					    index = listBox.FindStringExact("Map");
						if(index >= 0 && listBox.GetItemCheckState(index) == CheckState.Checked)
							result |=  ADXIEExtendedMenuContexts.ecMap;

					    index = listBox.FindStringExact("Marquee");
						if(index >= 0 && listBox.GetItemCheckState(index) == CheckState.Checked)
							result |=  ADXIEExtendedMenuContexts.ecMarquee;

					    index = listBox.FindStringExact("Object");
						if(index >= 0 && listBox.GetItemCheckState(index) == CheckState.Checked)
							result |=  ADXIEExtendedMenuContexts.ecObject;

					    index = listBox.FindStringExact("Option");
						if(index >= 0 && listBox.GetItemCheckState(index) == CheckState.Checked)
							result |=  ADXIEExtendedMenuContexts.ecOption;

					    // "OptionButton" is read separately from "Option"; each maps to its own
					    // flag.
					    index = listBox.FindStringExact("OptionButton");
						if(index >= 0 && listBox.GetItemCheckState(index) == CheckState.Checked)
							result |=  ADXIEExtendedMenuContexts.ecOptionButton;

					    index = listBox.FindStringExact("Para");
						if(index >= 0 && listBox.GetItemCheckState(index) == CheckState.Checked)
							result |=  ADXIEExtendedMenuContexts.ecPara;

					    index = listBox.FindStringExact("Param");
						if(index >= 0 && listBox.GetItemCheckState(index) == CheckState.Checked)
							result |=  ADXIEExtendedMenuContexts.ecParam;

					    index = listBox.FindStringExact("Phrase");
						if(index >= 0 && listBox.GetItemCheckState(index) == CheckState.Checked)
							result |=  ADXIEExtendedMenuContexts.ecPhrase;

					    index = listBox.FindStringExact("Script");
						if(index >= 0 && listBox.GetItemCheckState(index) == CheckState.Checked)
							result |=  ADXIEExtendedMenuContexts.ecScript;

					    index = listBox.FindStringExact("Select");
						if(index >= 0 && listBox.GetItemCheckState(index) == CheckState.Checked)
							result |=  ADXIEExtendedMenuContexts.ecSelect;

					    index = listBox.FindStringExact("Style");
						if(index >= 0 && listBox.GetItemCheckState(index) == CheckState.Checked)
							result |=  ADXIEExtendedMenuContexts.ecStyle;

					    // The table names are read back here only if the mcTable group put them in
					    // the list.
					    index = listBox.FindStringExact("Table");
						if(index >= 0 && listBox.GetItemCheckState(index) == CheckState.Checked)
							result |=  ADXIEExtendedMenuContexts.ecTable;

					    index = listBox.FindStringExact("TableCaption");
						if(index >= 0 && listBox.GetItemCheckState(index) == CheckState.Checked)
							result |=  ADXIEExtendedMenuContexts.ecTableCaption;

					    index = listBox.FindStringExact("TableCell");
						if(index >= 0 && listBox.GetItemCheckState(index) == CheckState.Checked)
							result |=  ADXIEExtendedMenuContexts.ecTableCell;

					    index = listBox.FindStringExact("TableCol");
						if(index >= 0 && listBox.GetItemCheckState(index) == CheckState.Checked)
							result |=  ADXIEExtendedMenuContexts.ecTableCol;

					    index = listBox.FindStringExact("TableRow");
						if(index >= 0 && listBox.GetItemCheckState(index) == CheckState.Checked)
							result |=  ADXIEExtendedMenuContexts.ecTableRow;

					    index = listBox.FindStringExact("TableSection");
						if(index >= 0 && listBox.GetItemCheckState(index) == CheckState.Checked)
							result |=  ADXIEExtendedMenuContexts.ecTableSection;

					    index = listBox.FindStringExact("TextArea");
						if(index >= 0 && listBox.GetItemCheckState(index) == CheckState.Checked)
							result |=  ADXIEExtendedMenuContexts.ecTextArea;

					    // "Title" is the last name read back; anything not ticked by now stays out
					    // of the result.
					    index = listBox.FindStringExact("Title");
						if(index >= 0 && listBox.GetItemCheckState(index) == CheckState.Checked)
							result |=  ADXIEExtendedMenuContexts.ecTitle;

						// The incoming value is replaced only here, after the drop-down has
						// closed.
						value = result;
					}
				}
				catch(Exception e)
				{
                    // The exception is shown with its source as the caption and not rethrown, so
                    // the grid receives the value as it stood.
                    MessageBox.Show(e.Message, e.Source, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			// Returns either the rebuilt flags or, when any guard failed or an exception occurred,
			// the value passed in.
			return value;
		}
    
		// Indicates whether the UITypeEditor provides a form-based (modal) dialog, 
		// drop down dialog, or no UI outside of the properties window.
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
			// The drop-down style is offered only when there is an instance; otherwise the base
			// UITypeEditor style is used, which offers no editing UI.
			if(context != null && context.Instance != null)
	            return UITypeEditorEditStyle.DropDown;
			else
				return base.GetEditStyle(context);
		}
	}
}
