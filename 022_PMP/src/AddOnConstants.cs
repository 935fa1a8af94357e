/*
 * Holds settings and session values as public static fields of one class with no methods, so any
 * code can overwrite them and every later reader sees the change. Fields without initializers
 * start at C# defaults: null for strings and the list, false for bools and 0 for ints.
 */
using System.Collections.Generic;

namespace PMP
{
    class AddOnConstants
    {
        /// <summary>
        /// These numeric defaults are mutable fields, not const, so they can be changed at run
        /// time.
        /// </summary>
        public static int SESSIONTIMEOUT = 2;
        public static int PASSWORDDISPLAYTIMEOUT = 10;
        public static int CLIPBOARDTIMEOUT = 30;
        public static int LOGOUTTIMEOUT = 240;
        public static int RDPPORT = 7576;
        public static string HOSTNAME;
        public static string PORT;
        public static string GLOBALORGNAME;
        public static string ORGNAME;
        public static string PMPDOMAINNAME;
        public static string FIRSTFACTOR;
        public static string DEFAULTDOMAIN;
        public static string BASELANGUAGE;
        public static string REBRANDLOGONAME;
        public static string AUTHTOKEN;
        public static string LOGINNAME;
        public static string DOMAINNAME;
        public static string SECONDFACTOR;
        public static string BUILDNUMBER;
        public static string ADDONEXE_LOCATION;
        public static string BANNERLINK;
        public static string BANNERBUTTON;
        public static string BANNERMESSAGE;
        public static bool ISAUTOKILLTIMER_STARTED;
        public static string APPPATH;
        public static string TEMPHOST;
        public static string TEMPPORT;
        public static int XAXIS;
        public static int YAXIS;
        public static bool ISSECONDFACTORENABLED;
        public static bool ISUSERTWOFACTORENABLED;
        public static bool GLOBALTREE;
        public static bool STATISTICSCOLLECTIONSTATUS;
        public static bool MSPENABLED;
        public static bool ISLOCALAUTHENABLED;
        /// <summary>
        /// Stays null until some code assigns a list, so reading it earlier needs a null check.
        /// </summary>
        public static List<string> DOMAINLIST;

        /// <summary>
        /// Starts at 0 explicitly, the same as the int default.
        /// </summary>
        public static int orgVisiblity = 0;
    }
}
