/*
 * Enumerations naming the scraper commands and the two browser modes.
 */
namespace ZendaRen.DataModel
{
    public enum ScraperCommand
    {
        Collect, CollectHidden, Show, Schedule, Browse, None
    }

    public enum WebBrowserMode { Explorer, Standalone }


}
