// Stands in for Session of DevExpress.Xpo, with only the members that 023 calls: Evaluate of Max,
// DropIdentityMap and PurgeDeletedObjects, and what XPObject and XPCollection ask of it. It works on
// XpoDefault.DataLayer and keeps an identity map: one object per stored row while the map lasts.
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Data.Filtering;

namespace DevExpress.Xpo
{
    public class Session
    {
        private readonly Dictionary<Type, Dictionary<int, XPObject>> identityMap = new Dictionary<Type, Dictionary<int, XPObject>>();
        private IDataLayer mapLayer;

        /// <summary>
        /// Raised when an object of this session is deleted, so that the collections that hold it
        /// let it go.
        /// </summary>
        internal event Action<XPObject> ObjectDeleted;

        /// <summary>
        /// The data layer; the identity map belongs to one data layer and is dropped when
        /// XpoDefault.DataLayer is replaced.
        /// </summary>
        internal FileDataLayer Layer
        {
            get
            {
                IDataLayer layer = XpoDefault.DataLayer;
                if (layer == null)
                    throw new InvalidOperationException("XpoDefault.DataLayer is not set.");
                if (!ReferenceEquals(layer, mapLayer))
                {
                    identityMap.Clear();
                    mapLayer = layer;
                }
                return (FileDataLayer)layer;
            }
        }

        /// <summary>
        /// The aggregate (Max) of a member over the stored objects of the type that meet the criteria
        /// (all when it is null); null when there are none.
        /// </summary>
        public object Evaluate(Type objType, CriteriaOperator expression, CriteriaOperator criteria)
        {
            var aggregate = expression as AggregateOperand;
            if (aggregate == null)
                throw new NotSupportedException("Only an aggregate such as Max(Member) is evaluated.");
            ClassInfo classInfo = ClassInfo.Get(objType);
            IEnumerable<Func<string, object>> rows = Layer.Select(classInfo).Select(row => (Func<string, object>)(name => RowValue(classInfo, row, name)));
            if (!ReferenceEquals(criteria, null))
                rows = rows.Where(row => criteria.Fit(row));
            return aggregate.Aggregate(rows.ToList());
        }

        public void DropIdentityMap()
        {
            identityMap.Clear();
        }

        public void PurgeDeletedObjects()
        {
            Layer.Purge();
        }

        /// <summary>
        /// The stored objects of the class whose row passes the filter and that meet the criteria.
        /// </summary>
        internal List<XPObject> Load(ClassInfo classInfo, Func<StoredRow, bool> rowFilter, CriteriaOperator criteria)
        {
            var objects = new List<XPObject>();
            foreach (StoredRow row in Layer.Select(classInfo).Where(rowFilter))
            {
                XPObject obj = Materialize(classInfo, row);
                if (ReferenceEquals(criteria, null) || criteria.Fit(name => MemberValue(classInfo, obj, name)))
                    objects.Add(obj);
            }
            return objects;
        }

        internal XPObject GetObject(ClassInfo classInfo, int oid)
        {
            FileDataLayer layer = Layer;
            if (identityMap.TryGetValue(classInfo.Type, out Dictionary<int, XPObject> objects) && objects.TryGetValue(oid, out XPObject obj))
                return obj;
            StoredRow row = layer.Select(classInfo).FirstOrDefault(r => r.Oid == oid);
            return row == null ? null : Materialize(classInfo, row);
        }

        internal void Save(XPObject obj)
        {
            ClassInfo classInfo = ClassInfo.Get(obj.GetType());
            FileDataLayer layer = Layer;
            if (obj.IsDeleted)
            {
                layer.MarkDeleted(classInfo, obj.Oid);
                return;
            }
            var values = new Dictionary<string, string>();
            foreach (PersistentMember member in classInfo.Members)
            {
                object value = member.GetValue(obj);
                if (member.IsReference && value is XPObject referenced && referenced.Oid <= 0)
                    referenced.Save();
                values[member.Name] = member.ToText(value);
            }
            bool isNew = obj.Oid <= 0;
            obj.Oid = layer.Store(classInfo, obj.Oid, values);
            if (isNew)
                Map(classInfo)[obj.Oid] = obj;
        }

        internal void Delete(XPObject obj)
        {
            obj.IsDeleted = true;
            if (obj.Oid > 0)
                Layer.MarkDeleted(ClassInfo.Get(obj.GetType()), obj.Oid);
            ObjectDeleted?.Invoke(obj);
        }

        internal static object MemberValue(ClassInfo classInfo, XPObject obj, string name)
        {
            return name == "Oid" ? obj.Oid : classInfo.Find(name).GetValue(obj);
        }

        private object RowValue(ClassInfo classInfo, StoredRow row, string name)
        {
            if (name == "Oid")
                return row.Oid;
            row.Values.TryGetValue(name, out string text);
            return classInfo.Find(name).FromText(text, this);
        }

        private Dictionary<int, XPObject> Map(ClassInfo classInfo)
        {
            if (!identityMap.TryGetValue(classInfo.Type, out Dictionary<int, XPObject> objects))
                identityMap[classInfo.Type] = objects = new Dictionary<int, XPObject>();
            return objects;
        }

        /// <summary>
        /// The row's object: the one in the identity map, or a new one, built without
        /// AfterConstruction (it is loaded, not created) and filled from the row.
        /// </summary>
        private XPObject Materialize(ClassInfo classInfo, StoredRow row)
        {
            Dictionary<int, XPObject> objects = Map(classInfo);
            if (objects.TryGetValue(row.Oid, out XPObject obj))
                return obj;
            XPObject.Loading++;
            try
            {
                obj = (XPObject)Activator.CreateInstance(classInfo.Type, true);
            }
            finally
            {
                XPObject.Loading--;
            }
            obj.Session = this;
            obj.Oid = row.Oid;
            objects[row.Oid] = obj;
            foreach (PersistentMember member in classInfo.Members)
            {
                row.Values.TryGetValue(member.Name, out string text);
                member.SetValue(obj, member.FromText(text, this));
            }
            return obj;
        }
    }
}
