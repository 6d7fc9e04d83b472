/*
 * Word view interface reduced to SeekView, which switches editing between the body, headers,
 * footers and notes.
 */
namespace Microsoft.Office.Interop.Word {
    using System;
    using System.Reflection;
    using System.Runtime.InteropServices;
    
    
    [ComImport()]
    [Guid("000209A5-0000-0000-C000-000000000046")]
    [DefaultMember("Type")]
    [TypeIdentifier()]
    public interface View {
        
        [DispId(28)]
        WdSeekView SeekView { get; [param: In] set; }
    }
}
