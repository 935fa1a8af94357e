using System;
using System.Collections.Generic;

namespace ZendaRen.DataModel
{
    /// <summary>
    /// One step of a path from the document root: the Index-th child with TagName. Relative paths
    /// also use the axes "parent", "following-sibling" and "preceding-sibling"; null means child.
    /// </summary>
    [Serializable]
    public class PathElement
    {
        public int Index { get; set; }
        public string TagName { get; set; }
        public string ClassName { get; set; }
        public string Axis { get; set; }

        public PathElement Clone()
        {
            return new PathElement { Index = Index, TagName = TagName, ClassName = ClassName, Axis = Axis };
        }

        /// <summary>
        /// Steps are the same when they take the same axis to the same tag and index; the class
        /// name is not compared.
        /// </summary>
        public bool IsEqualTo(PathElement other)
        {
            return other != null && Index == other.Index && TagName == other.TagName && Axis == other.Axis;
        }

        public static List<PathElement> Clone(List<PathElement> path)
        {
            return path == null ? null : Clone(path, 0, path.Count);
        }

        public static List<PathElement> Clone(List<PathElement> path, int start, int count)
        {
            var clone = new List<PathElement>();
            for (int i = start; i < start + count; i++)
            {
                clone.Add(path[i].Clone());
            }
            return clone;
        }
    }
}
