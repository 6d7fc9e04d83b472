/*
 * Shows a Revit dialog in which the user picks one of several annotation symbol types as a table
 * header, previews it, and can map each header cell to a property name. Choosing an entry in the
 * combo box opens that type's family on first use and analyses its detail lines and text into a
 * TableHead, which is cached by index. The mapping grid is then rebuilt. The preview is drawn when
 * DefWndProc receives WM_POST_FORM with SHOW_PREVIEW, which turns the cached head into curves and
 * text for the Previewer. Grid edits write keys straight back into the cached head, and the caller
 * reads that head through SelectTableHead.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Autodesk.Revit.UI;
using Autodesk.Revit.DB;

using TableTools.DataDefine;
using TableTools.Analyser;
using TableTools.Kits;
using TableTools.Utilities;

using Form = System.Windows.Forms.Form;
using ComboBox = System.Windows.Forms.ComboBox;

namespace TableTools.Forms
{
    public class SelectTableHeaderForm : Form
    {
        private const int WM_POST_FORM = 1125;
        private const int SHOW_PREVIEW = 1;

        private ExternalCommandData m_Revit;

        /// <summary>
        /// The symbol type ids, the combo box items and m_HeadList share positions, so
        /// m_SelectHeadIndex addresses all three. Each head starts as a new TableHead and is filled
        /// when its entry is first selected.
        /// </summary>
        List<ElementId> m_SymbolTypeIdList = new List<ElementId>();
        List<TableHead> m_HeadList = new List<TableHead>();
        private int m_SelectHeadIndex;
        private List<string> m_Properties = new List<string>();
        private string m_FontName = "";
        private double m_FontHeight = 0;
        private double m_FontWidthScale = 1;
        /// <summary>
        /// Set to true only by the constructor that takes properties. When it is false,
        /// SetColMappint does nothing and the Load handler narrows the form.
        /// </summary>
        private bool m_ShowMapping = false;

        private Previewer m_Previewer;

        private System.ComponentModel.IContainer components = null;
        private ComboBox cmbHeaderList;
        private DataGridView dbgPropertiesMapping;
        private Button btnCancel;
        private Button btnOk;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private Label label1;
        private DataGridViewTextBoxColumn cRoomKey;
        private DataGridViewComboBoxColumn cMainSpaceCategory;

        /// <summary>
        /// Returns the cached head for the current selection, including any cell keys set through
        /// the mapping grid.
        /// </summary>
        public TableHead SelectTableHead
        {
            get { return m_HeadList[m_SelectHeadIndex]; }
        }

        public SelectTableHeaderForm(ExternalCommandData commdData
            , List<SymbolTypeHeadInfos> headerTypeInfos
            , List<String> properties
            , String fontName, double fontHeight, double fontWidthScale)
        {
            m_Revit = commdData;
            m_Properties = properties;
            m_ShowMapping = true;

            InitializeComponent();
            foreach (SymbolTypeHeadInfos info in headerTypeInfos)
            {
                m_SymbolTypeIdList.Add(info.m_SymbolId);
                cmbHeaderList.Items.Add(info.m_Name);
                m_HeadList.Add(new TableHead());
            }
            // This assignment fires cmbHeaderList_SelectedIndexChanged, so the first family is
            // analysed and the grid is built right here. That is why m_Properties and
            // m_ShowMapping are assigned above. headerTypeInfos must be non-empty or this line
            // throws.
            cmbHeaderList.SelectedIndex = 0;

            m_FontName = fontName;
            m_FontHeight = fontHeight;
            m_FontWidthScale = fontWidthScale;

            // The Previewer covers the 505 by 211 area left of the grid, and the form's mouse
            // wheel events are forwarded to it.
            m_Previewer = new Previewer(this, this, 7, 8, 505, 211, SHOW_PREVIEW);
            this.MouseWheel += new MouseEventHandler(m_Previewer.MouseWheel);
        }

        /// <summary>
        /// Preview-only variant: m_Properties stays empty and SetColMappint returns early, so no
        /// cell keys are assigned.
        /// </summary>
        public SelectTableHeaderForm(ExternalCommandData commdData
            , List<SymbolTypeHeadInfos> headerTypeInfos
            , String fontName, double fontHeight, double fontWidthScale)
        {
            m_Revit = commdData;
            m_ShowMapping = false;

            InitializeComponent();
            foreach (SymbolTypeHeadInfos info in headerTypeInfos)
            {
                m_SymbolTypeIdList.Add(info.m_SymbolId);
                cmbHeaderList.Items.Add(info.m_Name);
                m_HeadList.Add(new TableHead());
            }
            cmbHeaderList.SelectedIndex = 0;

            m_FontName = fontName;
            m_FontHeight = fontHeight;
            m_FontWidthScale = fontWidthScale;

            m_Previewer = new Previewer(this, this, 7, 8, 505, 211, SHOW_PREVIEW);
            this.MouseWheel += new MouseEventHandler(m_Previewer.MouseWheel);
        }

        private void cmbHeaderList_SelectedIndexChanged(object sender, EventArgs e)
        {
            m_SelectHeadIndex    = cmbHeaderList.SelectedIndex;
            // The head must be analysed first, because SetColMappint reads its effective row.
            ChangeHeadInfos();
            SetColMappint();
        }

        /// <summary>
        /// 处理窗口时间
        /// </summary>
        /// <param name="m"></param>
        protected override void DefWndProc(ref Message m)
        {
            // Messages other than WM_POST_FORM go to the base handler. A WM_POST_FORM carrying any
            // other WParam is consumed without action.
            if (m.Msg == WM_POST_FORM)
            {                
                if (m.WParam.ToInt32() == SHOW_PREVIEW)
                {
                    // An empty head leaves the previewer's current curves and text unchanged.
                    if (m_HeadList[m_SelectHeadIndex].IsNull())
                    {
                        return;
                    }
                        
                    TableHead Head = m_HeadList[m_SelectHeadIndex];
                    TableTools.Kits.TableDrawingKitForPicture tk = new TableTools.Kits.TableDrawingKitForPicture(Head, m_FontHeight);
                    // Drawing failures are swallowed, and the previewer still receives tk's Curves
                    // and Texts afterwards.
                    try
                    {
                        tk.Drawing();
                    }
                    catch (Exception ) { }

                    m_Previewer.Curves = tk.Curves;
                    m_Previewer.TextNotes = tk.Texts;
                    m_Previewer.FontName = m_FontName;
                    m_Previewer.FontHeight = Common.MMtoIntch(m_FontHeight);
                }
            }
            else
                base.DefWndProc(ref m);
        }

        private void dbgPropertiesMapping_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            ComboBox cb = e.Control as ComboBox;
            if (cb != null)
            {
                // Hooks the combo box editing control so a new choice is written into the head as
                // soon as the selection changes.
                cb.SelectedIndexChanged += DGVComboBoxSelectionChanged;
            }
        }

        private void SelectTableHeaderForm_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        private void DGVComboBoxSelectionChanged(object sender, EventArgs e)
        {
            int Row = (int)dbgPropertiesMapping.CurrentCell.OwningRow.Tag;
            string curvalue = ((ComboBox)sender).Text;

            // Each grid row's Tag holds the index of its header cell in GetEffectiveRow, which
            // stays valid when the grid is sorted.
            m_HeadList[m_SelectHeadIndex].GetEffectiveRow()[Row].Key = new TableHeadCellKey(curvalue);
        }

        /// <summary>
        /// Analysis runs only while the cached head is empty, so a successfully analysed family is
        /// not opened again. Revisiting that entry only refreshes the form.
        /// </summary>
        private void ChangeHeadInfos()
        {
            if (m_HeadList[m_SelectHeadIndex].IsNull())
            {
                Autodesk.Revit.UI.UIDocument uiDoc = m_Revit.Application.ActiveUIDocument;
                AnnotationSymbolType annotationSymbolType = Assist.RevitVersionFuncs.GetElement(uiDoc.Document, m_SymbolTypeIdList[m_SelectHeadIndex]) as AnnotationSymbolType;

                Family family = annotationSymbolType.Family;
                // EditFamily opens a separate family document. It is closed without saving below,
                // so analysis leaves the family unchanged. The early return leaves the head empty.
                Document familyDoc = m_Revit.Application.ActiveUIDocument.Document.EditFamily(family);
                if (familyDoc == null || familyDoc.IsFamilyDocument == false)
                {
                    MessageBox.Show(@"it's family document");
                    return;
                }

                FilteredElementCollector collector = new FilteredElementCollector(familyDoc);

                // Only curve elements that are DetailLine are kept for the analyser.
                IList<Element> elementList = collector.OfClass(typeof(CurveElement)).ToElements();
                List<DetailLine> curveElems = new List<DetailLine>();
                for (int i = 0; i < elementList.Count; i++)
                {
                    DetailLine line = elementList[i] as DetailLine;
                    if (line != null)
                    {
                        curveElems.Add(line);
                    }
                }

                FilteredElementCollector textCollector = new FilteredElementCollector(familyDoc);
                IList<Element> textElementList = textCollector.OfClass(typeof(TextElement)).ToElements();
                List<TextElement> textElems = new List<TextElement>();
                for (int i = 0; i < textElementList.Count; i++)
                {
                    TextElement text = textElementList[i] as TextElement;
                    if (text != null)
                    {
                        textElems.Add(text);
                    }
                }

                FamilyTableAnalyser tableAnalyser = new FamilyTableAnalyser(m_Revit, familyDoc);
                String strErr = String.Empty;
                // strErr receives the analyser's error text but is not read afterwards.
                tableAnalyser.Analyse(curveElems, textElems, ref strErr);

                m_HeadList[m_SelectHeadIndex] = tableAnalyser.TheTableHead;
                familyDoc.Close(false);
            }
            this.Refresh();
        }

        /// <summary>
        /// Clears and rebuilds the grid on every selection. Returning to a header therefore resets
        /// its keys to the defaults below and discards earlier choices.
        /// </summary>
        private void SetColMappint()
        {
            if (m_ShowMapping == false)
                return;

            //设置属性匹配类别
            dbgPropertiesMapping.Rows.Clear();
            List<String> propertyList = new List<String>();
            foreach (String param in m_Properties)
            {
                propertyList.Add(param);
            }
            // A blank entry is appended so every cell's drop-down offers an empty choice.
            propertyList.Add("");
            List<TableHeadCell> Rowlist = m_HeadList[m_SelectHeadIndex].GetEffectiveRow();
            int i = 0;

            int n = 1;
            for (; i < Rowlist.Count; ++i)
            {
                DataGridViewRow dr = new DataGridViewRow();
                dr.Tag = i;
                DataGridViewTextBoxCell tCell = new DataGridViewTextBoxCell();
                tCell.Value = Rowlist[i].Value;
                dr.Cells.Add(tCell);
                DataGridViewComboBoxCell pCell = new DataGridViewComboBoxCell();
                foreach (String param in propertyList)
                {
                    pCell.Items.Add(param);
                }
                // By default, row i gets property i, and n is capped at Count - 1. With properties
                // A, B, C the list is A, B, C, blank (Count 4), so five rows get A, B, C, C, C.
                if (n >= propertyList.Count)
                    n = propertyList.Count - 1;
                pCell.Value = propertyList[n - 1];
                // The default goes into the head as well as the cell, so every cell has a key even
                // if the user edits nothing.
                m_HeadList[m_SelectHeadIndex].GetEffectiveRow()[i].Key = new TableHeadCellKey(propertyList[n - 1]);
                dr.Cells.Add(pCell);
                dbgPropertiesMapping.Rows.Add(dr);
                ++n;
            }
            // The two columns use 80 + 120 of the grid's 203-pixel width. Dropping the second
            // column to 100 leaves room for the vertical scroll bar that more rows bring.
            if (Rowlist.Count > 8)
            {
                cMainSpaceCategory.Width = 100;
            }
        }

        private void SelectTableHeaderForm_Load(object sender, EventArgs e)
        {
            // Without mapping, the buttons move left and the form narrows to 525, which leaves the
            // grid (it starts at x 519) essentially out of view.
            if (m_ShowMapping == false)
            {
                btnOk.Left = 358;
                btnCancel.Left = 436;
                this.Width = 525;
            }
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
        /// Layout: preview area on the left, mapping grid at x 519, family combo box and buttons
        /// below. OK and Cancel set DialogResult, so they close a modal dialog without click
        /// handlers.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectTableHeaderForm));
            this.cmbHeaderList = new ComboBox();
            this.dbgPropertiesMapping = new DataGridView();
            this.cRoomKey = new DataGridViewTextBoxColumn();
            this.cMainSpaceCategory = new DataGridViewComboBoxColumn();
            this.btnCancel = new Button();
            this.btnOk = new Button();
            this.dataGridViewTextBoxColumn1 = new DataGridViewTextBoxColumn();
            this.label1 = new Label();
            ((System.ComponentModel.ISupportInitialize)(this.dbgPropertiesMapping)).BeginInit();
            this.SuspendLayout();
            // 
            // cmbHeaderList
            // 
            this.cmbHeaderList.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbHeaderList.FormattingEnabled = true;
            this.cmbHeaderList.Location = new System.Drawing.Point(53, 228);
            this.cmbHeaderList.Name = "cmbHeaderList";
            this.cmbHeaderList.Size = new System.Drawing.Size(270, 20);
            this.cmbHeaderList.TabIndex = 4;
            this.cmbHeaderList.SelectedIndexChanged += new EventHandler(this.cmbHeaderList_SelectedIndexChanged);
            // 
            // dbgPropertiesMapping
            // 
            this.dbgPropertiesMapping.AllowUserToAddRows = false;
            this.dbgPropertiesMapping.AllowUserToOrderColumns = true;
            this.dbgPropertiesMapping.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dbgPropertiesMapping.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dbgPropertiesMapping.Columns.AddRange(new DataGridViewColumn[] {
            this.cRoomKey,
            this.cMainSpaceCategory});
            this.dbgPropertiesMapping.EditMode = DataGridViewEditMode.EditOnEnter;
            this.dbgPropertiesMapping.GridColor = System.Drawing.SystemColors.ControlLight;
            this.dbgPropertiesMapping.Location = new System.Drawing.Point(519, 8);
            this.dbgPropertiesMapping.MultiSelect = false;
            this.dbgPropertiesMapping.Name = "dbgPropertiesMapping";
            this.dbgPropertiesMapping.RowHeadersVisible = false;
            this.dbgPropertiesMapping.RowTemplate.Height = 20;
            this.dbgPropertiesMapping.SelectionMode = DataGridViewSelectionMode.CellSelect;
            this.dbgPropertiesMapping.Size = new System.Drawing.Size(203, 211);
            this.dbgPropertiesMapping.StandardTab = true;
            this.dbgPropertiesMapping.TabIndex = 5;
            this.dbgPropertiesMapping.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(this.dbgPropertiesMapping_EditingControlShowing);
            // 
            // cRoomKey
            // 
            this.cRoomKey.HeaderText = "列";
            this.cRoomKey.Name = "cRoomKey";
            this.cRoomKey.ReadOnly = true;
            this.cRoomKey.Width = 80;
            // 
            // cMainSpaceCategory
            // 
            this.cMainSpaceCategory.HeaderText = "表头属性";
            this.cMainSpaceCategory.Name = "cMainSpaceCategory";
            this.cMainSpaceCategory.Width = 120;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(647, 227);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(520, 227);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 8;
            this.btnOk.Text = "确定";
            this.btnOk.UseVisualStyleBackColor = true;
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.HeaderText = "列";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.Width = 50;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 231);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 12);
            this.label1.TabIndex = 31;
            this.label1.Text = "族名称";
            // 
            // SelectTableHeaderForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(729, 262);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.dbgPropertiesMapping);
            this.Controls.Add(this.cmbHeaderList);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectTableHeaderForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "选择表头";
            this.FormClosing += new FormClosingEventHandler(this.SelectTableHeaderForm_FormClosing);
            this.Load += new EventHandler(this.SelectTableHeaderForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dbgPropertiesMapping)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
