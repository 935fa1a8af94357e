using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using mshtml;
using ZendaRen.DataModel;
using ZendaRen.Web;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Pages are written as XHTML and read into the tree the page script hands back: elements with
    /// upper-case tags and their attributes, and each non-blank text as a "#text" node. A site is a
    /// set of such pages by URL, and the browser's part (click, back, refresh) is played by
    /// following the links of the tree.
    /// </summary>
    public class ZendaRenWebTests
    {
        private static TreeNode Page(string xhtml)
        {
            XmlDocument xml = new XmlDocument();
            xml.LoadXml(xhtml);
            TreeNode tree = Node(xml.DocumentElement);
            tree.Init();
            return tree;
        }

        private static TreeNode Node(XmlNode xml)
        {
            if (xml is XmlText)
                return new TreeNode { TagName = "#text", InnerText = xml.Value };
            TreeNode node = new TreeNode
            {
                TagName = xml.Name.ToUpper(),
                Id = xml.Attributes["id"]?.Value,
                ClassName = xml.Attributes["class"]?.Value,
                HRef = xml.Attributes["href"]?.Value,
                Source = xml.Attributes["src"]?.Value
            };
            foreach (XmlNode child in xml.ChildNodes)
                node.ChildNodes.Add(Node(child));
            return node;
        }

        private static List<PathElement> PathOf(TreeNode tree, string text)
        {
            return Find(tree, n => n.TagName == "#text" && n.InnerText == text).GetPath();
        }

        private static TreeNode Find(TreeNode node, Func<TreeNode, bool> match)
        {
            return match(node) ? node : node.ChildNodes.Select(c => Find(c, match)).FirstOrDefault(n => n != null);
        }

        private static string Listing(string next, params string[] items)
        {
            string rows = string.Concat(items.Select(item => "<tr><td><a href='" + item + "'>" + item + "</a></td><td>" + item.Length + " EUR</td></tr>"));
            return "<html><body><table><tbody><tr><th>Name</th><th>Price</th></tr>" + rows + "</tbody></table>"
                + (next == null ? "" : "<p><a href='" + next + "'>Next</a></p>") + "</body></html>";
        }

        private static string Details(string maker, string colour)
        {
            return "<html><body><h1>Details</h1><div>" + (maker == null ? "" : "<p>Maker: <b>" + maker + "</b></p>")
                + (colour == null ? "" : "<p>Colour: <b>" + colour + "</b></p>") + "</div></body></html>";
        }

        private static Dictionary<string, TreeNode> Site()
        {
            return new Dictionary<string, TreeNode>
            {
                ["list1"] = Page(Listing("list2", "lamp", "desk")),
                ["list2"] = Page(Listing(null, "chair")),
                ["lamp"] = Page(Details("Acme", "red")),
                ["desk"] = Page(Details("Birch", null)),
                ["chair"] = Page(Details("Zeta", "blue"))
            };
        }

        /// <summary>
        /// The fields are marked on the first listing's first row and on the lamp's details page,
        /// as the user does.
        /// </summary>
        private static SiteLayout Layout(Dictionary<string, TreeNode> site)
        {
            SiteLayout layout = new SiteLayout();
            layout.AddDataTag(DataTagType.MasterColumn, PathOf(site["list1"], "lamp"), "lamp", "lamp", DataCaptureType.Text);
            layout.AddDataTag(DataTagType.MasterColumn, PathOf(site["list1"], "4 EUR"), "4 EUR", null, DataCaptureType.Text);
            layout.AddDataTag(DataTagType.DetailColumn, PathOf(site["lamp"], "Acme"), "Acme", null, DataCaptureType.Text);
            layout.AddDataTag(DataTagType.DetailColumn, PathOf(site["lamp"], "red"), "red", null, DataCaptureType.Text);
            layout.AddDataTag(DataTagType.PageIterator, PathOf(site["list1"], "Next"), "Next", "list2", DataCaptureType.Text);
            return layout;
        }

        /// <summary>
        /// Feeds the extractor the page the "browser" is on until it completes, and returns the
        /// pages visited and the rows collected.
        /// </summary>
        private static List<string> Crawl(Dictionary<string, TreeNode> site, SiteLayout layout, string start, List<DataPage> rows)
        {
            List<string> visited = new List<string>();
            Stack<string> history = new Stack<string>();
            string current = start;
            bool complete = false;
            DataExtractor extractor = new DataExtractor(layout);
            extractor.PerformClick += (List<PathElement> link, NavigationSettings settings, ref bool processed) =>
            {
                TreeNode node = link == null ? null : new DocumentTreeController(site[current], 0).GetTreeNode(link);
                if (node != null && site.ContainsKey(node.NodeHRef))
                {
                    history.Push(current);
                    current = node.NodeHRef;
                    processed = true;
                }
            };
            extractor.PerformGoBack += (ref bool processed) => { current = history.Pop(); processed = true; };
            extractor.PerformRefresh += (ref bool processed) => processed = true;
            extractor.DataCollected += (List<DataPage> pages, ref int accepted) => { rows.AddRange(pages); accepted = pages.Count; };
            extractor.ExtractionComplete += () => complete = true;
            while (!complete && visited.Count < 50)
            {
                visited.Add(current);
                extractor.Process(site[current]);
            }
            return visited;
        }

        private static string[] Values(DataPage row)
        {
            return row.DataItems.Select(item => item.FieldName + "=" + item.Data).ToArray();
        }

        [Fact]
        public void PageTreeIsLoadedFromThePageScript()
        {
            PageDocument document = new PageDocument("{\"TagName\":\"HTML\",\"ChildNodes\":[{\"TagName\":\"BODY\",\"ChildNodes\":["
                + "{\"TagName\":\"A\",\"HRef\":\"http://127.0.0.1/lamp\",\"ChildNodes\":[{\"TagName\":\"#text\",\"InnerText\":\"Lamp\"}]},"
                + "{\"TagName\":\"IMG\",\"Source\":\"http://127.0.0.1/lamp.png\",\"HRef\":\"http://127.0.0.1/lamp.png\",\"ChildNodes\":[]}]}]}");

            TreeNode tree = new TreeLoader(true).LoadDocumentTree(document);

            TreeNode body = tree.ChildNodes[0];
            TreeNode text = body.ChildNodes[0].ChildNodes[0];
            Assert.Same(body, text.ParentNode.ParentNode);
            Assert.Equal("http://127.0.0.1/lamp", text.NodeHRef);
            Assert.Equal("Lamp", body.ChildNodes[0].InnerText);
            Assert.Null(body.ChildNodes[1].NodeHRef);
            Assert.Equal("http://127.0.0.1/lamp.png", tree.NodeSource);
            Assert.Equal(new[] { "HTML", "BODY", "A", "#text" }, text.GetPath().Select(pe => pe.TagName));
        }

        [Fact]
        public void RepeatedRowsAndTheirFieldPathsAreFound()
        {
            TreeNode page = Page(Listing("list2", "lamp", "desk", "chair"));
            SiteLayout layout = Layout(new Dictionary<string, TreeNode> { ["list1"] = page, ["lamp"] = Page(Details("Acme", "red")) });

            List<DataPage> rows = new DocumentTreeController(page, 0.35).LoadDataPages(layout.GetMasterDataTags());

            Assert.Equal(new[] { "Column1=lamp", "Column2=4 EUR" }, Values(rows[0]));
            Assert.Equal(new[] { "Column1=chair", "Column2=5 EUR" }, Values(rows[2]));
            Assert.Equal(3, rows.Count);
            Assert.Equal("chair", new DocumentTreeController(page, 0).GetTreeNode(rows[2].DataItems[0].Path).InnerText);
        }

        [Fact]
        public void DetailFieldIsFoundFromItsPromptWhereItMoved()
        {
            TreeNode lamp = Page(Details("Acme", "red"));
            DataTag colour = Layout(new Dictionary<string, TreeNode> { ["list1"] = Page(Listing("list2", "lamp")), ["lamp"] = lamp }).GetDetailDataTags()[1];
            List<PathElement> promptPath = PathOf(lamp, "Colour: ");
            colour.Prompt = new DataPrompt { Path = promptPath, Data = "Colour: ", DataCaptureType = DataCaptureType.Text,
                PathToData = new DocumentTreeController(lamp, 0).GetRelativePath(promptPath, colour.Path) };

            DataPage page = new DocumentTreeController(Page(Details(null, "oak")), 0.35).LoadDataPage(new List<DataTag> { colour });

            Assert.Equal(new[] { "Column4=oak" }, Values(page));
            Assert.False(page.DataItems[0].IsInvalid);
        }

        [Fact]
        public void DetailLinksAndTheNextPageAreFollowed()
        {
            Dictionary<string, TreeNode> site = Site();
            List<DataPage> rows = new List<DataPage>();

            List<string> visited = Crawl(site, Layout(site), "list1", rows);

            Assert.Equal(new[] { "list1", "lamp", "list1", "desk", "list1", "list2", "chair", "list2" }, visited);
            Assert.Equal(new[] { "Column1=lamp", "Column2=4 EUR", "Column3=Acme", "Column4=red" }, Values(rows[0]));
            // Only the valid items of a detail page join its row.
            Assert.Equal(new[] { "Column1=desk", "Column2=4 EUR", "Column3=Birch" }, Values(rows[1]));
            Assert.Equal(new[] { "Column1=chair", "Column2=5 EUR", "Column3=Zeta", "Column4=blue" }, Values(rows[2]));
        }

        [Fact]
        public void PagingStopsAfterTheEmptyPageRetries()
        {
            Dictionary<string, TreeNode> site = Site();
            SiteLayout layout = Layout(site);
            layout.ParserSettings.StopPagingOnEmptyPage = true;
            site["empty"] = Page("<html><body><p>No results</p></body></html>");
            List<DataPage> rows = new List<DataPage>();

            List<string> visited = Crawl(site, layout, "empty", rows);

            Assert.Equal(5, visited.Count);
            Assert.Empty(rows);
        }

        [Fact]
        public void ElementIsFoundThroughTheDomWhereThePageScriptIsOutOfReach()
        {
            Element second = new Element("P");
            Element root = new Element("HTML", new Element("BODY", new Element("P"), new Element("DIV"), second));
            List<PathElement> path = new List<PathElement> { new PathElement { TagName = "HTML" }, new PathElement { TagName = "BODY" }, new PathElement { TagName = "P", Index = 1 } };

            Assert.Same(second, new HtmlDocumentController(new PageDocument(root)).GetElement(path));
        }

        /// <summary>
        /// A document whose page script answers with a tree the test wrote, and that holds no
        /// frames.
        /// </summary>
        private class PageDocument : HTMLDocument
        {
            public PageDocument(string tree) { Script = new PageScript { Tree = tree }; }
            public PageDocument(Element root) { documentElement = root; }
            public object Script { get; }
            public IHTMLElementCollection getElementsByTagName(string v) => new ElementCollection();
            public string readyState => "complete";
            public IHTMLElement documentElement { get; }
            public IHTMLElement getElementById(string v) => throw new NotSupportedException();
            public object onmouseover { get; set; }
            public object onmouseout { get; set; }
            public object onmousedown { get; set; }
            public string title => throw new NotSupportedException();
            public string url => throw new NotSupportedException();
            public string cookie => throw new NotSupportedException();
            public IHTMLElementCollection all => throw new NotSupportedException();
            public IHTMLWindow2 parentWindow => throw new NotSupportedException();
            public IHTMLSelectionObject selection => throw new NotSupportedException();
            public IHTMLFramesCollection2 frames => throw new NotSupportedException();
            public IHTMLElement createElement(string eTag) => throw new NotSupportedException();
            public IHTMLElement elementFromPoint(int x, int y) => throw new NotSupportedException();
            public bool execCommand(string cmdID, bool showUI, object value) => throw new NotSupportedException();
        }

        public class PageScript
        {
            public string Tree;
            public int MelvoViaVersion => 1;
            public string MelvoViaGetDocumentTree() => Tree;
        }

        /// <summary>
        /// An element of a document without a page script: only its place in the DOM.
        /// </summary>
        private class Element : IHTMLElement, IHTMLDOMNode
        {
            private readonly List<Element> kids;
            public Element(string tag, params Element[] kids)
            {
                tagName = tag;
                this.kids = kids.ToList();
                this.kids.ForEach(kid => kid.parent = this);
            }
            private Element parent;
            public string tagName { get; }
            public string nodeName => tagName;
            public IHTMLDOMNode firstChild => kids.FirstOrDefault();
            public IHTMLDOMNode nextSibling => parent?.kids.SkipWhile(kid => kid != this).Skip(1).FirstOrDefault();
            public IHTMLDOMNode parentNode => parent;
            public IHTMLElement parentElement => parent;
            public IHTMLDOMNode appendChild(IHTMLDOMNode newChild) => throw new NotSupportedException();
            public string id { get; set; }
            public string className => null;
            public string innerHTML => throw new NotSupportedException();
            public IHTMLStyle style => throw new NotSupportedException();
            public object document => throw new NotSupportedException();
            public object children => throw new NotSupportedException();
            public object getAttribute(string strAttributeName, int lFlags) => throw new NotSupportedException();
            public void click() => throw new NotSupportedException();
        }

        private class ElementCollection : IHTMLElementCollection
        {
            public int length => 0;
            public object tags(object tagName) => this;
            public IEnumerator GetEnumerator() => new IHTMLElement[0].GetEnumerator();
        }
    }
}
