/*
 * Collects the sector-layout settings in a small dialog and copies them into public static fields
 * (RaDialNumber, CircleNumber, MarginRatio, Angle, DislocationMode, ConnectLineMode, LineType, and
 * elevator from the designer half). On Load it restores the last session from
 * UserWork\ArcEquipLayout.dat and then copies the control values into those fields; on FormClosed
 * it writes them back to the same file. Radio and spin handlers keep the fields current as the
 * user edits, and the two count spinners enable or disable the stagger and connection choices that
 * need at least two rows or arcs.
 */
using System;
using System.Windows.Forms;
using Assist;
using Autodesk.Revit.DB;
using HYElectricCommon;
using System.IO;

namespace CalriFen.EquipmentLayout
{
    public partial class ArcLayoutForm : Form
    {


        /// <summary>
        /// Kept only so the wire-parameter dialog can be opened against the same Revit document.
        /// </summary>
        private Document doc = null;

        /// <summary>
        /// Shared static state: it outlives each dialog instance, so values from a previous opening
        /// remain until Load or a handler overwrites them.
        /// </summary>
        public static int RaDialNumber;
        public static int CircleNumber;
        public static double MarginRatio;
        public static double Angle;
        /// <summary>
        /// 0 = none, 1 = radial, 2 = circumferential, matching rbNoMiss, rbRMiss and rbAMiss.
        /// </summary>
        public static int DislocationMode;
        /// <summary>
        /// 0 = none, 1 = radial, 2 = circumferential, matching rbNoLine, rbRLine and rbALine.
        /// </summary>
        public static int ConnectLineMode;
        /// <summary>
        /// Index into cmbWireType, whose items are set in the designer.
        /// </summary>
        public static int LineType;

        public ArcLayoutForm(int MainType, Document doc)
        {
            InitializeComponent();
            this.Icon  = WelviVio.LIB.Resources.WelviVioIcon;
            this.doc = doc;
            // Any MainType other than 0 hides the elevation row and shrinks the equipment group
            // and form by 26 pixels (73 to 47, 359 to 331).
            if (MainType != 0)
            {
                this.gbEquiement.Height = 47;
                this.Height = 331;
                this.lbLevelOffet.Visible = false;
                this.tbLevelOffet.Visible = false;
            }
            else
            {
                this.gbEquiement.Height = 73;
                this.Height = 359;
                this.lbLevelOffet.Visible = true;
                this.tbLevelOffet.Visible = true;
            } 
            
            // rbNoLine starts unchecked in the designer, so checking it here raises
            // rbNoLine_CheckedChanged, which disables the wire combo and parameter button.
            this.rbNoMiss.Checked = true;
            this.rbNoLine.Checked = true;
            this.cmbWireType.SelectedIndex = 0;
        }

        /// <summary>
        /// Re-reads every control into the static fields, the same way Load does. If any conversion
        /// throws (for example an empty elevation box), the exception is swallowed and the fields
        /// after that point keep their old values.
        /// </summary>
        private void rbNoMiss_MouseLeave(object sender, EventArgs e)
        {
            try
            {
                RaDialNumber = Convert.ToInt32(this.nudDiaNum.Value);
                CircleNumber = Convert.ToInt32(this.nudArcNum.Value);
                Angle = Assist.AssistFunc.AngleToRadian(Convert.ToDouble(this.nudEquipAngle.Value));
                MarginRatio = Convert.ToDouble(this.nudMarginRate.Value);
                elevator = Convert.ToDouble(this.tbLevelOffet.Text);
                if (this.rbNoMiss.Checked)
                {
                    DislocationMode = 0;
                }
                else if (this.rbRMiss.Checked)
                {
                    DislocationMode = 1;
                }
                else if (this.rbAMiss.Checked)
                {
                    DislocationMode = 2;
                }
                if (this.rbNoLine.Checked)
                {
                    ConnectLineMode = 0;
                }
                else if (this.rbRLine.Checked)
                {
                    ConnectLineMode = 1;
                }
                else if (this.rbALine.Checked)
                {
                    ConnectLineMode = 2;
                }

                LineType = this.cmbWireType.SelectedIndex;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Sets the mode without testing Checked, so it also runs when this button is cleared by a
        /// sibling.
        /// </summary>
        private void rbNoMiss_CheckedChanged(object sender, EventArgs e)
        {
            DislocationMode = 0;
        }

        private void rbRMiss_CheckedChanged(object sender, EventArgs e)
        {
            DislocationMode = 1;
        }

        private void rbAMiss_CheckedChanged(object sender, EventArgs e)
        {
            DislocationMode = 2;
        }

        /// <summary>
        /// The connection handlers act only on the button being checked. The wire combo and
        /// parameter button are enabled only when some connection is chosen.
        /// </summary>
        private void rbNoLine_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rbNoLine.Checked)
            {
                ConnectLineMode = 0;
                this.cmbWireType.Enabled = false;
                this.btnParameter.Enabled = false;
            }
        }

