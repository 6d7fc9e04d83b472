/*
 * Deletes every family instance in the active document whose type name matches either of two
 * opening-tag type names. All deletions happen in one transaction named "ClearTag", which is
 * committed once after the scan.
 */
using System.Collections.Generic;

using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace WelviVio.Revit.MEP.Opening
{
    [Autodesk.Revit.Attributes.Regeneration(Autodesk.Revit.Attributes.RegenerationOption.Manual)]
    [Autodesk.Revit.Attributes.Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual)]
 public  class CmdClearOpeningTag :IExternalCommand
    {
        public Autodesk.Revit.UI.Result Execute(
ExternalCommandData cmdData,
ref string messages,
ElementSet elements)
        {
            Autodesk.Revit.UI.UIApplication app = cmdData.Application;
            Autodesk.Revit.ApplicationServices.Application application = app.Application;
            Autodesk.Revit.DB.Document doc = app.ActiveUIDocument.Document;


            Autodesk.Revit.DB.FilteredElementCollector col = new FilteredElementCollector(doc);

            // Collects every FamilyInstance, not just tags; the type-name test below does the
            // filtering.
            IList<Element> Elements = col.OfClass(typeof(FamilyInstance)).ToElements();

           Autodesk.Revit.DB.Transaction transaction = new Transaction(doc, "ClearTag");
            transaction.Start();
            foreach (Element ele in Elements)
            { 
            // The match on Symbol.Name is exact, so a type with a different name, even one
            // differing only by spaces, is kept.
            if((ele as FamilyInstance).Symbol.Name=="楼板开洞标记"
                ||(ele as FamilyInstance).Symbol.Name=="墙开洞标记")
            {
                doc.Delete(ele);
            
            }

            }
            transaction.Commit();


return Result.Succeeded;
        }
    }
}
