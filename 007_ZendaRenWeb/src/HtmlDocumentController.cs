using System;
using System.Collections.Generic;
using mshtml;
using SHDocVw;
using ZendaRen.DataModel;
using ZendaRen.DataAccess;

namespace ZendaRen.Web
{
	public class HtmlDocumentController : IDisposable
	{
		//The html document that we are controlling
		private HTMLDocument _document;
		public List<DocumentFrame> DocumentFrames { get; set; }
		private static List<string> restrictedTags = new List<string>(new string[] { "BODY", "TBODY", "TABLE", "HTML", "FORM", "FRAME", "IFRAME", string.Empty });
		private static List<string> containerTags = new List<string>(new string[] { "BODY", "TBODY", "TABLE", "DIV", "TD", "TR" });

		public HTMLDocument Document {
			get { return _document; }
			set { _document = value; }
		}
		
		/// <summary>
		/// The frame list is captured once here. Path methods do not see frames added to the page
		/// later.
		/// </summary>
		public HtmlDocumentController(HTMLDocument document)
		{
			if (document == null) {
				throw new ArgumentNullException("document");
			}
			this.Document = document;
			this.DocumentFrames = GetDocumentFrames(document);
		}
		//Create a list of frame/iframe element that exist inside a document
		//For each frame child we call recursively ourself again to get and frames that it may contain
		//HtmlDocument.Frames collection array doesnt get populated with accurate information
		//So it has to be manually discovered too
		//http://support.microsoft.com/?scid=kb%3Ben-us%3B179856&x=8&y=11
		public static List<DocumentFrame> GetDocumentFrames(HTMLDocument dispDoc)
		{
			List<DocumentFrame> frames = new List<DocumentFrame>();
			string[] frameTags = new string[] { "FRAME", "IFRAME" };
			if (dispDoc == null) {
				return frames;
			}
			//Enumerate Frames
			IHTMLElementCollection frameCollection;
			foreach (string frameTag in frameTags) {
				frameCollection = dispDoc.getElementsByTagName(frameTag);
				foreach (IHTMLElement frame in frameCollection) {
					//Recursively search this frame for frames
					HTMLDocument doc = ConvertToDocument(frame);
					TreeNode node = ScriptEngine.GetTreeNode(dispDoc, frame);
					if (doc != null && doc.documentElement != null) {
						DocumentFrame df = new DocumentFrame();
						df.Document = doc;
						df.Frame = frame;
						df.Node = node;
						frames.Add(df);
						frames.AddRange(GetDocumentFrames(doc));
					}
				}
			}
			return frames;
		}

		//Determines if a documents frames are all loaded
		//When you open a new internet explorer, the frames are not immediately loaded into the browser document
		//To get them to load, you should perform browser.Document.GetElementsByTagName("HTML")
		//Which causes them to load
		//You can determine if a frame is loaded by checking readystate, if its completed, its loaded
		public static bool AreFramesLoaded(HTMLDocument dispDoc)
		{
			if (dispDoc == null) {
				return false;
			}
			//Enumerate all frames (depth first)
			bool loaded = true;
			List<DocumentFrame> frames = GetDocumentFrames(dispDoc);
			foreach (DocumentFrame df in frames) {
				// Only states other than complete, interactive and uninitialized, such as loading,
				// count as not loaded. Frames with no document are skipped.
				if (df.Document != null && df.Document.readyState != "complete" && df.Document.readyState != "interactive" && df.Document.readyState != "uninitialized") {
					loaded = false;
					break;
				}
			}
			//eliminate references
			ReleaseFrames(frames);
			return loaded;
		}

		/// <summary>
		///  Release references
		/// </summary>
		/// <param name="dfs"></param>
		private static void ReleaseFrames(List<DocumentFrame> dfs)
		{
			if (dfs != null) {
				foreach (DocumentFrame df in dfs) {
					df.Document = null;
					df.Frame = null;
				}
				dfs.Clear();
			}
		}

