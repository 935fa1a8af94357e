using System;

namespace ZendaRen.DataAccess
{
    /// <summary>
    /// A daily task: Command with Arguments from StartDateTime on, every Interval days.
    /// </summary>
    public class TaskToSchedule
    {
        public string Name { get; set; }
        public string Command { get; set; }
        public string Arguments { get; set; }
        public DateTime StartDateTime { get; set; }
        public short Interval { get; set; }
    }
}
