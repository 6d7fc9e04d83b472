/*
 * Declares the Excel Font COM interface that Range.Font returns, covering only colour, face name
 * and size. Each of these is a VARIANT property that is read and written through IDispatch by its
 * DispId.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    [ComImport]
    [Guid("0002084D-0000-0000-C000-000000000046")]
    [TypeIdentifier]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Font
    {
        /// <summary>
        /// Typed as object because the COM side takes a VARIANT, so a numeric colour value is boxed
        /// when it is set.
        /// </summary>
        object Color
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(99)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(99)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Struct)]
            set;
        }

        /// <summary>
        /// Name is also a VARIANT, so a font name string is assigned as object and needs a cast
        /// when read back.
        /// </summary>
        object Name
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(110)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(110)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Struct)]
            set;
        }

        object Size
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(104)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(104)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Struct)]
            set;
        }
    }
}
