/*
 * Turns a message code into text from a MessageStrings resource next to the calling type. When the
 * lookup or formatting fails, the code itself is returned. The short overloads find the caller by
 * walking the stack, so the resource set comes from the first type outside this assembly. A code
 * may carry its own inserts after a separator, and these become format arguments.
 */
using System;
using System.Diagnostics;
using System.Resources;

namespace ZendaRen.DataAccess
{
    public class MessageManager
    {
        private const string MESSAGE_RESOURSE = "MessageStrings";

        private MessageManager()
        {
        }
        
        public static string CreateMessage(string code)
        {
            return CreateMessage(GetSender(), code);
        }

        public static string CreateMessage(string code, params object[] args)
        {
            return CreateMessage(GetSender(), code, args);
        }

        /// <summary>
        /// Example: "SAVE_FAILED|report.csv" looks up SAVE_FAILED and formats it with "report.csv"
        /// as {0}. If the result is just the bare key, the whole original string is returned so the
        /// inserts stay visible. Any of '|', ',' or ';' splits the code, so inserts cannot contain
        /// them.
        /// </summary>
        private static string CreateMessage(Type sender, string code)
        {
            char[] sep = { '|', ',', ';' };
            string[] tokens = code.Split(sep);
            string actualCode = code;
            string[] inserts = null;
            if (tokens.GetLength(0) > 1)
            {
                actualCode = tokens[0];
                inserts = (string[])Array.CreateInstance(typeof(string), tokens.GetLength(0) - 1);
                for (int i = 0; i < tokens.GetLength(0) - 1; i++)
                    inserts[i] = tokens[i + 1].Trim();
            }
            string message = CreateMessage(sender, actualCode, inserts);
            if (message == actualCode)
                message = code;
            return message;

        }
        
        /// <summary>
        /// Missing or empty resource text means the code itself is used as the format. A failed
        /// lookup or String.Format, such as a placeholder index beyond args, returns the code
        /// unformatted.
        /// </summary>
        public static string CreateMessage(Type sender, string code, params object[] args)
        {
            string format = "";
            try
            {
                ResourceManager rm = new ResourceManager(sender.Namespace + "." + MESSAGE_RESOURSE, sender.Assembly);
                format = rm.GetString(code);
                if (format == null || format == "")
                    format = code;
                if (args != null)
                    format = String.Format(format, args);
            }
            catch
            {
                format = "";
            }
            return (format == null || format == "") ? code : format;
        }
        
        /// <summary>
        /// Frame 0 is GetSender itself, so the walk starts at 1 and stops at the first method whose
        /// type lies outside this assembly.
        /// </summary>
        private static Type GetSender()
        {
            StackTrace stackTrace = new StackTrace();


            int level = 0;
            StackFrame stackFrame = null;
            do
            {
                level++;
                stackFrame = stackTrace.GetFrame(level);
            } while (stackFrame.GetMethod().ReflectedType.Assembly == typeof(MessageManager).Assembly);
            Type type = stackFrame.GetMethod().ReflectedType;
            return type;
        }

    }

}
