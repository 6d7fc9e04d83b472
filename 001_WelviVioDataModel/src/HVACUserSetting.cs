/*
 * Stores and retrieves user settings for pipe, duct, fire-protection and layout tools in an XML
 * file named HYAirSystemSetting.xml under Product.DataLocation. The constructor builds that path
 * and loads the document once. Every Get method reads element text from the loaded XmlDocument
 * through XMLOperating.GetNodeText, addressed by a parent element name and a child element name.
 * Every Write method instead passes the file path to XMLOperating.EditNodeText with the same
 * parent and child pair. Grouped settings travel as fixed-position string arrays or as parameter
 * objects whose numbers become text on write and are parsed back on read.
 */
using System;
using System.Linq;
using System.Xml;
using System.IO;
using WelviVio.LIB;

namespace WelviVio.DataModel
{
    /// <summary>
    /// Each Get and Write pair must use identical parent and child names, since XML element names
    /// are case-sensitive; a mismatch means a saved value is never read back.
    /// </summary>
    public class HVACUserSetting
    {
        /// <summary>
        /// Document loaded in the constructor and used by every Get method; no Write method is
        /// given this object, they all work from xmlPath instead.
        /// </summary>
        XmlDocument xmlDoc;
        /// <summary>
        /// Full path of the settings file; it is assigned in the constructor before any method can
        /// run and is passed to every EditNodeText call.
        /// </summary>
        string xmlPath = "";

        /// <summary>
        /// Both fields are set here, path first, so the document that Get methods read and the file
        /// that Write methods edit are the same file.
        /// </summary>
        public HVACUserSetting()
        {
            xmlPath = Path.Combine(Product.DataLocation, "HYAirSystemSetting.xml");
            // Loading happens only here, so a newly constructed HVACUserSetting loads the file as
            // it then stands on disk.
            xmlDoc = XMLOperating.LoadXml(xmlPath);
        }

        #region 末端配件
        /// <summary>
        /// 读取末端自定义配件Text
        /// </summary>
        public string GetAccessoryText()
        {
            // The three accessory settings share the laysetting parent and differ only in their
            // child element name.
            return XMLOperating.GetNodeText(xmlDoc, "laysetting", "accessory");
        }

        /// <summary>
        /// 写入末端自定义配件Text
        /// </summary>
        public void WriteAccessoryText(string text)
        {
            // The text is stored as given, with no check of its content.
            XMLOperating.EditNodeText(xmlPath, "laysetting", "accessory", text);
        }

        #endregion

        #region 口末端配件

        /// <summary>
        /// 读取口末端自定义配件Text
        /// </summary>
        public string GetPipeAccessoryText()
        {
            // Same laysetting parent as GetAccessoryText, child pipeaccessory.
            return XMLOperating.GetNodeText(xmlDoc, "laysetting", "pipeaccessory");
        }

        /// <summary>
        /// 写入口末端自定义配件Text
        /// </summary>
        public void WritePipeAccessoryText(string text)
        {
            XMLOperating.EditNodeText(xmlPath, "laysetting", "pipeaccessory", text);
        }

        #endregion

        #region 采暖水管末端
        /// <summary>
        /// 读取水末端自定义配件Text
        /// </summary>
        public string GetWaterPipeAccessoryText()
        {
            // Child waterpipeaccessory under laysetting, the third entry in that parent.
            return XMLOperating.GetNodeText(xmlDoc, "laysetting", "waterpipeaccessory");
        }

        /// <summary>
        /// 写入水末端自定义配件Text
        /// </summary>
        public void WriteWaterPipeAccessoryText(string text)
        {
            XMLOperating.EditNodeText(xmlPath, "laysetting", "waterpipeaccessory", text);
        }
        #endregion

        #region 消防管道管径类型
        /// <summary>
        /// 读取消防管道管径类型Text
        /// </summary>
        public string GetFireHDTypeValue()
        {
            // The parent name uses mixed case (fireHDtype), which must match the file exactly.
            return XMLOperating.GetNodeText(xmlDoc, "fireHDtype", "type");
        }

