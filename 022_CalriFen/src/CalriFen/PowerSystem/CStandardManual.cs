/*
 * Static lookups into an electrical standards database: wire ampacity and cross-section,
 * protection pipe diameter, switch rating, and name/ID conversions for wire types, pipe types,
 * laying modes and switch types. Each method builds one SQL string, runs it through DBhelper,
 * writes the answer to a ref argument and returns whether it was found. Numeric results count as
 * missing when the reader gives -1, text results when it gives an empty string, and ID lookups
 * when the text cannot be parsed as an int. Text arguments go through EscapeSql before being
 * placed in quotes; numbers are concatenated as they are.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalriFen.PowerSystem
{
    public class CStandardManual
    {
        /// <summary>
        /// The class keeps no state and every other member is static, so the public constructor has
        /// nothing to set up.
        /// </summary>
        public CStandardManual()
        {
        }

        /// <summary>
        /// Doubles each single quote, so a value a'b ends up as 'a''b' inside the SQL literal; null
        /// stays null.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
        
        /// <summary>
        /// Two chained queries: the first picks the smallest ampacity strictly above the computed
        /// current dIc for this wire type and conductor count, the second reads the section of the
        /// row with exactly that ampacity. For example, with ampacities 20, 32 and 40 for the type
        /// and dIc 25, dIs becomes 32 and dS the section of the 32 row.
        /// </summary>
        public static bool GetWireSAndA(string szType, ushort nNum, double dIc, ref double dS, ref double dIs)
        {
            // An empty type, a zero count or a non-positive current returns false at once and
            // leaves dS and dIs unchanged.
            if (szType != "" && nNum > 0 && dIc > 0)
            {
                // limit 0,1 after the ascending sort keeps one row, the smallest ampacity above
                // dIc; no row means the current exceeds every entry for this type and count.
                string szSql = "select wireampacity from wireampacity where wiretypeid =(select id  from wiretype where wiretype ='" + EscapeSql(szType) + "') and wirenum = "
                             + nNum + " and wireampacity > " + dIc + "  order by wireampacity asc limit 0,1";
                dIs = DBhelper.GetReader(szSql);

                // Runs whatever the first query returned; both outputs are written before the -1
                // check below, so a false result can still leave one of them set.
                string szSql2 = "select wiresection from wirestdsection where id = (select wiresectionid from wireampacity where wiretypeid =(select id  from wiretype where wiretype ='" + EscapeSql(szType) + "') and wirenum = "
                             + nNum + " and wireampacity = " + dIs + ")";
                dS = DBhelper.GetReader(szSql2);

                if (dIs == -1 || dS == -1)
                    return false;
                return true;
            }
            return false;
        }
        /// <summary>
        /// 功能：根据导线芯数、线规、导线型号查找套管直径
        /// <paramref name="szType"/>导线型号
        /// <paramref name="nNum"/>导线数量
        /// <paramref name="dS"/>线规
        /// <paramref name="dPipeDia"/>套管直径
        /// </summary>
        public static bool GetPipeDia(string szType, ushort nNum, double dS, string pipeType, ref double dPipeDia)
        {
            // The section is matched by exact equality, so dS must be one of the standard sections
            // stored in wirestdsection, such as a value returned by GetWireSAndA.
            if (szType != "" && nNum > 0 && dS > 0)
            {
                // pipeType does not get the emptiness check the other arguments get; an empty pipe
                // type matches no row unless a pipetype is stored empty.
                string szSql = "select pipedia from wireprotectionpipe where wiretypeid =(select id  from wiretype where wiretype ='" + EscapeSql(szType) + "') and wirenum = "
                             + nNum + " and wiresectionid =(select id from wirestdsection where wiresection = " + dS + ") and pipetypeid = (select id  from wireprotectionpipetype where pipetype='" + EscapeSql(pipeType) + "')";
                dPipeDia = DBhelper.GetReader(szSql);
                if (dPipeDia == -1)
                    return false;
                return true;
            }
            return false;
        }
        /// <summary>
        /// 功能：根据开关型号和计算电流差找到开关的额定电流
        /// <paramref name="szType"/>开关型号
        /// <paramref name="dIc"/>线路计算电流
        /// <paramref name="strSpec"/>查找到的规格
        /// </summary>
        public static bool GetSwitchSpec (string szType, double dIc,ref double strSpec)
        {
            //先查找比该线路计算电流大的最小电流值
            string szSql = "select ie from switchspec where switchtypeid =(select id from switchtype where switchtype ='"
                           + EscapeSql(szType) + "') and ie > " + dIc + " order by ie asc limit 0,1";
            // Takes the smallest rated current strictly greater than dIc, so a current equal to a
            // rating moves up to the next one: with ratings 16, 20 and 25 and dIc 20, the result
            // is 25. Unlike the wire lookups, the inputs are not checked.
            strSpec = DBhelper.GetReader(szSql);

            if (strSpec != -1)
                return true;
            return false;
        }

        /// <summary>
        /// 功能：查找所有的导线类型
        /// <paramref name="vecWireType"/>存储导线类型的列表
        /// </summary>
        public static bool GetAllWireType(ref List<string> vecWireType)
        {
            // Empties the list object the caller passed in before the reference is replaced with
            // the reader's list, so any other reference to that object also sees it cleared; a
            // null argument throws here.
            vecWireType.Clear();
            string szSql = "select wiretype from wiretype";
            vecWireType = DBhelper.GetReaderList(szSql);
            if (vecWireType != null && vecWireType.Count > 0)
                return true;
            return false;
        }

        /// <summary>
        /// 功能：通过Id查找到WireType
        /// <paramref name="nId"ID号/>
        /// <paramref name="strWireType"传出导线类型/>
        /// </summary>
        public static bool GetWireTypeById (int nId, ref string strWireType)
        {
            // nId is an int, so it goes into the SQL without quoting or escaping.
            string szSql = "select wiretype from wiretype where id = " + nId;
            strWireType = DBhelper.GetReaderStr(szSql);
            // Trims before comparing, so a value of only spaces counts as not found; the pipe,
            // laying-mode and switch lookups below compare without trimming.
            if (strWireType.Trim() != "")
                return true;
            return false;
        }

        /// <summary>
        /// 功能：根据WireType查找相应的ID
        /// <paramref name="szWireType"传入WireType/>
        /// <paramref name="nID"传出ID/>
        /// </summary>
        public static bool GetIdByWireType (string szWireType, ref int nId)
        {
            string szSql = "select id from wiretype where wiretype ='" + EscapeSql(szWireType) + "'";
            try
            {
                // Whatever the reader returns is parsed as an int; empty or non-numeric text
                // throws, is caught below and returns false with nId left at its earlier value.
                nId = int.Parse(DBhelper.GetReaderStr(szSql));
                if (nId != -1)
                    return true;
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 功能：根据WireType查找WireName
        /// <paramref name="szWireType"传入WireType/>
        /// <paramref name="strWireName传出WireName/>
        /// </summary>
        public static bool GetWireNameByWireType (string szWireType, ref string strWireName)
        {
            string szSql = "select wirename from wiretype where wiretype ='" + EscapeSql(szWireType) + "'";
            // Uses the same trimmed emptiness check as GetWireTypeById, so a wire type whose
            // wirename is blank reports false.
            strWireName = DBhelper.GetReaderStr(szSql);
            if (strWireName.Trim() != "")
                return true;
            return false;
        }

        /// <summary>
        /// 功能：通过导线规格对应的ID查找导线规格
        /// <paramref name="nId"传入ID/>
        /// <paramref name="dS"传出导线规格/>
        /// </summary>
        public static bool GetWireSById (int nId, ref double dS)
        {
            string szSql = "select wiresection from wirestdsection where id = " + nId;
            // -1 is the only failure signal here; any other value, including 0, counts as found.
            dS = DBhelper.GetReader(szSql);
            if (dS != -1)
                return true;
            return false;
        }


        /// <summary>
        /// 功能：根据导线规格查找对应的ID
        /// <paramref name="dS"传入导线规格/>
        /// </summary>
        public static bool GetIdByWireS (double dS, ref int nId)
        {
            // dS is written into the SQL as a number and matched with equality, so only a section
            // stored exactly as that value is found.
            string szSql = "select id from wirestdsection where wiresection = " + dS;
            try
            {
                nId = int.Parse(DBhelper.GetReaderStr(szSql));
                // This checks the parsed nId, so a -1 result from the reader counts as not
                // found.
                if (nId != -1)
                    return true;
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 功能：查找所有套管类型
        /// <paramref name="vecPipeType传出所有套管类型"/>
        /// </summary>
        public static bool GetAllPipeType (ref List<string> vecPipeType)
        {
            string szSql = "select pipetype from wireprotectionpipetype";
            // Unlike GetAllWireType, the incoming list is not cleared; the reference is simply
            // replaced.
            vecPipeType = DBhelper.GetReaderList(szSql);
            if (vecPipeType != null && vecPipeType.Count > 0)
                return true;
            return false;
        }

        /// <summary>
        /// 功能：通过套管类型对应的ID查找套管类型
        /// <paramref name="nId"传入ID/>
        /// <paramref name="strPipeType"传出套管类型/>
        /// </summary>
        public static bool GetPipeTypeById (int nId, ref string strPipeType)
        {
            string szSql = "select pipetype from wireprotectionpipetype where id = " + nId;
            strPipeType = DBhelper.GetReaderStr(szSql);
            if (strPipeType != "")
                return true;
            return false;
        }

        /// <summary>
        /// 功能：根据套管类型查找对应的ID
        /// <paramref name="szPipeType"传入套管类型/>
        /// </summary>
        public static bool GetIdByPipeType (string szPipeType, ref int nId)
        {
            string szSql = "select id from wireprotectionpipetype where pipetype = '" + EscapeSql(szPipeType) + "'";
            try
            {
                nId = int.Parse(DBhelper.GetReaderStr(szSql));
                if (nId != -1)
                    return true;
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 功能：根据PipeType查找PipeName
        /// <paramref name="szPipeType">PipeType/>
        /// <paramref name="strPipeName"传出PipeName/>
        /// </summary>
        public static bool GetPipeNameByPipeType (string szPipeType, ref string strPipeName)
        {
            string szSql = "select pipename from wireprotectionpipetype where pipetype ='" + EscapeSql(szPipeType) + "'";
            strPipeName = DBhelper.GetReaderStr(szSql);
            if (strPipeName != "")
                return true;
            return false;
        }

        /// <summary>
        /// 功能：拿到所有的敷设方式
        /// <paramref name="vecLayingMode"传出敷设方式/>
        /// </summary>
        public static bool GetAllLayingMode (ref List<string> vecLayingMode)
        {
            string szSql = "select mode from layingmode";
            vecLayingMode = DBhelper.GetReaderList(szSql);
            if (vecLayingMode != null && vecLayingMode.Count > 0)
                return true;
            return false;
        }

        /// <summary>
        /// 功能：通过敷设方式ID查找名称
        /// <paramref name="nId"传入ID/>
        /// <paramref name="strLayingMode"传出敷设方式/>
        /// </summary>
        public static bool GetLayingModeById (int nId, ref string strLayingMode)
        {
            string szSql = "select mode from layingmode where id = " + nId; ;
            strLayingMode = DBhelper.GetReaderStr(szSql);
            if (strLayingMode != "")
                return true;
            return false;
        }

        /// <summary>
        /// 功能：根据敷设方式查找对应的ID
        /// <paramref name="szLayingMode"传入敷设方式/>
        /// </summary>
        public static bool GetIdByLayingMode (string szLayingMode, ref int nId)
        {
            string szSql = "select id from layingmode where mode = '" + EscapeSql(szLayingMode) + "'";
            try
            {
                nId = int.Parse(DBhelper.GetReaderStr(szSql));
                if (nId != -1)
                    return true;
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 功能：根据敷设方式查找相应的备注
        /// <paramref name="szLayingMode"传入敷设方式/>
        /// <paramref name="strNote传出备注/>
        /// </summary>
        public static bool GetNoteByLayingMode (string szLayingMode, ref string strNote)
        {
            // Returns true only for a non-empty note, so a laying mode with a blank note reports
            // false as if the mode were missing.
            string szSql = "select note from layingmode where mode = '" + EscapeSql(szLayingMode) + "'";
            strNote = DBhelper.GetReaderStr(szSql);
            if (strNote != "")
                return true;
            return false;
        }

        /// <summary>
        /// 功能：查找开关简称
        /// <paramref name="vecLocalName"传出开关简称/>
        /// </summary>
        public static bool GetAllSwitchLocalName (ref List<string> vecLocalName)
        {
            string szSql = "select localname from switchname";
            vecLocalName = DBhelper.GetReaderList(szSql);
            if (vecLocalName != null && vecLocalName.Count > 0)
                return true;
            return false;
        }

        /// <summary>
        /// 功能：根据简称查找开关名称
        /// <paramref name="szLocalName"传入开关简称/>
        /// <paramref name="szSwitchName"传出开关名称/>
        /// </summary>
        public static bool GetSwitchNameByLocalName (string szLocalName, ref string szSwitchName)
        {
            string szSql = "select name from switchname where localname = '" + EscapeSql(szLocalName) + "'";
            szSwitchName = DBhelper.GetReaderStr(szSql);
            if (szSwitchName != "")
                return true;
            return false;
        }

        /// <summary>
        /// 功能：查找所有开关类型
        /// <paramref name="vecSwitchType"传出开关类型/>
        /// </summary>
        public static bool GetAllSwitchType (ref List<string> vecSwitchType)
        {
            string szSql = "select switchtype from switchtype";
            vecSwitchType = DBhelper.GetReaderList(szSql);
            if (vecSwitchType != null && vecSwitchType.Count > 0)
                return true;
            return false;
        }

        /// <summary>
        /// 功能：通过ID查找开关类型
        /// <paramref name="nID传入ID/>
        /// <paramref name="strSwitchType"传出开关类型/>
        /// </summary>
        public static bool GetSwitchTypeById (int nId, ref string strSwitchType)
        {
            string szSql = "select switchtype from switchtype where id= " + nId;
            strSwitchType = DBhelper.GetReaderStr(szSql);
            if (strSwitchType != "")
                return true;
            return false;
        }

        /// <summary>
        /// 功能：根据开关类型查找对应的ID
        /// <paramref name="szSwitchType传入开关类型"/>
        /// </summary>
        public static bool GetIdBySwitchType (string szSwitchType, ref int nId)
        {
            string szSql = "select id from switchtype where switchtype = '" + EscapeSql(szSwitchType) + "'";
            try
            {
                // Any parsed id other than -1 counts as found, including 0.
                nId = int.Parse(DBhelper.GetReaderStr(szSql));
                if (nId != -1)
                    return true;
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 功能：根据开关类型查找是否为隔离开关
        /// 是隔离开关返回true，否则返回false
        /// </summary>
        public static bool IsSeparate (string szSwitchType)
        {
            string szTemp = "";
            string szSql = "select separator from switchtype where switchtype ='" + EscapeSql(szSwitchType) + "'";
            szTemp = DBhelper.GetReaderStr(szSql);
            // Only the exact text False gives false; True, any other text, or a type with no row
            // at all gives true.
            if (szTemp == "False")
                return false;
            return true;
        }
    }
}
