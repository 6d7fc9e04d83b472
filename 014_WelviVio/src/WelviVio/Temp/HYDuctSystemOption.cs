/*
 * Holds the duct-system options: design velocities per branch place and for terminals, optional
 * velocity ranges for main and side ducts, an aspect-ratio target with a tolerance, and air
 * properties set over the base option's values. WriteXml and ReadXml store the scalar values as
 * attributes and each range in its own child element. Save and Load place that element under
 * DuctSystemOption in a user configuration file.
 */
using System;
using System.Xml.Linq;
using WelviVio.LIB;
using System.IO;
namespace WelviVio.Temp
{
    /// <summary>
    /// 风系统选项
    /// </summary>
    public class HYDuctSystemOption : HYSystemOption
    {
        /// <summary>
        /// 主管设计流速
        /// </summary>
        public double DesignVelocity_Main { get; set; }

        /// <summary>
        /// 支管设计流速
        /// </summary>
        public double DesignVelocity_Side { get; set; }

        /// <summary>
        /// 支支管设计流速
        /// </summary>
        public double DesignVelocity_SideSdie { get; set; }


        /// <summary>
        /// 末端设计流速
        /// </summary>
        public double DesignVelocity_Terminal { get; set; }

        /// <summary>
        /// 主管流速范围开关
        /// </summary>
        public bool MainRangeEnable { get; set; }

        /// <summary>
        /// 主管流速范围
        /// </summary>
        public Range MainRange { get { return m_rangeMain; } }
        /// <summary>
        /// The ranges have no setter, so only this class assigns the Range instances that ReadXml
        /// and WriteXml use.
        /// </summary>
        private Range m_rangeMain;

        /// <summary>
        /// 支管流速范围开关
        /// </summary>
        public bool SideRangeEnable { get; set; }

        /// <summary>
        /// 支管流速范围
        /// </summary>
        public Range SideRange { get { return m_rangeSide; } }

        private Range m_rangeSide;

        /// <summary>
        /// 长宽比
        /// </summary>
        public bool RectRactorEnable { get; set; }
        /// <summary>
        /// 长宽比
        /// </summary>
        public double RectFactor { get; set; }
        /// <summary>
        /// 允许偏差
        /// </summary>
        public double RectFactorDeviation { get; set; }


        /// <summary>
        /// Defaults are velocities of 6, 4, 3.5 and 2 for main, side, side-side and terminal; both
        /// ranges 0 to 0 and switched off; an aspect ratio of 4 with a deviation of 0.5; and a
        /// terminal loss of 50, switched off.
        /// </summary>
        public HYDuctSystemOption()
        {
            this.DesignVelocity_Main = 6;
            this.DesignVelocity_Side = 4;
            this.DesignVelocity_SideSdie = 3.5;
            this.DesignVelocity_Terminal = 2;
            this.MainRangeEnable = false;
            this.m_rangeMain = new Range(0, 0);
            this.SideRangeEnable = false;
            this.m_rangeSide = new Range(0, 0);
            this.RectRactorEnable = false;
            this.RectFactor = 4;
            this.RectFactorDeviation = 0.5;
            this.TerminalLossEnable = false;
            this.TerminalLoss = 50;
            // ShockFix and the terminal-loss settings are not declared in this class; the
            // constructor only sets their starting values.
            this.ShockFix = 1;
            // Air at 20 °C in galvanised steel ducts; the base option holds water's values.
            this.Density = 1.205;
            this.Viscosity = 15.06e-6;
            this.Roughness = 0.00015;
        }

        public override void WriteXml(XElement xe)
        {
            base.WriteXml(xe);
            // Attribute names match the property names, including the spellings SideSdie and
            // RectRactor, and ReadXml reads the same names, so renaming either side stops existing
            // files from loading these values.
            xe.SetAttributeValue("DesignVelocity_Main", this.DesignVelocity_Main);
            xe.SetAttributeValue("DesignVelocity_Side", this.DesignVelocity_Side);
            xe.SetAttributeValue("DesignVelocity_SideSdie", this.DesignVelocity_SideSdie);
            xe.SetAttributeValue("DesignVelocity_Terminal", this.DesignVelocity_Terminal);
            xe.SetAttributeValue("MainRangeEnable", this.MainRangeEnable);
            xe.SetAttributeValue("SideRangeEnable", this.SideRangeEnable);
            xe.SetAttributeValue("RectRactorEnable", RectRactorEnable);
            xe.SetAttributeValue("RectFactor", RectFactor);
            xe.SetAttributeValue("RectFactorDeviation", RectFactorDeviation);
            xe.SetAttributeValue("ShockFix", ShockFix);

            // The MainRange and SideRange children are reused when already present, so writing
            // into the same element twice updates them instead of duplicating them.
            XElement xeMain = xe.Element("MainRange");
            if (xeMain == null)
            {
                xeMain = new XElement("MainRange");
                xe.Add(xeMain);
            }
            m_rangeMain.WriteXml(xeMain);

            XElement xeSide = xe.Element("SideRange");
            if (xeSide == null)
            {
                xeSide = new XElement("SideRange");
                xe.Add(xeSide);
            }
            m_rangeSide.WriteXml(xeSide);
        }

        public override void ReadXml(XElement xe)
        {
            base.ReadXml(xe);

            // Missing attributes fall back to fixed values; for example, an element without
            // DesignVelocity_Main yields 5.
            DesignVelocity_Main = xe.ToDouble("DesignVelocity_Main", 5);
            DesignVelocity_Side = xe.ToDouble("DesignVelocity_Side", 4);
            DesignVelocity_SideSdie = xe.ToDouble("DesignVelocity_SideSdie", 3.5);
            DesignVelocity_Terminal = xe.ToDouble("DesignVelocity_Terminal", 2);

            MainRangeEnable = xe.ToBool("MainRangeEnable", false);
            SideRangeEnable = xe.ToBool("SideRangeEnable", false);
            RectRactorEnable = xe.ToBool("RectRactorEnable", false);
            RectFactor = xe.ToDouble("RectFactor", 4);
            RectFactorDeviation = xe.ToDouble("RectFactorDeviation", 0.5);
            ShockFix = xe.ToDouble("ShockFix", 1);
            XElement xeMain = xe.Element("MainRange");
            m_rangeMain.ReadXml(xeMain);

            XElement xeSide = xe.Element("SideRange");
            m_rangeSide.ReadXml(xeSide);
        }

        /// <summary>
        /// An existing file is loaded whole so that its other content survives; otherwise the
        /// directory is created and a new HYUserConfig root is started. The options are written
        /// into the DuctSystemOption child from ChildElement, and the whole tree is saved back.
        /// </summary>
        public virtual void Save(string filename)
        {
            XElement x = null;
            if (File.Exists(filename))
            {
                x = XElement.Load(filename);
            }
            else
            {
                string dir = Path.GetDirectoryName(filename);
                Directory.CreateDirectory(dir);
                x = new XElement("HYUserConfig");
            }

            if (x == null)
            {
                return;
            }

            XElement op = x.ChildElement("DuctSystemOption");
            WriteXml(op);
            x.Save(filename);
        }

        /// <summary>
        /// The file must exist, since XElement.Load throws otherwise; a file without a
        /// DuctSystemOption element leaves the current values unchanged.
        /// </summary>
        public virtual void Load(string filename)
        {
            XElement x = XElement.Load(filename);
            if (x == null)
            {
                return;
            }
            XElement op = x.Element("DuctSystemOption");
            if (op == null)
            {
                return;
            }
            ReadXml(op);
        }
    }
}
