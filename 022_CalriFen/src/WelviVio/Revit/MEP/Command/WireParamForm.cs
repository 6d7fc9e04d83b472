/*
 * Shows a wire settings dialog whose PropertyGrid edits a WireParameters object. On load it fills
 * three dropdown sources: wire types from the Revit document, line types from an XML data file,
 * and three fixed lay modes. It sets defaults and then overwrites them with the values saved in a
 * temp file. Closing the form writes the values back to that file. In non-modal mode, closing also
 * sets isClose and sends an Escape keystroke. The constructor picks the mode, and the mode decides
 * which controls show and whether a ninth line is saved.
 */
#region 命名空间引用
using System;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.UI;

using WelviVio.LIB;
using WelviVio.LIB.HYPropertyGrid;
using WelviVio.Revit.MEP;
using WelviVio.Revit.MEP.Public;
using WelviVio.Revit.MEP.Modeling;

#endregion

namespace WelviVio.Revit.MEP.Command
{
    /// <summary>
    /// 导线设置
    /// </summary>
    public partial class WireParamForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Used only by GetWireType to build the element collector.
        /// </summary>
        private Document doc = null;                //Revit文档
        /// <summary>
        /// Set to true only in FormClosed when isNonMode is set, so a caller can see that the
        /// non-modal form has gone.
        /// </summary>
        public bool isClose = false;                //窗口关闭标示
        /// <summary>
        /// Set to Failed when no wire types or line types are found; btnOK_Click checks it.
        /// </summary>
        public Result ResultDlg { get; set; }       //窗口返回结果
        private bool isNonMode = false;             //无模式带参交互设置线缆
        /// <summary>
        /// Filled in FillPropertyGridByWireParam; LoadDlgData matches the saved wire type name
        /// against it, so it must be filled first.
        /// </summary>
        private IList<Element> wireTypeSet = null;  //文档类型中获取导线类型集合
        /// <summary>
        /// This object is the grid's SelectedObject, so grid edits write straight into it; callers
        /// read it after the form closes.
        /// </summary>
        public WireParameters wireParameters = new WireParameters();//线缆参数
        /// <summary>
        /// Loaded from the XML file; btnOK_Click searches it by Title.
        /// </summary>
        public List<LineType> lineTypeList = new List<LineType>();//线型类型集合

        /// <summary>
        /// Imports keybd_event from user32; FormClosed calls it twice to press and then release
        /// Escape.
        /// </summary>
        [ DllImport( "user32.dll", EntryPoint = "keybd_event" ) ]
        public static extern void keybd_event(
            byte bVk,　//虚拟键值
            byte bScan,// 一般为0
            int dwFlags,　//这里是整数类型 0 为按下，2为释放
            int dwExtraInfo　 //这里是整数类型 一般情况下设成为 0
        );

        //--------------------------------------------------------------
        public WireParamForm(Document m_doc,EnumFormMode formMode)
        {
            // Must run before the mode branch, because the branch changes controls that
            // InitializeComponent creates.
            InitializeComponent();
            doc = m_doc;
            // Non-modal: OK and Cancel are hidden and the corner-style combo shows with two
            // entries (chamfer, arc), defaulting to index 0.
            if(EnumFormMode.Non_mode == formMode)
            {
                //无模式设置线缆
                this.btnOK.Visible = false;
                this.btnCancel.Visible = false;
                this.lblWire.Visible = true;
                this.cbxWire.Visible = true;
                this.cbxWire.Items.Add("倒角");
                this.cbxWire.Items.Add("弧线");
                this.cbxWire.SelectedIndex = 0;
                this.Height = 254;
                // Later makes FormClosed send Escape and makes the data file carry a ninth line.
                isNonMode = true;
            }
            else
            {
                //模态设置线缆
                this.btnOK.Visible = true;
                this.btnCancel.Visible = true;
                this.lblWire.Visible = false;
                this.cbxWire.Visible = false;
                // Modal: the grid moves up to y=11 where the combo was, and the buttons move to
                // y=200.
                this.Height = 260;
                this.btnOK.Location = new System.Drawing.Point( 11, 200 );
                this.btnCancel.Location = new System.Drawing.Point( 112, 200 );
                this.propertyGrid1.Location = new System.Drawing.Point( 11, 11 );
                
            }
        }
        //-------------------------初始化执行---------------------------
        private void WireParamForm_Load(object sender, System.EventArgs e)
        {
            Icon = Resources.WelviVioIcon;
            // Fills defaults before LoadDlgData, so saved values replace them and unmatched ones
            // keep the defaults.
            FillPropertyGridByWireParam();
            LoadDlgData();
        }
        //------------根据WireParameters填充PropertyGrid控件--------------
        private void FillPropertyGridByWireParam()
        {
            #region 线缆类型
            // Alist is reached through the type name, so it is shared; clearing it stops entries
            // repeating when the form opens again.
            ComboBoxItemWireType.Alist.Clear();

            wireTypeSet = GetWireType();

            // With no wire types the form reports it, marks Failed and closes without filling the
            // other lists.
            if (wireTypeSet.Count == 0 || wireTypeSet == null)
            {
                MessageBox.Show( "当前项目中未检测到导线类型", "鸿业提示" );
                this.ResultDlg = Result.Failed;
                this.Close();
                return;
            }
            if (wireTypeSet != null && wireTypeSet.Count > 0)
            {
                foreach (Element type in wireTypeSet)
                {
                    ComboBoxItemWireType.Alist.Add(type.Name);
                }
            }

            //默认值
            wireParameters.WireType = wireTypeSet[0].Name;
            #endregion
            #region 线型
            ComboBoxItemLineType.Alist.Clear();

            // Reads the line types from Data\ElectricalData\ElectricalLinetype.xml under the
            // application root.
            CalriFen.WirePlace.LineTypeXMLManage xml = new CalriFen.WirePlace.LineTypeXMLManage( global::Assist.AssistFunc.GetAppRootPath() + "\\Data\\ElectricalData\\ElectricalLinetype.xml" );
            lineTypeList = xml.GetLineType();
            if (lineTypeList.Count == 0 || lineTypeList == null)
            {
                MessageBox.Show( "当前项目中未检测到导线线型", "鸿业提示" );
                this.ResultDlg = Result.Failed;
                this.Close();
                return;
            }
            foreach (var type in lineTypeList)
            {
                ComboBoxItemLineType.Alist.Add(type.Title);
            }
            // The first Title in the XML becomes the default line type.
            wireParameters.LineType = lineTypeList[0].Title;
            #endregion
            #region  布放方式
            ComboBoxItemLayMode.Alist.Clear();
            // Three fixed lay-mode codes, with BC as the default.
            ComboBoxItemLayMode.Alist.Add( "BC" );
            ComboBoxItemLayMode.Alist.Add( "TC" );
            ComboBoxItemLayMode.Alist.Add( "CE" );
            wireParameters.LayMode = "BC";
            #endregion
            // Bound last, so the grid first shows the defaults set above.
            this.propertyGrid1.SelectedObject = wireParameters;
        }

