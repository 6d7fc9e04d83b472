/*
 * Lays out a table from TableInfos and draws it into the active Revit view as detail lines, text
 * notes and annotation symbols, then groups everything and zooms the view onto the group. The
 * constructor chooses a sizing mode and reads the font; Drawing then sizes every column and row
 * before any drawing starts. The column and row size lists are shared by all later steps. Header
 * drawing must run before body drawing and the border lines, because it sets the table width and
 * header height they read. Each created element id is collected so CreateGroup can bundle them at
 * the end.
 */
using System;
using System.Collections.Generic;

using Autodesk.Revit;

using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;

using Assist;
using TableTools.DataDefine;

namespace TableTools.Kits {
    /// <summary>
    /// Used once per table. The size lists only grow, so each instance is meant to serve a single
    /// Drawing call.
    /// </summary>
    public class TableDrawingToRevitKit {
        // 表格最小行高（8mm），单位：英尺
        const double m_CRowMinHeight = 8.0 / 304.8;
        /// <summary>
        /// Selects how cells are sized and how text is laid out. The constructor only ever picks
        /// horizontal or vertical zoom, and DrawText branches on the same value.
        /// </summary>
        enum _TagTextComosingMode { 
            TCM_NONE                = 0, 
            TCM_HORIZONTAL_ZOOM     = 1, 
            TCM_VERTICAL_ZOOM       = 2 
        };

        /// <summary>
        /// Gives access to the active UI document, its active view and the application line factory
        /// used for every created element.
        /// </summary>
        private ExternalCommandData                 m_Revit = null;
        private TableTools.DataDefine.TableInfos    m_TableInfos = null;
        private TextNoteType                        m_TextNoteType = null; // 文本所使用的类型
        /// <summary>
        /// Default 3.5 mm glyph height, kept only when the font setting passed in is null;
        /// otherwise SetTextTypeInfo overwrites it with the type's TEXT_SIZE.
        /// </summary>
        private double                              m_TextSize = AssistFunc.mmToFeet( 3.5 );   // 文本大小，字高，单位（英尺）
        private double                              m_TextWidthScale = 0.7;                     // 文本宽度系数，字宽
        /// <summary>
        /// Decides both the sizing strategy in CalculateTableCellsSize and the text layout branch
        /// in DrawText.
        /// </summary>
        private _TagTextComosingMode                m_CellAutoSize = _TagTextComosingMode.TCM_NONE;
        /// <summary>
        /// The view scale, for example 100 at 1:100. Paper-size lengths are multiplied by it before
        /// drawing, so a 20 mm column becomes 2000 mm of detail line.
        /// </summary>
        private double                              m_DrawingScale = 1.0;
        /// <summary>
        /// Top-left corner of the whole table; header cells and the border lines are offset from
        /// it.
        /// </summary>
        private XYZ                                 m_ptLeftTop;
        /// <summary>
        /// One entry per effective head column, in paper units. It is filled by the width
        /// calculation and read through CellWidth with the drawing scale applied.
        /// </summary>
        private List<double>                        m_ColumnWidthList = new List<double>();  // 列宽（英尺）
        /// <summary>
        /// Header row heights come first and then one entry per body row, so body row i sits at
        /// index Head.RowSize + i.
        /// </summary>
        private List<double>                        m_RowHeightList = new List<double>();    // 行高（用头文件中的 GetCellHeightList 方法获取）
        /// <summary>
        /// These three totals are already multiplied by m_DrawingScale. They are set by
        /// CalculateTableWidth, CalculateHeaderHeight and CalculateBodyHeight.
        /// </summary>
        private double                              m_TableWidth;
        private double                              m_HeaderHeight;
        private double                              m_BodyHeight;

        /// <summary>
        /// Every DrawModelLine, DrawText and DrawLegendComponent call appends here, and CreateGroup
        /// turns the list into one group.
        /// </summary>
        private List<ElementId> m_SubElementsList = new List<ElementId>();  // 所有组成表格的图元的 id 列表

        /// <summary>
        /// Reads the view scale from the active view, so a document with an active view must be
        /// open. Any exception from SetTextTypeInfo propagates out of the constructor.
        /// </summary>
        public TableDrawingToRevitKit( ExternalCommandData cmdData,
                                        TableTools.DataDefine.TableInfos tableInfos, 
                                        XYZ ptLeftTop ) {
            m_Revit = cmdData;
            m_ptLeftTop = ptLeftTop;
            // AutoCellsSize true means columns grow to fit their text (horizontal zoom). False
            // keeps the head widths and lets rows grow taller instead (vertical zoom).
            if ( true == tableInfos.AutoCellsSize ) {
                m_CellAutoSize = _TagTextComosingMode.TCM_HORIZONTAL_ZOOM;
            } else { 
                m_CellAutoSize = _TagTextComosingMode.TCM_VERTICAL_ZOOM;
            }

            // 获取当前图纸的比例
            m_DrawingScale = m_Revit.Application.ActiveUIDocument.ActiveView.Scale;
            //--
            m_TableInfos = tableInfos;
            SetTextTypeInfo( tableInfos.FontSetting );
        }

