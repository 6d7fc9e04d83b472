// Stand-in for the add-in utility of the CAD program (Autodesk.RevitAddIns): one installed
// product, as RevitProductUtility lists it from the stand-in's settings file.
namespace Autodesk.RevitAddIns
{
    public enum RevitVersion { Unknown, Revit2011, Revit2012, Revit2013, Revit2014, Revit2015 }

    public enum ProductType { Unknown, Architecture, Structure, MEP, Revit }

    public enum AddInArchitecture { Unknown, X86, X64 }

    public class RevitProduct
    {
        public string Name { get; internal set; }
        public RevitVersion Version { get; internal set; }
        public ProductType Product { get; internal set; }
        public AddInArchitecture Architecture { get; internal set; }
        public string InstallLocation { get; internal set; }
        public string AllUsersAddInFolder { get; internal set; }
    }
}
