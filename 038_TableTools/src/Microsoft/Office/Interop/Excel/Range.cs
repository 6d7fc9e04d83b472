/*
 * Declares the Excel Range COM interface used to fill and format worksheet cells: values go
 * through the default indexer, layout through widths, heights, merging and alignment, and styling
 * through the Borders, Font and Comment objects it returns. Every member is dispatched through
 * IDispatch by DispId, and properties typed object travel as VARIANTs, so callers cast what they
 * read. Cells, Columns, Rows and MergeArea return further Range objects, so calls can chain from a
 * sheet down to a single cell.
 */
using Microsoft.Office.Interop.Excel;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComImport]
    [Guid("00020846-0000-0000-C000-000000000046")]
    [TypeIdentifier]
    public interface Range
    {
        /// <summary>
        /// Returns the Borders object for this range, whose Color is the only member declared.
        /// </summary>
        Borders Borders
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(435)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        /// <summary>
        /// Returns a Range again, which is then indexed by row and column through the default
        /// indexer to reach single cells.
        /// </summary>
        Range Cells
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(238)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        /// <summary>
        /// Gives the 1-based index of the range's first column as a plain int, with no VARIANT
        /// marshalling; Row does the same for rows.
        /// </summary>
        int Column
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(240)]
            get;
        }
        Range Columns
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(241)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        object ColumnWidth
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(242)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(242)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Struct)]
            set;
        }
        int Count
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(118)]
            get;
        }
        /// <summary>
        /// IndexerName names this property _Default, and DispId 0 makes it the IDispatch default
        /// member, so range[row, col] maps to Excel's default property. Both indices are optional
        /// VARIANTs, and the setter stores the assigned value as a VARIANT.
        /// </summary>
        [IndexerName("_Default")]
        object this[[In, Optional, MarshalAs(UnmanagedType.Struct)] object RowIndex, [In, Optional, MarshalAs(UnmanagedType.Struct)] object ColumnIndex]
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(0)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(0)]
            [param: In]
            [param: Optional]
            [param: MarshalAs(UnmanagedType.Struct)]
            set;
        }
        Font Font
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(146)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        object HorizontalAlignment
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(136)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(136)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Struct)]
            set;
        }
        /// <summary>
        /// Returns the whole merged block that contains this range, so merged cells can be detected
        /// or formatted as one.
        /// </summary>
        Range MergeArea
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(1385)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        /// <summary>
        /// Typed as a VARIANT rather than bool, so a boxed true is assigned to merge the range and
        /// a read needs a cast.
        /// </summary>
        object MergeCells
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(208)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(208)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Struct)]
            set;
        }
        object NumberFormat
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(193)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(193)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Struct)]
            set;
        }
        int Row
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(257)]
            get;
        }
        object RowHeight
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(272)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(272)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Struct)]
            set;
        }
        Range Rows
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(258)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        /// <summary>
        /// Read-only text as displayed, returned as a VARIANT, unlike the indexer, which gets and
        /// sets the underlying value.
        /// </summary>
        object Text
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(138)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }
        object VerticalAlignment
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(137)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(137)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Struct)]
            set;
        }
        /// <summary>
        /// Creates a comment on the range and returns it; the Text argument may be omitted, and the
        /// text can then be set later through Comment.Text.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [DispId(1389)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Comment AddComment([Optional, MarshalAs(UnmanagedType.Struct), In] object Text);
        /// <summary>
        /// Returns the existing comment of the range; it is read-only here.
        /// </summary>
        Comment Comment
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(910)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }
}