        /// <summary>
        /// Order matters: sizes must exist before drawing, and header drawing computes the width
        /// and height totals that the body and border steps use.
        /// </summary>
        public void Drawing() {
            try {
                // 1. 计算表格的行列宽高
                CalculateTableCellsSize();

                // 2. 绘制表头
                DrawTableHeaderByInfos( m_TableInfos.Head.TableHeadInfos );

                // 3. 绘制表体
                DrawTableBody();

                // 4. 绘制右侧和底边的边线
                DrawRightBottomLine();

                // 5. 创建组
                Group group = CreateGroup();
                // A null group means grouping failed or nothing was created, so the view is left
                // as it is.
                if ( null != group ) {
                    ZoomElement( group );
                }
            } catch ( Exception ) {
            }
        }

        /// <summary>
        /// A null type keeps the 3.5 mm and 0.7 defaults and leaves m_TextNoteType null. The
        /// text-drawing branches then skip assigning a type.
        /// </summary>
        private void SetTextTypeInfo( TextNoteType textType ) {
            if ( null == textType ) {
                return;
            }
            m_TextNoteType = textType;
            //--
            Parameter textSizeParam;
            textSizeParam = textType.get_Parameter( BuiltInParameter.TEXT_SIZE );
            if ( null == textSizeParam ) {
                throw new Exception( "parameter 'TEXT_SIZE' is null." );
            }
            // Stored in feet, the same unit as the column widths it is later multiplied into.
            m_TextSize = textSizeParam.AsDouble();
            //--
            Parameter textRateParam;
            textRateParam = textType.get_Parameter( BuiltInParameter.TEXT_WIDTH_SCALE );
            if ( null == textRateParam ) {
                throw new Exception( "parameter 'TEXT_WIDTH_SCALE' is null." );
            }
            m_TextWidthScale = textRateParam.AsDouble();
        }

        /// <summary>
        /// 计算表格的行高和列宽。
        /// </summary>
        private void CalculateTableCellsSize() {
            // The final else, for TCM_NONE, mixes head-based column widths with minimum-height
            // rows.
            if ( m_CellAutoSize == _TagTextComosingMode.TCM_HORIZONTAL_ZOOM ) {
                CalculateTableColumnsWidthByHZoom();
                CalculateTableRowsHeightByHZoom();
            } else if ( m_CellAutoSize == _TagTextComosingMode.TCM_VERTICAL_ZOOM ) {
                CalculateTableColumnsWidthByVZoom();
                CalculateTableRowsHeightByVZoom();
            } else {
                CalculateTableColumnsWidthByVZoom();
                CalculateTableRowsHeightByHZoom();
            }
        }

        /// <summary>
        /// 计算表格的列宽。
        /// 水平自动缩放：先计算出表格的列宽，然后计算行高，再根据文本排列规则自动调整列宽以适应列宽的改变，
        /// 目的是使表格看起来更为美观和整齐。
        /// </summary>
        private void CalculateTableColumnsWidthByHZoom() {
            // First pass: each column starts at the head cell width, and is widened when the
            // column key name would not fit.
            List<TableHeadCell> headCells = m_TableInfos.Head.GetEffectiveRow();
            for ( int ii = 0; ii < headCells.Count; ++ii ) {
                // 表头的宽度可以直接使用来计算
                TableHeadCell headCell = headCells[ii];
                // Width estimate is (characters + HMargin) × glyph height × width factor × 1.2.
                // For example, a 4-character key with HMargin 2 at 3.5 mm and 0.7 gives 6 × 2.94
                // mm = 17.64 mm.
                double width = m_TableInfos.Head.CellWidth( headCells[ii] );
                m_ColumnWidthList.Add( width );

                // 根据标识列文本调整列宽，防止超出边框
                double tmp = (headCell.Key.KeyName.Length + m_TableInfos.HMargin) * m_TextSize * m_TextWidthScale * 1.2;   //--
                if ( tmp > width ) {
                    m_ColumnWidthList[ii] = tmp;
                }
            }
            // 根据body的文字长度调整 m_ColumnWidthList 中的相应列宽
            foreach ( TableBodyRow row in m_TableInfos.Body.BodyData ) {
                // Index yy is used directly into m_ColumnWidthList, so each body row must have no
                // more cells than there are effective head columns, or the indexer throws.
                for ( int yy = 0; yy < row.RowData.Count; ++yy ) {
                    double width = 0;
                    TableBodyCell cell = row.RowData[yy];
                    // Only text cells are measured. Image and symbol cells give width 0 and never
                    // widen a column.
                    if ( TableBodyCell._tagDataType._DT_TEXT == cell.DataType ) {
                        width = (cell.DataValue.Length + m_TableInfos.HMargin) * m_TextSize * m_TextWidthScale * 1.2;           //--
                    }
                    if ( width > m_ColumnWidthList[yy] ) {
                        m_ColumnWidthList[yy] = width;
                    }
                }
            }
            //--
            for ( int ii = 0; ii < m_ColumnWidthList.Count; ++ii ) {
                // Writes the widened widths back into the head, so the later CellWidth and
                // CellPosition calls in DrawTableHeaderByInfos match the body columns.
                m_TableInfos.Head.SetEffectiveRowItemWidthByIndex( ii, m_ColumnWidthList[ii] );
            }
        }

