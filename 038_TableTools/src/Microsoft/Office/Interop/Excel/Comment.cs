/*
 * Declares the Excel cell comment COM interface, which Range.AddComment and Range.Comment return;
 * it has a Visible flag and a Text method that takes optional new text and returns a string.
 */
using Microsoft.Office.Interop.Excel;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    [ComImport]
    [TypeIdentifier]
    [Guid("00024427-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Comment
    {
        bool Visible
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(558)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(558)]
            [param: In]
            set;
        }
        /// <summary>
        /// All three arguments are optional VARIANTs, so C# callers may omit any of them and the
        /// compiler passes Type.Missing in their place.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(138)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        string Text([Optional, MarshalAs(UnmanagedType.Struct), In] object Text, [MarshalAs(UnmanagedType.Struct), Optional, In] object Start, [MarshalAs(UnmanagedType.Struct), Optional, In] object Overwrite);
    }
}
