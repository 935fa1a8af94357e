// Part of the XPO stand-in (DevExpress.Xpo): what is stored of a persistent class. Its public fields
// and public read-write properties are its columns, a member whose type is persistent is a reference
// stored as that object's Oid, and a collection property with an association is filled from the
// references that carry the same association name.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace DevExpress.Xpo
{
    internal sealed class ClassInfo
    {
        private static readonly Dictionary<Type, ClassInfo> cache = new Dictionary<Type, ClassInfo>();
        private readonly Dictionary<string, PersistentMember> byName;

        private ClassInfo(Type type)
        {
            Type = type;
            TableName = type.Name;
            var members = new List<PersistentMember>();
            var chain = new Stack<Type>();
            for (Type t = type; t != typeof(XPObject); t = t.BaseType)
                chain.Push(t);
            foreach (Type t in chain)
            {
                const BindingFlags flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly;
                foreach (FieldInfo field in t.GetFields(flags).Where(f => !f.IsInitOnly))
                    members.Add(new PersistentMember(field, field.FieldType));
                foreach (PropertyInfo property in t.GetProperties(flags).Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0))
                    members.Add(new PersistentMember(property, property.PropertyType));
            }
            Members = members;
            byName = members.ToDictionary(m => m.Name);
        }

        public Type Type { get; }
        public string TableName { get; }
        public IList<PersistentMember> Members { get; }

        public static ClassInfo Get(Type type)
        {
            lock (cache)
            {
                if (!cache.TryGetValue(type, out ClassInfo info))
                    cache[type] = info = new ClassInfo(type);
                return info;
            }
        }

        public PersistentMember Find(string name)
        {
            if (!byName.TryGetValue(name, out PersistentMember member))
                throw new ArgumentException("'" + name + "' is not a persistent member of " + Type.FullName + ".");
            return member;
        }

        /// <summary>
        /// The reference of this class that pairs with the owner's collection of the association.
        /// </summary>
        public PersistentMember FindReference(string association, Type ownerType)
        {
            PersistentMember member = Members.FirstOrDefault(m => m.IsReference && m.Association == association && m.Type.IsAssignableFrom(ownerType));
            if (member == null)
                throw new InvalidOperationException(Type.FullName + " has no reference of the association '" + association + "'.");
            return member;
        }
    }

    internal sealed class PersistentMember
    {
        private readonly MemberInfo member;

        public PersistentMember(MemberInfo member, Type type)
        {
            this.member = member;
            Type = type;
            Name = member.Name;
            IsReference = typeof(XPObject).IsAssignableFrom(type);
            Association = member.GetCustomAttribute<AssociationAttribute>()?.Name;
            SizeAttribute size = member.GetCustomAttribute<SizeAttribute>();
            Size = size != null ? size.Size : type == typeof(string) ? SizeAttribute.DefaultStringSize : 0;
        }

        public string Name { get; }
        public Type Type { get; }
        public bool IsReference { get; }
        public string Association { get; }
        public int Size { get; }

        public object GetValue(object target)
        {
            return member is FieldInfo field ? field.GetValue(target) : ((PropertyInfo)member).GetValue(target);
        }

        public void SetValue(object target, object value)
        {
            if (member is FieldInfo field)
                field.SetValue(target, value);
            else
                ((PropertyInfo)member).SetValue(target, value);
        }

        /// <summary>
        /// The value as the file keeps it; null for a null value.
        /// </summary>
        public string ToText(object value)
        {
            if (value == null)
                return null;
            if (IsReference)
                return ((XPObject)value).Oid.ToString(CultureInfo.InvariantCulture);
            if (value is DateTime date)
                return date.ToString("o", CultureInfo.InvariantCulture);
            if (value is float || value is double)
                return ((IFormattable)value).ToString("R", CultureInfo.InvariantCulture);
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The stored text as the member's value; a reference is the object of that Oid.
        /// </summary>
        public object FromText(string text, Session session)
        {
            if (text == null)
                return Type.IsValueType ? Activator.CreateInstance(Type) : null;
            if (IsReference)
                return session.GetObject(ClassInfo.Get(Type), int.Parse(text, CultureInfo.InvariantCulture));
            if (Type == typeof(DateTime))
                return DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            return Convert.ChangeType(text, Type, CultureInfo.InvariantCulture);
        }
    }
}
