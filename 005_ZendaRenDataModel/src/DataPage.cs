using System;
using System.Collections.Generic;
using System.Data;

namespace ZendaRen.DataModel
{
    /// <summary>
    /// One collected record.
    /// </summary>
    [Serializable]
    public class DataPage
    {
        public List<DataItem> DataItems { get; set; }

        public DataPage()
        {
            DataItems = new List<DataItem>();
        }

        /// <summary>
        /// A page is valid when the share of its items that were found reaches minQuality
        /// (0.35 = 35 %). A page with no items is not valid.
        /// </summary>
        public bool IsValidPage(double minQuality)
        {
            if (DataItems.Count == 0)
            {
                return false;
            }
            int validCount = DataItems.FindAll(item => !item.IsInvalid).Count;
            return (double)validCount / DataItems.Count >= minQuality;
        }
    }

    /// <summary>
    /// The records of a collection run.
    /// </summary>
    [Serializable]
    public class DataPageList
    {
        public List<DataPage> DataPages { get; set; }

        public DataPageList()
        {
            DataPages = new List<DataPage>();
        }

        public void AddDataPages(List<DataPage> dataPages)
        {
            DataPages.AddRange(dataPages);
        }

        public DataTable ToDataTable()
        {
            return ToDataTable(0);
        }

        /// <summary>
        /// One row per record, in order, and one text column per field name in the order the
        /// fields first appear. Each column's caption is the field name and its extended property
        /// "DataCaptureType" the field's capture type. maxRecords 0 means no limit.
        /// </summary>
        public DataTable ToDataTable(int maxRecords)
        {
            var table = new DataTable("DataPages");
            List<DataPage> pages = maxRecords > 0 && DataPages.Count > maxRecords ? DataPages.GetRange(0, maxRecords) : DataPages;
            foreach (DataPage page in pages)
            {
                foreach (DataItem item in page.DataItems)
                {
                    if (!table.Columns.Contains(item.FieldName))
                    {
                        DataColumn column = table.Columns.Add(item.FieldName, typeof(string));
                        column.Caption = item.FieldName;
                        column.ExtendedProperties["DataCaptureType"] = item.DataCaptureType;
                    }
                }
            }
            foreach (DataPage page in pages)
            {
                DataRow row = table.NewRow();
                foreach (DataItem item in page.DataItems)
                {
                    // A field found twice in one record (a detail field also on the list page)
                    // keeps its first value.
                    if (row.IsNull(item.FieldName))
                    {
                        row[item.FieldName] = (object)item.Data ?? DBNull.Value;
                    }
                }
                table.Rows.Add(row);
            }
            return table;
        }
    }
}
