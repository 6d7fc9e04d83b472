/*
 * Places a drawing title annotation in the active Revit view. It finds the Revit main window once,
 * fills the font list the DimensionModule title dialog uses, opens that dialog, and then loops on
 * point picks. Each pick creates, in its own transaction, a title text note, an optional scale
 * text note beside it, and one or two detail lines under them. The dialog's fields are read again
 * on every pick, so changes made in it apply to the next placement. The loop ends only when
 * PickPoint throws, such as on cancel; the command then closes the dialog and returns Succeeded.
 */
#region Namespaces

using System;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using CydaRio.LeadToLeader;
using System.Runtime.InteropServices;
using TaskDialog = Autodesk.Revit.UI.TaskDialog;
using System.Text;
using Document = Autodesk.Revit.DB.Document;

#endregion

namespace CydaRio.MapNameTag
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    [Journaling(JournalingMode.UsingCommandData)]
    public class MapNameTag : IExternalCommand
    {
        /// <summary>
        /// Static, so it survives between runs of the command; it is filled only while still null,
        /// from the main window of the first process named Revit.
        /// </summary>
        public static HYTools.WindowHandle _hWndRevit;
        [DllImport("user32.dll", EntryPoint = "SendMessageA")]
        public static extern int SendMessage(IntPtr hwnd, int wMsg,
        IntPtr wParam, IntPtr lParam);
        #region IExternalCommand 成员
        public Result Execute(ExternalCommandData commandData,
            ref string message, ElementSet elements)
        {
            UIApplication rvtApp = commandData.Application;
            UIDocument uidoc = rvtApp.ActiveUIDocument;
            Document doc = uidoc.Document;
            Autodesk.Revit.DB.View activeView = doc.ActiveView;
            if (_hWndRevit == null)
            {
                System.Diagnostics.Process[] processes =
                    System.Diagnostics.Process.GetProcessesByName("Revit");
                if (0 < processes.Length)
                {
                    IntPtr pointer = processes[0].MainWindowHandle;
                    _hWndRevit = new HYTools.WindowHandle(pointer);
                }
            }
            // The map name window is DimensionModule's, which hands the focus back to the window it knows.
            DimensionModule.CmdMapNameDim._hWndRevit = DimensionModule.CmdMapNameDim._hWndRevit ?? _hWndRevit;
            // Assigned before the dialog is constructed, so the list of the document's text note
            // types is in place whenever the dialog reads it.
            DimensionModule.DimDate.FontFamily = Helper.GetSystemFamilyElementList<TextNoteType>(doc);
            DimensionModule.DlgMapNameDim MapNameTagWin = new DimensionModule.DlgMapNameDim();
            // The dialog stays open through the pick loop below and is closed only when picking
            // ends.
            MapNameTagWin.Show(_hWndRevit);
            const int WM_SYSCOMMAND = 0x0007;
            SendMessage(_hWndRevit.Handle, WM_SYSCOMMAND, IntPtr.Zero, IntPtr.Zero);
            Autodesk.Revit.Creation.Application appCreation = rvtApp.Application.Create;
            while (true)
            {
                // Started before the pick, so every way out of this iteration must commit or roll
                // it back.
                Transaction tran = new Transaction(doc);
                tran.Start("revit");
                XYZ ptt = null;
                try
                {
                    ptt = uidoc.Selection.PickPoint("请选择一个点");
                }
                catch (Exception)
                {
                    tran.RollBack();
                    MapNameTagWin.Close();
                    return Result.Succeeded;
                }
                // An empty title creates nothing: it warns, rolls back the empty transaction and
                // asks for another point.
                if (MapNameTagWin.MapNameStr == null || MapNameTagWin.MapNameStr.Length == 0)
                {
                    TaskDialog.Show("图名不能为空", "图名不能为空");
                    tran.RollBack();
                    continue;
                }
                XYZ pt2 = null;
                XYZ pt3 = null;
                double mapNameWidth = 0;
                Element selectNameElement = Helper.GetSelectType<TextNoteType>(doc, MapNameTagWin.FontType);
                Element proportionElement = Helper.GetSelectType<TextNoteType>(doc,
                    MapNameTagWin.proportionFontType);
                // The multiply and divide by 100 cancel, so this is the type's text size times the
                // view scale; a size of 0.01 at scale 100 gives 1.0.
                double MapNameTagTxtSize = selectNameElement.get_Parameter(
                    BuiltInParameter.TEXT_SIZE).AsDouble() * 100 * activeView.Scale / 100;
                double MapNameTagTxtWidth = selectNameElement.get_Parameter(
                    BuiltInParameter.TEXT_WIDTH_SCALE).AsDouble();
                byte[] ar = Encoding.Default.GetBytes(MapNameTagWin.MapNameStr);
                double MapNameTagRealWidth = MapNameTagTxtSize * MapNameTagTxtWidth;
                // Width is estimated from the byte count under Encoding.Default, so characters
                // that take more bytes widen it; 6 bytes with size 1.0 and width factor 0.7 give 6
                // × 0.7 / 1.7 ≈ 2.47.
                double MapNameTagWidth = ar.Length * MapNameTagRealWidth / 1.7;
                double proportionTagTxtSize = proportionElement.get_Parameter(
                    BuiltInParameter.TEXT_SIZE).AsDouble() * 100 * activeView.Scale / 100;
                double proportionTagTxtWidth = proportionElement.get_Parameter(
                    BuiltInParameter.TEXT_WIDTH_SCALE).AsDouble();
                // Despite its name, this holds the per-character width of the scale text and is
                // used to size the scale note.
                mapNameWidth = proportionTagTxtSize * proportionTagTxtWidth;
                double th = 0;
                // The taller text keeps the picked Y and the shorter one drops by the size
                // difference; with a title size of 1.0 and a scale size of 0.6, the scale note
                // starts 0.4 lower. The scale note starts 0.5 to the right of the estimated title
                // width, and th keeps the larger size for placing the lines.
                if (MapNameTagTxtSize > proportionTagTxtSize)
                {
                    th = MapNameTagTxtSize;
                    pt2 = new XYZ(ptt.X, ptt.Y, ptt.Z);
                    pt3 = new XYZ(ptt.X + MapNameTagWidth + 0.5, ptt.Y - (MapNameTagTxtSize - proportionTagTxtSize), ptt.Z);
                }
                else
                {
                    th = proportionTagTxtSize;
                    pt2 = new XYZ(ptt.X, ptt.Y - (proportionTagTxtSize - MapNameTagTxtSize), ptt.Z);
                    pt3 = new XYZ(ptt.X + MapNameTagWidth + 0.5, ptt.Y, ptt.Z);
                }
                if (ptt == null)
                    break;
                XYZ bastisX = new XYZ(1, 0, 0);
                XYZ bastisY = new XYZ(0, 0, 1);
                string strView = MapNameTagWin.MapNameStr;
                // Created with a tiny width that is replaced below once the type is set.
                TextNote newTextNote = doc.Create.NewTextNote(activeView, pt2, bastisX, bastisY, 0.001, TextAlignFlags.TEF_ALIGN_LEFT,
                    strView);
                try
                {
                    newTextNote.TextNoteType = selectNameElement as TextNoteType;
                }
                catch (Exception)
                {
                    tran.RollBack();
                }
                // Padded by 1.5 beyond the estimate to give slack when the estimate runs short.
                newTextNote.Width = MapNameTagWidth + 1.5;
                string strViewProportion = MapNameTagWin.proportionSelect;
                double strViewProportionkWidth = 0;
                if (MapNameTagWin.isChecked)
                {
                    TextNote textNoteViewProportion = doc.Create.NewTextNote(activeView, pt3,
                        bastisX, bastisY, 1, TextAlignFlags.TEF_ALIGN_LEFT, strViewProportion);
                    textNoteViewProportion.TextNoteType = proportionElement as TextNoteType;
                    // Uses the character count rather than the byte count used for the title.
                    strViewProportionkWidth = mapNameWidth * strViewProportion.Length / 1.7;
                    textNoteViewProportion.Width = strViewProportionkWidth + 1.5;
                    // In this mode the lines below also run under the scale text and the 0.5 gap;
                    // otherwise they span only the title.
                    if(MapNameTagWin.traditionOrNational && MapNameTagWin.isChecked) MapNameTagWidth =MapNameTagWidth + strViewProportionkWidth + 0.5;
                }
                // Lines sit th / 1.7 × 2 below the pick plus 0.2 or 0.4 times scale / 100; with th
                // 1.0 at scale 100 they fall about 1.38 and 1.58 below.
                XYZ pt8 = new XYZ(ptt.X, ptt.Y - th / 1.7 * 2 - 0.2 * activeView.Scale / 100, ptt.Z);
                XYZ pt9 = new XYZ(ptt.X + MapNameTagWidth, ptt.Y - th / 1.7 * 2 - 0.2 * activeView.Scale / 100, ptt.Z);
                XYZ pt10 = new XYZ(ptt.X, ptt.Y - th / 1.7 * 2 - 0.4 * activeView.Scale / 100, ptt.Z);
                XYZ pt11 = new XYZ(ptt.X + MapNameTagWidth, ptt.Y - th / 1.7 * 2 - 0.4 * activeView.Scale / 100, ptt.Z);
                Autodesk.Revit.DB.Curve baseLine = appCreation.NewLine(pt8, pt9, true);
                doc.Create.NewDetailCurve(activeView, baseLine);
                // The second, lower line is drawn only when traditionOrNational is set.
                if (MapNameTagWin.traditionOrNational)
                {
                    Autodesk.Revit.DB.Curve baseLineNational = appCreation.NewLine(pt10, pt11, true);
                    doc.Create.NewDetailCurve(activeView, baseLineNational);
                }
                // Each placement is committed as its own transaction before the next pick.
                tran.Commit();
            }
            return Result.Failed;
        }
        #endregion
    }
}
