/*
 * Declares the COM interface for a workbook's collection of sheets. It is used to count them,
 * fetch one by index, add new ones, and enumerate them through IEnumerable.
 */
#pragma warning disable 1591

namespace Microsoft.Office.Interop.Excel
{

    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// With no InterfaceType attribute, the interface takes the runtime default for COM imports,
    /// which is dual. Calls then bind by vtable slot, so the order of the members matters.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("000208D7-0000-0000-C000-000000000046")]
    public interface Sheets : System.Collections.IEnumerable
    {
        /// <summary>
        /// LCIDConversion(4) makes the runtime pass the calling thread's locale ID as the fifth
        /// unmanaged argument, after the four declared parameters.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(181)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        [System.Runtime.InteropServices.LCIDConversionAttribute(4)]
        object Add([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.Optional(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object Before, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.Optional(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object After, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.Optional(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object Count, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.Optional(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object Type);

        int Count { get; }

        /// <summary>
        /// Returns the sheet as an untyped IDispatch object, so callers cast it to the sheet
        /// interface they expect.
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("_Default")]
        object this[[System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object Index]
        {
            [System.Runtime.InteropServices.DispIdAttribute(0)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            get;
        }
    }
}
#pragma warning restore 1591
