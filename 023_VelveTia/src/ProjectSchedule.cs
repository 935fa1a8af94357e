/*
 * XPO persistent record of a project's start and end dates and times, kept as strings, plus
 * unlimited-length schedule notes.
 */
using DevExpress.Xpo;
using System.Windows.Forms;
using DevExpress.Xpo.DB;

namespace VelveTia
{
    public class ProjectSchedule : XPObject
    {
        /// <summary>
        /// Plain strings, so no date format or start-before-end check applies.
        /// </summary>
        public string StartDate;
        public string EndDate;
        public string StartTime;
        public string EndTime;

        string _AdditionalScheduleInformation;
        /// <summary>
        /// Lifts XPO's default string column length limit.
        /// </summary>
        [Size(SizeAttribute.Unlimited)]
        public string AdditionalScheduleInformation
        {
            get { return _AdditionalScheduleInformation; }
            set { _AdditionalScheduleInformation = value; }
        }

        public ProjectSchedule()
            : base()
        {
        }

        public override void AfterConstruction()
        {
            base.AfterConstruction();
        }


    }


}
