/*
 * Enumerates three places where images are placed: data, pictures or web.
 */
namespace ZendaRen.DataModel
{
    public enum ImageLocation { Data, MyPictures, Web }
}
