/*
 * Wraps a raw window handle as an IWin32Window so it can serve as the owner of a WinForms dialog.
 * The handle is stored once and returned unchanged.
 */
using System;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.DB.Architecture;
using System.Windows.Forms;
using Autodesk.Revit.Attributes;

namespace CydaRio.MapNameTag
{
    /// <summary>
    /// 将窗口句柄包装为IWin32Window，可用作对话框的父窗口
    /// </summary>
    [Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual),
    Regeneration(RegenerationOption.Manual),
    Journaling(JournalingMode.NoCommandData)]
	public class WindowHandle : IWin32Window
	{
		IntPtr _hwnd;
		public WindowHandle(IntPtr h)
		{
			_hwnd = h;
		}
		public IntPtr Handle
		{
			get { return _hwnd; }
		}
	}
}
