/*
 * Dialog that takes an upper limit for exterior wall heat transfer coefficients and either hands
 * it back to the caller or marks the model's wall types that exceed it. On load it matches the
 * document's site latitude and longitude against Revit's city list, finds the region whose name
 * fits that city, and preselects it in the combo box. The radio pair and the combo refill the text
 * box from the region's Shape3 or Shape4 limit. The check button either returns the typed limit
 * through standardValue or, inside one transaction, compares each wall type's KValue from the heat
 * ratio table against the limit and highlights walls of the failing types.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.UI;
using WelviVio.BIM;
using WelviVio.LIB;
using WelviVio.Revit;
using WelviVio.Controls;
using WelviVio.DataModel;


namespace WelviVio.LorlaRen
{
    public class FrmCheckWall : System.Windows.Forms.Form
    {
        private IContainer components;
        private GroupBox groupBox1;
        private ToolTip toolTip1;
        private GroupBox groupBox2;
        private RadioButton rdoShape3;
        private RadioButton rdoShape4;
        private Label label1;
        private System.Windows.Forms.ComboBox cmbRegion;
        private HYTextBox txtCoefficient;
        private GroupBox groupBox3;
        private Label label2;
        private Button btnCancle;
        private Button btnCheck;
        private UIDocument uiDoc;
        private UIApplication uiApp;
        /// <summary>
        /// Output of the dialog: set by the check button only when isSetLayer is true, and meant to
        /// be read by the caller when DialogResult is Yes.
        /// </summary>
        public double standardValue;
        /// <summary>
        /// When true, the check button returns the limit instead of examining walls.
        /// </summary>
        private bool isSetLayer;

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rdoShape4 = new System.Windows.Forms.RadioButton();
            this.rdoShape3 = new System.Windows.Forms.RadioButton();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.cmbRegion = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtCoefficient = new HYTextBox();
            this.btnCancle = new System.Windows.Forms.Button();
            this.btnCheck = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rdoShape4);
            this.groupBox1.Controls.Add(this.rdoShape3);
            this.groupBox1.Location = new System.Drawing.Point(8, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(109, 75);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "体形系数";
            this.toolTip1.SetToolTip(this.groupBox1, "建筑物外表面积与建筑物体积之比值");
            // 
            // rdoShape4
            // 
            this.rdoShape4.AutoSize = true;
            this.rdoShape4.Location = new System.Drawing.Point(8, 47);
            this.rdoShape4.Name = "rdoShape4";
            this.rdoShape4.Size = new System.Drawing.Size(95, 16);
            this.rdoShape4.TabIndex = 1;
            this.rdoShape4.Tag = "shape4";
            this.rdoShape4.Text = "0.3< X ≤0.4";
            this.rdoShape4.UseVisualStyleBackColor = true;
            this.rdoShape4.CheckedChanged += new System.EventHandler(this.rdoShape4_CheckedChanged);
            // 
            // rdoShape3
            // 
            this.rdoShape3.AutoSize = true;
            this.rdoShape3.Checked = true;
            this.rdoShape3.Location = new System.Drawing.Point(8, 21);
            this.rdoShape3.Name = "rdoShape3";
            this.rdoShape3.Size = new System.Drawing.Size(89, 16);
            this.rdoShape3.TabIndex = 0;
            this.rdoShape3.TabStop = true;
            this.rdoShape3.Tag = "shape3";
            this.rdoShape3.Text = "0 < X ≤0.3";
            this.rdoShape3.UseVisualStyleBackColor = true;
            this.rdoShape3.CheckedChanged += new System.EventHandler(this.rdoShape3_CheckedChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.cmbRegion);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Location = new System.Drawing.Point(118, 3);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(116, 75);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "分布地区";
            this.toolTip1.SetToolTip(this.groupBox2, "大致分五个地区：\r\n严寒A区（如哈尔滨）\r\n严寒B区（如长春）\r\n寒冷地区（如北京）\r\n夏热冬冷区（如南京）\r\n夏热冬暖区（如福州）");
            // 
            // cmbRegion
            // 
            this.cmbRegion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbRegion.FormattingEnabled = true;
            this.cmbRegion.Items.AddRange(new object[] {
            "严寒地区A区",
            "严寒地区B区",
            "寒冷地区",
            "夏热冬冷地区",
            "夏热冬暖地区"});
            this.cmbRegion.Location = new System.Drawing.Point(5, 46);
            this.cmbRegion.Name = "cmbRegion";
            this.cmbRegion.Size = new System.Drawing.Size(105, 20);
            this.cmbRegion.TabIndex = 1;
            this.cmbRegion.SelectedIndexChanged += new System.EventHandler(this.cmbRegion_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 23);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(101, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "建筑物所在地区：";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.label2);
            this.groupBox3.Controls.Add(this.txtCoefficient);
            this.groupBox3.Location = new System.Drawing.Point(8, 83);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(226, 48);
            this.groupBox3.TabIndex = 2;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "传热系数";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(7, 22);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(77, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "系数上限值：";
            // 
            // txtCoefficient
            // 
            this.txtCoefficient.Efficacious = -1;
            this.txtCoefficient.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtCoefficient.IsEmpty = false;
            this.txtCoefficient.IsInputMinus = false;
            this.txtCoefficient.IsInputPlus = false;
            this.txtCoefficient.IsInt = WelviVio.Controls.NumberType.Double;
            this.txtCoefficient.IsNumber = WelviVio.Controls.InputSelection.Strict;
            this.txtCoefficient.IsPositive = WelviVio.Controls.SymbolSelect.Plus;
            this.txtCoefficient.IsRecord = true;
            this.txtCoefficient.IsRemoveZero = true;
            this.txtCoefficient.Location = new System.Drawing.Point(84, 18);
            this.txtCoefficient.Name = "txtCoefficient";
            this.txtCoefficient.Prefix = "";
            this.txtCoefficient.Size = new System.Drawing.Size(136, 21);
            this.txtCoefficient.TabIndex = 1;
            // 
            // btnCancle
            // 
            this.btnCancle.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancle.Location = new System.Drawing.Point(169, 137);
            this.btnCancle.Name = "btnCancle";
            this.btnCancle.Size = new System.Drawing.Size(65, 25);
            this.btnCancle.TabIndex = 3;
            this.btnCancle.Text = "取消";
            this.btnCancle.UseVisualStyleBackColor = true;
            this.btnCancle.Click += new System.EventHandler(this.btnCancle_Click);
            // 
            // btnCheck
            // 
            this.btnCheck.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCheck.Location = new System.Drawing.Point(98, 137);
            this.btnCheck.Name = "btnCheck";
            this.btnCheck.Size = new System.Drawing.Size(65, 25);
            this.btnCheck.TabIndex = 4;
            this.btnCheck.Text = "检查";
            this.btnCheck.UseVisualStyleBackColor = true;
            this.btnCheck.Click += new System.EventHandler(this.btnCheck_Click);
            // 
            // FrmCheckWall
            // 
            this.AcceptButton = this.btnCheck;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancle;
            this.ClientSize = new System.Drawing.Size(241, 167);
            this.Controls.Add(this.btnCheck);
            this.Controls.Add(this.btnCancle);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmCheckWall";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "外墙传热系数检查";
            this.toolTip1.SetToolTip(this, "检查建筑物外墙体的传热系数是否符合节能标准设计规范");
            this.Load += new System.EventHandler(this.FrmCheckWall_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Starts empty and is replaced with the full region table in the Load handler, so
        /// SetTextContent finds nothing to show before Load.
        /// </summary>
        IList<RegionArea> listRA = new List<RegionArea>();

        public FrmCheckWall(UIDocument document, bool beSure)
        {
            this.Icon = LIB.Resources.WelviVioIcon;
            InitializeComponent();

            uiDoc = document;
            uiApp = document.Application;
            isSetLayer = beSure;
        }

        private void FrmCheckWall_Load(object sender, EventArgs e)
        {
            listRA = WallInfoOperate.GetAllRegionArea();
            InitialSurfaceInfo(listRA, this.GetProCityName(uiDoc.Document));
        }

        /// <summary>
        /// 获取当前城市名
        /// </summary>
        /// <param name="doc"></param>
        /// <returns></returns>
        private string GetProCityName(Document doc)
        {
            // Fallback name used when no Revit city lies within tolerance of the site.
            string currentCity = "北京";
            SiteLocation location = doc.SiteLocation;
            double latitude = location.Latitude; //纬度
            double longitude = location.Longitude; //经度
            // Returns the first city in Revit's list whose latitude and longitude both lie within
            // the DoubleEquals tolerance, so among several nearby cities the list order decides.
            City city = GetCity(uiApp, latitude, longitude);
            if (city != null)
            {
                currentCity = city.Name;
            }
            return currentCity;
        }

        /// <summary>
        /// 通过经度纬度获取城市
        /// </summary>
        /// <param name="uiApplicate">应用程序</param>
        /// <param name="latitude">纬度</param>
        /// <param name="longitude">经度</param>
        /// <returns></returns>
        private City GetCity(UIApplication uiApplicate, double latitude, double longitude)
        {
            foreach (City city in uiApplicate.Application.Cities)
            {
                if (DoubleEquals(city.Latitude, latitude) && DoubleEquals(city.Longitude, longitude))
                {
                    return city;
                }
            }
            return null;
        }

        /// <summary>
        /// 比较与组件库中的纬度和经度
        /// </summary>
        /// <param name="x">比较值</param>
        /// <param name="y">比较值</param>
        /// <returns></returns>
        public bool DoubleEquals(double x, double y)
        {
            // The factor is π/180; dividing radian values by it gives degrees, so coordinates
            // match when they differ by less than 1.5 degrees, e.g. 0.50 and 0.52 radians differ
            // by about 1.15 degrees and match.
            double pi = 0.01745329251994329444444444444444;
            return Math.Abs(x / pi - y / pi) < 1.5;
        }

        /// <summary>
        /// 获取墙体导热系数
        /// </summary>
        /// <param name="doc">文档</param>
        /// <param name="shape">体形系数，3:0 &lt; X ≤0.3;4:0.3&lt; X ≤0.4</param>
        /// <returns></returns>
        public double GetWallHeatRatio(Document doc, int shape)
        {
            // This local hides the field, so the method returns the limit without setting the
            // public standardValue.
            double standardValue = -1;
            IList<RegionArea> listRA = WallInfoOperate.GetAllRegionArea();
            double shape3 = -1;
            double shape4 = -1;
            string pointName = this.GetProCityName(doc);
            // There is no break, so when several regions match, the last one in the table supplies
            // the values; a region matches when the city name equals or contains its name.
            foreach (RegionArea r in listRA)
            {
                if (r.Name == pointName || pointName.Contains(r.Name))
                {
                    shape3 = r.Shape3;
                    shape4 = r.Shape4;
                }
            }

            //如果地区没匹配到，就选择采暖地区的值
            if (shape3 < 0)
            {
                // This fallback reads the third table entry, so the table needs at least three
                // rows.
                shape3 = listRA[2].Shape3;
                shape4 = listRA[2].Shape4;
            }
            //获取导出系数
            switch (shape)
            {
                case 3:
                    standardValue = shape3;
                    break;
                case 4:
                    standardValue = shape4;
                    break;
                // Any shape number other than 3 or 4 takes the 0–0.3 limit.
                default:
                    standardValue = shape3;
                    break;
            }
            return standardValue;
        }

        private void InitialSurfaceInfo(IList<RegionArea> listRA, string pointName)
        {
            int defaultRegion = -1;
            foreach (RegionArea r in listRA)
            {
                if (r.Name == pointName || pointName.Contains(r.Name))
                {
                    // RTypeId is used directly as the combo index, so it must lie within the five
                    // regions.
                    defaultRegion = Convert.ToInt32(r.RTypeId);
                }
            }
            if (defaultRegion < 0)
            {
                // An unmatched city takes the RTypeId of the fourth table entry, which then
                // becomes the combo index.
                defaultRegion = Convert.ToInt32(listRA[3].RTypeId);
            }
            // Assigning SelectedIndex raises SelectedIndexChanged, which already calls
            // SetTextContent; the call below repeats it.
            this.cmbRegion.SelectedIndex = defaultRegion;

            SetTextContent();
        }

        private void rdoShape3_CheckedChanged(object sender, EventArgs e)
        {
            // Both buttons sit in groupBox1, so checking one already unchecks the other; each
            // change raises both handlers and SetTextContent runs twice.
            if (rdoShape3.Checked)
            {
                rdoShape4.Checked = false;
            }
            else
            {
                rdoShape4.Checked = true;
            }
            SetTextContent();
        }

        private void rdoShape4_CheckedChanged(object sender, EventArgs e)
        {
            if (rdoShape4.Checked)
            {
                rdoShape3.Checked = false;
            }
            else
            {
                rdoShape3.Checked = true;
            }
            SetTextContent();
        }

        private void SetTextContent()
        {
            foreach (RegionArea r in listRA)
            {
                // RTypeId doubles as the combo index, so the combo's item order must match the
                // table's type ids; if nothing matches, the text box keeps its previous value.
                if (r.RTypeId == this.cmbRegion.SelectedIndex)
                {
                    if (rdoShape3.Checked)
                    {
                        this.txtCoefficient.Text = r.Shape3.ToString();
                        break;
                    }
                    else if (rdoShape4.Checked)
                    {
                        this.txtCoefficient.Text = r.Shape4.ToString();
                        break;
                    }
                }
            }
        }

        private void cmbRegion_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetTextContent();
        }

        private void btnCancle_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnCheck_Click(object sender, EventArgs e)
        {
            // Parses with the current culture; non-numeric text throws a FormatException.
            double standard = Convert.ToDouble(txtCoefficient.Text);
            // A zero or negative limit becomes 0.1, so every wall type whose KValue is above 0.1
            // is then flagged.
            if (standard <= 0)
            {
                //防止为0
                standard = 0.1;
            }
            
            if (isSetLayer)
            {
                standardValue = standard;
                // The button's own DialogResult of Cancel is applied before Click is raised, so
                // this Yes overrides it and tells the caller to read standardValue; in the other
                // branch the dialog closes with Cancel.
                this.DialogResult = DialogResult.Yes;
                return;
            }

            //检查不一样的传热系数墙体是否存在，如果没有，则创建，确保原有的墙体传热系数不变
            Transaction trans = new Transaction(uiDoc.Document, "检查墙体传热系数");
            trans.Start();

            // Runs after Start so whatever it changes in the model is undone by the rollback below
            // when the model has no walls.
            WallInfoOperate.SetWallTypeDefaultName(uiDoc.Document, 1.125);
            IList<Wall> listTm = new List<Wall>();
            IList<Element> elementList = HYElementFilter.GetElementByCategory(uiDoc.Document,
                typeof(Wall), BuiltInCategory.OST_Walls);
            foreach (Element e0 in elementList)
            {
                listTm.Add(e0 as Wall);
            }
            if (listTm.Count <= 0)
            {
                HYMessageBox.Show("没有要检查的墙体！");
                trans.RollBack();
                return;
            }
            //获取项目中所有墙类型
            WallTypeSet wts = WallInfoOperate.GetTermWallType(listTm, WallKind.Basic, 1);

            //给墙体类型赋传热系数，筛选出不满足的墙体
            //如果墙体传热系数小于0，表示没有赋值传热系数
            WallTypeSet wts2 = new WallTypeSet();
            IList<HeatRatio> listWHR =WallInfoOperate.GetAllWallHeatRatio();
            // Wall types are linked to the table by exact type name; types with no matching row
            // are never flagged, and a KValue equal to the limit passes, e.g. a limit of 0.45
            // flags 0.6 but not 0.45.
            foreach (WallType wt in wts)
            {
                foreach (HeatRatio hr in listWHR)
                {
                    if (wt.Name != hr.WallName)
                    {
                        continue;
                    }
                    if (hr.KValue > standard)
                    {
                        wts2.Insert(wt);
                    }
                }
            }
            Selection sel = uiDoc.Selection;
            foreach (WallType wt in wts2)
            {
                // Highlights the walls of each failing type through the document's selection.
                WallInfoOperate.BrightTermWall(listTm, wt, sel);
            }

            HYMessageBox.Show("检查完成，亮线墙体\n为传热系数不符合规范墙体");
            // Regenerates before Commit so the model reflects the transaction's changes when it
            // closes.
            uiDoc.Document.Regenerate();
            trans.Commit();
        }
    }
}
