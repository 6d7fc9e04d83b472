/*
 * Gives the property grid fixed drop-down choices for schedule properties. The base converter
 * declares the standard values both supported and exclusive. Every subclass inherits that and only
 * changes which list class it reads, so a value can be picked only from that list.
 */
using System;
using System.ComponentModel;

namespace WelviVio.HVAC
{
    /// <summary>
    /// Drop-down lists of the property grid's schedule rows (CSpaceType): the day schedules of the
    /// row's kind, as its ListAttr attribute reads them from XmlInfo.docSpaceType.
    /// </summary>
    public class ConverterXinFeng : StringConverter
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
        /// <summary>
        /// True makes the grid show a drop-down list and refuse typed text that is not one of the
        /// standard values.
        /// </summary>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // A new list object is built on each call, so the choices are read again every time
            // the grid asks for them.
            return new StandardValuesCollection(new ListAttrXinFeng().lists);
        }
    }

    public class ConverterRenYuan : ConverterXinFeng
    {
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            return new StandardValuesCollection(new ListAttrRenYuan().lists);
        }
    }

    public class ConverterZhaoMing : ConverterXinFeng
    {
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            return new StandardValuesCollection(new ListAttrZhaoMing().lists);
        }
    }

    public class ConverterDianDong : ConverterXinFeng
    {
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            return new StandardValuesCollection(new ListAttrDianDong().lists);
        }
    }

    public class ConverterDianRe : ConverterXinFeng
    {
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            return new StandardValuesCollection(new ListAttrDianRe().lists);
        }
    }

    public class ConverterDianZi : ConverterXinFeng
    {
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            return new StandardValuesCollection(new ListAttrDianZi().lists);
        }
    }
}
