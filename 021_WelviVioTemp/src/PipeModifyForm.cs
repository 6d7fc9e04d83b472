/*
 * A dialog that lets the user change the flow or the nominal diameter of one straight pipe and
 * previews the recalculated velocity, friction and resistance values. The second constructor loads
 * the pipe's section, flow, length and the document's DN list, then shows the pipe's stored
 * results without recalculating. Each edit to flow or DN is written into the pipe object and
 * followed by UpdateResult, which reruns Cal with the document option. On OK the check box states
 * and the entered flow are copied to public properties for the caller.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using WelviVio.LIB;
namespace WelviVio.Temp
{
    internal partial class PipeModifyForm : Form
    {
        public PipeModifyForm()
        {
            this.InitializeComponent();
            this.Icon = WelviVio.LIB.Resources.WelviVioIcon;
            this.CenterToParent();
            // Both flags stay false unless buttonModify_Click copies the check box states into
            // them.
            this.ModifyFlow = false;
            this.ModifySpec = false;
        }

        public bool ModifyFlow { get; set; }

        public bool ModifySpec { get; set; }

        public double Flow { get; protected set; }

        public HYPipeSpecification Spec 
        {
            get;
            protected set;
        }

        private HYPipeStraight m_PipeStraight;
        private HYPipeSystemDocument m_Document;
        public PipeModifyForm(HYPipeStraight straight, HYPipeSystemDocument doc)
            : this()
        {
            m_Document = doc;
            m_PipeStraight = new HYPipeStraight ();
            // The field holds the caller's own pipe object, so later edits to Flow and Section
            // change that object directly.
            m_PipeStraight = straight; 
            Spec = m_PipeStraight.Section;
            SetFlow(m_PipeStraight.Flow);
            HYTextBoxExtern.SetValue(hyTextBoxLength, m_PipeStraight.Length);

            
            if (m_Document.Specifications != null)
            {
                SortedSet<int> dns = m_Document.Specifications.GetDNs();
                foreach (int dn in dns)
                {
                    hyComboBoxDN.AddItem(dn.ToString());
                }
                hyComboBoxDN.Text = Spec.DN.ToString();
            }
            // Passing false shows the values already stored on the pipe instead of running Cal.
            this.UpdateResult(false);
        }

        private void SetFlow(double flow)
        {
            // The box shows flow per hour, so the pipe value is scaled by 3600; for example, 0.5
            // is shown as 1800.
            HYTextBoxExtern.SetValue(hyTextBoxFlow, flow*3600);
        }

        private double GetFlow()
        {
            // The second argument is given in the same per-hour scale as the box, so dividing by
            // 3600 returns the pipe's own unit.
            return HYTextBoxExtern.GetValue(hyTextBoxFlow, m_PipeStraight.Flow * 3600) / 3600;
        }

        private void UpdateResult(bool cal = true)
        {
            // A form built with the parameterless constructor has no pipe or document, so nothing
            // is shown.
            if (m_PipeStraight == null || m_Document == null)
            {
                return;
            }
            
            HYTextBoxExtern.SetValue(hyTextBoxDiameter, m_PipeStraight.Diameter);
            if (cal)
            {
                m_PipeStraight.Cal(m_Document.Option);
            }
            HYTextBoxExtern.SetValue(hyTextBoxVelocity, m_PipeStraight.Velocity);
            HYTextBoxExtern.SetValue(hyTextBoxRm, m_PipeStraight.Rm);
            HYTextBoxExtern.SetValue(hyTextBoxCoefficient, m_PipeStraight.Coefficient);
            HYTextBoxExtern.SetValue(hyTextBoxPl, m_PipeStraight.FrictionalResistance);
            HYTextBoxExtern.SetValue(hyTextBoxPd, m_PipeStraight.ShockResistance);
            HYTextBoxExtern.SetValue(hyTextBoxP, m_PipeStraight.Resistance);
        }

   

        #region "=== Control Event ==="

        private void hyTextBoxFlow_TextChanged(object sender, EventArgs e)
        {
            m_PipeStraight.Flow = GetFlow() ;
            UpdateResult();
        }

        private void buttonModify_Click(object sender, EventArgs e)
        {
            this.ModifyFlow = checkBoxFlow.Checked;
            this.ModifySpec = checkBoxDN.Checked;
            this.Flow = GetFlow();
            this.DialogResult = DialogResult.OK;
        }

        #endregion

        private void hyComboBoxDN_textChanged(object sender, EventArgs e)
        {
            int dn = HYTextBoxExtern.GetValue(hyComboBoxDN, m_PipeStraight.DN);
            // If no specification matches the DN, Spec becomes null while the pipe keeps its old
            // section and the results are not refreshed.
            Spec = m_Document.Specifications.GetSpecification(dn);
            if (Spec != null)
            {
                m_PipeStraight.Section = Spec;
                UpdateResult();
            }
        }

        private void checkBoxFlow_CheckedChanged(object sender, EventArgs e)
        {
            hyTextBoxFlow.Enabled = checkBoxFlow.Checked;
        }

        private void checkBoxDN_CheckedChanged(object sender, EventArgs e)
        {
            hyComboBoxDN.Enabled = checkBoxDN.Checked;
        }
    }
}