		//Determines if a documento or any of the frame docments match a certain url
		public static bool IsTargetUrlLoaded(string url, HTMLDocument doc)
		{
			if (string.IsNullOrEmpty(url)) {
				return false;
			}
			if (doc == null) {
				return false;
			}
			// Both sides are normalised through Uri before comparing. A relative or malformed url
			// throws UriFormatException here.
			if (new Uri(doc.url).AbsoluteUri == new Uri(url).AbsoluteUri) {
				return true;
			}
			//Enumerate all frames (depth first)
			bool found = false;
			List<DocumentFrame> frames = GetDocumentFrames(doc);
			foreach (DocumentFrame df in frames) {
				if (df.Document != null && new Uri(df.Document.url).AbsoluteUri == new Uri(url).AbsoluteUri) {
					found = true;
					break;
				}
			}
			//eliminate references
			ReleaseFrames(frames);
			return found;
		}

		/// <summary>
		/// The cast to IWebBrowser2 or the Document access can throw, for example for a frame from
		/// another domain. Any such failure yields null.
		/// </summary>
		public static HTMLDocument ConvertToDocument(IHTMLElement frame)
		{
			try {
				HTMLFrameElement fe = frame as HTMLFrameElement;
				return ((IWebBrowser2)fe).Document as HTMLDocument;
			} catch {
				return null;
			}
		}
		
		public static IHTMLElement ConvertToFrame(HTMLDocument document, List<DocumentFrame> frames)
		{
			DocumentFrame df = frames.Find(delegate(DocumentFrame f) { return f.Document == document; });
			if (df == null) {
				return null;
			}
			return df.Frame;
		}
		
		
		public static string GetElementData(IHTMLElement elm, DataCaptureType captureType)
		{
			NodeContent node = CreateNode(elm);
			return node.GetNodeData(captureType);
		}
		//This method needs to find the first child Image, simply using index 0 wont work often
		//Use recursion, and return the first child image that has a src
		public static NodeContent CreateNode(IHTMLElement elm)
		{
			NodeContent nc = ScriptEngine.GetTreeNode((HTMLDocument)elm.document, elm);
			nc.NodeHRef = GetElementHRef(elm);
			nc.NodeSource = GetElementImage(elm);
			switch (nc.TagName) {
				case "IMG":
					HTMLImg img = elm as HTMLImg;
					if (img != null) {
						nc.Source = img.src;
						nc.NodeSource = nc.Source;
						nc.NodeHRef = img.href != img.src && !string.IsNullOrEmpty(img.href) ? img.href : nc.NodeHRef;
					}
					break;
				case "A":
					HTMLAnchorElement anchor = elm as HTMLAnchorElement;
					if (anchor != null) {
						if (string.IsNullOrEmpty(anchor.href)) {
							nc.NodeHRef = nc.NodeHRef;
						} else {
							nc.NodeHRef = anchor.href;
						}
					}
					break;
			}
			return nc;
		}
		/// <summary>
		/// Returns the first non-empty IMG src in depth-first order, starting with the element
		/// itself. Exceptions are logged and end the search, and null is returned.
		/// </summary>
		private static string GetElementImage(IHTMLElement elm)
		{
			string src = null;
			try {
				if (elm != null) {
					string tag = elm.tagName.ToUpper();
					//Find the first child image (recursively, depth first)
					//Off the top, if this is an image, return it
					if (tag == "IMG") {
						//Get the image source and return it
						HTMLImg img = elm as HTMLImg;
						if (img != null) {
							src = img.src;
						}
					}
					if (!string.IsNullOrEmpty(src)) {
						return src;
					}
					//Not an image, so enumerate its children
					//Depth first
					if (elm.children != null) {
						foreach (IHTMLElement child in ((IHTMLElementCollection)elm.children)) {
							src = GetElementImage(child);
							if (!string.IsNullOrEmpty(src)) {
								return src;
							}
						}
					}
				}
			} catch (Exception ex) {
				Log.WriteLine("HtmlDocumentController, GetElementImage " + ex.Message);
			}
			return src;
		}

		/// <summary>
		/// The search climbs through ancestors until an href is found or it reaches A, BODY or
		/// HTML. An A tag with an empty href stops the climb.
		/// </summary>
		public static string GetElementHRef(IHTMLElement elm)
		{
			string href = null;
			if (elm != null) {
				string tag = elm.tagName.ToUpper();
				switch (tag) {
					case "A":
						HTMLAnchorElement anchor = elm as HTMLAnchorElement;
						if (anchor != null) {
							href = anchor.href;
						}
						break;
					case "IMG":
						HTMLImg img = elm as HTMLImg;
						// An href that equals the src is not treated as a link.
						if (img != null && img.href != img.src) {
							href = img.href;
						}
						break;
				}
				//If no href has been located, and we havent hit the root, go deeper
				if (string.IsNullOrEmpty(href) && tag != "A" && tag != "BODY" && tag != "HTML" && elm.parentElement != null) {
					href = GetElementHRef(elm.parentElement);
				}
				return href;
			} else {
				return href;
			}
		}

