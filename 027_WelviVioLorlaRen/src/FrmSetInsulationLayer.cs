/*
 * A Revit dialog lists wall types with their heat transfer coefficient (K value), a target
 * energy-saving value and a computed insulation thickness, and writes that thickness to the
 * checked wall types. The constructor calls WallInfoOperate to fill listHR with stored
 * coefficients and wts with the wall types GetTermWallType returns for WallKind.Basic. Load then
 * builds listNeedHR, one row per wall type, binds it to the grid and checks every row. Clicking
 * the standard column opens FrmCheckWall, and a changed standard value recomputes that row's
 * thickness. btnSet_Click copies the checkbox states onto listNeedHR, then sets layer thickness
 * and stores coefficients inside one Revit transaction.
 */
namespace WelviVio.LorlaRen
{
using WelviVio.BIM;
using WelviVio.Controls;
using WelviVio.LIB;
using WelviVio.Revit;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using WelviVio.DataModel;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

    /// <summary>
    /// 窗体类：计算并设置墙体的保温层具体厚度
    /// </summary>
    /// <remarks>2014/09/15</remarks>
    public class FrmSetInsulationLayer : Form
    {
        /// <summary>
        /// 文档
        /// </summary>
        private UIDocument uiDoc;

        /// <summary>
        /// icontainer定义
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Four text columns bind through DataPropertyName to the HeatRatio properties WallName,
        /// KValue, StandardValue and LayerThick. ColCheck is unbound, so its state exists only in
        /// the grid.
        /// </summary>
        private WelviVio.Controls.HYGridView dgvHeatRatio;
        private System.Windows.Forms.Button btnCancle;
        private System.Windows.Forms.Button btnSet;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.DataGridViewCheckBoxColumn ColCheck;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColWallTypeName;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColWallHeatRatio;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColStandardRatio;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColLayerThick;

        /// <summary>
        /// 传热系数
        /// </summary>
        IList<HeatRatio> listHR = new List<HeatRatio>();

        /// <summary>
        /// 需要添加保温层的墙体
        /// </summary>
        IList<HeatRatio> listNeedHR = new List<HeatRatio>();

        /// <summary>
        /// Filled in the constructor; GetDocWallType builds one row per item, and btnSet_Click
        /// matches rows back to these wall types by name.
        /// </summary>
        WallTypeSet wts = new WallTypeSet();

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="uiDocument"></param>
        public FrmSetInsulationLayer(UIDocument uiDocument)
        {
            this.InitializeComponent();
            this.Icon = LIB.Resources.WelviVioIcon;
            this.uiDoc = uiDocument;
            this.dgvHeatRatio.AutoGenerateColumns = false;
            WallInfoOperate.SetWallTypeDefaultName(uiDoc.Document, 1.1);
            // Entries are keyed by WallName. Besides wall types, the list holds an entry named
            // "保温导热系数" whose KValue GetWallThermal reads as the insulation conductivity.
            listHR = WallInfoOperate.GetAllWallHeatRatio();
            wts = WallInfoOperate.GetTermWallType(uiDoc.Document, WallKind.Basic, 1);
        }

        /// <summary>
        /// 加载事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FrmSetInsulationLayer_Load(object sender, EventArgs e)
        {
            
            listNeedHR = GetDocWallType(listHR, wts);
            this.dgvHeatRatio.DataSource = listNeedHR;
            //默认全部选中
            foreach (DataGridViewRow item in this.dgvHeatRatio.Rows)
            {
                
                // The checkbox column has no bound property, so the ticks are copied to
                // HeatRatio.IsChecked by SetHeatRatioByGridView only when the user sets the
                // thickness.
                item.Cells["ColCheck"].Value = true;
            }
        }

