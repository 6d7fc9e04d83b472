/*
 * Local type-equivalent copy of Word's WdSeekView enumeration, naming the regions a view can seek
 * to. The numeric values must stay identical to Word's for calls through the interop to work.
 */
namespace Microsoft.Office.Interop.Word {
    using System.Runtime.InteropServices;
    
    
    [TypeIdentifier("00020905-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Word.WdSeekView")]
    public enum WdSeekView {
        
        wdSeekMainDocument = 0,
        
        wdSeekPrimaryHeader = 1,
        
        wdSeekFirstPageHeader = 2,
        
        wdSeekEvenPagesHeader = 3,
        
        wdSeekPrimaryFooter = 4,
        
        wdSeekFirstPageFooter = 5,
        
        wdSeekEvenPagesFooter = 6,
        
        wdSeekFootnotes = 7,
        
        wdSeekEndnotes = 8,
        
        wdSeekCurrentPageHeader = 9,
        
        wdSeekCurrentPageFooter = 10,
    }
}
