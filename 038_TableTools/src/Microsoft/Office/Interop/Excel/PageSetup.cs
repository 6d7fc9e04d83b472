/*
 * Declares the Excel PageSetup COM interface with only PrintArea, a BSTR property that C# sees as
 * a plain string, so it needs no cast, unlike the VARIANT properties on Range and Font.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeIdentifier]
    [Guid("000208B4-0000-0000-C000-000000000046")]
    public interface PageSetup
    {
        string PrintArea
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(1019)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(1019)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
    }
}
