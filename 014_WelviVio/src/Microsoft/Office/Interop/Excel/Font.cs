/*
 * Declares the COM dispatch interface for a range's font, reached through Range.Font. It exposes
 * the name, size and color as VARIANT-valued properties, each read and written through IDispatch
 * by the dispatch ID on its accessor.
 */
#pragma warning disable 1591

namespace Microsoft.Office.Interop.Excel
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// As a ComImport interface with this GUID, it is only ever obtained by casting a COM object.
    /// InterfaceIsIDispatch means calls go through late-bound Invoke rather than a vtable.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("0002084D-0000-0000-C000-000000000046")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    public interface Font
    {
        /// <summary>
        /// Name is typed object rather than string because it is marshaled as a VARIANT. Callers
        /// should check the runtime type of the result before casting it.
        /// </summary>
        object Name
        {
            [System.Runtime.InteropServices.DispIdAttribute(110)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(110)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            set;
        }

        /// <summary>
        /// Size is also a VARIANT. Reading it returns a boxed value, and writing accepts any value
        /// that marshals to a VARIANT.
        /// </summary>
        object Size
        {
            [System.Runtime.InteropServices.DispIdAttribute(104)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(104)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            set;
        }

        /// <summary>
        /// This uses dispatch ID 99, the same number as Borders.Color. Dispatch IDs are scoped to
        /// each interface, so the two do not collide.
        /// </summary>
        object Color
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            [System.Runtime.InteropServices.DispIdAttribute(99)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            [System.Runtime.InteropServices.DispIdAttribute(99)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            set;
        }
    }
}
#pragma warning restore 1591
