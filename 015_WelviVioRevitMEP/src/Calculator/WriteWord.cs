/*
 * Writes an illuminance calculation report into a new Microsoft Word document through Office COM
 * interop. Run walks the record list and, for each record whose room is marked calculated, calls
 * the section writers in a fixed order. Every writer types at the Word selection, so text lands in
 * call order. The writers only format values already stored in the room, lamp, light-source and
 * result data, and no figure is recomputed here. Sections are numbered n.1 to n.5 per room, where
 * n counts only calculated rooms.
 */
using System;
using System.Collections.Generic;
using WelviVio.Revit.MEP.Electric.Calculator;

namespace WelviVio.Revit.MEP.Calculator
{
    class WriteWord
    {
        /// <summary>
        /// Records to report on; it must be assigned before Run, which enumerates it directly.
        /// </summary>
        public List<IllCalData> IllCalDataSet;

        /// <summary>
        /// 写计算书：opens Word with a new document, writes each calculated room's sections in
        /// order (room, lamp, light source, requirement, calculation, check) and shows it.
        /// </summary>
        public bool Run()
        {
            // The new Word instance stays hidden until every room is written, and Run returns
            // without closing or releasing it.
            Microsoft.Office.Interop.Word.Application wordApp = new Microsoft.Office.Interop.Word.Application();
            wordApp.Documents.Add();
            int index = 0;
            foreach (IllCalData data in IllCalDataSet)
            {
                // Rooms not in the eCaled state are skipped without using up a number, so headings
                // stay consecutive: for records that are calculated, not calculated, then
                // calculated, the sections are numbered 1 and 2.
                if (data.roomData.CalState != RoomCalState.eCaled)
                {
                    continue;
                }
                index++;
                // The six writers must run in this order because each types at the current
                // selection; the light-source block sits under heading n.2 because it has no
                // heading of its own.
                WriteRoomInfo(wordApp, data, index);
                WriteLampInfo(wordApp, data, index);
                WriteLightSrcInfo(wordApp, data, index);
                WriteIllRequest(wordApp, data, index);
                WriteCalProcess(wordApp, data, index);
                WriteCheckResult(wordApp, data, index);
                // Adds a blank line between rooms.
                wordApp.Selection.TypeParagraph();
            }
            wordApp.Visible = true;
            // Returns true in every path that completes.
            return true;
        }

        /// <summary>
        /// Each writer ends with an empty paragraph, giving one blank line before the next section;
        /// areas and heights print with two decimals.
        /// </summary>
        private bool WriteRoomInfo(Microsoft.Office.Interop.Word.Application wordApp, IllCalData data, int index)
        {
            wordApp.Selection.TypeText(index.ToString() + ".1 房间信息:");
            wordApp.Selection.TypeParagraph();
            wordApp.Selection.TypeText("    房间编号:" + data.roomData.RoomNumber + "    房间名称:" + data.roomData.RoomName);
            wordApp.Selection.TypeParagraph();
            wordApp.Selection.TypeText("    房间面积:" + data.roomData.RoomArea.ToString("0.00") + "(m²)    房间高度:" + data.roomData.RoomHeight.ToString("0.00")
                                        + "(m)    工作面高度:" + data.roomData.WorkHeight.ToString("0.00") + "(m)    安装高度:" + data.roomData.InstallHeight.ToString("0.00") + "(m)");
            wordApp.Selection.TypeParagraph();
            wordApp.Selection.TypeParagraph();
            return true;
        }

        private bool WriteLampInfo(Microsoft.Office.Interop.Word.Application wordApp, IllCalData data, int index)
        {
            wordApp.Selection.TypeText(index.ToString() + ".2 灯具信息:");
            wordApp.Selection.TypeParagraph();

            wordApp.Selection.TypeText("    灯具类型:" + data.lampData.Type);
            wordApp.Selection.TypeParagraph();

            wordApp.Selection.TypeText("    灯具名称:" + data.lampData.Name);
            wordApp.Selection.TypeParagraph();

            wordApp.Selection.TypeText("    灯具规格:" + data.lampData.Spec);
            wordApp.Selection.TypeParagraph();

            wordApp.Selection.TypeText("    灯具维护系数:" + data.lampData.MaintenanceFactor.ToString("0.00"));
            wordApp.Selection.TypeParagraph();

            wordApp.Selection.TypeText("    利用系数:" + data.lampData.UseFactor.ToString("0.00"));
            wordApp.Selection.TypeParagraph();

            wordApp.Selection.TypeText("    镇流器功率:" + data.lampData.BallastPower.ToString("0.0") + "(W)");
            wordApp.Selection.TypeParagraph();
            wordApp.Selection.TypeParagraph();

            return true;
        }

