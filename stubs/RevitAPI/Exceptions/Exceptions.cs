// Stand-in for the CAD program's API: the exceptions that the project catches or that the stand-in throws.
using System;

namespace Autodesk.Revit.Exceptions
{
    public class ApplicationException : System.ApplicationException
    {
        public ApplicationException() { }
        public ApplicationException(string message) : base(message) { }
    }

    /// <summary>Thrown where the user presses Esc; here, where the pick queue is empty.</summary>
    public class OperationCanceledException : ApplicationException
    {
        public OperationCanceledException() : base("The user aborted the pick operation.") { }
        public OperationCanceledException(string message) : base(message) { }
    }

    public class InvalidOperationException : ApplicationException
    {
        public InvalidOperationException(string message) : base(message) { }
    }

    public class ArgumentException : ApplicationException
    {
        public ArgumentException(string message) : base(message) { }
    }
}
