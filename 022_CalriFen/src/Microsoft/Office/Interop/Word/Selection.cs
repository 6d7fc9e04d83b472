/*
 * Word selection interface limited to typing text, starting a new paragraph, and getting or
 * setting paragraph formatting. The DispIds bind each member to Word's dispatch interface.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace Microsoft.Office.Interop.Word {	
	[TypeIdentifier]
	[Guid("00020975-0000-0000-C000-000000000046")]
	[ComImport]
	[DefaultMember("Text")]
	public interface Selection {
		[DispId(507)]
		void TypeText([In][MarshalAs(UnmanagedType.BStr)] string Text);
		[DispId(512)]
		void TypeParagraph();
		ParagraphFormat ParagraphFormat {
			[DispId(1102)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
			[DispId(1102)]
			[param: In]
			[param: MarshalAs(UnmanagedType.Interface)]
			set;
		}
	}
}
