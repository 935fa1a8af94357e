// Stands in for JSONArrayCollection of the JSONSharp library, with only the members that 016 calls.
using System.Collections.Generic;

namespace JSONSharp.Collections
{
    /// <summary>
    /// A JSON array of the given values, in their order.
    /// </summary>
    public class JSONArrayCollection : JSONValue
    {
        private readonly List<JSONValue> values;

        public JSONArrayCollection(List<JSONValue> values)
        {
            this.values = values;
        }

        public override string ToString()
        {
            return "[" + string.Join(",", values) + "]";
        }
    }
}