        /// <summary>
        /// 计算表格的行高。
        /// 水平自动缩放：先计算出表格的列宽，然后计算行高，再根据文本排列规则自动调整列宽以适应列宽的改变，
        /// 目的是使表格看起来更为美观和整齐。
        /// </summary>
        private void CalculateTableRowsHeightByHZoom() {
            // 头文件行高
            foreach ( double height in m_TableInfos.Head.GetCellHeightList() ) {
                // Header rows are appended first, which is why body rows start at index
                // Head.RowSize.
                m_RowHeightList.Add( height );
            }

            // 体中每一行高，默认是最小行高，如果有值，则与最小行高进行比较。
            double rowMinHeight = m_CRowMinHeight;
            foreach ( TableBodyRow row in m_TableInfos.Body.BodyData ) {
                // Every text cell sets tmp to the same minimum, so each body row here ends at
                // exactly m_CRowMinHeight whatever its content. In this mode, wide text was
                // already handled by widening columns.
                double height = rowMinHeight;
                for ( int ii = 0; ii < row.RowData.Count; ++ii ) {
                    double tmp = 0;
                    TableBodyCell cell = row.RowData[ii];
                    // 图片和符号类型暂不处理
                    if ( TableBodyCell._tagDataType._DT_IMAGE != cell.DataType 
                        && TableBodyCell._tagDataType._DT_SYMBOL != cell.DataType ) {
                        tmp = rowMinHeight;
                    }
                    if ( tmp > height ) {
                        height = tmp;
                    }
                }
                //--
                m_RowHeightList.Add( height );
            }
        }

        /// <summary>
        /// 计算表格的列宽
        ///     垂直自动缩放：先计算出表格的列宽，然后再根据列宽计算行高，最后再根据行高自动排列文本以适应单元格的大小。
        /// </summary>
        private void CalculateTableColumnsWidthByVZoom() {
            // Column widths are taken unchanged from the head, and long text is instead handled by
            // taller rows.
            List<TableHeadCell> headCells = m_TableInfos.Head.GetEffectiveRow();
            for ( int ii = 0; ii < headCells.Count; ++ii ) {
                m_ColumnWidthList.Add( m_TableInfos.Head.CellWidth( headCells[ii] ) );
            }
        }

