/*
 * Builds a TreeNode tree for an HTML document through ScriptEngine. When frames are enabled, it
 * grafts the tree of each fully loaded frame document under its FRAME or IFRAME node, recursing so
 * that nested frames are included. Frame nodes are collected depth-first and matched to frame
 * documents by source, name and id. A list of documents already used keeps two identical frames
 * from receiving the same document.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Script.Serialization;
using ZendaRen.DataAccess;
using ZendaRen.DataModel;
using mshtml;
using Newtonsoft.Json;

namespace ZendaRen.Web
{
	public class TreeLoader
    {
        private bool loadFrames = true;

        public TreeLoader(bool includeFrames)
        {
            loadFrames = includeFrames;
        }

        private TreeNode GetDocumentTree(HTMLDocument htmlDocument)
        {
            TreeNode tree = ScriptEngine.GetDocumentTree(htmlDocument);
            return tree;
        }

        /// <summary>
        /// Compares tag name, name and child count, then the children pairwise in order. Two null
        /// nodes count as unequal, so a tree holding a null child never equals any tree, itself
        /// included.
        /// </summary>
        private static bool AreEqual(TreeNode t1, TreeNode t2)
        {
            if(t1 == null && t2 == null)
            {
                return false;
            }

            if (t1 == null)
            {
                return false;
            }

            if(t2 == null)
            {
                return false;
            }

            if(t1.TagName != t2.TagName)
            {
                return false;
            }
            if(t1.Name != t2.Name)
            {
                return false;
            }

            if(t1.ChildNodes.Count != t2.ChildNodes.Count)
            {
                return false;
            }
            for(int i = 0; i < t1.ChildNodes.Count; i++)
            {
                if(!AreEqual(t1.ChildNodes[i], t2.ChildNodes[i]))
                {
                    return false;
                }
            }

            return true;
        }

        public TreeNode LoadDocumentTree(HTMLDocument document)
        {
            TreeNode tree = LoadDocument(document);
            return tree;
        }

        private TreeNode LoadDocument(mshtml.HTMLDocument document)
        {
            TreeNode tree = GetDocumentTree(document);

            if (!loadFrames)
            {
                return tree;
            }
            List<DocumentFrame> documentFrames = HtmlDocumentController.GetDocumentFrames(document);
            List<HTMLDocument> loadedFrameDocuments = new List<HTMLDocument>();

            if (tree == null)
                return null;

            // Frame nodes are gathered before grafting, so the subtrees added below are not
            // searched at this level; nested frames come from the recursive LoadDocument call.
            List<TreeNode> nodes = GetFrameNodes(tree);
            foreach (TreeNode node in nodes)
            {
                HTMLDocument doc = FindDocument(node, documentFrames, loadedFrameDocuments);

                // The doc != document check stops endless recursion when a frame resolves to the
                // document already being loaded.
                if (doc != null && doc.documentElement != null && doc != document && doc.readyState == "complete")
                {
                    try
                    {
                        // A failing frame is logged and skipped, so the rest of the tree is still
                        // returned.
                        TreeNode frameNode = LoadDocument(doc);

                        if (frameNode != null)
                        {
                            // The frame root is linked both ways, so walking up through ParentNode
                            // crosses from frame content into the host node.
                            frameNode.ParentNode = node;
                            node.ChildNodes.Add(frameNode);
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.WriteLine(ex.Message + "\n" + ex.StackTrace);
                    }

                }

        }
            loadedFrameDocuments.Clear();
            documentFrames.Clear();

            return tree;
        }

        private HTMLDocument FindDocument(TreeNode node, List<DocumentFrame> frames, List<HTMLDocument> loadedFrameDocuments)
        {
            // Find returns the first match. A frame with a tree Node is compared on that node's
            // Source, Name and Id, and otherwise on the element's src, name and id.
            DocumentFrame doc = frames.Find(df =>
                {
                    HTMLFrameElement frame = df.Frame as HTMLFrameElement;
                    TreeNode foundNode = df.Node;
                    if(foundNode!=null)
                    { 
                        return foundNode.Source == node.Source && foundNode.Name == node.Name && foundNode.Id == node.Id && !loadedFrameDocuments.Contains(df.Document);
                    }
                    else
                    {
                        return frame.src == node.Source && frame.name == node.Name && frame.id == node.Id && !loadedFrameDocuments.Contains(df.Document);
                    }
                });
            if(doc != null)
            {
                HTMLDocument document = doc.Document;
                // Recording the document makes a later node with identical source, name and id
                // take the next matching frame. For example, two IFRAMEs that both load a.html get
                // the first and second frame documents in list order.
                loadedFrameDocuments.Add(document);
                return document;
            }
            return null;
        }

        private List<TreeNode> GetFrameNodes(TreeNode node)
        {
            List<TreeNode> nodes = new List<TreeNode>();
            // The tag test is case-sensitive against FRAME and IFRAME, and a frame node's
            // descendants are searched too.
            if (node.TagName == "FRAME" || node.TagName == "IFRAME")
            {
                nodes.Add(node);
            }
            foreach (TreeNode cNode in node.ChildNodes)
            {
                nodes.AddRange(GetFrameNodes(cNode));
            }
            return nodes;
        }
    }
}
