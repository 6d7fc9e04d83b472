/*
 * Builds and updates text-note labels for the spaces of the active Revit document. The constructor
 * collects every level and, for each level, the spaces that have area and closed-shell geometry.
 * AnnotateAllSpace makes sure the space annotation shared parameter exists and then passes each
 * collected space to AnnotateSpace inside one transaction. A space is tied to its note by storing
 * the note's element id as an integer in that parameter, so later runs find and update the same
 * note instead of adding another. The note text comes from the checked attributes of the
 * SpaceAttributeFile given at construction.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using WelviVio.Revit;
using Autodesk.Revit.DB.Mechanical;
using WelviVio.HCLoad.Parameters;
using WelviVio.HCLoad.Utils;

namespace WelviVio.HCLoad.Annotate
{
    public class SpaceAnnotate
    {
        UIApplication m_revitUIApp;

        List<Level> m_levels = new List<Level>();
        Dictionary<ElementId, List<Space>> m_spaceDictionary = new Dictionary<ElementId, List<Space>>();

        Dictionary<Space, TextNote> m_spAnnoDictionary = new Dictionary<Space, TextNote>();

        SpaceAttributeFile m_spAttFile;

        bool m_bEn = WelviVio.HCLoad.Utils.HcUtils.IsEnglish;

        public SpaceAnnotate(Autodesk.Revit.UI.UIApplication rvtUIAPP, SpaceAttributeFile spAttFile)
        {
            m_revitUIApp = rvtUIAPP;
            m_spAttFile = spAttFile;
            GetSpaces();
        }


        public ReadOnlyCollection<Level> Levels
        {
            get
            {
                return new ReadOnlyCollection<Level>(m_levels);
            }
        }

        /// <summary>
        /// Runs once, from the constructor, so levels or spaces added to the model later are not
        /// seen by this instance.
        /// </summary>
        private void GetSpaces()
        {
            Document doc = m_revitUIApp.ActiveUIDocument.Document;
            FilteredElementCollector lvlCollector = new FilteredElementCollector(doc);
            FilteredElementIterator it = lvlCollector.OfClass(typeof(Level)).GetElementIterator();
            it.Reset();
            while (it.MoveNext())
            {
                Level lve = it.Current as Level;
                if (lve != null)
                {
                    m_levels.Add(lve);
                    m_spaceDictionary.Add(lve.Id, new List<Space>());
                }
            }

            FilteredElementCollector spaceCollector = new FilteredElementCollector(doc);
            FilteredElementIterator itSp = spaceCollector.WherePasses(new SpaceFilter()).GetElementIterator();
            itSp.Reset();
            while (itSp.MoveNext())
            {
                Space s = itSp.Current as Space;
                // A space is kept only when its area is not zero and its closed shell exists and
                // yields at least one geometry object, so unplaced or unbounded spaces get no
                // note.
                if (s != null && !WelviVio.HCLoad.Utils.HcUtils.IsZero(s.Area) && null != s.ClosedShell && global::Assist.RevitVersionFuncs.GetGeometryObjectArray(s.ClosedShell).Size > 0)
                {
                    m_spaceDictionary[s.Level.Id].Add(s);
                }
            }
        }

        /// <summary>
        /// Any exception from the parameter lookup or the Set is swallowed and reported as false;
        /// AnnotateSpace ignores this result.
        /// </summary>
        private bool BindingSpaceAnnotate(Space space, ElementId annoId)
        {
            try
            {
                space.get_Parameter(SpaceSharedParameters.AnnotateParamName).Set(annoId.IntegerValue);
            }
            catch (System.Exception ee)
            {

                string test = ee.Message;

                return false;
            }
            return true;
        }

        public bool AnnotateAllSpace()
        {
            if (!SpaceSharedParameters.AddSpaceAnnotateParameter(m_revitUIApp))
            {
                return false;
            }

            // When no attribute is checked, this flag becomes AnnotateSpace's remove argument, so
            // the run deletes existing notes rather than creating empty ones.
            bool bAnnoAttrNone = !m_spAttFile.IsAnyItemChecked();
            Document doc = m_revitUIApp.ActiveUIDocument.Document;

            try
            {
           
                // AnnotateSpace deletes and creates elements, which Revit allows only inside an
                // open transaction. An exception anywhere in the loop skips Commit and makes the
                // method return false.
                using (Transaction ts = new Transaction(doc, "WelviVio_HCLoad_Annotate"))
                {
                ts.Start();
                foreach (Level levle in this.Levels)
                {
                    foreach (Space s in m_spaceDictionary[levle.Id])
                    {
                        AnnotateSpace(s, bAnnoAttrNone);
                    }
                }
                doc.Regenerate();
                ts.Commit();
                }
            }
            catch (System.Exception errinfo)
            {
                errinfo.ToString();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the first non-template plan view, in collector order, whose level id matches the
        /// space's level id, or null when that level has no such view.
        /// </summary>
        private static ViewPlan GetPlanform2DView(Space space)
        {
            IEnumerable<ViewPlan> viewCollector = new FilteredElementCollector(space.Document).OfClass(typeof(ViewPlan)).ToElements().Select(elem => new
            {
                elem,
                viewPlan = elem as ViewPlan
            }).Where(e => e.viewPlan != null && !e.viewPlan.IsTemplate && e.viewPlan.GenLevel.Id.IntegerValue == space.Level.Id.IntegerValue).Select(e=>e.viewPlan);
            if (viewCollector.Count() > 0)
            {
                return viewCollector.First();
            }
            return null;
        }
     
        /// <summary>
        /// Returns false only when the space lacks the annotation parameter. In remove mode a
        /// linked note is deleted and nothing is created. Otherwise a linked note gets fresh text,
        /// and an unlinked space gets a new note whose id is stored back on the space. The caller
        /// must have a transaction open.
        /// </summary>
        public bool AnnotateSpace(Space space, bool revomeAnnotateText)
        {

            Document doc = m_revitUIApp.ActiveUIDocument.Document;

            ViewPlan viewPlanFor2DAnno= GetPlanform2DView(space);

            LocationPoint spPoint;
            spPoint = space.Location as LocationPoint;
            UV pt = new UV(spPoint.Point.X, spPoint.Point.Y);


            TextNote spaceAnno = null;

            Parameter annotateParam = space.get_Parameter(SpaceSharedParameters.AnnotateParamName);
            if (annotateParam == null)
                return false;

            ElementId annoId =  new ElementId(annotateParam.AsInteger());
            Element annoElem=null;
            HYDocument hydoc = new HYDocument(doc);
            annoElem = hydoc.GetElement(annoId);
            // A stored id that does not resolve to a TextNote, whether deleted or never set, falls
            // through to the creation branch.
            if (annoElem is TextNote)
            {
                if (revomeAnnotateText)
                {
                    doc.Delete(annoElem);
                    return true;
                }
                spaceAnno = annoElem as TextNote;
                if (spaceAnno != null)
                    spaceAnno.Text = GetSpaceAnnotateText(space);
            }
            else
            {
                if (revomeAnnotateText)
                {
                    return true;
                }
                if (viewPlanFor2DAnno == null)
                {
                    return true;
                }
                // The note's corner is offset by -1 in X and Y from the space's location point, in
                // Revit's internal length unit of feet.
                XYZ ptOffset = new XYZ(1.0, 1.0, 0);
                XYZ rptPlacePt = spPoint.Point - ptOffset;
                // Requires a plan view on the space's level; with none, the space is skipped above.
                XYZ rvtPlaceViewDir = viewPlanFor2DAnno.ViewDirection;
                XYZ rvtviewUpDir = viewPlanFor2DAnno.UpDirection;
                double width = (double)HcUnit.CovertToAPI(0.1, DisplayUnitType.DUT_METERS);
                TextAlignFlags tflags = TextAlignFlags.TEF_ALIGN_TOP | TextAlignFlags.TEF_ALIGN_LEFT;
                string annoText = GetSpaceAnnotateText(space);

                spaceAnno=doc.Create.NewTextNote(viewPlanFor2DAnno, rptPlacePt, rvtPlaceViewDir
                , rvtviewUpDir, width, tflags, annoText);
                BindingSpaceAnnotate(space, spaceAnno.Id);
                ElementId annoIdx = spaceAnno.Id;
            }
            return true;
        }

        /// <summary>
        /// Adds one "name:value" line for each checked attribute the space actually has.
        /// AsValueString is preferred, and the raw integer is used when it is null or empty.
        /// Example: A giving "12" and B with no value string but integer 3 produce "A:12\nB:3\n",
        /// and Trim turns that into "A:12\nB:3".
        /// </summary>
        private string GetSpaceAnnotateText(Space space)
        {
            if (space == null || m_spAttFile == null)
                return "";

            string annoText = "";
            foreach (SpaceAttributeGroup spAttrGroup in m_spAttFile.Groups)
            {
                foreach (SpaceAttribute spAttr in spAttrGroup.Attributes)
                {
                    if (spAttr.Cheked)
                    {
                        Guid paraGuid = new Guid(spAttr.GUID);
                        Parameter paraSp = space.get_Parameter(paraGuid);
                        if (paraSp != null)
                        {
                            string annoTextItem = spAttr.Name;
                            string paraValue = paraSp.AsValueString();
                            if (string.IsNullOrEmpty(paraValue))
                            {
                                paraValue = paraSp.AsInteger().ToString();
                            }
                            string annoTextItemValue = annoTextItem + ":" + paraValue+"\n";
                            annoText += annoTextItemValue;

                        }
                    }
                }
            }
            annoText = annoText.Trim();
            return annoText;
        }
    }
}