        /// <summary>
        /// 写入消防管道管径类型Text
        /// </summary>
        public void WriteFireHDType(string text)
        {
            // Writes the raw text; any meaning of the value is left to the caller.
            XMLOperating.EditNodeText(xmlPath, "fireHDtype", "type", text);
        }

        #endregion

        #region 绘制立管
        /// <summary>
        /// 读取绘制立管配置Text
        /// </summary>
        public string[] GetRiserPipeText()
        {
            // Slots are seeded with empty strings and then all overwritten; the index is the
            // contract with callers: 0 PipeClass, 1 PipingSystemType, 2 PipeDiameter, 3
            // OffsetDown, 4 OffsetUp.
            string[] strs = { "", "", "", "", "" };
            strs[0] = XMLOperating.GetNodeText(xmlDoc, "DrawVerticalPipeSetting", "PipeClass");
            strs[1] = XMLOperating.GetNodeText(xmlDoc, "DrawVerticalPipeSetting", "PipingSystemType");
            strs[2] = XMLOperating.GetNodeText(xmlDoc, "DrawVerticalPipeSetting", "PipeDiameter");
            strs[3] = XMLOperating.GetNodeText(xmlDoc, "DrawVerticalPipeSetting", "OffsetDown");
            strs[4] = XMLOperating.GetNodeText(xmlDoc, "DrawVerticalPipeSetting", "OffsetUp");
            return strs;
        }

        /// <summary>
        /// 写入绘制立管配置Text
        /// </summary>
        public void WriteRiserPipeText(string[] texts)
        {
            // An array shorter than five entries writes nothing and raises no error; for example,
            // a four-element array leaves all five elements unchanged. Entries past index 4 are
            // ignored, and a null array makes Count() throw ArgumentNullException.
            if (texts.Count() >= 5)
            {
                // Indexes map to the same element names, in the same order, as in
                // GetRiserPipeText, so an array returned by that method can be written back
                // directly.
                XMLOperating.EditNodeText(xmlPath, "DrawVerticalPipeSetting", "PipeClass", texts[0]);
                XMLOperating.EditNodeText(xmlPath, "DrawVerticalPipeSetting", "PipingSystemType", texts[1]);
                XMLOperating.EditNodeText(xmlPath, "DrawVerticalPipeSetting", "PipeDiameter", texts[2]);
                XMLOperating.EditNodeText(xmlPath, "DrawVerticalPipeSetting", "OffsetDown", texts[3]);
                XMLOperating.EditNodeText(xmlPath, "DrawVerticalPipeSetting", "OffsetUp", texts[4]);
            }
        }
        #endregion

        #region 绘制风立管
        /// <summary>
        /// 读取绘制风立管配置Text
        /// </summary>
        public string[] GetRiserDuctText()
        {
            // Eight positions: 0 section, 1 ducttype, 2 ductsystemtype, 3 ductdiameter, 4
            // offsetdown, 5 offsetup, 6 ductheight, 7 ductwidth, all under riserductcreate.
            string[] strs = { "", "", "", "", "", "", "", "" };
            strs[0] = XMLOperating.GetNodeText(xmlDoc, "riserductcreate", "section");
            strs[1] = XMLOperating.GetNodeText(xmlDoc, "riserductcreate", "ducttype");
            strs[2] = XMLOperating.GetNodeText(xmlDoc, "riserductcreate", "ductsystemtype");
            strs[3] = XMLOperating.GetNodeText(xmlDoc, "riserductcreate", "ductdiameter");
            strs[4] = XMLOperating.GetNodeText(xmlDoc, "riserductcreate", "offsetdown");
            strs[5] = XMLOperating.GetNodeText(xmlDoc, "riserductcreate", "offsetup");
            strs[6] = XMLOperating.GetNodeText(xmlDoc, "riserductcreate", "ductheight");
            strs[7] = XMLOperating.GetNodeText(xmlDoc, "riserductcreate", "ductwidth");
            return strs;
        }

