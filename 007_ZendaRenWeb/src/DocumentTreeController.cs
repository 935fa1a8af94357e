using System;
using System.Collections.Generic;
using System.Linq;
using ZendaRen.DataModel;

namespace ZendaRen.Web
{
    /// <summary>
    /// Implements functionality needed to load web page with data acquired by web test.
    /// </summary>
    public class DocumentTreeController
    {
        /// <summary>
        /// Minimum required rate of data items correctly set if web loaded document
        /// </summary>
        public double MinQualityRate { get; set; }

        /// <summary>
        /// Replaced by the constructor argument, so the empty node created here is only kept if the
        /// argument is itself that node.
        /// </summary>
        TreeNode RootNode = new TreeNode();

        public DocumentTreeController(TreeNode root, double minDataQuality)
        {
            RootNode = root;
            MinQualityRate = minDataQuality;
        }
        

        /// <summary>
        /// Finds DataItem pages for <paramref name="dataTags"/>, starting at the first repeater position.
        /// Invalid pages (pages with incorrectly determined DataItems) are ommitted from output.
        /// </summary>
        /// <param name="dataTags">Datatags that represent datatags connected with document page layout fields</param>
        /// <returns>List (collection) of DataItem pages</returns>
        public List<DataPage> LoadDataPages(List<DataTag> dataTags)
        {
            List<DataPage> pages = LoadDataPages(dataTags, 0);
            return pages;
        }

        /// <summary>
        /// Finds DataItem pages for <paramref name="dataTags"/> and <paramref name="repeaterPosition"/>.
        /// Document page is a list (collection) of DataItems found at repeated position
        /// represented by <paramref name="repeaterPosition"/>.
        /// Invalid pages (pages with incorrectly determined DataItems) are ommitted from output.
        /// </summary>
        /// <param name="dataTags">Datatags that represent datatags connected with document page layout fields</param>
        /// <param name="repeaterPosition">Order number of master repeater element in data path for data tags.
        /// (0 represents master: TBODY element in master/detail pages with one TABLE, 1 represents
        /// detail without TBODY element, 2 represents detail with TBODY element etc.</param>
        /// <returns>List (collection) of DataItem pages</returns>
        public List<DataPage> LoadDataPages(List<DataTag> dataTags, int repeaterPosition)
        {
            List<DataPage> pages = new List<DataPage>();

            // The common path is the prefix shared by all tags; the repeater position indexes into
            // it, so a position past its end means the recursion has reached the leaf level.
            List<PathElement> commonPath = GetCommonPath(dataTags);

            int pathCount = commonPath.Count;


            // Each level of recursion fixes one more repeating element; once every position of the
            // common path is fixed, a single page is read.
            if(repeaterPosition < pathCount)
            {
                string name = commonPath[repeaterPosition].TagName;

                int count = GetSiblingsCount(repeaterPosition, commonPath);

                // Offsets keep the relative placement of fields that sit in different sibling rows
                // of one record, e.g. indexes 4 and 5 give offsets 0 and 1.
                Dictionary<string, int> offsets = GetElementsOffset(dataTags, repeaterPosition);

                for(int index = 0; index < count; index++)
                {
                    // Each iteration works on clones so that rewriting BasePath indexes never
                    // changes the caller's tags or the next iteration.
                    List<DataTag> cloneDataTags = DataTag.Clone(dataTags);
                    int maxOffset = 0;
                    foreach (DataTag dataTag in cloneDataTags)
                    {
                        // The field's row becomes index plus its offset, so a record spread over
                        // two rows is read as one unit.
                        dataTag.BasePath[repeaterPosition].Index =  index + offsets[dataTag.FieldName];
                        maxOffset = offsets[dataTag.FieldName] > maxOffset ? offsets[dataTag.FieldName] : maxOffset;
                    }
                    List<DataPage> innerPages = LoadDataPages(cloneDataTags, repeaterPosition + 1);
                    if (innerPages.Count > 0)
                    {
                        pages.AddRange(innerPages);
                        // Skipping maxOffset rows after a hit stops the rows of a multi-row record
                        // from being read again as the start of a new record; with offsets 0 and 1
                        // the loop advances two rows per record.
                        index += maxOffset;
                    }
                    cloneDataTags.Clear();
                }
            }
            else
            {
                // The common path length is passed as the minimum, so the search for a moved field
                // never climbs above the repeater that was just fixed.
                DataPage dp = LoadDataPage(dataTags, commonPath.Count);
                // Pages below the quality rate are dropped, and an empty page list tells the
                // caller that no records exist at that index.
                if (dp != null && dp.IsValidPage(MinQualityRate))
                {
                    pages.Add(dp);
                }
            }



            return pages;
        }

