/*
 * Produces an illumination calculation report in Word from the rows held in m_illCalData. Write
 * starts Word and adds a blank document. For every row it calls six writer methods in a fixed
 * order. Each writer types at the current Selection and ends its lines with TypeParagraph, so
 * every block follows the previous one. The row's 1-based index prefixes the section headings, and
 * results such as lamp count, actual illuminance and power density are read from the row's
 * precomputed data rather than calculated here.
 */
using Microsoft.Office.Interop.Word;
using Microsoft;

namespace CalriFen.Calculate
{
    class WriteWord
    {
        /// <summary>
        /// Must be assigned before Write is called; Write reads arDGVData from it with no null
        /// check, and an empty list gives an empty document that is still shown.
        /// </summary>
        public IllCalData m_illCalData;

        /// <summary>
        /// 写计算书：opens Word with a new document, writes each room's sections in order (room,
        /// lamp, light source, requirement, calculation, check) and shows it.
        /// </summary>
        public bool Write()
        {
            // Each call to Write starts a separate Word instance, which is left running for the
            // user once the report is made visible.
            Microsoft.Office.Interop.Word.Application wordApp = new Microsoft.Office.Interop.Word.Application();
            // Adding the document gives Selection a cursor, and every later TypeText call writes
            // into this new document.
            wordApp.Documents.Add();
            for (int i = 0; i < m_illCalData.arDGVData.Count; i++)
            {
                DGVRowData data = m_illCalData.arDGVData[i];
                // Headings are numbered from 1, so the row at i = 0 gets sections 1.1 to 1.5.
                int index = i + 1;
                // The call order fixes the report layout because each writer appends at the cursor
                // left by the previous one; the light source block has no heading of its own and
                // reads as part of the lamp section.
                WriteRoomInfo(wordApp, data, index);
                WriteLampInfo(wordApp, data, index);
                WriteLightSrcInfo(wordApp, data, index);
                WriteIllRequest(wordApp, data, index);
                WriteCalProcess(wordApp, data, index);
                WriteCheckResult(wordApp, data, index);
            }
            // Word is shown only after all text is typed, so the user sees the finished report;
            // this is the only return path and it always yields true.
            wordApp.Visible = true;
            return true;
        }

        private bool WriteRoomInfo(Microsoft.Office.Interop.Word.Application wordApp, DGVRowData data, int index)
        {
            wordApp.Selection.TypeText(index.ToString() + ".1 房间信息:");
            wordApp.Selection.TypeParagraph();
            wordApp.Selection.TypeText("    房间编号:" + data.nFJBH.ToString() + "    房间名称:" + data.sFJMC);
            wordApp.Selection.TypeParagraph();
            // The "0.00" format rounds to two decimals, so an area of 12.346 prints as 12.35.
            wordApp.Selection.TypeText("    房间面积:" + data.dFJMJ.ToString("0.00") + "(m²)    房间高度:" + data.dFJGD.ToString("0.00")
                                        + "(m)    工作面高度:" + data.dGZMGD.ToString("0.00") + "(m)    安装高度:" + data.dAZGD.ToString("0.00") + "(m)");
            wordApp.Selection.TypeParagraph();

            return true;
        }

        private bool WriteLampInfo(Microsoft.Office.Interop.Word.Application wordApp, DGVRowData data, int index)
        {
            wordApp.Selection.TypeText(index.ToString() + ".2 灯具信息:");
            wordApp.Selection.TypeParagraph();

            wordApp.Selection.TypeText("    灯具维护系数:" + data.djcsData.dDJWHXS.ToString("0.00"));
            wordApp.Selection.TypeParagraph();
            wordApp.Selection.TypeText("    灯具名称:" + data.djcsData.sDJMC);
            wordApp.Selection.TypeParagraph();
            wordApp.Selection.TypeText("    灯具型号:" + data.djcsData.sDJXH);
            wordApp.Selection.TypeParagraph();
            wordApp.Selection.TypeText("    灯具效率:" + data.djcsData.dDJXL.ToString("0.00"));
            wordApp.Selection.TypeParagraph();
            wordApp.Selection.TypeText("    利用系数:" + data.djcsData.dLYXS.ToString("0.00"));
            wordApp.Selection.TypeParagraph();
            wordApp.Selection.TypeText("    最大距高比A-A:" + data.djcsData.dAA.ToString("0.00"));
            wordApp.Selection.TypeParagraph();
            wordApp.Selection.TypeText("    最大距高比B-B:" + data.djcsData.dBB.ToString("0.00"));
            wordApp.Selection.TypeParagraph();
            // Prints ballast count times per-ballast power, so a count of 2 and a power of 18 give
            // "2 × 18.0(W)".
            wordApp.Selection.TypeText("    灯具镇流器使用:" + data.djcsData.nZLQNum.ToString() + " × " + data.djcsData.dZLQGL.ToString("0.0") + "(W)");
            wordApp.Selection.TypeParagraph();

            return true;
        }

