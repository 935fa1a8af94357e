using DevExpress.Xpo;

namespace VelveTia
{
    public class PrincipleInsideReference : XPObject
    {
        ///the clicked principle on when a user click the obvador ribbon
        //store the original html principle, if any information is added, the new html will be stored in PrincipleName
        public string ActualPrinciple;
        public string PrincipleName;
        string _PrincipleDescription;

        //stort the original html aspect, if any information is added, the new html will be stored in AspectName
        public string ActualAspect;
        public string AspectName;
        string _AspectDescription;
        /// <summary>
        /// Unlimited size avoids XPO's default string length limit for long descriptions.
        /// </summary>
        [Size(SizeAttribute.Unlimited)]
        public string PrincipleDescription
        {
            get { return _PrincipleDescription; }
            set { _PrincipleDescription = value; }
        }

        [Size(SizeAttribute.Unlimited)]
        public string AspectDescription
        {
            get { return _AspectDescription; }
            set { _AspectDescription = value; }
        }

        int _PrincipleID;

        /// <summary>
        /// This association name must match the one on AttachFileToProject's side.
        /// </summary>
        [Association("PrincipleInsideReference-AttachFileToProject")]
        public XPCollection<AttachFileToProject> Files { get { return GetCollection<AttachFileToProject>("Files"); } }

        public PrincipleInsideReference()
            : base()
        {
        }

        public int PrincipleID
        {
            get { return _PrincipleID; }
            // SetPropertyValue marks the change so XPO saves the new number.
            set { SetPropertyValue("PrincipleID", ref _PrincipleID, value); }
        }


        public override void AfterConstruction()
        {
            base.AfterConstruction();
            // Runs only for newly created records. It reads the highest PrincipleID stored so far
            // and takes the next one up.
            object maxPrincipleID = Session.Evaluate(GetType(), DevExpress.Data.Filtering.CriteriaOperator.Parse("Max(PrincipleID)"), null);
            // Max returns null when no records are stored, so the first record gets 1; if the
            // highest is 7, the new one gets 8.
            if (maxPrincipleID == null)
            this.PrincipleID = 1;
            else
            this.PrincipleID = (int)(maxPrincipleID) +1;
        }

    }
}
