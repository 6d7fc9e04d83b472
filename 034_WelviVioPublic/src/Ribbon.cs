/*
 * Builds Revit ribbon tabs, panels and controls from XML layout files. Each child of the root
 * element becomes a tab, each child of a tab becomes a panel, and each child of a panel becomes a
 * control chosen by its element name. Names, texts and attributes are read through
 * XElementExternsion. Commands point at binDir plus a DllName attribute, and images are absolute
 * URIs under resDir. Stacks are built in two passes: CreateStackControl builds data objects, the
 * panel adds them together, and UpdateStackControl then fills the returned items by the same
 * index. Created tab names are also recorded in CmdTools.listTabName.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Media.Imaging;
using System.Xml;
using System.Xml.Linq;
using Autodesk.Revit.UI;
using WelviVio.HVAC;

namespace WelviVio.Public {
    /// <summary>
    /// Has no fields; every method works only from its arguments, apart from the CmdTools calls.
    /// </summary>
    public class Ribbon {
        /// <summary>
        /// 根据多个配置文件创建选项卡
        /// </summary>
        public List<RibbonPanel> CreateTabs(UIControlledApplication application, string binDir, IEnumerable<string> xmlFilenames, string resDir)
        {
            // Panels from all readable files are merged. Missing files are skipped silently, and a
            // file that fails adds nothing while keeping the panels from earlier files.
            List<RibbonPanel> panels = new List<RibbonPanel>();
            foreach (string xmlFilename in xmlFilenames)
            {
                if (File.Exists(xmlFilename))
                {
                    List<RibbonPanel> filePanels = CreateTabs(application, binDir, xmlFilename, resDir);
                    if (filePanels != null)
                    {
                        panels.AddRange(filePanels);
                    }
                }
            }
            return panels;
        }

        /// <summary>
        /// 根据配置文件创建选项卡，失败返回null
        /// </summary>
        public List<RibbonPanel> CreateTabs(UIControlledApplication application, string binDir, string xmlFilename, string resDir)
        {
            // Any exception, such as bad XML or a failing Revit call, makes the whole file return
            // null. Tabs and panels already created in Revit before the failure remain.
            try
            {
                List<RibbonPanel> panels = new List<RibbonPanel>();
                XElement root = XElement.Load(xmlFilename);
                foreach (XElement elemTab in root.Elements())
                {
                    string tabName = XElementExternsion.GetName(elemTab);
                    application.CreateRibbonTab(tabName);
                    // A tab name is recorded only after Revit has created the tab.
                    CmdTools.listTabName.Add(tabName);
                    foreach (XElement elemPanel in elemTab.Elements())
                    {
                        panels.Add(CreateRibbonPanel(tabName, application, binDir, resDir, elemPanel));
                    }
                }
                return panels;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public RibbonPanel CreateRibbonPanel(string tabName, UIControlledApplication application, string binDir, string resDir, XElement elemPanel)
        {
            // The trailing backslash lets each DllName attribute be appended directly to form the
            // assembly path. This changes only the local copy of binDir.
            binDir += "\\";
            string imageDir = resDir + "\\";
            RibbonPanel panel = application.CreateRibbonPanel(tabName, XElementExternsion.GetName(elemPanel));

            foreach (XElement elem in elemPanel.Elements())
            {
                // Element names are matched exactly; unknown names are ignored and add nothing to
                // the panel.
                switch (elem.Name.ToString())
                {
                    case "TextBox":
                        {
                            TextBox textBox = (TextBox)panel.AddItem(new TextBoxData(XElementExternsion.GetName(elem)));
                            textBox.Value = XElementExternsion.GetAttribute(elem, "Value");
                            textBox.Image = new BitmapImage(new Uri(Path.Combine(imageDir, XElementExternsion.GetAttribute(elem, "Image")), UriKind.Absolute));
                            textBox.ToolTip = XElementExternsion.GetAttribute(elem, "ToolTip");
                            // Defaults to true; only the literal "false" turns it off.
                            textBox.ShowImageAsButton = true;
                            if (XElementExternsion.GetAttribute(elem, "ShowImageAsButton") == "false")
                            {
                                textBox.ShowImageAsButton = false;
                            }
                            break;
                        }
                    case "PushButton":
                        {
                            // The data takes the name, the display text, the assembly path built
                            // from binDir and DllName, and the command class name.
                            PushButtonData buttonData = new PushButtonData(XElementExternsion.GetName(elem), XElementExternsion.GetText(elem), binDir + XElementExternsion.GetAttribute(elem, "DllName"), XElementExternsion.GetAttribute(elem, "ClassName"));
                            PushButton button = (PushButton)panel.AddItem(buttonData);
                            button.LargeImage = new BitmapImage(new Uri(Path.Combine(imageDir, XElementExternsion.GetAttribute(elem, "LargeImage")), UriKind.Absolute));
                            button.Image = new BitmapImage(new Uri(Path.Combine(imageDir, XElementExternsion.GetAttribute(elem, "Image")), UriKind.Absolute));
                            button.ToolTip = XElementExternsion.GetAttribute(elem, "ToolTip");
                            // Any ToolTipImage value other than "acs.jpg" is loaded; that exact
                            // value leaves the tooltip image unset.
                            if ("acs.jpg" != XElementExternsion.GetAttribute(elem, "ToolTipImage"))
                            {
                                button.ToolTipImage = new BitmapImage(new Uri(Path.Combine(imageDir, XElementExternsion.GetAttribute(elem, "ToolTipImage")), UriKind.Absolute));
                            }
                            break;
                        }
                    case "ComboBox":
                        {
                            ComboBox comboBox = (ComboBox)panel.AddItem(new ComboBoxData(XElementExternsion.GetName(elem)));
                            foreach (XElement elemMember in elem.Elements())
                            {
                                // Each child element becomes a member named from the element, with
                                // its Text attribute as label and its Image attribute as icon.
                                ComboBoxMember member = comboBox.AddItem(new ComboBoxMemberData(XElementExternsion.GetName(elemMember), XElementExternsion.GetAttribute(elemMember, "Text")));
                                member.Image = new BitmapImage(new Uri(Path.Combine(imageDir, XElementExternsion.GetAttribute(elemMember, "Image")), UriKind.Absolute));
                            }
                            break;
                        }
                    case "SplitButton":
                        // imageDir is passed as the icons folder, so split-button images resolve
                        // under resDir.
                        CreateSplitButton(panel, elem, binDir, imageDir);
                        break;
                    case "Separator":
                        panel.AddSeparator();
                        break;
                    case "Stack":
                        {
                            List<RibbonItemData> stackList = new List<RibbonItemData>();
                            // Only stacks with exactly 2 or 3 children are added; any other count
                            // adds nothing. Every child must be a PushButton, ComboBox or TextBox.
                            // Another name adds no data entry, so indexing stackList throws and
                            // CreateTabs returns null.
                            int count = elem.Elements().Count();
                            if (count == 2)
                            {
                                for (int i = 0; i < 2; i++)
                                {
                                    // Data objects are appended in child order, so stackList[i]
                                    // comes from child i.
                                    CreateStackControl(elem, i, stackList, binDir);
                                }
                                // Revit returns the items in the order they were passed, so
                                // UpdateStackControl can use the same index i. For example, child
                                // 1 as a ComboBox is filled through stackedItems[1].
                                IList<RibbonItem> stackedItems = panel.AddStackedItems(stackList[0], stackList[1]);
                                for (int i = 0; i < 2; i++)
                                {
                                    UpdateStackControl(elem, i, stackedItems, imageDir);
                                }
                            }
                            else if (count == 3)
                            {
                                for (int i = 0; i < 3; i++)
                                {
                                    CreateStackControl(elem, i, stackList, binDir);
                                }
                                IList<RibbonItem> stackedItems = panel.AddStackedItems(stackList[0], stackList[1], stackList[2]);
                                for (int i = 0; i < 3; i++)
                                {
                                    UpdateStackControl(elem, i, stackedItems, imageDir);
                                }
                            }
                            break;
                        }
                    case "RadioButtonGroup":
                        {
                            RadioButtonGroup group = (RadioButtonGroup)panel.AddItem(new RadioButtonGroupData(XElementExternsion.GetName(elem)));
                            foreach (XElement elemToggle in elem.Elements())
                            {
                                ToggleButton toggle = group.AddItem(new ToggleButtonData(XElementExternsion.GetName(elemToggle), XElementExternsion.GetAttribute(elemToggle, "Text"), binDir + XElementExternsion.GetAttribute(elemToggle, "DllName"), XElementExternsion.GetAttribute(elemToggle, "ClassName")));
                                toggle.LargeImage = new BitmapImage(new Uri(Path.Combine(imageDir, XElementExternsion.GetAttribute(elemToggle, "Image")), UriKind.Absolute));
                                // Both image sizes of a toggle come from the same Image attribute.
                                toggle.Image = new BitmapImage(new Uri(Path.Combine(imageDir, XElementExternsion.GetAttribute(elemToggle, "Image")), UriKind.Absolute));
                            }
                            break;
                        }
                    case "SlideOut":
                        // Controls added after this call go into the panel's slide-out area.
                        panel.AddSlideOut();
                        break;
                }
            }
            return panel;
        }

        /// <summary>
        /// Linear search that returns the first item whose Name matches exactly, or null if none
        /// matches.
        /// </summary>
        public RibbonItem GetRibbonItemByName(RibbonPanel panelRibbon, string itemName)
        {
            foreach (RibbonItem item in panelRibbon.GetItems())
            {
                if (itemName == item.Name)
                {
                    return item;
                }
            }
            return null;
        }

        public void CreateSplitButton(RibbonPanel ribbonSamplePanel, XElement node, string binDir, string ButtonIconsFolder)
        {
            // The split button takes its name and Text attribute from the node, and each child
            // becomes one of its push buttons.
            SplitButtonData splitData = new SplitButtonData(XElementExternsion.GetName(node), XElementExternsion.GetAttribute(node, "Text"));
            SplitButton splitButton = ribbonSamplePanel.AddItem(splitData) as SplitButton;

            foreach (XElement elem in node.Elements())
            {
                PushButtonData buttonData = new PushButtonData(XElementExternsion.GetName(elem), XElementExternsion.GetAttribute(elem, "Text"), binDir + XElementExternsion.GetAttribute(elem, "DllName"), XElementExternsion.GetAttribute(elem, "ClassName"));
                PushButton button = splitButton.AddPushButton(buttonData);

                // Image and tooltip attributes are checked with IsNullOrEmpty, so a child may
                // leave any of them out.
                string largeImage = XElementExternsion.GetAttribute(elem, "LargeImage");
                if (!string.IsNullOrEmpty(largeImage))
                {
                    button.LargeImage = new BitmapImage(new Uri(Path.Combine(ButtonIconsFolder, largeImage), UriKind.Absolute));
                }

                string image = XElementExternsion.GetAttribute(elem, "Image");
                if (!string.IsNullOrEmpty(image))
                {
                    button.LargeImage = new BitmapImage(new Uri(Path.Combine(ButtonIconsFolder, image), UriKind.Absolute));
                }

                string toolTip = XElementExternsion.GetAttribute(elem, "ToolTip");
                if (!string.IsNullOrEmpty(toolTip))
                {
                    button.ToolTip = toolTip;
                }

                string toolTipImage = XElementExternsion.GetAttribute(elem, "ToolTipImage");
                if (!string.IsNullOrEmpty(toolTipImage))
                {
                    button.ToolTipImage = new BitmapImage(new Uri(Path.Combine(ButtonIconsFolder, toolTipImage), UriKind.Absolute));
                }
            }
        }

        public void CreateStackControl(XElement node, int i, List<RibbonItemData> stackList, string binDir)
        {
            // Enumerates the children again on each call to pick child i.
            XElement elem = node.Elements().ElementAt(i);
            switch (elem.Name.ToString())
            {
                case "PushButton":
                    stackList.Add(new PushButtonData(XElementExternsion.GetName(elem), XElementExternsion.GetAttribute(elem, "Text"), binDir + XElementExternsion.GetAttribute(elem, "DllName"), XElementExternsion.GetAttribute(elem, "ClassName")));
                    break;
                case "ComboBox":
                    // ComboBox and TextBox data carry only a name here. Their members, values and
                    // images are set on the created items in UpdateStackControl.
                    stackList.Add(new ComboBoxData(XElementExternsion.GetName(elem)));
                    break;
                case "TextBox":
                    stackList.Add(new TextBoxData(XElementExternsion.GetName(elem)));
                    break;
            }
        }

        public void UpdateStackControl(XElement node, int i, IList<RibbonItem> ribbonItemsStacked, string ButtonIconsFolder)
        {
            XElement elem = node.Elements().ElementAt(i);
            switch (elem.Name.ToString())
            {
                case "PushButton":
                    {
                        // The cast relies on item i having been created from child i.
                        PushButton button = ribbonItemsStacked[i] as PushButton;
                        button.LargeImage = new BitmapImage(new Uri(Path.Combine(ButtonIconsFolder, XElementExternsion.GetAttribute(elem, "LargeImage")), UriKind.Absolute));
                        button.Image = new BitmapImage(new Uri(Path.Combine(ButtonIconsFolder, XElementExternsion.GetAttribute(elem, "Image")), UriKind.Absolute));
                        button.ToolTip = XElementExternsion.GetAttribute(elem, "ToolTip");
                        if ("acs.jpg" != XElementExternsion.GetAttribute(elem, "ToolTipImage"))
                        {
                            button.ToolTipImage = new BitmapImage(new Uri(Path.Combine(ButtonIconsFolder, XElementExternsion.GetAttribute(elem, "ToolTipImage")), UriKind.Absolute));
                        }
                        break;
                    }
                case "ComboBox":
                    {
                        ComboBox comboBox = (ComboBox)ribbonItemsStacked[i];
                        // A combo box named "selList" takes its members from CmdTools.hyGetSelList
                        // instead of child elements. Each node's Text attribute serves as both
                        // member name and label, and all members share one image.
                        if ("selList" == XElementExternsion.GetName(elem))
                        {
                            string dir = Assembly.GetExecutingAssembly().Location;
                            dir = Path.GetDirectoryName(dir);
                            // Goes two directories above the assembly file. For example,
                            // C:\A\bin\x.dll gives C:\A, so the image path is
                            // C:\A\Res\selList.png.
                            dir = Path.GetDirectoryName(dir);
                            string imagePath = dir + "\\Res\\selList.png";
                            foreach (XmlNode xmlNode in CmdTools.hyGetSelList())
                            {
                                ComboBoxMember member = comboBox.AddItem(new ComboBoxMemberData(xmlNode.Attributes["Text"].Value, xmlNode.Attributes["Text"].Value));
                                member.Image = new BitmapImage(new Uri(imagePath, UriKind.Absolute));
                            }
                        }
                        else
                        {
                            // Other combo boxes fill their members from child elements, the same
                            // way as an unstacked ComboBox.
                            foreach (XElement elemMember in elem.Elements())
                            {
                                ComboBoxMember member = comboBox.AddItem(new ComboBoxMemberData(XElementExternsion.GetName(elemMember), XElementExternsion.GetAttribute(elemMember, "Text")));
                                member.Image = new BitmapImage(new Uri(Path.Combine(ButtonIconsFolder, XElementExternsion.GetAttribute(elemMember, "Image")), UriKind.Absolute));
                            }
                        }
                        break;
                    }
                case "TextBox":
                    {
                        TextBox textBox = ribbonItemsStacked[i] as TextBox;
                        textBox.Value = XElementExternsion.GetAttribute(elem, "Value");
                        textBox.Image = new BitmapImage(new Uri(Path.Combine(ButtonIconsFolder, XElementExternsion.GetAttribute(elem, "Image")), UriKind.Absolute));
                        textBox.ToolTip = XElementExternsion.GetAttribute(elem, "ToolTip");
                        // Same default as an unstacked TextBox: only the literal "false" hides the
                        // image button.
                        textBox.ShowImageAsButton = true;
                        if (XElementExternsion.GetAttribute(elem, "ShowImageAsButton") == "false")
                        {
                            textBox.ShowImageAsButton = false;
                        }
                        break;
                    }
            }
        }
    }
}
