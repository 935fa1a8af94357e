/*
 * Stores one person's record within a project as an XPO persistent object, whose public fields and
 * unlimited-size properties XPO maps to columns, with linked attachments loaded through Files.
 */
using DevExpress.Xpo;

namespace VelveTia
{
    public class PeopleInProject : XPObject
    {
        /// <summary>
        /// With no Session argument, the base constructor binds the object to XPO's default
        /// session.
        /// </summary>
        public PeopleInProject() { }

        public string PersonName;
        public string PersonFunction;
        public string PersonIdentification;
        public string SystemEquivalent;
        public string FunctionEquivalent;
        public string PersonTitle;
        public string PersonFunctionIdentification;
        /// <summary>
        /// Dates are kept as plain strings, so nothing here parses or checks them.
        /// </summary>
        public string DateAddedToProject;
        public string PersonLocation;
        public string SiteName;
        public string PersonExpertise;
        public string EmailAddress;
        public string PhoneNumber;
        public string PersonID;
        public string CountryName;
        public string CityAndState;
        private string _PersonAddress;
        private string _PersonFunctionDescription;
        public decimal PercentCompleted;
        public string CompletedDate;

        /// <summary>
        /// Unlimited size lifts XPO's default string length limit for this column.
        /// </summary>
        [SizeAttribute(SizeAttribute.Unlimited)]
        public string PersonFunctionDescription
        {
            get { return _PersonFunctionDescription; }
            set { _PersonFunctionDescription = value; }
        }
        [SizeAttribute(SizeAttribute.Unlimited)]
        public string PersonAddress
        {
            get { return _PersonAddress; }
            set { _PersonAddress = value; }
        }

        [Association("PeopleInProject-AttachFileToProject")]
        public XPCollection<AttachFileToProject> Files
        {
            // The name passed to GetCollection must equal the property name for XPO to resolve the
            // association.
            get { return GetCollection<AttachFileToProject>("Files"); }
        }
    }
}
