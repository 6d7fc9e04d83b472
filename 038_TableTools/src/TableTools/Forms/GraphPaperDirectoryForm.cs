/*
 * Runs a dialog that hosts an embedded TableCommonForm in its panel for table header settings,
 * next to a checklist of the sheets that GraphPaperDirectoryCreator.GetViewSheetList returns. Both
 * buttons carry a designer DialogResult of OK, so a click closes the form unless its handler
 * changes the result to No. The drawing button only sets IsDrawingToRevit, while the export button
 * runs the Excel settings dialog and builds a TableExportKit. On closing with OK, SaveData stores
 * the header settings and then rebuilds the table body from the checked sheets. The results are
 * exposed through ExportKit, IsDrawingToRevit and TheTableInfos once the dialog has closed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using TableTools.DataDefine;
using Assist;
using TableTools.Kits;

using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

namespace TableTools.Forms
{
    /// <summary>
    /// 图纸目录设置窗口
    /// </summary>
    public partial class GraphPaperDirectoryForm : Form
    {
        #region 字段
        /// <summary>
        /// commandData
        /// </summary>
        ExternalCommandData m_Revit = null;

        /// <summary>
        /// 图表公共草图窗口
        /// </summary>
        TableCommonForm m_CommonForm = null;

        /// <summary>
        /// 是否绘制在Revit中
        /// </summary>
        bool m_IsDrawingToRevit = false;

        /// <summary>
        /// 图表源数据
        /// </summary>
        List<ViewSheet> m_GraphPaperList = new List<ViewSheet>();

        /// <summary>
        /// 导出kit
        /// </summary>
        TableExportKit m_ExportKit = null;
        #endregion

        #region 属性
        /// <summary>
        /// 导出kit
        /// </summary>
        public TableExportKit ExportKit
        {
            // Stays null unless the export path finished its settings dialog with OK.
            get { return m_ExportKit; }
        }

        /// <summary>
        /// 是否绘制在Revit中
        /// </summary>
        public bool IsDrawingToRevit
        {
            // Set to true by the drawing button and to false by a completed export.
            get { return m_IsDrawingToRevit; }
        }

        /// <summary>
        /// 表格信息
        /// </summary>
        public TableTools.DataDefine.TableInfos TheTableInfos
        {
            // Delegates to the embedded form, so it is only valid after the constructor has run
            // InitData.
            get { return m_CommonForm.TheTableInfos; }
        }
        #endregion


        #region 构造函数
        public GraphPaperDirectoryForm(ExternalCommandData cmdData)
        {
            // InitData needs both the command data and the designer controls, so this field and
            // InitializeComponent must come first.
            m_Revit = cmdData;
            InitializeComponent();
            InitData();
        }
        #endregion

        #region 事件处理
        /// <summary>
        /// 绘制目录事件.
        /// 绘制目录到Revit中.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btDrawing_Click(object sender, EventArgs e)
        {
            // With no header data, setting No makes FormClosing cancel the close that the button's
            // designer OK result starts, so the form stays open.
            if (m_CommonForm.TheTableInfos.IsNull())
            {
                System.Windows.Forms.MessageBox.Show("当前表头数据为空，请设置表头数据后，重新绘制。");
                this.DialogResult = System.Windows.Forms.DialogResult.No;
                return;
            }

            // OK lets FormClosing save the settings and build the table body.
            DialogResult = System.Windows.Forms.DialogResult.OK;
            m_IsDrawingToRevit = true;
        }


        /// <summary>
        /// 生成excel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btExport_Click(object sender, EventArgs e)
        {
            if (m_CommonForm.TheTableInfos.IsNull())
            {
                System.Windows.Forms.MessageBox.Show("当前表头数据为空，请设置表头数据后，重新输出。");
                this.DialogResult = System.Windows.Forms.DialogResult.No;
                return;
            }

            string fontName = TheTableInfos.FontName();
            // The value is truncated by the int cast, for example a height of 3.5 gives 3.5 /
            // 0.353 = 9.92, which becomes 9.
            int fontSize = (int)(TheTableInfos.FontHeight() / 0.353);

            using (TableTools.Forms.ExportExcelSettingForm fm = new ExportExcelSettingForm(TableTools.Forms.ExportExcelSettingForm.ExportType.GraphPaperDirectory, fontName, fontSize))
            {
                // Passes the header row count and the current body end row into the settings
                // dialog.
                fm.SetPageRowInfo(m_CommonForm.TheTableInfos.Head.RowSize, m_CommonForm.TheTableInfos.Head.TableSourceInfo.BadyEndRowNumber);
                // If the settings dialog is cancelled, No keeps this form open and no kit is
                // created.
                if (fm.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                {
                    this.DialogResult = System.Windows.Forms.DialogResult.No;
                    return;
                }

                TableExportKit.FontSetting fs = new TableExportKit.FontSetting();
                {
                    fs.name = fm.FontName;
                    fs.size = fm.FontSize;
                    fs.alignmentH = (TableExportKit._tagHorizontalAlignment)fm.FontHorizontalalignment;
                    fs.alignmentV = (TableExportKit._tagVerticalAlignment)fm.FontVerticalAlignment;
                    // Writes the chosen end row back into the shared table info before the kit is
                    // built from it.
                    m_CommonForm.TheTableInfos.Head.TableSourceInfo.BadyEndRowNumber = fm.EndRowInfo;
                }
                // The kit is created here, before FormClosing runs SaveData and assigns a new Body
                // to the same TableInfos object.
                m_ExportKit = new TableExportKit(m_CommonForm.TheTableInfos, fm.UsingDefaultFontSetting, fs);
            }
            DialogResult = System.Windows.Forms.DialogResult.OK;
            m_IsDrawingToRevit = false;
        }

        /// <summary>
        /// 窗口关闭事件.
        /// 保存设置到xml.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GraphPaperDirectoryForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            //保存数据到xml中.
            if (this.DialogResult == System.Windows.Forms.DialogResult.OK)
            {
                // SaveData fills this with the failure text.
                string m = "";
                if (!this.SaveData(ref m))
                {
                    System.Windows.Forms.MessageBox.Show(m);
                    // Cancelling keeps the form open so the user can correct the settings before
                    // trying again.
                    e.Cancel = true;
                    return;
                }
            }
            else if (DialogResult == System.Windows.Forms.DialogResult.No)
            {
                // No comes from the button handlers and keeps the form open; any other result,
                // such as closing from the title bar, closes it without saving.
                e.Cancel = true;
            }
        }

        /// <summary>
        /// 全选菜单命令
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tSMISelectAll_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < this.cklbTablePaper.Items.Count; i++)
            {
                this.cklbTablePaper.SetItemChecked(i, true);
            }
        }

        /// <summary>
        /// 全不选菜单命令
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tSMISelectNull_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < this.cklbTablePaper.Items.Count; i++)
            {
                this.cklbTablePaper.SetItemChecked(i, false);
            }
        }

        /// <summary>
        /// 反选菜单命令
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tSMIContrary_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < this.cklbTablePaper.Items.Count; i++)
            {
                // Each item is flipped on its own, so checked items become unchecked and unchecked
                // items become checked.
                bool isChecked = this.cklbTablePaper.GetItemChecked(i);
                this.cklbTablePaper.SetItemChecked(i, !isChecked);
            }
        }
        #endregion

        #region 私有方法
        /// <summary>
        /// 初始化数据
        /// </summary>
        private void InitData()
        {
            //构造参数
            string dataSavePath = AssistFunc.GetAppRootPath() + "\\Data\\GraphPaperDirectoryTableSetting.xml";
            // Both paths sit under the Data folder of the application root.
            string configFile = AssistFunc.GetAppRootPath() + "\\Data\\标准图纸表.xml";
            // These sheet parameter names match the keys of InitColumnDict one for one.
            List<string> columnParameterNames = new List<string>();
            {
                columnParameterNames.Add("序号");
                columnParameterNames.Add("比例");
                columnParameterNames.Add("绘图员");
                columnParameterNames.Add("设计者");
                columnParameterNames.Add("审核者");
                columnParameterNames.Add("审图员");
                columnParameterNames.Add("图纸编号");
                columnParameterNames.Add("图纸发布日期");
                columnParameterNames.Add("图纸名称");
                columnParameterNames.Add("图幅");
            }
            Dictionary<string, string> columnDict = InitColumnDict();
            //显示窗口
            m_CommonForm = new TableCommonForm(m_Revit, dataSavePath, configFile, "图纸目录框", "图纸目录", columnParameterNames, columnDict);
            // A form must have TopLevel set to false before it can be added as a child control;
            // docking fills the panel without a border.
            m_CommonForm.TopLevel = false;
            m_CommonForm.Dock = System.Windows.Forms.DockStyle.Fill;
            m_CommonForm.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.pnCommnForm.Controls.Add(m_CommonForm);
            // The embedded form stays hidden until Show is called.
            m_CommonForm.Show();


            //获取图纸
            {
                // Names are added in list order, so checklist index i always refers to
                // m_GraphPaperList[i], which SelectViewSheets relies on.
                m_GraphPaperList = TableTools.Creator.GraphPaperDirectoryCreator.GetViewSheetList(m_Revit);
                int index = 0;
                foreach (ViewSheet vs in m_GraphPaperList)
                {
                    this.cklbTablePaper.Items.Add(vs.Name);
                    // Every sheet starts out checked.
                    this.cklbTablePaper.SetItemChecked(index, true);
                    ++index;
                }

            }
        }

        /// <summary>
        /// 保存数据
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        private bool SaveData(ref string message)
        {
            //保存参数.
            if (!m_CommonForm.SaveData(ref message))
            {
                // If the header settings fail to save, the body is left unchanged and the message
                // explains why.
                return false;
            }

            //保存表格体数据
            {
                TableTools.Creator.GraphPaperDirectoryCreator creator = new TableTools.Creator.GraphPaperDirectoryCreator(m_Revit);
                // Body is replaced with rows built from the effective column parameters for the
                // checked sheets only.
                this.m_CommonForm.TheTableInfos.Body = creator.CreateTableBody(this.m_CommonForm.TheTableInfos.EffectiveColumnParameterList(),
                    SelectViewSheets()
                    );
            }

            return true;
        }

        /// <summary>
        /// 拿到选择的图纸清单
        /// </summary>
        /// <returns></returns>
        private List<ViewSheet> SelectViewSheets()
        {
            // For example, with three sheets where only the second is unchecked, this returns
            // sheets 0 and 2; if no sheet is checked, the list is empty.
            List<ViewSheet> glist = new List<ViewSheet>();

            for (int i = 0; i < cklbTablePaper.Items.Count; i++)
            {
                if (cklbTablePaper.GetItemChecked(i))
                {
                    glist.Add(m_GraphPaperList[i]);
                }
            }
            return glist;
        }

        /// <summary>
        /// 初始化对应列的列名。
        /// </summary>
        /// <returns></returns>
        private Dictionary<string, string> InitColumnDict()
        {
            // Every key maps to identical text, so each column name is used unchanged as its
            // display name.
            Dictionary<string, string> groupOperatingCategoryColumnDict = new Dictionary<string, string>()
            {
                {"序号","序号"},
                {"比例","比例"},
                {"绘图员","绘图员"},
                {"设计者", "设计者" },
                {"审核者", "审核者" },
                {"审图员", "审图员" },
                {"图纸编号","图纸编号"},
                {"图纸发布日期","图纸发布日期"},
                {"图纸名称","图纸名称"},
                {"图幅","图幅"},
            };

            return groupOperatingCategoryColumnDict;
        }
        #endregion
    }
}
