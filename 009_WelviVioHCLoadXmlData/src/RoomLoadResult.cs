/*
 * Wraps one RoomLoad as a Result: Attach assigns the item's load type, its four cooling profiles
 * and its heating values to the inherited fields and records the index of the peak total cooling
 * value. Three methods then add this item's share into larger results, choosing by load type which
 * of the item's values go where. AppendToHeatLoad splits heating into base, addition, gap air,
 * door opening, inter-room, filter and other parts; AppendToKTLoad adds sensible, latent and
 * humidity heating; AppendToXFDealLoad adds only fresh-air treatment values. Types without a case
 * contribute nothing.
 */
namespace WelviVio.HCLoad.XmlData
{
    public class RoomLoadResult : Result
    {
        /// <summary>
        /// The load item whose values the Append methods read; null only after the default
        /// constructor.
        /// </summary>
        private RoomLoad m_loadItem;
        private HcObjectType m_type;

        /// <summary>
        /// With no item attached, the type is LO_Unknown, which none of the switch statements list,
        /// so the Append methods add nothing and never touch the null item; the inherited arrays
        /// are zero-filled 24-slot arrays.
        /// </summary>
        public RoomLoadResult()
        {
            this.m_loadItem = null;
            this.m_type = HcObjectType.LO_Unknown;
        }

        /// <summary>
        /// Result's constructor runs first and makes empty arrays, which Attach then replaces with
        /// the item's profiles.
        /// </summary>
        public RoomLoadResult(RoomLoad loadItem)
        {
            this.Attach(loadItem);
        }

        /// <summary>
        /// A null loadItem throws on the second line, after m_loadItem is already set to null;
        /// otherwise the method always returns true.
        /// </summary>
        public bool Attach(RoomLoad loadItem)
        {
            m_loadItem = loadItem;
            m_type = loadItem.LoadType;
            m_arrZLFHAll = m_loadItem.ZsLfhAll;
            m_arrZLFhQr = m_loadItem.ZsLfhQr;
            m_arrZLFhXr = m_loadItem.ZsLfhXr;
            m_arrZSFh = m_loadItem.ZsSfh;
            m_dDJRFHXr = m_loadItem.DjRfhXr;
            m_dDJRFHQr = m_loadItem.DjRfhQr;
            m_dDJSFH = m_loadItem.DjSfh;
            // The peak index is the first position of the largest total cooling value; e.g. highs
            // of 800 at indices 14 and 15 give 14.
            this.m_nMaxTime = GetMaxValueIndex(m_arrZLFHAll);
            return true;
        }

