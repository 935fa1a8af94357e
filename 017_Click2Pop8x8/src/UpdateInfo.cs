/*
 * Immutable result of parsing daemon XML: whether the server's version is newer, an announcement
 * URL and its text, an interval and the configured web pages.
 */
namespace Click2Pop8x8
{
	class UpdateInfo
	{
		private bool updateRequired;
		private string url;
		private string urlText;
		private int millisecondsTimeout;
		private WebPage[] webPages;

		public bool UpdateRequired { get { return updateRequired; } }
		public string Url { get { return url; } }
		public string UrlText { get { return urlText; } }
		public int MillisecondsTimeout { get { return millisecondsTimeout; } }
		public WebPage[] WebPages { get { return webPages; } }

		public UpdateInfo(bool updateRequired, string url, string urlText, int hoursTimeout, WebPage[] webPages)
		{
			this.updateRequired = updateRequired;
			this.url = url;
			this.urlText = urlText;
			// Hours become milliseconds; 24 gives 86,400,000. The int product overflows for values
			// above 596.
			this.millisecondsTimeout = hoursTimeout * 3600000;
			this.webPages = webPages;
		}
	}
}
