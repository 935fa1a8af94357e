/*
 * Enumerates whether a response brings a new page or a partial update.
 */
namespace ZendaRen.DataModel
{
    public enum ResponseType { NewPage, PartialUpdate}
}