        private void rbRLine_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rbRLine.Checked)
            {
                ConnectLineMode = 1;
                this.cmbWireType.Enabled = true;
                this.btnParameter.Enabled = true;
            }
        }

        private void rbALine_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rbALine.Checked)
            {
                ConnectLineMode = 2;
                this.cmbWireType.Enabled = true;
                this.btnParameter.Enabled = true;
            }
        }

        private void nudDiaNum_ValueChanged(object sender, EventArgs e)
        {
            // With fewer than two radial rows, neither staggering nor a circumferential connection
            // applies. Example: 1 row forces rbNoMiss and moves a circumferential choice back to
            // none; 2 or more re-enables the buttons.
            if(this.nudDiaNum.Value<2)
            {
                rbAMiss.Enabled = false;
                rbRMiss.Enabled = false;
                rbALine.Enabled = false;
                this.rbNoMiss.Checked = true;
                if(this.rbALine.Checked)
                {
                    this.rbNoLine.Checked = true; 
                }
            }
            else
            {
                rbRMiss.Enabled = true; 
                rbAMiss.Enabled = true ;
                rbALine.Enabled = true;
            }
            RaDialNumber = Convert.ToInt32(this.nudDiaNum.Value);
        }

        private void nudArcNum_ValueChanged(object sender, EventArgs e)
        {
            CircleNumber = Convert.ToInt32(this.nudArcNum.Value);

            // Mirrors nudDiaNum_ValueChanged for arcs: fewer than two arcs disables staggering and
            // the radial connection, which needs a second arc.
            if (this.nudArcNum.Value < 2)
            {
                rbAMiss.Enabled = false;
                rbRMiss.Enabled = false;
                rbRLine.Enabled = false;
                this.rbNoMiss.Checked = true;
                if (this.rbRLine.Checked)
                {
                    this.rbNoLine.Checked = true;
                }
            }
            else
            {
                rbAMiss.Enabled = true;
                rbRMiss.Enabled = true;
                rbRLine.Enabled = true;
            }
        }

        /// <summary>
        /// Writes eight lines, one per setting, in a fixed order that LoadDlgData reads back.
        /// FileMode.Create replaces any earlier file. The two modes come from the static fields
        /// rather than the radio buttons.
        /// </summary>
        private void SaveDlgData()
        {
            String UserDir = AssistFunc.GetAppRootPath() + "\\UserWork\\";
            String FileName = UserDir + "ArcEquipLayout.dat";
            FileStream fs;
            StreamWriter sw;
            fs = new FileStream(FileName, FileMode.Create);
            sw = new StreamWriter(fs);
            String OutString = "";

            OutString = System.Convert.ToString(this.nudArcNum.Value);
            sw.WriteLine(OutString);
            OutString = System.Convert.ToString(this.nudDiaNum.Value);
            sw.WriteLine(OutString);
            OutString = System.Convert.ToString(this.nudMarginRate.Value);
            sw.WriteLine(OutString);
            OutString = System.Convert.ToString(this.nudEquipAngle.Value);
            sw.WriteLine(OutString);
            OutString = this.tbLevelOffet.Text;
            sw.WriteLine(OutString);
            OutString = System.Convert.ToString(DislocationMode);
            sw.WriteLine(OutString);
            OutString = System.Convert.ToString(ConnectLineMode);
            sw.WriteLine(OutString);
            OutString = System.Convert.ToString(cmbWireType.SelectedIndex);
            sw.WriteLine(OutString);

            sw.Flush();
            sw.Close();
            fs.Close();
        }

        /// <summary>
        /// Does nothing when no file exists, so the designer and constructor defaults remain.
        /// </summary>
        private void LoadDlgData()
        {
            String UserDir = AssistFunc.GetAppRootPath() + "\\UserWork\\";
            String FileName = UserDir + "ArcEquipLayout.dat";
            if (!File.Exists(FileName))
            {
                return;
            }
            FileStream fs;
            StreamReader sr;
            fs = new FileStream(FileName, FileMode.Open);
            sr = new StreamReader(fs);
            sr.BaseStream.Seek(0, SeekOrigin.Begin);
            string strLine = sr.ReadLine();
            // Arcs are restored before rows. Each assignment raises its ValueChanged handler,
            // which may force rbNoMiss or rbNoLine before the saved modes below are applied.
            this.nudArcNum.Value = System.Convert.ToDecimal(strLine);
            strLine = sr.ReadLine();
            this.nudDiaNum.Value = System.Convert.ToDecimal(strLine);
            strLine = sr.ReadLine();
            this.nudMarginRate.Value = System.Convert.ToDecimal(strLine);
            strLine = sr.ReadLine();
            this.nudEquipAngle.Value = System.Convert.ToDecimal(strLine);
            strLine = sr.ReadLine();
            // A blank saved elevation keeps the current text (the designer default 3000) rather
            // than clearing it.
            if (strLine.Trim() != "")
            {
                this.tbLevelOffet.Text = strLine;
            }
            strLine = sr.ReadLine();
            int dm = System.Convert.ToInt32(strLine);
            // A value outside 0 to 2 leaves the radio buttons as they are.
            if (dm == 0)
            {
                this.rbNoMiss.Checked = true;
            }
            else if (dm == 1)
            {
                this.rbRMiss.Checked = true;
            }
            else if (dm == 2)
            {
                this.rbAMiss.Checked = true;
            }
            strLine = sr.ReadLine();
            int clm = System.Convert.ToInt32(strLine);
            if (clm == 0)
            {
                this.rbNoLine.Checked = true;
            }
            else if (clm == 1)
            {
                this.rbRLine.Checked = true;
            }
            else if (clm == 2)
            {
                this.rbALine.Checked = true;
            }
            strLine = sr.ReadLine();
            this.cmbWireType.SelectedIndex = System.Convert.ToInt32(strLine);
            // Only the combo is synced here; btnParameter follows the radio CheckedChanged
            // handlers.
            this.cmbWireType.Enabled = !this.rbNoLine.Checked;
            sr.Close();
            fs.Close();
        }

        /// <summary>
        /// Must restore the file before copying, so the static fields reflect the saved session
        /// rather than the designer defaults.
        /// </summary>
        private void ArcLayoutForm_Load(object sender, EventArgs e)
        {
            LoadDlgData();
            try
            {
                RaDialNumber = Convert.ToInt32(this.nudDiaNum.Value);
                CircleNumber = Convert.ToInt32(this.nudArcNum.Value);
                Angle = Assist.AssistFunc.AngleToRadian(Convert.ToDouble(this.nudEquipAngle.Value));
                MarginRatio = Convert.ToDouble(this.nudMarginRate.Value);
                elevator = Convert.ToDouble(this.tbLevelOffet.Text);
                if (this.rbNoMiss.Checked)
                {
                    DislocationMode = 0;
                }
                else if (this.rbRMiss.Checked)
                {
                    DislocationMode = 1;
                }
                else if (this.rbAMiss.Checked)
                {
                    DislocationMode = 2;
                }
                if (this.rbNoLine.Checked)
                {
                    ConnectLineMode = 0;
                }
                else if (this.rbRLine.Checked)
                {
                    ConnectLineMode = 1;
                }
                else if (this.rbALine.Checked)
                {
                    ConnectLineMode = 2;
                }
                LineType = this.cmbWireType.SelectedIndex;
            }
            catch (Exception)
            {
               
            }
        }

        /// <summary>
        /// Saves on every close, however the form was closed.
        /// </summary>
        private void ArcLayoutForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            SaveDlgData();
        }

        /// <summary>
        /// Opens the wire parameter dialog modally and ignores its result.
        /// </summary>
        private void btnParameter_Click(object sender, EventArgs e)
        {
            WelviVio.Revit.MEP.Command.WireParamForm form = new WelviVio.Revit.MEP.Command.WireParamForm(doc, WelviVio.Revit.MEP.Public.EnumFormMode.Mode);
            form.ShowDialog();
        }

        private void tbLevelOffet_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only numbers allowed
            if (e.KeyChar != (char)8)
            {
                // Accepts only ASCII digits 48 to 57 ('0' to '9') plus backspace (8). A minus sign
                // or decimal point is rejected, so only non-negative whole millimetres can be
                // typed.
                if ((e.KeyChar < 48) || (e.KeyChar > 57))
                {
                    e.Handled = true;
                }
            }
        }
    }
}
