/*
 * Holds one row of saturated-steam properties, which a property grid edits using each property's
 * category and display attributes. Rows are ordered by their integer temperature. CompareTo and
 * the < and > operators all compare Temperature, so a sorted list of rows runs from cold to hot.
 * ReadXml and WriteXml move the row through the attributes of a single XML element.
 */
using System;
using System.Xml.Linq;
using System.ComponentModel;

namespace WelviVio.Temp.Fluid
{
    /// <summary>
    /// 饱和蒸汽参数设置面板（H、S、Vr…）
    /// </summary>
    [DefaultProperty("Temperature")]
    public class Steam : IComparable
    {
        [Category("参数设置"), DefaultValue(100), DisplayName("温度(℃)")]
        public int Temperature { get; set; }
        [Category("参数设置"), DisplayName("压力(Pa)"), DefaultValue(0)]
        public double Pressure { get; set; }
        [Category("参数设置"), DefaultValue(0), DisplayName("密度(kg/m³)")]
        public double Density { get; set; }
        [Category("参数设置"), DefaultValue(0), DisplayName("汽化热(kJ/kg)")]
        public double Qhr { get; set; }
        [Category("参数设置"), DefaultValue(0), DisplayName("比热容kJ/(kg*K)")]
        public double SpecificHeat { get; set; }
        [Category("参数设置"), DefaultValue(0), DisplayName("运动黏度(1E-6㎡/s)")]
        public double Viscosity { get; set; }

        public int CompareTo(object obj)
        {
            if (obj is Steam)
            {
                Steam spec = obj as Steam;
                // Returns the temperature difference; for example, 120 against 100 gives 20, so
                // this row sorts later. A non-Steam argument, including null, gives 1.
                return this.Temperature - spec.Temperature;
            }
            return 1;
        }
        /// <summary>
        /// 小于判断
        /// </summary>
        /// <param name="left"></param>
        /// <param name="right"></param>
        /// <returns></returns>
        public static bool operator <(Steam left, Steam right)
        {
            // The operators read Temperature from both sides directly, so both operands must be
            // non-null.
            return left.Temperature < right.Temperature;
        }
        /// <summary>
        /// 大于判断
        /// </summary>
        /// <param name="left"></param>
        /// <param name="right"></param>
        /// <returns></returns>
        public static bool operator >(Steam left, Steam right)
        {
            return left.Temperature > right.Temperature;
        }

        public bool ReadXml(XElement xe)
        {
            // Each explicit cast throws when its attribute is absent. Properties read before the
            // failing attribute have already been overwritten by then.
            Temperature = (int)xe.Attribute("Temperature");
            Density = (double)xe.Attribute("Density");
            SpecificHeat = (double)xe.Attribute("SpecificHeat");
            Viscosity = (double)xe.Attribute("Viscosity");
            this.Qhr = (double)xe.Attribute("Qhr");
            return true;
        }

        public bool WriteXml(XElement xe)
        {
            xe.Add(new XAttribute("Temperature", Temperature));
            xe.Add(new XAttribute("Density", Density));
            xe.Add(new XAttribute("SpecificHeat", SpecificHeat));
            xe.Add(new XAttribute("Viscosity", Viscosity));
            xe.Add(new XAttribute("Qhr", Qhr));
            return true;
        }
    }


}
