// Stand-in for the CAD program's API: a group's type (its name is the group's name); a group's type.
namespace Autodesk.Revit.DB
{
    public class GroupType : ElementType
    {
    }

    public partial class Group
    {
        public GroupType GroupType
        {
            get { return Document?.GetElement(TypeId) as GroupType; }
        }
    }
}
