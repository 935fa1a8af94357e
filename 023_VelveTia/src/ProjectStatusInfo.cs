/*
 * Defines an XPO persistent record of completion percentages and completion dates for a person's
 * function and a group's function, with each public field mapped to a column.
 */
using System;

namespace VelveTia
{
    public class ProjectStatusInfo : DevExpress.Xpo.XPObject
    {
        public string PersonName;
        public string PersonFunction;
        public string GroupName;
        public string GroupFunction;

        public float PersonPercentCompleted;
        public float GroupFunctionStatus;

        public DateTime PersonFunctionCompletedDate;
        public DateTime GroupFunctionCompletedDate;

        public ProjectStatusInfo() : base() { }
        public override void AfterConstruction()
        {
            base.AfterConstruction();
        }
    }
}
