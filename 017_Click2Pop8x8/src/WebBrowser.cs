/*
 * Exactly two browser descriptors, because the private constructor allows no other instances. The
 * lower-case shortName is matched against registry key names and launched as an executable by
 * Utilities, while longName appears in prompts.
 */
namespace Click2Pop8x8
{
	class WebBrowser
	{
		public static readonly WebBrowser Firefox = new WebBrowser("firefox", "Mozilla Firefox");
		public static readonly WebBrowser Chrome = new WebBrowser("chrome", "Google Chrome");

		public readonly string shortName;
		public readonly string longName;

		private WebBrowser(string shortName, string longName)
		{
			this.shortName = shortName;
			this.longName = longName;
		}
	}
}
