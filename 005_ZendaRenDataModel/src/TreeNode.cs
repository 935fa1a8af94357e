/*
 * Models a tree of nodes whose child lists are serialized, while parent and sibling links are
 * XmlIgnore. Init must therefore run after a tree is loaded or built, to restore those links.
 * InitNode walks the tree depth first. It turns empty strings into null, lets a node take its link
 * from its parent and its source from a child, and builds InnerText from the children. GetPath
 * gives the path from the root to a node. CloneTree makes a deep copy with its links, and Clear
 * takes a subtree apart.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Runtime.InteropServices;

namespace ZendaRen.DataModel
{
    [Serializable]
    [ComVisible(true)]
    public class TreeNode : NodeContent
    {
        public List<TreeNode> ChildNodes { get; set; }

        public TreeNode()
        {
            ChildNodes = new List<TreeNode>();
        }

        [XmlIgnore]
        public TreeNode ParentNode { get; set; }

        [XmlIgnore]
        public TreeNode NextNode { get; set; }

        [XmlIgnore]
        public TreeNode PreviousNode { get; set; }

        /// <summary>
        /// ParentNode and this node's NodeHRef are set before the children are visited, so each
        /// child can take its link from its parent.
        /// </summary>
        private void InitNode(TreeNode parent)
        {
            ParentNode = parent;
            string innerText = "";

            // TagName is made non-null here, so the ToUpper call further down can't fail on a
            // missing tag.
            TagName = TagName == null ? "" : TagName;
            InputType = InputType == "" ? null : InputType;
            HRef = HRef == "" ? null : HRef;
            InputType = InputType == "" ? null : InputType;
            Source = Source == "" ? null : Source;
            Id = Id == "" ? null : Id;
            Name = Name == "" ? null : Name;
            InputValue = InputValue == "" ? null : InputValue;

            // An HRef equal to Source does not count as the node's link. In that case NodeHRef
            // keeps its earlier value, or else takes the parent's.
            NodeHRef = !string.IsNullOrEmpty(HRef)  && HRef != Source ? HRef : NodeHRef;
            if (string.IsNullOrEmpty(NodeHRef) && ParentNode != null)
            {
                NodeHRef = ParentNode.NodeHRef;
            }
            NodeSource = Source;

            TreeNode previousChild = null;
            // A node with no Source takes the NodeSource of the first child that has one, after
            // that child has been initialized.
            foreach (TreeNode child in ChildNodes)
            {
                child.InitNode(this);
                if (string.IsNullOrEmpty(NodeSource))
                {
                    NodeSource = child.NodeSource;
                }

                // Only children with text are linked through PreviousNode and NextNode. For
                // children A (text), B (empty) and C (text), A.NextNode is C.
                if (child.InnerText != null && child.InnerText.Length > 0)
                {
                    innerText = innerText + child.InnerText + " ";
                    if (previousChild != null)
                    {
                        child.PreviousNode = previousChild;
                        previousChild.NextNode = child;
                    }
                    previousChild = child;
                }
            }

            try
            {   
                // Text a node already has is kept. An empty node gets its children's text, each
                // part followed by a space, then trimmed. A BR node always ends up with a newline
                // instead.
                if (String.IsNullOrEmpty(InnerText))
                {
                    if (TagName != "#text")
                    {
                        InnerText = innerText.Trim();
                    }
                    if (TagName.ToUpper() == "BR")
                    {
                        InnerText = Environment.NewLine;
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }

        }

        public void Init()
        {
            InitNode(null);
        }

        public List<PathElement> GetPath()
        {
            var pelist = new List<PathElement>();

            // Walks from this node up to the root, then reverses the list so it runs from root to
            // node.
            for (TreeNode node = this; node != null; node = node.ParentNode)
            {
                // Index counts the earlier siblings with the same tag name, found by reference.
                // The third DIV among its siblings gets 2, and the root gets 0.
                var index = 0;
                if (node.ParentNode != null)
                {
                    foreach (var pn in node.ParentNode.ChildNodes)
                    {
                        if (node == pn)
                        {
                            break;
                        }
                        if (node.TagName == pn.TagName)
                        {
                            index++;
                        }
                    }
                }
                pelist.Add(new PathElement { Index = index, TagName = node.TagName, ClassName = node.ClassName });
            }

            pelist.Reverse();

            return pelist;
        }

        /// <summary>
        /// Empties the subtree and removes its links; content fields other than InnerText stay as
        /// they are.
        /// </summary>
        public void Clear()
        {
            foreach (var child in ChildNodes)
            {
                child.Clear();
            }
            ChildNodes.Clear();
            ParentNode = null;
            InnerText = null;
            PreviousNode = null;
            NextNode = null;
        }

        public TreeNode CloneTree()
        {
            TreeNode root = new TreeNode();
            // The root clone's ParentNode stays null; the recursive caller sets it for each child
            // clone.
            NodeContent.CopyContent(this, root);

            TreeNode previousChild = null;
            foreach (TreeNode child in ChildNodes)
            {
                TreeNode childClone = child.CloneTree();
                childClone.ParentNode = root;
                root.ChildNodes.Add(childClone);
                // Unlike InitNode, this links every child in order, whether or not it has text.
                if (previousChild != null)
                {
                    childClone.PreviousNode = previousChild;
                    previousChild.NextNode = childClone;
                }
                previousChild = childClone;
            }

            return root;
        }

    }
}
