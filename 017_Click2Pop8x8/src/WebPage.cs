/*
 * Describes one configured web page by name, URL, caller name and caller number, as read from
 * daemon XML by Utilities.GetWebPages. Name is fixed after construction, while the other three can
 * be changed. Equals compares all four fields, and ToString writes the page back as a webPage XML
 * element with the attribute names GetWebPages reads.
 */
using System;
using System.Security;

namespace Click2Pop8x8
{
	class WebPage
	{
		private string name;
		private string url;
		private string callerName;
		private string callerNumber;

		public string Name { get { return name; } }
		public string URL { get { return url; } set { url = value; } }
		public string CallerName { get { return callerName; } set { callerName = value; } }
		public string CallerNumber { get { return callerNumber; } set { callerNumber = value; } }

		public WebPage(string name, string url, string callerName, string callerNumber)
		{
			this.name = name;
			this.url = url;
			this.callerName = callerName;
			this.callerNumber = callerNumber;
		}

		public override bool Equals(object obj)
		{
			// base.Equals is reference equality here, so the same object returns true at once;
			// otherwise obj must be a WebPage whose four strings all match by ordinal comparison.
			if(base.Equals(obj))
				return true;
			WebPage webPage = obj as WebPage;
			return (webPage != null && webPage.name == name && webPage.url == url && webPage.callerName == callerName && webPage.callerNumber == callerNumber);
		}

		public override string ToString()
		{
			// SecurityElement.Escape turns &lt;, &gt;, &amp;, quotes and apostrophes into entities
			// so each value stays inside its attribute; a null field escapes to null and is joined
			// as empty.
			return "<webPage name=\"" + SecurityElement.Escape(name) + "\" url=\"" + SecurityElement.Escape(url) + "\" callerName=\"" + SecurityElement.Escape(callerName) + "\" callerNumber=\"" + SecurityElement.Escape(callerNumber) + "\" />";
		}
	}
}
