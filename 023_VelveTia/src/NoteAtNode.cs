using DevExpress.Xpo;

namespace VelveTia
{
    /// <summary>
    /// Notes The User Can Put With The Nodes.
    /// </summary>
    public class NoteAtNode : XPObject
    {
        public NoteAtNode()
        {
        }

        public string NodeNumber;
        public string NoteDate;
        public string NoteTime;

        string _ActualNote;
        /// <summary>
        /// Unlimited size lets a note of any length be stored, instead of XPO's default string
        /// length.
        /// </summary>
        [Size(SizeAttribute.Unlimited)]
        public string ActualNote
        {
            get { return _ActualNote; }
            set { _ActualNote = value; }
        }
    }
}