		/// <summary>
		/// Collects every non-empty src in depth-first document order, including the element's own
		/// src. Empty and duplicate sources are kept only if non-empty, and duplicates are not
		/// removed.
		/// </summary>
		public static List<string> GetElementImageList(IHTMLElement elm)
		{
			List<string> sources = new List<string>();
			string src = null;
			if (elm != null) {
				string tag = elm.tagName.ToUpper();
				//Find the first child image (recursively, depth first)
				//Off the top, if this is an image, return it
				if (tag == "IMG") {
					//Get the image source and return it
					HTMLImg img = elm as HTMLImg;
					if (img != null) {
						src = img.src;
					}
				}
				//This will be null only if its not an image or if its an image with no src
				if (!string.IsNullOrEmpty(src)) {
					sources.Add(src);
				}
				//Not an image, so enumerate its children
				//Depth first
				if (elm.children != null) {
					foreach (IHTMLElement child in ((IHTMLElementCollection)elm.children)) {
						sources.AddRange(GetElementImageList(child));
					}
				}
			}
			return sources;
		}

		//Recursively get an element
		public static IHTMLElement GetImageElementByIndex(IHTMLElement elm, int targetIndex)
		{
			int currentIndex = 0;
			return GetImageElementByIndex(elm, targetIndex, ref currentIndex);
		}
		/// <summary>
		/// currentIndex is shared by reference across the whole recursion, so IMG elements are
		/// counted in depth-first document order over the entire subtree. For example, targetIndex
		/// 2 returns the third IMG found. Null is returned when the subtree holds fewer images than
		/// that.
		/// </summary>
		private static IHTMLElement GetImageElementByIndex(IHTMLElement elm, int targetIndex, ref int currentIndex)
		{
			//If this is an image, increment current index
			if (elm != null) {
				string tag = elm.tagName.ToUpper();
				if (tag == "IMG") {
					if (currentIndex == targetIndex) {
						return elm;
					} else {
						currentIndex += 1;
					}
				}
				if (elm.children != null) {
					//Recursive (depth first)
					foreach (IHTMLElement child in ((IHTMLElementCollection)elm.children)) {
						IHTMLElement instance = GetImageElementByIndex(child, targetIndex, ref currentIndex);
						if (instance != null) {
							return instance;
						}
					}
				}
			}
			return null;
		}

		public static void HideElement(IHTMLElement elm)
		{
			if (elm.style != null && elm.style != null) {
				elm.style.display = "none";
			}
		}

		public IHTMLElement ConvertToFrame(HTMLDocument document)
		{
			return HtmlDocumentController.ConvertToFrame(document, this.DocumentFrames);
		}

		/// <summary>
		///  This creates just a simple string path that identifies an element
		/// Look up the element visually position
		/// Convert the position and tag into a simple path string
		/// example, nth child 2, div#some-element, nth-child 2, div.table-element table table tr nth child 2 td nth-child 1, img
		/// Now look up the DOM tree for the a-tag, grab its nth-child and tag and add it to the begining of the string
		/// Look up that parents nth-child
		/// </summary>
		/// <param name="element"></param>
		/// <returns></returns>
		public List<PathElement> GetPath(IHTMLElement element)
		{
			HTMLDocument dispDoc = (HTMLDocument)element.document;
			//This will actually return something if its NOT the root document
			IHTMLElement root = this.ConvertToFrame(dispDoc);
			List <PathElement> path = new List<PathElement>();
			//If this is the head document, we keep stepping deeper, but we hold on to the path, and insert it again after we have it
			if (root != null) {
				path.AddRange(GetPath(root));
			}
			path.AddRange(ScriptEngine.GetPath(dispDoc, element));
			return path;
		}
		/// <summary>
		/// An empty list is returned when the two elements live in different documents.
		/// </summary>
		public List<PathElement> GetRelativePath(IHTMLElement anchor, IHTMLElement element)
		{
			HTMLDocument anchorDoc = (HTMLDocument)anchor.document;
			HTMLDocument elmDoc = (HTMLDocument)element.document;
			List <PathElement> path = new List<PathElement>();
			if (anchorDoc == elmDoc) {
				path.AddRange(ScriptEngine.GetRelativePath(anchorDoc, anchor, element));
			}
			return path;
		}
		