        /// <summary>
        /// Returns sibling elements count for <paramref name="repeaterPosition"/> within <paramref name="commonPath"/>
        /// </summary>
        private int GetSiblingsCount(int repeaterPosition, List<PathElement> commonPath)
        {
            List<PathElement> path = PathElement.Clone(commonPath, 0, repeaterPosition + 1);
            // Index 0 is used because only the tag name at this position is needed to count its
            // siblings.
            path[repeaterPosition].Index = 0;
            int siblingsCount = GetSiblingsCount(path, repeaterPosition);
            path.Clear();
            return siblingsCount;
        }

        /// <summary>
        /// Creates data page from given<paramref name="dataTags"/>
        /// </summary>
        /// <param name="dataTags">List of DataTags describing page layout</param>
        /// <returns>DataPage instance with section containing valid DataItems.
        /// Subsections have values only if section DataItems refer to master/detail repeater and some values were modified.</returns>
        public DataPage LoadDataPage(List<DataTag> dataTags)
        {
            return LoadDataPage(dataTags, 0);
        }

        /// <summary>
        /// Creates data page from given<paramref name="dataTags"/>
        /// </summary>
        /// <param name="dataTags">List of DataTags describing page layout</param>
        /// <param name="minModifiedPathLength">minimum modified path length</param>
        /// <returns>DataPage instance with section containing valid DataItems.
        /// Subsections have values only if section DataItems refer to master/detail repeater and some values were modified.</returns>
        private DataPage LoadDataPage(List<DataTag> dataTags, int minModifiedPathLength)
        {
            DataPage dataPage = new DataPage();
            foreach(DataTag dt in dataTags)
            {
                bool isInvalid = true;
                // A tag with a prompt is found relative to wherever its prompt now sits; a tag
                // without one is looked up by its absolute path.
                TreeNode foundNode = GetTreeNode(dt, minModifiedPathLength);
                if (foundNode != null)
                {
                    isInvalid = false;
                    // Only found nodes overwrite Data; otherwise the item keeps the tag's previous
                    // processed data and is marked invalid.
                    dt.Data = foundNode.GetNodeData(dt.DataCaptureType);
                }
                DataItem item = new DataItem()
                {
                    FieldName = dt.FieldName,
                    Data = dt.ProcessedData,
                    Path = dt.Path,
                    DataCaptureType = dt.DataCaptureType,
                    IsInvalid = isInvalid
                };
                dataPage.DataItems.Add(item);
            }
            return dataPage;
        }


        /// <summary>
        /// Finds tree node that represents document node found for given <paramref name="dt"/>.
        /// </summary>
        /// <param name="dt">DataTag</param>
        /// <param name="minModifiedPathLength">minimum modified path length</param>
        /// <returns>TreeNode instance if <paramref name="dt"/> is found in tree; null otherwise</returns>
        private TreeNode GetTreeNode(DataTag dt, int minModifiedPathLength)
        {
            TreeNode treeNode = null;
            if (dt.Prompt != null)
            {
                List<PathElement> modifiedFieldPath = FindModifiedPath(dt.Prompt, minModifiedPathLength);
                if (modifiedFieldPath != null)
                {
                    List<PathElement> path = new List<PathElement>();
                    // The data path is relative to the prompt, so it is appended to the prompt's
                    // current location; it can contain parent and sibling steps.
                    path.AddRange(modifiedFieldPath);
                    path.AddRange(dt.Prompt.PathToData);
                    treeNode = GetTreeNode(path);
                }
            }
            else
            {
                treeNode = GetTreeNode(dt.Path);
            }
            return treeNode;
        }


