/*
 * Declares the COM interface for the application's workbook collection. Add creates a workbook,
 * optionally from a template; Open loads a file; Close takes no arguments; and the collection can
 * be enumerated.
 */
#pragma warning disable 1591

namespace Microsoft.Office.Interop.Excel
{
    using System.Runtime.InteropServices;

    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("000208DB-0000-0000-C000-000000000046")]
    [System.Reflection.DefaultMemberAttribute("_Default")]
    public interface Workbooks : System.Collections.IEnumerable
    {
        [System.Runtime.InteropServices.DispIdAttribute(181)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        [System.Runtime.InteropServices.LCIDConversionAttribute(1)]
        void Close();

        Workbook Add([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.Optional(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object Template);

        /// <summary>
        /// None of the fourteen object parameters after Filename is marked optional, so every call
        /// must supply all fifteen arguments in this order.
        /// </summary>
        Workbook Open(string Filename, object UpdateLinks, object ReadOnly, object Format, object Password, object WriteResPassword, object IgnoreReadOnlyRecommended, object Origin, object Delimiter, object Editable, object Notify, object Converter, object AddToMru, object Local, object CorruptLoad);
    }
}
#pragma warning restore 1591
