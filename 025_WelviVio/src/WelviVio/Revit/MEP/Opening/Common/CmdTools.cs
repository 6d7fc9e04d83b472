/*
 * Revit helpers that find pipes, ducts and cable trays crossing walls and floors and then cut
 * openings, place hole and marker families, or write opening positions into XML. Candidate hosts
 * come from bounding-box filters. GetWallFace or FindFloorFace picks the host face and
 * FindPipeCurve, FindDuctCurve or FindCableTrayCurve gives the MEP centre line. FindFaceCurve
 * intersects the face and the line, and the opening methods shift that hit by millimetre offsets
 * converted at 304.8 mm per foot. Family helpers check for, load and look up the marker and hole
 * families by name. The Load methods and AddOpeningTag start their own Transaction, while most
 * creation methods use a SubTransaction and so need one already open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.Attributes;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Xml;

namespace WelviVio.Revit.MEP.Opening.Common
{
    /// <summary>
    /// Stateless toolbox: it has no fields and every member is static, so any method can be called
    /// in any order as long as the transaction rules of each one are met.
    /// </summary>
    class CmdTools
    {
        #region 第 1 部分：跟用户交互的一些功能

        /// <summary>
        /// Writes the message to standard output only; nothing is shown inside the Revit UI.
        /// </summary>
        public static void Debug(String msg)
        {
            Console.WriteLine(msg);

        }
        public static void MsgBox(String msg)
        {
           
            
        }
        #endregion

        #region 第 2 部分： 族元素 相关处理
        /// <summary>
        /// Scans every Family in the document for the detection family by its exact name, then
        /// scans that family's types for the marker type name. It returns null when the family is
        /// not loaded or has no type of that name, so OpeningSymbolIsLoad and LoadOpeningSymbol are
        /// the usual checks before calling it.
        /// </summary>
        public static FamilySymbol GetOpeningSymbol(Document doc)
        {
            Family family = null;
            FamilySymbol fs = null;
            FilteredElementCollector familycollector = new FilteredElementCollector(doc);
            ICollection<Element> familyes = familycollector.OfClass(typeof(Family)).ToElements();
            foreach (Element ee in familyes)
            {
                family = ee as Family;
                if (family != null)
                {


                    // The outer break after this block means only the first family with this name
                    // is examined; if its types lack the wanted name the result stays null even if
                    // another family could match.
                    if (family.Name == "鸿业MEP开洞检测")
                    {
                        foreach (FamilySymbol ffs in family.Symbols)
                        {
                            if (ffs.Name == "开洞标记")
                            {
                                fs = ffs;
                                break;
                            }
                        }

                        break;
                    }
                }
            }
            return fs;

        }
        /// <summary>
        /// Same search as GetOpeningSymbol but for the marker family; the type name looked for is
        /// the same literal used in GetOpeningSymbol, so the family name alone tells the two apart.
        /// </summary>
        public static FamilySymbol GetBallSymbol(Document doc)
        {
            Family family = null;
            FamilySymbol fs = null;
            FilteredElementCollector familycollector = new FilteredElementCollector(doc);
            ICollection<Element> familyes = familycollector.OfClass(typeof(Family)).ToElements();
            foreach (Element ee in familyes)
            {
                family = ee as Family;
                if (family != null)
                {


                    if (family.Name == "鸿业MEP开洞标记")
                    {
                        foreach (FamilySymbol ffs in family.Symbols)
                        {
                            if (ffs.Name == "开洞标记")
                            {
                                fs = ffs;
                                break;
                            }
                        }

                        break;
                    }
                }
            }
            return fs;

        }
        /// <summary>
        /// Looks up the link marker family, whose family name and type name are the same literal;
        /// returns null if either is missing.
        /// </summary>
        public static FamilySymbol GetLinkSymbol(Document doc)
        {
            Family family = null;
            FamilySymbol fs = null;
            FilteredElementCollector familycollector = new FilteredElementCollector(doc);
            ICollection<Element> familyes = familycollector.OfClass(typeof(Family)).ToElements();
            foreach (Element ee in familyes)
            {
                family = ee as Family;
                if (family != null)
                {


                    if (family.Name == "鸿业MEP开洞标记-链接")
                    {
                        foreach (FamilySymbol ffs in family.Symbols)
                        {
                            if (ffs.Name == "鸿业MEP开洞标记-链接")
                            {
                                fs = ffs;
                                break;
                            }
                        }

                        break;
                    }
                }
            }
            return fs;

        }

        /// <summary>
        /// Looks up the floor marker family, whose family name and type name are the same literal;
        /// returns null if either is missing.
        /// </summary>
        public static FamilySymbol GetFloorSymbol(Document doc)
        {
            Family family = null;
            FamilySymbol fs = null;
            FilteredElementCollector familycollector = new FilteredElementCollector(doc);
            ICollection<Element> familyes = familycollector.OfClass(typeof(Family)).ToElements();
            foreach (Element ee in familyes)
            {
                family = ee as Family;
                if (family != null)
                {


                    if (family.Name == "鸿业MEP开洞标记-楼板")
                    {
                        foreach (FamilySymbol ffs in family.Symbols)
                        {
                            if (ffs.Name == "鸿业MEP开洞标记-楼板")
                            {
                                fs = ffs;
                                break;
                            }
                        }

                        break;
                    }
                }
            }
            return fs;

        }

        /// <summary>
        /// Places the detection marker hosted on hostElem at xyz and writes openingId into its Mark
        /// parameter. It opens a top-level Transaction, so it must be called when no other
        /// transaction is active on doc.
        /// </summary>
        public static Result AddOpeningTag(Document doc, Element hostElem, XYZ xyz, int openingId)
        {
            Transaction tx = new Transaction(doc, "AddOpeningTag");
            tx.Start();
            try
            {
                FamilySymbol fs = GetOpeningSymbol(doc);
                // Hosted creation: the instance is tied to hostElem and the structural type is
                // fixed to non-structural. A null symbol, which GetOpeningSymbol returns when the
                // family is absent, makes this step fail and lands in the catch.
                FamilyInstance fi = doc.Create.NewFamilyInstance(xyz, fs, hostElem, StructuralType.NonStructural);
                // The instance is committed first; the Mark is then set in a second, separate
                // transaction named SetOpeningTagMark.
                tx.Commit();
                Transaction tx2 = new Transaction(doc, "SetOpeningTagMark");
                tx2.Start();
                // The built-in Mark parameter takes a string, so openingId 17 is stored as "17".
                fi.get_Parameter(BuiltInParameter.ALL_MODEL_MARK).Set(openingId.ToString());
                tx2.Commit();
                return Result.Succeeded;

            }
            catch (Exception ex)
            {
                // Any exception is shown to the user with its full text, and the method reports
                // Failed.
                TaskDialog.Show("ex", ex.ToString());
                tx.RollBack();
                return Result.Failed;
            }
        }
        public static Result SetBallSymbol(Document doc, XYZ xyz)
        {
            
            SubTransaction tx = new SubTransaction(doc);
            tx.Start();
            try
            {
                FamilySymbol fs = GetBallSymbol(doc);
                tx.Commit();
                return Result.Succeeded;

            }
            catch (Exception ex)
            {

                tx.RollBack();
                return Result.Failed;
            }
            
        }
        /// <summary>
        /// Places the link marker, unhosted, at xyz and then turns it about a vertical axis through
        /// xyz so it lines up with the wall's facing direction. Uses a SubTransaction, so the
        /// caller must already hold an open Transaction.
        /// </summary>
        public static Result SetLinkSymbol(Document doc, XYZ xyz, Wall wall)
        {
            SubTransaction tx = new SubTransaction(doc);
            tx.Start();
            try
            {
                FamilySymbol fs = GetLinkSymbol(doc);
                FamilyInstance link = doc.Create.NewFamilyInstance(xyz, fs, StructuralType.NonStructural);
                XYZ xyz1 = new XYZ(1, 0, 0);
                Line line = doc.Application.Create.NewLine(xyz, xyz1, false);
                xyz1 = new XYZ(0, 0, 1);
                // Built unbound from xyz with direction (0,0,1), this line is the vertical
                // rotation axis passed to RotateElement.
                line = doc.Application.Create.NewLine(xyz, xyz1, false);
                // Wall.Orientation is the wall's facing normal; its angle from the X axis sets the
                // marker's rotation.
                XYZ ori = wall.Orientation;
                XYZ dao = new XYZ(1, 0, 0);
                // AngleTo gives only 0 to pi, so the sign comes from the Y component. For
                // orientation (0,-1,0) the angle is pi/2 and becomes -pi/2; for (-1,0,0) it stays
                // pi because Y is not negative.
                double diff = dao.AngleTo(ori);
                if (ori.Y<0)
                {
                    diff = -diff;
                }

                // Rotation is in radians about the vertical axis; a positive angle turns
                // counter-clockwise seen from above.
                ElementTransformUtils.RotateElement(doc,link.Id,line,diff);
                tx.Commit();
                return Result.Succeeded;

            }
            catch (Exception ex)
            {

                // Failures are swallowed silently here; only the Failed result tells the caller.
                tx.RollBack();
                return Result.Failed;
            }

        }

        /// <summary>
        /// Places the floor marker unhosted at xyz inside a SubTransaction, so an outer Transaction
        /// must be open. GetFloorSymbol must find the family, otherwise creation throws and the
        /// method reports Failed.
        /// </summary>
        public static Result SetFloorSymbol(Document doc, XYZ xyz, Floor floor)
        {
            SubTransaction tx = new SubTransaction(doc);
            tx.Start();
            try
            {
                FamilySymbol fs = GetFloorSymbol(doc);
                FamilyInstance floorSymbol = doc.Create.NewFamilyInstance(xyz, fs, StructuralType.NonStructural);
                tx.Commit();
                return Result.Succeeded;

            }
            catch (Exception ex)
            {
                tx.RollBack();
                // The dialog is shown after the rollback, so the model is already restored when
                // the user sees the message.
                TaskDialog.Show("info", ex.ToString());
                return Result.Failed;
            }

        }
        /// <summary>
        /// Loads the detection family file into the active document inside its own Transaction
        /// named loadFamily, so it must run when no transaction is open.
        /// </summary>
        public static void LoadOpeningSymbol(ExternalCommandData commandData)
        {
            UIApplication uiApp = commandData.Application;
            Document doc = uiApp.ActiveUIDocument.Document;
            Autodesk.Revit.UI.Selection.Selection sel = uiApp.ActiveUIDocument.Selection;
            String curDllPath = System.Reflection.Assembly.GetExecutingAssembly().Location;
            // The folder of the running assembly is taken first.
            curDllPath = Path.GetDirectoryName(curDllPath);

            // Going up one more level finds the resource root: an assembly in X\bin\ gives X\, and
            // the family file is read from X\Res\.
            String DllDirPath = Path.GetDirectoryName(curDllPath) + "\\";
            Transaction trans = new Transaction(doc, "loadFamily");
            trans.Start();
            doc.LoadFamily(DllDirPath + "Res\\鸿业MEP开洞检测.rfa");
            trans.Commit();
        }
        /// <summary>
        /// Same loading steps as LoadOpeningSymbol, for the marker family file in the Res folder.
        /// </summary>
        public static void LoadBallSymbol(ExternalCommandData commandData)
        {
            UIApplication uiApp = commandData.Application;
            Document doc = uiApp.ActiveUIDocument.Document;
            Autodesk.Revit.UI.Selection.Selection sel = uiApp.ActiveUIDocument.Selection;
            String curDllPath = System.Reflection.Assembly.GetExecutingAssembly().Location;
            curDllPath = Path.GetDirectoryName(curDllPath);

            String DllDirPath = Path.GetDirectoryName(curDllPath) + "\\";
            Transaction trans = new Transaction(doc, "loadFamily");
            trans.Start();
            doc.LoadFamily(DllDirPath + "Res\\鸿业MEP开洞标记.rfa");
            trans.Commit();
        }
        /// <summary>
        /// Same loading steps as LoadOpeningSymbol, for the link marker family file.
        /// </summary>
        public static void LoadLinkSymbol(ExternalCommandData commandData)
        {
            UIApplication uiApp = commandData.Application;
            Document doc = uiApp.ActiveUIDocument.Document;
            Autodesk.Revit.UI.Selection.Selection sel = uiApp.ActiveUIDocument.Selection;
            String curDllPath = System.Reflection.Assembly.GetExecutingAssembly().Location;
            curDllPath = Path.GetDirectoryName(curDllPath);

            String DllDirPath = Path.GetDirectoryName(curDllPath) + "\\";
            Transaction trans = new Transaction(doc, "loadFamily");
            trans.Start();
            doc.LoadFamily(DllDirPath + "Res\\鸿业MEP开洞标记-链接.rfa");
            trans.Commit();
        }
        /// <summary>
        /// Same loading steps as LoadOpeningSymbol, for the floor marker family file.
        /// </summary>
        public static void LoadFloorSymbol(ExternalCommandData commandData)
        {
            UIApplication uiApp = commandData.Application;
            Document doc = uiApp.ActiveUIDocument.Document;
            Autodesk.Revit.UI.Selection.Selection sel = uiApp.ActiveUIDocument.Selection;
            String curDllPath = System.Reflection.Assembly.GetExecutingAssembly().Location;
            curDllPath = Path.GetDirectoryName(curDllPath);

            String DllDirPath = Path.GetDirectoryName(curDllPath) + "\\";
            Transaction trans = new Transaction(doc, "loadFamily");
            trans.Start();
            doc.LoadFamily(DllDirPath + "Res\\鸿业MEP开洞标记-楼板.rfa");
            trans.Commit();
        }
        /// <summary>
        /// Returns true as soon as any Family has the detection family's name; the marker type
        /// inside it is not checked, so GetOpeningSymbol can still return null after this says
        /// true.
        /// </summary>
        public static Boolean OpeningSymbolIsLoad(Document doc)
        {
            Boolean isLoad = false;
            Family family = null;
            FilteredElementCollector familycollector = new FilteredElementCollector(doc);
            ICollection<Element> familyes = familycollector.OfClass(typeof(Family)).ToElements();
            foreach (Element ee in familyes)
            {
                family = ee as Family;
                if (family != null)
                {


                    if (family.Name == "鸿业MEP开洞检测")
                    {
                        isLoad = true;
                        break;
                    }
                }
            }
            return isLoad;


        }
        /// <summary>
        /// Name-only presence check for the marker family used by GetBallSymbol.
        /// </summary>
        public static Boolean BallSymbolIsLoad(Document doc)
        {
            Boolean isLoad = false;
            Family family = null;
            FilteredElementCollector familycollector = new FilteredElementCollector(doc);
            ICollection<Element> familyes = familycollector.OfClass(typeof(Family)).ToElements();
            foreach (Element ee in familyes)
            {
                family = ee as Family;
                if (family != null)
                {


                    if (family.Name == "鸿业MEP开洞标记")
                    {
                        isLoad = true;
                        break;
                    }
                }
            }
            return isLoad;


        }
        /// <summary>
        /// Name-only presence check for the link marker family used by GetLinkSymbol.
        /// </summary>
        public static Boolean LinkSymbolIsLoad(Document doc)
        {
            Boolean isLoad = false;
            Family family = null;
            FilteredElementCollector familycollector = new FilteredElementCollector(doc);
            ICollection<Element> familyes = familycollector.OfClass(typeof(Family)).ToElements();
            foreach (Element ee in familyes)
            {
                family = ee as Family;
                if (family != null)
                {


                    if (family.Name == "鸿业MEP开洞标记-链接")
                    {
                        isLoad = true;
                        break;
                    }
                }
            }
            return isLoad;


        }
        /// <summary>
        /// Name-only presence check for the floor marker family used by GetFloorSymbol.
        /// </summary>
        public static Boolean FloorSymbolIsLoad(Document doc)
        {
            Boolean isLoad = false;
            Family family = null;
            FilteredElementCollector familycollector = new FilteredElementCollector(doc);
            ICollection<Element> familyes = familycollector.OfClass(typeof(Family)).ToElements();
            foreach (Element ee in familyes)
            {
                family = ee as Family;
                if (family != null)
                {


                    if (family.Name == "鸿业MEP开洞标记-楼板")
                    {
                        isLoad = true;
                        break;
                    }
                }
            }
            return isLoad;


        }

        /// <summary>
        /// Removes round wall-hole instances that no pipe or round duct passes through, and returns
        /// how many it deleted. It works inside a SubTransaction, so the caller must have a
        /// Transaction open and decides whether the deletions are kept.
        /// </summary>
        public static int DeleteUselessRoundHole(Document doc)
        {
            SubTransaction tx = new SubTransaction(doc);
            tx.Start();
            int iDel = 0;
            
                FamilyInstance ins = null;

                FilteredElementCollector insCollector = new FilteredElementCollector(doc);
                // ToElements takes a snapshot list before any deletion, so removing instances
                // inside the loop does not disturb the iteration.
                ICollection<Element> inses = insCollector.OfClass(typeof(FamilyInstance)).ToElements();
                foreach (Element ee in inses)
                {
                    ins = ee as FamilyInstance;
                    if (ins!=null)
                    {
                      // Only instances whose type belongs to the round wall-hole family are
                      // tested; all other family instances are left alone.
                      if (ins.Symbol.Family.Name=="鸿业MEP圆形墙洞")
                        {
                            LocationPoint lp = ins.Location as LocationPoint;
                            int iRadiusMM = 0;
                            Decimal deCount = 0;
                            // The radius comes from the type parameter matched by name. Its
                            // display string is parsed and rounded up, for example 55.2 becomes
                            // 56. An unparseable string or a missing parameter leaves the radius
                            // at 0.
                            foreach (Parameter para in ins.Symbol.Parameters)
                            {

                                if (para.Definition.Name=="半径")
                                {
                                    if (Decimal.TryParse(para.AsValueString(),out deCount))
                                    {
                                        Decimal deCountUp = Math.Ceiling(deCount);
                                        iRadiusMM = int.Parse(deCountUp.ToString());
                                        break;
                                    }
                                    else
                                    {
                                        break;
                                    }
                                    
                                }
                            }
                            // The placement point is raised by one radius to give the hole centre.
                            // For a point at (2,3,4) and radius 56 mm, 56/304.8 ≈ 0.184 ft gives
                            // (2,3,4.184).
                            XYZ ptCir = lp.Point+new XYZ(0,0,1)*iRadiusMM/304.8;
                            // Both the pipe and the duct lists are collected again for every hole,
                            // so the cost grows with holes times MEP elements.
                            List<Pipe> pipes = FindAllPipe(doc);
                        //  循环所有的管道
                        Boolean hasPipe = false;
                        foreach (Pipe pipe in pipes)
                        {
                            Curve pipeCurve = FindPipeCurve(pipe);
                            // The distance to the pipe's connector-to-connector segment is
                            // converted from feet to mm; any pipe within 10 mm of the centre keeps
                            // the hole.
                            double dDis = pipeCurve.Distance(ptCir)*304.8;
                            if (dDis<10)
                            {
                                hasPipe = true;
                            }
                        }
                        // Only round ducts count here; rectangular ducts never keep a hole.
                        List<Duct> ducts = FindRoundDuct(doc);
                        // 循环所有的风管
                        foreach (Duct duct in ducts)
                        {
                            Curve ductCurve = FindDuctCurve(duct);
                            double dDis = ductCurve.Distance(ptCir)*304.8;
                            // The duct line from FindDuctCurve is unbounded, so the test is
                            // distance to the infinite duct axis. It is compared with the diameter
                            // as displayed by GetDuctDiameter, which is read in millimetres only
                            // when the project shows duct sizes in mm.
                            if (dDis< GetDuctDiameter(duct))
                            {
                                hasPipe = true;
                            }
                        }
                        if (!hasPipe)
                        {
                            // The element is fetched again through the version helper before
                            // deletion, and the counter counts one per removed instance.
                            doc.Delete(Assist.RevitVersionFuncs.GetElement(doc,ins.Id));
                            iDel++;
                        }
                      }

                    }
                }
            
            tx.Commit();
            return iDel;
                
                
        }
        /// <summary>
        /// Returns the named duct parameter as an integer rounded up from its display string. When
        /// several parameters share the name the last one read wins. A missing parameter, or a
        /// display string Decimal.TryParse rejects, such as one with a unit suffix, gives 0.
        /// </summary>
        public static int GetDuctAttr(Duct duct, String attrName)
        {
            int intAttr = 0;
            foreach (Parameter para in duct.Parameters)
            {

                if (para.Definition.Name==attrName)
                {
                    Decimal deAttr = 0;
                    if (Decimal.TryParse(para.AsValueString(),out deAttr))
                    {
                        Decimal intPara = Math.Ceiling(deAttr);
                        intAttr = int.Parse(intPara.ToString());

                    }
                    
                }
                
            }
            return intAttr;
        }

        /// <summary>
        /// Name-only presence check for the round wall-hole family that LoadOpeningFamily loads and
        /// the fit-symbol helpers search.
        /// </summary>
        public static Boolean OpeningFamilyIsLoad(Document doc)
        {
            Boolean isLoad = false;
            Family family = null;
            FilteredElementCollector familycollector = new FilteredElementCollector(doc);
            ICollection<Element> familyes = familycollector.OfClass(typeof(Family)).ToElements();
            foreach (Element ee in familyes)
            {
                family = ee as Family;
                if (family != null)
                {


                    if (family.Name == "鸿业MEP圆形墙洞")
                    {
                        isLoad = true;
                        break;
                    }
                }
            }
            return isLoad;


        }

        /// <summary>
        /// Loads the round hole family, the one OpeningFamilyIsLoad checks for by name.
        /// </summary>
        public static void LoadOpeningFamily(ExternalCommandData commandData)
        {
            UIApplication uiApp = commandData.Application;
            Document doc = uiApp.ActiveUIDocument.Document;
            Autodesk.Revit.UI.Selection.Selection sel = uiApp.ActiveUIDocument.Selection;
            String curDllPath = System.Reflection.Assembly.GetExecutingAssembly().Location;
            curDllPath = Path.GetDirectoryName(curDllPath);

            String DllDirPath = Path.GetDirectoryName(curDllPath) + "\\";
            // Own top-level Transaction, so this must run while no transaction is open on the
            // document; the file path is built exactly as in LoadOpeningSymbol.
            Transaction trans = new Transaction(doc, "loadFamily");
            trans.Start();
            doc.LoadFamily(DllDirPath + "Res\\鸿业MEP圆形墙洞.rfa");
            trans.Commit();
        }

        /// <summary>
        /// True when the round wall-hole family in the project already has a type with exactly this
        /// name; the comparison is case-sensitive.
        /// </summary>
        public static Boolean SymbolIsExist(Document doc, String symbolName)
        {
            Family family = null;
            FilteredElementCollector familycollector = new FilteredElementCollector(doc);
            ICollection<Element> familyes = familycollector.OfClass(typeof(Family)).ToElements();
            foreach (Element ee in familyes)
            {
                family = ee as Family;
                if (family != null)
                {
                    if (family.Name == "鸿业MEP圆形墙洞")
                    {
                        FamilySymbolSet fss = family.Symbols;
                        foreach (FamilySymbol currentFs in fss)
                        {

                            if (symbolName == currentFs.Name)
                            {
                                return true;
                            }

                        }
                    }
                }
            }
            return false;


        }

        /// <summary>
        /// Adds a type named "DN" plus symbolName to the round wall-hole family with its radius
        /// parameter set from symbolName in mm, then reloads the family into doc. It returns null
        /// in every case, so callers fetch the new type afterwards with GetFitSymbol. For example,
        /// symbolName "50" yields type "DN50".
        /// </summary>
        public static FamilySymbol LoadFitSymbol(Document doc, String symbolName)
        {
            Family family = null;
            FamilySymbol fs = null;
            FilteredElementCollector familycollector = new FilteredElementCollector(doc);
            ICollection<Element> familyes = familycollector.OfClass(typeof(Family)).ToElements();
            foreach (Element ee in familyes)
            {
                family = ee as Family;
                if (family != null)
                {
                    if (family.Name == "鸿业MEP圆形墙洞")
                    {

                        // EditFamily opens a separate family document; Revit does not allow this
                        // while doc has an open transaction, so the method must be called outside
                        // one.
                        Document famDoc = doc.EditFamily(family);
                        if (famDoc != null && famDoc.IsFamilyDocument)
                        {
                            FamilyManager famMgr = famDoc.FamilyManager;
                            if (famMgr != null)
                            {
                                // An existing type of that name stops the method before any family
                                // edit is made.
                                if (SymbolIsExist(doc, "DN" + symbolName))
                                {
                                    return null;
                                }

                                // Edits run in a transaction on the family document, not on the
                                // project.
                                Transaction tx = new Transaction(famDoc, "CreateSymbolTransaction");
                                tx.Start();
                                SubTransaction sub = new SubTransaction(famDoc);
                                sub.Start();
                                famMgr.NewType("DN" + symbolName);
                                // The family parameter is found by its name literal; if it is
                                // absent the new type keeps the family's default value.
                                FamilyParameter param = famMgr.get_Parameter("半径");
                                if (param != null)
                                {

                                    // symbolName must parse as a number in mm: "50" becomes 50 mm,
                                    // about 0.164 ft. A non-numeric name throws, and nothing here
                                    // catches it.
                                    famMgr.Set(param, Assist.AssistFunc.mmToFeet(double.Parse(symbolName)));
                                }
                                // Pushes the edited family back into the project; overwrite
                                // behaviour is decided by the FamilyOptions object passed in.
                                famDoc.LoadFamily(doc, new Assist.FamilyOptions());
                                sub.Commit();
                                tx.Commit();






                                // The family document is closed without saving, so the new type
                                // lives only in the project it was loaded into.
                                famDoc.Close(false);
                                famDoc.Dispose();
                            }
                        }
                        break;
                    }
                }
            }
            return null;


        }

        /// <summary>
        /// Turns a pipe's diameter into a size label. The display string has any "mm" removed, is
        /// parsed, and is rounded up: "32.5 mm" becomes "33". When parsing fails, the untouched
        /// display string is returned instead.
        /// </summary>
        public static String CountGetPipeSpec(Document doc, Pipe pipe)
        {
            String specDiameter = "";
            Decimal deCount = 0;
            Parameter para = pipe.get_Parameter(BuiltInParameter.RBS_PIPE_DIAMETER_PARAM);
            String stringValue = para.AsValueString();
            if (stringValue.Contains("mm"))
            {
                stringValue = stringValue.Replace("mm", "").Trim();
            }
          
            if (Decimal.TryParse(stringValue, out deCount))
            {
                Decimal xx = Math.Ceiling(deCount);
                specDiameter = xx.ToString();
            }
            else
            {
                specDiameter = para.AsValueString();
            }
            return specDiameter;
        }

        /// <summary>
        /// Collects each distinct size label of all pipes, in the order the collector returns them;
        /// equal labels from different pipes appear once.
        /// </summary>
        public static List<String> FindPipeDiameter(Document doc)
        {
            List<Pipe> pipes = FindAllPipe(doc);
            List<String> result = new List<String>();

            foreach (Pipe pipe in pipes)
            {
                String dSpec = CountGetPipeSpec(doc, pipe);
                if (!result.Contains(dSpec))
                {
                    result.Add(dSpec);
                }
            }
            return result;
        }

        /// <summary>
        /// Collects every Pipe element in the pipe-curve category; the null check after the cast
        /// skips anything that is not a Pipe.
        /// </summary>
        public static List<Pipe> FindAllPipe(Document doc)
        {
            List<Pipe> result = new List<Pipe>();
            FilteredElementCollector fec = new FilteredElementCollector(doc);
            fec.OfClass(typeof(Pipe)).OfCategory(BuiltInCategory.OST_PipeCurves);

            foreach (Element ee in fec)
            {
                Pipe pip = ee as Pipe;
                if (pip != null)
                {
                    result.Add(pip);
                }
            }
            return result;
        }
        /// <summary>
        /// Returns the round wall-hole type with exactly this name, or null when the family or the
        /// type is missing; only the first family with that name is searched.
        /// </summary>
        public static FamilySymbol GetFitSymbol(Document doc, String symbolName)
        {
            Family family = null;
            FamilySymbol fs = null;
            FilteredElementCollector familycollector = new FilteredElementCollector(doc);
            ICollection<Element> familyes = familycollector.OfClass(typeof(Family)).ToElements();
            foreach (Element ee in familyes)
            {
                family = ee as Family;
                if (family != null)
                {
                    if (family.Name == "鸿业MEP圆形墙洞")
                    {
                        FamilySymbolSet fss = family.Symbols;
                        foreach (FamilySymbol currentFs in fss)
                        {
                            if (symbolName == currentFs.Name)
                            {
                                fs = currentFs;
                                break;
                            }
                        }
                        break;
                    }
                }
            }
            return fs;


        }

        /// <summary>
        /// Lists walls whose bounding boxes meet the pipe's bounding box, a coarse candidate test
        /// rather than a true geometric intersection. The pipe's box is taken in the active view,
        /// so the view that is open affects the result.
        /// </summary>
        public static List<Wall> FindPipeWall(Document doc, Pipe pipe)
        {
            List<Wall> walls = new List<Wall>();
            BoundingBoxXYZ box = pipe.get_BoundingBox(doc.ActiveView);
            Outline ol = new Outline(box.Min, box.Max);
            FilteredElementCollector coll = new FilteredElementCollector(doc);
            BoundingBoxIntersectsFilter filter = new BoundingBoxIntersectsFilter(ol);
            IList<Element> eles = coll.OfClass(typeof(Wall)).WherePasses(filter).ToElements();
            foreach (Element ee in eles)
            {
                Wall w = ee as Wall;
                if (w != null)
                {
                    walls.Add(w);
                }
            }
            return walls;


        }

        /// <summary>
        /// Floor version of FindPipeWall: floors whose boxes overlap the pipe's active-view box.
        /// </summary>
        public static List<Floor> FindPipeFloor(Document doc, Pipe pipe)
        {
            List<Floor> floors = new List<Floor>();
            BoundingBoxXYZ box = pipe.get_BoundingBox(doc.ActiveView);
            Outline ol = new Outline(box.Min, box.Max);
            FilteredElementCollector coll = new FilteredElementCollector(doc);
            BoundingBoxIntersectsFilter filter = new BoundingBoxIntersectsFilter(ol);
            IList<Element> eles = coll.OfClass(typeof(Floor)).WherePasses(filter).ToElements();
            foreach (Element ee in eles)
            {
                Floor w = ee as Floor;
                if (w != null)
                {
                    floors.Add(w);
                }
            }
            return floors;


        }

        /// <summary>
        /// Same as FindPipeWall, but the pipe's box is shifted by minus xyz before the test. With
        /// xyz=(10,0,0) a box spanning x 12 to 14 is tested at x 2 to 4.
        /// </summary>
        public static List<Wall> FindPipeWallLink(Document doc, Pipe pipe, XYZ xyz)
        {
            List<Wall> walls = new List<Wall>();
            BoundingBoxXYZ box = pipe.get_BoundingBox(doc.ActiveView);
            Outline ol = new Outline(box.Min-xyz, box.Max-xyz);
            FilteredElementCollector coll = new FilteredElementCollector(doc);
            BoundingBoxIntersectsFilter filter = new BoundingBoxIntersectsFilter(ol);
            IList<Element> eles = coll.OfClass(typeof(Wall)).WherePasses(filter).ToElements();
            foreach (Element ee in eles)
            {
                Wall w = ee as Wall;
                if (w != null)
                {
                    walls.Add(w);
                }
            }
            return walls;


        }

        /// <summary>
        /// Floor counterpart of FindPipeWallLink, shifting the pipe's box by minus xyz before
        /// filtering.
        /// </summary>
        public static List<Floor> FindPipeFloorLink(Document doc, Pipe pipe, XYZ xyz)
        {
            List<Floor> floors = new List<Floor>();
            BoundingBoxXYZ box = pipe.get_BoundingBox(doc.ActiveView);
            Outline ol = new Outline(box.Min-xyz,box.Max-xyz);
            FilteredElementCollector coll = new FilteredElementCollector(doc);
            BoundingBoxIntersectsFilter filter = new BoundingBoxIntersectsFilter(ol);
            IList<Element> eles = coll.OfClass(typeof(Floor)).WherePasses(filter).ToElements();
            foreach (Element ee in eles)
            {
                Floor w = ee as Floor;
                if (w != null)
                {
                    floors.Add(w);
                }
            }
            return floors;


        }
        /// <summary>
        /// Restricts FindPipeWall's candidates to walls whose Id appears in listWall; a wall listed
        /// twice in listWall is added twice.
        /// </summary>
        public static List<Wall> FindPipeWall(Document doc, Pipe pipe, List<Wall> listWall)
        {
            List<Wall> walls = new List<Wall>();
            BoundingBoxXYZ box = pipe.get_BoundingBox(doc.ActiveView);
            Outline ol = new Outline(box.Min, box.Max);
            FilteredElementCollector coll = new FilteredElementCollector(doc);
            BoundingBoxIntersectsFilter filter = new BoundingBoxIntersectsFilter(ol);
            IList<Element> eles = coll.OfClass(typeof(Wall)).WherePasses(filter).ToElements();
            foreach (Element ee in eles)
            {
                Wall w = ee as Wall;
                if (w != null)
                {
                    foreach (Wall li in listWall)
                    {
                        if (w.Id == li.Id)
                        {
                            walls.Add(w);
                        }

                    }

                }
            }
            return walls;


        }

        /// <summary>
        /// Restricts the floor candidates to those whose Id appears in listFloor; duplicates in
        /// listFloor produce duplicates in the result.
        /// </summary>
        public static List<Floor> FindPipeFloor(Document doc, Pipe pipe, List<Floor> listFloor)
        {
            List<Floor> floors = new List<Floor>();
            BoundingBoxXYZ box = pipe.get_BoundingBox(doc.ActiveView);
            Outline ol = new Outline(box.Min, box.Max);
            FilteredElementCollector coll = new FilteredElementCollector(doc);
            BoundingBoxIntersectsFilter filter = new BoundingBoxIntersectsFilter(ol);
            IList<Element> eles = coll.OfClass(typeof(Floor)).WherePasses(filter).ToElements();
            foreach (Element ee in eles)
            {
                Floor w = ee as Floor;
                if (w != null)
                {
                    foreach (Floor li in listFloor)
                    {
                        if (w.Id == li.Id)
                        {
                            floors.Add(w);
                        }
                    }
                }
            }
            return floors;


        }
        /// <summary>
        /// Places fs hosted on wall at the point where the pipe meets the wall face, lowered by
        /// strDiff mm. It needs an open outer Transaction because it uses a SubTransaction.
        /// </summary>
        public static Result PipeBottomOpen(Document doc, Wall wall, Pipe pipe, String strDiff, FamilySymbol fs)
        {
            SubTransaction tx = new SubTransaction(doc);
            tx.Start();
            try
            {
                Face faceWall = GetWallFace(wall);
                Curve pipeCurve = FindPipeCurve(pipe);
                // The pipe line is bounded by its two connectors, so a pipe that stops short of
                // the chosen face gives no hit.
                XYZ xyzInter = FindFaceCurve(faceWall, pipeCurve);
                if (xyzInter == null)
                {
                    // 两者未相交
                    tx.RollBack();
                    // No hit rolls back and returns Cancelled, so callers can tell "does not
                    // cross" apart from Failed.
                    return Result.Cancelled;

                }
                else
                {
                    // strDiff must be an integer string; "50" moves the point down 50/304.8 ≈
                    // 0.164 ft. Non-integer text throws and ends as Failed with a dialog.
                    xyzInter = xyzInter + new XYZ(0, 0, -1) * int.Parse(strDiff) / 304.8;
                    doc.Create.NewFamilyInstance(xyzInter, fs, wall, StructuralType.NonStructural);
                    tx.Commit();
                    return Result.Succeeded;

                }


            }
            catch (Exception ex)
            {

                TaskDialog.Show("ex", ex.ToString());
                tx.RollBack();
                return Result.Failed;
            }
        }

        /// <summary>
        /// Same flow as PipeBottomOpen, with the downward shift given by strDiameter in mm instead
        /// of strDiff.
        /// </summary>
        public static Result PipeCenterOpen(Document doc, Wall wall, Pipe pipe, String strDiameter, FamilySymbol fs)
        {
            SubTransaction tx = new SubTransaction(doc);
            tx.Start();
            try
            {
                Face faceWall = GetWallFace(wall);
                Curve pipeCurve = FindPipeCurve(pipe);
                XYZ xyzInter = FindFaceCurve(faceWall, pipeCurve);
                if (xyzInter == null)
                {
                    // 两者未相交
                    tx.RollBack();
                    return Result.Cancelled;

                }
                else
                {
                    // For strDiameter "100" the point drops 100/304.8 ≈ 0.328 ft before the
                    // instance is placed.
                    xyzInter = xyzInter + new XYZ(0, 0, -1) * int.Parse(strDiameter) / 304.8;
                    doc.Create.NewFamilyInstance(xyzInter, fs, wall, StructuralType.NonStructural);
                    tx.Commit();
                    return Result.Succeeded;

                }


            }
            catch (Exception ex)
            {

                TaskDialog.Show("ex", ex.ToString());
                tx.RollBack();
                return Result.Failed;
            }
        }

        /// <summary>
        /// Same as PipeCenterOpen, and also increments iCount, only after a successful placement
        /// and before commit; a miss or a failure leaves the count unchanged.
        /// </summary>
        public static Result PipeCenterOpen(Document doc, Wall wall, Pipe pipe, String strDiameter, FamilySymbol fs, ref int iCount)
        {
            SubTransaction tx = new SubTransaction(doc);
            tx.Start();
            try
            {
                Face faceWall = GetWallFace(wall);
                Curve pipeCurve = FindPipeCurve(pipe);
                XYZ xyzInter = FindFaceCurve(faceWall, pipeCurve);
                if (xyzInter == null)
                {
                    // 两者未相交
                    tx.RollBack();
                    return Result.Cancelled;

                }
                else
                {
                    xyzInter = xyzInter + new XYZ(0, 0, -1) * int.Parse(strDiameter) / 304.8;
                    doc.Create.NewFamilyInstance(xyzInter, fs, wall, StructuralType.NonStructural);
                    iCount++;
                    tx.Commit();
                    return Result.Succeeded;

                }


            }
            catch (Exception ex)
            {

                TaskDialog.Show("ex", ex.ToString());
                tx.RollBack();
                return Result.Failed;
            }
        }
        public static Result DuctCenterOpenFloor(ExternalCommandData cmdData, Floor floor, Duct duct, String strDiameter,ref int iCount)
        {
            // The document and the geometry factory both come from the command data, so this works
            // on the active document only.
            Document doc = cmdData.Application.ActiveUIDocument.Document;
            Autodesk.Revit.Creation.Application appCreate = cmdData.Application.Application.Create;

            SubTransaction tx = new SubTransaction(doc);
            tx.Start();
            try
            {
                CurveArray curves = appCreate.NewCurveArray();
                // FindFloorFace returns the floor's downward-facing planar face.
                Face faceFloor = FindFloorFace(floor);

                // FindDuctCurve returns an unbounded line, so a hit is found wherever the duct
                // axis extended meets the face plane region.
                Curve pipeCurve = FindDuctCurve(duct);
                XYZ xyzInter = FindFaceCurve(faceFloor, pipeCurve);
                if (xyzInter == null)
                {
                    // 两者未相交
                    tx.RollBack();
                    return Result.Cancelled;

                }
                else
                {

                    // The circle is built from two half arcs, 0 to pi and pi to 2pi, which join
                    // into one closed loop for the opening profile.
                    double start = 0;
                    double end = System.Math.PI;
                    double end2 = 2 * System.Math.PI;
                    // These two vectors set the arc's X and Y axes, so the circle lies in a
                    // horizontal plane through the hit point.
                    XYZ normal = XYZ.BasisX;
                    XYZ dirCenter = XYZ.BasisY;
                   

                    // The string is used as the radius in mm: "100" gives 100/304.8 ≈ 0.328 ft.
                    // Text that double.Parse rejects throws and ends as Failed.
                    double rCycle = double.Parse(strDiameter) / 304.8;
                    Arc curve3 = appCreate.NewArc(xyzInter, rCycle, start, end, normal, dirCenter);
                    Arc curve4 = appCreate.NewArc(xyzInter, rCycle, end, end2, normal, dirCenter);
                    
                    
                    
                    curves.Append(curve3);
                    curves.Append(curve4);
                    
                    // true asks Revit to cut the opening perpendicular to the host face.
                    doc.Create.NewOpening(floor, curves, true);
                    iCount++;

                    tx.Commit();
                    return Result.Succeeded;

                }


            }
            catch (Exception ex)
            {

                TaskDialog.Show("ex", ex.ToString());
                tx.RollBack();
                return Result.Failed;
            }
        }

        public static Result PipeCenterOpenFloor(ExternalCommandData cmdData, Floor floor, Pipe pipe, String strDiameter, ref int iCount)
        {
            // Pipe version of DuctCenterOpenFloor; the only change is that the pipe line is
            // bounded by its connectors, so the pipe must actually reach the floor's bottom face.
            Document doc = cmdData.Application.ActiveUIDocument.Document;
            Autodesk.Revit.Creation.Application appCreate = cmdData.Application.Application.Create;

            SubTransaction tx = new SubTransaction(doc);
            tx.Start();
            try
            {
                CurveArray curves = appCreate.NewCurveArray();
                Face faceFloor = FindFloorFace(floor);

                Curve pipeCurve = FindPipeCurve(pipe);
                XYZ xyzInter = FindFaceCurve(faceFloor, pipeCurve);
                if (xyzInter == null)
                {
                    // 两者未相交
                    tx.RollBack();
                    return Result.Cancelled;

                }
                else
                {

                    double start = 0;
                    double end = System.Math.PI;
                    double end2 = 2 * System.Math.PI;
                    XYZ normal = XYZ.BasisX;
                    XYZ dirCenter = XYZ.BasisY;
                    
                    double rCycle = double.Parse(strDiameter) / 304.8;
                    Arc curve3 = appCreate.NewArc(xyzInter, rCycle, start, end, normal, dirCenter);
                    Arc curve4 = appCreate.NewArc(xyzInter, rCycle, end, end2, normal, dirCenter);
                    
                    curves.Append(curve3);
                    curves.Append(curve4);
                    
                    doc.Create.NewOpening(floor, curves, true);
                    iCount++;

                    tx.Commit();
                    return Result.Succeeded;

                }


            }
            catch (Exception ex)
            {

                TaskDialog.Show("ex", ex.ToString());
                tx.RollBack();
                return Result.Failed;
            }
        }
        /// <summary>
        /// Computes the same point as PipeCenterOpen but writes it to XML instead of changing the
        /// model. The result is a PipeRoundOpening element under xmlEl, holding WallId, Dis and an
        /// XYZ child.
        /// </summary>
        public static Result PipeCenterOpenExport(Document doc, Wall wall, Pipe pipe, String strDiameter, XmlElement xmlEl, XmlDocument xmlDoc, XYZ origin, int iDis)
        {
            SubTransaction tx = new SubTransaction(doc);
            tx.Start();
            try
            {
                Face faceWall = GetWallFace(wall);
                Curve pipeCurve = FindPipeCurve(pipe);
                XYZ xyzInter = FindFaceCurve(faceWall, pipeCurve);
                if (xyzInter == null)
                {
                    // 两者未相交
                    tx.RollBack();
                    return Result.Cancelled;

                }
                else
                {
                    // strDiameter must be an integer string; the point moves down by that many mm
                    // converted to feet.
                    xyzInter = xyzInter + new XYZ(0, 0, -1) * int.Parse(strDiameter) / 304.8;
                    // Coordinates are stored relative to origin: a point (10,5,2.672) with origin
                    // (1,1,0) is written as (9,4,2.672).
                    xyzInter -= origin;
                    XmlElement xmlOpening = xmlDoc.CreateElement("PipeRoundOpening");
                    // The wall is identified by the integer value of its ElementId, which only
                    // means something within this document.
                    xmlOpening.SetAttribute("WallId", wall.Id.IntegerValue.ToString());
                    xmlOpening.SetAttribute("Dis",iDis.ToString());
                    XmlElement xmlpt = xmlDoc.CreateElement("XYZ");
                    // Values are in feet and formatted with the current culture, so the decimal
                    // separator depends on system settings.
                    xmlpt.SetAttribute("X",xyzInter.X.ToString());
                    xmlpt.SetAttribute("Y", xyzInter.Y.ToString());
                    xmlpt.SetAttribute("Z", xyzInter.Z.ToString());
                    xmlOpening.AppendChild(xmlpt);
                    xmlEl.AppendChild(xmlOpening);
                    tx.Commit();
                    return Result.Succeeded;

                }


            }
            catch (Exception ex)
            {

                TaskDialog.Show("ex", ex.ToString());
                tx.RollBack();
                return Result.Failed;
            }
        }
        /// <summary>
        /// Returns a planar face of the wall whose normal points within 0.01 rad of
        /// Wall.Orientation, which is the wall's exterior face. When several faces qualify, the
        /// last one enumerated wins; null means none matched.
        /// </summary>
        public static Face GetWallFace(Wall wall)
        {
            Face wallFace = null;
            Options opt = new Options();
            opt.ComputeReferences = true;
            // Medium detail level is the geometry used for the face search.
            opt.DetailLevel = ViewDetailLevel.Medium;
            GeometryElement ge = wall.get_Geometry(opt);
            foreach (GeometryObject go in Assist.RevitVersionFuncs.GetGeometryObjectArray(ge))
            {
                Solid geomSolid = go as Solid;
                if (geomSolid != null)
                {
                    if (geomSolid.Faces.Size > 0)
                    {
                        foreach (Face ssFace in geomSolid.Faces)
                        {
                            PlanarFace pf = ssFace as PlanarFace;
                            if (pf != null && pf.Normal.AngleTo(wall.Orientation) < 0.01)
                            {
                                wallFace = ssFace;
                            }
                        }
                    }
                }
            }
            return wallFace;
        }
        /// <summary>
        /// Returns a planar face of the floor whose normal is within 0.01 rad of straight down,
        /// which is the floor's bottom face. The last match wins, and null means none matched.
        /// </summary>
        public static Face FindFloorFace(Floor floor)
        {
            Face floorFace = null;
            Options opt = new Options();
            opt.ComputeReferences = true;
            opt.DetailLevel = ViewDetailLevel.Medium;
            GeometryElement ge = floor.get_Geometry(opt);
            foreach (GeometryObject go in Assist.RevitVersionFuncs.GetGeometryObjectArray(ge))
            {
                Solid geomSolid = go as Solid;
                if (geomSolid != null)
                {
                    if (geomSolid.Faces.Size > 0)
                    {
                        foreach (Face ssFace in geomSolid.Faces)
                        {
                            PlanarFace pf = ssFace as PlanarFace;
                            if (pf != null && pf.Normal.AngleTo(new XYZ(0, 0, -1)) < 0.01)
                            {
                                floorFace = ssFace;
                            }
                        }
                    }
                }
            }
            return floorFace;
        }
        /// <summary>
        /// Builds a bounded line between the origins of the first two connectors the pipe reports.
        /// Fewer than two connectors makes ElementAt throw.
        /// </summary>
        public static Curve FindPipeCurve(Pipe pipe)
        {
            IList<XYZ> pts = new List<XYZ>();

            ConnectorSetIterator csi = pipe.ConnectorManager.Connectors.ForwardIterator();

            while (csi.MoveNext())
            {
                Connector conn = csi.Current as Connector;
                pts.Add(conn.Origin);
            }
            return Line.get_Bound(pts.ElementAt(0), pts.ElementAt(1));
        }
        /// <summary>
        /// Bounded line between the end points of the pipe's location curve; this one does not
        /// depend on connectors.
        /// </summary>
        public static Line FindPipeLine(Pipe pipe)
        {
            LocationCurve lc = pipe.Location as LocationCurve;
            return Line.get_Bound(lc.Curve.get_EndPoint(0), lc.Curve.get_EndPoint(1));

        }
        /// <summary>
        /// Returns the first intersection point of the curve with the face, or null when they are
        /// disjoint or Revit reports no points. Callers treat null as "does not cross".
        /// </summary>
        public static XYZ FindFaceCurve(Face face, Curve curve)
        {
            IntersectionResultArray points = new IntersectionResultArray();

            SetComparisonResult result = face.Intersect(curve, out points);
            XYZ xyzInter = null;
            if (result != SetComparisonResult.Disjoint)
            {
                if (!points.IsEmpty)
                {
                    xyzInter = points.get_Item(0).XYZPoint;
                }

            }
            return xyzInter;
        }
        /// <summary>
        /// Same intersection rule as FindFaceCurve, taking a Line parameter.
        /// </summary>
        public static XYZ LineIntersectFace(Face face, Line line)
        {
            IntersectionResultArray points = new IntersectionResultArray();

            SetComparisonResult result = face.Intersect(line, out points);
            XYZ xyzInter = null;
            if (result != SetComparisonResult.Disjoint)
            {
                if (!points.IsEmpty)
                {
                    xyzInter = points.get_Item(0).XYZPoint;
                }

            }
            return xyzInter;
        }

        /// <summary>
        /// 管道－墙体相交查询
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="wall"></param>
        /// <returns></returns>
        public static List<Pipe> FindWallPipe(Document doc, Wall wall)
        {
            // For each pipe in the model, the bounding-box candidate walls are listed and the pipe
            // is kept if wall is among them; each pipe is added at most once because of the break.
            List<Pipe> result = new List<Pipe>();
            List<Pipe> listPipe = FindAllPipe(doc);
            foreach (Pipe pipe in listPipe)
            {
                List<Wall> walls = FindPipeWall(doc, pipe);
                foreach (Wall currentWall in walls)
                {
                    if (currentWall.Id == wall.Id)
                    {
                        result.Add(pipe);
                        break;
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// 管道－楼板相交查询
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="floor"></param>
        /// <returns></returns>
        public static List<Pipe> FindFloorPipe(Document doc, Floor floor)
        {
            // Floor counterpart of FindWallPipe, based on the bounding-box candidates from
            // FindPipeFloor.
            List<Pipe> result = new List<Pipe>();
            List<Pipe> listPipe = FindAllPipe(doc);
            foreach (Pipe pipe in listPipe)
            {
                List<Floor> floors = FindPipeFloor(doc, pipe);
                foreach (Floor currentFloor in floors)
                {
                    if (currentFloor.Id == floor.Id)
                    {
                        result.Add(pipe);
                        break;
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Parses the round-duct diameter display string as a number. A missing parameter or a
        /// string double.Parse rejects throws to the caller, and the value is in whatever display
        /// unit the project uses.
        /// </summary>
        public static double GetDuctDiameter(Duct duct)
        {
            double dResult = 0;
            Parameter para = duct.get_Parameter(BuiltInParameter.RBS_CURVE_DIAMETER_PARAM);
            dResult = double.Parse(para.AsValueString());
            return dResult;
        }
        /// <summary>
        /// Rectangular-duct width converted from feet to mm; any exception, such as a missing
        /// parameter on a round duct, yields 0.
        /// </summary>
        public static double GetDuctWidth(Duct duct)
        {
            double dResult = 0;
            try
            {
                Parameter para = duct.get_Parameter(BuiltInParameter.RBS_CURVE_WIDTH_PARAM);
                dResult = Assist.AssistFunc.feetToMM(para.AsDouble());
            }
            catch 
            {
            }
            return dResult;
        }
        /// <summary>
        /// Rectangular-duct height in mm; returns 0 when the parameter cannot be read.
        /// </summary>
        public static double GetDuctHeight(Duct duct)
        {
            double dResult = 0;
            try
            {
                Parameter para = duct.get_Parameter(BuiltInParameter.RBS_CURVE_HEIGHT_PARAM);
                dResult = Assist.AssistFunc.feetToMM(para.AsDouble());
            }
            catch 
            {
            }
            return dResult;
        }

        /// <summary>
        /// Keeps ducts that have at least one End connector with a rectangular profile; the break
        /// keeps a duct from being added twice.
        /// </summary>
        public static List<Duct> FindRectDuct(Document doc)
        {
            List<Duct> result = new List<Duct>();
            FilteredElementCollector fec = new FilteredElementCollector(doc);
            fec.OfClass(typeof(Duct)).OfCategory(BuiltInCategory.OST_DuctCurves);

            foreach (Element ee in fec)
            {
                Duct duct = ee as Duct;
                foreach (Connector conn in duct.ConnectorManager.Connectors)
                {
                    if (conn.ConnectorType == Autodesk.Revit.DB.ConnectorType.End && conn.Shape == ConnectorProfileType.Rectangular)
                    {
                        result.Add(duct);
                        break;
                    }
                }

            }
            return result;
        }

        /// <summary>
        /// Every duct in the duct-curve category, with no profile-shape filter.
        /// </summary>
        public static List<Duct> FindAllDuctForDetect(Document doc)
        {
            List<Duct> result = new List<Duct>();
            FilteredElementCollector fec = new FilteredElementCollector(doc);
            fec.OfClass(typeof(Duct)).OfCategory(BuiltInCategory.OST_DuctCurves);

            foreach (Element ee in fec)
            {
                Duct duct = ee as Duct;
                if (duct != null)
                {
                    result.Add(duct);
                }
            }
            return result;
        }
        /// <summary>
        /// Only rectangular ducts from FindRectDuct are tested, and a duct is kept when wall is
        /// among its bounding-box candidate walls.
        /// </summary>
        public static List<Duct> FindWallDuct(Document doc, Wall wall)
        {
            List<Duct> result = new List<Duct>();
            List<Duct> ducts = FindRectDuct(doc);
            foreach (Duct duct in ducts)
            {
                List<Wall> theWalls = FindDuctWall(doc, duct);
                foreach (Wall currentWall in theWalls)
                {
                    if (wall.Id == currentWall.Id)
                    {
                        result.Add(duct);
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Rectangular ducts whose bounding-box candidate floors include floor.
        /// </summary>
        public static List<Duct> FindFloorDuct(Document doc, Floor floor)
        {
            List<Duct> result = new List<Duct>();
            List<Duct> ducts = FindRectDuct(doc);
            foreach (Duct duct in ducts)
            {
                List<Floor> theFloors = FindDuctFloor(doc, duct);
                foreach (Floor currentFloor in theFloors)
                {
                    if (floor.Id == currentFloor.Id)
                    {
                        result.Add(duct);
                        break;
                    }
                }
            }
            return result;
        }


        /// <summary>
        /// Round ducts from FindRoundDuct whose bounding-box candidate walls include wall.
        /// </summary>
        public static List<Duct> FindWallRoundDuct(Document doc, Wall wall)
        {
            List<Duct> result = new List<Duct>();
            List<Duct> ducts = FindRoundDuct(doc);
            foreach (Duct duct in ducts)
            {
                List<Wall> theWalls = FindDuctWall(doc, duct);
                foreach (Wall currentWall in theWalls)
                {
                    if (wall.Id == currentWall.Id)
                    {
                        result.Add(duct);
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Walls whose bounding boxes overlap the duct's active-view bounding box; a coarse
        /// candidate list, not a true intersection.
        /// </summary>
        public static List<Wall> FindDuctWall(Document doc, Duct duct)
        {
            List<Wall> walls = new List<Wall>();
            BoundingBoxXYZ box = duct.get_BoundingBox(doc.ActiveView);
            Outline ol = new Outline(box.Min, box.Max);
            FilteredElementCollector coll = new FilteredElementCollector(doc);
            BoundingBoxIntersectsFilter filter = new BoundingBoxIntersectsFilter(ol);
            IList<Element> eles = coll.OfClass(typeof(Wall)).WherePasses(filter).ToElements();
            foreach (Element ee in eles)
            {
                Wall w = ee as Wall;
                if (w != null)
                {
                    walls.Add(w);
                }
            }
            return walls;


        }
        /// <summary>
        /// Floors whose bounding boxes overlap the duct's active-view bounding box.
        /// </summary>
        public static List<Floor> FindDuctFloor(Document doc, Duct duct)
        {
            List<Floor> floors = new List<Floor>();
            BoundingBoxXYZ box = duct.get_BoundingBox(doc.ActiveView);
            Outline ol = new Outline(box.Min, box.Max);
            FilteredElementCollector coll = new FilteredElementCollector(doc);
            BoundingBoxIntersectsFilter filter = new BoundingBoxIntersectsFilter(ol);
            IList<Element> eles = coll.OfClass(typeof(Floor)).WherePasses(filter).ToElements();
            foreach (Element ee in eles)
            {
                Floor w = ee as Floor;
                if (w != null)
                {
                    floors.Add(w);
                }
            }
            return floors;


        }
        /// <summary>
        /// Both the duct's box, taken in docLink's active view, and the wall search use docLink,
        /// with the box shifted by minus xyz before filtering.
        /// </summary>
        public static List<Wall> FindDuctWallLink(Duct duct, Document docLink, XYZ xyz)
        {
            List<Wall> walls = new List<Wall>();
            BoundingBoxXYZ box = duct.get_BoundingBox(docLink.ActiveView);
            Outline ol = new Outline(box.Min-xyz, box.Max-xyz);
            FilteredElementCollector coll = new FilteredElementCollector(docLink);
            BoundingBoxIntersectsFilter filter = new BoundingBoxIntersectsFilter(ol);
            IList<Element> eles = coll.OfClass(typeof(Wall)).WherePasses(filter).ToElements();
            foreach (Element ee in eles)
            {
                Wall w = ee as Wall;
                if (w != null)
                {
                    walls.Add(w);
                }
            }
            return walls;


        }

        /// <summary>
        /// Floor version of FindDuctWallLink, searching docLink with the duct's box shifted by
        /// minus xyz.
        /// </summary>
        public static List<Floor> FindDuctFloorLink(Duct duct, Document docLink, XYZ xyz)
        {
            List<Floor> floors = new List<Floor>();
            BoundingBoxXYZ box = duct.get_BoundingBox(docLink.ActiveView);
            Outline ol = new Outline(box.Min-xyz,box.Max-xyz);
            FilteredElementCollector coll = new FilteredElementCollector(docLink);
            BoundingBoxIntersectsFilter filter = new BoundingBoxIntersectsFilter(ol);
            IList<Element> eles = coll.OfClass(typeof(Floor)).WherePasses(filter).ToElements();
            foreach (Element ee in eles)
            {
                Floor w = ee as Floor;
                if (w != null)
                {
                    floors.Add(w);
                }
            }
            return floors;


        }

        /// <summary>
        /// Two-argument overload with no offset; it runs the same unshifted search as FindDuctWall.
        /// </summary>
        public static List<Wall> FindDuctWallLink(Document doc, Duct duct)
        {
            List<Wall> walls = new List<Wall>();
            BoundingBoxXYZ box = duct.get_BoundingBox(doc.ActiveView);
            Outline ol = new Outline(box.Min, box.Max);
            FilteredElementCollector coll = new FilteredElementCollector(doc);
            BoundingBoxIntersectsFilter filter = new BoundingBoxIntersectsFilter(ol);
            IList<Element> eles = coll.OfClass(typeof(Wall)).WherePasses(filter).ToElements();
            foreach (Element ee in eles)
            {
                Wall w = ee as Wall;
                if (w != null)
                {
                    walls.Add(w);
                }
            }
            return walls;


        }
        /// <summary>
        /// Candidate walls limited to those whose Id appears in listWall; a repeated entry in
        /// listWall repeats the wall in the result.
        /// </summary>
        public static List<Wall> FindDuctWall(Document doc, Duct duct, List<Wall> listWall)
        {
            List<Wall> walls = new List<Wall>();
            BoundingBoxXYZ box = duct.get_BoundingBox(doc.ActiveView);
            Outline ol = new Outline(box.Min, box.Max);
            FilteredElementCollector coll = new FilteredElementCollector(doc);
            BoundingBoxIntersectsFilter filter = new BoundingBoxIntersectsFilter(ol);
            IList<Element> eles = coll.OfClass(typeof(Wall)).WherePasses(filter).ToElements();
            foreach (Element ee in eles)
            {
                Wall w = ee as Wall;
                if (w != null)
                {
                    foreach (Wall li in listWall)
                    {
                        if (w.Id == li.Id)
                        {
                            walls.Add(w);
                        }
                    }
                }
            }
            return walls;


        }

        /// <summary>
        /// Candidate floors limited to those whose Id appears in listFloor, with duplicates
        /// following listFloor.
        /// </summary>
        public static List<Floor> FindDuctFloor(Document doc, Duct duct, List<Floor> listFloor)
        {
            List<Floor> floors = new List<Floor>();
            BoundingBoxXYZ box = duct.get_BoundingBox(doc.ActiveView);
            Outline ol = new Outline(box.Min, box.Max);
            FilteredElementCollector coll = new FilteredElementCollector(doc);
            BoundingBoxIntersectsFilter filter = new BoundingBoxIntersectsFilter(ol);
            IList<Element> eles = coll.OfClass(typeof(Floor)).WherePasses(filter).ToElements();
            foreach (Element ee in eles)
            {
                Floor w = ee as Floor;
                if (w != null)
                {
                    foreach (Floor li in listFloor)
                    {
                        if (w.Id == li.Id)
                        {
                            floors.Add(w);
                        }
                    }
                }
            }
            return floors;


        }
        /// <summary>
        /// Cuts a rectangular wall opening around the point where the duct axis meets the wall
        /// face, from two diagonal corners. It needs an outer Transaction, and any failure,
        /// including a null hit point, rolls back and returns Failed.
        /// </summary>
        public static Result LeanOpen(Document doc, Wall wall, Duct duct, double dWidth, double dHeigh)
        {
            SubTransaction tx = new SubTransaction(doc);
            tx.Start();
            try
            {
                Face faceWall = GetWallFace(wall);
                Curve ductCurve = FindDuctCurve(duct);
                double ductHeigh = GetDuctHeight(duct);
                XYZ xyzInter = FindFaceCurve(faceWall, ductCurve);
                XYZ wallVector = FindWallVector(wall);
                // The upper corner sits dHeigh/2 mm above the hit and dWidth/2 mm along the wall's
                // direction.
                XYZ left = xyzInter + new XYZ(0, 0, 1) * dHeigh / 2 / 304.8;
                left += wallVector.Normalize() * dWidth / 2 / 304.8;

                XYZ right = xyzInter + new XYZ(0, 0, -1) * ductHeigh / 2 / 304.8;
                right -= wallVector.Normalize() * dWidth / 2 / 304.8;
                // NewOpening with two points makes a rectangular wall opening whose opposite
                // corners are those points.
                doc.Create.NewOpening(wall, left, right);
                tx.Commit();
                return Result.Succeeded;
            }
            catch
            {
                tx.RollBack();
                return Result.Failed;
            }

        }

        /// <summary>
        /// Rectangle centred on the hit: dWidth 400 and dHeigh 200 put the corners ±200 mm (≈0.656
        /// ft) along the wall and ±100 mm (≈0.328 ft) vertically. A null hit throws, which rolls
        /// back and returns Failed.
        /// </summary>
        public static Result CenterOpen(Document doc, Wall wall, Duct duct, double dWidth, double dHeigh)
        {

            SubTransaction tx = new SubTransaction(doc);
            tx.Start();
            try
            {
                Face faceWall = GetWallFace(wall);
                Curve ductCurve = FindDuctCurve(duct);

                XYZ xyzInter = FindFaceCurve(faceWall, ductCurve);
                XYZ wallVector = FindWallVector(wall);
                XYZ left = xyzInter + new XYZ(0, 0, 1) * dHeigh / 2 / 304.8;
                left += wallVector.Normalize() * dWidth / 2 / 304.8;

                XYZ right = xyzInter + new XYZ(0, 0, -1) * dHeigh / 2 / 304.8;
                right -= wallVector.Normalize() * dWidth / 2 / 304.8;
                doc.Create.NewOpening(wall, left, right);
                tx.Commit();
                return Result.Succeeded;
            }
            catch
            {
                tx.RollBack();
                return Result.Failed;
            }

        }

        /// <summary>
        /// Rectangular wall opening sized from the duct's own width and height plus a separate
        /// margin on each side, all in mm.
        /// </summary>
        public static Result Dis4Open(Document doc, Wall wall, Duct duct, int iUp, int iDown, int iLeft, int iRight)
        {
            SubTransaction tx = new SubTransaction(doc);
            tx.Start();
            try
            {
                Face faceWall = GetWallFace(wall);
                Curve ductCurve = FindDuctCurve(duct);

                XYZ xyzInter = FindFaceCurve(faceWall, ductCurve);
                XYZ wallVector = FindWallVector(wall);
                double ductWidth = GetDuctWidth(duct);
                double ductHeight = GetDuctHeight(duct);
                // The top-left corner goes up by height/2+iUp and toward the wall's start by
                // width/2+iLeft. For a 400×200 duct with iUp 50 and iLeft 100 that is 150 mm up
                // and 300 mm back.
                XYZ left = xyzInter + new XYZ(0, 0, 1) * (ductHeight / 2 + iUp) / 304.8;
                left -= wallVector.Normalize() * (ductWidth / 2 + iLeft) / 304.8;

                // The bottom-right corner goes down by height/2+iDown and toward the wall's end by
                // width/2+iRight, since FindWallVector points from the start to the end of the
                // wall.
                XYZ right = xyzInter + new XYZ(0, 0, -1) * (ductHeight / 2 + iDown) / 304.8;
                right += wallVector.Normalize() * (ductWidth / 2 + iRight) / 304.8;
                doc.Create.NewOpening(wall, left, right);
                tx.Commit();
                return Result.Succeeded;
            }
            catch
            {
                tx.RollBack();
                return Result.Failed;
            }

        }

        /// <summary>
        /// The rectangle's axes come from the floor hits of the duct's long edges. x01 and x12
        /// are the two sides that meet at the first hit, with x01 the side whose length is closer
        /// to the duct width. Each side is extended by iLeft and iUp. Fewer than four edge hits
        /// make ElementAt throw, and the method returns Failed.
        /// </summary>
        public static Result Dis4FloorOpen(ExternalCommandData cmdData,Floor floor, Duct duct, int iUp, int iDown, int iLeft, int iRight)
        {
            // The geometry factory and the document both come from cmdData, so the opening is cut
            // in the active document; a SubTransaction requires an outer Transaction.
            Autodesk.Revit.Creation.Application appCreate = cmdData.Application.Application.Create;
            Document doc = cmdData.Application.ActiveUIDocument.Document;
            SubTransaction tx = new SubTransaction(doc);
            tx.Start();
            try
            {
                // The bottom face of the floor is the surface the duct axis and the duct's long
                // edges are intersected with.
                Face faceFloor = FindFloorFace(floor);
                Curve ductCurve = FindDuctCurve(duct);

                XYZ xyzInter = FindFaceCurve(faceFloor, ductCurve);
                double ductWidth = GetDuctWidth(duct);
                double ductHeight = GetDuctHeight(duct);
                ductWidth = ductWidth / 2 + iLeft;//左右各扩展iLeft毫米
                ductHeight = ductHeight / 2 + iUp;//上下各扩展iUp毫米

                // FindDuctEdge returns the duct edges parallel to its axis. An edge that misses
                // the face adds null here, and the later subtraction throws, giving Failed.
                List<Curve> curves = FindDuctEdge(duct);
                List<XYZ> pts = new List<XYZ>();
                // 循环四条边找交点
                foreach (Curve c in curves)
                {
                    pts.Add(FindFaceCurve(faceFloor, c));
                }
                XYZ x0 = pts.ElementAt(0) - xyzInter;
                XYZ x1 = pts.ElementAt(1) - xyzInter;
                XYZ x2 = pts.ElementAt(2) - xyzInter;
                XYZ x3 = pts.ElementAt(3) - xyzInter;

                // The hit farthest from the first one is its diagonal; the other two give the sides.
                int iDiag = 1;
                // Example: hits at distances 0.66, 0.93 and 0.33 ft from hit 0 make index 2 the
                // diagonal.
                for (int i = 2; i < 4; i++)
                {
                    if (pts.ElementAt(i).DistanceTo(pts.ElementAt(0)) > pts.ElementAt(iDiag).DistanceTo(pts.ElementAt(0)))
                    {
                        iDiag = i;
                    }
                }
                // Indices 1, 2 and 3 sum to 6, so the remaining side index is 6 minus the other
                // two. With iDiag 2, iSideA is 1 and iSideB is 3.
                int iSideA = iDiag == 1 ? 2 : 1;
                int iSideB = 6 - iDiag - iSideA;
                XYZ x01 = pts.ElementAt(0) - pts.ElementAt(iSideA);
                XYZ x12 = pts.ElementAt(iSideB) - pts.ElementAt(0);
                // Width in feet for the comparison: a 400 mm duct gives 1.312 ft, so a side of
                // 1.31 ft beats one of 0.66 ft.
                double dWidthFeet = GetDuctWidth(duct) / 304.8;
                if (Math.Abs(x12.GetLength() - dWidthFeet) < Math.Abs(x01.GetLength() - dWidthFeet))
                {
                    XYZ xSwap = x01;
                    x01 = x12;
                    x12 = xSwap;
                }
                XYZ x23 = pts.ElementAt(2) - pts.ElementAt(3);
                XYZ x30 = pts.ElementAt(3) - pts.ElementAt(0);

                // Corners are the hit plus or minus the half-width-plus-margin along x01 and the
                // half-height-plus-margin along x12. A 400 mm width with iLeft 50 gives 250 mm,
                // about 0.82 ft, each way.
                XYZ pt1 = xyzInter + x01.Normalize() * ductWidth / 304.8 + x12.Normalize() * ductHeight/ 304.8;
                XYZ pt2 = xyzInter + x01.Normalize() * ductWidth / 304.8 - x12.Normalize() * ductHeight / 304.8;
                XYZ pt3 = xyzInter - x01.Normalize() * ductWidth / 304.8 - x12.Normalize() * ductHeight / 304.8;
                XYZ pt4 = xyzInter - x01.Normalize() * ductWidth / 304.8 + x12.Normalize() * ductHeight / 304.8;

                // Four bounded lines join the corners in order into a closed rectangle for the
                // floor opening profile.
                Curve curve1 = appCreate.NewLine(pt1, pt2, true);
                Curve curve2 = appCreate.NewLine(pt2, pt3, true);
                Curve curve3 = appCreate.NewLine(pt3, pt4, true);
                Curve curve4 = appCreate.NewLine(pt4, pt1, true);
                CurveArray curves1 = appCreate.NewCurveArray();
                curves1.Append(curve1);
                curves1.Append(curve2);
                curves1.Append(curve3);
                curves1.Append(curve4);
                doc.Create.NewOpening(floor, curves1, true);

                tx.Commit();

                return Result.Succeeded;
            }
            catch
            {
                tx.RollBack();
                return Result.Failed;
            }

        }

        public static Result Dis4FloorOpen(ExternalCommandData cmdData, Floor floor, Duct duct, int iUp, int iDown, int iLeft, int iRight,ref int iCount)
        {
            Autodesk.Revit.Creation.Application appCreate = cmdData.Application.Application.Create;


            // Same inputs and sizing as the other Dis4FloorOpen, plus a success counter.
            Document doc = cmdData.Application.ActiveUIDocument.Document;
            SubTransaction tx = new SubTransaction(doc);
            tx.Start();
            try
            {
                Face faceFloor = FindFloorFace(floor);
                Curve ductCurve = FindDuctCurve(duct);

                XYZ xyzInter = FindFaceCurve(faceFloor, ductCurve);
                double ductWidth = GetDuctWidth(duct);
                double ductHeight = GetDuctHeight(duct);
                ductWidth = ductWidth / 2 + iLeft;//左右各扩展iLeft毫米
                ductHeight = ductHeight / 2 + iUp;//上下各扩展iUp毫米

                List<Curve> curves = FindDuctEdge(duct);
                List<XYZ> pts = new List<XYZ>();
                // 循环四条边找交点
                foreach (Curve c in curves)
                {
                    pts.Add(FindFaceCurve(faceFloor, c));
                }
                XYZ x0 = pts.ElementAt(0) - xyzInter;
                XYZ x1 = pts.ElementAt(1) - xyzInter;
                XYZ x2 = pts.ElementAt(2) - xyzInter;
                XYZ x3 = pts.ElementAt(3) - xyzInter;

                // Here the sides are taken straight from consecutive hits, 0 to 1 for the width
                // axis and 1 to 2 for the height axis, in the order FindDuctEdge returned the
                // edges.
                XYZ x01 = pts.ElementAt(0) - pts.ElementAt(1);
                XYZ x12 = pts.ElementAt(1) - pts.ElementAt(2);
                XYZ x23 = pts.ElementAt(2) - pts.ElementAt(3);
                XYZ x30 = pts.ElementAt(3) - pts.ElementAt(0);

                XYZ pt1 = xyzInter + x01.Normalize() * ductWidth / 304.8 + x12.Normalize() * ductHeight / 304.8;
                XYZ pt2 = xyzInter + x01.Normalize() * ductWidth / 304.8 - x12.Normalize() * ductHeight / 304.8;
                XYZ pt3 = xyzInter - x01.Normalize() * ductWidth / 304.8 - x12.Normalize() * ductHeight / 304.8;
                XYZ pt4 = xyzInter - x01.Normalize() * ductWidth / 304.8 + x12.Normalize() * ductHeight / 304.8;
              
                Curve curve1 = appCreate.NewLine(pt1, pt2, true);
                Curve curve2 = appCreate.NewLine(pt2, pt3, true);
                Curve curve3 = appCreate.NewLine(pt3, pt4, true);
                Curve curve4 = appCreate.NewLine(pt4, pt1, true);
                CurveArray curves1 = appCreate.NewCurveArray();
                curves1.Append(curve1);
                curves1.Append(curve2);
                curves1.Append(curve3);
                curves1.Append(curve4);
                doc.Create.NewOpening(floor, curves1, true);
                // iCount rises only when the opening was created and before commit; failures leave
                // it unchanged.
                iCount++;

                tx.Commit();

                return Result.Succeeded;
            }
            catch
            {
                tx.RollBack();
                return Result.Failed;
            }

        }


        /// <summary>
        /// Collects the straight edges of the duct solid that run parallel or antiparallel to the
        /// duct's location line; for a straight rectangular duct these are its long corner edges.
        /// </summary>
        public static List<Curve> FindDuctEdge(Duct duct)
        {
            List<Curve> edges = new List<Curve>();
            Curve ductCenterCurve = FindDuctCurve(duct);
            Line ductCenterLine = GetDuctLine(duct);
            // Only the direction of the location line matters here; its length does not.
            XYZ vecEdge = ductCenterLine.get_EndPoint(0) - ductCenterLine.get_EndPoint(1);
            Options opt = new Options();
            opt.ComputeReferences = true;
            GeometryElement ge = duct.get_Geometry(opt);
            foreach (GeometryObject go in Assist.RevitVersionFuncs.GetGeometryObjectArray(ge))
            {
                Solid geomSolid = go as Solid;
                if (geomSolid != null)
                {
                    if (geomSolid.Edges.Size > 0)
                    {
                        foreach (Edge ssFace in geomSolid.Edges)
                        {
                            if (ssFace != null)
                            {
                                Curve currentCurve = ssFace.AsCurve();
                                // Every edge must be a line: a curved edge makes the cast null,
                                // and the end-point call then throws out of the method.
                                Line currentLine = currentCurve as Line;
                                XYZ vecCurrent = currentLine.get_EndPoint(0) - currentLine.get_EndPoint(1);

                                // AngleTo returns 0 to pi, so edges within 0.001 rad of 0 or of pi
                                // both count as parallel; reversed edges are kept.
                                double dAngle = vecCurrent.AngleTo(vecEdge);
                                if (dAngle < 0.001)
                                {
                                    edges.Add(currentCurve);
                                }
                                else if (3.1415926 - dAngle < 0.001)
                                {
                                    edges.Add(currentCurve);
                                }
                            }

                        }
                    }
                }
            }
            return edges;
        }
        /// <summary>
        /// Bounded line between the end points of the tray's location curve.
        /// </summary>
        public static Line FindCableLine(CableTray cable)
        {
            LocationCurve lc = cable.Location as LocationCurve;
            return Line.get_Bound(lc.Curve.get_EndPoint(0), lc.Curve.get_EndPoint(1));

        }
        /// <summary>
        /// Cable tray version of FindDuctEdge: straight solid edges within 0.001 rad of parallel or
        /// antiparallel to the tray's location line.
        /// </summary>
        public static List<Curve> FindCableEdge(CableTray cable)
        {
            List<Curve> edges = new List<Curve>();
            Line cableCenterLine = FindCableLine(cable);
            XYZ vecEdge = cableCenterLine.get_EndPoint(0) - cableCenterLine.get_EndPoint(1);
            Options opt = new Options();
            opt.ComputeReferences = true;
            GeometryElement ge = cable.get_Geometry(opt);
            foreach (GeometryObject go in Assist.RevitVersionFuncs.GetGeometryObjectArray(ge))
            {
                Solid geomSolid = go as Solid;
                if (geomSolid != null)
                {
                    if (geomSolid.Edges.Size > 0)
                    {
                        foreach (Edge ssFace in geomSolid.Edges)
                        {
                            if (ssFace != null)
                            {
                                Curve currentCurve = ssFace.AsCurve();
                                Line currentLine = currentCurve as Line;
                                XYZ vecCurrent = currentLine.get_EndPoint(0) - currentLine.get_EndPoint(1);

                                double dAngle = vecCurrent.AngleTo(vecEdge);
                                if (dAngle < 0.001)
                                {
                                    edges.Add(currentCurve);
                                }
                                else if (3.1415926 - dAngle < 0.001)
                                {
                                    edges.Add(currentCurve);
                                }
                            }

                        }
                    }
                }
            }
            return edges;
        }
        /// <summary>
        /// Same rectangle as the seven-argument Dis4Open, and it adds one to iCount when the
        /// opening is made.
        /// </summary>
        public static Result Dis4Open(Document doc, Wall wall, Duct duct, int iUp, int iDown, int iLeft, int iRight,ref int iCount)
        {
            SubTransaction tx = new SubTransaction(doc);
            tx.Start();
            try
            {
                Face faceWall = GetWallFace(wall);
                Curve ductCurve = FindDuctCurve(duct);

                XYZ xyzInter = FindFaceCurve(faceWall, ductCurve);
                XYZ wallVector = FindWallVector(wall);
                double ductWidth = GetDuctWidth(duct);
                double ductHeight = GetDuctHeight(duct);
                XYZ left = xyzInter + new XYZ(0, 0, 1) * (ductHeight / 2 + iUp) / 304.8;
                left -= wallVector.Normalize() * (ductWidth / 2 + iLeft) / 304.8;

                XYZ right = xyzInter + new XYZ(0, 0, -1) * (ductHeight / 2 + iDown) / 304.8;
                right += wallVector.Normalize() * (ductWidth / 2 + iRight) / 304.8;
                doc.Create.NewOpening(wall, left, right);
                iCount = iCount+ 1;
                tx.Commit();
                return Result.Succeeded;
            }
            catch
            {
                tx.RollBack();
                return Result.Failed;
            }

        }

        /// <summary>
        /// Computes the same two corners as Dis4Open but records them instead of cutting. A
        /// RectOpening element with WallId and PT1/PT2 children is appended to xmlEl, with
        /// coordinates in feet relative to origin.
        /// </summary>
        public static Result Dis4OpenInfo(Document doc, Wall wall, Duct duct, int iUp, int iDown, int iLeft, int iRight,XmlElement xmlEl,XmlDocument xmlDoc,XYZ origin)
        {
            SubTransaction tx = new SubTransaction(doc);
            tx.Start();
            try
            {
                Face faceWall = GetWallFace(wall);
                Curve ductCurve = FindDuctCurve(duct);

                XYZ xyzInter = FindFaceCurve(faceWall, ductCurve);
                // Two modal dialogs, the hit point and then wall vector, width and height, appear
                // before anything is written.
                TaskDialog.Show("xyz",xyzInter.ToString());
                XYZ wallVector = FindWallVector(wall);
                double ductWidth = GetDuctWidth(duct);
                double ductHeight = GetDuctHeight(duct);
                TaskDialog.Show("info", wallVector.ToString()+","+ductWidth+","+ductHeight);
                XYZ left = xyzInter + new XYZ(0, 0, 1) * (ductHeight / 2 + iUp) / 304.8;
                left -= wallVector.Normalize() * (ductWidth / 2 + iLeft) / 304.8;
                // Subtracting origin from both corners makes the exported points relative: a
                // corner at (5,2,3) with origin (1,1,0) is written as (4,1,3).
                left -= origin;
                XYZ right = xyzInter + new XYZ(0, 0, -1) * (ductHeight / 2 + iDown) / 304.8;
                right += wallVector.Normalize() * (ductWidth / 2 + iRight) / 304.8;
                right -= origin;
                // Coordinates are stored in feet using current-culture number formatting.
                XmlElement xmlOpening = xmlDoc.CreateElement("RectOpening");
                xmlOpening.SetAttribute("WallId", wall.Id.IntegerValue.ToString());
                XmlElement xmlPT1 = xmlDoc.CreateElement("PT1");
                xmlPT1.SetAttribute("X", left.X.ToString());
                xmlPT1.SetAttribute("Y", left.Y.ToString());
                xmlPT1.SetAttribute("Z", left.Z.ToString());
                xmlOpening.AppendChild(xmlPT1);
                XmlElement xmlPT2 = xmlDoc.CreateElement("PT2");
                xmlPT2.SetAttribute("X", right.X.ToString());
                xmlPT2.SetAttribute("Y", right.Y.ToString());
                xmlPT2.SetAttribute("Z",right.Z.ToString());
                xmlOpening.AppendChild(xmlPT2);
                xmlEl.AppendChild(xmlOpening);
                tx.Commit();
                return Result.Succeeded;
            }
            catch
            {
                tx.RollBack();
                return Result.Failed;
            }

        }

        /// <summary>
        /// Builds a line through the first two connector origins and makes it unbounded. The duct
        /// hit is then found even where the duct segment itself stops before the face, unlike the
        /// bounded pipe and cable tray curves.
        /// </summary>
        public static Curve FindDuctCurve(Duct duct)
        {
            IList<XYZ> pts = new List<XYZ>();

            ConnectorSetIterator csi = duct.ConnectorManager.Connectors.ForwardIterator();

            while (csi.MoveNext())
            {
                Connector conn = csi.Current as Connector;
                pts.Add(conn.Origin);
            }
            Curve c = Line.get_Bound(pts.ElementAt(0), pts.ElementAt(1));
            // MakeUnbound changes c itself into an infinite line along the same direction.
            c.MakeUnbound();
            return c;
        }
        /// <summary>
        /// Bounded line between the end points of the duct's location curve.
        /// </summary>
        public static Line GetDuctLine(Duct duct)
        {
            LocationCurve lc = duct.Location as LocationCurve;
            return Line.get_Bound(lc.Curve.get_EndPoint(0), lc.Curve.get_EndPoint(1));
        }
        /// <summary>
        /// Direction from the wall's start to its end, not normalized; its length equals the
        /// distance between the end points, and for a curved wall it is the chord. Callers
        /// normalize before scaling.
        /// </summary>
        public static XYZ FindWallVector(Wall wall)
        {
            LocationCurve lc = wall.Location as LocationCurve;
            return lc.Curve.get_EndPoint(1) - lc.Curve.get_EndPoint(0);
        }

        /// <summary>
        /// Keeps ducts with at least one End connector of round profile, each added once.
        /// </summary>
        public static List<Duct> FindRoundDuct(Document doc)
        {
            List<Duct> result = new List<Duct>();
            FilteredElementCollector fec = new FilteredElementCollector(doc);
            fec.OfClass(typeof(Duct)).OfCategory(BuiltInCategory.OST_DuctCurves);

            foreach (Element ee in fec)
            {
                Duct duct = ee as Duct;
                foreach (Connector conn in duct.ConnectorManager.Connectors)
                {
                    if (conn.ConnectorType == Autodesk.Revit.DB.ConnectorType.End && conn.Shape == ConnectorProfileType.Round)
                    {
                        result.Add(duct);
                        break;
                    }
                }

            }
            return result;
        }
        /// <summary>
        /// Round-duct diameter in mm from the internal value; a duct without the diameter
        /// parameter, such as a rectangular one, gives 0.
        /// </summary>
        public static double GetDuctSpec(Duct duct)
        {
            double dResult = 0;
            Parameter para = duct.get_Parameter(BuiltInParameter.RBS_CURVE_DIAMETER_PARAM);
            if (para != null)
            {
                dResult = Assist.AssistFunc.feetToMM(para.AsDouble());
            }
            return dResult;
        }
        /// <summary>
        /// Pipe diameter converted from feet to mm using the internal value, not the display string
        /// used by CountGetPipeSpec.
        /// </summary>
        public static double GetPipeSpec(Pipe pipe)
        {
            double dResult = 0;
            Parameter para = pipe.get_Parameter(BuiltInParameter.RBS_PIPE_DIAMETER_PARAM);

            dResult = Assist.AssistFunc.feetToMM(para.AsDouble());



            return dResult;
        }

        /// <summary>
        /// Distinct round-duct diameters in mm, compared by exact double equality, in collector
        /// order.
        /// </summary>
        public static List<double> FindDuctDiameter(Document doc)
        {
            List<Duct> ducts = FindRoundDuct(doc);
            List<double> result = new List<double>();

            foreach (Duct duct in ducts)
            {
                double dSpec = GetDuctSpec(duct);
                if (!result.Contains(dSpec))
                {
                    result.Add(dSpec);
                }
            }
            return result;
        }
        /// <summary>
        /// Places fs hosted on wall at the duct-axis hit, lowered by strDiff mm. Because the duct
        /// line is unbounded, the hit can lie beyond the duct's end.
        /// </summary>
        public static Result DuctBottomOpen(Document doc, Wall wall, Duct duct, string strDiff, FamilySymbol fs)
        {
            SubTransaction tx = new SubTransaction(doc);
            tx.Start();
            try
            {
                Face faceWall = GetWallFace(wall);
                Curve ductCurve = FindDuctCurve(duct);

                XYZ xyzInter = FindFaceCurve(faceWall, ductCurve);

                if (xyzInter == null)
                {
                    // 两者未相交
                    tx.RollBack();
                    return Result.Cancelled;

                }
                else
                {
                    // strDiff "25" lowers the point by 25/304.8 ≈ 0.082 ft; a non-integer string
                    // throws and ends as Failed with a dialog.
                    xyzInter = xyzInter + new XYZ(0, 0, -1) * int.Parse(strDiff) / 304.8;
                    doc.Create.NewFamilyInstance(xyzInter, fs, wall, StructuralType.NonStructural);
                    tx.Commit();
                    return Result.Succeeded;

                }


            }
            catch (Exception ex)
            {

                TaskDialog.Show("ex", ex.ToString());
                tx.RollBack();
                return Result.Failed;
            }
        }

        /// <summary>
        /// Export form of DuctBottomOpen: no instance is placed. A RoundOpening element with
        /// WallId, Dis and an XYZ child relative to origin is appended to xmlEl.
        /// </summary>
        public static Result DuctBottomOpenInfo(Document doc, Wall wall, Duct duct, string strDiff,XmlElement xmlEl,XmlDocument xmlDoc,XYZ origin,int iDis)
        {
            SubTransaction tx = new SubTransaction(doc);
            tx.Start();
            try
            {
                Face faceWall = GetWallFace(wall);
                Curve ductCurve = FindDuctCurve(duct);

                XYZ xyzInter = FindFaceCurve(faceWall, ductCurve);

                if (xyzInter == null)
                {
                    // 两者未相交
                    tx.RollBack();
                    return Result.Cancelled;

                }
                else
                {
                    xyzInter = xyzInter + new XYZ(0, 0, -1) * int.Parse(strDiff) / 304.8;
                    // The lowered point is made relative to origin before being written in feet.
                    xyzInter -= origin;
                    XmlElement xmlOpening = xmlDoc.CreateElement("RoundOpening");
                    xmlOpening.SetAttribute("WallId", wall.Id.IntegerValue.ToString());
                    xmlOpening.SetAttribute("Dis", iDis.ToString());
                    XmlElement xmlpt = xmlDoc.CreateElement("XYZ");
                    xmlpt.SetAttribute("X", xyzInter.X.ToString());
                    xmlpt.SetAttribute("Y", xyzInter.Y.ToString());
                    xmlpt.SetAttribute("Z", xyzInter.Z.ToString());
                    xmlOpening.AppendChild(xmlpt);
                    xmlEl.AppendChild(xmlOpening);
                    tx.Commit();
                    return Result.Succeeded;

                }


            }
            catch (Exception ex)
            {

                TaskDialog.Show("ex", ex.ToString());
                tx.RollBack();
                return Result.Failed;
            }
        }

        /// <summary>
        /// Cable tray width in mm; there is no catch here, so a missing parameter throws to the
        /// caller.
        /// </summary>
        public static double GetCableTrayWidth(CableTray cableTray)
        {
            double dResult = 0;
            Parameter para = cableTray.get_Parameter(BuiltInParameter.RBS_CABLETRAY_WIDTH_PARAM);
            dResult = Assist.AssistFunc.feetToMM(para.AsDouble());
            return dResult;
        }
        /// <summary>
        /// Cable tray height in mm from the internal value.
        /// </summary>
        public static double GetCableTrayHeight(CableTray cableTray)
        {
            double dResult = 0;
            Parameter para = cableTray.get_Parameter(BuiltInParameter.RBS_CABLETRAY_HEIGHT_PARAM);
            dResult = Assist.AssistFunc.feetToMM(para.AsDouble());
            return dResult;
        }
        /// <summary>
        /// Every CableTray in the cable tray category.
        /// </summary>
        public static List<CableTray> FindAllCableTray(Document doc)
        {
            List<CableTray> result = new List<CableTray>();
            FilteredElementCollector fec = new FilteredElementCollector(doc);
            fec.OfClass(typeof(CableTray)).OfCategory(BuiltInCategory.OST_CableTray);

            foreach (Element ee in fec)
            {
                CableTray tray = ee as CableTray;
                if (tray != null)
                {
                    result.Add(tray);
                }
            }
            return result;
        }
        /// <summary>
        /// Trays whose bounding-box candidate walls include wall, each added once.
        /// </summary>
        public static List<CableTray> FindWallCableTray(Document doc, Wall wall)
        {
            List<CableTray> cables = new List<CableTray>();
            List<CableTray> theCables = FindAllCableTray(doc);
            foreach (CableTray cable in theCables)
            {
                List<Wall> walls = FindCableTrayWall(doc, cable);
                foreach (Wall currentWall in walls)
                {
                    if (wall.Id == currentWall.Id)
                    {
                        cables.Add(cable);
                        break;
                    }
                }
            }
            return cables;
        }

        /// <summary>
        /// Trays whose bounding-box candidate floors include floor.
        /// </summary>
        public static List<CableTray> FindFloorCableTray(Document doc, Floor floor)
        {
            List<CableTray> cables = new List<CableTray>();
            List<CableTray> theCables = FindAllCableTray(doc);
            foreach (CableTray cable in theCables)
            {
                List<Floor> floors = FindCableTrayFloor(doc, cable);
                foreach (Floor currentFloor in floors)
                {
                    if (floor.Id == currentFloor.Id)
                    {
                        cables.Add(cable);
                        break;
                    }
                }
            }
            return cables;
        }
        /// <summary>
        /// Walls whose bounding boxes overlap the tray's active-view bounding box.
        /// </summary>
        public static List<Wall> FindCableTrayWall(Document doc, CableTray cableTray)
        {
            List<Wall> walls = new List<Wall>();
            BoundingBoxXYZ box = cableTray.get_BoundingBox(doc.ActiveView);
            Outline ol = new Outline(box.Min, box.Max);
            FilteredElementCollector coll = new FilteredElementCollector(doc);
            BoundingBoxIntersectsFilter filter = new BoundingBoxIntersectsFilter(ol);
            IList<Element> eles = coll.OfClass(typeof(Wall)).WherePasses(filter).ToElements();
            foreach (Element ee in eles)
            {
                Wall w = ee as Wall;
                if (w != null)
                {
                    walls.Add(w);
                }
            }
            return walls;


        }

        /// <summary>
        /// Floors whose bounding boxes overlap the tray's active-view bounding box.
        /// </summary>
        public static List<Floor> FindCableTrayFloor(Document doc, CableTray cableTray)
        {
            List<Floor> floors = new List<Floor>();
            BoundingBoxXYZ box = cableTray.get_BoundingBox(doc.ActiveView);
            Outline ol = new Outline(box.Min, box.Max);
            FilteredElementCollector coll = new FilteredElementCollector(doc);
            BoundingBoxIntersectsFilter filter = new BoundingBoxIntersectsFilter(ol);
            IList<Element> eles = coll.OfClass(typeof(Floor)).WherePasses(filter).ToElements();
            foreach (Element ee in eles)
            {
                Floor w = ee as Floor;
                if (w != null)
                {
                    floors.Add(w);
                }
            }
            return floors;


        }
        /// <summary>
        /// Tray candidate walls after shifting the tray's box by minus xyz; both the box and the
        /// search use doc.
        /// </summary>
        public static List<Wall> FindCableTrayWallLink(Document doc, CableTray cableTray, XYZ xyz)
        {
            List<Wall> walls = new List<Wall>();
            BoundingBoxXYZ box = cableTray.get_BoundingBox(doc.ActiveView);
            Outline ol = new Outline(box.Min - xyz, box.Max - xyz);
            FilteredElementCollector coll = new FilteredElementCollector(doc);
            BoundingBoxIntersectsFilter filter = new BoundingBoxIntersectsFilter(ol);
            IList<Element> eles = coll.OfClass(typeof(Wall)).WherePasses(filter).ToElements();
            foreach (Element ee in eles)
            {
                Wall w = ee as Wall;
                if (w != null)
                {
                    walls.Add(w);
                }
            }
            return walls;


        }

        /// <summary>
        /// Tray candidate floors after shifting the box by minus xyz.
        /// </summary>
        public static List<Floor> FindCableTrayFloorLink(Document doc, CableTray cableTray, XYZ xyz)
        {
            List<Floor> floors = new List<Floor>();
            BoundingBoxXYZ box = cableTray.get_BoundingBox(doc.ActiveView);
            Outline ol = new Outline(box.Min-xyz,box.Max-xyz);
            FilteredElementCollector coll = new FilteredElementCollector(doc);
            BoundingBoxIntersectsFilter filter = new BoundingBoxIntersectsFilter(ol);
            IList<Element> eles = coll.OfClass(typeof(Floor)).WherePasses(filter).ToElements();
            foreach (Element ee in eles)
            {
                Floor w = ee as Floor;
                if (w != null)
                {
                    floors.Add(w);
                }
            }
            return floors;


        }
        /// <summary>
        /// Tray candidate walls limited to Ids in listWall, with duplicates following listWall.
        /// </summary>
        public static List<Wall> FindCableTrayWall(Document doc, CableTray cableTray, List<Wall> listWall)
        {
            List<Wall> walls = new List<Wall>();
            BoundingBoxXYZ box = cableTray.get_BoundingBox(doc.ActiveView);
            Outline ol = new Outline(box.Min, box.Max);
            FilteredElementCollector coll = new FilteredElementCollector(doc);
            BoundingBoxIntersectsFilter filter = new BoundingBoxIntersectsFilter(ol);
            IList<Element> eles = coll.OfClass(typeof(Wall)).WherePasses(filter).ToElements();
            foreach (Element ee in eles)
            {
                Wall w = ee as Wall;
                if (w != null)
                {
                    foreach (Wall li in listWall)
                    {
                        if (w.Id == li.Id)
                        {
                            walls.Add(w);
                        }

                    }

                }
            }
            return walls;


        }

        /// <summary>
        /// Tray candidate floors limited to Ids in listFloor.
        /// </summary>
        public static List<Floor> FindCableTrayFloor(Document doc, CableTray cableTray, List<Floor> listFloor)
        {
            List<Floor> floors = new List<Floor>();
            BoundingBoxXYZ box = cableTray.get_BoundingBox(doc.ActiveView);
            Outline ol = new Outline(box.Min, box.Max);
            FilteredElementCollector coll = new FilteredElementCollector(doc);
            BoundingBoxIntersectsFilter filter = new BoundingBoxIntersectsFilter(ol);
            IList<Element> eles = coll.OfClass(typeof(Floor)).WherePasses(filter).ToElements();
            foreach (Element ee in eles)
            {
                Floor w = ee as Floor;
                if (w != null)
                {
                    foreach (Floor li in listFloor)
                    {
                        if (w.Id == li.Id)
                        {
                            floors.Add(w);
                        }
                    }
                }
            }
            return floors;


        }

        /// <summary>
        /// Bounded line through the first two connector origins, so the tray must physically reach
        /// the face for a hit; fewer than two connectors throws.
        /// </summary>
        public static Curve FindCableTrayCurve(CableTray cableTray)
        {
            IList<XYZ> pts = new List<XYZ>();

            ConnectorSetIterator csi = cableTray.ConnectorManager.Connectors.ForwardIterator();

            while (csi.MoveNext())
            {
                Connector conn = csi.Current as Connector;
                pts.Add(conn.Origin);
            }
            return Line.get_Bound(pts.ElementAt(0), pts.ElementAt(1));
        }
        /// <summary>
        /// Bounded line between the end points of the tray's location curve.
        /// </summary>
        public static Line FindCableTrayLine(CableTray cableTray)
        {
            LocationCurve lc = cableTray.Location as LocationCurve;
            return Line.get_Bound(lc.Curve.get_EndPoint(0), lc.Curve.get_EndPoint(1));

        }
        /// <summary>
        /// Rectangular wall opening around a cable tray, sized from the tray's width and height
        /// plus per-side margins in mm, exactly as Dis4Open does for ducts. A missed face throws
        /// and returns Failed.
        /// </summary>
        public static Result Dis4OpenCableTray(Document doc, Wall wall, CableTray cableTray, int iUp, int iDown, int iLeft, int iRight)
        {
            SubTransaction tx = new SubTransaction(doc);
            tx.Start();
            try
            {
                Face faceWall = GetWallFace(wall);
                Curve cableTrayCurve = FindCableTrayCurve(cableTray);

                XYZ xyzInter = FindFaceCurve(faceWall, cableTrayCurve);
                XYZ wallVector = FindWallVector(wall);
                double cableTrayWidth = GetCableTrayWidth(cableTray);
                double cableTrayHeight = GetCableTrayHeight(cableTray);
                // Example: a 300×100 tray with iUp 50 puts the top corner 100 mm (≈0.328 ft) above
                // the hit.
                XYZ left = xyzInter + new XYZ(0, 0, 1) * (cableTrayHeight / 2 + iUp) / 304.8;
                left -= wallVector.Normalize() * (cableTrayWidth / 2 + iLeft) / 304.8;

                XYZ right = xyzInter + new XYZ(0, 0, -1) * (cableTrayHeight / 2 + iDown) / 304.8;
                right += wallVector.Normalize() * (cableTrayWidth / 2 + iRight) / 304.8;
                doc.Create.NewOpening(wall, left, right);
                tx.Commit();
                return Result.Succeeded;
            }
            catch
            {
                tx.RollBack();
                return Result.Failed;
            }

        }
        /// <summary>
        /// Counting version of Dis4OpenCableTray; iCount rises by one only on success.
        /// </summary>
        public static Result Dis4OpenCableTray(Document doc, Wall wall, CableTray cableTray, int iUp, int iDown, int iLeft, int iRight,ref int iCount)
        {
            SubTransaction tx = new SubTransaction(doc);
            tx.Start();
            try
            {
                Face faceWall = GetWallFace(wall);
                Curve cableTrayCurve = FindCableTrayCurve(cableTray);

                XYZ xyzInter = FindFaceCurve(faceWall, cableTrayCurve);
                XYZ wallVector = FindWallVector(wall);
                double cableTrayWidth = GetCableTrayWidth(cableTray);
                double cableTrayHeight = GetCableTrayHeight(cableTray);
                XYZ left = xyzInter + new XYZ(0, 0, 1) * (cableTrayHeight / 2 + iUp) / 304.8;
                left -= wallVector.Normalize() * (cableTrayWidth / 2 + iLeft) / 304.8;

                XYZ right = xyzInter + new XYZ(0, 0, -1) * (cableTrayHeight / 2 + iDown) / 304.8;
                right += wallVector.Normalize() * (cableTrayWidth / 2 + iRight) / 304.8;
                doc.Create.NewOpening(wall, left, right);
                iCount = iCount+ 1;
                tx.Commit();
                return Result.Succeeded;
            }
            catch
            {
                tx.RollBack();
                return Result.Failed;
            }

        }
        /// <summary>
        /// Floor opening around a cable tray built from the four hits of the tray's long edges,
        /// using consecutive hits 0 to 1 and 1 to 2 as the width and height axes. It needs an outer
        /// Transaction, and fewer than four hits, or any miss, gives Failed.
        /// </summary>
        public static Result Dis4OpenCableTrayFloor(ExternalCommandData cmdData, Floor floor, CableTray cableTray, int iUp, int iDown, int iLeft, int iRight,ref int iCount)
        {
            Autodesk.Revit.Creation.Application appCreate = cmdData.Application.Application.Create;


            Document doc = cmdData.Application.ActiveUIDocument.Document;
            SubTransaction tx = new SubTransaction(doc);
            tx.Start();
            try
            {
                Face faceFloor = FindFloorFace(floor);
                Curve cableTrayCurve = FindCableTrayCurve(cableTray);

                XYZ xyzInter = FindFaceCurve(faceFloor, cableTrayCurve);
                double cableTrayWidth = GetCableTrayWidth(cableTray);
                double cableTrayHeight = GetCableTrayHeight(cableTray);
                cableTrayWidth = cableTrayWidth / 2 + iLeft;//左右各扩展iLeft毫米
                cableTrayHeight = cableTrayHeight / 2 + iUp;//上下各扩展iUp毫米

                List<Curve> curves = FindCableEdge(cableTray);
                List<XYZ> pts = new List<XYZ>();
                // 循环四条边找交点
                foreach (Curve c in curves)
                {
                    pts.Add(FindFaceCurve(faceFloor, c));
                }
                XYZ x0 = pts.ElementAt(0) - xyzInter;
                XYZ x1 = pts.ElementAt(1) - xyzInter;
                XYZ x2 = pts.ElementAt(2) - xyzInter;
                XYZ x3 = pts.ElementAt(3) - xyzInter;

                XYZ x01 = pts.ElementAt(0) - pts.ElementAt(1);
                XYZ x12 = pts.ElementAt(1) - pts.ElementAt(2);
                XYZ x23 = pts.ElementAt(2) - pts.ElementAt(3);
                XYZ x30 = pts.ElementAt(3) - pts.ElementAt(0);

                // A 300 mm tray with iLeft 50 extends 150+50=200 mm, about 0.656 ft, each way
                // along the width axis.
                XYZ pt1 = xyzInter + x01.Normalize() * cableTrayWidth / 304.8 + x12.Normalize() * cableTrayHeight / 304.8;
                XYZ pt2 = xyzInter + x01.Normalize() * cableTrayWidth / 304.8 - x12.Normalize() * cableTrayHeight / 304.8;
                XYZ pt3 = xyzInter - x01.Normalize() * cableTrayWidth / 304.8 - x12.Normalize() * cableTrayHeight / 304.8;
                XYZ pt4 = xyzInter - x01.Normalize() * cableTrayWidth / 304.8 + x12.Normalize() * cableTrayHeight / 304.8;

                Curve curve1 = appCreate.NewLine(pt1, pt2, true);
                Curve curve2 = appCreate.NewLine(pt2, pt3, true);
                Curve curve3 = appCreate.NewLine(pt3, pt4, true);
                Curve curve4 = appCreate.NewLine(pt4, pt1, true);
                CurveArray curves1 = appCreate.NewCurveArray();
                curves1.Append(curve1);
                curves1.Append(curve2);
                curves1.Append(curve3);
                curves1.Append(curve4);
                doc.Create.NewOpening(floor, curves1, true);
                iCount = iCount + 1;

                tx.Commit();

                return Result.Succeeded;
            }
            catch
            {
                tx.RollBack();
                return Result.Failed;
            }

        }

        /// <summary>
        /// Export form of Dis4OpenCableTray: the two corners, made relative to origin, are written
        /// as a CableOpening element with WallId and PT1/PT2 children, and the model is not
        /// changed.
        /// </summary>
        public static Result Dis4OpenCableTrayInfo(Document doc, Wall wall, CableTray cableTray, int iUp, int iDown, int iLeft, int iRight, XmlElement xmlEl, XmlDocument xmlDoc, XYZ origin)
        {
            SubTransaction tx = new SubTransaction(doc);
            tx.Start();
            try
            {
                Face faceWall = GetWallFace(wall);
                Curve cableTrayCurve = FindCableTrayCurve(cableTray);

                XYZ xyzInter = FindFaceCurve(faceWall, cableTrayCurve);
                XYZ wallVector = FindWallVector(wall);
                double cableTrayWidth = GetCableTrayWidth(cableTray);
                double cableTrayHeight = GetCableTrayHeight(cableTray);
                XYZ left = xyzInter + new XYZ(0, 0, 1) * (cableTrayHeight / 2 + iUp) / 304.8;
                left -= wallVector.Normalize() * (cableTrayWidth / 2 + iLeft) / 304.8;
                // Subtracting origin turns a corner at (5,2,3) with origin (1,1,0) into (4,1,3) in
                // feet.
                left -= origin;
                XYZ right = xyzInter + new XYZ(0, 0, -1) * (cableTrayHeight / 2 + iDown) / 304.8;
                right += wallVector.Normalize() * (cableTrayWidth / 2 + iRight) / 304.8;
                right -= origin;
                XmlElement xmlOpening = xmlDoc.CreateElement("CableOpening");
                xmlOpening.SetAttribute("WallId", wall.Id.IntegerValue.ToString());
                XmlElement xmlPT1 = xmlDoc.CreateElement("PT1");
                xmlPT1.SetAttribute("X", left.X.ToString());
                xmlPT1.SetAttribute("Y", left.Y.ToString());
                xmlPT1.SetAttribute("Z", left.Z.ToString());
                xmlOpening.AppendChild(xmlPT1);
                XmlElement xmlPT2 = xmlDoc.CreateElement("PT2");
                xmlPT2.SetAttribute("X", right.X.ToString());
                xmlPT2.SetAttribute("Y", right.Y.ToString());
                xmlPT2.SetAttribute("Z", right.Z.ToString());
                xmlOpening.AppendChild(xmlPT2);
                xmlEl.AppendChild(xmlOpening);
                tx.Commit();
                return Result.Succeeded;
            }
            catch(Exception ex)
            {
                tx.RollBack();
                return Result.Failed;
            }

        }
    }
    #endregion
}