        /// <summary>
        /// 获取所有墙体类型，并计算其保温层厚度
        /// </summary>
        /// <param name="listHR"></param>
        /// <param name="wts"></param>
        /// <returns></returns>
        private IList<HeatRatio> GetDocWallType(IList<HeatRatio> listHR, WallTypeSet wts)
        {
            IList<HeatRatio> listHRNeed = new List<HeatRatio>();

            //获取保温层传导系数
            double thermal = GetWallThermal(listHR);
            //获取所有墙体及其传热系数
            foreach (WallType item in wts)
            {
                // KValue comes from the first listHR entry with the same name; with no match it
                // keeps the HeatRatio default.
                HeatRatio heat = new HeatRatio();
                heat.WallName = item.Name;
                foreach (HeatRatio heat1 in listHR)
                {
                    if (heat1.WallName == item.Name)
                    {
                        heat.KValue = heat1.KValue;
                        break;
                    }
                }

                // A fresh FrmCheckWall is made for each wall type only to call GetWallHeatRatio;
                // the dialog is not shown here.
                FrmCheckWall frmCheck = new FrmCheckWall(uiDoc, true);
                heat.StandardValue = frmCheck.GetWallHeatRatio(uiDoc.Document, 3);
                // The same conductivity value is used for every row.
                heat.LayerThick = GetLayerThick(heat.KValue, heat.StandardValue, thermal);
                listHRNeed.Add(heat);
            }
            return listHRNeed;
        }

        /// <summary>
        /// 获取保温层热传导系数
        /// </summary>
        /// <param name="listHR"></param>
        /// <returns></returns>
        public double GetWallThermal(IList<HeatRatio> listHR)
        {
            // When no entry has the conductivity name, 0 is returned. GetLayerThick then gives 0
            // mm if K ≤ standard and the 5 mm floor otherwise.
            double thermal = 0;

            foreach (HeatRatio heat in listHR)
            {
                if (heat.WallName == "保温导热系数")
                {
                    thermal = heat.KValue;
                    break;
                }
            }
            return thermal;
        }

        /// <summary>
        /// 根据表格中的数据更新传热系数列表
        /// </summary>
        /// <param name="listHR"></param>
        /// <param name="dgv"></param>
        /// <returns></returns>
        private IList<HeatRatio> SetHeatRatioByGridView(IList<HeatRatio> listHR, DataGridView dgv)
        {
            // This is the same list object, not a copy, so IsChecked is set directly on the
            // passed-in items.
            IList<HeatRatio> listNewHR = listHR;

            foreach (DataGridViewRow dr in dgv.Rows)
            {
                //获取名称
                string name = dr.Cells["ColWallTypeName"].Value.ToString();
                //复选框
                DataGridViewCheckBoxCell cb = dr.Cells["ColCheck"] as DataGridViewCheckBoxCell;

                bool value = false;
                // The checkbox's formatted text decides the flag; any text other than "True"
                // leaves it false.
                string s = cb.FormattedValue.ToString();
                switch (s)
                {
                    case "False":
                        value = false;
                        break;
                    case "True":
                        value = true;
                        break;
                    default:
                        break;
                }
                // Every entry with a matching name is updated, so duplicate names all receive the
                // same flag.
                foreach (HeatRatio item in listNewHR)
                {
                    if (item.WallName == name)
                    {
                        item.IsChecked = value;
                    }
                }
            }
            return listNewHR;
        }

        /// <summary>
        /// 根据保温层计算公式计算保温层厚度
        /// </summary>
        /// <param name="kValue"></param>
        /// <param name="standardValue"></param>
        /// <param name="thermal"></param>
        /// <returns></returns>
        public static int GetLayerThick(double kValue, double standardValue,double thermal)
        {
            // The thickness in metres is λ·(K−K0)/(K0·K), that is λ·(1/K0 − 1/K); it is then
            // converted to mm and rounded with Math.Round's default to-even rounding. Example:
            // λ=0.04, K=1.5, K0=0.6 gives 0.036/0.9 = 0.04 m, so 40 mm. K ≤ K0 returns 0.
            int layerThick = 0;

            if (kValue > standardValue)
            {
                double temLayerThick = thermal * (kValue -standardValue) / (standardValue * kValue);
                layerThick = System.Convert.ToInt32(Math.Round(temLayerThick * 1000, 0));
                // Any positive result under 5 mm is raised to 5. Example: λ=0.04, K=0.62, K0=0.6
                // gives about 2 mm, which becomes 5.
                if (layerThick < 5)
                {
                    layerThick = 5;
                }
            }
            
            return layerThick;
        }