        /// <summary>
        /// 计算表格的行高
        ///     垂直自动缩放，先计算出表格的列宽，然后再根据列宽计算行高，最后再根据行高自动排列文本以适应单元格的大小。
        /// </summary>
        private void CalculateTableRowsHeightByVZoom() {
            // 头文件行高
            foreach ( double height in m_TableInfos.Head.GetCellHeightList() ) {
                m_RowHeightList.Add( height );
            }

            // 体中每一行高，默认是最小行高，如果有值，则与最小行高进行比较。
            foreach ( TableBodyRow row in m_TableInfos.Body.BodyData ) {
                double height = m_CRowMinHeight;
                for ( int ii = 0; ii < row.RowData.Count; ++ii ) {
                    // The head's own width list gives the width used to count how many lines a
                    // cell's text will wrap to.
                    double cellWidth = m_TableInfos.Head.GetCellWidthList()[ii];
                    //--
                    double tmp = 0;
                    TableBodyCell cell = row.RowData[ii];
                    // 图片和符号类型暂不处理
                    if ( TableBodyCell._tagDataType._DT_IMAGE != cell.DataType 
                        && TableBodyCell._tagDataType._DT_SYMBOL != cell.DataType ) {
                        int strLen = cell.DataValue.Length;
                        double fontHeight = m_TextSize * m_TextWidthScale;
                        // Lines = ceil(chars × char width / (cell width − HMargin × char width)).
                        // For example, 10 chars at 2.45 mm in a 20 mm cell with HMargin 2: 24.5 /
                        // 15.1 rounds up to 2 lines, giving 3.5 × 1.2 × 2 = 8.4 mm, which beats
                        // the 8 mm minimum.
                        int rowsNum = (int)(Math.Ceiling( (strLen * fontHeight) / (cellWidth - m_TableInfos.HMargin * fontHeight) ));
                        // Each wrapped line takes 1.2 glyph heights. An empty string gives 0
                        // lines, so the row stays at the minimum.
                        tmp = m_TextSize * 1.2 * rowsNum;
                    }
                    if ( tmp > height ) {
                        height = tmp;
                    }
                }
                //--
                m_RowHeightList.Add( height );
            }
        }

        /// <summary>
        /// 绘制表头。
        /// 有单线斜表头和双线斜表头，表格中的单元格有独立的文本属性，表头的绘制之前需要先调
        /// 整单元格的大小和文本的属性
        /// </summary>
        /// <param name="headerData">表头数据</param>
        private void DrawTableHeaderByInfos( List<TableHeadCell> headerData ) {
            // Must run here: DrawTableBody and DrawRightBottomLine depend on m_TableWidth and
            // m_HeaderHeight, which nothing else sets.
            CalculateTableWidth();
            CalculateHeaderHeight();
            foreach ( TableHeadCell headCell in headerData ) {
                double offsetX = 0;
                double offsetY = 0;
                // Offsets come back in paper units, measured right and down from the table's
                // top-left.
                m_TableInfos.Head.CellPosition( headCell, out offsetX, out offsetY );

                double width = m_TableInfos.Head.CellWidth( headCell ) * m_DrawingScale;
                double height = m_TableInfos.Head.CellHeight( headCell ) * m_DrawingScale;
                // Y is negated because rows run downward from the top-left corner.
                XYZ cellLeftTop = m_ptLeftTop + new XYZ( offsetX * m_DrawingScale, -offsetY * m_DrawingScale, 0 );
                // Wraps the head text as a text cell so header and body share DrawCell.
                TableBodyCell cellData = new TableBodyCell( TableBodyCell._tagDataType._DT_TEXT, headCell.Value );
                DrawCell( cellLeftTop, width, height, cellData );
            }
        }

        /// <summary>
        /// 绘制一个单元格
        /// </summary>
        /// <param name="ptLeftTop">左上角坐标</param>
        /// <param name="width">单元格宽度</param>
        /// <param name="height">单元格高度</param>
        /// <param name="cellData">单元格要绘制的数据</param>
        private void DrawCell( XYZ ptLeftTop, double width, double height, TableBodyCell cellData ) {
            // Only the top and left edges are drawn. Neighbouring cells supply the inner right and
            // bottom edges, and DrawRightBottomLine closes the outer ones.
            XYZ rightLine = XYZ.BasisX * width;
            XYZ bottomLine = -XYZ.BasisY * height;
            //--
            DrawModelLine( ptLeftTop, rightLine );
            DrawModelLine( ptLeftTop, bottomLine );
            //--
            if ( TableBodyCell._tagDataType._DT_TEXT == cellData.DataType ) {
                // Image cells fall through both branches, so they draw only their two edges.
                DrawText(ptLeftTop, width, height, cellData.DataValue);
            } else if ( TableBodyCell._tagDataType._DT_SYMBOL == cellData.DataType ) {
                DrawLegendComponent( ptLeftTop, width, height, cellData.DataValue );
            }
        }

