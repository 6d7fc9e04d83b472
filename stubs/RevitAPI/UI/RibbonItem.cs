// Stand-in for the CAD program's API: the ribbon's items. Images are WPF values: they are kept,
// never drawn (no WPF under Mono; fields are plain objects so that loading these types needs none).
using System.Collections.Generic;
using System.Windows.Media;

namespace Autodesk.Revit.UI
{
    public partial class RibbonItem
    {
        /// <summary>
        /// Each item keeps its name and the settings given to it; the combo box, split button and
        /// radio group each build every added member from its data and keep it in the order added.
        /// </summary>
        private object m_image;

        internal RibbonItem(string name) { Name = name; }
        public string Name { get; }
        public string ToolTip { get; set; }
        public ImageSource Image { get { return (ImageSource)m_image; } set { m_image = value; } }
    }

    public class RibbonButton : RibbonItem
    {
        private object m_largeImage;
        private object m_toolTipImage;

        internal RibbonButton(string name) : base(name) { }
        public ImageSource LargeImage { get { return (ImageSource)m_largeImage; } set { m_largeImage = value; } }
        public ImageSource ToolTipImage { get { return (ImageSource)m_toolTipImage; } set { m_toolTipImage = value; } }
    }

    public class PushButton : RibbonButton
    {
        internal PushButton(PushButtonData data) : base(data.Name)
        {
            AssemblyName = data.AssemblyName;
            ClassName = data.ClassName;
        }
        public string AssemblyName { get; }
        public string ClassName { get; }
    }

    public class ToggleButton : PushButton
    {
        internal ToggleButton(ToggleButtonData data) : base(data) { }
    }

    public class TextBox : RibbonItem
    {
        internal TextBox(string name) : base(name) { }
        public object Value { get; set; }
        public bool ShowImageAsButton { get; set; }
    }

    public partial class ComboBoxMember : RibbonItem
    {
        internal ComboBoxMember(string name, string text) : base(name) { ItemText = text; }
    }

    public partial class ComboBox : RibbonItem
    {
        private readonly List<ComboBoxMember> m_members = new List<ComboBoxMember>();

        internal ComboBox(string name) : base(name) { }

        public ComboBoxMember AddItem(ComboBoxMemberData data)
        {
            ComboBoxMember member = (ComboBoxMember)data.Create();
            m_members.Add(member);
            return member;
        }
    }

    public class SplitButton : RibbonButton
    {
        private readonly List<PushButton> m_buttons = new List<PushButton>();

        internal SplitButton(string name) : base(name) { }

        public PushButton AddPushButton(PushButtonData data)
        {
            PushButton button = (PushButton)data.Create();
            m_buttons.Add(button);
            return button;
        }
    }

    public class RadioButtonGroup : RibbonItem
    {
        private readonly List<ToggleButton> m_buttons = new List<ToggleButton>();

        internal RadioButtonGroup(string name) : base(name) { }

        public ToggleButton AddItem(ToggleButtonData data)
        {
            ToggleButton button = (ToggleButton)data.Create();
            m_buttons.Add(button);
            return button;
        }
    }
}
