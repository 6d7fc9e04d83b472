using System.Xml.Linq;

namespace WelviVio.Temp
{
    //
    // 摘要:
    //     可独立序列化对象的接口
    public interface IHYXmlSerial
    {
        //
        // 摘要:
        //     写Xml数据
        void WriteXml(XElement xe);
        //
        // 摘要:
        //     读Xml数据
        void ReadXml(XElement xe);
    }
}
