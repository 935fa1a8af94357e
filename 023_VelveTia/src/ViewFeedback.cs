using System.Linq;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;

namespace VelveTia
{
    /// <summary>
    /// Shows one stored feedback, found by its Oid, read-only.
    /// </summary>
    public class ViewFeedback : EntryForm
    {
        public ViewFeedback(int oid)
            : base("View Feedback", false)
        {
            XPCollection feedback = new XPCollection();
            feedback.ObjectType = typeof(ProjectFeedback);
            feedback.Criteria = CriteriaOperator.Parse("Oid == ?", oid);
            ProjectFeedback projectFeedback = feedback.Cast<ProjectFeedback>().FirstOrDefault() ?? new ProjectFeedback();

            this.AddText("Feedback Type", projectFeedback.FeedbackType, false, true);
            this.AddText("Application Name", projectFeedback.ApplicationName, false, true);
            this.AddText("Communication Function", projectFeedback.CommunicationFunction, false, true);
            this.AddText("From Person", projectFeedback.FromPerson, false, true);
            this.AddText("To Person", projectFeedback.ToPerson, false, true);
            this.AddText("Feedback Date", projectFeedback.FeedbackDate, false, true);
            this.AddText("Feedback Time", projectFeedback.FeedbackTime, false, true);
            this.AddText("Feedback", projectFeedback.FeedbackContent, true, true);
        }
    }
}
