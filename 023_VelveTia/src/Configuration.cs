using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Xpo;

namespace VelveTia
{
    /// <summary>
    /// The project that selections are analysed for: the stored ProjectInformation, edited and saved.
    /// </summary>
    public class AnalysisConfiguration : EntryForm
    {
        private readonly ProjectInformation projectInformation;
        private readonly TextBox projectName, companyName, applicationName, communicationFunction, managerName, projectIdentification, projectDescription;

        public AnalysisConfiguration()
            : base("Selection Configuration", true)
        {
            XPCollection stored = new XPCollection();
            stored.ObjectType = typeof(ProjectInformation);
            this.projectInformation = stored.Cast<ProjectInformation>().FirstOrDefault() ?? new ProjectInformation();
            this.projectName = this.AddText("Project Name", this.projectInformation.ProjectName, false, false);
            this.companyName = this.AddText("Company Name", this.projectInformation.CompanyName, false, false);
            this.applicationName = this.AddText("Application Name", this.projectInformation.ApplicationName, false, false);
            this.communicationFunction = this.AddText("Communication Function", this.projectInformation.CommunicationFunction, false, false);
            this.managerName = this.AddText("Manager Name", this.projectInformation.ManagerName, false, false);
            this.projectIdentification = this.AddText("Project Identification", this.projectInformation.ProjectIdentification, false, false);
            this.projectDescription = this.AddText("Project Description", this.projectInformation.ProjectDescription, true, false);
        }

        protected override void Save()
        {
            this.projectInformation.ProjectName = this.projectName.Text;
            this.projectInformation.CompanyName = this.companyName.Text;
            this.projectInformation.ApplicationName = this.applicationName.Text;
            this.projectInformation.CommunicationFunction = this.communicationFunction.Text;
            this.projectInformation.ManagerName = this.managerName.Text;
            this.projectInformation.ProjectIdentification = this.projectIdentification.Text;
            this.projectInformation.ProjectDescription = this.projectDescription.Text;
            this.projectInformation.Save();
        }
    }

    /// <summary>
    /// The mail account that feedback is communicated through: the stored CommunicationData, edited
    /// and saved.
    /// </summary>
    public class CommunicationConfiguration : EntryForm
    {
        private readonly CommunicationData communicationData;
        private readonly TextBox personName, personEmail, outgoingServer, incomingServer, userName, personPassword, serverSecurity;
        private readonly NumericUpDown outgoingPort, incomingPort, timeOut;
        private readonly CheckBox useAuthentication;

        public CommunicationConfiguration()
            : base("Communication Configuration", true)
        {
            XPCollection stored = new XPCollection();
            stored.ObjectType = typeof(CommunicationData);
            this.communicationData = stored.Cast<CommunicationData>().FirstOrDefault() ?? new CommunicationData();
            this.personName = this.AddText("Person Name", this.communicationData.PersonName, false, false);
            this.personEmail = this.AddText("Person Email", this.communicationData.PersonEmail, false, false);
            this.outgoingServer = this.AddText("Outgoing Server", this.communicationData.OutgoingServer, false, false);
            this.outgoingPort = this.AddNumber("Outgoing Port", this.communicationData.OutgoingPort);
            this.incomingServer = this.AddText("Incoming Server", this.communicationData.IncomingServer, false, false);
            this.incomingPort = this.AddNumber("Incoming Port", this.communicationData.IncomingPort);
            this.userName = this.AddText("User Name", this.communicationData.UserName, false, false);
            this.personPassword = this.AddText("Password", this.communicationData.PersonPassword, false, false);
            this.personPassword.UseSystemPasswordChar = true;
            this.serverSecurity = this.AddText("Server Security", this.communicationData.ServerSecurity, false, false);
            this.useAuthentication = this.AddCheck("Use Authentication", this.communicationData.UseAuthentication);
            this.timeOut = this.AddNumber("Time Out", this.communicationData.TimeOut);
        }

        protected override void Save()
        {
            this.communicationData.PersonName = this.personName.Text;
            this.communicationData.PersonEmail = this.personEmail.Text;
            this.communicationData.OutgoingServer = this.outgoingServer.Text;
            this.communicationData.OutgoingPort = this.outgoingPort.Value;
            this.communicationData.IncomingServer = this.incomingServer.Text;
            this.communicationData.IncomingPort = this.incomingPort.Value;
            this.communicationData.UserName = this.userName.Text;
            this.communicationData.PersonPassword = this.personPassword.Text;
            this.communicationData.ServerSecurity = this.serverSecurity.Text;
            this.communicationData.UseAuthentication = this.useAuthentication.Checked;
            this.communicationData.TimeOut = this.timeOut.Value;
            this.communicationData.UserIdentification = Environment.UserName;
            this.communicationData.MachineIdentification = Environment.MachineName;
            this.communicationData.Save();
        }
    }

    /// <summary>
    /// A request for feedback to ObvaDor, kept as a requested feedback.
    /// </summary>
    public class RequestFeedbackFromObvaDor : EntryForm
    {
        private readonly TextBox fromPerson, applicationName, request;

        public RequestFeedbackFromObvaDor()
            : base("Request Feedback from ObvaDor", true)
        {
            this.fromPerson = this.AddText("From Person", Environment.UserName, false, false);
            this.applicationName = this.AddText("Application Name", "VelveTia Toolbar", false, false);
            this.request = this.AddText("Request", null, true, false);
        }

        protected override void Save()
        {
            ProjectFeedback projectFeedback = new ProjectFeedback();
            projectFeedback.FeedbackType = "Requested";
            projectFeedback.FromPerson = this.fromPerson.Text;
            projectFeedback.ToPerson = "ObvaDor";
            projectFeedback.ApplicationName = this.applicationName.Text;
            projectFeedback.FeedbackDate = DateTime.Now.ToString("yyyy-MM-dd");
            projectFeedback.FeedbackTime = DateTime.Now.ToString("HH:mm");
            projectFeedback.FeedbackContent = this.request.Text;
            projectFeedback.Save();
        }
    }

    public class AboutVelveTia : EntryForm
    {
        public AboutVelveTia()
            : base("About ObvaDor Information Analysis", false)
        {
            this.AddText("Product", "VelveTia toolbar for ObvaDor", false, true);
            this.AddText("Version", typeof(AboutVelveTia).Assembly.GetName().Version.ToString(), false, true);
            this.AddText("Information Folder", InformationHelper.InformationDirectory, false, true);
        }
    }
}
