// Stands in for ValueConverter of DevExpress.Xpo.Metadata, with only the members that 023's
// Encryption overrides: the conversion of a member's value to and from the type it is stored as.
using System;

namespace DevExpress.Xpo.Metadata
{
    public abstract class ValueConverter
    {
        public abstract object ConvertToStorageType(object value);

        public abstract object ConvertFromStorageType(object value);

        public abstract Type StorageType { get; }
    }
}
