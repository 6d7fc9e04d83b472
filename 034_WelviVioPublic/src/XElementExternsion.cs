using System.Xml.Linq;

namespace WelviVio.Public
{
    /// <summary>
    /// Attributes of the ribbon XML's elements; a missing attribute reads as an empty string.
    /// </summary>
    public static class XElementExternsion
    {
        public static string GetName(this XElement element)
        {
            return GetAttribute(element, "Name");
        }

        public static string GetText(this XElement element)
        {
            return GetAttribute(element, "Text");
        }

        public static string GetAttribute(this XElement element, string name)
        {
            return (string)element.Attribute(name) ?? string.Empty;
        }
    }
}