        private bool WriteLightSrcInfo(Microsoft.Office.Interop.Word.Application wordApp, DGVRowData data, int index)
        {
            // This block has no index-based heading and does not use index; it continues the lamp
            // section above it.
            wordApp.Selection.TypeText("    灯具使用光源:");
            wordApp.Selection.TypeParagraph();
            wordApp.Selection.TypeText("    光源生产厂家:" + data.gycsData.sSCCJ);
            wordApp.Selection.TypeParagraph();
            wordApp.Selection.TypeText("    光源类型:" + data.gycsData.sGYLX);
            wordApp.Selection.TypeParagraph();
            wordApp.Selection.TypeText("    光源型号:" + data.gycsData.sGYXH);
            wordApp.Selection.TypeParagraph();
            wordApp.Selection.TypeText("    光源名称:" + data.gycsData.sGYMC);
            wordApp.Selection.TypeParagraph();
            wordApp.Selection.TypeText("    光源数量:" + data.gycsData.nGYSL.ToString());
            wordApp.Selection.TypeParagraph();
            wordApp.Selection.TypeText("    单个光源功率:" + data.gycsData.dGL.ToString("0"));
            wordApp.Selection.TypeParagraph();
            wordApp.Selection.TypeText("    单个光源光通量:" + data.gycsData.dTGL.ToString("0"));
            wordApp.Selection.TypeParagraph();
            wordApp.Selection.TypeParagraph();

            return true;
        }

        private bool WriteIllRequest(Microsoft.Office.Interop.Word.Application wordApp, DGVRowData data, int index)
        {
            wordApp.Selection.TypeText(index.ToString() + ".3 照度要求:");
            wordApp.Selection.TypeParagraph();
            // The "0" format rounds to a whole number, so a requirement of 299.6 prints as 300.
            wordApp.Selection.TypeText("    照度要求:" + data.dPJZD.ToString("0"));
            wordApp.Selection.TypeParagraph();
            wordApp.Selection.TypeText("    功率密度要求:" + data.dYQGLMD.ToString("0"));
            wordApp.Selection.TypeParagraph();

            wordApp.Selection.TypeParagraph();

            return true;
        }

        private bool WriteCalProcess(Microsoft.Office.Interop.Word.Application wordApp, DGVRowData data, int index)
        {
            wordApp.Selection.TypeText(index.ToString() + ".4 计算过程:");
            wordApp.Selection.TypeParagraph();
            wordApp.Selection.TypeText("    由 Eav = N×φ×U×K / A");
            wordApp.Selection.TypeParagraph();
            wordApp.Selection.TypeText("    得 N = (Eav×A) / (φ×U×K)");
            wordApp.Selection.TypeParagraph();
            wordApp.Selection.TypeText("    计算Eav");
            wordApp.Selection.TypeParagraph();
            wordApp.Selection.TypeText("    N = (Eav×A) / (φ×U×K)");
            wordApp.Selection.TypeParagraph();
            // Only the inputs are substituted into the formula; the lamp count after the equals
            // sign comes from layoutData.nDJNum and is not derived from them here.
            wordApp.Selection.TypeText("       = (" + data.dPJZD.ToString("0") 
                                        + "×" + data.dFJMJ.ToString("0.00")
                                        + ") / (" + data.gycsData.dTGL.ToString("0") + "×" + data.gycsData.nGYSL.ToString() + "×"
                                        + data.djcsData.dLYXS.ToString("0.00") + "×" + data.djcsData.dDJWHXS.ToString("0.00") + ") = " 
                                        + data.layoutData.nDJNum.ToString() + "套");
            wordApp.Selection.TypeParagraph();
            wordApp.Selection.TypeParagraph();


            return true;
        }

