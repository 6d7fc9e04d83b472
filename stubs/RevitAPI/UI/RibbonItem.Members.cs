// Stand-in for the CAD program's API: what the commands read back from the ribbon: an item's
// visibility, a combo box's members and its current member, a member's text.
using System.Collections.Generic;

namespace Autodesk.Revit.UI
{
    public partial class RibbonItem
    {
        public bool Visible { get; set; } = true;
    }

    public partial class ComboBoxMember
    {
        public string ItemText { get; }
    }

    public partial class ComboBox
    {
        private ComboBoxMember m_current;

        /// <summary>The member shown in the box: the first added until another is made current.</summary>
        public ComboBoxMember Current
        {
            get { return m_current ?? (m_members.Count > 0 ? m_members[0] : null); }
            set { m_current = value; }
        }

        public IList<ComboBoxMember> GetItems() { return new List<ComboBoxMember>(m_members); }
    }
}
