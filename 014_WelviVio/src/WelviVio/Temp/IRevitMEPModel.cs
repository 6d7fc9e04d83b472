/*
 * Exposes the Revit ConnectorManager of an MEP model object to code that needs its connectors.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB.Mechanical;

namespace WelviVio.Temp
{
    public interface IRevitMEPModel
    {
        ConnectorManager ConnectorManager { get; }
    }
}
