// Stands in for JSONStringValue of the JSONSharp library, with only the members that 016 calls.
using System.Text;

namespace JSONSharp.Values
{
    /// <summary>
    /// A JSON string; ToString gives it quoted, with quotes, backslashes and control characters
    /// escaped. A null string is written as null.
    /// </summary>
    public class JSONStringValue : JSONValue
    {
        private readonly string value;

        public JSONStringValue(string value)
        {
            this.value = value;
        }

        public override string ToString()
        {
            if (value == null)
                return "null";
            StringBuilder json = new StringBuilder("\"");
            foreach (char c in value)
            {
                switch (c)
                {
                    case '"': json.Append("\\\""); break;
                    case '\\': json.Append("\\\\"); break;
                    case '\n': json.Append("\\n"); break;
                    case '\r': json.Append("\\r"); break;
                    case '\t': json.Append("\\t"); break;
                    default:
                        if (c < ' ')
                            json.Append("\\u").Append(((int)c).ToString("x4"));
                        else
                            json.Append(c);
                        break;
                }
            }
            return json.Append('"').ToString();
        }
    }
}
