using System.IO;
using System.Xml.Linq;

namespace WelviVio.Temp
{
    /// <summary>
    /// 水系统选项: how pipes are sized (by velocity, by specific friction loss or by load), the DN
    /// range they may take, and the fluid; kept in the user config file and in each calculation
    /// file.
    /// </summary>
    public class HYPipeSystemOption : HYSystemOption
    {
        /// <summary>
        /// 设计计算方法
        /// </summary>
        public enum CalMethod
        {
            ByVelocity = 0,
            ByRm = 1,
            ByLoad = 2
        }

        public CalMethod Method { get; set; }

        /// <summary>
        /// 公称直径范围
        /// </summary>
        public Range DNRange { get; private set; }

        public HYPipeSystemOption()
        {
            Method = CalMethod.ByVelocity;
            DNRange = new Range(15, 300);
            TerminalLoss = 30000;
        }

        public override void WriteXml(XElement xe)
        {
            base.WriteXml(xe);
            xe.SetAttributeValue("Method", (int)Method);
            DNRange.WriteXml(xe.ChildElement("DNRange"));
        }

        public override void ReadXml(XElement xe)
        {
            base.ReadXml(xe);
            Method = (CalMethod)xe.GetIntAttribute("Method", (int)Method);
            XElement xeRange = xe.Element("DNRange");
            if (xeRange != null)
            {
                DNRange.ReadXml(xeRange);
            }
        }

        /// <summary>
        /// Reads the options kept in the user config file; without the file or the element the
        /// defaults stay.
        /// </summary>
        public void Load(string filename)
        {
            if (!File.Exists(filename))
            {
                return;
            }
            XElement op = XElement.Load(filename).Element("PipeSystemOption");
            if (op != null)
            {
                ReadXml(op);
            }
        }
    }
}
