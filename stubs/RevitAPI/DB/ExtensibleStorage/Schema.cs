// Stand-in for the CAD program's API: extensible storage schemas, looked up by GUID.
using System;
using System.Collections.Generic;

namespace Autodesk.Revit.DB.ExtensibleStorage
{
    public partial class Schema
    {
        internal static readonly Dictionary<Guid, Schema> Registered = new Dictionary<Guid, Schema>();
        public Guid GUID { get; internal set; }
        public string SchemaName { get; internal set; }
        public static Schema Lookup(Guid guid) { Schema s; return Registered.TryGetValue(guid, out s) ? s : null; }
    }
}
