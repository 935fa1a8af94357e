using System;
using System.Collections.Generic;
using System.Web.Script.Serialization;

namespace ZendaRen.DataModel
{
    /// <summary>
    /// A field the user marked on the page: a master or detail column, or the next-page element.
    /// </summary>
    [Serializable]
    public class DataTag : DataItem
    {
        public DataTagType DataTagType { get; set; }
        public string HRef { get; set; }
        public string Error { get; set; }
        public DataPrompt Prompt { get; set; }

        /// <summary>
        /// The data as it is shown and collected, with the surrounding white space removed.
        /// </summary>
        [ScriptIgnore]
        public string ProcessedData
        {
            get { return Data == null ? null : Data.Trim(); }
        }

        /// <summary>
        /// The path that places the field on the page: the prompt's when there is one, since the
        /// field is then found relative to it.
        /// </summary>
        [ScriptIgnore]
        public List<PathElement> BasePath
        {
            get { return Prompt != null ? Prompt.Path : Path; }
        }

        /// <summary>
        /// Images are captured as their source and everything else as its text (an anchor
        /// "Next" gives "Next"); a tag's capture type can be changed afterwards.
        /// </summary>
        public static DataCaptureType GetDefaultDataCaptureType(mshtml.IHTMLElement element)
        {
            return string.Equals(element.tagName, "IMG", StringComparison.OrdinalIgnoreCase) ? DataCaptureType.Image : DataCaptureType.Text;
        }

        public DataTag Clone()
        {
            var clone = new DataTag
            {
                FieldName = FieldName,
                Data = Data,
                Path = PathElement.Clone(Path),
                DataCaptureType = DataCaptureType,
                IsInvalid = IsInvalid,
                DataTagType = DataTagType,
                HRef = HRef,
                Error = Error
            };
            if (Prompt != null)
            {
                clone.Prompt = new DataPrompt
                {
                    FieldName = Prompt.FieldName,
                    Data = Prompt.Data,
                    Path = PathElement.Clone(Prompt.Path),
                    DataCaptureType = Prompt.DataCaptureType,
                    IsInvalid = Prompt.IsInvalid,
                    PathToData = PathElement.Clone(Prompt.PathToData)
                };
            }
            return clone;
        }

        public static List<DataTag> Clone(List<DataTag> dataTags)
        {
            return dataTags.ConvertAll(dt => dt.Clone());
        }
    }
}
