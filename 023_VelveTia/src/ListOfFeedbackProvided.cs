/*
 * Shows the feedback records whose FeedbackType is 'Provided' in a tree list bound to an XPO
 * collection of ProjectFeedback. Load disables the six feedback buttons and sets the collection
 * filter, and each mouse press in the tree list then turns them on or off. View opens a
 * ViewFeedback dialog for the focused row's Oid, and Delete asks for confirmation before deleting
 * the matching object. Edit, Apply, Provide and Flag only show fixed messages, and Close closes
 * the active form.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace VelveTia
{
    public partial class ListOfFeedbackProvided : Form
    {
        #region Constructors

        /// <summary>
        /// Only builds the controls; the 'Provided' filter is set later in Load, so the collection
        /// has no criteria until then.
        /// </summary>
        public ListOfFeedbackProvided()
        {
            InitializeComponent();
        }

        #endregion

        #region Events

        #region barButtonItemViewFeedback_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)

        private void barButtonItemViewFeedback_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Takes the Oid of the focused row and passes it to the dialog; the button is enabled
            // only after a press on a cell, so a row is normally focused when this runs.
            ViewFeedback viewFeedback = new ViewFeedback(Convert.ToInt32(treeListFeedback.FocusedNode.GetValue("Oid")));
            viewFeedback.ShowDialog();
        }

        #endregion

        #region barButtonItemDeleteFeedback_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)

        private void barButtonItemDeleteFeedback_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Drops the session's cached objects and reloads, so the loop below works on objects
            // re-read from the data store rather than cached instances.
            xpCollectionFeedback.Session.DropIdentityMap();
            xpCollectionFeedback.Reload();
            string strMessage = "A feedback is identified, a feedback is provided to be applied to solve and identified problem or correct an identified error.  A feedback is identified, a feedback is requested to be applied to solve an identified problem or correct an identified error.  After a feedback is applied or after a feedback is provided, it is not practical or possible or us to delete that feedback.  Since it is not practical for us to delete an identified feedback, therefore this operation cannot be continue.  Since this is a computer screen, if I want to I can hide the selected feedback on my screen.  Do I still want to continue to do that?  Yes/No";
            // Only Yes goes on to the delete below; No leaves the record and the list unchanged.
            DialogResult dialogResult = MyXtraMessageBox.Show(strMessage, "Delete Feedback Message", MessageBoxButtons.YesNo);
            if (dialogResult == DialogResult.Yes)
            {
                // The Oid is matched by a linear scan of the filtered collection; if no item
                // matches, nothing is deleted.
                int intOid = Convert.ToInt32(treeListFeedback.FocusedNode.GetValue("Oid"));

                foreach (ProjectFeedback projectFeedback in xpCollectionFeedback)
                {
                    if (projectFeedback.Oid == intOid)
                    {
                        // Delete marks the object as deleted, Save stores that state, and
                        // PurgeDeletedObjects then removes objects marked deleted from the store;
                        // the break stops at the first match.
                        projectFeedback.Delete();
                        projectFeedback.Save();
                        xpCollectionFeedback.Session.PurgeDeletedObjects();
                        break;
                    }
                }
            }
        }

        #endregion

        #region barButtonItemEditFeedback_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)

        private void barButtonItemEditFeedback_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Only shows a message; no record is read or changed.
            string strMessage = "Whether or not it is possible to edit a given feedback, until that feedback is identified, it may not be possible to determine. By viewing the selected feedback, I can determine whether or not I can edit it.";

            MyXtraMessageBox.Show(strMessage, "Edit Feedback Message");
        }

        #endregion

        #region barButtonItemApplyFeedback_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)

        private void barButtonItemApplyFeedback_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Only shows a message; no record is read or changed.
            string strMessage = "A feedback is used to enable the correction of an error.  By identifying a feedback, we can determine if we can apply it to enable the correction of an error.  Here by viewing the selected feedback, I can determine if I can apply it to correct an error.";

            MyXtraMessageBox.Show(strMessage, "Apply Feedback Message");
        }

        #endregion

        #region barButtonItemProvideFeedbackWithFeedback_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)

        private void barButtonItemProvideFeedbackWithFeedback_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Shows the same text and caption as the Apply handler above.
            string strMessage = "A feedback is used to enable the correction of an error.  By identifying a feedback, we can determine if we can apply it to enable the correction of an error.  Here by viewing the selected feedback, I can determine if I can apply it to correct an error.";

            MyXtraMessageBox.Show(strMessage, "Apply Feedback Message");
        }

        #endregion

        #region barButtonItemFlagFeedback_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)

        private void barButtonItemFlagFeedback_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Only shows a message; no record is read or changed.
            string strMessage = "By identifying a feedback, we can determine if we can flag it as communication.  By viewing the selected feedback, I can determine whether I can flag it as communication.";

            MyXtraMessageBox.Show(strMessage, "Flag Feedback as Communication");
        }

        #endregion

        #region ListOfFeedbackProvided_Load(object sender, EventArgs e)

        private void ListOfFeedbackProvided_Load(object sender, EventArgs e)
        {
            // All six feedback buttons start disabled until a press on a cell in the tree list
            // enables them.
            barButtonItemViewFeedback.Enabled = false;
            barButtonItemDeleteFeedback.Enabled = false;
            barButtonItemEditFeedback.Enabled = false;
            barButtonItemApplyFeedback.Enabled = false;
            barButtonItemProvideFeedbackWithFeedback.Enabled = false;
            barButtonItemFlagFeedback.Enabled = false;
            // Setting Criteria makes the bound collection hold only ProjectFeedback objects whose
            // FeedbackType equals 'Provided'.
            xpCollectionFeedback.Criteria = DevExpress.Data.Filtering.CriteriaOperator.Parse("FeedbackType == 'Provided'");
        }

        #endregion

        #region barButtonItemCloseDialog_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)

        private void barButtonItemCloseDialog_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Form.ActiveForm is static and closes whichever form is active, which is this one
            // while its ribbon button is being clicked.
            ListOfFeedbackProvided.ActiveForm.Close();
        }

        #endregion

        #region treeListFeedback_MouseDown(object sender, MouseEventArgs e)

        private void treeListFeedback_MouseDown(object sender, MouseEventArgs e)
        {
            // The handler is wired only to treeListFeedback, so sender is that tree list.
            DevExpress.XtraTreeList.TreeList treeList = sender as DevExpress.XtraTreeList.TreeList;

            // CalcHitInfo maps the pressed point to the tree list element under it, such as a
            // cell, a column header or empty space.
            var coordinates = treeList.CalcHitInfo(e.Location);

            // The buttons are enabled only when the mouse press lands on a cell. Any other press,
            // on a header or empty space, disables all six again.
            barButtonItemViewFeedback.Enabled = coordinates.HitInfoType == DevExpress.XtraTreeList.HitInfoType.Cell;
            barButtonItemDeleteFeedback.Enabled = coordinates.HitInfoType == DevExpress.XtraTreeList.HitInfoType.Cell;
            barButtonItemEditFeedback.Enabled = coordinates.HitInfoType == DevExpress.XtraTreeList.HitInfoType.Cell;
            barButtonItemApplyFeedback.Enabled = coordinates.HitInfoType == DevExpress.XtraTreeList.HitInfoType.Cell;
            barButtonItemProvideFeedbackWithFeedback.Enabled = coordinates.HitInfoType == DevExpress.XtraTreeList.HitInfoType.Cell;
            barButtonItemFlagFeedback.Enabled = coordinates.HitInfoType == DevExpress.XtraTreeList.HitInfoType.Cell;
        }

        #endregion

        #endregion
    }
}