		//Go back on each document and find nth-childs, when you encounter a frame, go back one level make a new callback, and find occurances of the key.
		public IHTMLElement GetElement(List<PathElement> fullPath)
		{
			if (fullPath == null) {
				return null;
			}
			List<PathElement> currentPath = new List<PathElement>();
			HTMLDocument doc = this.Document;
			foreach (PathElement currentNode in fullPath) {
				currentPath.Add(currentNode);
				if (currentNode.TagName.ToUpper() == "FRAME" || currentNode.TagName.ToUpper() == "IFRAME") {
					IHTMLElement frame = ScriptEngine.GetElement(doc, currentPath);
					doc = ConvertToDocument(frame);
					currentPath = new List<PathElement>();
				}
			}
			IHTMLElement element = ScriptEngine.GetElement(doc, currentPath);
			// Where the page script cannot be reached, the path is walked through the DOM.
			return element ?? GetElementDirect(fullPath);
		}

		/// <summary>
		/// The loop starts at 1 because path[0] is taken to be the root HTML element, which is
		/// already documentElement. The walk stops at the first step with no match and returns
		/// null.
		/// </summary>
		public IHTMLElement GetElementDirect(List<PathElement> path)
		{
			IHTMLDOMNode currentNode = (IHTMLDOMNode)this.Document.documentElement;
			for (int i = 1; i < path.Count; i++) {
				PathElement pe = path[i];
				currentNode = this.GetChildNode(currentNode, pe);
				if (currentNode == null)
					break;
			}
			return (IHTMLElement)currentNode;
		}

		/// <summary>
		/// A FRAME or IFRAME node steps into its own document's root element and ignores pe.
		/// Otherwise pe.Index counts only element children whose nodeName equals pe.TagName
		/// exactly, so the match is case-sensitive.
		/// </summary>
		private IHTMLDOMNode GetChildNode(IHTMLDOMNode node, PathElement pe)
		{
			if (node == null)
				return null;
			IHTMLDOMNode child = null;
			int count = 0;
			if (node.nodeName.ToUpper().EndsWith("FRAME")) {
				HTMLDocument doc = ConvertToDocument((IHTMLElement)node);
				if (doc != null) {
					child = (IHTMLDOMNode)((DispHTMLDocument)doc).documentElement;
				}
			} else {
				for (IHTMLDOMNode currentNode = node.firstChild; currentNode != null; currentNode = currentNode.nextSibling) {
					if (currentNode is IHTMLElement && currentNode.nodeName == pe.TagName) {
						if (count == pe.Index) {
							child = currentNode;
							break;
						} else {
							count++;
						}
					}
				}
			}
			return child;
		}

		/// <summary>
		/// Each step records its zero-based position among earlier siblings with the same nodeName,
		/// so two DIVs before a DIV give Index 2. The walk uses GetParentElement, so it climbs out
		/// of a frame into the hosting FRAME/IFRAME element. The list is reversed so the outermost
		/// element comes first, which is the order GetElementDirect expects.
		/// </summary>
		public List<PathElement> GetPathDirect(IHTMLDOMNode element)
		{
			List<PathElement> path = new List<PathElement>();
			for (IHTMLDOMNode elm = element; elm != null; elm = this.GetParentElement(elm)) {
				int index = 0;
				IHTMLDOMNode parent = this.GetParentElement(elm);
				if (parent != null) {
					for (IHTMLDOMNode child = parent.firstChild; child != null; child = child.nextSibling) {
						if (elm is IHTMLElement) {
							if (elm == child)
								break;
							if (elm.nodeName == child.nodeName)
								index++;
						}
					}
				}
				path.Add(new PathElement { Index = index, TagName = elm.nodeName, ClassName = ((IHTMLElement)elm).className });
			}
			path.Reverse();
			return path;
		}
		
