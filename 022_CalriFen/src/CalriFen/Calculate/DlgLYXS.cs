/*
 * A modal grid for editing one luminaire's utilization factors in the LYXS table. The constructor
 * reads the distinct ceiling/wall/ground reflectance triples to make one column per FactorGroup,
 * and the distinct RCR_RI values to make one row per value. Load then places each stored factor in
 * the cell found by column name and row header text. The confirm button writes every cell back by
 * updating or inserting a row. CellLeave and CellParsing share the val field so that rejected
 * input falls back to the last value left.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using SolneRio.DataManager;
using WelviVio.LIB;
namespace CalriFen.Calculate
{
    public class DlgLYXS : Form
    {
        #region field
        private System.ComponentModel.IContainer components;
        private Button button1;
        private Button button2;
        private Button button3;
        public Button button4;
        /// <summary>
        /// Luminaire ID that filters every query, both when loading and when saving.
        /// </summary>
        public int number;
        public WelviVio.Controls.HYGridView dataGridView;
        /// <summary>
        /// All factor rows for the luminaire, filled in the constructor and read only by
        /// DlgLYXS_Load.
        /// </summary>
        private DataTable dt;
        public SqliteElectricDatabase db;
        public List<FactorGroup> fgList;
        public List<double> rCR_RIList;
        /// <summary>
        /// Last numeric value read in CellLeave; CellParsing puts it back when input is rejected.
        /// </summary>
        private double val;
        #endregion
        #region method
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            this.dataGridView = new WelviVio.Controls.HYGridView();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
            this.SuspendLayout();
            this.button1.Location = new System.Drawing.Point(175, 496);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(88, 23);
            this.button1.TabIndex = 1;
            this.button1.Text = "确定";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            this.button2.Location = new System.Drawing.Point(287, 496);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(88, 23);
            this.button2.TabIndex = 2;
            this.button2.Text = "增加反射比";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            this.button3.Location = new System.Drawing.Point(503, 496);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(88, 23);
            this.button3.TabIndex = 4;
            this.button3.Text = "取消";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            this.button4.Location = new System.Drawing.Point(395, 496);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(88, 23);
            this.button4.TabIndex = 3;
            this.button4.Text = "增加室型系数";
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new System.EventHandler(this.button4_Click);
            this.dataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.ColumnHeader;
            this.dataGridView.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dataGridView.ColumnHeadersHeight = 70;
            this.dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGridView.Location = new System.Drawing.Point(0, 0);
            this.dataGridView.Name = "dataGridView";
            this.dataGridView.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dataGridView.RowHeadersWidth = 100;
            this.dataGridView.RowTemplate.Height = 23;
            this.dataGridView.Size = new System.Drawing.Size(767, 491);
            this.dataGridView.TabIndex = 0;
            this.dataGridView.CellContentClick += new DataGridViewCellEventHandler(this.dataGridView_CellContentClick);
            this.dataGridView.CellLeave += new DataGridViewCellEventHandler(this.dataGridView_CellLeave);
            this.dataGridView.CellMouseLeave += new DataGridViewCellEventHandler(this.dataGridView_CellMouseLeave);
            this.dataGridView.CellParsing += new DataGridViewCellParsingEventHandler(this.dataGridView_CellParsing);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(767, 523);
            this.Controls.Add(this.button4);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.dataGridView);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgLYXS";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "利用系数表";
            this.Load += new EventHandler(this.DlgLYXS_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
        #region constructor
        public DlgLYXS(SqliteElectricDatabase datase, int num)
        {
            this.fgList = new List<FactorGroup>();
            this.rCR_RIList = new List<double>();
            // The full row set is kept for Load, while the two grouped queries below supply the
            // distinct column keys and row keys.
            this.dt = datase.ExecQuery(string.Format("select [CeiRef],[WallRef],[GroundRef],[RCR_RI],[UtilizationFactor] from [LYXS] where [LuminaireID]='{0}'", num));
            DataTable table = datase.ExecQuery(string.Format("select [CeiRef],[WallRef],[GroundRef] from [LYXS] where [LuminaireID]='{0}' group by [CeiRef],[WallRef],[GroundRef]", num));
            for (int i = 0; i < table.Rows.Count; i++)
            {
                FactorGroup group = new FactorGroup(Convert.ToInt32(table.Rows[i]["CeiRef"]), Convert.ToInt32(table.Rows[i]["WallRef"]), Convert.ToInt32(table.Rows[i]["GroundRef"]));
                this.fgList.Add(group);
            }
            DataTable table2 = datase.ExecQuery(string.Format("select [RCR_RI] from [LYXS] where [LuminaireID]='{0}' group by [RCR_RI]", num));
            for (int j = 0; j < table2.Rows.Count; j++)
            {
                double result = -1;
                // An RCR_RI that does not parse as a double gets no row, and Load also skips its
                // data rows, so those values never show.
                if (double.TryParse(Convert.ToString(table2.Rows[j]["RCR_RI"]), out result))
                {
                    this.rCR_RIList.Add(result);
                }
            }
            this.db = datase;
            this.number = num;
            // Must run before the grid is filled, because the grid and button4 are created here.
            this.InitializeComponent();
            if (this.fgList.Count == 0)
            {
                // With no reflectance groups there are no columns, so adding an RCR_RI row is
                // disabled.
                this.button4.Enabled = false;
            }
            using (List<FactorGroup>.Enumerator enumerator = this.fgList.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    FactorGroup current = enumerator.Current;
                    // Name and header both come from FactorGroup.ToString(); Load indexes cells by
                    // this name, and button1_Click splits it on newlines to get the three
                    // reflectances.
                    this.dataGridView.Columns.Add(current.ToString(), current.ToString());
                }
            }
            using (List<double>.Enumerator enumerator2 = this.rCR_RIList.GetEnumerator())
            {
                while (enumerator2.MoveNext())
                {
                    double num5 = enumerator2.Current;
                    DataGridViewRow row = new DataGridViewRow();
                    DataGridViewRowHeaderCell cell = new DataGridViewRowHeaderCell();
                    // Header text is the default double formatting (1.5 gives "1.5"), which Load
                    // matches exactly.
                    cell.Value = num5.ToString();
                    row.HeaderCell = cell;
                    this.dataGridView.Rows.Add(row);
                }
            }
            this.dataGridView.TopLeftHeaderCell.Value = "有效顶棚放射比\n墙反射比\n地面反射比";
        }
        #endregion
        #region event
        private void DlgLYXS_Load(object sender, EventArgs e)
        {
            this.Icon = Resources.WelviVioIcon;
            for (int i = 0; i < this.dt.Rows.Count; i++)
            {
                double num2 = 0;
                try
                {
                    // A DBNull or unconvertible factor throws here and is swallowed, leaving 0.
                    num2 = Convert.ToDouble(this.dt.Rows[i]["UtilizationFactor"]);
                }
                catch
                {
                }
                double rcrRi;
                if (!double.TryParse(Convert.ToString(this.dt.Rows[i]["RCR_RI"]), out rcrRi))
                {
                    continue;
                }
                LYXS lyxs = new LYXS(new FactorGroup(Convert.ToInt32(this.dt.Rows[i]["CeiRef"]), Convert.ToInt32(this.dt.Rows[i]["WallRef"]), Convert.ToInt32(this.dt.Rows[i]["GroundRef"])), rcrRi, num2);
                foreach (DataGridViewRow row in this.dataGridView.Rows)
                {
                    // Only the first row whose header text equals the RCR_RI text gets the value;
                    // entries with no matching row are dropped.
                    if ((row.HeaderCell.Value != null) && row.HeaderCell.Value.ToString().Equals(lyxs.rCR_RI.ToString().Trim()))
                    {
                        // The name indexer needs a column of this name; every stored triple has
                        // one because the columns came from the same table.
                        row.Cells[lyxs.factorGroup.ToString()].Value = lyxs.value.ToString();
                        break;
                    }
                }
            }
        }
        private void button1_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in this.dataGridView.Rows)
            {
                if (row != null)
                {
                    foreach (DataGridViewCell cell in row.Cells)
                    {
                        // Same row as the outer loop, reached again through the cell's RowIndex.
                        DataGridViewRow row2 = this.dataGridView.Rows[cell.RowIndex];
                        // Rows whose header has no value are skipped, so nothing is written for
                        // them.
                        if (row2.HeaderCell.Value != null)
                        {
                            DataGridViewColumn column = this.dataGridView.Columns[cell.ColumnIndex];
                            // Expects at least three newline-separated parts: ceiling, wall,
                            // ground.
                            string[] strArray = column.Name.Split(new char[] { '\n' });
                            for (int k = 0; k < strArray.Length; k++)
                            {
                                // Doubling single quotes keeps the text inside the quoted SQL
                                // literals below.
                                strArray[k] = EscapeLiteral(strArray[k]);
                            }
                            string rcrRi = EscapeLiteral(row2.HeaderCell.Value.ToString());
                            double num2 = 0;
                            if (cell.Value != null)
                            {
                                num2 = Convert.ToDouble(cell.Value);
                            }
                            // One lookup per cell picks an update of the existing row or an insert
                            // of a new one.
                            if (this.db.ExecQuery(string.Format("select * from [LYXS] where [CeiRef]='{0}' and [WallRef]='{1}' and [GroundRef]='{2}' and [LuminaireID]='{3}' and [RCR_RI]='{4}'", new object[] { strArray[0], strArray[1], strArray[2], this.number, rcrRi })).Rows.Count > 0)
                            {
                                this.db.ExecuteCommand(string.Format("update [LYXS] set [UtilizationFactor]='{0}' where [LuminaireID]='{1}' and [CeiRef]='{2}' and [WallRef]='{3}' and [GroundRef]='{4}' and [RCR_RI]='{5}'", new object[] { num2, this.number, strArray[0], strArray[1], strArray[2], rcrRi }));
                            }
                            else
                            {
                                this.db.ExecuteCommand(string.Format("insert into [LYXS] ([CeiRef],[WallRef],[GroundRef],[LuminaireID],[RCR_RI],[UtilizationFactor]) values('{0}','{1}','{2}','{3}','{4}','{5}')", new object[] { strArray[0], strArray[1], strArray[2], this.number, rcrRi, num2 }));
                            }
                        }
                    }
                }
            }
            // The window closes after all writes, without setting a DialogResult.
            this.Close();
        }
        private void button2_Click(object sender, EventArgs e)
        {
            // The sub-dialog receives this form; the using block disposes it after ShowDialog
            // returns.
            using (DlgAddRef ref2 = new DlgAddRef(this))
            {
                ref2.ShowDialog();
            }
        }
        private void button3_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        private static string EscapeLiteral(string value)
        {
            // Null passes through unchanged.
            return value == null ? value : value.Replace("'", "''");
        }
        private void button4_Click(object sender, EventArgs e)
        {
            using (DlgAddRI_RCR dar = new DlgAddRI_RCR(this))
            {
                dar.ShowDialog();
            }
        }
        private void dataGridView_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
        {
            // Accepts an optional minus, digits, then an optional dot and more digits: "12", "-3."
            // and "0.75" pass, while ".5", "1e3" and "" fail.
            Regex regex = new Regex("^[-]?\\d+[.]?\\d*$");
            if (!regex.IsMatch(e.Value.ToString()))
            {
                MessageBox.Show("请输入有效的数字!");
                // The rejected text is replaced by the value read at the last CellLeave.
                e.Value = this.val;
                // Marks the parse as done, so the grid keeps the substituted value instead of
                // parsing the text itself.
                e.ParsingApplied = true;
            }
        }
        private void dataGridView_CellMouseLeave(object sender, DataGridViewCellEventArgs e)
        {
        }
        private void dataGridView_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
        }
        private void dataGridView_CellLeave(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // A value that cannot be converted leaves val unchanged.
                this.val = Convert.ToDouble(this.dataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].Value);
            }
            catch (Exception)
            {
            }
        }
        #endregion
    }
}
