#pragma warning disable 1591

namespace Microsoft.Office.Interop.Excel
{

    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// ComImport with this GUID makes the runtime treat the interface as the COM interface with
    /// that identifier. It is never implemented in managed code; callers only obtain it by casting
    /// a COM object.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("00020855-0000-0000-C000-000000000046")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    public interface Borders
    {
        /// <summary>
        /// The value travels as a VARIANT in both directions. The getter returns a boxed value
        /// whose runtime type the COM side chooses, and the setter accepts any value that marshals
        /// to a VARIANT.
        /// </summary>
        object ColorIndex
        {
            [System.Runtime.InteropServices.DispIdAttribute(97)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(97)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            set;
        }

        /// <summary>
        /// Indexing by one XlBordersIndex member returns the Border for that single edge, inside
        /// line or diagonal, for example Borders[XlBordersIndex.xlEdgeBottom].
        /// </summary>
        Border this[[System.Runtime.InteropServices.In()] XlBordersIndex Index]
        {
            [System.Runtime.InteropServices.DispIdAttribute(170)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            get;
        }

        object LineStyle
        {
            [System.Runtime.InteropServices.DispIdAttribute(119)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(119)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            set;
        }

        object Weight
        {
            [System.Runtime.InteropServices.DispIdAttribute(120)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(120)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            set;
        }

        /// <summary>
        /// Color and ColorIndex use separate dispatch IDs, 99 and 97, so writing one reaches a
        /// different server property than writing the other.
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