		/// <summary>
		/// The HTML element's parentNode is its document. That document is mapped back to the frame
		/// element hosting it, and null is returned for the top document. For other nodes, the walk
		/// climbs until it reaches an ancestor that lists elm among its direct children.
		/// </summary>
		private IHTMLDOMNode GetParentElement(IHTMLDOMNode elm)
		{
			if (elm == null)
				return null;
			IHTMLDOMNode domParent = elm.parentNode;
			if (elm.nodeName == "HTML") {
				IHTMLElement frame = this.ConvertToFrame((HTMLDocument)domParent);
				if (frame != null) {
					return (IHTMLDOMNode)frame;
				} else {
					return null;
				}
			} else {
				if (domParent != null) {
					bool found = false;
					do {
						for (IHTMLDOMNode child = domParent.firstChild; child != null; child = child.nextSibling) {
							if (child == elm) {
								found = true;
								break;
							}
						}
						if (found)
							break;
						domParent = domParent.parentNode;
					} while (domParent != null);
				}
			}
			return domParent;
		}

		//This is called for the main document and it calls itself recursively after injecting script
		//Iframes and Frames have their own document and therefore must have script injected on that level when using document.GetHTML
		public static bool InjectScript(HTMLDocument doc)
		{
			bool injected = false;
			if (doc == null) {
				return injected;
			}
			//Enumerate frames
			List<DocumentFrame> frames = GetDocumentFrames(doc);
			try {
				// The return value reflects the top document only. An exception stops injection
				// into the remaining frames.
				injected = ScriptEngine.InjectMelvoViaScript(doc);
				//If we have any frames, call the public method recursively
				foreach (DocumentFrame df in frames) {
					if (df.Document != null) {
						InjectScript(df.Document);
					}
				}
			} catch {
			}
			//Eliminate references
			ReleaseFrames(frames);
			return injected;
		}
		
		public static void DecorateTextNodes(HTMLDocument doc)
		{
			if (doc == null) {
				return;
			}
			ScriptEngine.DecorateDocumentText(doc);
			List<DocumentFrame> frames = GetDocumentFrames(doc);
			//The frame list already holds nested frames, so decorate each frame document once
			foreach (DocumentFrame df in frames) {
				try {
					ScriptEngine.DecorateDocumentText(df.Document);
				} catch {
				}
			}
			//Eliminate references
			ReleaseFrames(frames);
		}
		
		public static void UnDecorateTextNodes(HTMLDocument doc)
		{
			if (doc == null) {
				return;
			}
			ScriptEngine.UnDecorateDocumentText(doc);
			List<DocumentFrame> frames = GetDocumentFrames(doc);
			foreach (DocumentFrame df in frames) {
				try {
					ScriptEngine.UnDecorateDocumentText(df.Document);
				} catch {
				}
			}
			//Eliminate references
			ReleaseFrames(frames);
		}

		public static void SupressMouseEvents(HTMLDocument doc, IMouseEventListener callbackObject)
		{
			if (doc == null) {
				return;
			}
			ScriptEngine.SupressMouseEvents(doc, callbackObject);
			List<DocumentFrame> frames = GetDocumentFrames(doc);
			foreach (DocumentFrame df in frames) {
				try {
					ScriptEngine.SupressMouseEvents(df.Document, callbackObject);
				} catch {
				}
			}
			//Eliminate references
			ReleaseFrames(frames);
		}

		public static void RestoreMouseEvents(HTMLDocument doc)
		{
			if (doc == null) {
				return;
			}
			ScriptEngine.RestoreMouseEvents(doc);
			List<DocumentFrame> frames = GetDocumentFrames(doc);
			foreach (DocumentFrame df in frames) {
				try {
					ScriptEngine.RestoreMouseEvents(df.Document);
				} catch {
				}
			}
			//Eliminate references
			ReleaseFrames(frames);
		}
		
		public void Dispose()
		{
			//We need to eliminate internal references or this class leaks unmanaged code between refreshes
			ReleaseFrames(this.DocumentFrames);
		}

		public static bool IsSelectable(IHTMLElement elm)
		{
			bool canSelect = true;
			if (restrictedTags.Contains(elm.tagName.ToUpper())) {
				return false;
			}
			foreach (IHTMLElement child in ((IHTMLElementCollection)elm.children)) {
				canSelect = false;
				if (!containerTags.Contains(child.tagName.ToUpper())) {
					return true;
				}
			}
			return canSelect;
		}
	}
}
