using System.Collections;
using System.ComponentModel;

namespace WelviVio.LIB.HYPropertyGrid
{
    /// <summary>
    /// 属性表下拉框: the property grid's drop-down list of a string property, its items held in Alist
    /// (filled by the window that shows the grid).
    /// </summary>
    public class ComboBoxItemWireType : StringConverter
    {
        public static ArrayList Alist = new ArrayList();

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            return new StandardValuesCollection(Alist);
        }
    }
}
