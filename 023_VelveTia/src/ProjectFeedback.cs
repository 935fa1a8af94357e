using DevExpress.Xpo;

namespace VelveTia
{
    /// <summary>
    /// A feedback as the feedback lists show it: FeedbackType is "Applied" or "Provided".
    /// </summary>
    public class ProjectFeedback : XPObject
    {
        public string FeedbackType;
        public string ApplicationName;
        public string CommunicationFunction;
        public string FromPerson;
        public string ToPerson;
        public string FeedbackDate;
        public string FeedbackTime;

        string _FeedbackContent;
        /// <summary>
        /// The feedback itself: the HTML of the selection it was made from.
        /// </summary>
        [Size(SizeAttribute.Unlimited)]
        public string FeedbackContent
        {
            get { return _FeedbackContent; }
            set { _FeedbackContent = value; }
        }

        public ProjectFeedback()
        {
        }
    }
}
