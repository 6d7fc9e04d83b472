// Stand-in for Word's interop interfaces: the application, created by `new Application()`, which
// here makes the stand-in WordApplication (WordStandIn.cs); the interfaces the lighting
// calculation's report holds (Selection, Window, Pane, View) are 022's own copies.
namespace Microsoft.Office.Interop.Word
{
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("00020970-0000-0000-C000-000000000046")]
    [System.Runtime.InteropServices.CoClassAttribute(typeof(Microsoft.Office.Interop.Word.StandIn.WordApplication))]
    public interface Application : _Application
    {
    }

    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("00020970-0000-0000-C000-000000000046")]
    public interface _Application
    {
        Documents Documents { get; }

        Selection Selection { get; }

        bool Visible { get; set; }
    }

    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("0002096C-0000-0000-C000-000000000046")]
    public interface Documents
    {
        Document Add();
    }

    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("0002096B-0000-0000-C000-000000000046")]
    public interface Document
    {
    }

    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("000209F4-0000-0000-C000-000000000046")]
    public interface ParagraphFormat
    {
    }
}
