using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;

namespace VelveTia
{
    /// <summary>
    /// A list of stored records (those of ObjectType that meet the criteria, or the rows given), one
    /// column per member, with a Close button.
    /// </summary>
    public class RecordList : Form
    {
        protected readonly TreeList treeListRecords = new TreeList();

        public RecordList(string title, System.Type objectType, string criteria, params string[] columns)
            : this(title, columns)
        {
            XPCollection records = new XPCollection();
            records.ObjectType = objectType;
            if (criteria != null)
                records.Criteria = CriteriaOperator.Parse(criteria);
            this.treeListRecords.DataSource = records;
        }

        /// <summary>
        /// columns holds a caption and a member name for each column.
        /// </summary>
        public RecordList(string title, params string[] columns)
        {
            this.Text = title;
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ClientSize = new System.Drawing.Size(760, 420);
            for (int i = 0; i < columns.Length; i += 2)
            {
                TreeListColumn column = new TreeListColumn();
                column.Caption = columns[i];
                column.FieldName = columns[i + 1];
                column.Visible = true;
                column.VisibleIndex = i / 2;
                column.Width = 120;
                this.treeListRecords.Columns.Add(column);
            }
            this.treeListRecords.Dock = DockStyle.Fill;
            this.treeListRecords.OptionsBehavior.Editable = false;
            this.treeListRecords.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.treeListRecords.OptionsView.ShowRoot = false;
            Button buttonClose = new Button();
            buttonClose.Name = "buttonClose";
            buttonClose.Text = "Close";
            buttonClose.Dock = DockStyle.Bottom;
            buttonClose.DialogResult = DialogResult.Cancel;
            this.CancelButton = buttonClose;
            this.Controls.Add(this.treeListRecords);
            this.Controls.Add(buttonClose);
        }
    }

    public class ListOfFeedback : RecordList
    {
        public ListOfFeedback()
            : base("List of Feedback", typeof(ProjectFeedback), null, "Feedback Type", "FeedbackType", "Application Name", "ApplicationName",
                  "From Person", "FromPerson", "To Person", "ToPerson", "Feedback Date", "FeedbackDate", "Feedback Time", "FeedbackTime")
        {
        }
    }

    public class ListOfFeedbackRequested : RecordList
    {
        public ListOfFeedbackRequested()
            : base("List of Feedback Requested", typeof(ProjectFeedback), "FeedbackType == 'Requested'", "Application Name", "ApplicationName",
                  "From Person", "FromPerson", "To Person", "ToPerson", "Date Requested", "FeedbackDate", "Time Requested", "FeedbackTime")
        {
        }
    }

    public class ListFlaggedSelection : RecordList
    {
        public ListFlaggedSelection()
            : base("List of Flagged Selection", typeof(FlagEntityForAnalysis), null, "Page Title", "PageTitle", "Document", "DocumentType",
                  "Reason for Analysis", "FlagReason", "Date Flagged", "FlagDate", "Time Flagged", "FlagTime")
        {
        }
    }

    public class ListOfAnalysis : RecordList
    {
        public ListOfAnalysis()
            : base("List of Analysis", typeof(ProblemStatement), null, "Problem Name", "ProblemName", "Action Name", "ActionName",
                  "Reason Name", "ReasonName", "Page Address", "ProblemStatementIdentification")
        {
        }
    }

    public class ListOfRetainedAnalysis : RecordList
    {
        public ListOfRetainedAnalysis()
            : base("List of Retained Analysis", typeof(ProjectProblemSolution), null, "Solution Number", "SolutionNumber", "Problem", "ActualProblem",
                  "Explanation", "AdditionalExplanation", "Date Retained", "SolutionDate", "Time Retained", "SolutionTime")
        {
        }
    }

    public class ListIdentifiedPrinciple : RecordList
    {
        public ListIdentifiedPrinciple()
            : base("List of Identified Principle", typeof(PrincipleInsideReference), null, "Principle ID", "PrincipleID",
                  "Principle Name", "PrincipleName", "Principle Description", "PrincipleDescription")
        {
        }
    }

    public class ListInterpretedPrinciple : RecordList
    {
        public ListInterpretedPrinciple()
            : base("List of Interpreted Principle", typeof(PrincipleInsideReference), null, "Principle ID", "PrincipleID",
                  "Aspect Name", "AspectName", "Aspect Description", "AspectDescription")
        {
        }
    }

    public class ListSelectionRelatedPrinciple : RecordList
    {
        public ListSelectionRelatedPrinciple()
            : base("List of Selection Related with Principle", typeof(PrincipleInsideReference), null, "Principle ID", "PrincipleID",
                  "Principle", "ActualPrinciple", "Aspect", "ActualAspect")
        {
        }
    }

    /// <summary>
    /// Every stored selection: flagged, analysed, and given as feedback.
    /// </summary>
    public class SelectionHistory : RecordList
    {
        public SelectionHistory()
            : base("List of Selection", "Kept As", "Kind", "Selection", "Selection")
        {
            List<SelectionRecord> records = new List<SelectionRecord>();
            records.AddRange(Stored<FlagEntityForAnalysis>().Select(f => new SelectionRecord("Flagged for Analysis", f.FlaggedSelection)));
            records.AddRange(Stored<ProblemStatement>().Select(p => new SelectionRecord("Analysis", p.ActualProblem)));
            records.AddRange(Stored<ProjectFeedback>().Where(f => f.FeedbackType != "Requested" || f.ToPerson != "ObvaDor")
                .Select(f => new SelectionRecord("Feedback " + f.FeedbackType, f.FeedbackContent)));
            this.treeListRecords.DataSource = records;
        }

        private static IEnumerable<T> Stored<T>() where T : XPObject
        {
            XPCollection stored = new XPCollection();
            stored.ObjectType = typeof(T);
            return stored.Cast<T>();
        }

        public class SelectionRecord
        {
            public SelectionRecord(string kind, string selection)
            {
                this.Kind = kind;
                this.Selection = selection;
            }

            public string Kind { get; }
            public string Selection { get; }
        }
    }
}
