/*
 * Builds a form's menu bar and toolbars from the XML held in the Menu resource. Init stores the
 * form, then turns each Menu element under HYStrip/MenuStrip into a top-level menu built
 * recursively, and each Tool element under HYStrip/ToolStrip into a toolbar. Items take Name and
 * Text from attributes, plus an optional image from Resources, optional shortcut keys, and click
 * handlers found by reflection on the stored form. Init must run before the builders because they
 * bind handlers to that static form.
 */
using WelviVio.LIB;

using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace WelviVio.Temp
{
   internal class MenuStripHelper
    {
       private const string attribute_name="Name";
       private const string attribute_Text="Text";
       /// <summary>
       /// Init sets this field, and it is the receiver of every handler bound during building; all
       /// calls share it.
       /// </summary>
       private static Form Parent=null;
       private static char[] sp={'+'};

       public static void Init(Form parentForm, MenuStrip menu,ToolStripContainer toolStripContainer)
       {
           Parent = parentForm;
           Parent.Icon = Resources.WelviVioIcon;

           XmlDocument doc = new XmlDocument();
           doc.LoadXml(global::WelviVio.Temp.Properties.Resources.Menu);

           XmlNode root = doc.SelectSingleNode("HYStrip");

           XmlNode stripMenu = root.SelectSingleNode("MenuStrip");

           foreach (XmlNode xn in stripMenu.SelectNodes("Menu"))
           {
               ToolStripMenuItem rootMenu = new ToolStripMenuItem();
               GenerateMenusFromXML(xn, rootMenu);
               menu.Items.Add(rootMenu);
           }

           {

               XmlNode stripTool = root.SelectSingleNode("ToolStrip");

               XmlNodeList xnlTools = stripTool.SelectNodes("Tool");
               // Tool elements are added to the top panel from last to first.
               for (int i = xnlTools.Count - 1; i >= 0; i--)
               {
                   XmlNode xnTool = xnlTools.Item(i);
                   ToolStrip tool = new ToolStrip();
                   GenerateToolsFromXML(xnTool, tool);
                   toolStripContainer.TopToolStripPanel.Controls.Add(tool);
               }
           }
       }

       /// <summary>
       /// Every menu, item and tool element must carry both a Name and a Text attribute, because
       /// their Value is read directly.
       /// </summary>
       private static void ExtractAttribute(ToolStripItem strip,XmlNode xn)
       {
           strip.Name = xn.Attributes[attribute_name].Value;
           strip.Text = xn.Attributes[attribute_Text].Value;
       }

       private static Image GetImage(XmlNode xn)
       {
           XmlAttribute xa = xn.Attributes["Image"];
           if(xa==null)
           return null;
           string strImage = xa.Value;
           return Resources.GetImage(strImage);
       }

       /// <summary>
       /// For every event of the sender, looks for a non-public instance method on the receiver
       /// named StripItemOn, then the event name, then the OnClick value, ignoring case; for
       /// example, event Click with OnClick="Open" finds StripItemOnClickOpen. Each match is bound
       /// or unbound according to bind, and its parameters must fit the event's handler type for
       /// Delegate.CreateDelegate to succeed.
       /// </summary>
       private static void FindEventsByName(object sender, object receiver,bool bind,XmlNode xn)
       {
           XmlAttribute xa = xn.Attributes["OnClick"];
           if (xa == null)
           {
               return;
           }
           string clickMethod = xa.Value;

           System.Reflection.EventInfo[] senderEvents = sender.GetType().GetEvents();

           Type T = receiver.GetType();
           foreach (System.Reflection.EventInfo e in senderEvents)
           {
               System.Reflection.MethodInfo clickMethodInfo = T.GetMethod(string.Format("{0}{1}{2}", "StripItemOn", e.Name, clickMethod), System.Reflection.BindingFlags.IgnoreCase | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
               if (clickMethodInfo == null)
                   continue ;
               Delegate d = Delegate.CreateDelegate(e.EventHandlerType, receiver, clickMethodInfo.Name);

               if (bind)
                   e.AddEventHandler(sender, d);
               else
                   e.RemoveEventHandler(sender, d);
           }
       }

       /// <summary>
       /// Splits on '+', drops empty parts and ORs the parsed Keys together. Only the first part
       /// accepts the aliases CTRL, ALT, SHIFT and DEL, in any case; later parts must be exact Keys
       /// names. For example, "ctrl+S" gives Control | S. No attribute gives Keys.None.
       /// </summary>
       private static System.Windows.Forms.Keys GetShortKeys(XmlNode xn)
       {
           if (xn.Attributes["ShortcutKeys"] == null)
           {
               return System.Windows.Forms.Keys.None;
           }

           string value = xn.Attributes["ShortcutKeys"].Value;
           string[] keyValues = value.Split(sp, StringSplitOptions.RemoveEmptyEntries);

          string  s = keyValues[0];
         switch (s.ToUpper())
         {
             case "CTRL":
                 s = "Control";
                 break;
             case "ALT":
                 s = "Alt";
                 break;
             case "SHIFT":
                 s = "Shift";
                 break;
             case "DEL":
                 s = "Delete";
                 break;
         }
         

         Keys shortKeys1 = (Keys)Enum.Parse(typeof(Keys), s);
         for (int i = 1; i < keyValues.Length; i++)
         {
           Keys shortKeys2 = (Keys)Enum.Parse(typeof(Keys), keyValues[i]);
           shortKeys1 = shortKeys1 | shortKeys2;
         }
         
         return shortKeys1;
           
       }
       /// <summary>
       /// The recursive call sets a child's Name and Text and fills its own submenu before its
       /// image, shortcut and click handler are added; top-level menus from Init get none of these
       /// three. Child elements other than Separator and MenuItem are ignored.
       /// </summary>
       private static void GenerateMenusFromXML(XmlNode rootNode, ToolStripMenuItem menuItem)
       {
           ExtractAttribute(menuItem, rootNode);
           foreach (XmlNode node in rootNode.ChildNodes)
           {
               switch (node.Name)
               {
                   case "Separator":
                       menuItem.DropDownItems.Add(new ToolStripSeparator());
                       break;
                   case "MenuItem":
                       ToolStripMenuItem smp = new ToolStripMenuItem();
                       GenerateMenusFromXML(node, smp);
                       smp.Image = GetImage(node);

                       smp.ShortcutKeys = GetShortKeys(node);
                       FindEventsByName(smp, Parent, true, node);
                       menuItem.DropDownItems.Add(smp);
                       break;
               }
           }
       }

       private static void ExtractAttribute(ToolStrip strip, XmlNode xn)
       {
           strip.Name = xn.Attributes[attribute_name].Value;
           strip.Text = xn.Attributes[attribute_Text].Value;

       }

       /// <summary>
       /// Toolbars are set to DockStyle.None, leaving their layout to the panel; ToolItem children
       /// become image-only buttons, Separator children become separators, and all other children
       /// are skipped.
       /// </summary>
       private static void GenerateToolsFromXML(XmlNode rootNode, ToolStrip tool)
       {
           tool.Dock = System.Windows.Forms.DockStyle.None;
           ExtractAttribute(tool, rootNode);
           foreach (XmlNode node in rootNode.ChildNodes)
           {
               switch (node.Name)
               {
                   case "Separator":
                       tool.Items.Add(new ToolStripSeparator());
                       break;
                   case "ToolItem":

                       ToolStripButton btn = new ToolStripButton();

                       btn.DisplayStyle = ToolStripItemDisplayStyle.Image;
                       btn.TextImageRelation = TextImageRelation.ImageAboveText;
                       ExtractAttribute(btn, node);
                       btn.Image = GetImage(node);
                       btn.ImageTransparentColor = Color.Transparent;
                       btn.ImageScaling = ToolStripItemImageScaling.None;
                       FindEventsByName(btn, Parent, true, node);
                       tool.Items.Add(btn);
                       break;
               }
           }
       }
    }
}
