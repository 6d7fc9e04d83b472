/*
 * Attaches display text to HYTubeShape members and converts both ways. ToString reads the
 * attribute by reflection and falls back to the member name. ToShape accepts enum names first,
 * then two fixed texts, and defaults to Round.
 */
using System;

namespace WelviVio.MEP
{
    /// <summary>
    /// HYTubeShape的扩展方法
    /// </summary>
    internal static class HYTubeShapeExtension
    {
        public static void WriteXml(this HYTubeShape hyShape, System.Xml.Linq.XElement xe)
        {
        }
    }

    /// <summary>
    /// 类，管段断面形状的描述
    /// </summary>
    public class HYTubeShapeDescription : Attribute
    {
        private string Text;

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="text">描述文字</param>
        public HYTubeShapeDescription(string text)
        {
            this.Text = text;
        }

        /// <summary>
        /// 获取断面的描述文字
        /// </summary>
        /// <param name="en">HYTubeShape枚举类型</param>
        public static string ToString(Enum en)
        {
            Type type = en.GetType();
            // A value with no named member, such as an undefined number, finds nothing and falls
            // back to the enum's own text.
            System.Reflection.MemberInfo[] memInfo = type.GetMember(en.ToString());
            if (memInfo != null && memInfo.Length > 0)
            {
                object[] attrs = memInfo[0].GetCustomAttributes(typeof(HYTubeShapeDescription), false);
                if (attrs != null && attrs.Length > 0)
                    return ((HYTubeShapeDescription)attrs[0]).Text;
            }
            return en.ToString();
        }

        /// <summary>
        /// 将断面描述文字转换为HYTubeShape类型
        /// </summary>
        /// <param name="shapeString">HYTubeShape描述文字</param>
        public static HYTubeShape ToShape(string shapeString)
        {
            HYTubeShape res = HYTubeShape.Round;
            // TryParse also accepts numeric strings, even ones that name no member.
            bool bl = Enum.TryParse(shapeString, out res);
            if (bl)
                return res;

            // Any other text, null or empty included, yields Round.
            if ("矩形" == shapeString)
                return HYTubeShape.Rectangular;
            else if ("扁圆形" == shapeString)
                return HYTubeShape.Oval;
            else return HYTubeShape.Round;
        }
    }
}
