/*
 * Persists one solution record for a project problem through XPO, with free-text details, date and
 * time as strings, and attached files; each new record is numbered one above the highest existing
 * SolutionNumber.
 */
using DevExpress.Xpo;
using DevExpress.Data.Filtering;
namespace VelveTia
{
   public class ProjectProblemSolution : XPObject
    {
        int _SolutionNumber;
        public int SolutionNumber
        {
            get { return _SolutionNumber; }
            // SetPropertyValue lets XPO track this change, whereas the AdditionalExplanation
            // setter assigns its field directly.
            set { SetPropertyValue("SolutionNumber", ref _SolutionNumber, value); }
        }

        public string ActualProblem;
        
        public string FeedbackApplied;
        
        public string ErrorCorrected;
        
        public string CompensatorReplaced;
        string _AdditonalExplanation;
        [Size(SizeAttribute.Unlimited)]
        public string AdditionalExplanation
        {
            get { return _AdditonalExplanation; }
            set { _AdditonalExplanation = value; }
        }
        
        public string SolutionDate;
        
        public string SolutionTime;

        [Association("ProjectProblemSolution-AttachFileToProject")]
        public XPCollection<AttachFileToProject> Files
        {
            get { return GetCollection<AttachFileToProject>("Files"); }
        }
        public override void AfterConstruction()
        {
            base.AfterConstruction();
            object maxVal = Session.Evaluate(GetType(),
                CriteriaOperator.Parse("Max(SolutionNumber)"),
                null);
            // Max yields null when no records exist, so the first gets 1; a maximum of 4 gives 5.
            SolutionNumber = (maxVal == null) ? 1 : (int)maxVal + 1;
        }
    }
}
