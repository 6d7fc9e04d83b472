using System;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using WelviVio.Revit.MEP.Electric.Calculator;

namespace WelviVio.Revit.MEP.Calculator
{
    /// <summary>
    /// Handler for external event in the Revit context.
    /// </summary>
    public class RequestHandler : IExternalEventHandler
    {
        /// <summary>
        /// Static, so it is shared by all handler instances.
        /// </summary>
        public static IllCalDataSet illCalDataSet;

        // We expose the handler's request object as a public property.
        // This enables the UI's interface to make requests of the Revit API
        // by using methods defined in the request object.

        public HYElectricCommon.Request Request
        {
            get { return m_request; }
        }

        // Returns a name for this handler.

        public string GetName()
        {
            return "R2013 External Event Sample";
        }

        /// <summary>
        /// Takes the pending request and runs the matching calculation.
        /// </summary>
        /// <param name="uiapp">
        /// Revit application instance provided by Revit.
        /// </param>
        public void Execute(UIApplication uiapp)
        {
            // Take yields the pending request; ids not listed here do nothing.
            switch (Request.Take())
            {
                case HYElectricCommon.RequestId.Range:
                    CaculateCount.Range(uiapp);
                    break;
                case HYElectricCommon.RequestId.CurrentViews:
                    CaculateCount.CurrentViews(uiapp);
                    break;
                case HYElectricCommon.RequestId.CurrentsProject:
                    CaculateCount.CurrentsProject(uiapp);
                    break;
            }
        }

        private HYElectricCommon.Request m_request = new HYElectricCommon.Request();
    }
}
