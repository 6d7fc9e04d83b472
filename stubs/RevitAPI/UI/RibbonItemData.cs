// Stand-in for the CAD program's API: what a ribbon item is made from; a panel makes the item.
namespace Autodesk.Revit.UI
{
    /// <summary>
    /// Each data class records its arguments and makes its matching item through Create; the text
    /// given to push buttons and split buttons stays here and is not passed to the item made.
    /// </summary>
    public abstract class RibbonItemData
    {
        protected RibbonItemData(string name) { Name = name; }
        public string Name { get; }
        internal abstract RibbonItem Create();
    }

    public class PushButtonData : RibbonItemData
    {
        public PushButtonData(string name, string text, string assemblyName, string className) : base(name)
        {
            Text = text;
            AssemblyName = assemblyName;
            ClassName = className;
        }
        public string Text { get; }
        public string AssemblyName { get; }
        public string ClassName { get; }
        internal override RibbonItem Create() { return new PushButton(this); }
    }

    public class ToggleButtonData : PushButtonData
    {
        public ToggleButtonData(string name, string text, string assemblyName, string className) : base(name, text, assemblyName, className) { }
        internal override RibbonItem Create() { return new ToggleButton(this); }
    }

    public class TextBoxData : RibbonItemData
    {
        public TextBoxData(string name) : base(name) { }
        internal override RibbonItem Create() { return new TextBox(Name); }
    }

    public class ComboBoxData : RibbonItemData
    {
        public ComboBoxData(string name) : base(name) { }
        internal override RibbonItem Create() { return new ComboBox(Name); }
    }

    public class ComboBoxMemberData : RibbonItemData
    {
        public ComboBoxMemberData(string name, string text) : base(name) { Text = text; }
        public string Text { get; }
        internal override RibbonItem Create() { return new ComboBoxMember(Name, Text); }
    }

    public class SplitButtonData : RibbonItemData
    {
        public SplitButtonData(string name, string text) : base(name) { Text = text; }
        public string Text { get; }
        internal override RibbonItem Create() { return new SplitButton(Name); }
    }

    public class RadioButtonGroupData : RibbonItemData
    {
        public RadioButtonGroupData(string name) : base(name) { }
        internal override RibbonItem Create() { return new RadioButtonGroup(Name); }
    }
}
