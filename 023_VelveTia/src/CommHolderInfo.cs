using DevExpress.Xpo;
using DevExpress.Data.Filtering;
using System.Windows.Forms;


namespace VelveTia
{
    //This class and an instance of it is used for holding reusable info 
    //about common communications infrastructure and equipment holders 
    public class CommHolderInfo : XPObject
    {
        #region usable info
        public string PersonName;
        public string CommHolderIdentification;
        public string FunctionRelated;
        string _FunctionDescription;
        /// <summary>
        /// Size -1 maps to an unlimited-length column, so long descriptions are not cut off.
        /// </summary>
        [SizeAttribute(-1)]
        public string FunctionDescription
        {
            get { return _FunctionDescription; }
            set { _FunctionDescription = value; }
        }
        #endregion

        #region housekeeping Properties
        int _CommHolderID;
        public int CommHolderID
        {
            get { return _CommHolderID; }
            set { SetPropertyValue("CommHolderID", ref _CommHolderID, value); }
        }
        #endregion

        #region Relationships
        /// <summary>
        /// This association name must match the one on the AttachFileToProject side.
        /// </summary>
        [AssociationAttribute("CommHolderInfo-AttachFileToProject")]
        public XPCollection<AttachFileToProject> Files
        {
            get
            {
                // The name passed here must equal this property's name.
                return GetCollection<AttachFileToProject>("Files");
            }
        }
        #endregion


             
        public CommHolderInfo()
        {
        }

        /// <summary> 
        /// After construction. Assigns the next CommHolderID, 
        /// one above the highest one stored so far (1 if there is none) 
        /// </summary> 
        public override void AfterConstruction()
        {
            base.AfterConstruction();
            // Max over stored CommHolderID values is null when nothing is stored, giving 1; if the
            // highest stored is 7, the new record gets 8.
            object maxHolderIDObject = Session.Evaluate(GetType(), CriteriaOperator.Parse("Max(CommHolderID)"), null);
            CommHolderID =
                (maxHolderIDObject == null) ? 1 : ((int)maxHolderIDObject) + 1;
        }

    }
}