        /// <summary>
        /// 写入绘制风立管配置Text
        /// </summary>
        public void WriteRiserDuctText(string[] texts)
        {
            // Needs at least eight entries; with seven or fewer, none of the riserductcreate
            // elements is written.
            if (texts.Count() >= 8)
            {
                XMLOperating.EditNodeText(xmlPath, "riserductcreate", "section", texts[0]);
                XMLOperating.EditNodeText(xmlPath, "riserductcreate", "ducttype", texts[1]);
                XMLOperating.EditNodeText(xmlPath, "riserductcreate", "ductsystemtype", texts[2]);
                XMLOperating.EditNodeText(xmlPath, "riserductcreate", "ductdiameter", texts[3]);
                XMLOperating.EditNodeText(xmlPath, "riserductcreate", "offsetdown", texts[4]);
                XMLOperating.EditNodeText(xmlPath, "riserductcreate", "offsetup", texts[5]);
                XMLOperating.EditNodeText(xmlPath, "riserductcreate", "ductheight", texts[6]);
                XMLOperating.EditNodeText(xmlPath, "riserductcreate", "ductwidth", texts[7]);
            }
        }
        #endregion

        #region 实体消火栓水柱计算
        /// <summary>
        /// 读取实体消火栓水柱计算Text
        /// </summary>
        public string[] GetSubstantialWaterColumnCalculationText()
        {
            // Five positions under SubstantialWaterColumnCalculationSetting, each child named
            // after an input control: 0 comboBoxGunDiameter through 4 textBoxWaterLevels.
            string[] strs = { "", "", "", "", "" };
            strs[0] = XMLOperating.GetNodeText(xmlDoc, "SubstantialWaterColumnCalculationSetting", "comboBoxGunDiameter");
            strs[1] = XMLOperating.GetNodeText(xmlDoc, "SubstantialWaterColumnCalculationSetting", "comboBoxFireDiameter");
            strs[2] = XMLOperating.GetNodeText(xmlDoc, "SubstantialWaterColumnCalculationSetting", "comboBoxFireMatireals");
            strs[3] = XMLOperating.GetNodeText(xmlDoc, "SubstantialWaterColumnCalculationSetting", "comboBoxFireLength");
            strs[4] = XMLOperating.GetNodeText(xmlDoc, "SubstantialWaterColumnCalculationSetting", "textBoxWaterLevels");
            return strs;
        }

        /// <summary>
        /// 写入实体消火栓水柱计算Text
        /// </summary>
        public void WriteSubstantialWaterColumnCalculationText(string[] texts)
        {
            // Same guard as the riser methods: fewer than five entries means a silent no-op.
            if (texts.Count() >= 5)
            {
                XMLOperating.EditNodeText(xmlPath, "SubstantialWaterColumnCalculationSetting", "comboBoxGunDiameter", texts[0]);
                XMLOperating.EditNodeText(xmlPath, "SubstantialWaterColumnCalculationSetting", "comboBoxFireDiameter", texts[1]);
                XMLOperating.EditNodeText(xmlPath, "SubstantialWaterColumnCalculationSetting", "comboBoxFireMatireals", texts[2]);
                XMLOperating.EditNodeText(xmlPath, "SubstantialWaterColumnCalculationSetting", "comboBoxFireLength", texts[3]);
                XMLOperating.EditNodeText(xmlPath, "SubstantialWaterColumnCalculationSetting", "textBoxWaterLevels", texts[4]);
            }
        }
        #endregion

        #region 设备盘管布置
        /// <summary>
        /// 读取设备盘管布置
        /// </summary>
        public EquipmentCoilParam GetEquipmentCoilText()
        {
            // The two string fields are copied as text, while offset and tag are converted.
            EquipmentCoilParam ecp = new EquipmentCoilParam();
            ecp.StructType = XMLOperating.GetNodeText(xmlDoc, "equipmentcoil", "structtype");
            ecp.InstallType = XMLOperating.GetNodeText(xmlDoc, "equipmentcoil", "installtype");
            ecp.OffSet = Convert.ToDouble(XMLOperating.GetNodeText(xmlDoc, "equipmentcoil", "offset"));
            // bool.ToString in WriteEquipmentCoilText writes True or False, which
            // Convert.ToBoolean reads back.
            ecp.Tag = Convert.ToBoolean(XMLOperating.GetNodeText(xmlDoc, "equipmentcoil", "tag"));
            ecp.Name = XMLOperating.GetNodeText(xmlDoc, "equipmentcoil", "name");
            return ecp;
        }

