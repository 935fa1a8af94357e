// Stands in for JSONValue of the JSONSharp library, with only the members that 016 calls.
namespace JSONSharp
{
    /// <summary>
    /// A JSON value; ToString gives its JSON text.
    /// </summary>
    public abstract class JSONValue
    {
        public abstract override string ToString();
    }
}
