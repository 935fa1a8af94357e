// Stands in for XPObject of DevExpress.Xpo, with only the members that 023's persistent classes
// use: an object stored by its session under an Oid that the data layer gives it on its first Save.
// AfterConstruction runs for an object created in code, not for one the session loads.
using System;
using System.Collections.Generic;

namespace DevExpress.Xpo
{
    public class XPObject
    {
        /// <summary>
        /// Above zero while a session builds loaded objects on this thread.
        /// </summary>
        [ThreadStatic]
        internal static int Loading;

        private readonly Dictionary<string, XPCollection> collections = new Dictionary<string, XPCollection>();

        /// <summary>
        /// An object of XpoDefault.Session.
        /// </summary>
        public XPObject()
        {
            Session = XpoDefault.Session;
            if (Loading == 0)
                AfterConstruction();
        }

        /// <summary>
        /// 0 until the object is first saved.
        /// </summary>
        public int Oid { get; internal set; }

        public Session Session { get; internal set; }

        internal bool IsDeleted { get; set; }

        public virtual void AfterConstruction()
        {
        }

        public void Save()
        {
            Session.Save(this);
        }

        /// <summary>
        /// Marks the object deleted in the store; PurgeDeletedObjects removes it.
        /// </summary>
        public void Delete()
        {
            Session.Delete(this);
        }

        protected bool SetPropertyValue<T>(string propertyName, ref T propertyValueHolder, T newValue)
        {
            if (EqualityComparer<T>.Default.Equals(propertyValueHolder, newValue))
                return false;
            propertyValueHolder = newValue;
            return true;
        }

        /// <summary>
        /// The objects whose reference of the property's association points at this one.
        /// </summary>
        protected XPCollection<T> GetCollection<T>(string propertyName) where T : XPObject
        {
            if (!collections.TryGetValue(propertyName, out XPCollection collection))
            {
                AssociationAttribute association = (AssociationAttribute)Attribute.GetCustomAttribute(GetType().GetProperty(propertyName), typeof(AssociationAttribute));
                if (association == null)
                    throw new InvalidOperationException(GetType().FullName + "." + propertyName + " has no association.");
                collections[propertyName] = collection = new XPCollection<T>(this, ClassInfo.Get(typeof(T)).FindReference(association.Name, GetType()));
            }
            return (XPCollection<T>)collection;
        }
    }
}
