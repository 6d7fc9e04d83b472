/*
 * Word window interface exposing only ActivePane, the route from a window to its pane's View.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace Microsoft.Office.Interop.Word {
	[TypeIdentifier]
	[Guid("00020962-0000-0000-C000-000000000046")]
	[ComImport]
	[DefaultMember("Caption")]
	public interface Window {
		Pane ActivePane {
			[DispId(1)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
	}
}