        /// <summary>
        /// "设置厚度"按钮点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSet_Click(object sender, EventArgs e)
        {
            // The transaction is created up front but started only when at least one checked row
            // matches a wall type.
            Transaction transaction = new Transaction(uiDoc.Document, "设置保温层厚度");
            try
            {
                IList<HeatRatio> listNewHR = SetHeatRatioByGridView(listNeedHR, dgvHeatRatio);

                //设置墙体厚度 
                int num = 0;
                // This first pass only counts checked rows whose name matches a wall type; a
                // checked row with LayerThick 0 still counts.
                foreach (HeatRatio heat in listNewHR)
                {
                    foreach (WallType wt in wts)
                    {
                        if (heat.WallName == wt.Name)
                        {
                            if (heat.IsChecked)
                            {
                                num++;
                            }
                        }
                    }
                }
                if (num > 0)
                {
                    transaction.Start();
                    // ModifyWallHeatRatio runs for every row, checked or not, inside the
                    // transaction.
                    foreach (HeatRatio heat in listNewHR)
                    {
                        foreach (Autodesk.Revit.DB.WallType wt in wts)
                        {
                            if (heat.WallName == wt.Name)
                            {
                                if (heat.IsChecked && heat.LayerThick > 0)
                                {
                                    // This writes the thickness for the wall type using all
                                    // document materials. KValue is then set to the standard
                                    // value, so the stored coefficient reflects the insulated
                                    // wall. The break stops at the first matching wall type.
                                    HYRevitTools.SetWallLayerThick(wt, heat.LayerThick, HYRevitTools.GetAllMaterial(uiDoc.Document));
                                    heat.KValue = heat.StandardValue;
                                    break;
                                }
                            }

                        }
                        //更新值
                        WallInfoOperate.ModifyWallHeatRatio(heat);

                    }
                    transaction.Commit();
                    HYMessageBox.Show("修改保温层厚度完成！");
                }
                else
                {
                    HYMessageBox.Show("没有做任何修改！");

                }
            }
            catch (Exception)
            {
                // On any exception the transaction is rolled back and the exception is rethrown,
                // so Close below is skipped.
                transaction.RollBack();
                throw;
            }
            this.Close();
        }

        /// <summary>
        /// Only the checkbox column is editable. All other cells cancel the edit, and the standard
        /// value is changed only through the dialog in CellClick.
        /// </summary>
        private void dgvHeatRatio_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            if (this.dgvHeatRatio.Columns[e.ColumnIndex].Name == "ColCheck")
            {
                e.Cancel = false;
            }
            else
            {
                e.Cancel = true;
            }
            
        }

