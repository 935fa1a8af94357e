// Stands in for XPO's SizeAttribute and AssociationAttribute (DevExpress.Xpo), with only the members
// that 023's persistent classes use. The data layer writes the size into the table's columns and
// pairs an association's collection with the reference that carries the same name.
using System;

namespace DevExpress.Xpo
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public sealed class SizeAttribute : Attribute
    {
        /// <summary>
        /// The size of a column without a length limit.
        /// </summary>
        public const int Unlimited = -1;

        /// <summary>
        /// The size of a string column without the attribute.
        /// </summary>
        internal const int DefaultStringSize = 100;

        public SizeAttribute(int size)
        {
            Size = size;
        }

        public int Size { get; }
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public sealed class AssociationAttribute : Attribute
    {
        public AssociationAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}
