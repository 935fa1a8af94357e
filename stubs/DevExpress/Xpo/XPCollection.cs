// Stands in for XPCollection and XPCollection<T> of DevExpress.Xpo, with only the members that 023
// uses: the stored objects of ObjectType that meet Criteria, loaded from the session on first use and
// again after Reload or a change of Criteria; a data source for the tree list stand-in. The collection
// of an association holds the stored objects whose reference points at its owner.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using DevExpress.Data.Filtering;

namespace DevExpress.Xpo
{
    public class XPCollection : Component, ISupportInitialize, IEnumerable
    {
        private readonly XPObject owner;
        private readonly PersistentMember reference;
        private Type objectType;
        private CriteriaOperator criteria;
        private Session session;
        private List<XPObject> objects;

        public XPCollection()
        {
        }

        internal XPCollection(XPObject owner, Type objectType, PersistentMember reference)
        {
            this.owner = owner;
            this.objectType = objectType;
            this.reference = reference;
            session = owner.Session;
        }

        /// <summary>
        /// Raised when the collection's content is to be read again.
        /// </summary>
        internal event EventHandler Reset;

        public Type ObjectType
        {
            get { return objectType; }
            set
            {
                objectType = value;
                Reload();
            }
        }

        public CriteriaOperator Criteria
        {
            get { return criteria; }
            set
            {
                criteria = value;
                Reload();
            }
        }

        /// <summary>
        /// XpoDefault.Session, or the owner's for an association.
        /// </summary>
        public Session Session
        {
            get { return session ?? XpoDefault.Session; }
        }

        public void Reload()
        {
            Detach();
            Reset?.Invoke(this, EventArgs.Empty);
        }

        public IEnumerator GetEnumerator()
        {
            return Objects.GetEnumerator();
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }

        protected List<XPObject> Objects
        {
            get
            {
                if (objects == null)
                {
                    Session current = Session;
                    if (objectType == null)
                        objects = new List<XPObject>();
                    else if (owner != null)
                    {
                        string ownerOid = owner.Oid.ToString(CultureInfo.InvariantCulture);
                        objects = owner.Oid > 0
                            ? current.Load(ClassInfo.Get(objectType), row => row.Values.TryGetValue(reference.Name, out string oid) && oid == ownerOid, criteria)
                            : new List<XPObject>();
                    }
                    else
                        objects = current.Load(ClassInfo.Get(objectType), row => true, criteria);
                    current.ObjectDeleted += OnObjectDeleted;
                }
                return objects;
            }
        }

        private void Detach()
        {
            if (objects != null)
                Session.ObjectDeleted -= OnObjectDeleted;
            objects = null;
        }

        private void OnObjectDeleted(XPObject obj)
        {
            if (objects != null && objects.Remove(obj))
                Reset?.Invoke(this, EventArgs.Empty);
        }
    }

    public class XPCollection<T> : XPCollection, IEnumerable<T> where T : XPObject
    {
        internal XPCollection(XPObject owner, PersistentMember reference)
            : base(owner, typeof(T), reference)
        {
        }

        IEnumerator<T> IEnumerable<T>.GetEnumerator()
        {
            return Objects.Cast<T>().GetEnumerator();
        }
    }
}
