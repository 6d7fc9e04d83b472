/*
 * Builds a scrolling panel that gives each design-parameter key in m_keys a label and an input,
 * laid out in two columns. Keys ending in 时间表 get a drop-down list and a "…" button, which are
 * stored by reflection into the public fields named from ScheduleName. 劳动强度 gets a list of
 * LaborIntensity names, and every other key gets a text box. Each input's Tag holds its key, so
 * calling code can match the controls to parameters. Only the three design-temperature boxes and
 * the schedule controls are also exposed as fields.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using WelviVio.BIM;

namespace WelviVio.LorlaRen
{
    /// <summary>
    /// 房间参数面板: one box per design parameter of a room use, its Tag the parameter's key; the
    /// labour intensity and the six day schedules are chosen from lists, each schedule with a
    /// button that opens the schedule manager.
    /// </summary>
    public class UCSpaceParameter : UserControl
    {
        /// <summary>
        /// The order sets the layout: key i goes in column i % 2 and row i / 2.
        /// </summary>
        private static readonly string[] m_keys =
        {
            "冬季空调设计温度", "冬季空调设计相对湿度", "夏季空调设计温度", "夏季空调设计相对湿度", "冬季采暖设计温度", "冬季采暖设计相对湿度",
            "允许设计温度波动", "允许采暖设计温度波动", "允许设计相对湿度波动", "允许采暖设计相对湿度波动", "室内允许最大风速(m/s)",
            "人员密度", "人员总数", "劳动强度(enum)", "照明标准", "照度", "设备标准", "电动设备功率(W/m2)", "电热设备功率(W/m2)",
            "电子设备功率(W/m2)", "电动设备同时使用系数", "电热设备同时使用系数", "电子设备同时使用系数", "新风量", "噪音", "用水量标准",
            "总冷指标", "总热指标", "维护冷指标", "人员冷指标", "新风冷指标", "其他冷指标", "维护热指标", "人员热指标", "新风热指标",
            "其他热指标(W/m^2)", "人员时间表", "新风时间表", "照明时间表", "电动设备时间表", "电子设备时间表", "电热设备时间表"
        };

        public TextBox txtDongJiKTSJWD;
        public TextBox txtXiaJiKTSJWD;
        public TextBox txtDongJiCNSJWD;
        public ComboBox cmbRenYuanSJB;
        public ComboBox cmbXinFengSJB;
        public ComboBox cmbZhaoMingSJB;
        public ComboBox cmbDianDongSBSJB;
        public ComboBox cmbDianZiSBSJB;
        public ComboBox cmbDianReSBSJB;
        public Button btnRenYuanSJB;
        public Button btnXinFengSJB;
        public Button btnZhaoMingSJB;
        public Button btnDianDongSBSJB;
        public Button btnDianZiSBSJB;
        public Button btnDianReSBSJB;

        public UCSpaceParameter()
        {
            SuspendLayout();
            // The window gives the panel less height than its rows take: it scrolls.
            AutoScroll = true;
            for (int i = 0; i < m_keys.Length; i++)
            {
                string key = m_keys[i];
                // Example: i = 5 gives column 1 and row 2, so at = (254, 52).
                Point at = new Point(4 + (i % 2) * 250, 4 + (i / 2) * 24);
                Controls.Add(new Label { Text = key, AutoSize = false, Size = new Size(150, 20), Location = new Point(at.X, at.Y + 3) });
                Point boxAt = new Point(at.X + 152, at.Y);
                if (key.EndsWith("时间表"))
                {
                    string name = ScheduleName(key);
                    ComboBox cmb = new ComboBox { Name = "cmb" + name, Tag = key, DropDownStyle = ComboBoxStyle.DropDownList, Location = boxAt, Size = new Size(66, 20) };
                    // The button gets no Click handler here, and code can reach it only through
                    // its public field.
                    Button btn = new Button { Name = "btn" + name, Text = "…", Location = new Point(boxAt.X + 68, at.Y), Size = new Size(22, 21) };
                    // GetField finds the field only if the public field name equals "cmb"/"btn"
                    // plus the ScheduleName result. Otherwise it returns null, and SetValue
                    // throws.
                    GetType().GetField(cmb.Name).SetValue(this, cmb);
                    GetType().GetField(btn.Name).SetValue(this, btn);
                    Controls.Add(cmb);
                    Controls.Add(btn);
                }
                else if (key == "劳动强度(enum)")
                {
                    ComboBox cmb = new ComboBox { Tag = key, DropDownStyle = ComboBoxStyle.DropDownList, Location = boxAt, Size = new Size(90, 20) };
                    // Items are the enum's member names in declaration order, and none is selected
                    // at first.
                    cmb.Items.AddRange(Enum.GetNames(typeof(LaborIntensity)));
                    Controls.Add(cmb);
                }
                else
                {
                    TextBox txt = new TextBox { Tag = key, Location = boxAt, Size = new Size(90, 21) };
                    // These three boxes are also kept in fields. The other text boxes can be
                    // reached only through Controls and their Tag.
                    if (key == "冬季空调设计温度") txtDongJiKTSJWD = txt;
                    if (key == "夏季空调设计温度") txtXiaJiKTSJWD = txt;
                    if (key == "冬季采暖设计温度") txtDongJiCNSJWD = txt;
                    Controls.Add(txt);
                }
            }
            // The 42 keys fill (42 + 1) / 2 = 21 rows, giving 4 + 21 × 24 = 508 px. The + 1 rounds
            // an odd count up.
            Size = new Size(500, 4 + (m_keys.Length + 1) / 2 * 24);
            ResumeLayout(false);
        }

        /// <summary>The control name of a schedule's list and button: 人员时间表 gives RenYuanSJB.</summary>
        private static string ScheduleName(string key)
        {
            switch (key)
            {
                case "人员时间表": return "RenYuanSJB";
                case "新风时间表": return "XinFengSJB";
                case "照明时间表": return "ZhaoMingSJB";
                case "电动设备时间表": return "DianDongSBSJB";
                case "电子设备时间表": return "DianZiSBSJB";
                // The default covers 电热设备时间表 and any other key ending in 时间表.
                default: return "DianReSBSJB";
            }
        }
    }
}
