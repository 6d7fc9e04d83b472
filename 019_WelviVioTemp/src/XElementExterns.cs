/*
 * Reads typed values from an XElement's attributes and falls back to the caller's default when the
 * attribute is absent or its text does not parse. It also finds a named child element, creating it
 * when absent. Numbers are parsed with the invariant culture, so "1.5" reads as 1.5 whatever the
 * machine's locale.
 */
using System;
using System.Globalization;
using System.Xml.Linq;

namespace WelviVio.Temp
{
    /// <summary>
    /// 读写 XElement 属性: typed reads of attributes with a default for a missing or unreadable
    /// one, and the child element of a name, made when it is not there yet.
    /// </summary>
    public static class XElementExterns
    {
        public static string GetStringAttribute(this XElement xe, string name, string defValue)
        {
            XAttribute attribute = xe.Attribute(name);
            return attribute == null ? defValue : attribute.Value;
        }

        public static int GetIntAttribute(this XElement xe, string name, int defValue = 0)
        {
            int value;
            XAttribute attribute = xe.Attribute(name);
            // A missing attribute and text that is not an integer under NumberStyles.Integer (for
            // example "12.0" or "abc") both give defValue; surrounding whitespace and a leading
            // sign are accepted.
            if (attribute == null || !int.TryParse(attribute.Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
            {
                return defValue;
            }
            return value;
        }

        public static double GetDoubleAttribute(this XElement xe, string name, double defValue = 0.0)
        {
            double value;
            XAttribute attribute = xe.Attribute(name);
            if (attribute == null || !double.TryParse(attribute.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            {
                return defValue;
            }
            return value;
        }

        /// <summary>
        /// Same result as GetDoubleAttribute, except that the default must be given.
        /// </summary>
        public static double ToDouble(this XElement xe, string name, double defValue)
        {
            return GetDoubleAttribute(xe, name, defValue);
        }

        public static bool ToBool(this XElement xe, string name, bool defValue)
        {
            bool value;
            XAttribute attribute = xe.Attribute(name);
            // bool.TryParse accepts only "true" or "false" in any letter case, so "1" or "yes"
            // returns defValue.
            if (attribute == null || !bool.TryParse(attribute.Value, out value))
            {
                return defValue;
            }
            return value;
        }

        /// <summary>
        /// The new child is appended after the existing children, so a later call with the same
        /// name finds it instead of adding a second one.
        /// </summary>
        public static XElement ChildElement(this XElement xe, string name)
        {
            XElement child = xe.Element(name);
            if (child == null)
            {
                child = new XElement(name);
                xe.Add(child);
            }
            return child;
        }
    }
}
