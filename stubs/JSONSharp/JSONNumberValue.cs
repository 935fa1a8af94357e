// Stands in for JSONNumberValue of the JSONSharp library, with only the members that 016 calls.
using System.Globalization;

namespace JSONSharp.Values
{
    public class JSONNumberValue : JSONValue
    {
        private readonly long value;

        public JSONNumberValue(long value)
        {
            this.value = value;
        }

        public override string ToString()
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }
    }
}