        private bool WriteCheckResult(Microsoft.Office.Interop.Word.Application wordApp, DGVRowData data, int index)
        {

            wordApp.Selection.TypeText(index.ToString() + ".5 校核结果:");
            wordApp.Selection.TypeParagraph();
            wordApp.Selection.TypeText("    采用本灯具:" + data.layoutData.nDJNum.ToString() + "套    行数: "
                                        + data.layoutData.nRowNum.ToString() + "   列数: " + data.layoutData.nColNum.ToString());
            wordApp.Selection.TypeParagraph();
            wordApp.Selection.TypeText("    边距比:" + data.layoutData.dBJB.ToString("0.00"));
            wordApp.Selection.TypeParagraph();
            // An nVector of 0 is written as horizontal, and every other value is written as
            // vertical.
            string strDir = data.layoutData.nVector == 0 ? "水平" : "垂直"; 
            wordApp.Selection.TypeText("    灯具布置方向:" + strDir); 
            wordApp.Selection.TypeParagraph();
            wordApp.Selection.TypeText("    实际照度 E = (N×φ×U×K) / A:");
            wordApp.Selection.TypeParagraph();
            // The illuminance after the equals sign is calResultData.dZDZ as stored, not
            // recomputed from the factors shown.
            wordApp.Selection.TypeText("               = (" + data.layoutData.nDJNum.ToString() + "×" + data.gycsData.dTGL.ToString("0")
                                       + "×" + data.gycsData.nGYSL.ToString() + "×" + data.djcsData.dLYXS.ToString("0.00")
                                       + "×" + data.djcsData.dDJWHXS.ToString("0.00") + " / " + data.dFJMJ.ToString("0.00") + " = " 
                                       + data.calResultData.dZDZ.ToString("0.00") + "(LX)");
            wordApp.Selection.TypeParagraph();
            // The result is accepted within ±10% of the required average. For a requirement of 300
            // the band is 270 to 330. A result of 280 passes, 260 takes the first branch and 340
            // the second. Exactly 270 or 330 falls through to the pass branch.
            if (data.calResultData.dZDZ < data.dPJZD * 0.9)
            {
                wordApp.Selection.TypeText("    ∵E < 0.9Eav, ∴计算照度未达到平均照度要求");
                wordApp.Selection.TypeParagraph();
            }
            else if (data.calResultData.dZDZ > data.dPJZD * 1.1)
            {
                wordApp.Selection.TypeText("    ∵E > 1.1Eav, ∴计算照度未达到平均照度要求");
                wordApp.Selection.TypeParagraph();
            }
            else
            {
                wordApp.Selection.TypeText("    ∵0.9Eav< E < 1.1Eav, ∴计算照度达到平均照度要求");
                wordApp.Selection.TypeParagraph();
            }
            // A-A is tested first, so when it fails the B-B ratio is not reported. A ratio below
            // 0.01 counts as unreasonable in the same way as one above the lamp's maximum.
            if (data.calResultData.dAA > data.djcsData.dAA || data.calResultData.dAA < 0.01)
            {
                wordApp.Selection.TypeText("    ∵La-a > La-aMax\n    ∴ 灯具布置不合理");
                wordApp.Selection.TypeParagraph();
            }
            else if (data.calResultData.dBB > data.djcsData.dBB || data.calResultData.dBB < 0.01)
            {
                wordApp.Selection.TypeText("    ∵Lb-b > Lb-bMax\n    ∴ 灯具布置不合理");
                wordApp.Selection.TypeParagraph();
            }
            else
            {
                wordApp.Selection.TypeText("    ∵La-a < La-aMax     Lb-b < Lb-bMax\n    ∴ 灯具布置合理");
                wordApp.Selection.TypeParagraph();
            }
            wordApp.Selection.TypeText("    计算功率密度：W = 灯具数×(单个灯的镇流器功率＋单个灯的光源容量) / 面积");
            wordApp.Selection.TypeParagraph();
            // The power density shown is calResultData.dGLMD as stored; this line only fills the
            // inputs into the formula.
            wordApp.Selection.TypeText("                    = " + data.layoutData.nDJNum.ToString() + "×("
                                     + data.djcsData.nZLQNum.ToString() + "×" + data.djcsData.dZLQGL.ToString("0.0")
                                     + " + " + data.gycsData.dGL.ToString("0") + ") / " + data.dFJMJ.ToString("0.00")
                                     + " = " + data.calResultData.dGLMD.ToString("0.00"));
            wordApp.Selection.TypeParagraph();
            wordApp.Selection.TypeText("    该建筑物：" + data.sJZWLX + "     " + data.sCSLX);
            wordApp.Selection.TypeParagraph();
            wordApp.Selection.TypeText("    要求的功率密度 X = " + data.dYQGLMD.ToString("0"));
            wordApp.Selection.TypeParagraph();
            // A required density at or below 0.0001 is treated as having no standard value. The
            // note is typed after a paragraph break, so it starts on its own line.
            if (data.dYQGLMD <= 0.0001)
            {
                wordApp.Selection.TypeText("，《建筑照明设计标准》（GB 50034-2004）中无此建筑物的功率密度标准值");
                wordApp.Selection.TypeParagraph();
            }

            wordApp.Selection.TypeText("    换算到照度标准值的功率密度W(换算) = " + data.calResultData.dHSGLMD.ToString("0.00"));
            wordApp.Selection.TypeParagraph();
            // The comparison runs only when a standard value exists. A value of exactly 0.0001
            // meets both tests, so it gets both the note and the comparison.
            if (data.dYQGLMD >= 0.0001)
            {
                // Equality counts as meeting the standard, so a converted density of 9.00 against
                // a requirement of 9 passes.
                if (data.calResultData.dHSGLMD <= data.dYQGLMD)
                {
                    wordApp.Selection.TypeText("    W(换算)  <= X 满足功率密度要求。");
                    wordApp.Selection.TypeParagraph();
                }
                else
                {
                    wordApp.Selection.TypeText("    W(换算)  > X 不满足功率密度要求。");
                    wordApp.Selection.TypeParagraph();
                }
            }

            return true;
        }
    }
}
