/*
 * Type-equivalent COM interface for a Word pane, exposing only the View it shows.
 */
namespace Microsoft.Office.Interop.Word {
    using System;
    using System.Runtime.InteropServices;
    
    
    [TypeIdentifier]
    [Guid("00020960-0000-0000-C000-000000000046")]
    [ComImport()]
    public interface Pane {
        
        View View {
            [DispId(10)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }
}
