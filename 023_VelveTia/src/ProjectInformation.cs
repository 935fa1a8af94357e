/*
 * Defines a project record that XPO persists, holding descriptive text fields, a numeric status
 * and the files attached to the project. XPO maps the public fields and properties to columns. The
 * description is declared with unlimited size so long text is not cut to XPO's default string
 * length. Files is the "many" side of a named association with AttachFileToProject; XPO resolves
 * it from the association name.
 */
using DevExpress.Xpo;
using DevExpress.XtraTreeList;
using System.Drawing;

namespace VelveTia
{
    /// <summary>
    /// s.ProjectName, s.CompanyName, s.ApplicationName, s.CommunicationFunction, s.ManagerName, 
    /// s.ProjectIdentification, s.ProjectStatus, s.ProjectDescription, s.PartOfApplication, s.PartOfFunction, 
    /// s.PartOfResult, s.GroupOfFunction, s.GroupOfApplication, s.GroupOfResult, 
    /// 
    /// We Will Use This Class And Store It In XPO
    /// </summary>
    public class ProjectInformation : XPObject
    {
        public ProjectInformation()
        {
        }

        public string ProjectName;
        public string CompanyName;
        public string ApplicationName;
        public string CommunicationFunction;
        public string ManagerName;
        public string ProjectIdentification;
        /// <summary>
        /// Stored as a float; nothing in this class checks its range.
        /// </summary>
        public float  ProjectStatus;
        string _ProjectDescription;
        [Size(SizeAttribute.Unlimited)]
        public string ProjectDescription
        {
            get { return _ProjectDescription; }
            set{ _ProjectDescription = value; }
        }

        public string PartOfApplication;
        public string PartOfFunction;
        public string PartOfResult;
        public string GroupOfFunction;
        public string GroupOfApplication;
        public string GroupOfResult;

        // Files
        [Association("ProjectInformation-AttachFileToProject")]
        public XPCollection<AttachFileToProject> Files
        {
            // The string must match the property name, because XPO looks up the association member
            // by it.
            get { return GetCollection<AttachFileToProject>("Files"); }
        }

        public override void AfterConstruction()
        {
            // Keeps XPO's base initialisation for newly created objects.
            base.AfterConstruction();
        }
    }
}
