// Stand-in for the CAD program's API: the attributes that mark commands and applications.
using System;

namespace Autodesk.Revit.Attributes
{
    public enum TransactionMode { Automatic, Manual, ReadOnly }
    public enum RegenerationOption { Automatic, Manual }
    public enum JournalingMode { UsingCommandData, NoCommandData }

    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public class TransactionAttribute : Attribute
    {
        public TransactionAttribute(TransactionMode mode) { Mode = mode; }
        public TransactionMode Mode { get; }
    }

    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public class RegenerationAttribute : Attribute
    {
        public RegenerationAttribute(RegenerationOption option) { Option = option; }
        public RegenerationOption Option { get; }
    }

    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public class JournalingAttribute : Attribute
    {
        public JournalingAttribute(JournalingMode mode) { Mode = mode; }
        public JournalingMode Mode { get; }
    }
}