        /// <summary>
        /// Adds this item's heating to one ConsumedHeatingResult. For ArcWall, Ground, AerialBoard,
        /// Roof, SkyLight and OutWall, Qj goes to BaseHeatLoad and Q1 to AdditionHeatLoad; Body,
        /// Chemistry, Equipment, FlowWater, Food, Lighting and Water add sensible plus latent
        /// heating to OtherHeatLoad. Each call adds again, so calling twice for one item counts it
        /// twice.
        /// </summary>
        public void AppendToHeatLoad(ref ConsumedHeatingResult heatingLoad)
        {
            switch (m_type)
            {
                case HcObjectType.LO_ArcWall:
                    {
                        heatingLoad.BaseHeatLoad += m_loadItem.Qj;
                        heatingLoad.AdditionHeatLoad += m_loadItem.Q1;
                        break;
                    }
                case HcObjectType.LO_FlyWindow:
                    {
                        heatingLoad.BaseHeatLoad += m_loadItem.Qj;
                        heatingLoad.AdditionHeatLoad += m_loadItem.Q1;
                        // The window types add a third part, Q2, as gap air load on top of Qj and
                        // Q1.
                        heatingLoad.GapFilterAirLoad += m_loadItem.Q2;
                        break;
                    }
                case HcObjectType.LO_Body:
                    {
                        // Only sensible plus latent heating is counted; the humidity value DjSfh
                        // is left out of the heat totals.
                        heatingLoad.OtherHeatLoad += m_loadItem.DjRfhXr + m_loadItem.DjRfhQr;
                        break;
                    }
                case HcObjectType.LO_Chemistry:
                    {
                        heatingLoad.OtherHeatLoad += m_loadItem.DjRfhXr + m_loadItem.DjRfhQr;
                        break;
                    }
                case HcObjectType.LO_OutDoor:
                    {
                        // LO_OutDoor uses all four parts; e.g. Qj 100, Q1 10, Q2 5 and Q3 20 add
                        // 100 to base, 10 to addition, 5 to gap air and 20 to door opening.
                        heatingLoad.BaseHeatLoad += m_loadItem.Qj;
                        heatingLoad.AdditionHeatLoad += m_loadItem.Q1;
                        heatingLoad.GapFilterAirLoad += m_loadItem.Q2;
                        heatingLoad.DoorOpenHeatLoad += m_loadItem.Q3;
                        break;
                    }
                case HcObjectType.LO_Equipment:
                    {
                        heatingLoad.OtherHeatLoad += m_loadItem.DjRfhXr + m_loadItem.DjRfhQr;
                        break;
                    }
                case HcObjectType.LO_Filter:
                    {
                        // The filter's heating goes to its own AirFilterLoad bucket rather than
                        // OtherHeatLoad.
                        heatingLoad.AirFilterLoad += m_loadItem.DjRfhQr + m_loadItem.DjRfhXr;
                        break;
                    }
                case HcObjectType.LO_FlowWater:
                    {
                        heatingLoad.OtherHeatLoad += m_loadItem.DjRfhXr + m_loadItem.DjRfhQr;
                        break;
                    }
                case HcObjectType.LO_Food:
                    {
                        heatingLoad.OtherHeatLoad += m_loadItem.DjRfhXr + m_loadItem.DjRfhQr;
                        break;
                    }
                case HcObjectType.LO_Ground:
                    {
                        heatingLoad.BaseHeatLoad += m_loadItem.Qj;
                        heatingLoad.AdditionHeatLoad += m_loadItem.Q1;
                        break;
                    }
                case HcObjectType.LO_AerialBoard:
                    {
                        heatingLoad.BaseHeatLoad += m_loadItem.Qj;
                        heatingLoad.AdditionHeatLoad += m_loadItem.Q1;
                        break;
                    }
                case HcObjectType.LO_InWall:
                case HcObjectType.LO_InWindow:
                case HcObjectType.LO_Stringboard:
                case HcObjectType.LO_InDoor:
                    {
                        heatingLoad.BaseHeatLoad += m_loadItem.Qj;
                        // When IsHjCr is set, HjFh goes to InterRoomHeatLoad in place of Q1; Qj is
                        // added either way.
                        if (m_loadItem.IsHjCr)
                        {
                            heatingLoad.InterRoomHeatLoad += m_loadItem.HjFh;
                        }
                        else
                        {
                            heatingLoad.AdditionHeatLoad += m_loadItem.Q1;
                        }
                        break;
                    }
                case HcObjectType.LO_Lighting:
                    {
                        heatingLoad.OtherHeatLoad += (m_loadItem.DjRfhXr + m_loadItem.DjRfhQr) ;
                        break;
                    }
                case HcObjectType.LO_Other:
                    {
                        // LO_Other contributes its HeatLoad value rather than the sensible and
                        // latent fields.
                        heatingLoad.OtherHeatLoad += m_loadItem.HeatLoad;
                        break;
                    }
                case HcObjectType.LO_Roof:
                    {
                        heatingLoad.BaseHeatLoad += m_loadItem.Qj;
                        heatingLoad.AdditionHeatLoad += m_loadItem.Q1;
                        break;
                    }
                case HcObjectType.LO_SkyLight:
                    {
                        heatingLoad.BaseHeatLoad += m_loadItem.Qj;
                        heatingLoad.AdditionHeatLoad += m_loadItem.Q1;
                        break;
                    }
                case HcObjectType.LO_OutWall:
                    {
                        heatingLoad.BaseHeatLoad += m_loadItem.Qj;
                        heatingLoad.AdditionHeatLoad += m_loadItem.Q1;
                        break;
                    }
                case HcObjectType.LO_Water:
                    {
                        heatingLoad.OtherHeatLoad += m_loadItem.DjRfhXr + m_loadItem.DjRfhQr;
                        break;
                    }
                // Fresh air adds nothing here; its heating is split between AppendToKTLoad and
                // AppendToXFDealLoad.
                case HcObjectType.LO_FreshAir:
                    {
                        break;
                    }
                case HcObjectType.LO_OutWindow:
                    {
                        heatingLoad.BaseHeatLoad += m_loadItem.Qj;
                        heatingLoad.AdditionHeatLoad += m_loadItem.Q1;
                        heatingLoad.GapFilterAirLoad += m_loadItem.Q2;
                        break;
                    }
            }
        }

