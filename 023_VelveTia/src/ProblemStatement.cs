/*
 * Defines an XPO persistent record that holds a problem with its action and reason, as short
 * string fields plus three unlimited-length text properties, and links it to many attached files.
 */
using DevExpress.Xpo;
using DevExpress.Data.Filtering;
using System.Drawing;

namespace VelveTia
{
    public class ProblemStatement : XPObject
    {
        /// <summary>
        /// Public fields of an XPObject subclass are persisted as columns, using XPO's default
        /// string size.
        /// </summary>
        public string ActualProblem;
        public string ProblemName;

        public string ActualAction;
        public string ActionName;

        public string ActualReason;

        public string ProblemStatementIdentification;

        public string ActionTakenSolvedProblem;


        public string ReasonName;

        private string _ProblemDescription;
        /// <summary>
        /// Unlimited size maps the column to an unbounded text type instead of the default length
        /// limit.
        /// </summary>
        [Size(SizeAttribute.Unlimited)]
        public string ProblemDescription
        {
            get { return _ProblemDescription; }
            set { _ProblemDescription = value; }
        }

        private string _ProblemAction;
        [Size(SizeAttribute.Unlimited)]
        public string ProblemAction
        {
            get { return _ProblemAction; }
            set
            {
                _ProblemAction = value;
            }
        }

        private string _ProblemReason;
        [Size(SizeAttribute.Unlimited)]
        public string ProblemReason
        {
            get
            {
                return _ProblemReason;
            }
            set
            {
                _ProblemReason = value;
            }
        }


        /// <summary>
        /// The association name must match the one on the AttachFileToProject side so XPO pairs the
        /// two ends, and the GetCollection argument must equal this property's name.
        /// </summary>
        [Association("ProblemStatement-AttachFileToProject")]
        public XPCollection<AttachFileToProject> Files
        {
            get { return GetCollection<AttachFileToProject>("Files"); }
        }


        public ProblemStatement() : base() { }
        public override void AfterConstruction()
        {
            base.AfterConstruction();
        }

    }
}
