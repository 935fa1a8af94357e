using System;
using DevExpress.Xpo;

namespace VelveTia
{
    /// <summary>
    /// A selection flagged to be analysed later, with the page it comes from and why.
    /// </summary>
    public class FlagEntityForAnalysis : XPObject
    {
        public string DocumentType;
        public string PageTitle;
        public string PageAddress;
        public string FlagDate;
        public string FlagTime;

        string _FlaggedSelection;
        [Size(SizeAttribute.Unlimited)]
        public string FlaggedSelection
        {
            get { return _FlaggedSelection; }
            set { _FlaggedSelection = value; }
        }

        string _FlagReason;
        [Size(SizeAttribute.Unlimited)]
        public string FlagReason
        {
            get { return _FlagReason; }
            set { _FlagReason = value; }
        }

        public FlagEntityForAnalysis()
        {
        }
    }

    /// <summary>
    /// Flags the saved selection: fills the given FlagEntityForAnalysis and saves it.
    /// </summary>
    public class FlagEntityForAnalysisDialog : EntryForm
    {
        private readonly FlagEntityForAnalysis flagEntity;
        private readonly string documentType;
        private readonly System.Windows.Forms.TextBox flagReason;

        public FlagEntityForAnalysisDialog(FlagEntityForAnalysis flagEntity, string documentType)
            : base("Flag Selection for Analysis", true)
        {
            this.flagEntity = flagEntity;
            this.documentType = documentType;
            this.AddSelection(documentType);
            this.flagReason = this.AddText("Reason for Analysis", null, true, false);
        }

        protected override void Save()
        {
            this.flagEntity.DocumentType = this.documentType;
            this.flagEntity.PageTitle = AnalysisHelper.ProjectName;
            this.flagEntity.PageAddress = AnalysisHelper.FileName;
            this.flagEntity.FlaggedSelection = SavedSelection();
            this.flagEntity.FlagReason = this.flagReason.Text;
            this.flagEntity.FlagDate = DateTime.Now.ToString("yyyy-MM-dd");
            this.flagEntity.FlagTime = DateTime.Now.ToString("HH:mm");
            this.flagEntity.Save();
        }
    }
}
