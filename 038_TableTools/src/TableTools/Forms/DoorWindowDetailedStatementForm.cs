/*
 * Dialog for the door and window detail table. It embeds a TableCommonForm for header and text
 * settings and offers Draw, Export and Cancel. Both Draw and Export need a non-empty header, and
 * Export first collects Excel settings and builds a TableExportKit. Either button closes with OK
 * and records the chosen path in IsDrawingToRevit. On an OK close the common form's data is saved,
 * and the body is then generated from the effective column keys.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Assist;
using Autodesk.Revit.UI;
using TableTools.Creator;
using TableTools.DataDefine;
using TableTools.Kits;

namespace TableTools.Forms
{
    /// <summary>
    /// 门窗详表：表头与文字设置（TableCommonForm），绘制到Revit或导出Excel；
    /// 确定时表体由文档中门窗的各类型按楼层生成
    /// </summary>
    public class DoorWindowDetailedStatementForm : Form
    {
        private ExternalCommandData m_Revit = null;
        private TableCommonForm m_CommonForm = null;
        /// <summary>
        /// Read by the caller after OK: true means draw into Revit, and false means use ExportKit,
        /// which stays null unless Export completed.
        /// </summary>
        private bool m_IsDrawingToRevit = false;
        private TableExportKit m_ExportKit = null;

        private Panel pnCommonForm = new Panel();
        private Button btDrawing = new Button();
        private Button btExport = new Button();
        private Button btCancel = new Button();

        public TableExportKit ExportKit
        {
            get { return m_ExportKit; }
        }

        public bool IsDrawingToRevit
        {
            get { return m_IsDrawingToRevit; }
        }

        public TableInfos TheTableInfos
        {
            get { return m_CommonForm.TheTableInfos; }
        }

        public DoorWindowDetailedStatementForm(ExternalCommandData cmdData)
        {
            m_Revit = cmdData;
            this.Text = "门窗详表";
            pnCommonForm.SetBounds(0, 0, 760, 320);
            btDrawing.SetBounds(512, 326, 75, 23);
            btDrawing.Text = "绘制";
            btDrawing.Click += new EventHandler(btDrawing_Click);
            btExport.SetBounds(593, 326, 75, 23);
            btExport.Text = "导出";
            btExport.Click += new EventHandler(btExport_Click);
            btCancel.SetBounds(674, 326, 75, 23);
            btCancel.Text = "取消";
            btCancel.DialogResult = DialogResult.Cancel;
            this.Controls.AddRange(new Control[] { pnCommonForm, btDrawing, btExport, btCancel });
            this.CancelButton = btCancel;
            this.ClientSize = new System.Drawing.Size(760, 358);
            this.FormClosing += new FormClosingEventHandler(DoorWindowDetailedStatementForm_FormClosing);

            string dataSavePath = AssistFunc.GetAppRootPath() + "\\Data\\DoorWindowDetailedStatementTableSetting.xml";
            string configFile = AssistFunc.GetAppRootPath() + "\\Data\\门窗详表.xml";
            // Each column name is also its own parameter key, so the dictionary maps every name to
            // itself.
            List<string> columnParameterNames = new List<string>() { "序号", "编号", "族名", "规格", "宽度", "高度", "楼层", "数量", "单位" };
            Dictionary<string, string> columnDict = new Dictionary<string, string>();
            foreach (string name in columnParameterNames)
            {
                columnDict.Add(name, name);
            }
            m_CommonForm = new TableCommonForm(m_Revit, dataSavePath, configFile, "门窗详表框", "门窗详表", columnParameterNames, columnDict);
            // The common form is hosted as a borderless child control filling the panel instead of
            // as a separate window.
            m_CommonForm.TopLevel = false;
            m_CommonForm.Dock = DockStyle.Fill;
            m_CommonForm.FormBorderStyle = FormBorderStyle.None;
            this.pnCommonForm.Controls.Add(m_CommonForm);
            m_CommonForm.Show();
        }

        private void btDrawing_Click(object sender, EventArgs e)
        {
            if (m_CommonForm.TheTableInfos.IsNull())
            {
                MessageBox.Show("当前表头数据为空，请设置表头数据后，重新绘制。");
                return;
            }
            m_IsDrawingToRevit = true;
            this.DialogResult = DialogResult.OK;
        }

        private void btExport_Click(object sender, EventArgs e)
        {
            if (m_CommonForm.TheTableInfos.IsNull())
            {
                MessageBox.Show("当前表头数据为空，请设置表头数据后，重新输出。");
                return;
            }
            // The text height in millimetres is divided by 0.353, roughly the millimetres in one
            // typographic point. Example: 3.5 mm gives 9.9, truncated to 9.
            using (ExportExcelSettingForm fm = new ExportExcelSettingForm(ExportExcelSettingForm.ExportType.DoorWindowDetailedStatement, TheTableInfos.FontName(), (int)(TheTableInfos.FontHeight() / 0.353)))
            {
                // The end row starts from the stored BadyEndRowNumber and cannot be set below the
                // header row count plus one.
                fm.SetPageRowInfo(TheTableInfos.Head.RowSize, TheTableInfos.Head.TableSourceInfo.BadyEndRowNumber);
                if (fm.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                TableExportKit.FontSetting fs = new TableExportKit.FontSetting();
                fs.name = fm.FontName;
                fs.size = fm.FontSize;
                // The dialog's combo indices are cast straight to the kit's alignment enums, so
                // the two orders must match.
                fs.alignmentH = (TableExportKit._tagHorizontalAlignment)fm.FontHorizontalalignment;
                fs.alignmentV = (TableExportKit._tagVerticalAlignment)fm.FontVerticalAlignment;
                // The chosen end row is written back into the header's source info before the kit
                // is built from the same TableInfos.
                TheTableInfos.Head.TableSourceInfo.BadyEndRowNumber = fm.EndRowInfo;
                m_ExportKit = new TableExportKit(TheTableInfos, fm.UsingDefaultFontSetting, fs);
            }
            m_IsDrawingToRevit = false;
            this.DialogResult = DialogResult.OK;
        }

        private void DoorWindowDetailedStatementForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancel or a plain close skips both saving and body generation.
            if (this.DialogResult != DialogResult.OK)
            {
                return;
            }
            string message = "";
            if (!m_CommonForm.SaveData(ref message))
            {
                MessageBox.Show(message);
                // If saving fails, the message is shown and the close is cancelled, so the dialog
                // stays open and no body is built.
                e.Cancel = true;
                return;
            }
            // The body is built last, after a successful save, from the parameter keys of the
            // header's effective row.
            TheTableInfos.Body = new DoorWindowDetailedStatementCreator(m_Revit).CreateTableBody(TheTableInfos.EffectiveColumnParameterList());
        }
    }
}
