/*
 * This form edits how a table's header and cells are set up in Revit. The constructor reads a
 * TableInfos from the settings file and shows its head type as one of three button-style check
 * boxes. It also lists the document's text note types and creates a Previewer that paints into the
 * group box. Each header source (family symbol types, a header-tree dialog, or an Excel file)
 * opens a child dialog and replaces m_TableInfos.Head only when that dialog returns OK; otherwise
 * the check states captured before the click are put back. Widths are kept in feet in m_TableInfos
 * and are shown in DGVColsWidth as whole millimetres, but only in manual sizing mode. SaveData
 * writes the edited TableInfos back to the same settings file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB.ExtensibleStorage;

using WelviVio.Controls.HeaderGridView;
using TextBox = System.Windows.Forms.TextBox;

namespace TableTools.Forms
{
  public class TableCommonForm : Form
  {
    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
    private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
    private System.Windows.Forms.DataGridView DGVColsWidth;
    private System.Windows.Forms.CheckBox ckbDrawingHeader;
    private System.Windows.Forms.CheckBox ckbSelectHeader;
    private System.Windows.Forms.ComboBox cmbTextNoteType;
    private System.Windows.Forms.GroupBox grpBoxHeader;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.RadioButton rdbAutoCellsSize;
    private System.Windows.Forms.RadioButton rdbSettingCellsSize;
    private System.Windows.Forms.CheckBox ckbExcelHead;

    // 图纸表所在目录
    string m_TableSettingFile = "";

    // 自定义表头所在的文件
    string m_CustomTableInitFile = "";

    // 获取表头使用的族地址
    string m_FamilySymbolTypePath = "";

    // 专业类型
    string m_ProfessionType = "";

    // 所用属性参数
    List<string> m_PropertesKey = new List<string> ();

    // 构件属性
    Dictionary<string, string> m_Dict = new Dictionary<string, string>();

    ExternalCommandData m_Revit = null;
    /// <summary>
    /// Loaded by InitData and then read or replaced by every handler. InitData assigns it before it
    /// sets the combo box and radio buttons, because those assignments raise handlers that use it.
    /// </summary>
    TableTools.DataDefine.TableInfos m_TableInfos = null;

    // 此显示表格的类型，主要用来在窗体上进行预览。由于表格构件显示要在非模式对话框调出时才进行，所以使用预览类解决
    TableTools.Kits.Previewer m_Previewer = null;

    /// <summary>
    /// Returns the same instance the form edits, so the caller sees all changes made in the dialog,
    /// including those made before a failed SaveData.
    /// </summary>
    public TableTools.DataDefine.TableInfos TheTableInfos
    {
      get { return m_TableInfos; }
    }

    public TableCommonForm(ExternalCommandData cmdData, string tableSettingFile, 
                           string customTableInitFile, string familySymbolTypePath, 
                           string professionType,
                           List<string> propertesKey, Dictionary<string, string> dict)
    {
      // Every argument is stored before InitializeComponent and InitData run, since InitData reads
      // m_TableSettingFile and m_Revit.
      m_Revit = cmdData;
      m_TableSettingFile = tableSettingFile;
      m_CustomTableInitFile = customTableInitFile;
      m_FamilySymbolTypePath = familySymbolTypePath;
      m_ProfessionType = professionType;
      m_PropertesKey = propertesKey;
      m_Dict = dict;
      InitializeComponent();

      InitData();

      m_Previewer = new Kits.Previewer(this, this.grpBoxHeader, 5, 15, 540, 244, 1);
      // Mouse wheel events on the form are forwarded to the previewer.
      this.MouseWheel += new MouseEventHandler(m_Previewer.MouseWheel);
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Designer-style layout. The width grid starts disabled, automatic sizing starts checked and
    /// the family header button starts checked; InitData then adjusts these to match the loaded
    /// settings.
    /// </summary>
    private void InitializeComponent()
    {
      this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.DGVColsWidth = new System.Windows.Forms.DataGridView();
      this.ckbDrawingHeader = new System.Windows.Forms.CheckBox();
      this.ckbSelectHeader = new System.Windows.Forms.CheckBox();
      this.cmbTextNoteType = new System.Windows.Forms.ComboBox();
      this.grpBoxHeader = new System.Windows.Forms.GroupBox();
      this.ckbExcelHead = new System.Windows.Forms.CheckBox();
      this.label1 = new System.Windows.Forms.Label();
      this.rdbAutoCellsSize = new System.Windows.Forms.RadioButton();
      this.rdbSettingCellsSize = new System.Windows.Forms.RadioButton();
      ((System.ComponentModel.ISupportInitialize)(this.DGVColsWidth)).BeginInit();
      this.grpBoxHeader.SuspendLayout();
      this.SuspendLayout();
      // 
      // Column1
      // 
      this.Column1.HeaderText = "列名称";
      this.Column1.MaxInputLength = 100;
      this.Column1.Name = "Column1";
      this.Column1.ReadOnly = true;
      this.Column1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      this.Column1.ToolTipText = "左图表头的最下面一行所有列的名称";
      this.Column1.Width = 76;
      // 
      // Column2
      // 
      this.Column2.HeaderText = "宽度";
      this.Column2.MaxInputLength = 100;
      this.Column2.Name = "Column2";
      this.Column2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      this.Column2.ToolTipText = "宽度(mm)";
      this.Column2.Width = 40;
      // 
      // DGVColsWidth
      // 
      this.DGVColsWidth.AllowUserToAddRows = false;
      this.DGVColsWidth.BackgroundColor = System.Drawing.SystemColors.Window;
      this.DGVColsWidth.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.DGVColsWidth.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
      this.DGVColsWidth.ColumnHeadersHeight = 20;
      this.DGVColsWidth.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
      this.DGVColsWidth.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.Column2});
      this.DGVColsWidth.Enabled = false;
      this.DGVColsWidth.Location = new System.Drawing.Point(552, 57);
      this.DGVColsWidth.MultiSelect = false;
      this.DGVColsWidth.Name = "DGVColsWidth";
      this.DGVColsWidth.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
      this.DGVColsWidth.RowHeadersVisible = false;
      this.DGVColsWidth.RowTemplate.Height = 18;
      this.DGVColsWidth.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
      this.DGVColsWidth.Size = new System.Drawing.Size(119, 230);
      this.DGVColsWidth.TabIndex = 29;
      this.DGVColsWidth.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.DGVColsWidth_EditingControlShowing);
      // 
      // ckbDrawingHeader
      // 
      this.ckbDrawingHeader.Appearance = System.Windows.Forms.Appearance.Button;
      this.ckbDrawingHeader.AutoSize = true;
      this.ckbDrawingHeader.Location = new System.Drawing.Point(149, 265);
      this.ckbDrawingHeader.Name = "ckbDrawingHeader";
      this.ckbDrawingHeader.Size = new System.Drawing.Size(63, 22);
      this.ckbDrawingHeader.TabIndex = 31;
      this.ckbDrawingHeader.Text = "编辑表头";
      this.ckbDrawingHeader.UseVisualStyleBackColor = true;
      this.ckbDrawingHeader.Visible = false;
      this.ckbDrawingHeader.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ckbDrawingHeader_MouseClick);
      // 
      // ckbSelectHeader
      // 
      this.ckbSelectHeader.Appearance = System.Windows.Forms.Appearance.Button;
      this.ckbSelectHeader.AutoSize = true;
      this.ckbSelectHeader.Checked = true;
      this.ckbSelectHeader.CheckState = System.Windows.Forms.CheckState.Checked;
      this.ckbSelectHeader.Location = new System.Drawing.Point(5, 265);
      this.ckbSelectHeader.Name = "ckbSelectHeader";
      this.ckbSelectHeader.Size = new System.Drawing.Size(63, 22);
      this.ckbSelectHeader.TabIndex = 30;
      this.ckbSelectHeader.Text = " 族表头 ";
      this.ckbSelectHeader.UseVisualStyleBackColor = true;
      this.ckbSelectHeader.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ckbSelectHeader_MouseClick);
      // 
      // cmbTextNoteType
      // 
      this.cmbTextNoteType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cmbTextNoteType.FormattingEnabled = true;
      this.cmbTextNoteType.Location = new System.Drawing.Point(362, 268);
      this.cmbTextNoteType.Name = "cmbTextNoteType";
      this.cmbTextNoteType.Size = new System.Drawing.Size(182, 20);
      this.cmbTextNoteType.TabIndex = 21;
      this.cmbTextNoteType.SelectedIndexChanged += new System.EventHandler(this.cmbTextNoteType_SelectedIndexChanged);
      // 
      // grpBoxHeader
      // 
      this.grpBoxHeader.Controls.Add(this.ckbExcelHead);
      this.grpBoxHeader.Controls.Add(this.DGVColsWidth);
      this.grpBoxHeader.Controls.Add(this.ckbDrawingHeader);
      this.grpBoxHeader.Controls.Add(this.ckbSelectHeader);
      this.grpBoxHeader.Controls.Add(this.cmbTextNoteType);
      this.grpBoxHeader.Controls.Add(this.label1);
      this.grpBoxHeader.Controls.Add(this.rdbAutoCellsSize);
      this.grpBoxHeader.Controls.Add(this.rdbSettingCellsSize);
      this.grpBoxHeader.Location = new System.Drawing.Point(1, 1);
      this.grpBoxHeader.Name = "grpBoxHeader";
      this.grpBoxHeader.Size = new System.Drawing.Size(677, 297);
      this.grpBoxHeader.TabIndex = 24;
      this.grpBoxHeader.TabStop = false;
      this.grpBoxHeader.Text = "表头设置";
      // 
      // ckbExcelHead
      // 
      this.ckbExcelHead.Appearance = System.Windows.Forms.Appearance.Button;
      this.ckbExcelHead.AutoSize = true;
      this.ckbExcelHead.Location = new System.Drawing.Point(74, 265);
      this.ckbExcelHead.Name = "ckbExcelHead";
      this.ckbExcelHead.Size = new System.Drawing.Size(69, 22);
      this.ckbExcelHead.TabIndex = 32;
      this.ckbExcelHead.Text = "Excel表头";
      this.ckbExcelHead.UseVisualStyleBackColor = true;
      this.ckbExcelHead.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ckbExcelHead_MouseClick);
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(306, 272);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(53, 12);
      this.label1.TabIndex = 18;
      this.label1.Text = "字体样式";
      // 
      // rdbAutoCellsSize
      // 
      this.rdbAutoCellsSize.AutoSize = true;
      this.rdbAutoCellsSize.Checked = true;
      this.rdbAutoCellsSize.Location = new System.Drawing.Point(552, 16);
      this.rdbAutoCellsSize.Name = "rdbAutoCellsSize";
      this.rdbAutoCellsSize.Size = new System.Drawing.Size(95, 16);
      this.rdbAutoCellsSize.TabIndex = 16;
      this.rdbAutoCellsSize.TabStop = true;
      this.rdbAutoCellsSize.Text = "自动表格尺寸";
      this.rdbAutoCellsSize.UseVisualStyleBackColor = true;
      this.rdbAutoCellsSize.CheckedChanged += new System.EventHandler(this.rdbAutoCellsSize_CheckedChanged);
      // 
      // rdbSettingCellsSize
      // 
      this.rdbSettingCellsSize.AutoSize = true;
      this.rdbSettingCellsSize.Location = new System.Drawing.Point(552, 36);
      this.rdbSettingCellsSize.Name = "rdbSettingCellsSize";
      this.rdbSettingCellsSize.Size = new System.Drawing.Size(95, 16);
      this.rdbSettingCellsSize.TabIndex = 17;
      this.rdbSettingCellsSize.Text = "设置表格尺寸";
      this.rdbSettingCellsSize.UseVisualStyleBackColor = true;
      // 
      // TableCommonForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(679, 299);
      this.Controls.Add(this.grpBoxHeader);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "TableCommonForm";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.Text = "TableCommonForm";
      ((System.ComponentModel.ISupportInitialize)(this.DGVColsWidth)).EndInit();
      this.grpBoxHeader.ResumeLayout(false);
      this.grpBoxHeader.PerformLayout();
      this.ResumeLayout(false);
    }

    /// <summary>
    /// Message 1125 is handled here and never passed to the base class; every other message goes to
    /// base.DefWndProc. With WParam 1, the current head is drawn into a picture kit, and its
    /// curves, texts and font are handed to the previewer. With any other WParam, message 1125 is
    /// consumed with no action.
    /// </summary>
    protected override void DefWndProc(ref Message m)
    {
      switch (m.Msg)
      {
        case 1125:
          if (m.WParam.ToInt32() == 1)  // 预览
          {
            if (m_TableInfos.IsNull())
              return;

            Kits.TableDrawingKitForPicture tdkfp = new Kits.TableDrawingKitForPicture(m_TableInfos.Head, m_TableInfos.FontHeight());
            // A drawing exception is swallowed, and whatever Curves and Texts the kit holds are
            // still assigned below.
            try
            {
              tdkfp.Drawing();
            }
            catch (Exception)
            {
              // 不绘制
            }
            m_Previewer.Curves = tdkfp.Curves;
            m_Previewer.TextNotes = tdkfp.Texts;

            m_Previewer.FontName = m_TableInfos.FontName();
            m_Previewer.FontHeight = Utilities.Common.MMtoIntch(m_TableInfos.FontHeight());
          }
          break;
        default:
          base.DefWndProc(ref m);
          break;
      }
    }

    private void ckbSelectHeader_MouseClick(object sender, MouseEventArgs e)
    {
      // These three states are captured so they can be restored on each early return, leaving the
      // buttons as they were when the user backs out.
      bool bhead = this.ckbDrawingHeader.Checked;
      bool bsel = this.ckbSelectHeader.Checked;
      bool bexecl = this.ckbExcelHead.Checked;

      List<TableTools.DataDefine.SymbolTypeHeadInfos> typeList = TableTools.Creator.TableCreator.GetHeadSymbolTypeList(m_Revit, m_FamilySymbolTypePath);  // 得到符合表头的映射类型信息
      // With no matching header types in the family library, the user gets a message and the head
      // is left unchanged.
      if (typeList.Count == 0)
      {
        this.ckbDrawingHeader.Checked = bhead;
        this.ckbSelectHeader.Checked = bsel;
        this.ckbExcelHead.Checked = bexecl;

        System.Windows.Forms.MessageBox.Show("当前族库中缺少" + m_ProfessionType + "表头类型，请添加表头类型后，重新选择");
        return;
      }

      List<string> propertesKey = m_PropertesKey;
      // The child dialog receives the current font name, height and width scale, so it can lay out
      // headers with the same text settings.
      SelectTableHeaderForm tm = new SelectTableHeaderForm(m_Revit, typeList, propertesKey,
                  m_TableInfos.FontName(), m_TableInfos.FontHeight(), m_TableInfos.FontWidthScale());

        if (tm.ShowDialog() != DialogResult.OK)
        {
          this.ckbDrawingHeader.Checked = bhead;
          this.ckbSelectHeader.Checked = bsel;
          this.ckbExcelHead.Checked = bexecl;
          return;  // 如果选择为空，那么不作任何动作
        }

          Creator.GraphPaperDirectoryCreator gpdc = new Creator.GraphPaperDirectoryCreator(m_Revit);
          m_TableInfos.Head = tm.SelectTableHead;

          // The three buttons act as mutually exclusive choices: after a successful pick, only the
          // family header button stays checked.
          this.ckbDrawingHeader.Checked = false;
          this.ckbSelectHeader.Checked = true;
          this.ckbExcelHead.Checked = false;

        // Refills the width grid from the new head in manual mode; in automatic mode this does
        // nothing.
        ChangeCellSizeSetting(false);
        this.Refresh();
      }

      private void ckbDrawingHeader_MouseClick(object sender, MouseEventArgs e)
      {
        { // 初始化表格
          // A fresh grid is built on every click; the header-tree dialog fills it, and its
          // HeadSource is read back afterwards.
          DataGridViewEx gridView = InitDataGridView();

          string tableTitleInfo = m_CustomTableInitFile;
          // The current table info is written into the custom header file before HeaderFile and
          // the dialog read that file.
          TableTools.Creator.TableCreator.ReplaceTableInfoToSettingFile(m_TableInfos, tableTitleInfo);

          using (DlgHeaderTree df = new DlgHeaderTree(m_Dict, gridView, tableTitleInfo))
          {
            bool bhead = this.ckbDrawingHeader.Checked;
            bool bsel = this.ckbSelectHeader.Checked;
            bool bexecl = this.ckbExcelHead.Checked;

            {
              FileInfo file = new FileInfo(tableTitleInfo);
              HeaderFile hd = new HeaderFile(file);
              // The custom header file is the only entry in cbxDefault, so index 0 selects it.
              df.cbxDefault.Items.Add(hd);
              df.cbxDefault.SelectedIndex = 0;
            }

            df.StartPosition = FormStartPosition.CenterScreen;
            if (df.ShowDialog() != DialogResult.OK)
            {
              this.ckbDrawingHeader.Checked = bhead;
              this.ckbSelectHeader.Checked = bsel;
              this.ckbExcelHead.Checked = bexecl;
              return; // 如果选择为空，那么不作任何动作
            }

            { // 更新表头
              // Leaf names and widths are taken before the head is replaced, so
              // ReplaceTableColumnWidth can carry widths over by column name.
              List<string> names = m_TableInfos.EffectiveColumnNameList();
              List<double> widths = m_TableInfos.EffectiveColumnWidthList();

              Creator.GraphPaperDirectoryCreator gpdc = new Creator.GraphPaperDirectoryCreator(m_Revit);
              // The new head depends on the automatic-size choice and on the text note type
              // currently selected in the combo box.
              m_TableInfos.Head = gpdc.CreateTableHead(gridView.HeadSource, rdbAutoCellsSize.Checked, GetCurrentTextNoteType());

              ReplaceTableColumnWidth(names, widths);

              this.ckbDrawingHeader.Checked = true;
              this.ckbSelectHeader.Checked = false;
              this.ckbExcelHead.Checked = false;
            }
          }
        }

        ChangeCellSizeSetting(false);
        this.Refresh();
      }

    private void ckbExcelHead_MouseClick(object sender, MouseEventArgs e)
    {
      bool bhead = this.ckbDrawingHeader.Checked;
      bool bsel = this.ckbSelectHeader.Checked;
      bool bexecl = this.ckbExcelHead.Checked;


      // 选择excel文件
      OpenFileDialog dialog = new OpenFileDialog();
      dialog.InitialDirectory = "c:\\";       //注意这里写路径时要用c:\\而不是c:\
      dialog.Filter = "文本文件|*.*|Excel文件|*.xlsx|所有文件|*.*";
      dialog.RestoreDirectory = true;     
      // FilterIndex is 1-based, so the first filter entry, "*.*", applies when the dialog opens.
      dialog.FilterIndex = 1;

      if (dialog.ShowDialog() != DialogResult.OK)
      {
        this.ckbDrawingHeader.Checked = bhead;
        this.ckbSelectHeader.Checked = bsel;
        this.ckbExcelHead.Checked = bexecl;
        return; 
      }
      string fileName = dialog.FileName;

      // 根据文档设置参数名称，通过导入excel获取表头名称
      List<string> propertesKey = m_PropertesKey;
      // The chosen file and the property keys go to the import dialog, which builds
      // SelectTableHead from them.
      ImportExcelTableHeadForm nthf = new ImportExcelTableHeadForm(fileName, propertesKey, m_TableInfos.FontName(),
                                                                   m_TableInfos.FontHeight(), m_TableInfos.FontWidthScale());
      if (nthf.ShowDialog() != DialogResult.OK)
      {
        this.ckbDrawingHeader.Checked = bhead;
        this.ckbSelectHeader.Checked = bsel;
        this.ckbExcelHead.Checked = bexecl;
        return;
      }

      Creator.GraphPaperDirectoryCreator gpdc = new Creator.GraphPaperDirectoryCreator(m_Revit);
      m_TableInfos.Head = nthf.SelectTableHead;

      this.ckbDrawingHeader.Checked = false;
      this.ckbSelectHeader.Checked = false;
      this.ckbExcelHead.Checked = true;


      ChangeCellSizeSetting(false);
      this.Refresh();
    }

    private void cmbTextNoteType_SelectedIndexChanged(object sender, EventArgs e)
    {
      // This also runs during InitData, when SelectedIndex is first set, so the loaded font
      // setting is reapplied from the matching note type.
      m_TableInfos.SetFontSetting(GetCurrentTextNoteType());
      this.Refresh();
    }

    private void rdbAutoCellsSize_CheckedChanged(object sender, EventArgs e)
    {
      // Runs on both check and uncheck of the automatic button. Because rdbSettingCellsSize has no
      // handler of its own, this one also handles the switch to manual sizing.
      SetAutoCellsSize(((RadioButton)sender).Checked);
      this.Refresh();
    }

    private void DGVColsWidth_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
    {
      // DataGridView reuses its editing TextBox across cells, so the handler is removed before it
      // is added; this keeps exactly one subscription however many cells are edited.
      TextBox tb = e.Control as TextBox;
      if (tb != null)
      {
        tb.TextChanged -= new EventHandler(DGVTextBoxTextChanged);
        tb.TextChanged += new EventHandler(DGVTextBoxTextChanged);
      }
    }

    #region private 初始化数据显示
    private void InitData()
    {
      // 1. 获取表格表头信息
      Creator.GraphPaperDirectoryCreator gpdc = new Creator.GraphPaperDirectoryCreator(m_Revit);
      m_TableInfos = gpdc.ReadTableSetting(m_TableSettingFile);

      // Any head type other than HT_SELECT or HT_CUSTOM is shown as an Excel header.
      if (m_TableInfos.Head.HeadType == TableTools.DataDefine.TableHead._Tag_HeadType.HT_SELECT)
      {
        this.ckbSelectHeader.Checked = true;
        this.ckbDrawingHeader.Checked = false;
        this.ckbExcelHead.Checked = false;
      }
      else if (m_TableInfos.Head.HeadType == TableTools.DataDefine.TableHead._Tag_HeadType.HT_CUSTOM)
      {
        this.ckbSelectHeader.Checked = false;
        this.ckbDrawingHeader.Checked = true;
        this.ckbExcelHead.Checked = false;
      }
      else
      {
        this.ckbSelectHeader.Checked = false;
        this.ckbDrawingHeader.Checked = false;
        this.ckbExcelHead.Checked = true;
      }

      { // 2. 设置文字类型
        TextNoteTypeSet tnts = m_Revit.Application.ActiveUIDocument.Document.TextNoteTypes;
        int index = 0;
        int choicedIndex = 0;
        // Types are listed in the document's order. If no name equals the stored font name,
        // choicedIndex stays 0 and the first type is selected.
        foreach (TextNoteType tnt in tnts)
        {
          this.cmbTextNoteType.Items.Add( tnt.Name );
          if (tnt.Name.CompareTo(m_TableInfos.FontName()) == 0)
            choicedIndex = index;

          ++index;
        }
        // Setting SelectedIndex raises SelectedIndexChanged, which applies that note type to
        // m_TableInfos.
        if (this.cmbTextNoteType.Items.Count > 0)
          this.cmbTextNoteType.SelectedIndex = choicedIndex;
      }

      // Checking this radio button unchecks rdbAutoCellsSize in the same group box. That raises
      // its CheckedChanged, which enables the width grid and fills it.
      if (!m_TableInfos.AutoCellsSize)
        this.rdbSettingCellsSize.Checked = true;
    }

    private TextNoteType GetCurrentTextNoteType()
    {
      TextNoteType choiceTnt = null;
      // Linear search by name through the combo box text. Returns null when no type matches, for
      // example when the combo box is empty.
      TextNoteTypeSet tnts = m_Revit.Application.ActiveUIDocument.Document.TextNoteTypes;
      foreach (TextNoteType tnt in tnts)
      {
        if (tnt.Name.CompareTo(this.cmbTextNoteType.Text) == 0)
        {
          choiceTnt = tnt;
          break;
        }
      }

      return choiceTnt;
    }

    private DataGridViewEx InitDataGridView()
    {
      // The grid is not added to this form. It only serves as the data surface of the header-tree
      // dialog, set to read-only with full-row selection.
      DataGridViewEx gridView = new DataGridViewEx(new System.ComponentModel.Container());
      gridView.AllowUserToAddRows = false;
      gridView.AllowUserToOrderColumns = true;
      gridView.AutoFit = true;
      gridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
      gridView.ColumnDeep = 1;
      gridView.ColumnHeadersHeight = 22;
      gridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
      gridView.Dock = DockStyle.Fill;
      gridView.Location = new System.Drawing.Point(0, 0);
      gridView.Name = "gridView";
      gridView.ReadOnly = true;
      gridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
      gridView.RowHeadersWidth = 30;
      gridView.RowTemplate.Height = 23;
      gridView.ShowRowNumber = false;
      gridView.Size = new System.Drawing.Size(745, 216);
      gridView.TabIndex = 0;
      gridView.Title = null;

      return gridView;
    }

    // 更新修改表头后，保证以叶子节点为关键字的信息不变
    private void ReplaceTableColumnWidth(List<string> oldLeafColumnNames, List<double> oldLeafColumnWidth)
    {
      // Example in feet: old names [A,B,C] with widths [1,2,3] and new names [B,D] with widths
      // [5,5] give B = 2 and D = 5, while A and C are dropped.
      List<string> newLeafColumnNames = m_TableInfos.EffectiveColumnNameList();
      List<double> newLeafColumnWidth = m_TableInfos.EffectiveColumnWidthList();

      // If the new names and widths differ in count, the head keeps its fresh widths unchanged.
      if (newLeafColumnNames.Count != newLeafColumnWidth.Count)
        return;

      for (int i = 0; i < oldLeafColumnNames.Count; ++i)
      {
        var oldColumnName = oldLeafColumnNames[i];
        // FindIndex returns the first match, so with a duplicated new name only its first
        // occurrence takes the old width. With a duplicated old name, the later one wins.
        int face = newLeafColumnNames.FindIndex(name => { return name.CompareTo(oldColumnName) == 0; });
        if (face >= 0)
          newLeafColumnWidth[face] = oldLeafColumnWidth[i];
      }

      m_TableInfos.SetEffectiveColumnWidthList(newLeafColumnWidth);
    }

    // 如果是自动设置，那么就清空数据
    private void ChangeCellSizeSetting(bool isClearData)
    {
      // Passing true only empties the grid; SetAutoCellsSize uses this when switching to automatic
      // sizing.
      if (isClearData)
      {
        this.DGVColsWidth.Rows.Clear();
        return;
      }

      if (this.rdbAutoCellsSize.Checked)
        return;

      List<string> names = m_TableInfos.EffectiveColumnNameList();
      List<double> widths = m_TableInfos.EffectiveColumnWidthList();

      this.DGVColsWidth.Rows.Clear();
      if (names.Count > 0)
      {
        // With AllowUserToAddRows off, setting RowCount gives exactly one row per effective
        // column, which is the row count SaveData later reads.
        this.DGVColsWidth.RowCount = names.Count;
        for (int i = 0; i < names.Count; ++i)
        {
          this.DGVColsWidth.Rows[i].Cells[0].Value = names[i];

          // Widths are stored in feet and shown in millimetres.
          double wl = Assist.AssistFunc.feetToMM(widths[i]);
          // Rounds to the nearest whole millimetre. For example, 12.96 mm and 12.94 mm both
          // give 13.
          int widthInt = (int)(wl + 0.5);   // 四舍五入
          this.DGVColsWidth.Rows[i].Cells[1].Value = widthInt.ToString();
        }
      }
    }

    // 如果是自动设置，那么必须设置cell大小设置为不可写
    private void SetAutoCellsSize(bool autoCellsSize)
    {
      if (autoCellsSize)
      {
        // In automatic mode the grid is cleared and disabled. In manual mode it is enabled first
        // and then filled from the head.
        m_TableInfos.AutoCellsSize = true;
        ChangeCellSizeSetting(true);
        this.DGVColsWidth.Enabled = false;
      }
      else
      {
        m_TableInfos.AutoCellsSize = false;
        this.DGVColsWidth.Enabled = true;
        ChangeCellSizeSetting(false);
      }
    }

    // 当修改宽度时，自动记录当前宽度，同时处理数据显示
    private void DGVTextBoxTextChanged(object sender, EventArgs e)
    {
      // Holds the index of the width column, not a width: only edits in column 1 are handled.
      int width = 1;
      if (this.DGVColsWidth.CurrentCell.ColumnIndex == width)
      {
        int curRow = this.DGVColsWidth.CurrentCell.RowIndex;

        string strWidth = ((TextBox)sender).Text;
        int w = 0;
        try
        {
          // Runs on every keystroke. Empty text, decimals such as "12.5" and out-of-range numbers
          // throw here, and the text is reset to the stored width in millimetres.
          w = Convert.ToInt32(strWidth);
        }
        catch (Exception)
        {
          double oldW = m_TableInfos.Head.GetEffectiveRowItemWidthByIndex(curRow);
          ((TextBox)sender).Text = Assist.AssistFunc.feetToMM(oldW).ToString();
          return;
        }

        // Zero or negative values are rejected with a message and the old width is restored.
        if (w <= 0)
        {
          double oldW = m_TableInfos.Head.GetEffectiveRowItemWidthByIndex(curRow);
          ((TextBox)sender).Text = Assist.AssistFunc.feetToMM(oldW).ToString();
          System.Windows.Forms.MessageBox.Show("宽度不能小于等于零");
          return;
        }

        // Example: typing "25" stores mmToFeet(25) for that row, and the preview is refreshed.
        m_TableInfos.Head.SetEffectiveRowItemWidthByIndex(curRow, Assist.AssistFunc.mmToFeet(w));
        this.Refresh();
      }
    }
    #endregion

    // 存储数据
    public bool SaveData(ref string message)
    {
      // Applies the selected text note type, then the sizing mode and, in manual mode, each grid
      // width, and finally writes the settings file. It returns false with a message instead of
      // writing the file.
      Creator.GraphPaperDirectoryCreator gpdc = new Creator.GraphPaperDirectoryCreator(m_Revit);

      // 表格信息
      string newTextNoteTypeName = this.cmbTextNoteType.Text;
      TextNoteTypeSet tnts = m_Revit.Application.ActiveUIDocument.Document.TextNoteTypes;
      foreach (TextNoteType tnt in tnts)
      {
        // If no note type matches the combo box text, the font setting is left as it is.
        if (newTextNoteTypeName.CompareTo(tnt.Name) == 0)
        {
          m_TableInfos.SetFontSetting(tnt);
          break;
        }
      }

      if (this.rdbAutoCellsSize.Checked)
        m_TableInfos.AutoCellsSize = true;
      else
      {
        m_TableInfos.AutoCellsSize = false;
        List<double> widths = new List<double>();
        // Reads one grid row per effective column. This relies on ChangeCellSizeSetting having
        // filled the grid with the same count.
        for (int i = 0; i < m_TableInfos.Head.GetEffectiveRow().Count; ++i)
        {
          double w;
          try
          {
            // Unlike the keystroke handler, double.Parse accepts decimal millimetres here.
            w = Assist.AssistFunc.mmToFeet(double.Parse((string)this.DGVColsWidth.Rows[i].Cells[1].Value));
          }
          catch (FormatException)
          {
            // Stops at the first unparsable cell. Widths of earlier columns are already set in
            // m_TableInfos, but the file is not written.
            message = "列（"+ (string)this.DGVColsWidth.Rows[i].Cells[0].Value + ")宽度数据填写错误。";
            return false;
          }

          widths.Add(w);
          m_TableInfos.Head.SetEffectiveRowItemWidthByIndex(i, w);
        }
      }

      // Written to the same file InitData read from.
      gpdc.WriteTableSetting(m_TableInfos, m_TableSettingFile);
      return true;
    }
  }
}
