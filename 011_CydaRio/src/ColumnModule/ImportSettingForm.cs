/*
 * Builds a dialog that previews a column cross-section made from the selected profile parts and
 * collects the settings needed to create a new column family: name, top and bottom levels and
 * their offsets, and per-part extension lengths and on/off switches. The constructor hands the
 * parts to a ColumnLoopSearcher. Grid edits push changed lengths and switches back into that
 * searcher, and the preview is redrawn from the searcher's loops when the form receives its custom
 * draw message. On OK, the closing handler checks the name and the heights before the caller reads
 * the public properties. The last level and offset choices are kept in a small file in the temp
 * directory and restored on the next load.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Windows.Forms;
using TextBox = System.Windows.Forms.TextBox;
using Autodesk.Revit;
using Autodesk.Revit.DB;
using CydaRio.AxisModule;
using CydaRio.ImportStructureProject;
using Autodesk.Revit.UI;
using Autodesk.Revit.ApplicationServices;
using System.IO;

using CydaRio.ColumnModule.Utils;

namespace CydaRio.ColumnModule {
    public partial class ImportSettingForm : Form {
        public string FamilyName {
            get { return tbFamilyName.Text; }
        }

        /// <summary>
        /// Parses the box text on each read, so it throws if the text is not a number; the
        /// Validating handler on the box is what keeps bad text out.
        /// </summary>
        public double TopOffset {
            get { return Convert.ToDouble(tbTopOffset.Text); }
        }

        public double BottomOffset {
            get { return Convert.ToDouble(tbBottomOffset.Text); }
        }

        /// <summary>
        /// The combo items and m_LevelList are filled together in one loop, so a combo index is
        /// also an index into m_LevelList.
        /// </summary>
        public Level TopLevel {
            get { return m_LevelList[cmbTopLevel.SelectedIndex]; }
        }

        public Level BottomLevel {
            get { return m_LevelList[cmbBottomLevel.SelectedIndex]; }
        }

        /// <summary>
        /// Runs the loop search again on every read and returns only the closed loops; the port
        /// curve lists it also fills are thrown away.
        /// </summary>
        public List<List<Curve>> ProfileCurves {
            get {
                List<List<Curve>> profileCurveList = new List<List<Curve>>();
                List<KeyValuePair<string, Curve>> portCurveList = new List<KeyValuePair<string, Curve>>();
                List<KeyValuePair<string, Curve>> insidePortCurveList = new List<KeyValuePair<string, Curve>>();

                m_ProfileSearcher.GetEdgeLoopsByEdgeList(ref profileCurveList, ref portCurveList, ref insidePortCurveList);

                return profileCurveList;
            }
        }

        /// <summary>
        /// The searcher must exist before InitializeData, which reads its end parts, and
        /// InitializeComponent must run first so the grid and combos exist.
        /// </summary>
        public ImportSettingForm(ExternalCommandData cmdData, List<ColumnProfilePart> partList, XYZ selecetBoxMin, XYZ selecetBoxMax) {
            m_Revit = cmdData;

            //createed edge loops
            m_ProfileSearcher = new ColumnLoopSearcher(cmdData, partList,false,selecetBoxMin, selecetBoxMax);
            
            InitializeComponent();
            InitializeData();

            // Thickness is the sum of the two half widths of a part, and the smallest one is kept
            // for the plotter. With no parts it stays at double.MaxValue.
            m_MinWallThickness = double.MaxValue;
            foreach (ColumnProfilePart part in partList) {
                double thickness = part.NegativeHalfWidth + part.PositiveHalfWidth;
                if (Geometry.LessThan(thickness, m_MinWallThickness)) {
                    m_MinWallThickness = thickness;
                }
            }

            m_Previewer = new Previewer(this, 5, 5, 300, 300, 1);
            MouseWheel += m_Previewer.MouseWheel;
        }

        /// <summary>
        /// Fills in defaults: a fresh family name, the level combos, zero offsets, and one grid row
        /// per end part. LoadCompornentData runs later, on Load, and may overwrite the level and
        /// offset choices.
        /// </summary>
        public void InitializeData() {
            tbFamilyName.Text = GetFamilyName();
            InitalizeLevelInfos();
            tbTopOffset.Text = "0";
            tbBottomOffset.Text = "0";

            m_CurrentPartList = m_ProfileSearcher.GetCurrentEndPartList();
            // Sorting by Number lets grid row i and m_CurrentPartList[i] refer to the same part,
            // which the grid handlers rely on.
            m_CurrentPartList.Sort(delegate(ColumnProfilePart left, ColumnProfilePart right) {
                return left.Number.CompareTo(right.Number);
            });

            DGVPartLength.RowCount = m_CurrentPartList.Count;
            for (int i = 0; i < m_CurrentPartList.Count; i++) {
                DGVPartLength.Rows[i].Cells[0].Value = m_CurrentPartList[i].Number.ToString();
                double length = Common.IntchtoMM(m_CurrentPartList[i].ExtendLength);
                // Rounds to one decimal, then drops the decimal through integer division: 123.96
                // mm gives 1240.1, which becomes 1240 and then 124; 123.94 mm gives 1239.9, which
                // becomes 1239 and then 123.
                int displacementLength = (int)(length * 10 + 0.5) / 10;
                DGVPartLength.Rows[i].Cells[1].Value = displacementLength.ToString();
                DGVPartLength.Rows[i].Cells[2].Value = m_CurrentPartList[i].Checked.ToString();
            }
        }

      
        /// <summary>
        /// The bottom combo defaults to the level whose elevation equals the active view's level.
        /// The top combo gets the level with the smallest signed elevation difference below the
        /// starting bound of 10000, leaving out the equal one. Either combo stays at index 0 when
        /// nothing matches.
        /// </summary>
        private void InitalizeLevelInfos() {
            double plateElevation = m_Revit.Application.ActiveUIDocument.ActiveView.GenLevel.Elevation;
            double nclosedDistenceOffset = 10000;
           uint dIndex = 0;
           uint bottomSelectedIndex = 0;

           FilteredElementCollector collector
               = new FilteredElementCollector(m_Revit.Application.ActiveUIDocument.Document);

           ICollection<Element> allLevels = collector.OfClass(typeof(Level)).ToElements();
           uint temp = 0;
           foreach (Element e in allLevels) {
               Level level = e as Level;
               if (level != null) {
                   double levelElevation = level.Elevation;
                   if (Geometry.IsEqual(levelElevation, plateElevation)) {
                       bottomSelectedIndex = temp;
                   } else if (Geometry.LessThan(levelElevation - plateElevation, nclosedDistenceOffset)) {
                       nclosedDistenceOffset = levelElevation - plateElevation;
                       dIndex = temp;
                   }

                   m_LevelList.Add(level);
                   cmbTopLevel.Items.Add(level.Name);
                   cmbBottomLevel.Items.Add(level.Name);

                   ++temp;
               }
           }

           cmbTopLevel.SelectedIndex = (int)dIndex;
           cmbBottomLevel.SelectedIndex = (int)bottomSelectedIndex;
        }

        /// <summary>
        /// Only the custom message with WParam 1 rebuilds the preview; any other WParam under this
        /// message id is swallowed, and every other message goes to the base handler.
        /// </summary>
        protected override void DefWndProc(ref Message m) {
            const int WM_DRAW = 0x0465;

            switch (m.Msg) {
                case WM_DRAW:
                    int val = m.WParam.ToInt32();
                    if (val == 1){
                        List<List<Curve>> profileCurveList = new List<List<Curve>>();
                        List<KeyValuePair<string, Curve>> portCurveList = new List<KeyValuePair<string, Curve>>();
                        List<KeyValuePair<string, Curve>> insidePortCurveList = new List<KeyValuePair<string, Curve>>();

                        m_ProfileSearcher.GetEdgeLoopsByEdgeList(ref profileCurveList, ref portCurveList, ref insidePortCurveList);

                        //合并成一个profile
                        List<Curve> curveList = new List<Curve>();
                        foreach (List<Curve> l in profileCurveList) {
                            curveList.AddRange(l);
                        }

                        // Passing the minimum wall thickness lets the plotter size what it draws
                        // to the thinnest part.
                        ColumnProfilePlotter plotter = new ColumnProfilePlotter(curveList, portCurveList, insidePortCurveList, m_MinWallThickness);
                        // A drawing failure is swallowed, and the previewer still gets whatever
                        // curves and texts the plotter holds.
                        try {
                            plotter.Draw();
                        } catch (Exception) {

                        }

                        m_Previewer.Curves = plotter.Curves;
                        m_Previewer.TextNotes = plotter.Texts;
                    }
                    break;

                default:
                    base.DefWndProc(ref m);
                    break;
            }
        }

        /// <summary>
        /// Column 2 is the on/off checkbox. EditedFormattedValue holds the value the click is
        /// switching to, not the value already committed.
        /// </summary>
        private void DGVPartLength_CellContentClick(object sender, DataGridViewCellEventArgs e) {
            if (DGVPartLength.CurrentCell.ColumnIndex == 2) {
                int index = DGVPartLength.CurrentCell.RowIndex;

                DataGridViewCheckBoxCell currentCell =
                    (DataGridViewCheckBoxCell)DGVPartLength.CurrentCell;

                bool newChecked = Convert.ToBoolean(currentCell.EditedFormattedValue);
                //至少要保留两段
                if (!newChecked) {
                    if (m_CurrentPartList.Count < 2) {
                        currentCell.EditingCellFormattedValue = !newChecked;
                        return;
                    }

                    int checkNum = 0;
                    foreach (ColumnProfilePart part in m_CurrentPartList) {
                        if (part.Checked)
                            checkNum++;
                    }

                    if (checkNum <= 2) {
                        currentCell.EditingCellFormattedValue = !newChecked;
                        return;
                    }
                }

                // The part list and the searcher are updated together so the next loop search and
                // the grid agree.
                m_CurrentPartList[index].Checked = newChecked;
                m_ProfileSearcher.SetChecked(m_CurrentPartList[index].ComponentId, newChecked);

                this.Refresh();
            }
        }

        /// <summary>
        /// Only text-box editors, used by the length column, get the handlers; the checkbox column
        /// has no TextBox editor.
        /// </summary>
        private void DGVPartLength_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e) {
            TextBox txtControl = e.Control as TextBox;
            if (txtControl != null) {
                txtControl.TextChanged += new EventHandler(DGVPartLengthTextChanged);
                txtControl.LostFocus += new EventHandler(DGVPartLengthLostFocus);
            }
        }

        private void DGVPartLengthLostFocus(object sender, EventArgs e) {
        }

        /// <summary>
        /// Runs on every keystroke in a column 1 editor, so each valid number is applied to the
        /// searcher at once rather than when the edit ends.
        /// </summary>
        private void DGVPartLengthTextChanged(object sender, EventArgs e) {
            if (DGVPartLength.CurrentCell.ColumnIndex == 1) {
                int index = DGVPartLength.CurrentCell.RowIndex;
                string text = ((TextBox)sender).Text;

                int value = 0;
                // Empty text is left alone so the user can clear the cell and type again.
                if (text.Length == 0) {
                    return;
                }
                try {
                    value = Convert.ToInt32(text);
                } catch (Exception) {
                    ((TextBox)sender).Text = ((int)(Common.IntchtoMM(m_CurrentPartList[index].ExtendLength) * 10 + 0.5) / 10).ToString();
                    return;
                }

                if (Geometry.IsEqual(m_CurrentPartList[index].ExtendLength, value)) {
                    return;
                }

                // A zero or negative length is refused and the current length is put back, this
                // time without rounding.
                if (value <= 0) {
                    ((TextBox)sender).Text = Common.IntchtoMM(m_CurrentPartList[index].ExtendLength).ToString();
                    MessageBox.Show("长度不能小于等于零");
                    return;
                }

                double reallength = Common.MMtoIntch(value);

                // After setting the length, it is read back from the searcher and stored as given,
                // so the part keeps the searcher's value even if that differs from the request.
                m_ProfileSearcher.ResetLength(m_CurrentPartList[index].ComponentId, reallength);
                m_CurrentPartList[index].ExtendLength = m_ProfileSearcher.GetLength(m_CurrentPartList[index].ComponentId);

                this.Refresh();
            }
        }

        /// <summary>
        /// Runs after the constructor, so saved choices take the place of the defaults from
        /// InitializeData.
        /// </summary>
        private void ImportSettingForm_Load(object sender, EventArgs e) {
            LoadCompornentData();
        }

        /// <summary>
        /// Checks run only when OK closed the form; each failure sets e.Cancel to keep the dialog
        /// open. The settings are saved only after every check passes.
        /// </summary>
        private void ImportSettingForm_FormClosing(object sender, FormClosingEventArgs e) {
            if (DialogResult == DialogResult.OK) {
                //check family name
                string familyName = tbFamilyName.Text;
                if (familyName.CompareTo("") == 0) {
                    MessageBox.Show("族名称不能为空！");
                    e.Cancel = true;
                    return;
                }

                if (FindedColumnFamily(familyName)) {
                    MessageBox.Show("该族名称已经存在，请重新命名！");
                    e.Cancel = true;
                    return;
                }

                double topLevelHeight = m_LevelList[cmbTopLevel.SelectedIndex].Elevation;
                double bottomLevelHeight = m_LevelList[cmbBottomLevel.SelectedIndex].Elevation;

                // The levels alone must already put the top above the bottom, before offsets are
                // taken into account.
                if(Geometry.IsEqual(topLevelHeight,bottomLevelHeight)|| Geometry.LessThan(topLevelHeight,bottomLevelHeight)){
                    MessageBox.Show("顶标高高程需要大于底标高！");
                    e.Cancel = true;
                    return;
                }

                // The offsets are added to the elevations as typed, then the order is checked
                // again, because a large offset can reverse it.
                topLevelHeight += Convert.ToDouble(tbTopOffset.Text);
                bottomLevelHeight += Convert.ToDouble(tbBottomOffset.Text);

                if (Geometry.IsEqual(topLevelHeight, bottomLevelHeight) || Geometry.LessThan(topLevelHeight, bottomLevelHeight)) {
                    MessageBox.Show("顶标部高度需要大于底部！");
                    e.Cancel = true;
                    return;
                }

                SaveCompornentData();
            }
        }

        /// <summary>
        /// Compares only against families in the column category and ignores letter case, so
        /// "hycolumn3" matches "HYColumn3".
        /// </summary>
        private bool FindedColumnFamily(string familyName) {
            FilteredElementCollector collector
                = new FilteredElementCollector(m_Revit.Application.ActiveUIDocument.Document);

            IList<Element> elements = collector.OfClass(typeof(Family)).ToElements();

            foreach (Element e in elements) {
                Family f = e as Family;
                if (f != null) {
                    Category c = f.FamilyCategory;

                    if (c != null && (int)BuiltInCategory.OST_Columns == c.Id.IntegerValue && familyName.ToUpper().CompareTo(f.Name.ToUpper()) == 0) {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Suggests the head followed by one more than the largest number found after the head in
        /// column family names. With HYColumn2 and HYColumn5 present it gives HYColumn6; with none
        /// it gives HYColumn1.
        /// </summary>
        private string GetFamilyName() {
            string fileName = "";
            string head = "HYColumn";
            List<int> intNum = new List<int>();

            FilteredElementCollector collector
                = new FilteredElementCollector(m_Revit.Application.ActiveUIDocument.Document);

            IList<Element> elements = collector.OfClass(typeof(Family)).ToElements();

            foreach (Element e in elements) {
                Family f = e as Family;
                if (f != null) {
                    Category c = f.FamilyCategory;

                    if (c != null && (int)BuiltInCategory.OST_Columns == c.Id.IntegerValue) {
                        string n = f.Name;
                        int index = n.IndexOf(head);
                        if (index != -1) {
                            try {
                                // The number is taken from the character just after the head's
                                // length, so a name whose suffix is not an integer is skipped by
                                // the catch.
                                string ins = n.Substring(head.Length, n.Length - head.Length);
                                int val = Convert.ToInt32(ins);
                                intNum.Add(val);
                            } catch (Exception) { }
                        }
                    }
                }
            }

            intNum.Sort();
            int iii = 1;
            if (intNum.Count > 0) {
                iii = intNum[intNum.Count - 1] + 1;
            }
            fileName = head + iii.ToString();
            return fileName;
        }

        /// <summary>
        /// Only checks that the text parses as a double; the value itself is discarded. Cancelling
        /// keeps focus in the box until the text parses.
        /// </summary>
        private void tbTopOffset_Validating(object sender, System.ComponentModel.CancelEventArgs e) {
            try {
                double val = double.Parse(tbTopOffset.Text);
            } catch (FormatException) {
                MessageBox.Show("请输入一个整数.");
                e.Cancel = true;
            }
        }

        private void tbBottomOffset_Validating(object sender, System.ComponentModel.CancelEventArgs e) {
            try {
                double val = double.Parse(tbBottomOffset.Text);
            } catch (FormatException) {
                MessageBox.Show("请输入一个整数.");
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Reads four lines in the order SaveCompornentData writes them: top level index, bottom
        /// level index, top offset, bottom offset. An index at or past the level count falls back
        /// to 0.
        /// </summary>
        private void LoadCompornentData() {
            string addinPath = Path.GetTempPath();
            string fileToCopyFrom = addinPath + "ImportColumnSettingForm.dat";
            if (!File.Exists(fileToCopyFrom)) return;

            FileStream fs
                  = new FileStream(fileToCopyFrom, FileMode.Open);

            StreamReader sr = new StreamReader(fs);
            sr.BaseStream.Seek(0, SeekOrigin.Begin);
            int itmp = Convert.ToInt32(sr.ReadLine());
            cmbTopLevel.SelectedIndex = m_LevelList.Count <= itmp ? 0 : itmp;
            int itmp2 = Convert.ToInt32(sr.ReadLine());

            cmbBottomLevel.SelectedIndex = m_LevelList.Count <= itmp2 ? 0 : itmp2;
            tbTopOffset.Text = sr.ReadLine();
            tbBottomOffset.Text = sr.ReadLine();

            sr.Close();
            fs.Close();
        }

        /// <summary>
        /// Overwrites the file in the temp directory each time. Indexes are stored rather than
        /// level names, so they point to other levels if the document's level list changes.
        /// </summary>
        private void SaveCompornentData() {
            string addinPath = Path.GetTempPath();
            string fileToSaveTo = addinPath + "ImportColumnSettingForm.dat";

            FileStream fs
                 = new FileStream(fileToSaveTo, FileMode.Create);

            StreamWriter sw = new StreamWriter(fs);
            sw.WriteLine(cmbTopLevel.SelectedIndex);
            sw.WriteLine(cmbBottomLevel.SelectedIndex);

            sw.WriteLine(tbTopOffset.Text);
            sw.WriteLine(tbBottomOffset.Text);

            sw.Flush();

            sw.Close();
            fs.Close();
        }

        /// <summary>
        /// Holds the end parts sorted by Number, matching the grid rows one to one.
        /// </summary>
        private List<ColumnProfilePart> m_CurrentPartList
            = new List<ColumnProfilePart>();

        private List<Level> m_LevelList = new List<Level>();
        private ExternalCommandData m_Revit;
        private ColumnLoopSearcher m_ProfileSearcher;
        private Previewer m_Previewer;

        /// <summary>
        /// Set once in the constructor and handed to each ColumnProfilePlotter built for the
        /// preview.
        /// </summary>
        private double m_MinWallThickness;
    }
}