        /// <summary>
        /// 绘制表体
        /// </summary>
        private void DrawTableBody() { 
            CalculateBodyHeight();
            //--
            double startX = m_ptLeftTop.X;
            // The body starts directly under the header. Its Z is fixed at 0 rather than taken
            // from m_ptLeftTop.
            double startY = m_ptLeftTop.Y - m_HeaderHeight;
            // Row heights for the body are read from index Head.RowSize onward, past the header
            // entries.
            int startRowIndex = m_TableInfos.Head.RowSize;
            foreach ( TableBodyRow row in m_TableInfos.Body.BodyData ) {
                double startXTmp = startX;
                List<int> colIndexs = new List<int>();
                colIndexs.Add( startRowIndex );
                // The list holds the current row index into m_RowHeightList, and the one passed to
                // CellWidth holds the column index. Each returns one scaled size.
                double rowHeight = CellHeight( colIndexs );
                for ( int ii = 0; ii < row.RowData.Count; ++ii ) {
                    List<int> rowIndexs = new List<int>();
                    rowIndexs.Add( ii );
                    double colWidth = CellWidth( rowIndexs );
                    XYZ cellLeftTop = new XYZ( startXTmp, startY, 0 );
                    DrawCell( cellLeftTop, colWidth, rowHeight, row.RowData[ii] );
                    // Cells are placed left to right by accumulating scaled column widths; then
                    // the row steps down by its height.
                    startXTmp += colWidth;
                }
                startRowIndex += 1;
                startY -= rowHeight;
            }
        }

        /// <summary>
        /// Closes the table outline. Both lines start at the table corner and run along the scaled
        /// total width and the header-plus-body height.
        /// </summary>
        private void DrawRightBottomLine() {
            double width = m_TableWidth;
            double height = m_HeaderHeight + m_BodyHeight;
            double startX = m_ptLeftTop.X;
            double startY = m_ptLeftTop.Y;

            // 绘制底线
            XYZ ptBottom = new XYZ( startX, startY - height, 0 );
            XYZ bottomLineDir = XYZ.BasisX * width;
            DrawModelLine( ptBottom, bottomLineDir );

            // 绘制右侧边线
            XYZ ptRight = new XYZ( startX + width, startY, 0 );
            XYZ rightLineDir = -XYZ.BasisY * height;
            DrawModelLine( ptRight, rightLineDir );
        }

