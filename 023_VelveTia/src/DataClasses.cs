/*
 * DevExpress XPO persistent classes for tasks, linked documents and mail-server settings, plus a
 * value converter that writes values as strings and reads them back as DateTime. The three data
 * classes derive from XPObject, so XPO supplies their key and maps their public fields and
 * properties to storage columns.
 */
using DevExpress.Xpo;
using System;

namespace VelveTia
{
    public class TaskList : XPObject
    {
        /// <summary>
        /// Date, priority and completion state are plain strings, so any parsing or validation is
        /// left to callers.
        /// </summary>
        public string TaskName;

        public string TaskDate;

        public string TaskPriority;

        public string TaskCompleted;

        string _TaskNote;
        /// <summary>
        /// Size(-1) maps TaskNote to an unlimited-length column instead of the default string
        /// length.
        /// </summary>
        [Size(-1)]
        public string TaskNote
        {
            get { return _TaskNote; }
            set { _TaskNote = value; }
        }

        public TaskList()
        { }
        /// <summary>
        /// XPO calls AfterConstruction only for newly created objects, not ones loaded from
        /// storage.
        /// </summary>
        public override void AfterConstruction()
        {
            base.AfterConstruction();
        }
    }
    public class LinkedDocument : XPObject
    {
        public string DocumentName, DocumentType, DocumentTitle, DocumentLink;

        public LinkedDocument()
        { }

        public override void AfterConstruction()
        {
            base.AfterConstruction();
        }
    }

    public class CommunicationData : XPObject
    {
        private DateTime _RegistrationDate;
        public string
            PersonName, 
            PersonEmail, 
            OutgoingServer,
            IncomingServer,
            UserName,
            PersonPassword,
            ServerSecurity,
            UserIdentification,
            MachineIdentification;
        public bool UseAuthentication;
        public decimal TimeOut, IncomingPort, OutgoingPort;

        public CommunicationData()
        { }
    }
    public class Encryption : DevExpress.Xpo.Metadata.ValueConverter
    {

        #region ValueConverter implementation
        public override object ConvertToStorageType(object value)
        {
            // The stored text is whatever ToString() yields, and ConvertFromStorageType must be
            // able to parse it back with Convert.ToDateTime.
            return value.ToString();
        }
        public override object ConvertFromStorageType(object value)
        {
            return Convert.ToDateTime(value);
        }
        /// <summary>
        /// XPO uses StorageType to choose the column type, so members using this converter get
        /// string columns.
        /// </summary>
        public override Type StorageType
        {
            get
            {
                return typeof(string);
            }
        }
        #endregion
    }
}
