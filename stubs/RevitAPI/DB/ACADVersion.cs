// Stand-in for the CAD program's API: the drawing file versions a DWG export can write.
namespace Autodesk.Revit.DB
{
    public enum ACADVersion { Default, R2000, R2004, R2007, R2010, R2013 }
}