        //-----------------从Revit文档中获取导线类型集合-----------------------
        public IList<Element> GetWireType()
        {
            FilteredElementCollector fec = new FilteredElementCollector(doc);
            // Returns every WireType element in the document, in the order the collector yields
            // them.
            return fec.OfClass(typeof(WireType)).ToElements();
        }
        //------------加载上次配置信息到UI上------------------------
        private void LoadDlgData()
        {
            string path = System.IO.Path.GetTempPath();
            // GetTempPath ends with a separator, so this gives a path such as
            // ...\Temp\WireParamForm.dat.
            string path1 = path + "WireParamForm.dat";
            // On first use there is no file, so the defaults stay.
            if (!System.IO.File.Exists(path1))
                return;
            System.IO.FileStream fs = new System.IO.FileStream(path1, FileMode.Open);
            System.IO.StreamReader sr = new System.IO.StreamReader(fs);
            try
            {
            // The lines must be read in the order SaveDlgData writes them: wire type, line type,
            // hot, ground, neutral, hot section, section, lay mode, then the optional corner
            // index.
            sr.BaseStream.Seek(0, System.IO.SeekOrigin.Begin);
            //导线类型(rvt中的)
            string buffer = sr.ReadLine();
            foreach (Element e in wireTypeSet)
            {
                // The wire type is restored only if a type with that trimmed name still exists;
                // otherwise the default remains.
                if (e.Name == buffer.Trim())
                {
                    wireParameters.WireType = buffer;
                    break;
                }
            }
            //线型
            buffer = sr.ReadLine();
            // Line type and lay mode are restored without checking them against their lists.
            wireParameters.LineType = buffer;
            //火线根数
            buffer = sr.ReadLine();
            // If the file ends early, Convert.ToInt32(null) gives 0; text that is not a number
            // throws, and the finally only closes the streams.
            wireParameters.WireHot = Convert.ToInt32(buffer);
            //地线根数
            buffer = sr.ReadLine();
            wireParameters.WireGround = Convert.ToInt32(buffer);
            //零线根数
            buffer = sr.ReadLine();
            wireParameters.WireNeutral = Convert.ToInt32(buffer);
            //火线截面
            buffer = sr.ReadLine();
            wireParameters.HotWireCrossSection = Convert.ToDouble(buffer);
            //导线规格
            buffer = sr.ReadLine();
            wireParameters.WireCrossSection = Convert.ToDouble(buffer);
            //布放方式
            buffer = sr.ReadLine();
            wireParameters.LayMode = buffer;
            //转弯样式
            if (this.cbxWire.Visible == true)
            {
                buffer = sr.ReadLine();
                cbxWire.SelectedIndex = Convert.ToInt32(buffer);
            }
            }
            finally
            {
                // Closes both streams even when parsing throws.
                sr.Close();
                fs.Close();
            }
        }
        //------------保存上次配置信息到UI上------------------------
        public void SaveDlgData()
        {
            string path = System.IO.Path.GetTempPath();
            string path1 = path + "WireParamForm.dat";
            // FileMode.Create overwrites the earlier file on every save.
            System.IO.FileStream fs = new System.IO.FileStream(path1, FileMode.Create);
            System.IO.StreamWriter sw = new System.IO.StreamWriter(fs);
            string buffer = "";
            //导线类型
            buffer = this.wireParameters.WireType;
            sw.WriteLine(buffer);
            //线型
            buffer = this.wireParameters.LineType;
            sw.WriteLine(buffer);
            //火线根数
            buffer = this.wireParameters.WireHot.ToString();
            sw.WriteLine(buffer);
            //地线根数
            buffer = this.wireParameters.WireGround.ToString();
            sw.WriteLine(buffer);
            //零线根数
            buffer = this.wireParameters.WireNeutral.ToString();
            sw.WriteLine(buffer);
            //火线截面
            buffer = this.wireParameters.HotWireCrossSection.ToString();
            sw.WriteLine(buffer);
            //导线规格
            buffer = this.wireParameters.WireCrossSection.ToString();
            sw.WriteLine(buffer);
            //布放方式
            buffer = this.wireParameters.LayMode;
            sw.WriteLine(buffer);
            //转弯样式
            if(this.cbxWire.Visible == true)
            {
                // Stores the corner style as an index: 0 for chamfer, 1 for arc.
                buffer = cbxWire.SelectedIndex.ToString();
                sw.WriteLine(buffer);
            }
            sw.Flush();
            sw.Close();
            fs.Close();
        }

