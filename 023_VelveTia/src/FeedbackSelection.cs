using System;

namespace VelveTia
{
    /// <summary>
    /// Records the saved selection as a feedback of one type, with who it is from and for.
    /// </summary>
    public class FeedbackSelection : EntryForm
    {
        private readonly string feedbackType;
        private readonly System.Windows.Forms.TextBox applicationName, communicationFunction, fromPerson, toPerson;

        public FeedbackSelection(string feedbackType, string title, string documentType)
            : base(title, true)
        {
            this.feedbackType = feedbackType;
            this.AddSelection(documentType);
            this.applicationName = this.AddText("Application Name", null, false, false);
            this.communicationFunction = this.AddText("Communication Function", null, false, false);
            this.fromPerson = this.AddText("From Person", Environment.UserName, false, false);
            this.toPerson = this.AddText("To Person", null, false, false);
        }

        protected override void Save()
        {
            ProjectFeedback projectFeedback = new ProjectFeedback();
            projectFeedback.FeedbackType = this.feedbackType;
            projectFeedback.ApplicationName = this.applicationName.Text;
            projectFeedback.CommunicationFunction = this.communicationFunction.Text;
            projectFeedback.FromPerson = this.fromPerson.Text;
            projectFeedback.ToPerson = this.toPerson.Text;
            projectFeedback.FeedbackDate = DateTime.Now.ToString("yyyy-MM-dd");
            projectFeedback.FeedbackTime = DateTime.Now.ToString("HH:mm");
            projectFeedback.FeedbackContent = SavedSelection();
            projectFeedback.Save();
        }
    }

    public class ApplyFeedbackSelection : FeedbackSelection
    {
        public ApplyFeedbackSelection(string documentType)
            : base("Applied", "Apply Selection as Feedback", documentType)
        {
        }
    }

    public class ProvideFeedbackSelection : FeedbackSelection
    {
        public ProvideFeedbackSelection(string documentType)
            : base("Provided", "Provide Feedback with Selection", documentType)
        {
        }
    }

    public class RequestFeedbackWithSelection : FeedbackSelection
    {
        public RequestFeedbackWithSelection(string documentType)
            : base("Requested", "Request Feedback with Selection", documentType)
        {
        }
    }
}