        /// <summary>
        /// 读取设备盘管布置管道设置
        /// </summary>
        public EquipmentCoilSetParam GetEquipmentCoilSetText()
        {
            EquipmentCoilSetParam ecsp = new EquipmentCoilSetParam();
            ecsp.SupplyWater = double.Parse(XMLOperating.GetNodeText(xmlDoc, "equipmentcoilpipeset", "supplypipe"));
            ecsp.ReturnWater = double.Parse(XMLOperating.GetNodeText(xmlDoc, "equipmentcoilpipeset", "returnpipe"));
            ecsp.CoolWater = double.Parse(XMLOperating.GetNodeText(xmlDoc, "equipmentcoilpipeset", "coolpipe"));
            // The valve setting stays as raw text; only the three pipe values are parsed.
            ecsp.DefaultValve = XMLOperating.GetNodeText(xmlDoc, "equipmentcoilpipeset", "valvepipe");
            return ecsp;
        }

        /// <summary>
        /// 写入设备盘管布置
        /// </summary>
        public void WriteEquipmentCoilText(EquipmentCoilParam ecp)
        {
            // ecp must be non-null; each field is written by its own EditNodeText call, in the
            // order listed.
            XMLOperating.EditNodeText(xmlPath, "equipmentcoil", "structtype", ecp.StructType);
            XMLOperating.EditNodeText(xmlPath, "equipmentcoil", "installtype", ecp.InstallType);
            // double.ToString and double.Parse both follow the current culture, so 1.5 saved as
            // 1,5 under a comma-decimal culture reads back correctly only under a culture that
            // uses the same decimal mark.
            XMLOperating.EditNodeText(xmlPath, "equipmentcoil", "offset", ecp.OffSet.ToString());
            XMLOperating.EditNodeText(xmlPath, "equipmentcoil", "tag", ecp.Tag.ToString());
            XMLOperating.EditNodeText(xmlPath, "equipmentcoil", "name", ecp.Name);
        }

        /// <summary>
        /// 写入设备盘管布置管道设置
        /// </summary>
        public void WriteEquipmentCoilSetText(EquipmentCoilSetParam ecsp)
        {
            // Numbers are written with ToString and read back with double.Parse in
            // GetEquipmentCoilSetText, so the two methods must run under the same culture.
            XMLOperating.EditNodeText(xmlPath, "equipmentcoilpipeset", "supplypipe", ecsp.SupplyWater.ToString());
            XMLOperating.EditNodeText(xmlPath, "equipmentcoilpipeset", "returnpipe", ecsp.ReturnWater.ToString());
            XMLOperating.EditNodeText(xmlPath, "equipmentcoilpipeset", "coolpipe", ecsp.CoolWater.ToString());
            XMLOperating.EditNodeText(xmlPath, "equipmentcoilpipeset", "valvepipe", ecsp.DefaultValve);
        }
        #endregion

        #region 风管对齐类型

        /// <summary>
        /// 读取风管对齐类型Text
        /// </summary>
        public string GetDuctAlignTypeText()
        {
            // Parent ductalign, child type; returned as raw text.
            return XMLOperating.GetNodeText(xmlDoc, "ductalign", "type");
        }

        /// <summary>
        /// 写入风管对齐类型Text
        /// </summary>
        public void WriteDuctAlignTypeText(string text)
        {
            XMLOperating.EditNodeText(xmlPath, "ductalign", "type", text);
        }
        #endregion