        private bool WriteLightSrcInfo(Microsoft.Office.Interop.Word.Application wordApp, IllCalData data, int index)
        {
            wordApp.Selection.TypeText("    灯具使用光源:");
            wordApp.Selection.TypeParagraph();

            wordApp.Selection.TypeText("    光源类型:" + data.lightSourceData.Type);
            wordApp.Selection.TypeParagraph();

            wordApp.Selection.TypeText("    光源型号:" + data.lightSourceData.Model);
            wordApp.Selection.TypeParagraph();

            wordApp.Selection.TypeText("    光源数量:" + data.lightSourceData.Number.ToString());
            wordApp.Selection.TypeParagraph();

            // Power and flux are rounded to whole numbers by the "0" format, so 36.6 prints as 37.
            wordApp.Selection.TypeText("    光源功率:" + data.lightSourceData.Power.ToString("0"));
            wordApp.Selection.TypeParagraph();

            wordApp.Selection.TypeText("    光通量:" + data.lightSourceData.LuminousFlux.ToString("0"));
            wordApp.Selection.TypeParagraph();
            wordApp.Selection.TypeParagraph();

            return true;
        }
        private bool WriteIllRequest(Microsoft.Office.Interop.Word.Application wordApp, IllCalData data, int index)
        {
            wordApp.Selection.TypeText(index.ToString() + ".3 照度要求:");
            wordApp.Selection.TypeParagraph();

            // Lux and Lpd here are the required values stored on the room, printed as integers;
            // the computed values live in calResultData.
            wordApp.Selection.TypeText("    照度要求:" + data.roomData.Lux.ToString("0"));
            wordApp.Selection.TypeParagraph();

            wordApp.Selection.TypeText("    功率密度要求:" + data.roomData.Lpd.ToString("0"));
            wordApp.Selection.TypeParagraph();
            wordApp.Selection.TypeParagraph();

            return true;
        }

        private bool WriteCalProcess(Microsoft.Office.Interop.Word.Application wordApp, IllCalData data, int index)
        {
            wordApp.Selection.TypeText(index.ToString() + ".4 计算过程:");
            wordApp.Selection.TypeParagraph();

            // The formula lines are fixed text; only the substituted line below depends on the
            // record.
            wordApp.Selection.TypeText("    由 Eav = N×φ×U×K / A");
            wordApp.Selection.TypeParagraph();

            wordApp.Selection.TypeText("    得 N = (Eav×A) / (φ×U×K)");
            wordApp.Selection.TypeParagraph();

            wordApp.Selection.TypeText("    计算Eav");
            wordApp.Selection.TypeParagraph();
            wordApp.Selection.TypeText("    N = (Eav×A) / (φ×U×K)");
            wordApp.Selection.TypeParagraph();

            // φ is printed as source flux times source count. For 300 lx, 20.00 m², 3000 lm, 2
            // sources, U 0.60 and K 0.80 the line reads (300×20.00) / (3000×2×0.60×0.80), about
            // 2.08, followed by the stored LampNumber rather than a value computed here.
            wordApp.Selection.TypeText("       = (" + data.roomData.Lux.ToString("0") + "×" + data.roomData.RoomArea.ToString("0.00") + ") / (" + data.lightSourceData.LuminousFlux.ToString("0") + "×" + data.lightSourceData.Number.ToString() + "×" + data.lampData.UseFactor.ToString("0.00") + "×" + data.lampData.MaintenanceFactor.ToString("0.00") + ") = " + data.calResultData.LampNumber.ToString() + "套");
            wordApp.Selection.TypeParagraph();

            wordApp.Selection.TypeParagraph();

            return true;
        }

