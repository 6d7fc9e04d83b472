/*
 * Queries and edits the active Revit model for the selection-set and pipe-count features. Most
 * hyGet* methods collect instances of one category, then keep those passing every valid Filter of
 * the named set in XmlInfo.hyXmlDoc, through the chain hyGetCategory, hyFilter and hyPassFilter. A
 * few narrow the result further by a word in the name or family. Other methods gather all elements
 * or levels, or replace the selection. Some set pins, visibility or space parameters inside their
 * own transactions. The Count* methods read each pipe's material, DN size in millimetres and
 * length in metres.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.UI;

namespace WelviVio.HVAC
{
    /// <summary>
    /// What the selection-set commands and windows (035) ask of the model: the elements of a set's
    /// categories that pass its filters, all elements, levels, the current set of the ribbon's
    /// selList box, and the pipes' materials, sizes and lengths that the count adds up.
    /// </summary>
    public static class RevitTools
    {
        /// <summary>
        /// The text of the current member of the ribbon's selList combo box, looked up on the tabs
        /// the ribbon made (CmdTools.listTabName); "" when there is none.
        /// </summary>
        public static string hyGetCurrentSel(ExternalCommandData revit)
        {
            // Tabs are searched in listTabName order, and the first selList box with a current
            // member wins; tabs absent from the list are never searched.
            foreach (string tabName in CmdTools.listTabName)
            {
                foreach (RibbonPanel panel in revit.Application.GetRibbonPanels(tabName))
                {
                    foreach (RibbonItem item in panel.GetItems())
                    {
                        // The as-cast skips ribbon items that are not combo boxes instead of
                        // throwing.
                        ComboBox combox = item as ComboBox;
                        if (combox != null && combox.Name == "selList" && combox.Current != null)
                        {
                            return combox.Current.ItemText;
                        }
                    }
                }
            }
            return "";
        }

        public static string GetParamVal(Document doc, Parameter param)
        {
            if (param == null)
            {
                return "";
            }
            // Turns a parameter into text by its storage type; a null parameter gives an empty
            // string.
            switch (param.StorageType)
            {
                case StorageType.Double:
                    // Doubles come back in Revit's internal units, unformatted.
                    return param.AsDouble().ToString();
                case StorageType.Integer:
                    return param.AsInteger().ToString();
                case StorageType.ElementId:
                    // An id that resolves to no element gives an empty string rather than
                    // throwing.
                    Element element = doc.GetElement(param.AsElementId());
                    return element != null ? element.Name : "";
                default:
                    // Strings and any other storage type use AsString, with null mapped to an
                    // empty string.
                    return param.AsString() ?? "";
            }
        }

        /// <summary>
        /// Elements of one category (instances) that pass the valid filters of the set named
        /// selectName in XmlInfo.hyXmlDoc.
        /// </summary>
        private static IList<Element> hyGetCategory(UIDocument uiDoc, string selectName, BuiltInCategory category)
        {
            // WhereElementIsNotElementType keeps instances only, so types of the category are
            // never filtered or returned.
            return hyFilter(uiDoc.Document, selectName, new FilteredElementCollector(uiDoc.Document).OfCategory(category).WhereElementIsNotElementType());
        }

        private static IList<Element> hyFilter(Document doc, string selectName, IEnumerable<Element> elements)
        {
            // Only Filter nodes marked Valid='true' apply. If the name matches no SelSet, the list
            // is empty, All over it is true, and every element passes.
            XmlNodeList filters = XmlInfo.hyXmlDoc.SelectNodes("SelSets/SelSet[@Text='" + selectName + "']/Filters/Filter[@Valid='true']");
            // An element is kept only if it passes every filter (logical AND). A filter lacking an
            // Attr, Formula or Value attribute throws.
            return elements.Where(elt => filters.Cast<XmlNode>().All(filter => hyPassFilter(doc, elt,
                filter.Attributes["Attr"].Value, filter.Attributes["Formula"].Value, filter.Attributes["Value"].Value))).ToList();
        }

        /// <summary>
        /// A filter compares the element's value of the attribute (the level's name for an
        /// attribute naming 标高) with the given value: 等于/不等于 as text, 大于/小于 as numbers.
        /// An element without the attribute does not pass.
        /// </summary>
        private static bool hyPassFilter(Document doc, Element elt, string attr, string formula, string value)
        {
            string eltValue;
            // Any attribute whose text contains 标高 compares the element's level name instead of a
            // parameter. An element whose LevelId resolves to no Level fails.
            if (attr.Contains("标高"))
            {
                Level level = doc.GetElement(elt.LevelId) as Level;
                if (level == null)
                {
                    return false;
                }
                eltValue = level.Name;
            }
            else
            {
                Parameter param = elt.get_Parameter(attr);
                if (param == null)
                {
                    return false;
                }
                // Double parameters use AsValueString, the formatted display text, rather than the
                // internal-unit number GetParamVal would give.
                eltValue = param.StorageType == StorageType.Double ? param.AsValueString() : GetParamVal(doc, param);
            }
            double eltNumber, number;
            // 等于 and 不等于 compare the texts exactly and case-sensitively.
            switch (formula)
            {
                case "等于":
                    return eltValue == value;
                case "不等于":
                    return eltValue != value;
                case "大于":
                    // 大于 and 小于 need both sides to parse as numbers, otherwise the element fails;
                    // for example, element '2500' against value '2000' passes 大于.
                    return double.TryParse(eltValue, out eltNumber) && double.TryParse(value, out number) && eltNumber > number;
                case "小于":
                    return double.TryParse(eltValue, out eltNumber) && double.TryParse(value, out number) && eltNumber < number;
            }
            // An unrecognised formula text lets every element pass that filter.
            return true;
        }

        /// <summary>Mechanical equipment whose family or type name holds the given word.</summary>
        private static IList<Element> hyGetMechNamed(UIDocument uiDoc, string selectName, BuiltInCategory category, string word)
        {
            // Runs the set's filters first, then keeps elements whose Name contains the word or,
            // for family instances with a symbol, whose family name does.
            return hyGetCategory(uiDoc, selectName, category).Where(elt => elt.Name.Contains(word)
                || (elt is FamilyInstance && ((FamilyInstance)elt).Symbol != null && ((FamilyInstance)elt).Symbol.FamilyName.Contains(word))).ToList();
        }

        public static IList<Element> hyGetDuct(UIDocument uiDoc, string selectName) { return hyGetCategory(uiDoc, selectName, BuiltInCategory.OST_DuctCurves); }
        public static IList<Element> hyGetDuctFitting(UIDocument uiDoc, string selectName) { return hyGetCategory(uiDoc, selectName, BuiltInCategory.OST_DuctFitting); }
        public static IList<Element> hyGetDuctAccessory(UIDocument uiDoc, string selectName) { return hyGetCategory(uiDoc, selectName, BuiltInCategory.OST_DuctAccessory); }
        public static IList<Element> hyGetDuctTerminal(UIDocument uiDoc, string selectName) { return hyGetCategory(uiDoc, selectName, BuiltInCategory.OST_DuctTerminal); }
        public static IList<Element> hyGetPipe(UIDocument uiDoc, string selectName) { return hyGetCategory(uiDoc, selectName, BuiltInCategory.OST_PipeCurves); }
        public static IList<Element> hyGetPipeFitting(UIDocument uiDoc, string selectName) { return hyGetCategory(uiDoc, selectName, BuiltInCategory.OST_PipeFitting); }
        public static IList<Element> hyGetPipeAccessory(UIDocument uiDoc, string selectName) { return hyGetCategory(uiDoc, selectName, BuiltInCategory.OST_PipeAccessory); }
        public static IList<Element> hyGetMech(UIDocument uiDoc, string selectName) { return hyGetCategory(uiDoc, selectName, BuiltInCategory.OST_MechanicalEquipment); }
        public static IList<Element> hyGetFengJi(UIDocument uiDoc, string selectName) { return hyGetMechNamed(uiDoc, selectName, BuiltInCategory.OST_MechanicalEquipment, "风机"); }
        public static IList<Element> hyGetPanGuan(UIDocument uiDoc, string selectName) { return hyGetMechNamed(uiDoc, selectName, BuiltInCategory.OST_MechanicalEquipment, "盘管"); }
        public static IList<Element> hyGetWall(UIDocument uiDoc, string selectName) { return hyGetCategory(uiDoc, selectName, BuiltInCategory.OST_Walls); }
        public static IList<Element> hyGetDoor(UIDocument uiDoc, string selectName) { return hyGetCategory(uiDoc, selectName, BuiltInCategory.OST_Doors); }
        public static IList<Element> hyGetWindows(UIDocument uiDoc, string selectName) { return hyGetCategory(uiDoc, selectName, BuiltInCategory.OST_Windows); }
        public static IList<Element> hyGetFloors(UIDocument uiDoc, string selectName) { return hyGetCategory(uiDoc, selectName, BuiltInCategory.OST_Floors); }
        /// <summary>
        /// Ceilings are collected by the Ceiling class rather than a category, then go through the
        /// same set filters.
        /// </summary>
        public static IList<Element> hyGetCeilings(UIDocument uiDoc, string selectName) { return hyFilter(uiDoc.Document, selectName, new FilteredElementCollector(uiDoc.Document).OfClass(typeof(Ceiling))); }
        public static IList<Element> hyGetCableTray(UIDocument uiDoc, string selectName) { return hyGetCategory(uiDoc, selectName, BuiltInCategory.OST_CableTray); }
        public static IList<Element> hyGetWire(UIDocument uiDoc, string selectName) { return hyGetCategory(uiDoc, selectName, BuiltInCategory.OST_Wire); }
        public static IList<Element> hyGetConduit(UIDocument uiDoc, string selectName) { return hyGetCategory(uiDoc, selectName, BuiltInCategory.OST_Conduit); }
        public static IList<Element> hyGetCableTrayFitting(UIDocument uiDoc, string selectName) { return hyGetCategory(uiDoc, selectName, BuiltInCategory.OST_CableTrayFitting); }
        public static IList<Element> hyGetConduitFitting(UIDocument uiDoc, string selectName) { return hyGetCategory(uiDoc, selectName, BuiltInCategory.OST_ConduitFitting); }
        public static IList<Element> hyGetColumns(UIDocument uiDoc, string selectName) { return hyGetCategory(uiDoc, selectName, BuiltInCategory.OST_Columns); }
        public static IList<Element> hyGetLightingFixtures(UIDocument uiDoc, string selectName) { return hyGetCategory(uiDoc, selectName, BuiltInCategory.OST_LightingFixtures); }
        public static IList<Element> hyGetLightingDevices(UIDocument uiDoc, string selectName) { return hyGetCategory(uiDoc, selectName, BuiltInCategory.OST_LightingDevices); }
        public static IList<Element> hyGetElectricalFixtures(UIDocument uiDoc, string selectName) { return hyGetCategory(uiDoc, selectName, BuiltInCategory.OST_ElectricalFixtures); }
        /// <summary>
        /// hyGetMechNamed works with whatever category it is given; this method and the next search
        /// electrical equipment.
        /// </summary>
        public static IList<Element> hyGetDongli(UIDocument uiDoc, string selectName) { return hyGetMechNamed(uiDoc, selectName, BuiltInCategory.OST_ElectricalEquipment, "动力"); }
        public static IList<Element> hyGetXiangGui(UIDocument uiDoc, string selectName) { return hyGetMechNamed(uiDoc, selectName, BuiltInCategory.OST_ElectricalEquipment, "箱"); }

        /// <summary>Tags whose tagged element is one of the set's air terminals.</summary>
        public static IList<Element> hyGetDuctTerminalTag(UIDocument uiDoc, string selectName)
        {
            // Ids of the set's filtered air terminals; each tag is then matched against this list.
            List<ElementId> terminals = hyGetDuctTerminal(uiDoc, selectName).Select(elt => elt.Id).ToList();
            // Keeps IndependentTag elements whose TaggedLocalElementId is one of those terminals.
            return new FilteredElementCollector(uiDoc.Document).OfClass(typeof(IndependentTag))
                .Where(tag => terminals.Contains(((IndependentTag)tag).TaggedLocalElementId)).ToList();
        }

        /// <summary>Every element of the model with a category, but types and views.</summary>
        public static ElementSet hyGetAllElement(ExternalCommandData commandData)
        {
            ElementSet elements = new ElementSet();
            // Collects instances only, then drops elements without a category and every View.
            foreach (Element elt in new FilteredElementCollector(commandData.Application.ActiveUIDocument.Document).WhereElementIsNotElementType())
            {
                if (elt.Category != null && !(elt is View))
                {
                    elements.Insert(elt);
                }
            }
            return elements;
        }

        /// <summary>
        /// Returns the same set as hyGetAllElement.
        /// </summary>
        public static ElementSet GetAllElement(ExternalCommandData commandData)
        {
            return hyGetAllElement(commandData);
        }

        public static ICollection<Element> GetAllLevel(ExternalCommandData revit)
        {
            // Levels sorted by elevation, lowest first.
            return new FilteredElementCollector(revit.Application.ActiveUIDocument.Document).OfClass(typeof(Level))
                .OrderBy(elt => ((Level)elt).Elevation).ToList();
        }

        /// <summary>
        /// Returns the same sorted list as GetAllLevel.
        /// </summary>
        public static ICollection<Element> GetAllLevelVal(ExternalCommandData revit)
        {
            return GetAllLevel(revit);
        }

        /// <summary>Selects every element of the model.</summary>
        public static Result SelectAll(ExternalCommandData commandData)
        {
            Autodesk.Revit.UI.Selection.Selection ss = commandData.Application.ActiveUIDocument.Selection;
            // The current selection is cleared first, so it is replaced rather than extended.
            ss.Elements.Clear();
            foreach (Element elt in hyGetAllElement(commandData))
            {
                ss.Elements.Add(elt);
            }
            return Result.Succeeded;
        }

        /// <summary>Writes the values of a space type's Param nodes into every space's parameters of the same names.</summary>
        public static void SetSpaceData(ExternalCommandData revit, XmlNodeList nodes)
        {
            Document doc = revit.Application.ActiveUIDocument.Document;
            // All spaces are updated inside this one transaction.
            Transaction trans = new Transaction(doc, "SetSpaceData");
            trans.Start();
            foreach (Element space in new FilteredElementCollector(doc).OfClass(typeof(Space)))
            {
                foreach (XmlNode node in nodes)
                {
                    Parameter param = space.get_Parameter(node.Attributes["name"].Value);
                    // Missing or read-only parameters are skipped; SetValueString parses the text
                    // as a display value. Each node needs name and value attributes or the loop
                    // throws.
                    if (param != null && !param.IsReadOnly)
                    {
                        param.SetValueString(node.Attributes["value"].Value);
                    }
                }
            }
            trans.Commit();
        }

        public static void LockElements(ExternalCommandData commandData, List<ElementId> ids, bool isLock)
        {
            Document doc = commandData.Application.ActiveUIDocument.Document;
            Transaction trans = new Transaction(doc, "LockElements");
            trans.Start();
            foreach (ElementId id in ids)
            {
                Element elt = doc.GetElement(id);
                if (elt != null)
                {
                    // Sets Pinned to isLock on each element; ids that resolve to nothing are
                    // skipped.
                    elt.Pinned = isLock;
                }
            }
            trans.Commit();
        }

        public static void ShowHideElement(ExternalCommandData commandData, List<ElementId> ids, bool isShow)
        {
            Document doc = commandData.Application.ActiveUIDocument.Document;
            // Drops ids with no element; if none remain, the method returns without starting a
            // transaction.
            ICollection<ElementId> existing = ids.Where(id => doc.GetElement(id) != null).ToList();
            if (existing.Count == 0)
            {
                return;
            }
            Transaction trans = new Transaction(doc, "ShowHideElement");
            trans.Start();
            if (isShow)
            {
                // Hiding and unhiding act on the active view only.
                doc.ActiveView.UnhideElements(existing);
            }
            else
            {
                doc.ActiveView.HideElements(existing);
            }
            trans.Commit();
        }

        public static void SelSelectSet(ExternalCommandData commandData, List<ElementId> ids)
        {
            UIDocument uiDoc = commandData.Application.ActiveUIDocument;
            // Replaces the selection with the elements that still exist; missing ids are skipped.
            uiDoc.Selection.Elements.Clear();
            foreach (ElementId id in ids)
            {
                Element elt = uiDoc.Document.GetElement(id);
                if (elt != null)
                {
                    uiDoc.Selection.Elements.Add(elt);
                }
            }
        }

        /// <summary>Elements of a category on the levels named in levelList.</summary>
        private static ElementSet FilterCategory(ExternalCommandData commandData, List<string> levelList, BuiltInCategory category)
        {
            Document doc = commandData.Application.ActiveUIDocument.Document;
            ElementSet elements = new ElementSet();
            foreach (Element elt in new FilteredElementCollector(doc).OfCategory(category).WhereElementIsNotElementType())
            {
                // Elements without a level, or on a level not named in levelList, are left out;
                // names must match exactly.
                Level level = doc.GetElement(elt.LevelId) as Level;
                if (level != null && levelList.Contains(level.Name))
                {
                    elements.Insert(elt);
                }
            }
            return elements;
        }

        public static ElementSet FilterDuct(ExternalCommandData commandData, List<string> levelList) { return FilterCategory(commandData, levelList, BuiltInCategory.OST_DuctCurves); }
        public static ElementSet FilterPipe(ExternalCommandData commandData, List<string> levelList) { return FilterCategory(commandData, levelList, BuiltInCategory.OST_PipeCurves); }
        public static ElementSet FilterWall(ExternalCommandData commandData, List<string> levelList) { return FilterCategory(commandData, levelList, BuiltInCategory.OST_Walls); }
        public static ElementSet FilterDoor(ExternalCommandData commandData, List<string> levelList) { return FilterCategory(commandData, levelList, BuiltInCategory.OST_Doors); }
        public static ElementSet FilterWindow(ExternalCommandData commandData, List<string> levelList) { return FilterCategory(commandData, levelList, BuiltInCategory.OST_Windows); }
        /// <summary>
        /// FilterFitting returns duct fittings only.
        /// </summary>
        public static ElementSet FilterFitting(ExternalCommandData commandData, List<string> levelList) { return FilterCategory(commandData, levelList, BuiltInCategory.OST_DuctFitting); }
        public static ElementSet FilterDuctTerminal(ExternalCommandData commandData, List<string> levelList) { return FilterCategory(commandData, levelList, BuiltInCategory.OST_DuctTerminal); }

        /// <summary>A pipe's material: the value of its 材质 parameter.</summary>
        public static string CountGetPipeMater(Document doc, Pipe pipe)
        {
            // Looks the parameter up by the name 材质; a pipe without it gives an empty string.
            return GetParamVal(doc, pipe.get_Parameter("材质"));
        }

        /// <summary>A pipe's size: DN and its diameter in millimetres.</summary>
        public static string CountGetPipeSpec(Document doc, Pipe pipe)
        {
            // The diameter is stored in feet, and multiplying by 304.8 gives millimetres, rounded
            // to a whole number: 0.0833 ft gives 25.39, so DN25. Math.Round rounds halves to even,
            // so 32.5 gives DN32.
            return "DN" + Math.Round(pipe.get_Parameter(BuiltInParameter.RBS_PIPE_DIAMETER_PARAM).AsDouble() * 304.8);
        }

        public static List<string> CountGetPipeMater(ExternalCommandData commandData)
        {
            Document doc = commandData.Application.ActiveUIDocument.Document;
            // Distinct keeps each material once, in first-seen order; pipes lacking the parameter
            // add an empty string.
            return new FilteredElementCollector(doc).OfClass(typeof(Pipe)).Select(pipe => CountGetPipeMater(doc, (Pipe)pipe)).Distinct().ToList();
        }

        public static List<string> CountGetPipeSpec(ExternalCommandData commandData)
        {
            Document doc = commandData.Application.ActiveUIDocument.Document;
            // Each distinct DN text once, in the order pipes are collected.
            return new FilteredElementCollector(doc).OfClass(typeof(Pipe)).Select(pipe => CountGetPipeSpec(doc, (Pipe)pipe)).Distinct().ToList();
        }

        /// <summary>A pipe's length in metres.</summary>
        public static double getPipeLength(UIApplication uiApp, Pipe pipe)
        {
            // Length in feet times 0.3048, rounded to three decimals; 10 ft gives 3.048 m.
            return Math.Round(pipe.get_Parameter(BuiltInParameter.CURVE_ELEM_LENGTH).AsDouble() * 0.3048, 3);
        }
    }
}