        /// <summary>
        /// Finds tree node for given list of PathElements that describes path to some node in the tree
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public TreeNode GetTreeNode(List<PathElement> path)
        {
            return GetTreeNode(path, path.Count - 1);
        }

        /// <summary>
        /// Finds <paramref name="nodePosition"/> tree node on the path, between root tree node and the node represented by <paramref name="path"/>
        /// </summary>
        /// <param name="path">List of PathElements that represents the path from the root to some node in the tree.</param>
        /// <param name="nodePosition">Position of required node on the <paramref name="path"/></param>
        /// <returns>TreeNode at given position on the <paramref name="path"/>; null if no such node exists.</returns>
        public TreeNode GetTreeNode(List<PathElement> path, int nodePosition)
        {
            TreeNode node = RootNode;
            // Path element 0 stands for the root and is not matched, so the walk starts at 1. It
            // stops early at nodePosition or at the first missing step and returns null in that
            // case.
            for (int i = 1; i < path.Count && i <= nodePosition; i++)
            {
                PathElement pe = path[i];
                node = GetChild(node, pe);
                if (node == null)
                    break;
            }
            return node;
        }
        /// <summary>
        /// Finds Node child that has the same tag name and index as node definded by PathElement <paramref name="pe"/> 
        /// </summary>
        /// <param name="node">Node to find child for</param>
        /// <param name="pe">PathElement that defines sought node characteristics (index and tag name)</param>
        /// <returns>TreeNode instance of requested node; null of no such node found</returns>
        private static TreeNode GetChild(TreeNode node, PathElement pe)
        {
            if (node == null)
            {
                return null;
            }
            // Parent steps come from relative paths built by GetRelativePath.
            if (pe.Axis == "parent" || pe.TagName == "..")
            {
                return node.ParentNode;
            }

            TreeNode foundChild = null;

            if (pe.Axis == "following-sibling")
            {
                int index = 0;
                // Index counts only siblings with the same tag, so index 0 is the nearest matching
                // sibling in that direction.
                for (TreeNode n = node.NextNode; n != null; n = n.NextNode)
                {
                    if (pe.TagName == n.TagName)
                    {
                        if (index == pe.Index)
                        {
                            foundChild = n;
                            break;
                        }
                        index++;
                    }
                }
                return foundChild;
            }
            if (pe.Axis == "preceding-sibling")
            {
                int index = 0;
                for (TreeNode n = node.PreviousNode; n != null; n = n.PreviousNode)
                {
                    if (pe.TagName == n.TagName)
                    {
                        if (index == pe.Index)
                        {
                            foundChild = n;
                            break;
                        }
                        index++;
                    }
                }
                return foundChild;
            }
            // A missing axis means an ordinary child step, as in absolute paths.
            if (pe.Axis == "child" || string.IsNullOrEmpty(pe.Axis))
            {
                int index = 0;
                foreach (TreeNode n in node.ChildNodes)
                {
                    if (pe.TagName == n.TagName)
                    {
                        if (index == pe.Index)
                        {
                            foundChild = n;
                            break;
                        }
                        index++;
                    }
                }
                return foundChild;
            }
            // An unknown axis matches nothing.
            return foundChild;
        }

