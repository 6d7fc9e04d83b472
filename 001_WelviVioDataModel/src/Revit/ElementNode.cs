using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace WelviVio.Revit
{
    /// <summary>
    /// 元素节点: an element of a pipe or duct system in the tree searched from a start element;
    /// Preview is the node it was reached from, Next the node that follows on the same run, and
    /// SubElementNode the branches that leave it.
    /// </summary>
    public class ElementNode
    {
        public ElementNode(Element element)
        {
            Element = element;
        }

        public Element Element { get; set; }

        public ElementNode Preview { get; set; }

        public ElementNode Next { get; set; }

        public List<ElementNode> SubElementNode { get; set; }
    }
}