        /// <summary>
        /// Adds this item's heating to an AirConditioningHeatingResult. Qj is never used here:
        /// ArcWall, SkyLight, OutWall, Roof, AerialBoard and Ground add Q1, the window types Q1 +
        /// Q2 and LO_OutDoor Q1 + Q2 + Q3, all as sensible heating, while the remaining listed
        /// types add their sensible, latent and, for most, humidity values. Unlisted types add
        /// nothing.
        /// </summary>
        public void AppendToKTLoad(ref AirConditioningHeatingResult ktload)
        {
            switch (m_type)
            {
                case HcObjectType.LO_ArcWall:
                    {
                        ktload.HeatingSensibleLoad += m_loadItem.Q1;
                        break;
                    }
                case HcObjectType.LO_FreshAir:
                    {
                        // Fresh air adds only what is left after the part AppendToXFDealLoad
                        // assigns to the fresh-air result: DjRfhXr 500 and HeatTakeonXrLoad 300
                        // add 200 here and 300 there, so together the two methods account for the
                        // full 500.
                        ktload.HeatingSensibleLoad += m_loadItem.DjRfhXr;
                        ktload.HeatingSensibleLoad -= m_loadItem.HeatTakeonXrLoad;
                        ktload.HeatingLatentLoad += m_loadItem.DjRfhQr;
                        ktload.HeatingLatentLoad -= m_loadItem.HeatTakeonQrLoad;
                        ktload.HeatingHumidityLoad += m_loadItem.DjSfh;
                        ktload.HeatingHumidityLoad -= m_loadItem.HeatTakeonsLoad;
                        break;
                    }
                case HcObjectType.LO_FlyWindow:
                    {
                        ktload.HeatingSensibleLoad += m_loadItem.Q1+ m_loadItem.Q2;
                        break;
                    }
                case HcObjectType.LO_Body:
                    {
                        ktload.HeatingSensibleLoad += m_loadItem.DjRfhXr;
                        ktload.HeatingLatentLoad += m_loadItem.DjRfhQr;
                        ktload.HeatingHumidityLoad += m_loadItem.DjSfh;
                        break;
                    }
                case HcObjectType.LO_Equipment:
                    {
                        // Equipment and Lighting add sensible and latent heating but no humidity
                        // value.
                        ktload.HeatingSensibleLoad += m_loadItem.DjRfhXr;
                        ktload.HeatingLatentLoad += m_loadItem.DjRfhQr;
                        break;
                    }
                case HcObjectType.LO_Filter:
                    {
                        ktload.HeatingSensibleLoad += m_loadItem.DjRfhXr;
                        ktload.HeatingLatentLoad += m_loadItem.DjRfhQr;
                        ktload.HeatingHumidityLoad += m_loadItem.DjSfh;
                        break;
                    }
                case HcObjectType.LO_Chemistry:
                    {
                        ktload.HeatingSensibleLoad += m_loadItem.DjRfhXr;
                        ktload.HeatingLatentLoad += m_loadItem.DjRfhQr;
                        ktload.HeatingHumidityLoad += m_loadItem.DjSfh;
                        break;
                    }
                case HcObjectType.LO_SkyLight:
                    {
                        ktload.HeatingSensibleLoad += m_loadItem.Q1;
                        break;
                    }
                case HcObjectType.LO_OutDoor:
                    {
                        ktload.HeatingSensibleLoad += (m_loadItem.Q1 + m_loadItem.Q2 + m_loadItem.Q3);
                        break;
                    }
                case HcObjectType.LO_Water:
                    {
                        ktload.HeatingSensibleLoad += m_loadItem.DjRfhXr;
                        ktload.HeatingLatentLoad += m_loadItem.DjRfhQr;
                        ktload.HeatingHumidityLoad += m_loadItem.DjSfh;
                        break;
                    }
                case HcObjectType.LO_InWall:
                case HcObjectType.LO_InWindow:
                case HcObjectType.LO_Stringboard:
                case HcObjectType.LO_InDoor:
                    {
                        // Same IsHjCr choice as in AppendToHeatLoad: HjFh when set, otherwise Q1,
                        // both as sensible heating.
                        if (m_loadItem.IsHjCr)
                        {
                            ktload.HeatingSensibleLoad += m_loadItem.HjFh;
                        }
                        else
                        {
                            ktload.HeatingSensibleLoad += m_loadItem.Q1;
                        }
                        break;
                    }
                case HcObjectType.LO_Lighting:
                    {
                        ktload.HeatingSensibleLoad += m_loadItem.DjRfhXr;
                        ktload.HeatingLatentLoad += m_loadItem.DjRfhQr;
                        break;
                    }
                case HcObjectType.LO_OutWindow:
                    {
                        ktload.HeatingSensibleLoad += m_loadItem.Q1 + m_loadItem.Q2;
                        break;
                    }
                case HcObjectType.LO_OutWall:
                    {
                        ktload.HeatingSensibleLoad += m_loadItem.Q1;
                        break;
                    }
                case HcObjectType.LO_Roof:
                    {
                        ktload.HeatingSensibleLoad += m_loadItem.Q1;
                        break;
                    }
                case HcObjectType.LO_Other:
                    {
                        // LO_Other puts HeatLoad into sensible heating and also adds its humidity
                        // value DjSfh.
                        ktload.HeatingSensibleLoad += m_loadItem.HeatLoad;
                        ktload.HeatingHumidityLoad += m_loadItem.DjSfh;
                        break;
                    }
                case HcObjectType.LO_AerialBoard:
                    {
                        ktload.HeatingSensibleLoad += m_loadItem.Q1;
                        break;
                    }
                case HcObjectType.LO_Ground:
                    {
                        ktload.HeatingSensibleLoad += m_loadItem.Q1;
                        break;
                    }
                case HcObjectType.LO_FlowWater:
                    {
                        ktload.HeatingSensibleLoad += m_loadItem.DjRfhXr;
                        ktload.HeatingLatentLoad += m_loadItem.DjRfhQr;
                        ktload.HeatingHumidityLoad += m_loadItem.DjSfh;
                        break;
                    }
                case HcObjectType.LO_Food:
                    {
                        ktload.HeatingSensibleLoad += m_loadItem.DjRfhXr;
                        ktload.HeatingLatentLoad += m_loadItem.DjRfhQr;
                        ktload.HeatingHumidityLoad += m_loadItem.DjSfh;
                        break;
                    }
            }
        }

