/*
 * Copies heating and cooling load results from a load-calculation room record onto the matching
 * Revit MEP space, and compares building constructions and room loads to detect changes. Binding
 * is the entry point. It resolves the Revit space from the room's id string and runs CheckChange,
 * which reports flagged room loads to DatabaseBinding. It then wraps the room in a RoomResult and
 * hands it to CopyResult. CopyResult walks each attribute in the SpaceAttributeFile, finds the
 * space parameter by GUID, and writes either a peak hour or a value chosen by GetHCRoomResult and
 * converted by ToStdValue. The construction checks compare construction names per category and
 * treat a template as flagged when its SufferId is positive.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections;
using Autodesk.Revit;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Analysis;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB.Mechanical;
using WelviVio.Revit;
using WelviVio.HCLoad.XmlData;
using WelviVio.HCLoad.Parameters;
using WelviVio.HCLoad.Utils;

namespace WelviVio.HCLoad.DataBinding
{
    /// <summary>
    /// Holds only static methods and no fields. The only state these methods change outside their
    /// arguments is the static DatabaseBinding change record and the Revit space parameters.
    /// </summary>
    public class SpaceBinding
    {
        /// <summary>
        /// A template counts as flagged only when it exists and carries a positive SufferId.
        /// IsConstructionChanged uses this test to decide which templates to collect.
        /// </summary>
        static bool IsHcWhTempl(WhTempl whTempl)
        {
            // A missing template is treated as not flagged rather than failing.
            if (null == whTempl)
            {
                return false;
            }

            // Zero and negative ids both give false, so only ids of 1 and above mark a template.
            return whTempl.SufferId > 0;
        }
        /// <summary>
        /// 检查建筑构件是否相同
        /// </summary>
        /// <param name="rvtConstruction"></param>
        /// <param name="listHcWhTempls"></param>
        /// <returns></returns>
        public static bool CheckConstruction(Construction rvtConstruction, List<WhTempl> listHcWhTempls)
        {
            // With no Revit construction, the category matches only if there are no templates
            // either. For example, a null list or an empty list gives true, and a list with one
            // entry gives false.
            if (null == rvtConstruction)
            {
                if(null == listHcWhTempls || 0==listHcWhTempls.Count)
                {
                    return true;
                }
                return false;
            }

            // Every template name must equal the Revit construction name. For example, a
            // construction named "A" with templates ["A","A"] gives true, but ["A","B"] gives
            // false at the second entry. An empty list gives true.
            string constructionNameRvt = rvtConstruction.Name;
            foreach(WhTempl whTempl in listHcWhTempls)
            {
                string constructionNameHc= whTempl.Name;
                // CompareTo returns 0 only for equal strings, so any difference in spelling counts
                // as a mismatch.
                if (constructionNameRvt.CompareTo(constructionNameHc) != 0)
                {
                    return false;
                }
            }


            // This point is reached only when no template name differed.
            return true;
        }
        /// <summary>
        /// 检查房间中的建筑构件是否有水棒改变
        /// </summary>
        /// <param name="mepConstructions"></param>
        /// <param name="HcConstructions"></param>
        /// <returns></returns>
        public static bool CheckConstructions(MEPBuildingConstruction mepConstructions, Dictionary<HcObjectType, List<WhTempl>> HcConstructions)
        {
            // Each of the seven Revit construction types is paired with one HcObjectType key and
            // checked by CheckConstruction. The dictionary indexer throws KeyNotFoundException if
            // a key is absent, so HcConstructions must contain all seven keys.
            Construction currExternalWallConstruction = mepConstructions.GetBuildingConstruction(ConstructionType.ExternalWall);
            List<WhTempl> lstExternalWalls = HcConstructions[HcObjectType.HcObjExtWall];
            bool bIsChangedExternalWall = SpaceBinding.CheckConstruction(currExternalWallConstruction, lstExternalWalls);

            Construction currGroundConstruction = mepConstructions.GetBuildingConstruction(ConstructionType.Ground);
            List<WhTempl> lstGrounds = HcConstructions[HcObjectType.HcObjGround];
            bool bIsChangedGround = SpaceBinding.CheckConstruction(currGroundConstruction, lstGrounds);

            Construction currInternalConstruction = mepConstructions.GetBuildingConstruction(ConstructionType.Internal);
            List<WhTempl> lstInternals = HcConstructions[HcObjectType.HcObjInside];
            bool bIsChangedInternal = SpaceBinding.CheckConstruction(currInternalConstruction, lstInternals);

            Construction currOpeningTransparentConstruction = mepConstructions.GetBuildingConstruction(ConstructionType.OpeningTransparent);
            List<WhTempl> lstOpeningTransparents = HcConstructions[HcObjectType.HcObjTransW];
            bool bIsChangedOpeningTransparent = SpaceBinding.CheckConstruction(currOpeningTransparentConstruction, lstOpeningTransparents);

            Construction currRoofConstruction = mepConstructions.GetBuildingConstruction(ConstructionType.Roof);
            List<WhTempl> lstRoofs = HcConstructions[HcObjectType.HcObjRoof];
            bool bIsChangedRoof = SpaceBinding.CheckConstruction(currRoofConstruction, lstRoofs);

            Construction currExternalOpeningConstruction = mepConstructions.GetBuildingConstruction(ConstructionType.ExternalOpening);
            // ExternalOpening is paired with the HcObjWall key. HcObjExtWall is used for the
            // external wall.
            List<WhTempl> lstExternalOpenings = HcConstructions[HcObjectType.HcObjWall];
            bool bIsChangedExternalOpening = SpaceBinding.CheckConstruction(currExternalOpeningConstruction, lstExternalOpenings);

            Construction currSkyLightConstruction = mepConstructions.GetBuildingConstruction(ConstructionType.Skylight);
            List<WhTempl> lstSkyLights = HcConstructions[HcObjectType.HcObjSkyW];
            bool bIsChangedSkyLight = SpaceBinding.CheckConstruction(currSkyLightConstruction, lstSkyLights);

            // The result is true only when every one of the seven categories matches by name. A
            // single mismatch makes the whole result false, whatever the bIsChanged names suggest.
            return bIsChangedExternalWall && bIsChangedGround && bIsChangedInternal && bIsChangedOpeningTransparent && bIsChangedRoof
                && bIsChangedExternalOpening && bIsChangedSkyLight;
        }
        /// <summary>
        /// 收集有变更的建筑构件
        /// </summary>
        /// <param name="mepConstructions"></param>
        /// <param name="HcConstructions"></param>
        /// <param name="dicConstructionDifs"></param>
        /// <returns></returns>
        private static bool IsConstructionChanged(MEPBuildingConstruction mepConstructions, Dictionary<HcObjectType, List<WhTempl>> HcConstructions, ref Dictionary<HcObjectType, List<WhTempl>> dicConstructionDifs)
        {
            // Collects every flagged template from all categories into dicConstructionDifs under
            // its category key. It returns true if at least one was added. Unflagged templates are
            // left out.
            bool isChanged = false;
            foreach (KeyValuePair<HcObjectType, List<WhTempl>> kvt in HcConstructions)
            {
                HcObjectType objectType = kvt.Key;
                List<WhTempl> whTempls = kvt.Value;
                foreach (WhTempl whTempl in whTempls)
                {
                    // Templates that are null or have SufferId of 0 or less are skipped.
                    if (!IsHcWhTempl(whTempl))
                    {
                        continue;
                    }
                    // Room.AddToDictionary files the template under its object type in the
                    // caller's dictionary, so the caller sees the collected entries after the
                    // call.
                    Room.AddToDictionary(objectType, whTempl, dicConstructionDifs);
                    isChanged = true;
                }
            }
            return isChanged;
        }

        public static bool CheckChange(Space space, Room room)
        {
            // A space without a current construction is reported as unchanged, and none of its
            // room loads are examined.
            if(space.SpaceConstruction.CurrentConstruction == null)
            {
                return false;
            }
            HcUtils.IsZero(space.Area - HcUnit.CovertToAPI(room.RoomArea, DisplayUnitType.DUT_SQUARE_METERS));
            bool bDataChanged = false;
            // A room with no load collection is reported as changed. Nothing is appended to
            // DatabaseBinding in this case.
            if (room.RoomLoadCollect == null)
            {
                return true;
            }
            // The collection is read as a dictionary, so each entry's Value is the room load.
            IDictionaryEnumerator isEnumerator = room.RoomLoadCollect.GetEnumerator();
            isEnumerator.Reset();
            while (isEnumerator.MoveNext())
            {
                // Entries that are not RoomLoad objects are skipped without error.
                RoomLoad roomLoad = isEnumerator.Value as RoomLoad;
                if (roomLoad == null)
                {
                    continue;
                }
                if (roomLoad.WhTempl == null)
                {
                    continue;
                }
                WhTempl whTempl = roomLoad.WhTempl;
                // Only loads whose template has a positive SufferId count as changes. This is the
                // same rule IsHcWhTempl applies.
                if (whTempl.SufferId <= 0)
                {
                    continue;
                }
                bDataChanged = true;

                // This method sets the global flag to true but never clears it. Each flagged load
                // is appended separately, so a room with three flagged loads adds three entries to
                // DatabaseBinding.
                DatabaseBinding.DataChanged = true;
                DatabaseBinding.AppendChange(space, roomLoad);
            }
            return bDataChanged;
        }

        /// <summary>
        /// Returns false if the room is null, its id string is not an integer, or the id does not
        /// resolve to a Space in the active document. Otherwise it returns true, regardless of the
        /// result of CopyResult.
        /// </summary>
        public static bool Binding(UIApplication rvtUIAPP, Room room, SpaceAttributeFile spAttFile)
        {
            if(null == room)
            {
                return false;
            }
            Int32 RoomID = 0;
            // The room's GuidString holds a Revit element id as decimal text. For example, "12345"
            // parses to 12345, while "abc" or a value outside the Int32 range makes TryParse fail
            // and the method returns false.
            bool bRet = Int32.TryParse(room.GuidString, out RoomID);
            if(!bRet)
            {
                return false;
            }
            ElementId roomEleID = new ElementId(RoomID);
            // The "as" cast yields null when the element exists but is not a mechanical Space, and
            // that case also returns false.
            Autodesk.Revit.DB.Mechanical.Space rrvtSpace = RevitDocumentExtension.GetElementById(rvtUIAPP.ActiveUIDocument.Document, roomEleID) as Autodesk.Revit.DB.Mechanical.Space;
            if(null == rrvtSpace)
            {
                return false;
            }

            // The returned flag is not used here. The call is made for its side effects on
            // DatabaseBinding.
            CheckChange(rrvtSpace, room);

            RoomResult roomResult = new RoomResult(room);
            // CopyResult writes Space parameters, and the Revit API only allows document changes
            // inside an open transaction, so the caller must have one running.
            SpaceBinding.CopyResult(rrvtSpace, roomResult, spAttFile);

            return true;
        }

        /// <summary>
        /// Writes one value per attribute in the file onto the space. Attributes whose GUID does
        /// not match a parameter on the space are skipped. It returns false only when the space or
        /// the result is null.
        /// </summary>
        private static bool CopyResult(Space space, RoomResult roomResult, SpaceAttributeFile apAttFile)
        {
            if (null == space || null == roomResult)
            {
                return false;
            }
            // The index of the hour at which the result peaks is read once and shared by every
            // cooling lookup in GetHCRoomResult.
            int nMaxValueTime = roomResult.MaxValueTime;

            foreach (SpaceAttributeGroup spAttributeGroup in apAttFile.Groups)
            {
                foreach (SpaceAttribute spAttr in spAttributeGroup.Attributes)
                {
                    // The GUID string comes from the attribute file. The Guid constructor throws
                    // FormatException if the text is not a valid GUID, and this aborts the whole
                    // copy.
                    Guid guid = new Guid(spAttr.GUID);
                    // get_Parameter with a Guid looks up a shared parameter and returns null when
                    // the space does not have it.
                    Parameter rrvtParameter = space.get_Parameter(guid);
                    if(null == rrvtParameter)
                    {
                        continue;
                    }

                    // PropId is converted to HcResult without checking that it is defined. An
                    // unknown number falls through to the default branch, where GetHCRoomResult
                    // leaves it at 0.
                    HcResult hCResult = (HcResult)Enum.ToObject(typeof(HcResult), spAttr.PropId);
                    switch (hCResult)
                    {
                        // The two peak-hour results are hour numbers, so they are written as
                        // integers with no unit conversion.
                        case HcResult.PeakCoolingLoadHour:
                            {
                                int peakCoolingLoadHour = roomResult.PeakCoolingLoadHour;
                                rrvtParameter.Set(peakCoolingLoadHour);
                            }
                            break;
                        case HcResult.PeakIndoorCoolingLoadHour:
                            {
                                int peakIndoorCoolingLoadHour = roomResult.PeakIndoorCoolingLoadHour;
                                rrvtParameter.Set(peakIndoorCoolingLoadHour);
                            }
                            break;
                        // All other results are doubles. GetHCRoomResult picks them and converts
                        // their units.
                        default:
                            {
                                double dRet = GetHCRoomResult(roomResult, spAttr, nMaxValueTime);
                                rrvtParameter.Set(dRet);
                            }
                            break;
                    }
                }
            }


            return true;
        }

        /// <summary>
        /// The unit conversion is chosen by the attribute's DataType string, not by the kind of
        /// result. Load types are treated as watts, per-area load types as watts per square metre,
        /// and any other DataType passes the value through unchanged.
        /// </summary>
        public static double ToStdValue(double dValue, SpaceAttribute spAtt)
        {
            double dRet = dValue;
            // The strings must match exactly. For example, "HVAC_COOLING_LOAD" converts the value,
            // but a DataType with different casing leaves it as is.
            if (spAtt.DataType.CompareTo("HVAC_HEATING_LOAD") == 0 || spAtt.DataType.CompareTo("HVAC_COOLING_LOAD") == 0)
            {
                dRet = HcUnit.CovertToAPI(dValue, DisplayUnitType.DUT_WATTS);
            }
            else if (spAtt.DataType.CompareTo("HVAC_HEATING_LOAD_DIVIDED_BY_AREA") == 0 || spAtt.DataType.CompareTo("HVAC_COOLING_LOAD_DIVIDED_BY_AREA") == 0)
            {
                dRet = HcUnit.CovertToAPI(dValue, DisplayUnitType.DUT_WATTS_PER_SQUARE_METER);
            }
            // For an unmatched DataType, such as a temperature or humidity attribute, this returns
            // the input value unchanged.
            return dRet;
        }

        /// <summary>
        /// Maps one attribute's PropId to a value from the room result, then passes it through
        /// ToStdValue. It returns 0.0 when either argument is null.
        /// </summary>
        private static double GetHCRoomResult(RoomResult roomResult, SpaceAttribute spAtt, int nMaxValueTime)
        {
            if (null == roomResult || null == spAtt)
            {
                return 0.0;
            }
            // Starts at 0 so that an HcResult with no case here, including the two peak-hour
            // values handled in CopyResult, yields 0 before conversion.
            Double dRet = 0;
            HcResult hCResult = (HcResult)Enum.ToObject(typeof(HcResult), spAtt.PropId);
            switch (hCResult)
            {
                case HcResult.CoolingLoad:
                    // Cooling results are hourly series indexed by the peak hour. For example,
                    // with nMaxValueTime 14 this reads element 14 of CoolingLoad. The index must
                    // lie within the series, or the array access fails.
                    dRet = roomResult.CoolingLoad[nMaxValueTime];
                    break;
                case HcResult.CoolingSensibleLoad:
                    dRet = roomResult.CoolingSensibleLoad[nMaxValueTime];
                    break;
                case HcResult.CoolingLatentLoad:
                    dRet = roomResult.CoolingLatentLoad[nMaxValueTime];
                    break;
                case HcResult.IndoorCoolingLoad:
                    dRet = roomResult.IndoorCoolingLoad[nMaxValueTime];
                    break;
                case HcResult.IndoorCoolingSensibleLoad:
                    dRet = roomResult.IndoorCoolingSensibleLoad[nMaxValueTime];
                    break;
                case HcResult.IndoorCoolingLatentLoad:
                    dRet = roomResult.IndoorCoolingLatentLoad[nMaxValueTime];
                    break;
                case HcResult.CoolingHumidityLoad:
                    dRet = roomResult.CoolingHumidityLoad[nMaxValueTime];
                    break;
                case HcResult.IndoorCoolingHumidityLoad:
                    dRet = roomResult.IndoorCoolingHumidityLoad[nMaxValueTime];
                    break;
                case HcResult.CoolingVentilationLoad:
                    dRet = roomResult.CoolingVentilationLoad[nMaxValueTime];
                    break;
                case HcResult.CoolingVentilationSensibleLoad:
                    dRet = roomResult.CoolingVentilationSensibleLoad[nMaxValueTime];
                    break;
                case HcResult.CoolingVentilationLatentLoad:
                    dRet = roomResult.CoolingVentilationLatentLoad[nMaxValueTime];
                    break;
                case HcResult.CoolingVentilationHumidityLoad:
                    dRet = roomResult.CoolingVentilationHumidityLoad[nMaxValueTime];
                    break;
                case HcResult.CoolingLoadofSpacebyVentilation:
                    dRet = roomResult.CoolingLoadofSpacebyVentilation[nMaxValueTime];
                    break;
                case HcResult.CoolingSensibleLoadofSpacebyVentilation:
                    dRet = roomResult.CoolingSensibleLoadofSpacebyVentilation[nMaxValueTime];
                    break;
                case HcResult.CoolingLatentLoadofSpacebyVentilation:
                    dRet = roomResult.CoolingLatentLoadofSpacebyVentilation[nMaxValueTime];
                    break;
                case HcResult.CoolingHumidityLoadofSpacebyVentilation:
                    dRet = roomResult.CoolingHumidityLoadofSpacebyVentilation[nMaxValueTime];
                    break;
                case HcResult.CoolingLoadofSurfaces:
                    dRet = roomResult.CoolingLoadofSurfaces[nMaxValueTime];
                    break;
                case HcResult.CoolingLoadofExteriorSurfaces:
                    dRet = roomResult.CoolingLoadofExteriorSurfaces[nMaxValueTime];
                    break;
                case HcResult.CoolingLoadofInteriorSurfaces:
                    dRet = roomResult.CoolingLoadofInteriorSurfaces[nMaxValueTime];
                    break;
                case HcResult.CoolingLoadofWall:
                    dRet = roomResult.CoolingLoadofWall[nMaxValueTime];
                    break;
                case HcResult.CoolingLoadDensity:
                    dRet = roomResult.CoolingLoadDensity[nMaxValueTime];
                    break;
                case HcResult.HumidityLoadDensity:
                    dRet = roomResult.HumidityLoadDensity[nMaxValueTime];
                    break;
                case HcResult.IndoorCoolingLoadDensity:
                    dRet = roomResult.IndoorCoolingLoadDensity[nMaxValueTime];
                    break;
                case HcResult.IndoorHumidityLoadDensity:
                    dRet = roomResult.IndoorHumidityLoadDensity[nMaxValueTime];
                    break;
                // The design temperature is converted from Celsius here by HcUnit.CovertToAPI.
                // ToStdValue then converts it again only if the attribute's DataType is a load
                // type.
                case HcResult.DesignCoolT:
                    {
                        double dTemperature = roomResult.DesignCoolT;
                        dRet = HcUnit.CovertToAPI(dTemperature, DisplayUnitType.DUT_CELSIUS);
                    }
                    break;
                case HcResult.CoolingRelativeHumidity:
                    dRet = roomResult.CoolingRelativeHumidity;
                    break;
                // Heating results are single values, not hourly series, so nMaxValueTime is not
                // used from here on.
                case HcResult.HeatingLoad:
                    dRet = roomResult.HeatingLoad;
                    break;
                case HcResult.HeatingSensibleLoad:
                    dRet = roomResult.HeatingSensibleLoad;
                    break;
                case HcResult.HeatingLatentLoad:
                    dRet = roomResult.HeatingLatentLoad;
                    break;
                case HcResult.HeatingAirConditioningLoad:
                    dRet = roomResult.HeatingAirConditioningLoad;
                    break;
                case HcResult.HeatingAirConditioningSensibleLoad:
                    dRet = roomResult.HeatingAirConditioningSensibleLoad;
                    break;
                case HcResult.HeatingAirConditioningLatentLoad:
                    dRet = roomResult.HeatingAirConditioningLatentLoad;
                    break;
                case HcResult.HeatingAirConditioningHumidityLoad:
                    dRet = roomResult.HeatingAirConditioningHumidityLoad;
                    break;
                case HcResult.IndoorHeatingLoad:
                    dRet = roomResult.IndoorHeatingLoad;
                    break;
                case HcResult.IndoorHeatingSensibleLoad:
                    dRet = roomResult.IndoorHeatingSensibleLoad;
                    break;
                case HcResult.IndoorHeatingLatentLoad:
                    dRet = roomResult.IndoorHeatingLatentLoad;
                    break;
                case HcResult.HeatingHumidityLoad:
                    dRet = roomResult.HeatingHumidityLoad;
                    break;
                case HcResult.IndoorHeatingHumidityLoad:
                    dRet = roomResult.IndoorHeatingHumidityLoad;
                    break;
                case HcResult.HeatingVentilationLoad:
                    dRet = roomResult.HeatingVentilationLoad;
                    break;
                case HcResult.HeatingVentilationSensibleLoad:
                    dRet = roomResult.HeatingVentilationSensibleLoad;
                    break;
                case HcResult.HeatingVentilationLatentLoad:
                    dRet = roomResult.HeatingVentilationLatentLoad;
                    break;
                case HcResult.HeatingVentilationHumidityLoad:
                    dRet = roomResult.HeatingVentilationHumidityLoad;
                    break;
                case HcResult.HeatingTotalLoadDensity:
                    dRet = roomResult.HeatingTotalLoadDensity;
                    break;
                case HcResult.HeatingHumidityLoadDensity:
                    dRet = roomResult.HeatingHumidityLoadDensity;
                    break;
                case HcResult.IndoorHeatingAirConditioningLoadDentisy:
                    dRet = roomResult.IndoorHeatingAirConditioningLoadDentisy;
                    break;
                case HcResult.HeatingAirConditioningLoadDensity:
                    dRet = roomResult.HeatingAirConditioningLoadDensity;
                    break;
                // The heating design temperature gets the same Celsius conversion as the cooling
                // design temperature.
                case HcResult.DesignHeatT:
                    {
                        double dTemperature = roomResult.DesignHeatT;
                        dRet = HcUnit.CovertToAPI(dTemperature, DisplayUnitType.DUT_CELSIUS);
                    }
                    break;
                case HcResult.HeatingRelativeHumidity:
                    dRet = roomResult.HeatingRelativeHumidity;
                    break;
                case HcResult.BasicHeatingLoadofSurfaces:
                    dRet = roomResult.BasicHeatingLoadofSurfaces;
                    break;
                case HcResult.AdditionalHeatingLoadofSurfaces:
                    dRet = roomResult.AdditionalHeatingLoadofSurfaces;
                    break;
                case HcResult.GapInfiltrationHeatingLoad:
                    dRet = roomResult.GapInfiltrationHeatingLoad;
                    break;
                case HcResult.AirInfiltrationHeatingLoad:
                    dRet = roomResult.AirInfiltrationHeatingLoad;
                    break;
                case HcResult.HeatingLoadbyOpeningtheoutdoor:
                    dRet = roomResult.HeatingLoadbyOpeningtheoutdoor;
                    break;
                case HcResult.HeatingRadiatorTransferLoad:
                    dRet = roomResult.HeatingRadiatorTransferLoad;
                    break;
                case HcResult.HeatingRadiatorLoad:
                    dRet = roomResult.HeatingRadiatorLoad;
                    break;
                case HcResult.HeatingRadiatorbutTransferLoad:
                    dRet = roomResult.HeatingRadiatorbutTransferLoad;
                    break;
                case HcResult.HeatingRadiatorLoadDensity:
                    dRet = roomResult.HeatingRadiatorLoadDensity;
                    break;
                case HcResult.HeatingRadiatorbutTransferLoadDensity:
                    dRet = roomResult.HeatingRadiatorbutTransferLoadDensity;
                    break;
            }

            // Every branch, including the default 0, goes through this conversion. For example, a
            // cooling load read from the series with DataType "HVAC_COOLING_LOAD" is converted
            // from watts before it is returned.
            dRet = SpaceBinding.ToStdValue(dRet, spAtt);
            return dRet;
        }
    }
}
