/*
 * Holds an id and a display name for one list box entry. ToString returns the name, so a list box
 * bound to these objects shows names while code reading the selected item can still use its id.
 */
using Autodesk.Revit.DB;
using WelviVio.HVAC;
using WelviVio.LIB;
using System.Windows.Forms;
using Autodesk.Revit.UI;

namespace WelviVio.HVAC
{
    /// <summary>
    /// 该类主要完成listBox绑定的对象类型
    /// </summary>
    public class ListItem
    {
        private string id = string.Empty;
        private string name = string.Empty;

        public ListItem(string sid, string sname)
        {
            this.id = sid;
            this.name = sname;
        }

        public ListItem()
        {
        }


        public override string ToString()
        {
            return this.Name;
        }

        public string Id
        {
            get { return id; }
            set { this.id = value; }
        }

        public string Name
       {
            get { return name; }
            set { this.name = value; }
        }
    }




}
