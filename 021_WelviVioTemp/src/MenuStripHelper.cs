/*
 * Builds a form's menu bar and toolbars from an XML resource and wires item events to the form's
 * methods by reflection. Init must be called first: it stores the form in the static Parent used
 * by every later binding, then builds each Menu element under HYStrip/MenuStrip through the
 * recursive GenerateMenusFromXML, and each Tool element under HYStrip/ToolStrip through
 * GenerateToolsFromXML. Items read Name and Text plus the optional Image, ShortcutKeys and OnClick
 * attributes. OnClick is resolved by FindEventsByName to a private handler named from a prefix,
 * the event name and the attribute value.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using System.Reflection;
using WelviVio.Temp.Properties;
using WelviVio.LIB;

namespace WelviVio.Temp
{
    internal class MenuStripHelper
    {
        /// <summary>
        /// Shared by every build call. A second Init binds the items built after it to the newer
        /// form.
        /// </summary>
        private static Form Parent = null;
        private const string attribute_name = "Name";
        private const string attribute_Text = "Text";
        /// <summary>
        /// 初始化菜单
        /// </summary>
        /// <param name="parentForm"></param>
        /// <param name="menu"></param>
        public static void Init(Form parentForm, System.Windows.Forms.MenuStrip menu,ToolStripContainer toolStripContainer)
        {
            Parent = parentForm;
            Parent.Icon = LIB.Resources.WelviVioIcon;
            var doc = new System.Xml.XmlDocument();
            // LoadXml throws on malformed markup, and SelectSingleNode returns null for a missing
            // element, so the resource must contain HYStrip with both MenuStrip and ToolStrip.
            doc.LoadXml(Properties.Resources.Menu);

            var root = doc.SelectSingleNode("HYStrip");
            var node = root.SelectSingleNode("MenuStrip");
            ToolStripMenuItem tsItem;
            foreach (XmlNode item in node.SelectNodes("Menu"))
            {
                tsItem = new ToolStripMenuItem();
                // The top-level Menu element gives the top item its Name and Text only; its
                // children become the drop-down entries.
                GenerateMenusFromXML(item, tsItem);
                menu.Items.Add(tsItem);
            }
            #region 工具栏
            node = root.SelectSingleNode("ToolStrip");
            XmlNodeList tlNodes = node.SelectNodes("Tool");
            {
                // Walks the Tool elements from last to first, so Tools A, B, C are added to the
                // panel in the order C, B, A.
                for (int i = tlNodes.Count-1; i >= 0; i--)
                {
                    var xn = tlNodes.Item(i);
                    ToolStrip toolStrip = new ToolStrip();
                    GenerateToolsFromXML(xn, toolStrip);
                    toolStripContainer.TopToolStripPanel.Controls.Add(toolStrip);
                }
            }
            #endregion
        }

        private static void ExtractAttribute(ToolStripItem strip, XmlNode xn)
        {
            // Both attributes are required: the attribute indexer returns null for a missing one,
            // and reading Value then throws.
            strip.Name = xn.Attributes[attribute_name].Value;
            strip.Text = xn.Attributes[attribute_Text].Value;
        }

        private static System.Drawing.Image GetImage(XmlNode xn)
        {
            var imgAttribute = xn.Attributes["Image"];
            if(imgAttribute != null)
            {
                return LIB.Resources.GetImage(imgAttribute.Value);
            }
            // With no Image attribute the item keeps no image.
            return null;
        }

        /// <summary>
        /// For each public event of sender, looks for a non-public instance method on receiver
        /// named StripItemOn, then the event name, then the OnClick value, ignoring case. For
        /// example, event Click with value Save finds StripItemOnClickSave. Each match is added
        /// when bind is true and removed otherwise; removal works because delegates to the same
        /// method and target compare equal.
        /// </summary>
        private static void FindEventsByName(object sender, object receiver, bool bind, XmlNode xn)
        {
            var nameAttribute = xn.Attributes["OnClick"];
            if (nameAttribute == null)
                return;
            var en = nameAttribute.Value;
            var eventInfos = sender.GetType().GetEvents();
            Type type_receiver = receiver.GetType();

            foreach (var item in eventInfos)
            {
                var mi = type_receiver.GetMethod(string.Format("{0}{1}{2}", "StripItemOn", item.Name, en),
                    BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.IgnoreCase);
                if (mi != null)
                {
                    // The handler's signature must fit the event's delegate type, or
                    // CreateDelegate throws.
                    var d = Delegate.CreateDelegate(item.EventHandlerType, receiver, mi.Name);
                    if (bind)
                    {
                        item.AddEventHandler(sender, d);
                    }
                    else
                    {
                        item.RemoveEventHandler(sender, d);
                    }
                }
            }
        }
        /// <summary>
        /// Separator for shortcut text; empty pieces are dropped, so "Ctrl++S" still yields "Ctrl"
        /// and "S".
        /// </summary>
        static char[] sp = new char[] { '+' };
        /// <summary>
        /// Parses "Ctrl+S" style text: only the first token gets the CTRL/ALT/SHIFT/DEL aliases,
        /// every token is used, and each must parse as a Keys name or Enum.Parse throws.
        /// "Ctrl+S" gives Keys.Control | Keys.S.
        /// </summary>
        private static Keys GetShortKeys(XmlNode xn)
        {
            if (xn.Attributes["ShortcutKeys"] == null)
                return Keys.None;
            var strValue = xn.Attributes["ShortcutKeys"].Value;
            var Values = strValue.Split(sp, StringSplitOptions.RemoveEmptyEntries);

            // A value made only of separators leaves Values empty, and this index then throws.
            var str0 = Values[0];
            switch (str0.ToUpper())
            {
                case "CTRL":
                    str0 = "Control";
                    break;
                case "ALT":
                    str0 = "Alt";
                    break;
                case "SHIFT":
                    str0 = "Shift";
                    break;
                case "DEL":
                    str0 = "Delete";
                    break;
                default:
                    break;
            }
            Keys keys = (Keys)Enum.Parse(typeof(Keys), str0);
            for (int i = 1; i < Values.Length; i++)
            {
                Keys kk = (Keys)Enum.Parse(typeof(Keys), Values[i]);
                keys |= kk;
            }
            return keys;
        }
        /// <summary>
        /// Recurses into nested MenuItem elements, so a MenuItem with children becomes a submenu;
        /// elements other than MenuItem and Separator are skipped.
        /// </summary>
        private static void GenerateMenusFromXML(XmlNode rootNode, ToolStripMenuItem menuItem)
        {
            ExtractAttribute(menuItem, rootNode);
            ToolStripMenuItem newItem;

            foreach (XmlNode node in rootNode.ChildNodes)
            {
                switch (node.Name)
                {
                    case "Separator":
                        menuItem.DropDownItems.Add(new ToolStripSeparator());
                        break;
                    case "MenuItem":
                        newItem = new ToolStripMenuItem();
                        GenerateMenusFromXML(node, newItem);
                        newItem.Image = GetImage(node);
                        // The ShortcutKeys setter throws on a combination it does not accept,
                        // which stops the whole build.
                        newItem.ShortcutKeys = GetShortKeys(node);
                        // Binds to the static Parent form set by Init.
                        FindEventsByName(newItem, Parent, true, node);
                        menuItem.DropDownItems.Add(newItem);
                        break;
                    default:
                        continue;
                }
            }
        }
        /// <summary>
        /// A separate overload is needed because ToolStrip is not a ToolStripItem.
        /// </summary>
        private static void ExtractAttribute(ToolStrip strip, XmlNode xn)
        {
            strip.Name = xn.Attributes[attribute_name].Value;
            strip.Text = xn.Attributes[attribute_Text].Value;
        }
        private static void GenerateToolsFromXML(XmlNode rootNode, ToolStrip tool)
        {
            // Left undocked so the container's top panel places the strip.
            tool.Dock = DockStyle.None;
            ExtractAttribute(tool, rootNode);
            ToolStripButton toolBtn;
            foreach (XmlNode node in rootNode.ChildNodes)
            {
                switch (node.Name)
                {
                    case "Separator":
                        tool.Items.Add(new ToolStripSeparator());
                        break;
                    case "ToolItem":
                        toolBtn = new ToolStripButton();
                        // Only the image is drawn; the text set from XML is kept on the button but
                        // not shown.
                        toolBtn.DisplayStyle = ToolStripItemDisplayStyle.Image;
                        toolBtn.TextImageRelation = TextImageRelation.ImageAboveText;
                        ExtractAttribute(toolBtn, node);
                        toolBtn.Image = GetImage(node);
                        toolBtn.ImageTransparentColor = System.Drawing.Color.Transparent;
                        // Draws the image at its own pixel size instead of scaling it to the
                        // strip.
                        toolBtn.ImageScaling = ToolStripItemImageScaling.None;
                        FindEventsByName(toolBtn, Parent, true, node);
                        tool.Items.Add(toolBtn);
                        break;
                    default:
                        continue;
                }
            }
        }
    }
}