        /// <summary>
        /// Only LO_FreshAir contributes; every other type leaves XFDealLoad unchanged.
        /// </summary>
        public void AppendToXFDealLoad(ref Result XFDealLoad)
        {
            switch (m_type)
            {
                case HcObjectType.LO_FreshAir:
                    {

                        // Result's getters return its field arrays directly, so appending into
                        // these locals changes XFDealLoad's own sensible, latent and humidity
                        // profiles; the total CoolingLoad profile is not updated.
                        double[] ary = XFDealLoad.CoolingSensibleLoad;
                        Append(ref ary, m_loadItem.TakeonXrLoad);
                        double[] ary2 = XFDealLoad.CoolingLatentLoad;
                        Append(ref ary2, m_loadItem.TakeonQrLoad);
                        double[] ary3 = XFDealLoad.CoolingHumidityLoad;
                        Append(ref ary3, m_loadItem.TakeonSLoad);
                        // The heating setters store the new sums, so XFDealLoad.HeatingLoad
                        // reflects the added sensible and latent parts on its next read.
                        XFDealLoad.HeatingSensibleLoad += m_loadItem.HeatTakeonXrLoad;
                        XFDealLoad.HeatingLatentLoad += m_loadItem.HeatTakeonQrLoad;
                        XFDealLoad.HeatingHumidityLoad += m_loadItem.HeatTakeonsLoad;
                        break;
                    }
            }
        }
    }
}