        //确定按钮
        private void btnOK_Click(object sender, System.EventArgs e)
        {
            // Failed comes from an empty wire-type or line-type list found during load.
            if (this.ResultDlg == Result.Failed)
            {
                MessageBox.Show( "参数设置失败！", "鸿业提示" );
                return;
            }
            else
            {
                string lineTypeName = wireParameters.LineType;
                LineType lineType = new LineType();
                
                // Stops at the first LineType whose Title equals the grid's chosen line type.
                foreach (WelviVio.Revit.MEP.Modeling.LineType _lineType in lineTypeList)
                {
                    if (lineTypeName == _lineType.Title)
                    {
                        break;
                    }
                }
            }
        }
        //-------------取消按钮-------------
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            // Close raises FormClosed, which saves the settings.
            this.Close();
        }
        private void WireParamForm_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            // Runs on every close, including Cancel and the early closes after a failed load.
            SaveDlgData();
            if (isNonMode)
            {
                isClose = true;//标识无模式带参鸿业绘制导线退出
                // 27 is the virtual-key code for Escape.
                byte vKey = 27;  //ESC键对应的键码
                int KEYEVENTF_EXTENDEDKEY = 0;
                int KEYEVENTF_KEYUP = 2;
                // A flag of 0 presses the key and 2 releases it, so the foreground window gets a
                // full Escape keystroke.
                keybd_event(vKey, 0, KEYEVENTF_EXTENDEDKEY, 0);
                keybd_event(vKey, 0, KEYEVENTF_KEYUP, 0);
            }
        }


        #region 自动生成代码

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose( bool disposing )
        {
            // Disposes designer components only on an explicit dispose, then lets the base form
            // release its own resources.
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.propertyGrid1 = new System.Windows.Forms.PropertyGrid();
            this.lblWire = new System.Windows.Forms.Label();
            this.cbxWire = new System.Windows.Forms.ComboBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // propertyGrid1
            // 
            this.propertyGrid1.HelpVisible = false;
            this.propertyGrid1.Location = new System.Drawing.Point(11, 36);
            this.propertyGrid1.Name = "propertyGrid1";
            this.propertyGrid1.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            this.propertyGrid1.Size = new System.Drawing.Size(176, 180);
            this.propertyGrid1.TabIndex = 4;
            this.propertyGrid1.ToolbarVisible = false;
            // 
            // lblWire
            // 
            this.lblWire.AutoSize = true;
            this.lblWire.Location = new System.Drawing.Point(11, 15);
            this.lblWire.Name = "lblWire";
            this.lblWire.Size = new System.Drawing.Size(41, 12);
            this.lblWire.TabIndex = 36;
            this.lblWire.Text = "导线：";
            // 
            // cbxWire
            // 
            this.cbxWire.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxWire.FormattingEnabled = true;
            this.cbxWire.Location = new System.Drawing.Point(53, 10);
            this.cbxWire.Name = "cbxWire";
            this.cbxWire.Size = new System.Drawing.Size(134, 20);
            this.cbxWire.TabIndex = 35;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(113, 224);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 38;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(11, 224);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 37;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // WireParamForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(198, 256);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lblWire);
            this.Controls.Add(this.cbxWire);
            this.Controls.Add(this.propertyGrid1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WireParamForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "设备连线";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.WireParamForm_FormClosed);
            this.Load += new System.EventHandler(this.WireParamForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private PropertyGrid propertyGrid1;
        private Label lblWire;
        private Button btnCancel;
        private Button btnOK;
        /// <summary>
        /// Public so that a caller can read the corner style chosen in non-modal mode.
        /// </summary>
        public System.Windows.Forms.ComboBox cbxWire;

        #endregion
    }
}
