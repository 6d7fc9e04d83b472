/*
 * Holds two switches for whether cooling and heating loads are computed; the constructor turns
 * both on, and Clone builds a new instance carrying the same two flag values.
 */
using System.Runtime.Serialization.Formatters.Binary;

namespace WelviVio.HCLoad.XmlData
{	
    /// <summary>
    ///  其它参数
    /// </summary>
    public class OtherParam
    {
        /// <summary>
        ///  是否计算
        /// </summary>
        public bool IsCoolCalc;
        public bool IsHeatCalc;

        /// <summary>
        /// 默认配置
        /// </summary>
        public OtherParam()
        {
            IsCoolCalc = true;
            IsHeatCalc = true;
        }

        /// <summary>
        /// Changing the returned copy's flags does not affect this instance.
        /// </summary>
        public OtherParam Clone()
        {
            OtherParam param = new OtherParam();
            param.IsCoolCalc = IsCoolCalc;
            param.IsHeatCalc = IsHeatCalc;
            return param;
        }

    }
}
