/*
 * Customizes the standard design-time collection editor for task pane collections.
 * CreateCollectionForm takes the base form, retitles it, renames the members label, leaves a
 * single Close button and makes the window a sizable tool window.
 */
namespace ObroVik.IE
{


	using System;
	using System.ComponentModel.Design;
	using System.ComponentModel;
	using System.Windows.Forms;

	internal class ADXIETaskPaneCollectionEditor : CollectionEditor
	{
		private CollectionEditor.CollectionForm collectionForm = null;
        /// <summary>
        /// Kept so that a second editor for the same collection type can be created in EditValue.
        /// </summary>
        private Type collectionType;

		public ADXIETaskPaneCollectionEditor(Type type)
            : base(type)
        {
            collectionType = type;
        }

	    public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			// If the form held in collectionForm is already visible, the edit goes to a new editor
			// instance instead of this one.
			if(collectionForm != null && collectionForm.Visible)
			{
                var editor = new ADXIETaskPaneCollectionEditor(collectionType);
                return editor.EditValue(context, provider, value);
			}
			return base.EditValue(context, provider, value);
		}

		protected override CollectionEditor.CollectionForm CreateCollectionForm()
		{
			var _collectionForm = base.CreateCollectionForm();
			var form = (Form)(_collectionForm);
			form.Text = "ADXIETaskPane Collection Editor";
			// Looks up the form's children by name, so any child whose name is not matched below
			// is left as it is.
			var panel = form.Controls[0];
		    foreach (Control ctrl in panel.Controls)
		    {
		        switch (ctrl.Name)
		        {
                    case "okCancelTableLayoutPanel":
                        var mainLayout = (TableLayoutControlCollection)ctrl.Controls;
                        var width = ctrl.Width;
                        var okButton = ctrl.Controls[0];
                        var cancelButton = ctrl.Controls[1];
                        okButton.Text = "Close";
                        cancelButton.Visible = false;
                        // Both buttons are removed and re-added with swapped columns, so Close
                        // moves to column 1 and the hidden Cancel sits in column 0.
                        mainLayout.Remove(okButton);
                        mainLayout.Remove(cancelButton);
                        mainLayout.Add(okButton, 1, 0);
                        mainLayout.Add(cancelButton, 0, 0);
                        // The panel's width is restored after the re-layout.
                        ctrl.Width = width;
                        break;
                    case "membersLabel":
                        ctrl.Text = "Task Panes";
                        break;
		        }
		    }
			form.FormBorderStyle = FormBorderStyle.SizableToolWindow;
			return _collectionForm;
		}
	}
}
