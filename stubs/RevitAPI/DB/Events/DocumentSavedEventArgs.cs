// Stand-in for the CAD program's API: the event raised after a document is saved.
using System;

namespace Autodesk.Revit.DB.Events
{
    public class RevitAPIPostDocEventArgs : EventArgs
    {
        public RevitAPIPostDocEventArgs(Document document) { Document = document; }
        public Document Document { get; }
    }

    public class DocumentSavedEventArgs : RevitAPIPostDocEventArgs
    {
        public DocumentSavedEventArgs(Document document) : base(document) { }
    }
}
