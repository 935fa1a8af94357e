// Stands in for JSONObjectCollection of the JSONSharp library, with only the members that 016 calls.
using System.Collections.Generic;
using JSONSharp.Values;

namespace JSONSharp.Collections
{
    /// <summary>
    /// A JSON object; its members are written in the order they were added.
    /// </summary>
    public class JSONObjectCollection : JSONValue
    {
        private readonly List<KeyValuePair<JSONStringValue, JSONValue>> members = new List<KeyValuePair<JSONStringValue, JSONValue>>();

        public void Add(JSONStringValue name, JSONValue value)
        {
            members.Add(new KeyValuePair<JSONStringValue, JSONValue>(name, value));
        }

        public override string ToString()
        {
            List<string> texts = new List<string>();
            foreach (KeyValuePair<JSONStringValue, JSONValue> member in members)
                texts.Add(member.Key + ":" + member.Value);
            return "{" + string.Join(",", texts) + "}";
        }
    }
}