        private void dgvHeatRatio_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // A RowIndex below 0 is a header click, which is ignored.
            if (this.dgvHeatRatio.Columns[e.ColumnIndex].Name != "ColStandardRatio" || e.RowIndex < 0)
            {
                return;
            }
            else
            {
                FrmCheckWall frmCheck = new FrmCheckWall(uiDoc, true);
                DialogResult d = frmCheck.ShowDialog();
                if (d == DialogResult.Yes)
                {
                    // Assigning the cell raises CellValueChanged, which recomputes this row's
                    // thickness.
                    this.dgvHeatRatio.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = frmCheck.standardValue;
                }
            }
        }

        private void dgvHeatRatio_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (this.dgvHeatRatio.Columns[e.ColumnIndex].Name != "ColStandardRatio")
            {
                return;
            }
            double kValue = Convert.ToDouble(this.dgvHeatRatio.Rows[e.RowIndex].Cells["ColWallHeatRatio"].Value);
            double standValue = Convert.ToDouble(this.dgvHeatRatio.Rows[e.RowIndex].Cells["ColStandardRatio"].Value);
            this.dgvHeatRatio.Rows[e.RowIndex].Cells["ColLayerThick"].Value = GetLayerThick(kValue, standValue,GetWallThermal(listHR));
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only on an explicit Dispose, not from a
            // finalizer.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.btnCancle = new System.Windows.Forms.Button();
            this.btnSet = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.dgvHeatRatio = new WelviVio.Controls.HYGridView();
            this.ColCheck = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.ColWallTypeName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColWallHeatRatio = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColStandardRatio = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColLayerThick = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dgvHeatRatio)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancle
            // 
            this.btnCancle.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancle.Location = new System.Drawing.Point(414, 223);
            this.btnCancle.Name = "btnCancle";
            this.btnCancle.Size = new System.Drawing.Size(65, 25);
            this.btnCancle.TabIndex = 1;
            this.btnCancle.Text = "取消";
            this.toolTip1.SetToolTip(this.btnCancle, "关闭窗口");
            this.btnCancle.UseVisualStyleBackColor = true;
            // 
            // btnSet
            // 
            this.btnSet.Location = new System.Drawing.Point(343, 223);
            this.btnSet.Name = "btnSet";
            this.btnSet.Size = new System.Drawing.Size(65, 25);
            this.btnSet.TabIndex = 3;
            this.btnSet.Text = "设置厚度";
            this.toolTip1.SetToolTip(this.btnSet, "设置选中墙体的保温层厚度");
            this.btnSet.UseVisualStyleBackColor = true;
            this.btnSet.Click += new System.EventHandler(this.btnSet_Click);
            // 
            // dgvHeatRatio
            // 
            this.dgvHeatRatio.AllowUserToAddRows = false;
            this.dgvHeatRatio.AllowUserToDeleteRows = false;
            this.dgvHeatRatio.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((byte)(219)), ((byte)(229)), ((byte)(241)));
            this.dgvHeatRatio.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvHeatRatio.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvHeatRatio.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvHeatRatio.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColCheck,
            this.ColWallTypeName,
            this.ColWallHeatRatio,
            this.ColStandardRatio,
            this.ColLayerThick});
            this.dgvHeatRatio.GridColor = System.Drawing.Color.FromArgb(((byte)(79)), ((byte)(129)), ((byte)(189)));
            this.dgvHeatRatio.Location = new System.Drawing.Point(5, 10);
            this.dgvHeatRatio.Name = "dgvHeatRatio";
            this.dgvHeatRatio.RowHeadersVisible = false;
            this.dgvHeatRatio.RowHeadersWidth = 32;
            this.dgvHeatRatio.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.White;
            this.dgvHeatRatio.RowsDefaultCellStyle = dataGridViewCellStyle2;
            this.dgvHeatRatio.RowTemplate.Height = 24;
            this.dgvHeatRatio.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvHeatRatio.ShowRowErrors = false;
            this.dgvHeatRatio.Size = new System.Drawing.Size(474, 208);
            this.dgvHeatRatio.TabIndex = 0;
            this.toolTip1.SetToolTip(this.dgvHeatRatio, "显示墙体传热系数及其要添加的保温层厚度\r\n单击\"节能传热系数\"列，弹出节能传热系数\r\n选择界面");
            this.dgvHeatRatio.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dgvHeatRatio_CellBeginEdit);
            this.dgvHeatRatio.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvHeatRatio_CellClick);
            this.dgvHeatRatio.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvHeatRatio_CellValueChanged);
            // 
            // ColCheck
            // 
            this.ColCheck.HeaderText = "";
            this.ColCheck.Name = "ColCheck";
            this.ColCheck.TrueValue = "";
            this.ColCheck.Width = 20;
            // 
            // ColWallTypeName
            // 
            this.ColWallTypeName.DataPropertyName = "WallName";
            this.ColWallTypeName.HeaderText = "外墙类型";
            this.ColWallTypeName.Name = "ColWallTypeName";
            this.ColWallTypeName.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.ColWallTypeName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ColWallTypeName.Width = 150;
            // 
            // ColWallHeatRatio
            // 
            this.ColWallHeatRatio.DataPropertyName = "KValue";
            this.ColWallHeatRatio.HeaderText = "墙体传热系数";
            this.ColWallHeatRatio.Name = "ColWallHeatRatio";
            this.ColWallHeatRatio.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.ColWallHeatRatio.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ColStandardRatio
            // 
            this.ColStandardRatio.DataPropertyName = "StandardValue";
            this.ColStandardRatio.HeaderText = "节能传热系数";
            this.ColStandardRatio.Name = "ColStandardRatio";
            this.ColStandardRatio.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.ColStandardRatio.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ColLayerThick
            // 
            this.ColLayerThick.DataPropertyName = "LayerThick";
            this.ColLayerThick.HeaderText = "保温层厚度(mm)";
            this.ColLayerThick.Name = "ColLayerThick";
            this.ColLayerThick.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.ColLayerThick.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // FrmSetInsulationLayer
            // 
            this.AcceptButton = this.btnSet;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancle;
            this.ClientSize = new System.Drawing.Size(484, 252);
            this.Controls.Add(this.btnSet);
            this.Controls.Add(this.btnCancle);
            this.Controls.Add(this.dgvHeatRatio);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmSetInsulationLayer";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "保温层厚度计算";
            this.Load += new System.EventHandler(this.FrmSetInsulationLayer_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvHeatRatio)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
