/*
 * One catalogued duct size, an HYTubeSize plus a database Id, ordered purely by its size. It is
 * built from a DataRow or IDataReader with columns Id, Shape, Width and Height. It is stored in
 * XML as integer Shape, Width and Height attributes, so Id does not travel through XML.
 */
using System;
using System.Xml.Linq;
using System.Data;

namespace WelviVio.MEP
{
    /// <summary>
    /// 单个矩形风管断面
    /// </summary>
    public struct HYDuctSpecification : IComparable
    {
        /// <summary>
        /// 断面
        /// </summary>
        public HYTubeSize Size { get; set; }
        /// <summary>
        /// 数据库标识
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// 提取断面
        /// </summary>
        /// <param name="spec"></param>
        public static explicit operator HYTubeSize(HYDuctSpecification spec)
        {
            return spec.Size;
        }

        /// <summary>
        /// 实现IComparable的比较方法
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public int CompareTo(Object obj)
        {
            // Anything null or not a specification sorts before this one. Id is ignored, so two
            // specs of equal size compare as equal and a sorted set keeps only one.
            if (obj == null || !(obj is HYDuctSpecification))
                return 1;
            var to = (HYDuctSpecification)obj;
            return Size.CompareTo(to.Size);
        }

        /// <summary>
        /// 矩形断面的静态方法，获取一个DataRow生成管径
        /// </summary>
        /// <param name="dr"></param>
        /// <returns></returns>
        public static HYDuctSpecification FromDataRow(System.Data.DataRow dr)
        {
            // A missing column or a DBNull value makes the Convert calls throw.
            var spec = new HYDuctSpecification();
            spec.Id = System.Convert.ToInt32(dr["Id"]);
            var Shape = (HYTubeShape)System.Convert.ToInt32(dr["Shape"]);
            var Width = System.Convert.ToDouble(dr["Width"]);
            var Height = System.Convert.ToDouble(dr["Height"]);

            // The argument order is width before height.
            spec.Size = new HYTubeSize(Shape, Width, Height);

            return spec;
        }       
        /// <summary>
        /// 以Reader的形式生成一个实例
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        public static HYDuctSpecification FromDataReader(IDataReader reader)
        {
            var spec = new HYDuctSpecification();
            spec.Id = System.Convert.ToInt32(reader["Id"]);
            var Shape = (HYTubeShape)System.Convert.ToInt32(reader["Shape"]);
            var Width = System.Convert.ToDouble(reader["Width"]);
            var Height = System.Convert.ToDouble(reader["Height"]);

            spec.Size = new HYTubeSize(Shape, Width, Height);

            return spec;
        }

        /// <summary>
        /// 写入XElement的描述
        /// </summary>
        /// <param name="xe"></param>
        public void WriteXml(XElement xe)
        {
            xe.SetAttributeValue("Shape", (int)Size.Shape);
            // Dimensions are cast to int, so 800.6 is written as 800.
            xe.SetAttributeValue("Width", (int)Size.Width);
            xe.SetAttributeValue("Height", (int)Size.Height);
        }

        /// <summary>
        /// 从XElement的描述中读出数据
        /// </summary>
        /// <param name="xe"></param>
        public void ReadXml(XElement xe)
        {
            // The XAttribute casts throw if an attribute is absent; Id is not read and keeps its
            // current value.
            var shape = (int)xe.Attribute("Shape");
            var Width = (int)xe.Attribute("Width");
            var Height = (int)xe.Attribute("Height");

            Size = new HYTubeSize((HYTubeShape)shape, Width, Height);
        }
    }
}
