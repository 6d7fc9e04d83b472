/*
 * Converts between Revit MEP system types, the names of their system classifications and the
 * Chinese labels shown to users, and fills in system abbreviations that are empty. The name
 * lookups scan a list the caller supplies and return the first type whose Name matches exactly, or
 * null. The two SetSystemSimple overloads pass the type's Name through GetDuctSystemTypeCH or
 * GetPipeSystemTypeCH and then pick a code from the resulting label. The US and CH tables are
 * inverses of each other for the entries they list, and both return any other input unchanged.
 * Writing a parameter through SetSystemSimple needs a transaction that the caller has already
 * opened.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using System.Collections.Generic;

namespace WelviVio.HVAC
{
    /// <summary>
    /// Holds no state: every member is static and reads only its arguments, so the methods can be
    /// called in any order.
    /// </summary>
    public class AssistSystemType
    {
        /// <summary>
        /// 根据管道系统类型名字获取管道类型
        /// </summary>
        /// <param name="name"></param>
        /// <param name="list"></param>
        /// <returns></returns>
        public static PipingSystemType getPipingSystemTypeAccordName(string name, List<PipingSystemType> list)
        {
            // Stays null when the list is empty or no name matches, so callers must check the
            // result before using it.
            PipingSystemType piptyp = null;
            foreach (PipingSystemType pipTyp in list)
            {
                // The comparison is exact and case-sensitive, so "Supply" does not match "supply"
                // or "Supply ".
                if (pipTyp.Name == name)
                {
                    piptyp = pipTyp;
                    // Stopping at the first hit means that if two types share a name, the one that
                    // comes earlier in the list wins.
                    break;
                }
            }
            return piptyp;
        }
        /// <summary>
        /// 通过风管系统类型名称得到风管系统类型
        /// </summary>
        /// <param name="name"></param>
        /// <param name="list"></param>
        /// <returns></returns>
        public static MechanicalSystemType getMechanicalSystemTypeAccordName(string name, List<MechanicalSystemType> list)
        {
            // Same linear search as the piping lookup: this is null when nothing matches, and the
            // first of any duplicate names is returned.
            MechanicalSystemType mst = null;
            foreach (MechanicalSystemType item in list)
            {
                if (item.Name == name)
                {
                    mst = item;
                    break;
                }
            }
            return mst;
        }
        /// <summary>
        /// 通过管道系统类型得到其所属类型
        /// </summary>
        /// <param name="pst"></param>
        /// <returns></returns>
        public static string accordPiingSystemTypeNameGetSystemClass(PipingSystemType pst)
        {
            // Stays empty for classifications that no group below lists, such as Global, Fitting
            // or UndefinedSystemClassification. The three checks cover separate sets of values, so
            // at most one of them assigns.
            string systemClass = "";
            if (pst.SystemClassification == MEPSystemClassification.DomesticColdWater
                || pst.SystemClassification == MEPSystemClassification.DomesticHotWater
                || pst.SystemClassification == MEPSystemClassification.OtherPipe
                || pst.SystemClassification == MEPSystemClassification.Sanitary)
            {
                // Domestic cold water, domestic hot water, other pipe and sanitary all fall under
                // the water supply and drainage label.
                systemClass = "给排水系统";
            }
            if (pst.SystemClassification == MEPSystemClassification.FireProtectDry
                || pst.SystemClassification == MEPSystemClassification.FireProtectPreaction
                || pst.SystemClassification == MEPSystemClassification.FireProtectOther
                || pst.SystemClassification == MEPSystemClassification.FireProtectWet)
            {
                // All four fire protection classifications (dry, preaction, other and wet) share
                // the fire protection label.
                systemClass = "消防系统";
            }
            // Vent is grouped here with supply and return hydronic under the HVAC water label; for
            // example, a type classified as Vent returns "空调水系统".
            if (pst.SystemClassification == MEPSystemClassification.Vent
                    || pst.SystemClassification == MEPSystemClassification.ReturnHydronic
                    || pst.SystemClassification == MEPSystemClassification.SupplyHydronic)
            {
                systemClass = "空调水系统";
            }
            return systemClass;
        }
        /// <summary>
        /// 通过风管系统类型得到其所属类型
        /// </summary>
        /// <param name="mst"></param>
        /// <returns></returns>
        public static string accordMechanicalSystemTypeNameGetSystemClass(MechanicalSystemType mst)
        {
            // Only supply, return and exhaust air give the HVAC air label; OtherAir and any other
            // classification return an empty string.
            string systemClass = "";
            if (mst.SystemClassification == MEPSystemClassification.SupplyAir
                || mst.SystemClassification == MEPSystemClassification.ReturnAir
                || mst.SystemClassification == MEPSystemClassification.ExhaustAir)
            {
                systemClass = "空调风系统";
            }
            return systemClass;
        }
        /// <summary>
        /// 根据输入的系统名称  赋上相应的系统代号
        /// </summary>
        /// <param name="mst"></param>
        public static void SetSystemSimple(MechanicalSystemType mst)
        {
            string simple = "";
            // Reads the type's built-in system abbreviation parameter; the code below uses it only
            // after choosing a code.
            Parameter para = mst.get_Parameter(BuiltInParameter.RBS_SYSTEM_ABBREVIATION_PARAM);
            // The Name is first translated to a Chinese label. Because the CH table returns
            // unknown input unchanged, both "SupplyAir" and a type already named "送风" reach the 送风
            // case and get "SFG". A name such as "Supply Air 2" falls to the default "FG".
            switch (GetDuctSystemTypeCH(mst.Name))
            {
                case "送风":
                    simple = "SFG";
                    break;
                case "回风":
                    simple = "HFG";
                    break;
                case "排风":
                    simple = "PFG";
                    break;

                default:
                    simple = "FG";
                    break;
            }
            // The code is written only when the current abbreviation is null or empty, so an
            // abbreviation the user has already set is kept.
            if (para.AsString()==null||para.AsString() == "")
            {
                para.Set(simple);
            }
        }
        /// <summary>
        /// 根据输入的系统名称  赋上相应的系统代号
        /// </summary>
        /// <param name="pst"></param>
        public static void SetSystemSimple(PipingSystemType pst)
        {
            string simple = "";
            // As with the duct overload, the Name can be an English classification name such as
            // "ReturnHydronic" (giving 循环回水, then "XHHS") or the Chinese label itself. Labels
            // without their own case, for example 其他消防系统, 预作用消防系统, 其他 and 全局, get "SG".
            switch (GetPipeSystemTypeCH(pst.Name))
            {
                case "循环供水":
                    simple = "XHGS";
                    break;
                case "循环回水":
                    simple = "XHHS";
                    break;
                case "家用冷水":
                    simple = "JYLS";
                    break;
                case "家用热水":
                    simple = "JYRS";
                    break;
                case "湿式消防系统":
                    simple = "SSXF";
                    break;
                case "干式消防系统":
                    simple = "GSXF";
                    break;
                case "卫生设备":
                    simple = "WSSB";
                    break;
                case "通风孔":
                    simple = "TFK";
                    break;
                default:
                    simple = "SG";
                    break;
            }
            Parameter para = pst.get_Parameter(BuiltInParameter.RBS_SYSTEM_ABBREVIATION_PARAM);
            // Writes the chosen code only when the abbreviation currently reads as the empty
            // string; any other existing value is left unchanged.
            if (para.AsString() == "")
            {
                para.Set(simple);
            }
        }
        #region 风系统类型
        /// <summary>
        /// 获得风管系统类型的英文(原生API)
        /// </summary>
        /// <param name="enumName"></param>
        /// <returns></returns>
        public static string GetDuctSystemTypeUS(string enumName)
        {
            // Maps a Chinese duct label back to its English classification name; for example, "回风"
            // gives "ReturnAir". Input that is not in the table, including an English name, is
            // returned as it is, so calling this twice does no harm.
            string systemType = "";
            switch (enumName)
            {
                case "排风":
                    systemType = "ExhaustAir";
                    break;
                case "管件":
                    systemType = "Fitting";
                    break;
                case "全局":
                    systemType = "Global";
                    break;
                case "其他通风":
                    systemType = "OtherAir";
                    break;
                case "回风":
                    systemType = "ReturnAir";
                    break;
                case "送风":
                    systemType = "SupplyAir";
                    break;
                case "未定义":
                    systemType = "UndefinedSystemType";
                    break;
                default:
                    systemType = enumName;
                    break;
            }
            return systemType;
        }
        /// <summary>
        /// 获得管道系统类型的英文(原生API)
        /// </summary>
        /// <param name="enumName"></param>
        /// <returns></returns>
        public static string GetPipeSystemTypeUS(string enumName)
        {
            // Chinese-to-English table for piping labels, the reverse of GetPipeSystemTypeCH for
            // all fourteen entries; for example, "湿式消防系统" gives "FireProtectWet". Unknown input is
            // returned unchanged.
            string systemType = "";
            switch (enumName)
            {
                case "家用冷水":
                    systemType = "DomesticColdWater";
                    break;
                case "家用热水":
                    systemType = "DomesticHotWater";
                    break;
                case "干式消防系统":
                    systemType = "FireProtectDry";
                    break;
                case "其他消防系统":
                    systemType = "FireProtectOther";
                    break;
                case "预作用消防系统":
                    systemType = "FireProtectPreaction";
                    break;
                case "湿式消防系统":
                    systemType = "FireProtectWet";
                    break;
                case "管件":
                    systemType = "Fitting";
                    break;
                case "全局":
                    systemType = "Global";
                    break;
                case "其他":
                    systemType = "OtherPipe";
                    break;
                case "循环回水":
                    systemType = "ReturnHydronic";
                    break;
                case "卫生设备":
                    systemType = "Sanitary";
                    break;
                case "循环供水":
                    systemType = "SupplyHydronic";
                    break;
                case "未定义":
                    systemType = "UndefinedSystemType";
                    break;
                case "通风孔":
                    systemType = "Vent";
                    break;
                default:
                    systemType = enumName;
                    break;
            }
            return systemType;
        }
        /// <summary>
        /// 判断是否是 风管或者管道系统
        /// </summary>
        /// <param name="system"></param>
        /// <returns></returns>
        public static bool IsDuctOrPipeSystem(string system)
        {
            // True only for the three Chinese air labels (supply, return and exhaust). Any other
            // string, including piping labels and null, gives false.
            bool flag = false;
            if (system == "送风" || system == "回风" || system == "排风")
            {
                flag = true;
            }
            else
            {
                flag = false;
            }
            return flag;
        }
        /// <summary>
        /// 获得风管系统类型的中文(原生API)
        /// </summary>
        /// <param name="enumName"></param>
        /// <returns></returns>
        public static string GetDuctSystemTypeCH(string enumName)
        {
            // English-to-Chinese table for duct classification names, the reverse of
            // GetDuctSystemTypeUS. An unmatched name, such as a user-chosen type name, comes back
            // unchanged, and SetSystemSimple relies on this passthrough.
            string systemType = "";
            switch (enumName)
            {
                case "ExhaustAir":
                    systemType = "排风";
                    break;
                case "Fitting":
                    systemType = "管件";
                    break;
                case "Global":
                    systemType = "全局";
                    break;
                case "OtherAir":
                    systemType = "其他通风";
                    break;
                case "ReturnAir":
                    systemType = "回风";
                    break;
                case "SupplyAir":
                    systemType = "送风";
                    break;
                case "UndefinedSystemType":
                    systemType = "未定义";
                    break;
                default:
                    systemType = enumName;
                    break;
            }
            return systemType;
        }
        /// <summary>
        /// 获得管道系统类型的中文(原生API)
        /// </summary>
        /// <param name="enumName"></param>
        /// <returns></returns>
        public static string GetPipeSystemTypeCH(string enumName)
        {
            // English-to-Chinese table for piping classification names; for example,
            // "SupplyHydronic" gives "循环供水". An unmatched input is returned unchanged, so a label
            // that is already Chinese stays as it is.
            string systemType = "";
            switch (enumName)
            {
                case "DomesticColdWater":
                    systemType = "家用冷水";
                    break;
                case "DomesticHotWater":
                    systemType = "家用热水";
                    break;
                case "FireProtectDry":
                    systemType = "干式消防系统";
                    break;
                case "FireProtectOther":
                    systemType = "其他消防系统";
                    break;
                case "FireProtectPreaction":
                    systemType = "预作用消防系统";
                    break;
                case "FireProtectWet":
                    systemType = "湿式消防系统";
                    break;
                case "Fitting":
                    systemType = "管件";
                    break;
                case "Global":
                    systemType = "全局";
                    break;
                case "OtherPipe":
                    systemType = "其他";
                    break;
                case "ReturnHydronic":
                    systemType = "循环回水";
                    break;
                case "Sanitary":
                    systemType = "卫生设备";
                    break;
                case "SupplyHydronic":
                    systemType = "循环供水";
                    break;
                case "UndefinedSystemType":
                    systemType = "未定义";
                    break;
                case "Vent":
                    systemType = "通风孔";
                    break;
                default:
                    systemType = enumName;
                    break;
            }
            return systemType;
        }
        /// <summary>
        /// 根据枚举名字获取枚举类型
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static MEPSystemClassification GetMEPSystemClassificationByName(string name)
        {
            // Maps an exact, case-sensitive enum member name to the MEPSystemClassification value.
            // A name that is misspelled, not listed or null (a null string in a switch goes to
            // default) gives UndefinedSystemClassification, so the caller cannot tell that result
            // apart from the literal "UndefinedSystemClassification".
            MEPSystemClassification msc = MEPSystemClassification.UndefinedSystemClassification;
            switch (name)
            {
                case "CableTrayConduit":
                    msc = MEPSystemClassification.CableTrayConduit;
                    break;
                case "Communication":
                    msc = MEPSystemClassification.Communication;
                    break;
                case "CondensateDrain":
                    msc = MEPSystemClassification.CondensateDrain;
                    break;
                case "Controls":
                    msc = MEPSystemClassification.Controls;
                    break;
                case "DataCircuit":
                    msc = MEPSystemClassification.DataCircuit;
                    break;
                case "DomesticColdWater":
                    msc = MEPSystemClassification.DomesticColdWater;
                    break;
                case "DomesticHotWater":
                    msc = MEPSystemClassification.DomesticHotWater;
                    break;
                case "ExhaustAir":
                    msc = MEPSystemClassification.ExhaustAir;
                    break;
                case "FireAlarm":
                    msc = MEPSystemClassification.FireAlarm;
                    break;
                case "FireProtectDry":
                    msc = MEPSystemClassification.FireProtectDry;
                    break;
                case "FireProtectOther":
                    msc = MEPSystemClassification.FireProtectOther;
                    break;
                case "FireProtectPreaction":
                    msc = MEPSystemClassification.FireProtectPreaction;
                    break;
                case "FireProtectWet":
                    msc = MEPSystemClassification.FireProtectWet;
                    break;
                case "Fitting":
                    msc = MEPSystemClassification.Fitting;
                    break;
                case "Global":
                    msc = MEPSystemClassification.Global;
                    break;
                case "NurseCall":
                    msc = MEPSystemClassification.NurseCall;
                    break;
                case "OtherAir":
                    msc = MEPSystemClassification.OtherAir;
                    break;
                case "OtherPipe":
                    msc = MEPSystemClassification.OtherPipe;
                    break;
                case "PowerBalanced":
                    msc = MEPSystemClassification.PowerBalanced;
                    break;
                case "PowerCircuit":
                    msc = MEPSystemClassification.PowerCircuit;
                    break;
                case "PowerUnBalanced":
                    msc = MEPSystemClassification.PowerUnBalanced;
                    break;
                case "Recirculation":
                    msc = MEPSystemClassification.Recirculation;
                    break;
                case "ReturnAir":
                    msc = MEPSystemClassification.ReturnAir;
                    break;
                case "ReturnHydronic":
                    msc = MEPSystemClassification.ReturnHydronic;
                    break;
                case "Sanitary":
                    msc = MEPSystemClassification.Sanitary;
                    break;
                case "Security":
                    msc = MEPSystemClassification.Security;
                    break;
                case "Storm":
                    msc = MEPSystemClassification.Storm;
                    break;
                case "SupplyAir":
                    msc = MEPSystemClassification.SupplyAir;
                    break;
                case "SupplyHydronic":
                    msc = MEPSystemClassification.SupplyHydronic;
                    break;
                case "SwitchTopology":
                    msc = MEPSystemClassification.SwitchTopology;
                    break;
                case "Telephone":
                    msc = MEPSystemClassification.Telephone;
                    break;
                case "UndefinedSystemClassification":
                    msc = MEPSystemClassification.UndefinedSystemClassification;
                    break;
                case "Vent":
                    msc = MEPSystemClassification.Vent;
                    break;
                default:
                    msc = MEPSystemClassification.UndefinedSystemClassification;
                    break;
            }
            return msc;
        }
        #endregion
    }
}
