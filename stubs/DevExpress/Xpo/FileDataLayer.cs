// Part of the XPO stand-in (DevExpress.Xpo): the data layer of XpoDefault.GetDataLayer. It keeps the
// objects in the file that the connection string names, as plain XML: one Table per class with its
// Columns (name, type, size) and one Row per object (its Oid, and an element per member that is not
// null). A deleted object keeps its row, marked with GCRecord, until PurgeDeletedObjects removes it.
// Every call reads the file and every change writes it, so all sessions and processes share it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using DevExpress.Xpo.DB;

namespace DevExpress.Xpo
{
    internal sealed class StoredRow
    {
        public int Oid;
        public Dictionary<string, string> Values = new Dictionary<string, string>();
    }

    internal sealed class FileDataLayer : IDataLayer
    {
        private static readonly object sync = new object();
        private readonly string path;

        public FileDataLayer(string path, AutoCreateOption autoCreateOption)
        {
            this.path = path;
            lock (sync)
            {
                if (!File.Exists(path))
                    new XDocument(new XElement("Database")).Save(path);
            }
        }

        /// <summary>
        /// The rows of the class that are not marked deleted.
        /// </summary>
        public List<StoredRow> Select(ClassInfo classInfo)
        {
            lock (sync)
            {
                XElement table = XDocument.Load(path).Root.Elements("Table").FirstOrDefault(t => (string)t.Attribute("Name") == classInfo.TableName);
                if (table == null)
                    return new List<StoredRow>();
                return table.Elements("Row").Where(r => r.Attribute("GCRecord") == null).Select(r =>
                {
                    var row = new StoredRow { Oid = (int)r.Attribute("Oid") };
                    foreach (XElement value in r.Elements())
                        row.Values[value.Name.LocalName] = value.Value;
                    return row;
                }).ToList();
            }
        }

        /// <summary>
        /// Writes the object's row and returns its Oid; an object without one (0 or less) gets the
        /// table's next.
        /// </summary>
        public int Store(ClassInfo classInfo, int oid, IDictionary<string, string> values)
        {
            lock (sync)
            {
                XDocument document = XDocument.Load(path);
                XElement table = Table(document, classInfo);
                XElement row = oid > 0 ? table.Elements("Row").FirstOrDefault(r => (int)r.Attribute("Oid") == oid) : null;
                if (row == null)
                {
                    if (oid <= 0)
                    {
                        oid = (int)table.Attribute("NextOid");
                        table.SetAttributeValue("NextOid", oid + 1);
                    }
                    row = new XElement("Row", new XAttribute("Oid", oid));
                    table.Add(row);
                }
                row.RemoveNodes();
                foreach (KeyValuePair<string, string> value in values.Where(v => v.Value != null))
                    row.Add(new XElement(value.Key, value.Value));
                document.Save(path);
                return oid;
            }
        }

        public void MarkDeleted(ClassInfo classInfo, int oid)
        {
            lock (sync)
            {
                XDocument document = XDocument.Load(path);
                XElement row = Table(document, classInfo).Elements("Row").FirstOrDefault(r => (int)r.Attribute("Oid") == oid);
                if (row == null)
                    return;
                row.SetAttributeValue("GCRecord", DateTime.Now.Ticks.ToString(CultureInfo.InvariantCulture));
                document.Save(path);
            }
        }

        /// <summary>
        /// Removes every row marked deleted, in every table.
        /// </summary>
        public void Purge()
        {
            lock (sync)
            {
                XDocument document = XDocument.Load(path);
                document.Root.Elements("Table").Elements("Row").Where(r => r.Attribute("GCRecord") != null).Remove();
                document.Save(path);
            }
        }

        /// <summary>
        /// The class's table, created with its columns when the class is first stored, and given the
        /// columns it lacks.
        /// </summary>
        private static XElement Table(XDocument document, ClassInfo classInfo)
        {
            XElement table = document.Root.Elements("Table").FirstOrDefault(t => (string)t.Attribute("Name") == classInfo.TableName);
            if (table == null)
            {
                table = new XElement("Table", new XAttribute("Name", classInfo.TableName), new XAttribute("NextOid", 1));
                document.Root.Add(table);
            }
            foreach (PersistentMember member in classInfo.Members)
            {
                if (table.Elements("Column").Any(c => (string)c.Attribute("Name") == member.Name))
                    continue;
                var column = new XElement("Column", new XAttribute("Name", member.Name),
                    new XAttribute("Type", member.IsReference ? "Oid of " + member.Type.Name : member.Type.FullName));
                if (member.Size != 0)
                    column.SetAttributeValue("Size", member.Size);
                XElement last = table.Elements("Column").LastOrDefault();
                if (last != null)
                    last.AddAfterSelf(column);
                else
                    table.AddFirst(column);
            }
            return table;
        }
    }
}
