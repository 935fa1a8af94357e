using System;
using System.Collections.Generic;

namespace ZendaRen.DataModel
{
    /// <summary>
    /// One collected value: the field it belongs to, the element's path and the data read from it.
    /// </summary>
    [Serializable]
    public class DataItem
    {
        public string FieldName { get; set; }
        public string Data { get; set; }
        public List<PathElement> Path { get; set; }
        public DataCaptureType DataCaptureType { get; set; }
        public bool IsInvalid { get; set; }
    }

    /// <summary>
    /// A label near a detail field ("Price:"). The field is found from the label's current place
    /// through PathToData, so it is still found when the detail page moves it.
    /// </summary>
    [Serializable]
    public class DataPrompt : DataItem
    {
        public List<PathElement> PathToData { get; set; }
    }
}
