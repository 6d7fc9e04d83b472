/*
 * Lets the user view and edit the piping and mechanical (duct) system types of a Revit document in
 * one grid, filter the rows by discipline, and keep named style sets in an XML file. Load puts the
 * piping types in the grid first and the mechanical types after them. Each grid row has a matching
 * entry at the same index in the static structList, and the snapshot structListMOren holds copies
 * of those entries. Picking a style in listBox1 rebuilds the grid and structList from the snapshot
 * and then lays the style's values over them. OK writes the rows back to the types by position,
 * creates types for any extra rows, rewrites the XML, and then clears the static lists.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.DB.Mechanical;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms.VisualStyles;
using WelviVio.HVAC;
using Autodesk.Revit.UI;
using System.Linq;
namespace WelviVio.HVAC
{
    public partial class SystemTypeManageForm : Form
    {
        /// <summary>
        /// Revit document whose system types are read, changed, created and deleted here, and in
        /// which line patterns are looked up by name.
        /// </summary>
        private Autodesk.Revit.DB.Document doc;
        /// <summary>
        /// The constructor replaces this with the caller's list. The list's order fixes grid rows 0
        /// to Count-1, and buttonDelete removes entries from the caller's own list object.
        /// </summary>
        List<Autodesk.Revit.DB.Plumbing.PipingSystemType> listPipingSystemType = new List<PipingSystemType>();
        /// <summary>
        /// Mechanical types fill the grid rows after the piping rows, so grid row i maps to
        /// listMechanicalSystemType[i - listPipingSystemType.Count].
        /// </summary>
        List<Autodesk.Revit.DB.Mechanical.MechanicalSystemType> listMechanicalSystemType = new List<MechanicalSystemType>();
        /// <summary>
        /// Holds one entry per grid row, in grid order. It is static, so Load, OK, Cancel and
        /// FormClosed all clear it.
        /// </summary>
        public static List<systemTypeStruct> structList = new List<systemTypeStruct>();//所有的系统类型

        /// <summary>
        /// Style records read from the XML file. Each record has a style name and five arrays of
        /// entries, one array per discipline.
        /// </summary>
        public static List<bigStruct> bigList = new List<bigStruct>();//所有的记录
        /// <summary>
        /// Kept equal to the text selected in listBoxSystemManage and handed to the new-system
        /// dialog.
        /// </summary>
        string nowSelectedSystemCLass = "所有专业分类";
        List<Autodesk.Revit.DB.LinePatternElement> linePattern = new List<LinePatternElement>();
        /// <summary>
        /// Copies of the entries as they were loaded from the document. Every style switch rebuilds
        /// the grid from this list, so its rows must stay aligned with the loaded types.
        /// </summary>
        public static List<systemTypeStruct> structListMOren = new List<systemTypeStruct>();//记录管道系统默认值
        /// <summary>
        /// Load reads this file, getSystemClass reads it, and OK rewrites it. The export method
        /// declares a local with the same name, so an export never touches this file.
        /// </summary>
        public static string path = Path.Combine(WelviVio.LIB.Product.DataLocation, @"User\HYPipingSystemTypeSetInfo.xml");

        private UIApplication app;
        /// <summary>
        /// Stays false while code fills the grid, so CellValidating and CellValueChanged do nothing
        /// during a fill. The listBox1 handler resets it to false and sets it back to true when it
        /// finishes.
        /// </summary>
        private bool isValid = false;//控制控件初始化事件触发
        /// <summary>
        /// Compared with "风系统", "水系统", "给排水系统" and "消防系统" to choose which discipline is selected
        /// first. Any other value leaves the discipline selection as it is.
        /// </summary>
        string type = "";//区分风水
        /// <summary>
        /// Static name of the style shown last. Load resets it to the default style, so the first
        /// style selection of each opening replaces the default style's entry in bigList.
        /// </summary>
        public static string systemFirstStyle = "默认样式";//设定默认值
        public bool isMoveNextItem = false;
        #region 构造函数，窗口加载事件
        /// <summary>
        /// Takes both type lists by reference, together with the document and the system-kind
        /// string. It only builds the controls and sets the button images; Load fills the grid.
        /// </summary>
        public SystemTypeManageForm(List<Autodesk.Revit.DB.Plumbing.PipingSystemType> listPipingSystemType, List<Autodesk.Revit.DB.Mechanical.MechanicalSystemType> listMechanicalSystemType, Document doc, UIApplication app, string type)
        {
            // Must run first, because it creates the buttons that get their images below.
            InitializeComponent();
            this.listPipingSystemType = listPipingSystemType;
            this.listMechanicalSystemType = listMechanicalSystemType;
            this.doc = doc;
            this.app = app;
            this.type = type;
            
            button1.Image = WelviVio.LIB.Resources.AddNew16;
            button2.Image = WelviVio.LIB.Resources.modify16;
            button3.Image = WelviVio.LIB.Resources.delete16;
            this.CenterToScreen();
        }
        private void SystemTypeManageForm_Load(object sender, EventArgs e)
        {
            // The handlers compare these items by their text, not by index. "所有专业分类" means no
            // discipline filter.
            listBoxSystemManage.Items.Add("所有专业分类");
            listBoxSystemManage.Items.Add("空调风系统");
            listBoxSystemManage.Items.Add("空调水系统");
            listBoxSystemManage.Items.Add("采暖系统");
            listBoxSystemManage.Items.Add("消防系统");
            listBoxSystemManage.Items.Add("给排水系统");
            // Sets the column order: 0 is the name, 1 the abbreviation, 2 the color, 3 the line
            // pattern and 4 the line weight. Every Cells[n] access in this class depends on that
            // order.
            DataGridViewTextBoxColumn textBoxColumn = new DataGridViewTextBoxColumn();
            textBoxColumn.HeaderText = "系统名称";
            textBoxColumn.Width = 100;
            textBoxColumn.SortMode = DataGridViewColumnSortMode.NotSortable;//禁止排序
            dataGridView1.Columns.AddRange(textBoxColumn);
            DataGridViewTextBoxColumn textBoxColumn1 = new DataGridViewTextBoxColumn();
            textBoxColumn1.HeaderText = "缩写";
            textBoxColumn1.Width = 60;
            textBoxColumn1.SortMode = DataGridViewColumnSortMode.NotSortable;
            dataGridView1.Columns.AddRange(textBoxColumn1);
            // Cells in this column hold System.Drawing.Color values, and drawPipe, drawDuct and
            // CellValueChanged cast them back to Color.
            WelviVio.Public.Forms.ColorPickerColumn clCol = new WelviVio.Public.Forms.ColorPickerColumn();//上色
            clCol.HeaderText = "颜色";
            clCol.Width = 100;
            clCol.SortMode = DataGridViewColumnSortMode.NotSortable;
            dataGridView1.Columns.AddRange(clCol);
            DataGridViewComboBoxColumn colLineptrn = new DataGridViewComboBoxColumn();
            colLineptrn.HeaderText = "线型";
            colLineptrn.Width = 100;
            colLineptrn.SortMode = DataGridViewColumnSortMode.NotSortable;
            dataGridView1.Columns.AddRange(colLineptrn);//---------------------------下拉菜单
            colLineptrn.FlatStyle = FlatStyle.Popup;
            DataGridViewComboBoxColumn colLinetdh = new DataGridViewComboBoxColumn();
            colLinetdh.HeaderText = "线宽";
            colLinetdh.Width = 50;
            colLinetdh.SortMode = DataGridViewColumnSortMode.NotSortable;
            dataGridView1.Columns.AddRange(colLinetdh);
            colLinetdh.FlatStyle = FlatStyle.Popup;
            // Combo cells only accept values from their items list, and a value outside it makes
            // the grid raise its DataError event. So every pattern name a row can carry should
            // come from this document's patterns, or be "无".
            List<LinePatternElement> listline = SystemManageHelper.Get_LinePatternElement(doc);

            foreach (LinePatternElement li in listline)
            {
                colLineptrn.Items.AddRange(new object[] { li.Name });
            }
            // "无" stands for no pattern. When OK writes the rows back, it turns "无" into
            // ElementId.InvalidElementId.
            colLineptrn.Items.Add("无");
            // Adds the weights "1" through "16" as strings, followed by "无", so values in column 4
            // are strings that int.Parse can read back.
            for (int i = 1; i < 17; i++)
            {
                colLinetdh.Items.Add(i.ToString());
            }
            colLinetdh.Items.Add("无");

            dataGridView1.RowTemplate.Height = 22;
            dataGridView1.RowHeadersWidth = 30;

            // The lists are static and can still hold data from an earlier opening, so they are
            // emptied before the grid is filled. Resetting systemFirstStyle makes the first style
            // switch save under "默认样式".
            structList.Clear();
            bigList.Clear();
            structListMOren.Clear();
            systemFirstStyle = "默认样式";
            #region 管道属性绑定数据
            // Each piping type adds one grid row and one structList entry at the same index, which
            // keeps the two aligned.
            for (int i = 0; i < listPipingSystemType.Count; i++)
            {
                // Writes the default abbreviation into the type when it has none, before the row
                // reads that parameter, so the row shows the new value.
                SetPipingSystemSimple(listPipingSystemType[i]);//设置简写
                object[] ob = new object[]{listPipingSystemType[i].Name,
                    listPipingSystemType[i].get_Parameter(BuiltInParameter.RBS_SYSTEM_ABBREVIATION_PARAM).AsString(),
                    SystemManageHelper.getXMLDataColor(SystemManageHelper.getRGB(listPipingSystemType[i])), 
                    SystemManageHelper.getLinePattern(listPipingSystemType[i],doc), 
                    SystemManageHelper.getLineWeight(listPipingSystemType[i])};
                dataGridView1.Rows.Add(ob);
                systemTypeStruct st = new systemTypeStruct();
                st.PipingSystemType = listPipingSystemType[i].Name;
                st.PipingSystemTypeAbb = listPipingSystemType[i].get_Parameter(BuiltInParameter.RBS_SYSTEM_ABBREVIATION_PARAM).AsString();
                // Stores the classification enum as its name string. OK later turns that string
                // back into a MEPSystemClassification with Enum.Parse.
                st.PipeSystemType = listPipingSystemType[i].SystemClassification.ToString();

                st.Color = SystemManageHelper.getRGB(listPipingSystemType[i]);
                st.LinePattern = SystemManageHelper.getLinePattern(listPipingSystemType[i], doc);
                st.LineWeight = SystemManageHelper.getLineWeight(listPipingSystemType[i]);
                // Finds the discipline by turning the type name into its Chinese name, which
                // getSystemClass then looks up in the default style. If nothing matches, the class
                // is "", and the row then appears only under "所有专业分类".
                st.SystemClass = getSystemClass(AssistSystemType.GetPipeSystemTypeCH(listPipingSystemType[i].Name));
                structList.Add(st);
            }
            #endregion
            #region 风管属性绑定数据
            // Same steps as the piping loop. These rows follow the piping rows, which is what the
            // index arithmetic in OK and Delete relies on.
            for (int i = 0; i < listMechanicalSystemType.Count; i++)
            {
                SetMechanicalSystemSimple(listMechanicalSystemType[i]);//设置简称
                object[] ob = new object[]{listMechanicalSystemType[i].Name,
                    listMechanicalSystemType[i].get_Parameter(BuiltInParameter.RBS_SYSTEM_ABBREVIATION_PARAM).AsString(),
                    SystemManageHelper.getXMLDataColor(SystemManageHelper.getRGB(listMechanicalSystemType[i])), 
                    SystemManageHelper.getLinePattern(listMechanicalSystemType[i],doc), 
                    SystemManageHelper.getLineWeight(listMechanicalSystemType[i])};
                dataGridView1.Rows.Add(ob);
                systemTypeStruct st = new systemTypeStruct();
                st.PipingSystemType = listMechanicalSystemType[i].Name;
                st.PipingSystemTypeAbb = listMechanicalSystemType[i].get_Parameter(BuiltInParameter.RBS_SYSTEM_ABBREVIATION_PARAM).AsString();
                st.PipeSystemType = listMechanicalSystemType[i].SystemClassification.ToString();

                st.Color = SystemManageHelper.getRGB(listMechanicalSystemType[i]);
                st.LinePattern = SystemManageHelper.getLinePattern(listMechanicalSystemType[i], doc);
                st.LineWeight = SystemManageHelper.getLineWeight(listMechanicalSystemType[i]);
                st.SystemClass = getSystemClass(AssistSystemType.GetDuctSystemTypeCH(listMechanicalSystemType[i].Name));
                structList.Add(st);
            }
            #endregion
            #region 默认值保障区
            //给下面的类的统一赋值，以防内存共用
            foreach (systemTypeStruct sy in structList)
            {
                // Copies each field into a new object, so later writes to structList entries, from
                // cell edits or style overlays, leave the snapshot unchanged.
                systemTypeStruct sts = new systemTypeStruct();
                sts.PipingSystemType = sy.PipingSystemType;
                sts.PipingSystemTypeAbb = sy.PipingSystemTypeAbb;
                sts.PipeSystemType = sy.PipeSystemType;
                sts.Color = sy.Color;
                sts.LinePattern = sy.LinePattern;
                sts.LineWeight = sy.LineWeight;
                sts.SystemClass = sy.SystemClass;
                structListMOren.Add(sts);
            }
            #endregion

            #region 获取默认样式并绑定三个listbox
            // When the file exists, bigList is replaced by its records. listBox1 lists "默认样式"
            // first and then every other style once, skipping a record named "默认样式" so it does not
            // appear twice.
            if (File.Exists(path))
            {
                bigList = XML.readBig(path, "systemTypeManage");
                listBox1.Items.Add("默认样式");
                foreach (bigStruct item in bigList)
                {
                    if (item.style != "默认样式")
                    {
                        listBox1.Items.Add(item.style);
                    }
                }
            }
            else
            {
                // When the file is missing, bigList stays empty. Style switches then change
                // nothing, and OK writes no style records.
                MessageBox.Show("记录信息被删除！");
            }
            // Raises listBox1_SelectedIndexChanged right away. That handler rebuilds the grid from
            // the default style, sets isValid to true and picks a discipline, all before the lines
            // below run.
            listBox1.SelectedItem = "默认样式";
            // Setting SelectedItem raises listBoxSystemManage_SelectedIndexChanged, which hides
            // the rows of every other discipline.
            if (type == "风系统")
            {
                listBoxSystemManage.SelectedItem = "空调风系统";
            }
            else if (type == "水系统")
            {
                listBoxSystemManage.SelectedItem = "空调水系统";
            }
            else if (type == "给排水系统")
            {
                listBoxSystemManage.SelectedItem = "给排水系统";
            }
            else if (type == "消防系统")
            {
                listBoxSystemManage.SelectedItem = "消防系统";
            }
            
            #endregion

            // From here on, user edits are checked and copied into structList.
            isValid = true;
        }
        #endregion

        #region 根据linePatternName获得对应的线型Id
        /// <summary>
        /// Looks the pattern up by name in doc and returns its element Id.
        /// </summary>
        private ElementId getLinePatternIdUseName(string name)
        {
            LinePatternElement li = LinePatternElement.GetLinePatternElementByName(doc, name);
            return li.Id;
        }
        #endregion

        #region 系统类型按钮事件

        #region 设置对象缩写名
        /// <summary>
        /// Sets an abbreviation only when the parameter holds exactly "". For example, a type named
        /// "送风" with an empty abbreviation gets "SF". Names outside the three listed leave ab as
        /// "", so writing it changes nothing.
        /// </summary>
        public static void SetMechanicalSystemSimple(MechanicalSystemType mst)
        {
            string ab = "";
            if (mst.Name == "送风")
            {
                ab = "SF";
            }
            else if (mst.Name == "回风")
            {
                ab = "HF";
            }
            else if (mst.Name == "排风")
            {
                ab = "PF";
            }
            Parameter pm = mst.get_Parameter(BuiltInParameter.RBS_SYSTEM_ABBREVIATION_PARAM);
            if (pm.AsString() == "")
            {
                pm.Set(ab);
            }

        }
        /// <summary>
        /// The ifs are separate, but each compares the name for equality, so at most one of them
        /// matches. Like the mechanical version, it writes only when the current abbreviation is
        /// "".
        /// </summary>
        public static void SetPipingSystemSimple(PipingSystemType pst)
        {
            string ab = "";
            if (pst.Name == "循环供水")
            {
                ab = "XHGS";
            }
            if (pst.Name == "循环回水")
            {
                ab = "XHHS";
            }
            if (pst.Name == "家用冷水")
            {
                ab = "JYLS";
            }
            if (pst.Name == "家用热水")
            {
                ab = "JYRS";
            }
            if (pst.Name == "湿式消防系统")
            {
                ab = "SSXF";
            }
            if (pst.Name == "预作用消防系统")
            {
                ab = "YZYXFXT";
            }
            if (pst.Name == "其他消防系统")
            {
                ab = "QTXFXT";
            }
            if (pst.Name == "其他")
            {
                ab = "QT";
            }
            if (pst.Name == "干式消防系统")
            {
                ab = "GSXF";
            }
            if (pst.Name == "卫生设备")
            {
                ab = "WSSB";
            }
            if (pst.Name == "通风孔")
            {
                ab = "TFK";
            }
            Parameter pm = pst.get_Parameter(BuiltInParameter.RBS_SYSTEM_ABBREVIATION_PARAM);
            if (pm.AsString() == "")
            {
                pm.Set(ab);
            }

        }
        #endregion
        #region 按钮事件
        /// <summary>
        /// Reads the five discipline arrays of the "默认样式" style from the XML file and returns the
        /// SystemClass of the last entry whose name matches exactly, or "" if none does. Load calls
        /// it once per type, so the file is read five times per type.
        /// </summary>
        private string getSystemClass(string pipingSystemType)
        {
            string systemClassName = "";
            systemTypeStruct[] aa = XML.readstruct(path, "systemTypeManage", "默认样式", "空调风系统");
            systemTypeStruct[] bb = XML.readstruct(path, "systemTypeManage", "默认样式", "空调水系统");
            systemTypeStruct[] cc = XML.readstruct(path, "systemTypeManage", "默认样式", "给排水系统");
            systemTypeStruct[] dd = XML.readstruct(path, "systemTypeManage", "默认样式", "采暖系统");
            systemTypeStruct[] ee = XML.readstruct(path, "systemTypeManage", "默认样式", "消防系统");
            List<systemTypeStruct> allList = new List<systemTypeStruct>();
            allList.AddRange(aa);
            allList.AddRange(bb);
            allList.AddRange(cc);
            allList.AddRange(dd);
            allList.AddRange(ee);
            foreach (systemTypeStruct sy in allList)
            {
                if (sy.PipingSystemType == pipingSystemType)
                {
                    systemClassName = sy.SystemClass;
                }
            }
            return systemClassName;
        }
        /// <summary>
        /// 导入按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonInput_Click(object sender, EventArgs e)
        {
            // Merges the styles from the chosen file into bigList. Records named "默认样式" are
            // skipped, and a name that is already in use gets "(新)" appended. For example,
            // importing "A" when "A" exists adds "A(新)".
            OpenFileDialog openFile = new OpenFileDialog();
            DialogResult dr = openFile.ShowDialog();
            if (dr == DialogResult.OK)
            {
                try
                {
                    List<bigStruct> newInputList = new List<bigStruct>();
                    // Any exception while reading or merging falls to the catch below and shows a
                    // message.
                    newInputList = XML.readBig(openFile.FileName, "systemTypeManage");
                    // Names are collected before the merge, so the "(新)" check compares only
                    // against styles that were present before this import.
                    List<string> oldBigListName = new List<string>();
                    foreach (bigStruct bsOld in bigList)
                    {
                        oldBigListName.Add(bsOld.style);
                    }
                    foreach (bigStruct newStyle in newInputList)
                    {
                        if ((newStyle.style != "默认样式") && (!oldBigListName.Contains(newStyle.style)))
                        {
                            bigList.Add(newStyle);
                        }
                        if ((newStyle.style != "默认样式") && (oldBigListName.Contains(newStyle.style)))
                        {
                            // Renames the imported record object itself before adding it.
                            newStyle.style = newStyle.style + "(新)";
                            bigList.Add(newStyle);
                        }
                    }
                    // Clearing the items also clears the selection, so selecting "默认样式" again does
                    // raise the style handler and rebuilds the grid.
                    listBox1.Items.Clear();
                    listBox1.Items.Add("默认样式");
                    foreach (bigStruct item in bigList)
                    {
                        if (item.style != "默认样式")
                        {
                            listBox1.Items.Add(item.style);
                        }
                    }
                    listBox1.SelectedItem = "默认样式";
                }
                catch
                {
                    MessageBox.Show("请导入正确的数据文件！");
                }

            }
            // Runs even when the dialog is cancelled or the import fails, and shows every row
            // again.
            listBoxSystemManage.SelectedItem = "所有专业分类";
        }
        /// <summary>
        /// 导出按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonOutput_Click(object sender, EventArgs e)
        {
            // Delegates to SaveFileDialog.
            SaveFileDialog();//要从xml文件中全部读取到内存中，更改后重新保存XML文件

        }
        /// <summary>
        /// 导出Xml按钮
        /// </summary>
        private void SaveFileDialog()
        {
            // Copies the current structList into the selected style's record, split by SystemClass
            // into the five arrays, and then writes every record in bigList to the chosen file.
            // Rows whose SystemClass matches none of the five disciplines are left out of the
            // file.
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = " xml files(*.xml)|*.xml|All files(*.*)|*.*";
            saveFileDialog.FilterIndex = 1;
            saveFileDialog.RestoreDirectory = true;
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                string path = saveFileDialog.FileName.ToString();

                foreach (bigStruct bs in bigList)
                {
                    if (bs.style == listBox1.SelectedItem.ToString())
                    {
                        IEnumerable<systemTypeStruct> list空调风系统 = structList.Where(c => c.SystemClass == "空调风系统");
                        bs.HVACDuctsystemStruct = list空调风系统.ToArray();
                        IEnumerable<systemTypeStruct> list空调水系统 = structList.Where(c => c.SystemClass == "空调水系统");
                        bs.HVACWatersystemStruct = list空调水系统.ToArray();
                        IEnumerable<systemTypeStruct> list给排水系统 = structList.Where(c => c.SystemClass == "给排水系统");
                        bs.WatersystemStruct = list给排水系统.ToArray();
                        IEnumerable<systemTypeStruct> list采暖系统 = structList.Where(c => c.SystemClass == "采暖系统");
                        bs.CNsystemStruct = list采暖系统.ToArray();
                        IEnumerable<systemTypeStruct> list消防系统 = structList.Where(c => c.SystemClass == "消防系统");
                        bs.FiresystemStruct = list消防系统.ToArray();

                    }
                }
                // Uses the same creat, deleteNext and writeInfoToXML order as buttonOK_Click: one
                // write per style, each with its five arrays joined in a fixed order.
                XML.creat(path, "systemTypeManage");
                XML.deleteNext(path, "systemTypeManage");
                foreach (bigStruct bs in bigList)
                {
                    List<systemTypeStruct> aa = new List<systemTypeStruct>();
                    aa.AddRange(bs.HVACDuctsystemStruct);
                    aa.AddRange(bs.HVACWatersystemStruct);
                    aa.AddRange(bs.WatersystemStruct);
                    aa.AddRange(bs.CNsystemStruct);
                    aa.AddRange(bs.FiresystemStruct);
                    XML.writeInfoToXML(path, bs.style, "systemTypeManage", aa);
                }
            }
        }
        /// <summary>
        /// 新建或修改系统类型
        /// </summary>
        /// <param name="systemName">系统名称</param>
        /// <param name="systemType">系统类型</param>
        /// <param name="abbreviationName">系统简写</param>
        /// <param name="clor">系统颜色</param>
        /// <param name="linePattern">线型</param>
        /// <param name="lineWitdh">线宽</param>
        private void createOrUpdataSystemClass(string systemName, string systemType, string abbreviationName, string clor, string linePattern, string lineWitdh)
        {
            if (IsHaveSystemType(systemName) == false)//如果不存在此系统类型
            {
                try
                {
                    // Enum.Parse ignores case, but throws for a string that names no member. Any
                    // throw in this block sends control to the piping branch in the catch.
                    MEPSystemClassification meps = (MEPSystemClassification)Enum.Parse(typeof(MEPSystemClassification), AssistSystemType.GetDuctSystemTypeUS(systemType), true);

                    MechanicalSystemType mechanicalSystemType = MechanicalSystemType.Create(doc, meps, systemName);
                    mechanicalSystemType.get_Parameter(BuiltInParameter.RBS_SYSTEM_ABBREVIATION_PARAM).Set(abbreviationName);
                    if (clor != "无")
                    {
                        // Expects clor as "R G B" separated by single spaces. For example, "255
                        // 128 0" gives Color(255,128,0). The byte cast is unchecked, so 256 would
                        // become 0.
                        mechanicalSystemType.LineColor = new Autodesk.Revit.DB.Color((byte)int.Parse(clor.Split(' ').ElementAt(0)), (byte)int.Parse(clor.Split(' ').ElementAt(1)), (byte)int.Parse(clor.Split(' ').ElementAt(2)));
                    }
                    if (linePattern != "无")
                    {
                        mechanicalSystemType.LinePatternId = (LinePatternElement.GetLinePatternElementByName(doc, linePattern)).Id;
                    }
                    if (lineWitdh != "无")
                    {
                        mechanicalSystemType.LineWeight = int.Parse(lineWitdh);
                    }                  

                   
                }
                catch
                {
                    MEPSystemClassification meps = (MEPSystemClassification)Enum.Parse(typeof(MEPSystemClassification), AssistSystemType.GetPipeSystemTypeUS(systemType), true);
                    Autodesk.Revit.DB.Plumbing.PipingSystemType pipingSystemType = PipingSystemType.Create(doc, meps, systemName);
                    pipingSystemType.get_Parameter(BuiltInParameter.RBS_SYSTEM_ABBREVIATION_PARAM).Set(abbreviationName);
                    if (clor != "无")
                    {
                        pipingSystemType.LineColor = new Autodesk.Revit.DB.Color((byte)int.Parse(clor.Split(' ').ElementAt(0)), (byte)int.Parse(clor.Split(' ').ElementAt(1)), (byte)int.Parse(clor.Split(' ').ElementAt(2)));
                        
                    }
                    if (linePattern != "无")
                    {
                        pipingSystemType.LinePatternId = (LinePatternElement.GetLinePatternElementByName(doc, linePattern)).Id;
                    }
                    if (lineWitdh != "无")
                    {
                        pipingSystemType.LineWeight = int.Parse(lineWitdh);
                    }
                }
            }
            else
            {
                AssistSystemType.getPipingSystemTypeAccordName(systemName, listPipingSystemType);
            }


        }
        /// <summary>
        /// Compares the name with an exact, case-sensitive check against the loaded piping and
        /// mechanical lists only. Rows added in the grid but not yet created are not seen.
        /// </summary>
        private bool IsHaveSystemType(string systemName)
        {
            bool boolTrueOrFalse = false;
            foreach (PipingSystemType pst in listPipingSystemType)
            {
                if (pst.Name == systemName)
                {
                    boolTrueOrFalse = true;
                }
            }
            foreach (MechanicalSystemType mst in listMechanicalSystemType)
            {
                if (mst.Name == systemName)
                {
                    boolTrueOrFalse = true;
                }
            }
            return boolTrueOrFalse;
        }
        /// <summary>
        /// Copies grid row i into piping type i, covering name, abbreviation, color, pattern and
        /// weight. It assumes i is below listPipingSystemType.Count.
        /// </summary>
        private void drawPipe(int i)
        {
            listPipingSystemType[i].Name = dataGridView1.Rows[i].Cells[0].Value.ToString();
            listPipingSystemType[i].get_Parameter(BuiltInParameter.RBS_SYSTEM_ABBREVIATION_PARAM).Set(dataGridView1.Rows[i].Cells[1].Value.ToString());
            // Cell 2 holds either a Color or the string "无". A Color's ToString never equals "无",
            // so the cast below only runs on Color values.
            if (dataGridView1.Rows[i].Cells[2].Value.ToString() != "无")
            {
                listPipingSystemType[i].LineColor = SystemManageHelper.getRevirColor((System.Drawing.Color)(dataGridView1.Rows[i].Cells[2].Value));
            }
            if (dataGridView1.Rows[i].Cells[3].Value.ToString() != "无")
            {
                listPipingSystemType[i].LinePatternId = (LinePatternElement.GetLinePatternElementByName(doc, dataGridView1.Rows[i].Cells[3].Value.ToString())).Id;
            }
            else
            {
                // A row showing "无" clears the type's pattern, instead of leaving the old pattern
                // in place.
                listPipingSystemType[i].LinePatternId = ElementId.InvalidElementId;
            }
            if (dataGridView1.Rows[i].Cells[4].Value.ToString() != "无")
            {
                listPipingSystemType[i].LineWeight = int.Parse(dataGridView1.Rows[i].Cells[4].Value.ToString());
            }
            else
            {
                // A row showing "无" sets the weight to 5, instead of keeping the current weight.
                listPipingSystemType[i].LineWeight = 5;
            }
        }
        /// <summary>
        /// Row i comes from the grid and c from the mechanical list. With 4 piping types, grid row
        /// 6 maps to c = 2.
        /// </summary>
        private void drawDuct(int i,int c)
        {
            listMechanicalSystemType[c].Name = dataGridView1.Rows[i].Cells[0].Value.ToString();
            listMechanicalSystemType[c].get_Parameter(BuiltInParameter.RBS_SYSTEM_ABBREVIATION_PARAM).Set(dataGridView1.Rows[i].Cells[1].Value.ToString());
            if (dataGridView1.Rows[i].Cells[2].Value.ToString() != "无")
            {
                listMechanicalSystemType[c].LineColor = SystemManageHelper.getRevirColor((System.Drawing.Color)(dataGridView1.Rows[i].Cells[2].Value));
            }
            if (dataGridView1.Rows[i].Cells[3].Value.ToString() != "无")
            {
                listMechanicalSystemType[c].LinePatternId = (LinePatternElement.GetLinePatternElementByName(doc, dataGridView1.Rows[i].Cells[3].Value.ToString())).Id;
            }
            else
            {
                listMechanicalSystemType[c].LinePatternId = ElementId.InvalidElementId;
            }
            if (dataGridView1.Rows[i].Cells[4].Value.ToString() != "无")
            {
                listMechanicalSystemType[c].LineWeight = int.Parse(dataGridView1.Rows[i].Cells[4].Value.ToString());
            }
            else
            {
                listMechanicalSystemType[c].LineWeight = 5;
            }
        }
        /// <summary>
        /// Applies the color, pattern and weight of row i to a newly created piping type. The
        /// caller has already set its name and abbreviation when creating it.
        /// </summary>
        private void newDrawPipe(int i, PipingSystemType pst)
        {
            if (dataGridView1.Rows[i].Cells[2].Value.ToString() != "无")
            {
                pst.LineColor = SystemManageHelper.getRevirColor((System.Drawing.Color)(dataGridView1.Rows[i].Cells[2].Value));
            }
            if (dataGridView1.Rows[i].Cells[3].Value.ToString() != "无")
            {
                pst.LinePatternId = (LinePatternElement.GetLinePatternElementByName(doc, dataGridView1.Rows[i].Cells[3].Value.ToString())).Id;
            }
            else
            {
                pst.LinePatternId = ElementId.InvalidElementId;
            }
            if (dataGridView1.Rows[i].Cells[4].Value.ToString() != "无")
            {
                pst.LineWeight = int.Parse(dataGridView1.Rows[i].Cells[4].Value.ToString());
            }
            else
            {
                pst.LineWeight = 5;
            }
        }
        /// <summary>
        /// The duct version of newDrawPipe. The same "无" rules apply: no pattern and a weight of 5.
        /// </summary>
        private void newDrawDuct(int i, MechanicalSystemType mst)
        {
            if (dataGridView1.Rows[i].Cells[2].Value.ToString() != "无")
            {

                mst.LineColor = SystemManageHelper.getRevirColor((System.Drawing.Color)(dataGridView1.Rows[i].Cells[2].Value));
            }
            if (dataGridView1.Rows[i].Cells[3].Value.ToString() != "无")
            {
                mst.LinePatternId = (LinePatternElement.GetLinePatternElementByName(doc, dataGridView1.Rows[i].Cells[3].Value.ToString())).Id;
            }
            else
            {
                mst.LinePatternId = ElementId.InvalidElementId;
            }
            if (dataGridView1.Rows[i].Cells[4].Value.ToString() != "无")
            {
                mst.LineWeight = int.Parse(dataGridView1.Rows[i].Cells[4].Value.ToString());
            }
            else
            {
                mst.LineWeight = 5;
            }
        }
        /// <summary>
        /// 确认按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            #region 修改管道楼型
            // Writes back every row by index, hidden rows included. Piping rows go first, then
            // mechanical rows, then extra rows are created. After that the styles are saved, and
            // the static lists are cleared before the form closes.
            for (int i = 0; i < listPipingSystemType.Count; i++)
            {
                drawPipe(i);
            }

            #endregion
            #region 修改风管楼型
            // With 3 piping and 2 mechanical types, rows 3 and 4 update mechanical types 0 and 1.
            for (int i = listPipingSystemType.Count; i < listPipingSystemType.Count + listMechanicalSystemType.Count; i++)
            {
                drawDuct(i, i - listPipingSystemType.Count);
            }
            #endregion
            #region 新建管道
            // Extra rows come either from the new-system dialog or from style entries that matched
            // no loaded type. Each one becomes a new type in the document.
            if (dataGridView1.Rows.Count > listMechanicalSystemType.Count + listPipingSystemType.Count)
            {
                for (int i = listPipingSystemType.Count + listMechanicalSystemType.Count; i < dataGridView1.Rows.Count; i++)
                {
                    // Decides between duct and pipe by turning structList[i].PipeSystemType into
                    // its Chinese name and passing it to IsDuctOrPipeSystem. A true result creates
                    // a mechanical type. This relies on structList index i matching grid row i.
                    if(AssistSystemType.IsDuctOrPipeSystem(AssistSystemType.GetDuctSystemTypeCH(structList.ElementAt(i).PipeSystemType))==true)//如果为风管
                    {
                        MEPSystemClassification meps = (MEPSystemClassification)Enum.Parse(typeof(MEPSystemClassification), AssistSystemType.GetDuctSystemTypeUS(structList.ElementAt(i).PipeSystemType), true);
                        MechanicalSystemType mst = MechanicalSystemType.Create(doc, meps, dataGridView1.Rows[i].Cells[0].Value.ToString());
                        mst.get_Parameter(BuiltInParameter.RBS_SYSTEM_ABBREVIATION_PARAM).Set(dataGridView1.Rows[i].Cells[1].Value.ToString());
                        newDrawDuct(i, mst);
                    }
                    else//如果为水管
                    {
                        MEPSystemClassification meps = (MEPSystemClassification)Enum.Parse(typeof(MEPSystemClassification), AssistSystemType.GetPipeSystemTypeUS(structList.ElementAt(i).PipeSystemType), true);
                        PipingSystemType pipingSystemType = PipingSystemType.Create(doc, meps, dataGridView1.Rows[i].Cells[0].Value.ToString());
                        pipingSystemType.get_Parameter(BuiltInParameter.RBS_SYSTEM_ABBREVIATION_PARAM).Set(dataGridView1.Rows[i].Cells[1].Value.ToString());
                        newDrawPipe(i, pipingSystemType);
                    }
                    
                    
                }
            }
            #endregion

            #region 保存系统设置到XML中
            // Passes the record of the selected style, and the "默认样式" record, to SaveBigList. When
            // the selected style is the default, that record goes through twice.
            XML.creat(path, "systemTypeManage");
            foreach (bigStruct bs in bigList)
            {
                if (bs.style == listBox1.SelectedItem.ToString())
                {
                    SystemManageHelper shm = new SystemManageHelper();
                    shm.SaveBigList(bs);
                }
                if (bs.style == "默认样式")
                {
                    SystemManageHelper shm = new SystemManageHelper();
                    shm.SaveBigList(bs);
                }
            }
            // Every record in bigList is written back, including styles that were not opened
            // during this session.
            XML.deleteNext(path, "systemTypeManage");
            foreach (bigStruct bs in bigList)
            {
                List<systemTypeStruct> aa = new List<systemTypeStruct>();
                aa.AddRange(bs.HVACDuctsystemStruct);
                aa.AddRange(bs.HVACWatersystemStruct);
                aa.AddRange(bs.WatersystemStruct);
                aa.AddRange(bs.CNsystemStruct);
                aa.AddRange(bs.FiresystemStruct);
                XML.writeInfoToXML(path, bs.style, "systemTypeManage", aa);
            }
            #endregion
            // Cleared here and again by SystemTypeManageForm_FormClosed. Clearing an empty list
            // does nothing.
            structList.Clear();
            bigList.Clear();
            structListMOren.Clear();
            this.Close();
            this.DialogResult = DialogResult.OK;
        }
        /// <summary>
        /// 取消按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonESC_Click(object sender, EventArgs e)
        {
            // Writes nothing to the document or the XML file. Deletions made with buttonDelete
            // have already been applied to the document by this point.
            this.Close();
            structList.Clear();
            bigList.Clear();
            structListMOren.Clear();
        }
        /// <summary>
        /// 新建按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonNewSystem_Click(object sender, EventArgs e)
        {
            // Passes the grid, both type lists, the discipline list box and the current
            // discipline. Nothing is refreshed here after the dialog closes.
            SystemSetUpdateForm nsf = new SystemSetUpdateForm(doc, SystemManageHelper.Get_LinePatternElement(doc), dataGridView1, listPipingSystemType, listMechanicalSystemType, listBoxSystemManage, nowSelectedSystemCLass);
            nsf.ShowDialog();
        }

        /// <summary>
        /// Calls setVisible for every discipline, and only the one matching the selection acts.
        /// "所有专业分类" makes every row visible. A null selection changes nothing.
        /// </summary>
        private void listBoxSystemManage_SelectedIndexChanged(object sender, EventArgs e)
        {
            setVisible("空调水系统");
            setVisible("空调风系统");
            setVisible("给排水系统");
            setVisible("消防系统");
            setVisible("采暖系统");
            if (listBoxSystemManage.SelectedItem != null)
            {
                if (listBoxSystemManage.SelectedItem.ToString() == "所有专业分类")
                {
                    for (int i = 0; i < dataGridView1.RowCount; i++)
                    {
                        dataGridView1.Rows[i].Visible = true;
                    }
                }
            }
        }
        /// <summary>
        /// Shows row i when structList[i].SystemClass equals compare, and hides it otherwise. The
        /// loop counts grid rows, so structList must have at least as many entries as the grid has
        /// rows.
        /// </summary>
        private void setVisible(string compare)
        {
            if (listBoxSystemManage.SelectedItem != null)
            {
                if (listBoxSystemManage.SelectedItem.ToString() == compare)
                {
                    for (int i = 0; i < dataGridView1.RowCount; i++)
                    {
                        if (structList[i].SystemClass != compare)
                        {
                            dataGridView1.Rows[i].Visible = false;
                        }
                        else
                        {
                            dataGridView1.Rows[i].Visible = true;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 删除按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonDelete_Click(object sender, EventArgs e)
        {
            // Chooses a branch by the row's range. With 3 piping and 2 mechanical types, row 1
            // deletes piping type 1, row 4 deletes mechanical type 1, and row 5 is a grid-only
            // row.
            if (dataGridView1.SelectedRows.Count > 0)
            {
                int selectedRow = dataGridView1.SelectedRows[0].Index;
                if (selectedRow < listPipingSystemType.Count)//如果选中的是管道
                {
                    try
                    {
                        // Deletes from the document straight away. An empty or null result, or an
                        // exception, is treated as a refusal. The four lists change only after a
                        // successful delete, so they stay aligned.
                        ICollection<ElementId> aa = doc.Delete(listPipingSystemType[selectedRow].Id);
                        doc.Regenerate();
                        if (aa != null && aa.Count > 0)
                        {
                            structList.RemoveAt(selectedRow);
                            dataGridView1.Rows.RemoveAt(selectedRow);
                            listPipingSystemType.RemoveAt(selectedRow);
                            // The snapshot is trimmed as well, so later style rebuilds keep the
                            // remaining rows aligned with their types.
                            structListMOren.RemoveAt(selectedRow);
                        }
                        else
                        {
                            MessageBox.Show("每个系统分类的最后一个系统类型不能删除。或者该系统类型正在被使用", "Fabrikam提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                    }
                    catch
                    {
                        MessageBox.Show("每个系统分类的最后一个系统类型不能删除。或者该系统类型正在被使用", "Fabrikam提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
                else if (selectedRow >= listPipingSystemType.Count && selectedRow < (listPipingSystemType.Count + listMechanicalSystemType.Count))
                {
                    try
                    {
                        // Same as the piping branch, with the row index shifted down by the number
                        // of piping types.
                        ICollection<ElementId> aa = doc.Delete(listMechanicalSystemType[selectedRow - listPipingSystemType.Count].Id);
                        
                        doc.Regenerate();
                        if (aa != null && aa.Count > 0)
                        {
                            structList.RemoveAt(selectedRow);
                            dataGridView1.Rows.RemoveAt(selectedRow);
                            listMechanicalSystemType.RemoveAt(selectedRow - listPipingSystemType.Count);
                            structListMOren.RemoveAt(selectedRow);
                        }
                        else
                        {
                            MessageBox.Show("每个系统分类的最后一个系统类型不能删除。或者该系统类型正在被使用", "Fabrikam提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }

                    }
                    catch
                    {
                        MessageBox.Show("每个系统分类的最后一个系统类型不能删除。或者该系统类型正在被使用", "Fabrikam提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }

                }
                else if (selectedRow >= (listPipingSystemType.Count + listMechanicalSystemType.Count))
                {
                    // These rows do not exist in the document yet, and the snapshot only holds
                    // loaded types, so only the grid and structList change.
                    structList.RemoveAt(selectedRow);
                    dataGridView1.Rows.RemoveAt(selectedRow);
                    //删除新建的系统类型
                }
            }
            else
            {
                // Reached when no row is selected.
                MessageBox.Show("请先选择一个要删除的系统类型");
            }
        }
        /// <summary>
        /// 判断datagridview中是否只含有一个此管道系统类型，如果只有一个不能删除
        /// </summary>
        /// <param name="name"></param>
        private bool isLastPipeSystemClass(string name)
        {
            // Returns true when the entry with this name shares its PipeSystemType with at least
            // one other entry. For two entries that are both SupplyAir, it returns true; for a
            // classification with a single entry, false.
            bool isLast = false;
            for (int i = 0; i < structList.Count; i++)
            {
                if (structList.ElementAt(i).PipingSystemType == name)
                {
                    for (int j = 0; j < structList.Count; j++)
                    {
                        if (structList.ElementAt(i).PipeSystemType == structList.ElementAt(j).PipeSystemType && i != j)
                        {
                            isLast = true;//大于1是true，等于1或者0是false
                        }
                    }
                }
            }
            return isLast;
        }
        
        #endregion

        /// <summary>
        /// Runs for OK, Cancel and closing from the title bar, so the static lists never carry over
        /// to the next opening.
        /// </summary>
        private void SystemTypeManageForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            structList.Clear();
            bigList.Clear();
            structListMOren.Clear();
        }



        private void listBoxSystemManage_SelectedValueChanged(object sender, EventArgs e)
        {
            // Keeps the field in step for the new-system dialog.
            nowSelectedSystemCLass = listBoxSystemManage.SelectedItem.ToString();
        }
        #endregion 系统类型按钮事件
        #region 右侧的样式按钮
        /// <summary>
        /// 新建样式
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button1_Click_1(object sender, EventArgs e)
        {
            // Hands listBox1 to AddStyle in "新建" mode. Nothing is refreshed here afterwards.
            Form ad = new AddStyle(listBox1, "新建");
            ad.ShowDialog();
        }
        /// <summary>
        /// 编辑样式
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button2_Click(object sender, EventArgs e)
        {
            // The index is read before the dialog opens and passed along with the grid. The
            // default style cannot be renamed.
            int currentIndex = listBox1.SelectedIndex;
            if (listBox1.SelectedItem != null && listBox1.SelectedItem.ToString() != "默认样式")
            {
                Form ad = new AddStyle(listBox1, "修改", dataGridView1, currentIndex);
                ad.Text = "修改";
                ad.ShowDialog();
            }
            else
            {
                WelviVio.Controls.HYMessageBox.Show("默认样式名称不得修改！");
            }
        }
        /// <summary>
        /// 删除样式
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button3_Click(object sender, EventArgs e)
        {
            // Removes the first record in bigList with the selected name. The change stays in
            // memory until OK rewrites the XML.
            int currentIndex = listBox1.SelectedIndex;
            if (listBox1.SelectedItem != null && listBox1.SelectedItem.ToString() != "默认样式")
            {
                for (int i = 0; i < bigList.Count; i++)
                {
                    if (listBox1.SelectedItem.ToString() == bigList.ElementAt(i).style)
                    {
                        bigList.RemoveAt(i);
                        break;
                    }
                }
                // Selecting the default raises the style handler. The record was removed first, so
                // the handler finds no record named after the style being left and saves nothing
                // for it. The default is at index 0, so removing the later index afterwards does
                // not shift it.
                listBox1.SelectedItem = "默认样式";
                listBox1.Items.RemoveAt(currentIndex);

            }
            else
            {
                WelviVio.Controls.HYMessageBox.Show("请确保先选择一个样式再删除，并且默认样式不得删除！");
            }
        }
#endregion


        #region listbox的下拉列表事件
        /// <summary>
        /// Runs when the selected style changes. It first replaces the record of the style that was
        /// showing with a fresh record passed to SaveBigList. It then rebuilds the grid from the
        /// snapshot and lays the selected style over it. Finally, it remembers the style and
        /// reapplies the discipline filter.
        /// </summary>
        private void listBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Prevents the rebuild below from triggering validation or structList syncing, cell by
            // cell.
            isValid = false; 
            bool hasSystemFirstStyle = false;
            foreach (bigStruct bs in bigList)
            {
                if (bs.style == systemFirstStyle)
                {
                    // Removing from a list during foreach makes the next iteration throw, so the
                    // loop breaks right after the change.
                    bigList.Remove(bs);
                    SystemManageHelper sm = new SystemManageHelper();
                    bigStruct newBigDefault = new bigStruct();
                    newBigDefault.style = systemFirstStyle;
                    sm.SaveBigList(newBigDefault);
                    bigList.Add(newBigDefault);
                    break;
                }
            }
            foreach (bigStruct bs in bigList)//每个项目遍历所有记录的大结构
            {
                // If no record has the selected name, the grid is left as it was.
                if (bs.style == listBox1.SelectedItem.ToString())
                {
                    structList.Clear();
                    dataGridView1.Rows.Clear();
                    // Starting from the snapshot each time keeps the previous style's overlay from
                    // carrying over. Each entry is copied again so the snapshot stays unchanged.
                    foreach (systemTypeStruct sy in structListMOren)
                    {
                        systemTypeStruct sts = new systemTypeStruct();
                        sts.PipingSystemType = sy.PipingSystemType;
                        sts.PipingSystemTypeAbb = sy.PipingSystemTypeAbb;
                        sts.PipeSystemType = sy.PipeSystemType;
                        sts.Color = sy.Color;
                        sts.LinePattern = sy.LinePattern;
                        sts.LineWeight = sy.LineWeight;
                        sts.SystemClass = sy.SystemClass;
                        structList.Add(sts);
                        object[] ob = new object[]{sy.PipingSystemType,
                            sy.PipingSystemTypeAbb,
                            SystemManageHelper.getXMLDataColor(sy.Color), 
                            sy.LinePattern, 
                            sy.LineWeight};
                        dataGridView1.Rows.Add(ob);
                    }
                    List<systemTypeStruct> nowStrcut = new List<systemTypeStruct>();
                    // The arrays are joined by name here, in a different order from the export.
                    // Order only affects the sequence in which unmatched entries are added.
                    nowStrcut.AddRange(bs.HVACDuctsystemStruct);//每个项目中该记录的系统类型集合
                    nowStrcut.AddRange(bs.HVACWatersystemStruct);
                    nowStrcut.AddRange(bs.FiresystemStruct);
                    nowStrcut.AddRange(bs.CNsystemStruct);
                    nowStrcut.AddRange(bs.WatersystemStruct);
                    // Only these snapshot rows are compared. Rows added below come later and are
                    // not matched.
                    int existLineCountMorenMoShi = dataGridView1.Rows.Count;
                    List<systemTypeStruct> matchedStruct = new List<systemTypeStruct>();//已与默认行对应的记录
                    for (int i = 0; i < nowStrcut.Count; i++)//初始化的管道系统类型数
                    {
                        for (int j = 0; j < existLineCountMorenMoShi; j++)
                        {
                            // Matches rows by exact name and overwrites columns 1 to 4 only. For
                            // example, a style entry "送风" with abbreviation "SF1" makes the row
                            // named "送风" show "SF1", and structList gets the same values, so OK
                            // and export see them.
                            if (nowStrcut[i].PipingSystemType == structList[j].PipingSystemType)
                            {
                                dataGridView1.Rows[j].Cells[1].Value = nowStrcut[i].PipingSystemTypeAbb;
                                dataGridView1.Rows[j].Cells[2].Value = SystemManageHelper.getXMLDataColor(nowStrcut[i].Color);
                                dataGridView1.Rows[j].Cells[3].Value = nowStrcut[i].LinePattern;
                                dataGridView1.Rows[j].Cells[4].Value = nowStrcut[i].LineWeight;
                                matchedStruct.Add(nowStrcut[i]);

                                structList.ElementAt(j).PipingSystemTypeAbb = nowStrcut[i].PipingSystemTypeAbb;
                                structList.ElementAt(j).Color = nowStrcut[i].Color;
                                structList.ElementAt(j).LinePattern = nowStrcut[i].LinePattern;
                                structList.ElementAt(j).LineWeight = nowStrcut[i].LineWeight;
                            }
                        }
                    }
                    if (nowStrcut.Count > 0)
                    {
                        
                        for (int i = 0; i < nowStrcut.Count; i++)
                        {
                            // Style entries that matched no snapshot row become extra rows. OK
                            // later creates them as new types.
                            if (!matchedStruct.Contains(nowStrcut.ElementAt(i)))
                            {
                                object[] ob = new object[]{nowStrcut.ElementAt(i).PipingSystemType,
                                    nowStrcut.ElementAt(i).PipingSystemTypeAbb,
                                    SystemManageHelper.getXMLDataColor(nowStrcut.ElementAt(i).Color), 
                                    nowStrcut.ElementAt(i).LinePattern, 
                                    nowStrcut.ElementAt(i).LineWeight};
                                dataGridView1.Rows.Add(ob);
                                // Adds the style's own entry object, not a copy, so later edits to
                                // that row write into the style record.
                                structList.Add(nowStrcut.ElementAt(i));
                            }
                        }

                    }

                }
                
            }
            // The next style switch saves its record under this name.
            systemFirstStyle = listBox1.SelectedItem.ToString();
            isValid = true;
            
            // Setting SelectedItem to the value already selected raises no event, so two other
            // disciplines are selected first. For "风系统" the order is "空调水系统", then "给排水系统", then
            // "空调风系统", and the filter runs on the rebuilt rows.
            if (type == "风系统")
            {
                listBoxSystemManage.SelectedItem = "空调水系统";
                listBoxSystemManage.SelectedItem = "给排水系统";
                listBoxSystemManage.SelectedItem = "空调风系统";
            }
            else if (type == "水系统")
            {
                listBoxSystemManage.SelectedItem = "空调水系统";
                listBoxSystemManage.SelectedItem = "给排水系统";
                listBoxSystemManage.SelectedItem = "空调水系统";
            }
            else if (type == "给排水系统")
            {
                listBoxSystemManage.SelectedItem = "空调水系统";
                listBoxSystemManage.SelectedItem = "给排水系统";
                listBoxSystemManage.SelectedItem = "给排水系统";
            }
            else if (type == "消防系统")
            {
                listBoxSystemManage.SelectedItem = "空调水系统";
                listBoxSystemManage.SelectedItem = "给排水系统";
                listBoxSystemManage.SelectedItem = "消防系统";
            }
        }

        #endregion listbox的下拉列表事件

        #region 单元格赋值合理化
        private void dataGridView1_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            // Checks only edits made by the user, never cells filled by code.
            if (isValid == true)
            {
                // Requires one or more characters, each a CJK ideograph in U+4E00 to U+9FA5, a
                // letter A to Z in either case, a digit or an underscore. An empty value fails.
                Regex reg = new Regex(@"^[\u4e00-\u9fa5_a-zA-Z0-9]+$");
                Regex reg1 = new Regex(@"^[\u4e00-\u9fa5_a-zA-Z0-9]+$");
                //e.ColumnIndex是判断第几列，是名称还是缩写
                //e.RowIndex是判断第几行
                if (e.ColumnIndex == 0)//如果是第（0）列
                {
                    if (!reg.IsMatch(e.FormattedValue.ToString()))
                    {
                        WelviVio.Controls.HYMessageBox.Show("系统名称只能输入汉字字母数字以及下划线！");
                        // Cancelling keeps focus in the cell, and CancelEdit puts back the value
                        // the cell had before the edit.
                        e.Cancel = true;
                        dataGridView1.CancelEdit();
                    }
                    else
                    {
                        e.Cancel = false;
                    }
                }
                else if (e.ColumnIndex == 1)
                {
                    if (!reg1.IsMatch(e.FormattedValue.ToString()))
                    {
                        WelviVio.Controls.HYMessageBox.Show("系统缩写只能输入汉字字母数字以及下划线！");
                        e.Cancel = true;
                        dataGridView1.CancelEdit();//使改变刚才就恢复过来，就不允许提交数据了
                    }
                    else
                    {
                        e.Cancel = false;
                    }
                }
                // Runs for every column, so any new value that equals another row's name, hidden
                // rows included, is rejected. The row's own name is skipped through e.RowIndex.
                int count = dataGridView1.Rows.Count;
                for (int i = 0; i < count; i++)
                {
                    if (e.FormattedValue.ToString() == dataGridView1.Rows[i].Cells[0].Value.ToString() && e.RowIndex != i)
                    {
                        WelviVio.Controls.HYMessageBox.Show("该系统类型名字在系统中已存在，请更换一个名字！");
                        e.Cancel = true;
                        dataGridView1.CancelEdit();
                        return;
                    }
                }
            }
        }
        #endregion
        #region 右侧编辑修改用到的三个QQ提示事件
        private void dataGridView1_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Rows added while the grid is being filled raise this under Mono, cell by cell, as they
            // don't under .NET; the filling code keeps structList itself.
            if (!isValid)
            {
                return;
            }
            // The grid row index is used directly as the structList index.
            int selectedRow = e.RowIndex;
            structList.ElementAt(selectedRow).PipingSystemType = dataGridView1.Rows[selectedRow].Cells[0].Value.ToString();
            structList.ElementAt(selectedRow).PipingSystemTypeAbb = dataGridView1.Rows[selectedRow].Cells[1].Value.ToString();
            // Casts the color cell back to System.Drawing.Color and stores it in the same string
            // form that getXMLDataColor reads.
            structList.ElementAt(selectedRow).Color = SystemManageHelper.getColorRGBString((System.Drawing.Color)(dataGridView1.Rows[selectedRow].Cells[2].Value));
            structList.ElementAt(selectedRow).LinePattern = dataGridView1.Rows[selectedRow].Cells[3].Value.ToString();
            structList.ElementAt(selectedRow).LineWeight =dataGridView1.Rows[selectedRow].Cells[4].Value.ToString();
        }
        private void button1_MouseEnter(object sender, EventArgs e)
        {

            // Makes a new ToolTip on every mouse entry and attaches the text to the button.
            ToolTip tt = new ToolTip();//悬停提示更改索引按钮
            tt.ShowAlways = true;
            tt.SetToolTip(this.button1, "新建样式");
        }

        private void button2_MouseEnter(object sender, EventArgs e)
        {
            // Same steps as button1_MouseEnter, for the edit-style button.
            ToolTip tt = new ToolTip();//悬停提示更改索引按钮
            tt.ShowAlways = true;
            tt.SetToolTip(this.button2, "编辑样式");

        }

        private void button3_MouseEnter(object sender, EventArgs e)
        {
            // Same steps as button1_MouseEnter, for the delete-style button.
            ToolTip tt = new ToolTip();//悬停提示更改索引按钮
            tt.ShowAlways = true;
            tt.SetToolTip(this.button3, "删除样式");
        }
        #endregion
    }
}
