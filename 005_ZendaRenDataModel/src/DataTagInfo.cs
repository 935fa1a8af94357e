/*
 * Enumerations classifying data tags, the kind of content captured, and the export formats.
 */
namespace ZendaRen.DataModel
{
    public enum DataTagType
    {
        MasterColumn,
        DetailColumn,
        PageIterator
    }

    public enum DataCaptureType
    {
        Text,
        Image,
        Link,
        HTML
    }

    public enum DataFormat
    {
        CSV_UNICODE, CSV_ASCII, HTML, SQL, XML, RAW, JSON
    }

}