        #region 管道配件设置
        /// <summary>
        /// 读取管道配件设置
        /// </summary>
        public DuctFittingSet GetDuctFittingSetText()
        {
            // Values are stored into the existing RectFitting and RoundFitting members, so a new
            // DuctFittingSet must already provide both. Rectangular elements use bare names, and
            // round ones add a round suffix.
            DuctFittingSet dfs = new DuctFittingSet();
            dfs.RectFitting.Elbow = XMLOperating.GetNodeText(xmlDoc, "ductfittingset", "elbow");
            dfs.RectFitting.Tee = XMLOperating.GetNodeText(xmlDoc, "ductfittingset", "tee");
            dfs.RectFitting.Cross = XMLOperating.GetNodeText(xmlDoc, "ductfittingset", "cross");
            dfs.RectFitting.TYDF = XMLOperating.GetNodeText(xmlDoc, "ductfittingset", "tydf");
            dfs.RectFitting.Transition = XMLOperating.GetNodeText(xmlDoc, "ductfittingset", "transition");
            // takeoff is read for rectangular fittings only; there is no round counterpart in this
            // method or in the writer.
            dfs.RectFitting.TakeOff = XMLOperating.GetNodeText(xmlDoc, "ductfittingset", "takeoff");

            dfs.RoundFitting.Elbow = XMLOperating.GetNodeText(xmlDoc, "ductfittingset", "elbowround");
            dfs.RoundFitting.Tee = XMLOperating.GetNodeText(xmlDoc, "ductfittingset", "teeround");
            dfs.RoundFitting.Cross = XMLOperating.GetNodeText(xmlDoc, "ductfittingset", "crossround");
            dfs.RoundFitting.TYDF = XMLOperating.GetNodeText(xmlDoc, "ductfittingset", "tydfround");
            dfs.RoundFitting.Transition = XMLOperating.GetNodeText(xmlDoc, "ductfittingset", "transitionround");
            return dfs;
        }

        /// <summary>
        /// 写入管道配件设置
        /// </summary>
        public void WriteDuctFittingSetText(DuctFittingSet dfs)
        {
            // Mirrors GetDuctFittingSetText: six rectangular values, then five round ones, with
            // the same element names.
            XMLOperating.EditNodeText(xmlPath, "ductfittingset", "elbow", dfs.RectFitting.Elbow);
            XMLOperating.EditNodeText(xmlPath, "ductfittingset", "tee", dfs.RectFitting.Tee);
            XMLOperating.EditNodeText(xmlPath, "ductfittingset", "cross", dfs.RectFitting.Cross);
            XMLOperating.EditNodeText(xmlPath, "ductfittingset", "tydf", dfs.RectFitting.TYDF);
            XMLOperating.EditNodeText(xmlPath, "ductfittingset", "transition", dfs.RectFitting.Transition);
            XMLOperating.EditNodeText(xmlPath, "ductfittingset", "takeoff", dfs.RectFitting.TakeOff);

            XMLOperating.EditNodeText(xmlPath, "ductfittingset", "elbowround", dfs.RoundFitting.Elbow);
            XMLOperating.EditNodeText(xmlPath, "ductfittingset", "teeround", dfs.RoundFitting.Tee);
            XMLOperating.EditNodeText(xmlPath, "ductfittingset", "crossround", dfs.RoundFitting.Cross);
            XMLOperating.EditNodeText(xmlPath, "ductfittingset", "tydfround", dfs.RoundFitting.TYDF);
            XMLOperating.EditNodeText(xmlPath, "ductfittingset", "transitionround", dfs.RoundFitting.Transition);
        }
        #endregion

        #region 导出DWG

        /// <summary>
        /// 读取导出DWG配置Text
        /// </summary>
        public string GetDWGExportValue()
        {
            // Parent dwgsetting, child name.
            return XMLOperating.GetNodeText(xmlDoc, "dwgsetting", "name");
        }

        /// <summary>
        /// 写入导出DWG配置Text
        /// </summary>
        public void WriteDWGExportValue(string text)
        {
            XMLOperating.EditNodeText(xmlPath, "dwgsetting", "name", text);
        }
        #endregion

        #region 散热器布置设置

        /// <summary>
        /// 读取散热距离Text
        /// </summary>
        public string GetRadiatorText()
        {
            // The distance is kept as text; this method does no numeric parsing.
            return XMLOperating.GetNodeText(xmlDoc, "radiatorlaywindow", "distance");
        }

