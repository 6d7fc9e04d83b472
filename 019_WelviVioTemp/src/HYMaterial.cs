/*
 * Maps a pipe material to and from the Id, Name and Type attributes of an XML element, with Type
 * stored as its integer enum value.
 */
using System.Xml.Linq;

namespace WelviVio.Temp
{
    /// <summary>
    /// 管道材料: one Material element of the pipe table.
    /// </summary>
    public class HYMaterial : IHYXmlSerial
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public PipeType Type { get; set; }

        public void WriteXml(XElement xe)
        {
            xe.SetAttributeValue("Id", Id);
            xe.SetAttributeValue("Name", Name);
            xe.SetAttributeValue("Type", (int)Type);
        }

        public void ReadXml(XElement xe)
        {
            // Missing attributes read as Id 0, an empty name and the PipeType whose value is 0.
            Id = xe.GetIntAttribute("Id", 0);
            Name = xe.GetStringAttribute("Name", "");
            Type = (PipeType)xe.GetIntAttribute("Type", 0);
        }
    }
}
