// Stand-in for the CAD program's API: creation calls of the base parts.
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Plumbing;

namespace Autodesk.Revit.Creation
{
    public partial class Document
    {
        /// <summary>A pipe of the type, on the line from start to end, on the view's level.</summary>
        public Pipe NewPipe(XYZ start, XYZ end, PipeType pipeType)
        {
            Pipe pipe = new Pipe
            {
                TypeId = pipeType.Id,
                Location = new LocationCurve(Line.CreateBound(start, end)),
                Category = Doc.Settings.Categories.get_Item(BuiltInCategory.OST_PipeCurves)
            };
            pipe.AddParameter("Diameter", StorageType.Double, 0.0, BuiltInParameter.RBS_PIPE_DIAMETER_PARAM);
            pipe.AddParameter("System Type", StorageType.ElementId, ElementId.InvalidElementId, BuiltInParameter.RBS_PIPING_SYSTEM_TYPE_PARAM);
            ElementId level = Doc.ActiveView?.GenLevel?.Id ?? ElementId.InvalidElementId;
            pipe.LevelId = level;
            pipe.AddParameter("Reference Level", StorageType.ElementId, level, BuiltInParameter.RBS_START_LEVEL_PARAM);
            return Doc.Add(pipe);
        }

        public Group NewGroup(ICollection<ElementId> elementIds)
        {
            Group group = new Group();
            foreach (ElementId id in elementIds) group.GetMemberIds().Add(id);
            group.TypeId = Doc.Add(new GroupType { Name = "Group " + (Doc.Elements.OfType<GroupType>().Count() + 1) }).Id;
            // A group of detail elements (each owned by a view) is a detail group.
            if (elementIds.Count > 0 && elementIds.All(id => Doc.GetElement(id).OwnerViewId != ElementId.InvalidElementId))
                group.Category = Doc.Settings.Categories.get_Item(BuiltInCategory.OST_IOSDetailGroups);
            Doc.Add(group);
            foreach (ElementId id in elementIds) Doc.GetElement(id).GroupId = group.Id;
            return group;
        }
    }
}