        /// <summary>
        /// 写入散热距离Text
        /// </summary>
        public void WriteRadiatorText(string text)
        {
            // No numeric check is made, so any text can be stored and later handed back by
            // GetRadiatorText.
            XMLOperating.EditNodeText(xmlPath, "radiatorlaywindow", "distance", text);
        }
        #endregion

        #region 喷淋头、末端布置设置

        /// <summary>
        /// 读取布置喷淋或末端中间布置方式
        /// </summary>
        public LayMidParameter GetLaySprinklersMid()
        {
            // The same LayMidParameter shape is used for the pipelaymid section here and for
            // ductlaymid in GetLayTerminalMid, so both sections need the same six child elements.
            LayMidParameter lmPara = new LayMidParameter();
            lmPara.TopDistance = double.Parse(XMLOperating.GetNodeText(xmlDoc, "pipelaymid", "topdistance"));
            lmPara.BottomDistance = double.Parse(XMLOperating.GetNodeText(xmlDoc, "pipelaymid", "bottomdistance"));
            lmPara.LeftDistance = double.Parse(XMLOperating.GetNodeText(xmlDoc, "pipelaymid", "leftdistance"));
            lmPara.RightDistance = double.Parse(XMLOperating.GetNodeText(xmlDoc, "pipelaymid", "rightdistance"));
            // int.Parse accepts whole numbers only; text such as 3.0 throws FormatException. The
            // writer stores int.ToString output such as 3, which parses back to 3.
            lmPara.RowCount = int.Parse(XMLOperating.GetNodeText(xmlDoc, "pipelaymid", "rowcount"));
            lmPara.ColCount = int.Parse(XMLOperating.GetNodeText(xmlDoc, "pipelaymid", "colcount"));
            return lmPara;
        }

        /// <summary>
        /// 写入布置喷淋或末端中间布置方式
        /// </summary>
        public void WriteLaySprinklersMid(LayMidParameter lmPara)
        {
            // Reverse of GetLaySprinklersMid; four distances as double text, then the two counts
            // as integer text.
            XMLOperating.EditNodeText(xmlPath, "pipelaymid", "topdistance", lmPara.TopDistance.ToString());
            XMLOperating.EditNodeText(xmlPath, "pipelaymid", "bottomdistance", lmPara.BottomDistance.ToString());
            XMLOperating.EditNodeText(xmlPath, "pipelaymid", "leftdistance", lmPara.LeftDistance.ToString());
            XMLOperating.EditNodeText(xmlPath, "pipelaymid", "rightdistance", lmPara.RightDistance.ToString());
            XMLOperating.EditNodeText(xmlPath, "pipelaymid", "rowcount", lmPara.RowCount.ToString());
            XMLOperating.EditNodeText(xmlPath, "pipelaymid", "colcount", lmPara.ColCount.ToString());
        }

        /// <summary>
        /// 读取布置风口中间布置方式
        /// </summary>
        public LayMidParameter GetLayTerminalMid()
        {
            // Identical to GetLaySprinklersMid except for the ductlaymid parent element.
            LayMidParameter lmPara = new LayMidParameter();
            lmPara.TopDistance = double.Parse(XMLOperating.GetNodeText(xmlDoc, "ductlaymid", "topdistance"));
            lmPara.BottomDistance = double.Parse(XMLOperating.GetNodeText(xmlDoc, "ductlaymid", "bottomdistance"));
            lmPara.LeftDistance = double.Parse(XMLOperating.GetNodeText(xmlDoc, "ductlaymid", "leftdistance"));
            lmPara.RightDistance = double.Parse(XMLOperating.GetNodeText(xmlDoc, "ductlaymid", "rightdistance"));
            lmPara.RowCount = int.Parse(XMLOperating.GetNodeText(xmlDoc, "ductlaymid", "rowcount"));
            lmPara.ColCount = int.Parse(XMLOperating.GetNodeText(xmlDoc, "ductlaymid", "colcount"));
            return lmPara;
        }

