/*
 * Shows the ProjectFeedback records whose FeedbackType is 'Applied' in a read-only tree list and
 * offers ribbon commands for the selected row. On load, every row command is disabled and the
 * filter is set on the XPO collection that feeds the tree. A mouse press on a data cell enables
 * the commands, and a press anywhere else disables them again. View opens the record by its Oid,
 * and Delete removes it from the database after confirmation. Edit, Apply, Provide and Flag only
 * show an explanatory message.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.LookAndFeel;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.Xpo;
using DevExpress.Data.Filtering;
namespace VelveTia
{
    public partial class ListOfFeedbackApplied : Form
    {
        public ListOfFeedbackApplied()
        {
            // Builds the ribbon and binds the tree list to xpCollectionFeedback, so the handlers
            // below can rely on those controls existing.
            InitializeComponent();
        }
        #region Initailize List Of Feedback
        private void ListOfFeedbackApplied_Load(object sender, EventArgs e)
        {
            // Each row command stays disabled until treeListFeedback_MouseDown sees a press on a
            // cell, so no handler runs before a row has been picked.
            this.barButtonItemViewFeedback.Enabled = false;
            this.barButtonItemDeleteFeedback.Enabled = false;
            this.barButtonItemEditFeedback.Enabled = false;
            this.barButtonItemApplyFeedback.Enabled = false;
            this.barButtonItemProvideFeedbackWithFeedback.Enabled = false;
            this.barButtonItemFlagFeedback.Enabled = false;

            // The criteria string is parsed into an XPO filter, so the collection loads only
            // objects whose FeedbackType equals 'Applied'.
            CriteriaOperator criteriaOperator = CriteriaOperator.Parse("FeedbackType == 'Applied'");
            this.xpCollectionFeedback.Criteria = criteriaOperator;
        }
        #endregion

        #region View Feedback Method
        private void barButtonItemViewFeedback_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Oid is not one of the four visible columns, but GetValue reads it from the bound
            // ProjectFeedback record behind the focused node.
            int oidValue = Convert.ToInt32(this.treeListFeedback.FocusedNode.GetValue("Oid"));
            ViewFeedback viewFeedback = new ViewFeedback(oidValue);
            viewFeedback.ShowDialog();
        }
        #endregion

        #region Delete Feedback Method
        private void barButtonItemDeleteFeedback_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Dropping the identity map and then reloading makes the session fetch fresh objects
            // from the database before the loop searches them for the Oid.
            this.xpCollectionFeedback.Session.DropIdentityMap();
            this.xpCollectionFeedback.Reload();

            string message = "A feedback is identified, a feedback is provided to be" +
                " applied to solve and identified problem or correct an identified error." +
                "  A feedback is identified, a feedback is requested to be applied to solve" +
                " an identified problem or correct an identified error." +
                "  After a feedback is applied or after a feedback is provided," +
                " it is not practical or possible or us to delete that feedback." +
                "  Since it is not practical for us to delete an identified feedback," +
                " therefore this operation cannot be continue.  Since this is a computer " +
                "screen, if I want to I can hide the selected feedback on my screen.  Do I" +
                " still want to continue to do that?  Yes/No";
            // Only a Yes answer leads to a deletion; No leaves the data unchanged.
            DialogResult result = MyXtraMessageBox.Show(message, "Delete Feedback Message", MessageBoxButtons.YesNo);
            if (result == DialogResult.Yes)
            {
                int oidValue = Convert.ToInt32(this.treeListFeedback.FocusedNode.GetValue("Oid"));
                // Linear scan of the loaded collection; the loop stops at the first object whose
                // Oid matches the focused row.
                foreach (ProjectFeedback persistentObject in this.xpCollectionFeedback)
                {
                    if (persistentObject.Oid == oidValue)
                    {
                        // Delete marks the object as deleted and Save commits that change;
                        // PurgeDeletedObjects then asks the session to physically remove objects
                        // marked as deleted.
                        persistentObject.Delete();
                        persistentObject.Save();
                        this.xpCollectionFeedback.Session.PurgeDeletedObjects();
                        break;
                    }
                }
            }
        }
        #endregion

        #region Edit Feedback Method
        /// <summary>
        /// This handler, like the Apply, Provide and Flag handlers below, only shows a message and
        /// changes no data.
        /// </summary>
        private void barButtonItemEditFeedback_ItemClick(object sender, ItemClickEventArgs e)
        {
            string message = "Whether or not it is possible to edit a feedback, that has already been" +
                " applied.  By viewing the selected feedback, I. can determine if that is possible.";
            MyXtraMessageBox.Show(message, "Edit Feedback Message");
        }
        #endregion

        #region Apply Feedback Method
        private void barButtonItemApplyFeedback_ItemClick(object sender, ItemClickEventArgs e)
        {
            string message = "If a feedback is already been applied, it is not be" +
                " possible to apply that feedback again.  By viewing the selected" +
                " feedback, I I will learn more information about whether or not it" +
                " is possible to apply a feedback that is already been applied.";
            MyXtraMessageBox.Show(message, "Applied Feedback Message");
        }
        #endregion

        #region Provide Feedback With Feedback Method
        private void barButtonItemProvideFeedbackWithFeedback_ItemClick(object sender, ItemClickEventArgs e)
        {
            string message = "If a given feedback is already been applied, it may not be" +
                " possible to provide feedback with that feedback again, since it" +
                " has been used already to correct the error it was intended to correct." +
                "  By viewing the selected feedback, I will learn more whether or not it is" +
                " possible to provide feedback with a feedback that has been applied already.";
            MyXtraMessageBox.Show(message, "Provide Feedback With Feedback");
        }
        #endregion

        #region Falg Feedback As Communication Method
        private void barButtonItemFlagFeedback_ItemClick(object sender, ItemClickEventArgs e)
        {
            string message = "If a feedback is already been applied to correct an error it" +
                " was intended to then that feedback itself is not considered" +
                " as a communication.  In other words, a feedback that is already been " +
                "applied to correct an error, cannot be flagged as communication, since" +
                " the compensator that includes in that feedback is already been used to" +
                " replace the error it was intended to replace.  In order to learn more about that," +
                " I can select the feedback and  view it.";
            MyXtraMessageBox.Show(message, "Flag Feedback as Communication");
        }
        #endregion

        #region Close Dialog Method
        /// <summary>
        /// Form.ActiveForm is the application's currently active form, which is this dialog while
        /// its ribbon button is being clicked.
        /// </summary>
        private void barButtonItemCloseDialog_ItemClick(object sender, ItemClickEventArgs e)
        {
            ActiveForm.Close();
        }
        #endregion

        #region TreeList Feedback Mouse Method
        private void treeListFeedback_MouseDown(object sender, MouseEventArgs e)
        {
            TreeList treeList = sender as TreeList;
            // Hit testing maps the press point to a part of the tree. For example, a press on a
            // row's Date Applied cell gives HitInfoType.Cell, while a press on a column header or
            // empty space gives another type.
            TreeListHitInfo myHitInfo = treeList.CalcHitInfo(e.Location);
            // All six commands share one condition, so they are always enabled or disabled
            // together.
            this.barButtonItemViewFeedback.Enabled = myHitInfo.HitInfoType == HitInfoType.Cell;
            this.barButtonItemDeleteFeedback.Enabled = myHitInfo.HitInfoType == HitInfoType.Cell;
            this.barButtonItemEditFeedback.Enabled = myHitInfo.HitInfoType == HitInfoType.Cell;
            this.barButtonItemApplyFeedback.Enabled = myHitInfo.HitInfoType == HitInfoType.Cell;
            this.barButtonItemProvideFeedbackWithFeedback.Enabled = myHitInfo.HitInfoType == HitInfoType.Cell;
            this.barButtonItemFlagFeedback.Enabled = myHitInfo.HitInfoType == HitInfoType.Cell;
        }
        #endregion
    }
}