        /// <summary>
        /// 绘制线段
        /// </summary>
        /// <param name="ptStart">线段的起始点</param>
        /// <param name="direction">线段的绘制方向</param>
        private void DrawModelLine( XYZ ptStart, XYZ direction ) {
            XYZ ptEnd = ptStart + direction;
            // Creates a bound line from start to start + direction, so the direction vector also
            // carries the length.
            Line line = m_Revit.Application.Application.Create.NewLine( ptStart, ptEnd, true );
            View view = m_Revit.Application.ActiveUIDocument.ActiveView;
            // Lines are view-specific detail curves in the active view, and only non-null results
            // are collected for grouping.
            DetailCurve detailCurve = m_Revit.Application.ActiveUIDocument.Document.Create.NewDetailCurve( view, line );
            if ( null != detailCurve ) {
                m_SubElementsList.Add( detailCurve.Id );
            }
        }
        /// <summary>
        /// 绘文字。单元格为单行文字，如果文本字符串信息的长度超出单
        /// 元格宽度，则文字会自动缩小以适应单元格宽度。
        /// 适应的原理是，判断根据当前文字类型的字体参数和文字宽度之比，计
        /// 算出文字能够排列的列数，如果文字成列排列后还能占满多余一行，
        /// 则需要将文字打散重新成行排列，并修改文字类型的相关属性。
        /// 文字类型的参数包括字体名称、字体、大小、字体高度（或文字宽度与文字大小之比）。
        /// </summary>
        /// <param name="ptLeftTop">文字框左上角坐标</param>
        /// <param name="width">文字框宽度</param>
        /// <param name="height">文字框高度</param>
        /// <param name="text">要显示的字符串</param>
        private void DrawText( XYZ ptLeftTop, double width, double height, string text ) {
            // Empty text creates nothing. Null text would throw at CompareTo.
            if ( 0 == text.CompareTo( "" ) ) {
                return;
            }

            if ( _TagTextComosingMode.TCM_NONE == m_CellAutoSize ) {
                // TCM_NONE branch: the composing kit returns a new glyph height, width factor and
                // line list that fit the box. A matching text type is then found or created.
                StringComposingKit compose = new StringComposingKit( text, width, height );
                //--
                double newFontHeight = 0;
                double newFontRate = 0;
                List<string> textList = new List<string>();
                compose.ComosingHorizontalAndVertical( ref newFontHeight, ref newFontRate, ref textList );
                //--
                newFontHeight = newFontHeight * 0.85;   //因为缩放比例为1.2，所以缩小一下
                // Height is divided by the view scale because text types are sized on paper. A
                // null result keeps the document's default type on the note.
                TextNoteType textType = GetTextNoteType( newFontHeight / m_DrawingScale, newFontRate );
                double offsetY = height / textList.Count;
                for ( int ii = 0; ii < textList.Count; ++ii ) {
                    string textTmp = textList[ii];
                    // Lines split the cell height evenly, each centred in its slot. For example,
                    // height 10 with 2 lines puts them at 2.5 and 7.5 below the top.
                    double startY = ptLeftTop.Y - (ii + 0.5) * offsetY;
                    XYZ textPt = new XYZ( ptLeftTop.X + width / 2, startY, 0 );
                    // Note box width is the character count plus two characters of slack, times
                    // the character width.
                    double textWidth = newFontHeight * newFontRate * ( textTmp.Length + 2 );

                    // Anchored at the horizontal centre with bottom and centre alignment, oriented
                    // along the view's X and Y axes.
                    TextNote textNote = m_Revit.Application.ActiveUIDocument.Document.Create.NewTextNote( m_Revit.Application.ActiveUIDocument.ActiveView, textPt, new XYZ( 1, 0, 0 ), new XYZ( 0, 1, 0 ), textWidth, TextAlignFlags.TEF_ALIGN_BOTTOM | TextAlignFlags.TEF_ALIGN_CENTER, textTmp );
                    if ( null != textNote ) {
                        //--
                        if ( null != textType ) {
                            textNote.TextNoteType = textType;
                        }
                        //--
                        m_SubElementsList.Add( textNote.Id );
                    }
                }
            } else if ( _TagTextComosingMode.TCM_VERTICAL_ZOOM == m_CellAutoSize ) {
                StringComposingKit compose = new StringComposingKit( text, width, height );
                List<string> textList = new List<string>();
                // Glyph height is passed at model size (times the view scale), matching the scaled
                // cell width and height the composing kit was given.
                compose.ComosingVertical( m_TextSize * m_DrawingScale, m_TextWidthScale, m_TableInfos.HMargin, ref textList );
                //--
                double offsetY = height / textList.Count;
                for ( int ii = 0; ii < textList.Count; ++ii ) {
                    string textTmp = textList[ii];
                    double startY = ptLeftTop.Y - (ii + 0.5) * offsetY;
                    XYZ textPt = new XYZ( ptLeftTop.X + width / 2, startY, 0 );
                    double textWidth = m_TextSize * m_TextWidthScale * (textTmp.Length + 2);

                    TextNote textNote = m_Revit.Application.ActiveUIDocument.Document.Create.NewTextNote( m_Revit.Application.ActiveUIDocument.ActiveView, textPt, new XYZ( 1, 0, 0 ), new XYZ( 0, 1, 0 ), textWidth, TextAlignFlags.TEF_ALIGN_BOTTOM | TextAlignFlags.TEF_ALIGN_CENTER, textTmp );
                    if ( null != textNote ) {
                        //--
                        if( null != m_TextNoteType ) {
                            textNote.TextNoteType = m_TextNoteType;
                        }
                        //--
                        m_SubElementsList.Add( textNote.Id );
                    }
                }
            } else {
                //-- 单行文字排版
                string textTmp = text;
                XYZ textPt = new XYZ( ptLeftTop.X + width / 2, ptLeftTop.Y - height / 2, 0 );
                double textWidth = m_TextSize * m_TextWidthScale * ( textTmp.Length + 2 );

                TextNote textNote = m_Revit.Application.ActiveUIDocument.Document.Create.NewTextNote( m_Revit.Application.ActiveUIDocument.ActiveView, textPt, new XYZ( 1, 0, 0 ), new XYZ( 0, 1, 0 ), textWidth, TextAlignFlags.TEF_ALIGN_BOTTOM | TextAlignFlags.TEF_ALIGN_CENTER, textTmp );
                if ( null != textNote ) {
                    if ( null != m_TextNoteType ) {
                        textNote.TextNoteType = m_TextNoteType;
                    }
                    m_SubElementsList.Add( textNote.Id );
                }
            }
        }

        /// <summary>
        /// Looks up an annotation symbol type by exact name among all family symbols in the
        /// document, and places it at the cell centre. An unknown name places nothing.
        /// </summary>
        private void DrawLegendComponent( XYZ ptLeftTop, double width, double height, string symbolTypeName ) {
            AnnotationSymbolType symbolType = null;
            FilteredElementCollector famSymbolCollector = new FilteredElementCollector( m_Revit.Application.ActiveUIDocument.Document );
            IList<Element> ltFamSymbol = famSymbolCollector.OfClass( typeof( FamilySymbol ) ).ToElements();
            foreach ( Element ele in ltFamSymbol ) { 
                AnnotationSymbolType curType = ele as AnnotationSymbolType;
                if ( null != curType && curType.Name.CompareTo( symbolTypeName ) == 0 ) {
                    symbolType = curType;
                    break;
                }
            }
            if ( null == symbolType ) {
                return;
            }

            XYZ centerPoint = new XYZ( ptLeftTop.X + width / 2, ptLeftTop.Y - height / 2, 0 );
            View view = m_Revit.Application.ActiveUIDocument.ActiveView;
            AnnotationSymbol newSymbol = Assist.RevitVersionFuncs.NewAnnotationSymbol( m_Revit.Application.ActiveUIDocument.Document, centerPoint, symbolType, view );
            if ( null != newSymbol ) {
                m_SubElementsList.Add( newSymbol.Id );
            }
        }

