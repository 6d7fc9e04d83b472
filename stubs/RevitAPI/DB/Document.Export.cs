// Stand-in for the CAD program's API: DWG export. Drawings are not rebuilt: each exported view
// gives a plain text file with the .dwg name the program would write, naming the view and the
// export settings. One view is written as <name>.dwg; several as <name>-<view type>-<view name>.dwg,
// the view type as the program's (Chinese) edition names it and the view name without spaces.
using System.Collections.Generic;
using System.IO;

namespace Autodesk.Revit.DB
{
    public partial class Document
    {
        private static readonly Dictionary<ViewType, string> s_viewTypeNames = new Dictionary<ViewType, string>
        {
            { ViewType.CeilingPlan, "天花板投影平面" }, { ViewType.DraftingView, "绘图视图" },
            { ViewType.Elevation, "立面" }, { ViewType.FloorPlan, "楼层平面" }, { ViewType.Legend, "图例" },
            { ViewType.PanelSchedule, "配电盘明细表" }, { ViewType.Section, "剖面" }, { ViewType.ThreeD, "三维视图" }
        };

        public bool Export(string folder, string name, ICollection<ElementId> views, DWGExportOptions options)
        {
            List<View> exported = new List<View>();
            foreach (ElementId id in views)
            {
                View view = GetElement(id) as View;
                if (view == null || !view.CanBePrinted) return false;
                exported.Add(view);
            }
            foreach (View view in exported)
            {
                string typeName;
                if (!s_viewTypeNames.TryGetValue(view.ViewType, out typeName)) typeName = view.ViewType.ToString();
                string fileName = exported.Count == 1 ? name : name + "-" + typeName + "-" + view.Name.Replace(" ", "");
                File.WriteAllLines(Path.Combine(folder, fileName + ".dwg"), new[]
                {
                    "view: " + typeName + ": " + view.Name,
                    "layer mapping: " + options.LayerMapping,
                    "line scaling: " + options.LineScaling,
                    "properties: " + options.PropOverrides,
                    "version: " + options.FileVersion
                });
            }
            return exported.Count > 0;
        }
    }
}