        /// <summary>
        /// 写入布置风口中间布置方式
        /// </summary>
        public void WriteLayTerminalMid(LayMidParameter lmPara)
        {
            // Uses the ductlaymid parent, so it never overwrites the pipelaymid values.
            XMLOperating.EditNodeText(xmlPath, "ductlaymid", "topdistance", lmPara.TopDistance.ToString());
            XMLOperating.EditNodeText(xmlPath, "ductlaymid", "bottomdistance", lmPara.BottomDistance.ToString());
            XMLOperating.EditNodeText(xmlPath, "ductlaymid", "leftdistance", lmPara.LeftDistance.ToString());
            XMLOperating.EditNodeText(xmlPath, "ductlaymid", "rightdistance", lmPara.RightDistance.ToString());
            XMLOperating.EditNodeText(xmlPath, "ductlaymid", "rowcount", lmPara.RowCount.ToString());
            XMLOperating.EditNodeText(xmlPath, "ductlaymid", "colcount", lmPara.ColCount.ToString());
        }

        /// <summary>
        /// 读取布置线中喷淋或末端布置方式
        /// </summary>
        public LayLineParameter GetLaySprinklersLine()
        {
            LayLineParameter lmPara = new LayLineParameter();
            // count is an integer, while ratio, distance and sidedistance are parsed as doubles.
            lmPara.Count = int.Parse(XMLOperating.GetNodeText(xmlDoc, "pipelayline", "count"));
            lmPara.Ratio = double.Parse(XMLOperating.GetNodeText(xmlDoc, "pipelayline", "ratio"));
            lmPara.Distance = double.Parse(XMLOperating.GetNodeText(xmlDoc, "pipelayline", "distance"));
            // The stored text is parsed as a double, so a value such as "1.5" written by
            // WriteLaySprinklersLine from a fractional DistanceSide parses back here.
            lmPara.DistanceSide = double.Parse(XMLOperating.GetNodeText(xmlDoc, "pipelayline", "sidedistance"));
            // limit is kept as an int; for example, a LimitFlag of 1 is saved as 1 and parsed back
            // to 1.
            lmPara.LimitFlag = int.Parse(XMLOperating.GetNodeText(xmlDoc, "pipelayline", "limit"));
            return lmPara;
        }

        /// <summary>
        /// 写入布置线中喷淋或末端布置方式
        /// </summary>
        public void WriteLaySprinklersLine(LayLineParameter lmPara)
        {
            // Writes the five pipelayline children in the same order that GetLaySprinklersLine
            // reads them.
            XMLOperating.EditNodeText(xmlPath, "pipelayline", "count", lmPara.Count.ToString());
            XMLOperating.EditNodeText(xmlPath, "pipelayline", "ratio", lmPara.Ratio.ToString());
            XMLOperating.EditNodeText(xmlPath, "pipelayline", "distance", lmPara.Distance.ToString());
            // DistanceSide is a double, so a fractional value is saved as such, and
            // GetLaySprinklersLine reads it back through double.Parse.
            XMLOperating.EditNodeText(xmlPath, "pipelayline", "sidedistance", lmPara.DistanceSide.ToString());
            XMLOperating.EditNodeText(xmlPath, "pipelayline", "limit", lmPara.LimitFlag.ToString());
        }