        /// <summary>
        /// 获取当前的文字类型，没有则新建一个文字类型
        /// </summary>
        /// <param name="fontHeight"></param>
        /// <param name="fontRate"></param>
        private TextNoteType GetTextNoteType( double fontHeight, double fontRate ) {
            // 文字类型名称的前缀
            string txtNoteTypePrefix = "";
            // Requires m_TextNoteType to be set. The prefix is the part of its name before the
            // first space, or a fixed default prefix when the name has no space.
            string txtNoteTypeName = m_TextNoteType.Name;
            int index = txtNoteTypeName.IndexOf( " " );
            if ( index < 0 ) {
                txtNoteTypePrefix = "宋体";
            } else {
                txtNoteTypePrefix = txtNoteTypeName.Substring( 0, index );
            }

            TextNoteType similarNoteType = null;

            // 字体的绝对差值最小的类型。
            double curDistance = 1000;

            FilteredElementCollector collector = new FilteredElementCollector( m_Revit.Application.ActiveUIDocument.Document );
            ICollection<Element> elementCol = collector.OfClass( typeof( TextNoteType ) ).ToElements();
            foreach(Element ele in elementCol) {
                TextNoteType noteType = ele as TextNoteType;
                if ( null == noteType ) {
                    continue;
                }

                // Only types whose name contains the prefix are considered.
                int ret = noteType.Name.IndexOf( txtNoteTypePrefix );
                if( ret < 0 ) {
                    continue;
                }

                Parameter fontHeightParam = noteType.get_Parameter( BuiltInParameter.TEXT_SIZE );
                if( null == fontHeightParam ) {
                    continue;
                }
                double tmpFontHeight = fontHeightParam.AsDouble();

                Parameter fontRateParam = noteType.get_Parameter( BuiltInParameter.TEXT_WIDTH_SCALE );
                if( null == fontRateParam ) {
                    continue;
                }
                double tmpFontRate = fontRateParam.AsDouble();

                // 如果文字和字体系数都相等，则表示这就是要找的文字类型。
                if( true == GeoUtil.IsEqual( fontHeight, tmpFontHeight, 0.001 ) 
                    && true == GeoUtil.IsEqual( fontRate, tmpFontRate, 0.001 ) ) { 
                    return noteType;
                }

                // Otherwise the candidate closest in height alone is kept. Any height difference
                // under 1000 ft qualifies.
                double distance = Math.Abs( fontHeight - tmpFontHeight );
                if ( distance < curDistance ) {
                    curDistance = distance;
                    similarNoteType = noteType;
                }
            }

            // No candidate at all means the caller keeps its current type.
            if( null == similarNoteType ) {
                return null;
            }

            // The name is the prefix plus the height in mm to two decimals; for example, 0.01 ft
            // gives "prefix 3.05mm". The duplicate then has its size and width factor set exactly.
            string newTypeName = txtNoteTypePrefix + " " + Assist.AssistFunc.feetToMM( fontHeight ).ToString("F2") + "mm";
            TextNoteType newType = similarNoteType.Duplicate( newTypeName ) as TextNoteType;
            newType.get_Parameter( BuiltInParameter.TEXT_SIZE ).Set( fontHeight );
            newType.get_Parameter( BuiltInParameter.TEXT_WIDTH_SCALE ).Set( fontRate );
            return newType;
        }

        private Group CreateGroup() {
            ElementSet elementSet = new ElementSet();
            // Ids are resolved back to elements through a helper so the element set can be passed
            // to group creation.
            foreach( ElementId id in m_SubElementsList ) {
                Element ele = Assist.RevitVersionFuncs.GetElement( m_Revit.Application.ActiveUIDocument.Document, id );
                elementSet.Insert( ele );
            }

            try { 
                Group group = null;
                if ( elementSet.Size > 0 ) {
                    group = Assist.RevitVersionFuncs.NewGroup( m_Revit.Application.ActiveUIDocument.Document, elementSet );
                }
                // With an empty set the group stays null, so this access throws and the catch
                // returns null.
                group.GroupType.Name = "TableGroup";
                return group;
            } catch ( Exception ) {
                return null;
            }
        }

