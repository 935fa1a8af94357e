/*
 * Holds the settings for one phone extension as five plain string properties with no checks on
 * their values. ToString writes every field out, passwords included, in quotes.
 */
using System;
using System.Linq;
using System.Text;

namespace Click2Pop8x8
{
    class Extension
    {

        private String pbxName;
        private String pbxPassword;
        private String extensionNumber;
        private String vmPassword;
        private String phoneNumber;

        public String PbxName
        {
            set { this.pbxName = value; }
            get { return this.pbxName; }
        }

        public String PbxPassword
        {
            set { this.pbxPassword = value; }
            get { return this.pbxPassword; }
        }

        public String ExtensionNumber
        {
            set { this.extensionNumber = value; }
            get { return this.extensionNumber; }
        }

        public String VmPassword
        {
            set { this.vmPassword = value; }
            get { return this.vmPassword; }
        }

        public String PhoneNumber
        {
            set { this.phoneNumber = value; }
            get { return this.phoneNumber; }
        }

        public override string ToString()
        {
            // The text starts with the base ToString result, which is the full type name, and the
            // bracketed field list follows it. A null field shows as an empty pair of quotes,
            // because Append ignores null.
            StringBuilder sb = new StringBuilder(base.ToString());
            sb.Append("[pbxName=\"");
            sb.Append(this.pbxName);
            sb.Append("\",pbxPassword=\"");
            sb.Append(this.pbxPassword);
            sb.Append("\",extensionNumber=\"");
            sb.Append(this.extensionNumber);
            sb.Append("\",vmPassword=\"");
            sb.Append(this.vmPassword);
            sb.Append("\",phoneNumber=\"");
            sb.Append(this.phoneNumber);
            sb.Append("\"]");
            return sb.ToString();
        }
    }
}
