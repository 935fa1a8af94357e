using DevExpress.Xpo;

namespace VelveTia
{
    /// <summary>
    /// A file attached to a record: the other side of each Files association.
    /// </summary>
    public class AttachFileToProject : XPObject
    {
        public string FileName;
        public string FileType;

        PrincipleInsideReference _PrincipleInsideReference;
        [Association("PrincipleInsideReference-AttachFileToProject")]
        public PrincipleInsideReference PrincipleInsideReference
        {
            get { return _PrincipleInsideReference; }
            set { SetPropertyValue("PrincipleInsideReference", ref _PrincipleInsideReference, value); }
        }

        ProjectProblemSolution _ProjectProblemSolution;
        [Association("ProjectProblemSolution-AttachFileToProject")]
        public ProjectProblemSolution ProjectProblemSolution
        {
            get { return _ProjectProblemSolution; }
            set { SetPropertyValue("ProjectProblemSolution", ref _ProjectProblemSolution, value); }
        }

        ProblemStatement _ProblemStatement;
        [Association("ProblemStatement-AttachFileToProject")]
        public ProblemStatement ProblemStatement
        {
            get { return _ProblemStatement; }
            set { SetPropertyValue("ProblemStatement", ref _ProblemStatement, value); }
        }

        CommHolderInfo _CommHolderInfo;
        [Association("CommHolderInfo-AttachFileToProject")]
        public CommHolderInfo CommHolderInfo
        {
            get { return _CommHolderInfo; }
            set { SetPropertyValue("CommHolderInfo", ref _CommHolderInfo, value); }
        }

        PeopleInProject _PeopleInProject;
        [Association("PeopleInProject-AttachFileToProject")]
        public PeopleInProject PeopleInProject
        {
            get { return _PeopleInProject; }
            set { SetPropertyValue("PeopleInProject", ref _PeopleInProject, value); }
        }

        ProjectInformation _ProjectInformation;
        [Association("ProjectInformation-AttachFileToProject")]
        public ProjectInformation ProjectInformation
        {
            get { return _ProjectInformation; }
            set { SetPropertyValue("ProjectInformation", ref _ProjectInformation, value); }
        }

        public AttachFileToProject()
        {
        }
    }
}
