/*
 * Declares the Excel Borders COM interface as an embedded, late-bound IDispatch type that exposes
 * only Color; Range.Borders hands it back for colouring cell borders.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.Office.Interop.Excel;

namespace Microsoft.Office.Interop.Excel
{
    [DefaultMember("_Default")]
    [ComImport]
    [TypeIdentifier]
    [Guid("00020855-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Borders
    {
        /// <summary>
        /// Color is read and written as a VARIANT object, and the DispId, not the name, selects the
        /// member at run time.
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
    }
}
