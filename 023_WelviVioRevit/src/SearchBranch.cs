/*
 * Builds a tree of ElementNode objects: either constructor sets up the root, DoSearch walks
 * outward from it depth-first, and GetListRoot returns the filled tree. Search and Follow call
 * each other recursively and share one set of visited element ids, so each element enters the tree
 * once. Meeting an element a second time stops the whole search with false. After the UIDocument
 * constructor, PickFirstElement must run before DoSearch, or DoSearch returns false.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

namespace WelviVio.Revit
{
    /// <summary>
    /// Traces a pipe branch from its first element: each element joined to a node's outlet becomes
    /// its Next, each one joined to a side connector starts one of its SubElementNode branches.
    /// </summary>
    public class SearchBranch
    {
        private UIDocument m_uiDoc;
        private ElementNode m_root;

        public SearchBranch(UIDocument uiDoc)
        {
            m_uiDoc = uiDoc;
        }

        public SearchBranch(ElementNode root)
        {
            m_root = root;
        }

        /// <summary>
        /// The picked element is the root; the trace enters it by the connector nearest the picked
        /// point.
        /// </summary>
        public void PickFirstElement(ISelectionFilter filter, string prompt)
        {
            Reference reference = m_uiDoc.Selection.PickObject(ObjectType.Element, filter, prompt);
            Element element = m_uiDoc.Document.GetElement(reference);
            ElementNode node = new ElementNode(element);
            Connector connectorIn = node.ConnectorIn;
            // If the picked point lies nearer the outlet than the inlet, the trace enters by that
            // connector instead. For a pipe picked near its far end, the trace starts there, and
            // rebuilding the node picks the opposite connector as the new outlet.
            if (reference.GlobalPoint != null && node.ConnectorOut != null
                && reference.GlobalPoint.DistanceTo(node.ConnectorOut.Origin) < reference.GlobalPoint.DistanceTo(connectorIn.Origin))
            {
                connectorIn = node.ConnectorOut;
            }
            m_root = new ElementNode(element, connectorIn);
        }

        /// <summary>False when the branch closes on itself.</summary>
        public bool DoSearch()
        {
            if (m_root == null)
            {
                return false;
            }
            // The root is marked visited first, so a path that loops back to it counts as closing
            // on itself.
            HashSet<int> visited = new HashSet<int> { m_root.Element.Id.IntegerValue };
            return Search(m_root, visited);
        }

        public ElementNode GetListRoot()
        {
            return m_root;
        }

        private bool Search(ElementNode node, HashSet<int> visited)
        {
            ElementNode next;
            // The outlet is followed to its end before any side connector, so the main chain below
            // a node is complete before its side branches are built.
            if (!Follow(node, node.ConnectorOut, visited, out next))
            {
                return false;
            }
            node.Next = next;
            foreach (Connector side in node.SubConnectors)
            {
                ElementNode sub;
                if (!Follow(node, side, visited, out sub))
                {
                    return false;
                }
                // A side connector joined to nothing gives true with a null node and is skipped,
                // so SubElementNode stays null when a node has no side branch.
                if (sub != null)
                {
                    if (node.SubElementNode == null)
                    {
                        node.SubElementNode = new List<ElementNode>();
                    }
                    node.SubElementNode.Add(sub);
                }
            }
            return true;
        }

        private bool Follow(ElementNode node, Connector connector, HashSet<int> visited, out ElementNode joined)
        {
            joined = null;
            // Takes the first joined connector that belongs to another element and is of type End,
            // Curve or Physical; any further matches are ignored.
            Connector other = connector == null ? null : connector.AllRefs.Cast<Connector>()
                .FirstOrDefault(c => c.Owner.Id != node.Element.Id
                    && (c.ConnectorType == ConnectorType.End || c.ConnectorType == ConnectorType.Curve || c.ConnectorType == ConnectorType.Physical));
            if (other == null)
            {
                return true;
            }
            // HashSet.Add returns false for an id already present, and that false then travels up
            // through every pending Search and Follow call.
            if (!visited.Add(other.Owner.Id.IntegerValue))
            {
                return false;
            }
            joined = new ElementNode(other.Owner, other) { Preview = node };
            return Search(joined, visited);
        }
    }
}
