using System;
using System.Windows.Forms;

namespace VelveTia
{
    /// <summary>
    /// Analyses the saved selection: the problem it states, the action and the reason, saved as a
    /// ProblemStatement; retained, the analysis is also kept as a numbered ProjectProblemSolution.
    /// </summary>
    public class AnalysisDialog : EntryForm
    {
        private readonly TextBox problemName, problemDescription, actionName, problemAction, reasonName, problemReason;
        private readonly CheckBox retain;

        public AnalysisDialog(string documentType)
            : base("Analyze Selection", true)
        {
            this.AddSelection(documentType);
            this.problemName = this.AddText("Problem Name", null, false, false);
            this.problemDescription = this.AddText("Problem Description", null, true, false);
            this.actionName = this.AddText("Action Name", null, false, false);
            this.problemAction = this.AddText("Problem Action", null, true, false);
            this.reasonName = this.AddText("Reason Name", null, false, false);
            this.problemReason = this.AddText("Problem Reason", null, true, false);
            this.retain = this.AddCheck("Retain Analysis", false);
        }

        protected override void Save()
        {
            ProblemStatement problemStatement = new ProblemStatement();
            problemStatement.ActualProblem = SavedSelection();
            problemStatement.ProblemName = this.problemName.Text;
            problemStatement.ProblemDescription = this.problemDescription.Text;
            problemStatement.ActionName = this.actionName.Text;
            problemStatement.ProblemAction = this.problemAction.Text;
            problemStatement.ReasonName = this.reasonName.Text;
            problemStatement.ProblemReason = this.problemReason.Text;
            problemStatement.ProblemStatementIdentification = AnalysisHelper.FileName;
            problemStatement.Save();

            if (this.retain.Checked)
            {
                ProjectProblemSolution solution = new ProjectProblemSolution();
                solution.ActualProblem = this.problemName.Text;
                solution.AdditionalExplanation = this.problemDescription.Text;
                solution.SolutionDate = DateTime.Now.ToString("yyyy-MM-dd");
                solution.SolutionTime = DateTime.Now.ToString("HH:mm");
                solution.Save();
            }
        }
    }
}
