/*
 * Dialog that collects a floor range and two millimetre offsets, then turns them into the top and
 * bottom elevations of a 3D crop range in the active Revit document. On Load it reads every level,
 * sorts them by elevation and fills both combo boxes in that order, so a combo index is also an
 * index into the sorted list. It then restores the last radio, checkbox and offset values from a
 * file in the temp folder. The three radio buttons pick the mode, and each mode method turns the
 * other two off and arranges the combos. On closing, multi-floor input is checked before the
 * settings are written back, and the caller reads TopElevation, BottomElevation and the two
 * checkbox properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Assist;

namespace BraleZa
{
    /// <summary>
    /// Public results are not cached; each getter or elevation method computes its value from the
    /// current control states at the moment it is called.
    /// </summary>
    public class Partial3DViewForm : Form
    {
        /// <summary>
        /// Source of the active UI document, its document and its active view; used to build the
        /// level list and to find the current floor's level.
        /// </summary>
        private ExternalCommandData m_Revit;
        /// <summary>
        /// Levels sorted ascending by elevation; entry i matches item i of both combo boxes because
        /// Load adds names in list order, so index 0 is the lowest level.
        /// </summary>
        List<Level> m_SortedlevelList = new List<Level>();
        #region components
        private System.ComponentModel.IContainer components;

        private Button btnOk;
        private Button btnCancel;
        private GroupBox groupBox1;
        private RadioButton rbCurrentFloor;
        private RadioButton rbSelectOneFloor;
        private RadioButton rbSelectMultiFloors;
        private HYComboBox cmbBoxSelFloor1;
        private HYComboBox cmbBoxSelFloor2;
        private Label lbSelFloor1;
        private Label lbSelFloor2;
        private GroupBox groupBox2;
        private System.Windows.Forms.TextBox tbTopOffset;
        private Label label1;
        private System.Windows.Forms.TextBox tbBottomOffset;
        private Label label2;
        private Label label4;
        private Label label3;
        private GroupBox groupBox3;
        private CheckBox chbShowSectionBox;
        private CheckBox chbTemp3dViewNameSetting;
        #endregion
        #region 基本方法
        /// <summary>
        /// Only the command data is stored here; the level list and combo items are filled later,
        /// in the Load event.
        /// </summary>
        public Partial3DViewForm(ExternalCommandData cmdData)
        {
            m_Revit = cmdData;
            InitializeComponent();
        }

        /// <summary>
        /// Mirrors the checkbox state for the caller to read after the dialog closes.
        /// </summary>
        public bool ShowSectionBox
        {
            get { return chbShowSectionBox.Checked;}
        }

        public bool Temp3dViewNameSetting
        {
            get { return chbTemp3dViewNameSetting.Checked; }
        }
        #endregion

        #region 计算获得剪裁框上下对应高程
        /// <summary>
        /// Top is the elevation of the level above the one chosen in the first combo, plus the top
        /// offset. With sorted elevations 0, 10, 20 ft and index 1 chosen, the base is 20 ft; with
        /// index 2, the highest, there is no level above, so the base is 20 ft plus
        /// AssistFunc.mmToFeet(3000). Both branches below compute the same thing, since the first
        /// combo also holds the top floor in multi-floor mode.
        /// </summary>
        public double TopElevation()
        {
            //sFloor选择方式的高程
            double sFloor = 0;

            if (rbCurrentFloor.Checked || rbSelectOneFloor.Checked)//选择当前层高或者选择单层
            {
                if (cmbBoxSelFloor1.SelectedIndex == cmbBoxSelFloor1.Items.Count - 1)
                {
                    //如果选择的是最高层则用本层高程+3000
                    Level tlevel = m_SortedlevelList[cmbBoxSelFloor1.SelectedIndex];
                    sFloor = tlevel.Elevation + AssistFunc.mmToFeet(3000);
                }
                else
                {
                    //如果不是最后层则用上一层的BottomElevation得到
                    //临时变量暂存
                    Level tlevel = m_SortedlevelList[cmbBoxSelFloor1.SelectedIndex + 1];
                    sFloor = tlevel.Elevation;
                }
            }
            else  //多层
            {
                if (cmbBoxSelFloor1.SelectedIndex == cmbBoxSelFloor1.Items.Count - 1)
                {
                    //如果选择的是最高层则用本层高程+3000mm
                    Level tlevel = m_SortedlevelList[cmbBoxSelFloor1.SelectedIndex];
                    sFloor = tlevel.Elevation + AssistFunc.mmToFeet(3000);
                }
                else
                {
                    //如果不是最后层则用上一层的BottomElevation得到
                    Level tlevel = m_SortedlevelList[cmbBoxSelFloor1.SelectedIndex + 1];
                    sFloor = tlevel.Elevation;
                }
            }

            // Convert.ToInt32 throws on text that is not an integer; the Validating handlers are
            // what keep such text out of the box.
            int fm = System.Convert.ToInt32(tbTopOffset.Text);
            // The offset is typed in millimetres, as the labels beside the boxes show, and passed
            // through AssistFunc.mmToFeet before being added to the level elevation; a negative
            // offset lowers the top.
            return sFloor + AssistFunc.mmToFeet(fm);
        }

        /// <summary>
        /// 获得底部对于的高程
        /// </summary>
        /// <returns></returns>
        public double BottomElevation()
        {
            // Bottom is the chosen floor's own elevation plus the bottom offset: current-floor
            // mode reads the active view's GenLevel, single mode the first combo's level, and
            // multi-floor mode the second combo's level. With elevations 0, 10, 20 ft, bottom
            // index 0 and offset -500, the result is 0 ft plus AssistFunc.mmToFeet(-500).
            double sFloor = 0;

            if (rbCurrentFloor.Checked)
            {
                Level curFloor = m_Revit.Application.ActiveUIDocument.ActiveView.GenLevel;
                sFloor = curFloor.Elevation;
            }
            else if (rbSelectOneFloor.Checked)
            {
                Level curFloor = m_SortedlevelList[cmbBoxSelFloor1.SelectedIndex];
                sFloor = curFloor.Elevation;
            }
            else
            {
                Level tlevel = m_SortedlevelList[cmbBoxSelFloor2.SelectedIndex];
                sFloor = tlevel.Elevation;
            }

            int fm = System.Convert.ToInt32(tbBottomOffset.Text);
            return sFloor + AssistFunc.mmToFeet(fm);
        }
        #endregion

        #region 界面控件的事件处理方法
        /// <summary>
        /// 生成所有的楼层选择
        /// Load事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Partial3DViewForm_Load(object sender, EventArgs e)
        {
            // The list must be filled before LoadStoreFormData, because restoring a mode sets
            // combo indices that refer to these items.
            Document doc = m_Revit.Application.ActiveUIDocument.Document;
            m_SortedlevelList = GetSortLevels(doc);

            // Both combos receive the same names in the same order, which lets
            // SetSelectMultiFloorsMode use the second combo's count for the first.
            foreach (Level lev in m_SortedlevelList)
            {
                this.cmbBoxSelFloor1.Items.Add(lev.Name);
                this.cmbBoxSelFloor2.Items.Add(lev.Name);
            }

            //加载存储的窗体数据
            LoadStoreFormData();
        }

        /// <summary>
        /// 判断选择用户选择是否合理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Partial3DViewForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Checks run only when closing with OK in multi-floor mode; setting e.Cancel keeps the
            // form open so the floors can be corrected. Any close that gets past this block, OK or
            // Cancel, then writes the settings file.
            if (this.DialogResult == DialogResult.OK && this.rbSelectMultiFloors.Checked)
            {
                // A higher index means a higher level, so a top index below the bottom index means
                // the floors are reversed.
                if (this.cmbBoxSelFloor1.SelectedIndex < this.cmbBoxSelFloor2.SelectedIndex)
                {
                    System.Windows.Forms.MessageBox.Show("选择的顶部楼层低于底部楼层。");
                    e.Cancel = true;
                    return;
                }

                // Even with ordered floors, a negative top offset or a large bottom offset can
                // bring the top down to or below the bottom.
                if (this.Lessthan_Or_Equal(this.TopElevation(), this.BottomElevation()))
                {
                    System.Windows.Forms.MessageBox.Show("顶标高不能小于或者等于底标高。");
                    e.Cancel = true;
                    return;
                }
            }

            //写上次用户选择的数据
            this.WriteStoreFormDate();
        }

        /// <summary>
        /// 处理
        /// </summary>
        /// <param name="val1"></param>
        /// <param name="val2"></param>
        /// <returns></returns>
        private bool Lessthan_Or_Equal(double val1, double val2)
        {
            // True unless val1 exceeds val2 by more than 1e-9, so near-equal values count as
            // equal; 10.0 against 10.0000000001 gives true.
            return !((val1 - val2) > 1e-9);
        }

        /// <summary>
        /// 判读用户输入的上部裁剪框偏移是否为数字
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tbTopOffset_Validating(object sender, CancelEventArgs e)
        {
            // int.Parse rejects empty text and decimals such as "1.5" with FormatException;
            // cancelling the Validating event keeps focus in the box until an integer is entered.
            try
            {
                int.Parse(tbTopOffset.Text);

            }
            catch (System.FormatException )
            {
                System.Windows.Forms.MessageBox.Show("请输入一个整数。");
                e.Cancel = true;
            }
        }

        /// <summary>
        /// 判读用户输入的下部裁剪框偏移是否为数字
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tbBottomOffset_Validating(object sender, CancelEventArgs e)
        {
            // Same integer check as the top offset box, for the bottom offset.
            try
            {
                int.Parse(tbBottomOffset.Text);

            }
            catch (System.FormatException)
            {
                System.Windows.Forms.MessageBox.Show("请输入一个整数。");
                e.Cancel = true;
            }
        }

        /// <summary>
        /// 从文档的所有标高中得到排序好的标高数组
        /// </summary>
        /// <param name="doc"></param>
        /// <returns></returns>
        private List<Level> GetSortLevels(Document doc)
        {
            // Collects every Level element in the document, then sorts the list ascending by
            // elevation with LevelComparer; the result drives both combos and every index lookup
            // in this form.
            List<Level> tar = new List<Level>();
            FilteredElementCollector collector = new FilteredElementCollector(doc);
            ICollection<Element> levels = collector.OfClass(typeof(Level)).ToElements();
            foreach (Element e in levels)
            {
                Level curLevel = e as Level;
                double fEle = curLevel.Elevation; //标高已经是英尺为单位
                tar.Add(curLevel);
            }
            tar.Sort(new LevelComparer());
            return tar;
        }

        /// <summary>
        /// 加载存储的参数文件
        /// </summary>
        private void LoadStoreFormData()
        {
            // The settings file has a fixed name in the user's temp folder, and its seven lines
            // must be read in the order WriteStoreFormDate writes them: three radio states, two
            // checkbox states, the top offset, then the bottom offset.
            string folder = System.IO.Path.GetTempPath();
            string fullname = System.IO.Path.Combine(folder, "Partial3DViewForm.dat");
            // With no file yet, defaults are set directly: current-floor mode with the first combo
            // fixed on the active view's level. FindIndex returns -1 if that level is not in the
            // list, which leaves the combo with no selection.
            if (!System.IO.File.Exists(fullname)) //如果没有历史参数
            {
                //设置默认值
                this.rbCurrentFloor.Checked = true;
                this.rbSelectOneFloor.Checked = false;
                this.rbSelectMultiFloors.Checked = false;
                this.lbSelFloor1.Text = "当前楼层:";
                Level currentFloorLevel = m_Revit.Application.ActiveUIDocument.ActiveView.GenLevel;
                int currentIndex = m_SortedlevelList.FindIndex(s => s.Id.IntegerValue == currentFloorLevel.Id.IntegerValue);
                this.cmbBoxSelFloor1.SelectedIndex = currentIndex;
                this.cmbBoxSelFloor1.Enabled = false;
                this.lbSelFloor2.Visible = false;
                this.cmbBoxSelFloor2.Visible = false;
                this.tbTopOffset.Text = "0";
                this.tbBottomOffset.Text = "0";
                this.chbShowSectionBox.Checked = false;
                this.chbTemp3dViewNameSetting.Checked = true;
                return;
            }

            //若存储的参数文件
            System.IO.FileStream fs = new System.IO.FileStream(fullname, System.IO.FileMode.Open);
            System.IO.StreamReader sr = new System.IO.StreamReader(fs);
            sr.BaseStream.Seek(0, System.IO.SeekOrigin.Begin);//将文件指针至于文件流的开头
            // Convert.ToBoolean parses the "True"/"False" text written for each bool. Checking a
            // radio also raises its CheckedChanged handler, but rbCurrentFloor starts checked from
            // the designer, so the explicit mode call covers the case where no change event fires.
            this.rbCurrentFloor.Checked = System.Convert.ToBoolean(sr.ReadLine());
            if (this.rbCurrentFloor.Checked)
            {
                this.SetSelectCurrentFloorMode();
            }

            // Only the mode is restored, not the floor picked before; each mode method sets its
            // own default index.
            this.rbSelectOneFloor.Checked = System.Convert.ToBoolean(sr.ReadLine());
            if (this.rbSelectOneFloor.Checked)
            {
                this.SetSelectOneFloorMode();
            }

            this.rbSelectMultiFloors.Checked = System.Convert.ToBoolean(sr.ReadLine());
            if (this.rbSelectMultiFloors.Checked)
            {
               this.SetSelectMultiFloorsMode();
            }

            this.chbShowSectionBox.Checked = System.Convert.ToBoolean(sr.ReadLine());
            this.chbTemp3dViewNameSetting.Checked = System.Convert.ToBoolean(sr.ReadLine());

            // Offsets come back as raw text; the Validating handlers check such text only when the
            // box loses focus.
            this.tbTopOffset.Text = sr.ReadLine();
            this.tbBottomOffset.Text = sr.ReadLine();

            //最后清理掉本程序的资源
            sr.Close();
            fs.Close();
        }

        /// <summary>
        /// 写入参数文件
        /// </summary>
        private void WriteStoreFormDate()
        {
            string folder = System.IO.Path.GetTempPath();
            string fullname = System.IO.Path.Combine(folder, "Partial3DViewForm.dat");
            // FileMode.Create makes a new file or truncates the old one, so each close rewrites
            // all seven lines.
            System.IO.FileStream fs = new System.IO.FileStream(fullname, System.IO.FileMode.Create);
            System.IO.StreamWriter sw = new System.IO.StreamWriter(fs);

            // Each bool is written as "True" or "False", which LoadStoreFormData reads back with
            // Convert.ToBoolean.
            sw.WriteLine(this.rbCurrentFloor.Checked);
            sw.WriteLine(this.rbSelectOneFloor.Checked);
            sw.WriteLine(this.rbSelectMultiFloors.Checked);

            sw.WriteLine(this.chbShowSectionBox.Checked);
            sw.WriteLine(this.chbTemp3dViewNameSetting.Checked);

            sw.WriteLine(this.tbTopOffset.Text);
            sw.WriteLine(this.tbBottomOffset.Text);

            sw.Flush();
            sw.Close();
            fs.Close();
        }

        /// <summary>
        /// 楼层选择方式改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rbCurrentFloor_CheckedChanged(object sender, EventArgs e)
        {
            // Unchecking a radio also raises CheckedChanged, so each handler acts only when its
            // own radio becomes checked.
            if (this.rbCurrentFloor.Checked)
            {
                SetSelectCurrentFloorMode();
            }
        }

        /// <summary>
        /// 选择单层改变的事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rbSelectOneFloor_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rbSelectOneFloor.Checked)
            {
                this.SetSelectOneFloorMode();
            }
        }

        /// <summary>
        /// 选择多层
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rbSelectMultiFloors_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rbSelectMultiFloors.Checked)
            {
                this.SetSelectMultiFloorsMode();
            }
        }

        /// <summary>
        /// 设置选择当前层的样式
        /// </summary>
        private void SetSelectCurrentFloorMode()
        {
            // Finds the active view's level in the sorted list to show it in the disabled first
            // combo; TopElevation later uses that index to find the level above.
            Level currentFloorLevel = m_Revit.Application.ActiveUIDocument.ActiveView.GenLevel;
            int currentIndex = m_SortedlevelList.FindIndex(s => s.Id.IntegerValue == currentFloorLevel.Id.IntegerValue);
            // These assignments keep the other two radios off even when this method is called
            // directly from LoadStoreFormData rather than from an event.
            this.rbSelectOneFloor.Checked = false;
            this.rbSelectMultiFloors.Checked = false;

            this.lbSelFloor1.Text = "当前楼层:";
            this.cmbBoxSelFloor1.SelectedIndex = currentIndex;
            this.cmbBoxSelFloor1.Enabled = false;

            this.lbSelFloor2.Visible = false;
            this.cmbBoxSelFloor2.Visible = false;
        }

        /// <summary>
        /// 设置选择单层模式
        /// </summary>
        private void SetSelectOneFloorMode()
        {
            this.rbCurrentFloor.Checked = false;
            this.rbSelectMultiFloors.Checked = false;

            this.lbSelFloor1.Text = "选择楼层:";
            this.cmbBoxSelFloor1.Enabled = true;
            // Index 0 is the lowest level in the sorted list.
            this.cmbBoxSelFloor1.SelectedIndex = 0;

            this.lbSelFloor2.Visible = false;
            this.cmbBoxSelFloor2.Visible = false;
        }

        /// <summary>
        /// 设置选择多层模式
        /// </summary>
        private void SetSelectMultiFloorsMode()
        {
            this.rbCurrentFloor.Checked = false;
            this.rbSelectOneFloor.Checked = false;

            this.lbSelFloor1.Text = "顶部楼层";
            this.cmbBoxSelFloor1.Enabled = true;
            // Top defaults to the highest level and bottom, below, to the lowest, so the first
            // range covers every floor; both combos hold the same items, so the second combo's
            // count also fits the first.
            this.cmbBoxSelFloor1.SelectedIndex = cmbBoxSelFloor2.Items.Count - 1;

            this.lbSelFloor2.Visible = true;
            this.cmbBoxSelFloor2.Visible = true;
            this.lbSelFloor2.Text = "底部楼层:";
            this.cmbBoxSelFloor2.SelectedIndex = 0;
        }
        #endregion

        #region Windows 窗体设计器生成的代码
        /// <summary>
        /// 释放所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only during explicit disposal and only if it was created.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Partial3DViewForm));
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lbSelFloor2 = new System.Windows.Forms.Label();
            this.lbSelFloor1 = new System.Windows.Forms.Label();
            this.cmbBoxSelFloor2 = new Assist.HYComboBox();
            this.cmbBoxSelFloor1 = new Assist.HYComboBox();
            this.rbSelectMultiFloors = new System.Windows.Forms.RadioButton();
            this.rbSelectOneFloor = new System.Windows.Forms.RadioButton();
            this.rbCurrentFloor = new System.Windows.Forms.RadioButton();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.tbBottomOffset = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tbTopOffset = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.chbTemp3dViewNameSetting = new System.Windows.Forms.CheckBox();
            this.chbShowSectionBox = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(136, 277);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(55, 23);
            this.btnOk.TabIndex = 12;
            this.btnOk.Text = "确定";
            this.btnOk.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(209, 277);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(55, 23);
            this.btnCancel.TabIndex = 13;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lbSelFloor2);
            this.groupBox1.Controls.Add(this.lbSelFloor1);
            this.groupBox1.Controls.Add(this.cmbBoxSelFloor2);
            this.groupBox1.Controls.Add(this.cmbBoxSelFloor1);
            this.groupBox1.Controls.Add(this.rbSelectMultiFloors);
            this.groupBox1.Controls.Add(this.rbSelectOneFloor);
            this.groupBox1.Controls.Add(this.rbCurrentFloor);
            this.groupBox1.Location = new System.Drawing.Point(9, 9);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(255, 108);
            this.groupBox1.TabIndex = 16;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "楼层选择";
            // 
            // lbSelFloor2
            // 
            this.lbSelFloor2.AutoSize = true;
            this.lbSelFloor2.Location = new System.Drawing.Point(14, 82);
            this.lbSelFloor2.Name = "lbSelFloor2";
            this.lbSelFloor2.Size = new System.Drawing.Size(53, 12);
            this.lbSelFloor2.TabIndex = 9;
            this.lbSelFloor2.Text = "底部楼层";
            // 
            // lbSelFloor1
            // 
            this.lbSelFloor1.AutoSize = true;
            this.lbSelFloor1.Location = new System.Drawing.Point(14, 56);
            this.lbSelFloor1.Name = "lbSelFloor1";
            this.lbSelFloor1.Size = new System.Drawing.Size(53, 12);
            this.lbSelFloor1.TabIndex = 8;
            this.lbSelFloor1.Text = "顶部楼层";
            // 
            // cmbBoxSelFloor2
            // 
            this.cmbBoxSelFloor2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBoxSelFloor2.FormattingEnabled = true;
            this.cmbBoxSelFloor2.Location = new System.Drawing.Point(81, 80);
            this.cmbBoxSelFloor2.Name = "cmbBoxSelFloor2";
            this.cmbBoxSelFloor2.Size = new System.Drawing.Size(121, 20);
            this.cmbBoxSelFloor2.TabIndex = 7;
            // 
            // cmbBoxSelFloor1
            // 
            this.cmbBoxSelFloor1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBoxSelFloor1.FormattingEnabled = true;
            this.cmbBoxSelFloor1.Location = new System.Drawing.Point(81, 51);
            this.cmbBoxSelFloor1.Name = "cmbBoxSelFloor1";
            this.cmbBoxSelFloor1.Size = new System.Drawing.Size(121, 20);
            this.cmbBoxSelFloor1.TabIndex = 6;
            // 
            // rbSelectMultiFloors
            // 
            this.rbSelectMultiFloors.AutoSize = true;
            this.rbSelectMultiFloors.Location = new System.Drawing.Point(169, 20);
            this.rbSelectMultiFloors.Name = "rbSelectMultiFloors";
            this.rbSelectMultiFloors.Size = new System.Drawing.Size(71, 16);
            this.rbSelectMultiFloors.TabIndex = 5;
            this.rbSelectMultiFloors.Text = "选择多层";
            this.rbSelectMultiFloors.UseVisualStyleBackColor = true;
            this.rbSelectMultiFloors.CheckedChanged += new System.EventHandler(this.rbSelectMultiFloors_CheckedChanged);
            // 
            // rbSelectOneFloor
            // 
            this.rbSelectOneFloor.AutoSize = true;
            this.rbSelectOneFloor.Location = new System.Drawing.Point(92, 20);
            this.rbSelectOneFloor.Name = "rbSelectOneFloor";
            this.rbSelectOneFloor.Size = new System.Drawing.Size(71, 16);
            this.rbSelectOneFloor.TabIndex = 3;
            this.rbSelectOneFloor.Text = "选择单层";
            this.rbSelectOneFloor.UseVisualStyleBackColor = true;
            this.rbSelectOneFloor.CheckedChanged += new System.EventHandler(this.rbSelectOneFloor_CheckedChanged);
            // 
            // rbCurrentFloor
            // 
            this.rbCurrentFloor.AutoSize = true;
            this.rbCurrentFloor.Checked = true;
            this.rbCurrentFloor.Location = new System.Drawing.Point(15, 20);
            this.rbCurrentFloor.Name = "rbCurrentFloor";
            this.rbCurrentFloor.Size = new System.Drawing.Size(71, 16);
            this.rbCurrentFloor.TabIndex = 2;
            this.rbCurrentFloor.TabStop = true;
            this.rbCurrentFloor.Text = "当前楼层";
            this.rbCurrentFloor.UseVisualStyleBackColor = true;
            this.rbCurrentFloor.CheckedChanged += new System.EventHandler(this.rbCurrentFloor_CheckedChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.tbBottomOffset);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.tbTopOffset);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Location = new System.Drawing.Point(9, 120);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(255, 77);
            this.groupBox2.TabIndex = 17;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "偏移量";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(175, 50);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(17, 12);
            this.label4.TabIndex = 21;
            this.label4.Text = "mm";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(175, 20);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(17, 12);
            this.label3.TabIndex = 20;
            this.label3.Text = "mm";
            // 
            // tbBottomOffset
            // 
            this.tbBottomOffset.Location = new System.Drawing.Point(102, 46);
            this.tbBottomOffset.Name = "tbBottomOffset";
            this.tbBottomOffset.Size = new System.Drawing.Size(55, 21);
            this.tbBottomOffset.TabIndex = 19;
            this.tbBottomOffset.Validating += new System.ComponentModel.CancelEventHandler(this.tbBottomOffset_Validating);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(14, 50);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(77, 12);
            this.label2.TabIndex = 18;
            this.label2.Text = "下部剪裁偏移";
            // 
            // tbTopOffset
            // 
            this.tbTopOffset.Location = new System.Drawing.Point(102, 17);
            this.tbTopOffset.Name = "tbTopOffset";
            this.tbTopOffset.Size = new System.Drawing.Size(55, 21);
            this.tbTopOffset.TabIndex = 17;
            this.tbTopOffset.Validating += new System.ComponentModel.CancelEventHandler(this.tbTopOffset_Validating);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(14, 21);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(77, 12);
            this.label1.TabIndex = 16;
            this.label1.Text = "上部剪裁偏移";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.chbTemp3dViewNameSetting);
            this.groupBox3.Controls.Add(this.chbShowSectionBox);
            this.groupBox3.Location = new System.Drawing.Point(9, 199);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(255, 72);
            this.groupBox3.TabIndex = 18;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "其它";
            // 
            // chbTemp3dViewNameSetting
            // 
            this.chbTemp3dViewNameSetting.AutoSize = true;
            this.chbTemp3dViewNameSetting.Location = new System.Drawing.Point(14, 45);
            this.chbTemp3dViewNameSetting.Name = "chbTemp3dViewNameSetting";
            this.chbTemp3dViewNameSetting.Size = new System.Drawing.Size(216, 16);
            this.chbTemp3dViewNameSetting.TabIndex = 9;
            this.chbTemp3dViewNameSetting.Text = "新生成临时3D视图覆盖上次生成视图";
            this.chbTemp3dViewNameSetting.UseVisualStyleBackColor = true;
            // 
            // chbShowSectionBox
            // 
            this.chbShowSectionBox.AutoSize = true;
            this.chbShowSectionBox.Location = new System.Drawing.Point(14, 20);
            this.chbShowSectionBox.Name = "chbShowSectionBox";
            this.chbShowSectionBox.Size = new System.Drawing.Size(84, 16);
            this.chbShowSectionBox.TabIndex = 8;
            this.chbShowSectionBox.Text = "显示剪裁框";
            this.chbShowSectionBox.UseVisualStyleBackColor = true;
            // 
            // Partial3DViewForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(274, 311);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Partial3DViewForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "局部三维";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Partial3DViewForm_FormClosing);
            this.Load += new System.EventHandler(this.Partial3DViewForm_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);

		}
        #endregion
        #endregion
    }

    /// <summary>
    /// 用来标高排序的比较器
    /// </summary>
    public class LevelComparer : IComparer<Level>
    {
        public LevelComparer()
        {
        }

        /// <summary>
        /// Orders levels ascending by Elevation; levels with equal elevations compare as 0, and
        /// List.Sort does not keep their original order.
        /// </summary>
        public int Compare(Level x, Level y)
        {
            return x.Elevation.CompareTo(y.Elevation);
        }
    }
}