        /// <summary>
        /// 更新窗体视图为元素的大小并居中
        /// </summary>
        /// <param name="ele">元素</param>
        private void ZoomElement( Element ele ) {
            UIDocument uiDoc = m_Revit.Application.ActiveUIDocument;
            //-- 获取当前绘图窗口
            UIView activeUIView = null;
            // The zoom needs the UIView matching the active view. If none is open, the method
            // returns without zooming.
            IList<UIView> uiViews = uiDoc.GetOpenUIViews();
            foreach ( UIView uiView in uiViews ) {
                if ( uiView.ViewId.Equals( uiDoc.ActiveView.Id ) ) {
                    activeUIView = uiView;
                    break;
                }
            }

            if ( null == activeUIView ) {
                return;
            }
            //--
            BoundingBoxXYZ ele_box = ele.get_BoundingBox( uiDoc.ActiveView );
            if ( null == ele_box ) {
                return;
            }
            const double scale = 0.1;

            XYZ minPoint = ele_box.Min;
            XYZ maxPoint = ele_box.Max;
            //--
            XYZ tmp1 = (minPoint - maxPoint).Normalize();
            XYZ tmp2 = -tmp1;
            double dis = (minPoint - maxPoint).GetLength();
            minPoint = minPoint + tmp1 * dis * scale;
            maxPoint = maxPoint + tmp2 * dis * scale;

            activeUIView.ZoomAndCenterRectangle( minPoint, maxPoint );
        }

        /// <summary>
        /// 计算某几列单元格左边界到最左边单元格左边界的距离
        /// </summary>
        /// <param name="cellColumnRangStart">列范围起始索引</param>
        private double CellLeft(int cellColumnRangStart) {
            double left = 0;
            for ( int ii = 0; ii < cellColumnRangStart; ++ii ) {
                left += m_ColumnWidthList[ii] * m_DrawingScale;
            }
            return left;
        }

        /// <summary>
        /// 计算某几行单元格上边界到最上边单元格上边界的距离
        /// </summary>
        /// <param name="cellRowRangStart">行范围起始索引</param>
        private double CellTop(int cellRowRangStart) {
            double top = 0;
            for ( int ii = 0; ii < cellRowRangStart; ++ii ) {
                top += m_RowHeightList[ii] * m_DrawingScale;
            }
            return top;
        }

        /// <summary>
        /// 计算某几列的单元格的宽度之和，这个宽度为右边界离左边界（这几列单元格的左边界）的距离。
        /// </summary>
        /// <param name="cellColumnRang">列范围，例如从第1列到第3列</param>
        private double CellWidth( List<int> cellColumnRang ) {
            double width = 0;
            foreach ( int index in cellColumnRang ) {
                width += m_ColumnWidthList[index] * m_DrawingScale;
            }
            return width;
        }

        /// <summary>
        /// 计算某几行的单元格的高度之和，这个高度为下边界离上边界(这几行单元格的上边界)的距离。
        /// </summary>
        /// <param name="cellRowRang">行范围</param>
        private double CellHeight(List<int> cellRowRang ) {
            double height = 0;
            foreach ( int index in cellRowRang ) {
                height += m_RowHeightList[index] * m_DrawingScale;
            }
            return height;
        }

        /// <summary>
        /// Adds up the scaled widths of all columns. It is called before the header is drawn, so
        /// the outline uses the widths after any widening.
        /// </summary>
        private void CalculateTableWidth() {
            m_TableWidth = 0;
            foreach ( double colWidth in m_ColumnWidthList ) {
                m_TableWidth += colWidth * m_DrawingScale;
            }
        }

        /// <summary>
        /// Only the first Head.RowSize heights count, which assumes GetCellHeightList returned
        /// exactly that many header rows.
        /// </summary>
        private void CalculateHeaderHeight() {
            m_HeaderHeight = 0;
            int rowSize = m_TableInfos.Head.RowSize;
            for ( int ii = 0; ii < rowSize; ++ii ) {
                m_HeaderHeight += m_RowHeightList[ii] * m_DrawingScale;
            }
        }

        private void CalculateBodyHeight() {
            m_BodyHeight = 0;
            // Everything after the header entries is a body row, so this sums exactly the rows
            // DrawTableBody steps through.
            for ( int ii = m_TableInfos.Head.RowSize; ii < m_RowHeightList.Count; ++ii ) {
                m_BodyHeight += m_RowHeightList[ii] * m_DrawingScale;
            }
        }
    }
}