        /// <summary>
        /// 读取布置区域中喷淋或末端布置方式
        /// </summary>
        public LayAreaParameter GetLaySprinklersArea()
        {
            LayAreaParameter lmPara = new LayAreaParameter();
            // Both counts go through int.Parse; the four distances and the ratio go through
            // double.Parse.
            lmPara.RowCount = int.Parse(XMLOperating.GetNodeText(xmlDoc, "pipelaybatch", "rowcount"));
            lmPara.ColCount = int.Parse(XMLOperating.GetNodeText(xmlDoc, "pipelaybatch", "colcount"));
            lmPara.Ratio = double.Parse(XMLOperating.GetNodeText(xmlDoc, "pipelaybatch", "ratio"));
            lmPara.RowDistance = double.Parse(XMLOperating.GetNodeText(xmlDoc, "pipelaybatch", "rowdistance"));
            lmPara.ColDistance = double.Parse(XMLOperating.GetNodeText(xmlDoc, "pipelaybatch", "coldistance"));
            lmPara.RowDistanceSide = double.Parse(XMLOperating.GetNodeText(xmlDoc, "pipelaybatch", "rowsidedistance"));
            lmPara.ColDistanceSide = double.Parse(XMLOperating.GetNodeText(xmlDoc, "pipelaybatch", "colsidedistance"));
            // danger is the only pipelaybatch value kept as raw text.
            lmPara.Danger = XMLOperating.GetNodeText(xmlDoc, "pipelaybatch", "danger");
            lmPara.LimitFlag = int.Parse(XMLOperating.GetNodeText(xmlDoc, "pipelaybatch", "limit"));
            return lmPara;
        }

        /// <summary>
        /// 写入布置区域中喷淋或末端布置方式
        /// </summary>
        public void WriteLaySprinklersArea(LayAreaParameter lmPara)
        {
            // Each property of lmPara becomes one child of pipelaybatch; Danger is written
            // unchanged and the rest through ToString.
            XMLOperating.EditNodeText(xmlPath, "pipelaybatch", "rowcount", lmPara.RowCount.ToString());
            XMLOperating.EditNodeText(xmlPath, "pipelaybatch", "colcount", lmPara.ColCount.ToString());
            XMLOperating.EditNodeText(xmlPath, "pipelaybatch", "ratio", lmPara.Ratio.ToString());
            XMLOperating.EditNodeText(xmlPath, "pipelaybatch", "rowdistance", lmPara.RowDistance.ToString());
            XMLOperating.EditNodeText(xmlPath, "pipelaybatch", "coldistance", lmPara.ColDistance.ToString());
            XMLOperating.EditNodeText(xmlPath, "pipelaybatch", "rowsidedistance", lmPara.RowDistanceSide.ToString());
            XMLOperating.EditNodeText(xmlPath, "pipelaybatch", "colsidedistance", lmPara.ColDistanceSide.ToString());
            XMLOperating.EditNodeText(xmlPath, "pipelaybatch", "danger", lmPara.Danger);
            XMLOperating.EditNodeText(xmlPath, "pipelaybatch", "limit", lmPara.LimitFlag.ToString());
        }

        #endregion

        #region 连接方式布置设置

        /// <summary>
        /// 读取连接方式布置方式
        /// </summary>
        public ConnectionTypeParam GetConnectionType()
        {
            ConnectionTypeParam ConnPara = new ConnectionTypeParam();
            // type is stored as an integer code and distance as a double; for example, text 2
            // becomes Type 2.
            ConnPara.Type = int.Parse(XMLOperating.GetNodeText(xmlDoc, "connectionType", "type"));
            ConnPara.Distance = double.Parse(XMLOperating.GetNodeText(xmlDoc, "connectionType", "distance"));
            return ConnPara;
        }

        /// <summary>
        /// 写入连接方式布置方式
        /// </summary>
        public void WriteConnectionType(ConnectionTypeParam ConnPara)
        {
            // Writes the int and the double with ToString, matching the parsers in
            // GetConnectionType.
            XMLOperating.EditNodeText(xmlPath, "connectionType", "type", ConnPara.Type.ToString());
            XMLOperating.EditNodeText(xmlPath, "connectionType", "distance", ConnPara.Distance.ToString());
        }

        /// <summary>
        /// 读取末端连接方式
        /// </summary>
        public string GetTerminalConnectionType()
        {
            // terminalConnType is a separate parent from connectionType, and its value is returned
            // unparsed.
            return XMLOperating.GetNodeText(xmlDoc, "terminalConnType", "type");
        }
       
        /// <summary>
        /// 写入末端连接方式
        /// </summary>
        public void WriteTerminalConnectionType(string text)
        {
            // Only the terminalConnType type element is changed; connectionType is left as it is.
            XMLOperating.EditNodeText(xmlPath, "terminalConnType", "type", text);
        }
        #endregion
    }
}