        /// <summary>
        /// Finds the count of node children for given <paramref name="treePosition"/> on the given <paramref name="path"/> 
        /// </summary>
        /// <param name="path">List of PathElements that define path to required node</param>
        /// <param name="treePosition">Position of required node at the list <paramref name="path"/></param>
        /// <returns>The length of children list for node at given position on the path</returns>
        private int GetSiblingsCount(List<PathElement> path, int treePosition)
        {
            // Position 0 is the root, which always counts as one element.
            if (treePosition == 0)
            {
                return 1;
            }
            List<PathElement> ancestorPath = PathElement.Clone(path, 0, treePosition);
            TreeNode ancestor = GetTreeNode(ancestorPath);
            ancestorPath.Clear();
            if (ancestor == null)
            {
                return 0;
            }
            int count = 0;
            foreach (TreeNode child in ancestor.ChildNodes)
            {
                // Only children with the same tag as the path element are counted, matching the
                // way GetChild counts its index.
                if (child.TagName == path[treePosition].TagName)
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// Finds minimum path length among paths of all data tags in given <paramref name="dataTags"/> list
        /// </summary>
        /// <param name="dataTags">List of DataTags to search minimum path length at</param>
        /// <returns>length of shortest path among the paths of all data tags in <paramref name="dataTags"/> list</returns>
        private int GetShortestPathLength(List<DataTag> dataTags)
        {
            // An empty tag list leaves int.MaxValue; GetCommonPath then fails on the first
            // BasePath access, because no tag is there to stop the loop.
            int minLength = int.MaxValue;
            int length;
            foreach (DataTag dataTag in dataTags)
            {
                length = dataTag.BasePath.Count;
                if(length < minLength)
                {
                    minLength = length;
                }
            }
            return minLength;
        }

        /// <summary>
        /// Finds the common part of paths of all data tags in <paramref name="dataTags"/> list
        /// </summary>
        /// <param name="dataTags">List of data tags</param>
        /// <returns></returns>
        private List<PathElement> GetCommonPath(List<DataTag> dataTags)
        {
            List<PathElement> commonPath = new List<PathElement>();
            int shortestPathLength = GetShortestPathLength(dataTags);
            for (int pathPosition = 0; pathPosition < shortestPathLength; pathPosition++)
            {
                /* find common path element for all data tags at current position within the path */
                PathElement commonPathElement = null;
                bool isMultiValue = false;
                foreach (DataTag dataTag in dataTags)
                {
                    PathElement pathElement = dataTag.BasePath[pathPosition];

                    if (commonPathElement == null)
                    {
                        /* this is the first path element of the first data tag. Store it as a good candidate for the common path prefix */
                        commonPathElement = pathElement.Clone();
                    }
                    else if (!commonPathElement.IsEqualTo(pathElement))
                    {
                        // The same tag with a different index marks a repeating element, which
                        // ends the common prefix.
                        if (commonPathElement.TagName == pathElement.TagName)
                        {
                            isMultiValue = true;
                        }
                        else
                        {
                            commonPathElement = null;
                            /* paths of some of the current data tags ended, or elements of this position differ, meaning that this is outoff common path prefix */
                            break;
                        }
                    }
                }


                /* Check if this path element is a part of the prefix common to all data tags */
                if (commonPathElement == null)
                {
                    /* Path for at lease one element is ended. Return already found common prefix, and stop the iteration */
                    break;
                }

                /* If all data paths had the path element of this order number, then
                 * add it to the path elements that form the common path prefix */
                commonPath.Add(commonPathElement);
                if (isMultiValue)
                {
                    // The repeating element stays in the prefix only when there are at least twice
                    // as many siblings as tags and the tags do not each use a distinct offset;
                    // otherwise it is removed, and the level above becomes the repeater.
                    if (GetSiblingsCount(commonPath, pathPosition) >= dataTags.Count * 2 && GetOffsetStatistics(dataTags, pathPosition).Count != dataTags.Count)
                    {
                        break;
                    }
                    commonPath.Remove(commonPathElement);
                    break;
                }
            }
            return commonPath;
        }

        private bool IsSameTagElement(List<DataTag> dataTags, int repeaterPosition)
        {
            string tagName = null;
            foreach (DataTag dataTag in dataTags)
            {
                if (dataTag.BasePath.Count <= repeaterPosition)
                {
                    return false;
                }
                PathElement pe = dataTag.BasePath[repeaterPosition];
                if (tagName == null)
                {
                    tagName = pe.TagName;
                }
                else if (tagName != pe.TagName)
                {
                    return false;
                }
            }
            return true;
        }

        private Dictionary<string, int> GetElementsOffset(List<DataTag> dataTags, int repeaterPosition)
        {
            int min = GetMinIndex(dataTags, repeaterPosition);
            Dictionary<string, int> offsets = new Dictionary<string, int>();
            foreach (DataTag dataTag in dataTags)
            {
                if (!offsets.ContainsKey(dataTag.FieldName))
                {
                    // Only the first tag for a field name sets its offset, so duplicate field
                    // names share it.
                    offsets.Add(dataTag.FieldName, dataTag.BasePath[repeaterPosition].Index - min);
                }
            }
            return offsets;
        }

        private Dictionary<int, int> GetOffsetStatistics(List<DataTag> dataTags, int repeaterPosition)
        {
            int min = GetMinIndex(dataTags, repeaterPosition);
            Dictionary<int, int> offsets = new Dictionary<int, int>();
            int offset;
            foreach (DataTag dataTag in dataTags)
            {
                // Counts how many tags fall on each row offset; when every tag has its own offset,
                // the tags are read as one record spread over separate rows.
                offset = dataTag.BasePath[repeaterPosition].Index - min;
                if (offsets.ContainsKey(offset))
                {
                    offsets[offset] = offsets[offset] + 1;
                }
                else
                {
                    offsets.Add(offset, 1);
                }
            }
            return offsets;
        }

        private static int GetMinIndex(List<DataTag> dataTags, int repeaterPosition)
        {
            string tagName = null;
            int min = 0;
            foreach (DataTag dataTag in dataTags)
            {
                PathElement pe = dataTag.BasePath[repeaterPosition];
                if (tagName == null)
                {
                    tagName = pe.TagName;
                    min = pe.Index;
                }
                else
                {
                    if (tagName != pe.TagName)
                    {
                        // Offsets between different tag types are meaningless, so mixed tags at
                        // one position are rejected.
                        throw new System.ExecutionEngineException("Procedure GetOffsetStatistics cannot be called used for repeater with muliple tag types");
                    }
                    if (pe.Index < min)
                    {
                        min = pe.Index;
                    }
                }
            }
            return min;
        }

        /// <summary>
        /// Depth-first, so the first match in document order below the node wins.
        /// </summary>
        private TreeNode FindMatch(TreeNode node, DataItem orgItem)
        {
            if (AreEqual(node, orgItem))
            {
                return node;
            }
            foreach (TreeNode cNode in node.ChildNodes)
            {
                TreeNode foundNode = FindMatch(cNode, orgItem);
                if (foundNode != null)
                    return foundNode;
            }
            return null;
        }

        public List<PathElement> FindModifiedPath(DataItem orgItem, int minPathLength)
        {
            TreeNode node = GetTreeNode(orgItem.Path);
            // If the stored path still holds the same value, it is reused as it is.
            if ((node != null) && (AreEqual(node, orgItem)))
            {
                return orgItem.Path;
            }
            List<PathElement> path = PathElement.Clone(orgItem.Path);
            // Climbs one ancestor at a time and searches its subtree, but never shortens the path
            // below minPathLength, so a match cannot come from a different record.
            while (path.Count > minPathLength)
            {
                path.RemoveAt(path.Count - 1);
                TreeNode parentNode = GetTreeNode(path);
                if (parentNode != null)
                {
                    TreeNode foundNode = FindMatch(parentNode, orgItem);
                    if (foundNode != null)
                        return foundNode.GetPath();
                }
            }
            return null;
        }

        private bool AreEqual(NodeContent pathNode, DataItem orgItem)
        {
            // An empty path has no last element to compare tag names against, so it never matches.
            if (orgItem.Path.Count == 0)
            { return false; }
            PathElement pe = orgItem.Path[orgItem.Path.Count - 1];
            string pathNodeValue = pathNode.GetNodeData(orgItem.DataCaptureType);
            // Values are compared with outer whitespace trimmed, and two nulls count as equal.
            bool result = pathNode.TagName == pe.TagName && pathNodeValue?.Trim() == orgItem.Data?.Trim();
            return result;
        }


        public List<PathElement> GetRelativePath(List<PathElement> path1, List<PathElement> path2)
        {
            List<PathElement> commonPath = GetCommonPath(path1, path2);

            // This is the index of the last shared element, so it is -1 when the paths share
            // nothing.
            int commonPathLength = commonPath.Count - 1;

            TreeNode commonParent = GetTreeNode(commonPath);
            List<PathElement> relativePath = new List<PathElement>();

            // One parent step for each element of path1 below the first point of divergence.
            for (int i = path1.Count - 1; i > commonPathLength + (path2.Count > commonPathLength + 1 ? 1 : 0); i--)
            {
                relativePath.Add(new PathElement() { TagName = "..", Index = 0, ClassName = null, Axis = "parent" });
            }
            if (path1.Count > commonPathLength + 1 && path2.Count > commonPathLength + 1)
            {
                PathElement pe1 = path1[commonPathLength + 1];
                PathElement pe2 = path2[commonPathLength + 1];

                int siblingOffset = GetSiblingIndex(commonParent, pe1, pe2);

                if (siblingOffset != 0)
                {
                    // The offset is 1-based while sibling axis indexes are 0-based, hence the
                    // minus one; an offset of 2 becomes following-sibling index 1.
                    relativePath.Add(new PathElement()
                    {
                        TagName = pe2.TagName,
                        Index = Math.Abs(siblingOffset) - 1,
                        Axis = siblingOffset > 0 ? "following-sibling" : "preceding-sibling",
                        ClassName = null
                    });
                }
                else
                {
                    relativePath.Add(pe2.Clone());
                }
            }
            for (int i = commonPathLength + (path1.Count > commonPathLength + 1 ? 2 : 1); i < path2.Count; i++)
            {
                relativePath.Add(path2[i].Clone());
            }
            return relativePath;
        }

        private static List<PathElement> GetCommonPath(List<PathElement> path1, List<PathElement> path2)
        {
            List<PathElement> path = new List<PathElement>();
            for (int i = 0; i < path1.Count && i < path2.Count; i++)
            {
                if (!path1[i].IsEqualTo(path2[i]))
                    break;
                path.Add(path1[i]);
            }
            return path;
        }

        private int GetSiblingIndex(TreeNode parentNode, PathElement pe1, PathElement pe2)
        {
            TreeNode child1 = GetChild(parentNode, pe1);
            TreeNode child2 = GetChild(parentNode, pe2);

            int child1index = parentNode.ChildNodes.IndexOf(child1);
            int child2index = parentNode.ChildNodes.IndexOf(child2);

            int offset = 0;
            // Counts siblings with pe2's tag between the two children, including child2: positive
            // means child2 follows and negative means it precedes.
            if (child1index < child2index)
            {
                for (int i = child1index + 1; i <= child2index;i++)
                {
                    if (parentNode.ChildNodes[i].TagName == pe2.TagName)
                    {
                        offset++;
                    }
                }
            }
            if (child1index > child2index)
            {
                for (int i = child1index - 1; i >= child2index; i--)
                {
                    if (parentNode.ChildNodes[i].TagName == pe2.TagName)
                    {
                        offset--;
                    }
                }
            }
            return offset;
        }


    }
}
