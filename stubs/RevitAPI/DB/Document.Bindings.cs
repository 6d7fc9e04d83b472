// Stand-in for the CAD program's API: the document's parameter bindings, and joining geometry
// (solids are not rebuilt, so there is nothing to join).
namespace Autodesk.Revit.DB
{
    public partial class Document
    {
        public BindingMap ParameterBindings { get; } = new BindingMap();

        public void AutoJoinElements() { CheckModifiable(); }
    }
}
