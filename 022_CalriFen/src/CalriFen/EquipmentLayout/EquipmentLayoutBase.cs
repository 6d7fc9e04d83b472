/*
 * Places instances of one family type, either on a ceiling or floor host or on the active view's
 * level. The constructor stores the Revit application, the active document and the family type,
 * and a subclass's LayOut drives the session. The insert helpers create one instance per location
 * and can chain neighbouring instances with wires. They return the new ids, instances first and
 * then wires, which suits a later call to TransformLights. Placement and wiring change the model,
 * so they must run inside a transaction the caller has opened; PickPoint opens its own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using System.Windows.Forms;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.Exceptions;
using Assist;
using WelviVio.Revit;
using CalriFen.EquipmentPlace;
using WelviVio.Revit.Electric.Common;


namespace CalriFen.EquipmentLayout
{
    /// <summary>
    /// Subclasses must implement LayOut; the four protected fields are set once in the constructor
    /// and shared by every helper.
    /// </summary>
    public abstract class EquipmentLayoutBase:HYCommandManual
    {
        protected FamilySymbol familySymbol;
        protected UIApplication m_uiapp;
        protected UIDocument m_UIdoc;
        protected Document m_document;
        protected abstract int LayOut();
        /// <summary>
        /// Label compared with the WireType argument: an equal string picks chamfered wires, and
        /// any other string, including null, picks arcs.
        /// </summary>
        private string wireLayType = "倒角";

        /// <summary>
        /// Reads ActiveUIDocument.Document at once, so a document must be open when the command is
        /// built.
        /// </summary>
        public EquipmentLayoutBase(ExternalCommandData cmdData, FamilySymbol familysymbol)
        {
            m_uiapp = cmdData.Application;
            m_UIdoc = cmdData.Application.ActiveUIDocument;
            m_document = m_UIdoc.Document;
            familySymbol = familysymbol;
        }

        #region 画器具
        /// <summary>
        /// T is meant to be XYZ or EquipmentLocation; an EquipmentLocation also brings its own
        /// angle. With a host, the instance sits on the ceiling or floor and elevation is not used.
        /// Without one, it goes on the current view level with elevation as the free host offset.
        /// The rotation is rotAngle plus the location's angle in radians, for example 0.5 + 1.0 =
        /// 1.5 rad.
        /// </summary>
        protected FamilyInstance NewFamilyInstances<T>(T loc, CeilingAndFloor ceiling, double elevation, double rotAngle)
        {
            Level level = AssistFunc.GetCurrentViewLevel(m_UIdoc.Document);
            XYZ location = null;
            double ang = 0;
            if (loc is XYZ)
            {
                location = loc as XYZ;
            }
            else
            {
                EquipmentLocation equipmentLocation = loc as EquipmentLocation;
                location = equipmentLocation.pt;
                ang = equipmentLocation.angle;
            }
            FamilyInstance instance = null;

            if (ceiling != null)
            {
                instance = m_UIdoc.Document.Create.NewFamilyInstance(location, familySymbol, ceiling, StructuralType.NonStructural);
            }
            else
            {
                instance = m_UIdoc.Document.Create.NewFamilyInstance(location, familySymbol, level, StructuralType.NonStructural);
                // The offset parameter is stored in feet, so the millimetre elevation is converted
                // first, for example 2500 mm becomes about 8.2 ft.
                Parameter paramBySingleY = instance.get_Parameter(BuiltInParameter.INSTANCE_FREE_HOST_OFFSET_PARAM);
                paramBySingleY.Set(AssistFunc.mmToFeet(elevation));
            }


            // An unbound vertical line through the insertion point is the rotation axis, so the
            // instance turns in place and does not move.
            Line axis = m_uiapp.Application.Create.NewLineUnbound(location, XYZ.BasisZ);
            instance.Location.Rotate(axis, rotAngle + ang);
            return instance;
        }

        /// <summary>
        /// Places one instance per point in list order, each turned by the same Angle in radians.
        /// If wire is set, each consecutive pair gets one wire, so n instances give n-1 wires.
        /// </summary>
        protected List<ElementId> InsertLights(List<XYZ> arLocation, bool wire, double elevation, CeilingAndFloor ceiling, string WireType, double Angle)
        {
            List<FamilyInstance> arFamilyInstance = new List<FamilyInstance>();
            List<ElementId> InsertedLightsIds = new List<ElementId>();
            foreach (XYZ ptLocation in arLocation)
            {
                FamilyInstance instance = NewFamilyInstances<XYZ>(ptLocation, ceiling, elevation, Angle);
                // Only instances that were created are kept, so wiring pairs and returned ids skip
                // any null result.
                if (instance != null)
                {
                    arFamilyInstance.Add(instance);
                    InsertedLightsIds.Add(instance.Id);
                }
            }
            if (wire)
            {
                // The Count - 1 bound stops at the last pair, so an empty list or a single
                // instance makes no wire.
                for (int i = 0; i < arFamilyInstance.Count - 1; i++)
                {
                    FamilyInstance instance1 = arFamilyInstance.ElementAt(i);
                    FamilyInstance instance2 = arFamilyInstance.ElementAt(i + 1);
                    if (WireType == wireLayType)//倒角
                    {
                        // The wire id goes into the same list as the lights, so a later rotation
                        // of these ids also carries the wires.
                        InsertedLightsIds.Add(EquipmentConnect.CreateWire(m_UIdoc, instance1.Id, instance2.Id, WiringType.Chamfer).Id);
                    }
                    else
                    {
                        InsertedLightsIds.Add(EquipmentConnect.CreateWire(m_UIdoc, instance1.Id, instance2.Id, WiringType.Arc).Id);
                    }

                }
            }
            return InsertedLightsIds;
        }


        /// <summary>
        /// Same flow as the XYZ overload, except that each location's own angle is added to Angle.
        /// Chamfer is chosen by comparing WireType with a literal string instead of wireLayType.
        /// </summary>
        internal List<ElementId> InsertLights(List<EquipmentLocation> arLocation, bool wire, double elevation, CeilingAndFloor ceiling, string WireType, double Angle)
        {
            List<FamilyInstance> arFamilyInstance = new List<FamilyInstance>();
            List<ElementId> InsertedLightsIds = new List<ElementId>();
            foreach (EquipmentLocation ptLocation in arLocation)
            {
                FamilyInstance instance = NewFamilyInstances<EquipmentLocation>(ptLocation, ceiling, elevation, Angle);
                if (instance != null)
                {
                    arFamilyInstance.Add(instance);
                    InsertedLightsIds.Add(instance.Id);
                }
            }
            if (wire)
            {
                for (int i = 0; i < arFamilyInstance.Count - 1; i++)
                {
                    FamilyInstance instance1 = arFamilyInstance.ElementAt(i);
                    FamilyInstance instance2 = arFamilyInstance.ElementAt(i + 1);
                    if (WireType == "倒角")
                    {
                        InsertedLightsIds.Add(EquipmentConnect.CreateWire(m_UIdoc, instance1.Id, instance2.Id, WiringType.Chamfer).Id);
                    }
                    else
                    {
                        InsertedLightsIds.Add(EquipmentConnect.CreateWire(m_UIdoc, instance1.Id, instance2.Id, WiringType.Arc).Id);
                    }
                }
            }
            return InsertedLightsIds;
        }
        #endregion

        #region 选一个构件的最近的两个连接件

        /// <summary>
        /// Collects the End-type connectors of both instances and picks the pair whose origins are
        /// closest. If refCon is given and f1 has more than one end connector, any f1 connector
        /// within 0.1 ft of refCon is skipped. The outputs stay null when either side has no end
        /// connector, and the method returns true whenever it finishes.
        /// </summary>
        bool GetTwoEquipmentNearConnectors(FamilyInstance f1, FamilyInstance f2, Connector refCon, out Connector con1, out Connector con2)
        {
            Connector connector1 = null;
            Connector connector2 = null;
            ConnectorSetIterator iter1 = f1.MEPModel.ConnectorManager.Connectors.ForwardIterator();
            List<Connector> arConnector1 = new List<Connector>();
            while (iter1.MoveNext())
            {
                Connector connector1Item = iter1.Current as Connector;
                if (ConnectorType.End == connector1Item.ConnectorType)
                {
                    arConnector1.Add(connector1Item);
                }
            }
            ConnectorSetIterator iter2 = f2.MEPModel.ConnectorManager.Connectors.ForwardIterator();
            List<Connector> arConnector2 = new List<Connector>();
            while (iter2.MoveNext())
            {
                Connector connector2Item = iter2.Current as Connector;
                if (ConnectorType.End == connector2Item.ConnectorType)
                {
                    arConnector2.Add(connector2Item);
                }
            }
            // Any real first distance is below this start value, so the first pair measured seeds
            // the result and later pairs replace it only if strictly closer.
            double dDist = 1000000;
            foreach (Connector con1Item in arConnector1)
            {
                if (refCon != null && arConnector1.Count > 1)
                {
                    if (con1Item.Origin.DistanceTo(refCon.Origin) < 0.1)
                        continue;
                }
                foreach (Connector con2Item in arConnector2)
                {
                    double dTempDist = con1Item.Origin.DistanceTo(con2Item.Origin);
                    if (dTempDist < dDist)
                    {
                        dDist = dTempDist;
                        connector1 = con1Item;
                        connector2 = con2Item;
                    }
                }
            }
            con1 = connector1;
            con2 = connector2;
            return true;
        }
        #endregion
        /// <summary>
        /// Shows StrName as the prompt and returns the picked point. It returns null when the user
        /// cancels, and also on any other error after showing that error's message. The surrounding
        /// transaction makes no model change: it commits on success or cancel and rolls back on
        /// other errors.
        /// </summary>
        protected static XYZ PickPoint(ExternalCommandData cmdData, string StrName)
        {
            UIDocument uiDoc = cmdData.Application.ActiveUIDocument;
            UIApplication uiApp = cmdData.Application;
            Document doc = uiDoc.Document;
            XYZ pt = null;
            Transaction trans = new Transaction(uiDoc.Document, "selectpt");
            trans.Start();
            try
            {
                pt = uiApp.ActiveUIDocument.Selection.PickPoint(StrName);
                trans.Commit();
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                trans.Commit();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "鸿业提示！");
                trans.RollBack();
            }
            return pt;
        }


        /// <summary>
        /// 由于项目样板文件的问题，导致旋转Transform丢失，使用下面的方法替换智能模型构件的旋转
        /// </summary>
        internal int TransformLights(List<ElementId> lightsId, Line axis, double angle)
        {

            // Rotates every listed element together about axis by angle in radians in a single
            // call and returns the number of ids. A null or empty list returns 0 without touching
            // the document.
            if (lightsId == null)
            {
                return 0;
            }
            if (lightsId.Count == 0)
            {
                return 0;
            }
            ElementTransformUtils.RotateElements(m_UIdoc.Document, lightsId, axis, angle);
            return lightsId.Count;
        }
    }
}