        private bool WriteCheckResult(Microsoft.Office.Interop.Word.Application wordApp, IllCalData data, int index)
        {
            wordApp.Selection.TypeText(index.ToString() + ".5 校核结果:");
            wordApp.Selection.TypeParagraph();

            wordApp.Selection.TypeText("    采用本灯具:" + data.calResultData.LampNumber.ToString() + "套");
            wordApp.Selection.TypeParagraph();
            wordApp.Selection.TypeText("    实际照度 E = (N×φ×U×K) / A:");
            wordApp.Selection.TypeParagraph();
            wordApp.Selection.TypeText("               = (" + data.calResultData.LampNumber.ToString()
                    + "×" + data.lightSourceData.LuminousFlux.ToString("0")
                    + "×" + data.lightSourceData.Number.ToString()
                    + "×" + data.lampData.UseFactor.ToString("0.00")
                    + "×" + data.lampData.MaintenanceFactor.ToString("0.00")
                    + " / " + data.roomData.RoomArea.ToString("0.00")
                    + " = " + data.calResultData.Lux.ToString("0.00")
                    + "(LX)");
            wordApp.Selection.TypeParagraph();

            // The computed illuminance passes when it lies within ±10% of the requirement, bounds
            // included: for 300 lx, values from 270 to 330 take the last branch, 260 reports below
            // and 340 above.
            if (data.calResultData.Lux < data.roomData.Lux * 0.9)
            {
                wordApp.Selection.TypeText("    ∵E < 0.9Eav, ∴计算照度未达到平均照度要求");
                wordApp.Selection.TypeParagraph();
            }
            else if (data.calResultData.Lux > data.roomData.Lux * 1.1)
            {
                wordApp.Selection.TypeText("    ∵E > 1.1Eav, ∴计算照度未达到平均照度要求");
                wordApp.Selection.TypeParagraph();
            }
            else
            {
                wordApp.Selection.TypeText("    ∵0.9Eav< E < 1.1Eav, ∴计算照度达到平均照度要求");
                wordApp.Selection.TypeParagraph();
            }

            wordApp.Selection.TypeText("    计算功率密度：W = 灯具数×(单个灯的镇流器功率＋单个灯的光源容量) / 面积");
            wordApp.Selection.TypeParagraph();
            // With 6 lamps, 2 sources of 36.0 W and an 8 W ballast on 20.00 m², the line reads
            // 6×(2×36.0 + 8) / 20.00; that is 6×80/20 = 24.00, but the printed result is the
            // stored Lpd.
            wordApp.Selection.TypeText("                    = " + data.calResultData.LampNumber.ToString() + "×(" + data.lightSourceData.Number.ToString() + "×" + data.lightSourceData.Power.ToString("0.0") + " + " + data.lampData.BallastPower.ToString("0") + ") / " + data.roomData.RoomArea.ToString("0.00") + " = " + data.calResultData.Lpd.ToString("0.00"));
            wordApp.Selection.TypeParagraph();

            wordApp.Selection.TypeText("    要求的功率密度 X = " + data.roomData.Lpd.ToString("0"));
            wordApp.Selection.TypeParagraph();
            // A required density at or below 0.0001 is treated as no standard existing for the
            // building type, and a note line is added.
            if (data.roomData.Lpd <= 0.0001) {
                wordApp.Selection.TypeText("，《建筑照明设计标准》（GB 50034-2004）中无此建筑物的功率密度标准值");
                wordApp.Selection.TypeParagraph();

            }
            wordApp.Selection.TypeText("    换算到照度标准值的功率密度W(换算) = " + data.calResultData.LpdEx.ToString("0.00"));
            wordApp.Selection.TypeParagraph();

            // Verdict: a missing standard counts as satisfied; otherwise the converted density
            // LpdEx must be positive and strictly below the requirement, so a zero LpdEx or one
            // equal to the requirement reports as not satisfied.
            if (data.roomData.Lpd < 0.0001)
            {
                wordApp.Selection.TypeText("    满足功率密度要求。");
            }
            else if ((data.calResultData.LpdEx > 0.0001) && (data.calResultData.LpdEx < data.roomData.Lpd))
            {
                wordApp.Selection.TypeText("    W(换算)  < X 满足功率密度要求。");
                wordApp.Selection.TypeParagraph();

            }
            else
            {
                wordApp.Selection.TypeText("    W(换算)  > X 不满足功率密度要求。");
                wordApp.Selection.TypeParagraph();
            }

            return true;

        }

    }

    
}
