using System;
using System.Xml.Linq;

namespace WelviVio.Temp
{
    /// <summary>
    /// 基本对象
    /// </summary>
    public class HYObject: IHYXmlSerial
    {
        /// <summary>
        /// 当前对象的唯一性标识
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorString { get; set; }

        /// <summary>
        /// 对象的可显示名称
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return "HYObject";
        }
        #region Ixml

        /// <summary>
        /// 写入键值对属性目组名和属性值
        /// </summary>
        /// <param name="xe"></param>
        public virtual void WriteXml(XElement xe)
        {
            // Id is what links refer to: NextObjectId and the branch node lists store it.
            xe.SetAttributeValue("Id", Id);
        }
        /// <summary>
        /// 读入键值对属性目录
        /// </summary>
        /// <param name="xe"></param>
        public virtual void ReadXml(XElement xe)
        {
            // A missing Id attribute throws, because the explicit cast of a null attribute fails.
            this.Id = (int)xe.Attribute("Id");
        }
        #endregion
    }
}
