/*
 * Keeps the add-in's shared settings as static XML. Some groups are XmlDocument objects loaded
 * from and saved to files: wall parameters, space types, space keywords and selection-set filters.
 * Other groups are XML strings that each method parses into a fresh XmlDocument, edits and writes
 * back through InnerXml. The document-backed groups need their load method called first, because
 * those fields start null or empty, and edits stay in memory until the matching save method runs.
 * Space data flows from the space-type template into a trimmed copy that holds only the "默认" type,
 * whose values are then filled from a Revit Space's parameters.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml;
using System.Reflection;
using System.Windows.Forms;

using CommonUtils;

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.UI;

namespace WelviVio.HVAC
{
    public class XmlInfo
    {
        public static bool bShow = false;
        public static ExternalCommandData cmdDataModalForm = null;
        //----HVAC-------
        //方案名称
        public static string currItem = "";
        //当前楼层
        public static string strLevel = "";
        //三维视图
        public static Autodesk.Revit.DB.View View3D = null;
        //墙体厚度配置
        public static string xmlThickness = "<?xml version=\"1.0\" encoding=\"utf-8\" ?><WallTypes></WallTypes>";
        /// <summary>
        /// Null until loadWallParams runs, and every wall-parameter method below dereferences it,
        /// so that load must come first. The XPath queries expect a Projects root with one Params
        /// child per project path.
        /// </summary>
        public static XmlDocument docWallParams = null;
        //参数取值
        public static string xmlAttrVal = "<?xml version=\"1.0\" encoding=\"utf-8\" ?><Elements></Elements>";
        public static bool bFrmCreate = false;

        //房间参数
        //房间类型
        public static XmlDocument docSpaceType = null;
        /// <summary>
        /// Loaded from the same file as docSpaceType but as a separate document, so edits made to
        /// docSpaceType do not reach it.
        /// </summary>
        public static XmlDocument docSpaceTypeTmp = null;

        //房间类型关键字
        public static XmlDocument docSpaceKeyword = null;

        /// <summary>
        /// Built by loadSpaceInfo as a copy of docSpaceType trimmed to the SpaceType named "默认".
        /// The SpaceInfo methods read and write this copy, not the template.
        /// </summary>
        public static XmlDocument docSpaceInfo = null;


        //楼层过滤用的文档类型
        public static XmlDocument hyXmlDoc = new XmlDocument();

        /// <summary>
        /// Selection-set store kept as a string: SelSet elements keyed by their Title and Path
        /// attributes, each holding CEncrypt-encoded XML as text. AddSelSet, DeleteSelSet and
        /// GetSelSet parse and rewrite it.
        /// </summary>
        public static string xmlSelSets = "<?xml version=\"1.0\" encoding=\"utf-8\" ?><SelSets></SelSets>";

        public static string xmlStr1 = "<?xml version=\"1.0\" encoding=\"utf-8\" ?><Elements></Elements>";
        /// <summary>
        /// Level filter list as XML. It starts with no Level entries, so LevelFirst and the
        /// ChangeLevel methods need Level children with a Check attribute before they run.
        /// </summary>
        public static string xmlLevelStr = "<?xml version=\"1.0\" encoding=\"utf-8\" ?><Elements></Elements>";

        //过滤所用文档类型
        public static string xmlCateStr = "<?xml version=\"1.0\" encoding=\"utf-8\" ?>"
            + "<Elements>"
            + "<Cate Name=\"风管\" Check=\"false\"></Cate>"
            + "<Cate Name=\"风管管件\" Check=\"false\"></Cate>"
            + "<Cate Name=\"风口\" Check=\"false\"></Cate>"
            + "<Cate Name=\"风管阀件\" Check=\"false\"></Cate>"
            + "<Cate Name=\"水管\" Check=\"false\"></Cate>"
            + "<Cate Name=\"水管管件\" Check=\"false\"></Cate>"
            + "<Cate Name=\"水管阀件\" Check=\"false\"></Cate>"
            + "<Cate Name=\"墙\" Check=\"false\"></Cate>"
            + "<Cate Name=\"门\" Check=\"false\"></Cate>"
            + "<Cate Name=\"窗\" Check=\"false\"></Cate>"
            + "</Elements>";

        //----Counter----
        //当前选择集结果
        public static string xmlCountSel = "<?xml version=\"1.0\" encoding=\"utf-8\" ?><Elements></Elements>";
        //统计结果
        public static string xmlCountResult = "<?xml version=\"1.0\" encoding=\"utf-8\" ?><Elements></Elements>";

        //构件报表注册
        public static string xmlForm = "<?xml version=\"1.0\" encoding=\"utf-8\" ?><Forms><Form Title='标题' Path='路径'></Form></Forms>";

        //规格
        public static string xmlCountSpec = "<?xml version=\"1.0\" encoding=\"utf-8\" ?>"
            + "<Elements>"
            + "<Spec Name=\"DN150\" Check=\"true\"></Spec>"
            + "<Spec Name=\"DE150\" Check=\"true\"></Spec>"
            + "</Elements>";

        //材质
        public static string xmlCountMater = "<?xml version=\"1.0\" encoding=\"utf-8\" ?>"
            + "<Elements>"
            + "<Mater Name=\"铜\" Check=\"true\"></Mater>"
            + "<Mater Name=\"PVC-U\" Check=\"true\"></Mater>"
            + "</Elements>";

        //判断房间类型是否存在
        public static bool ScheduleIsExist(string strName)
        {
            // Checks the DaySchedules section of the space-type template, not the SpaceType
            // entries. Requires loadSpaceType to have run, since docSpaceType starts null.
            if (XmlInfo.docSpaceType.SelectSingleNode("SpaceTypes/DaySchedules/DaySchedule[@name='" + strName + "']") != null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        //加载墙体设计参数
        public static void loadWallParams()
        {
            XmlInfo.docWallParams = new XmlDocument();
            // Replaces any previous in-memory document, discarding unsaved edits. The file name is
            // appended directly to WinFormTools.hyDataPath(), so that path has to end with a
            // separator.
            XmlInfo.docWallParams.Load(WinFormTools.hyDataPath() + "WallParams.xml");
        }
        //保存墙体设计参数
        public static void saveWallParams()
        {
            // Writes back to the same file loadWallParams reads. Nothing reaches disk before this
            // call.
            XmlInfo.docWallParams.Save(WinFormTools.hyDataPath() + "WallParams.xml");
        }

        //创建新工程
        public static void CreateProjectWallParams(string sPath)
        {
            // Adds an empty Params element for the project only when none exists, so repeated
            // calls do not duplicate it. GetWallParam and ModifyWallParam rely on this element
            // when they add a Param.
            if (XmlInfo.docWallParams.SelectSingleNode("Projects/Params[@Project='" + sPath + "']") == null)
            {
                XmlElement node = XmlInfo.docWallParams.CreateElement("Params");
                node.SetAttribute("Project", sPath);
                XmlInfo.docWallParams.DocumentElement.AppendChild(node);
            }
        }

        //读取墙体设计参数
        public static string GetWallParam(string sPath, string wallType, string func, string materId, string pName)
        {
            // A Param matches only when project, wall type, function and material id all agree.
            XmlNode node = XmlInfo.docWallParams.SelectSingleNode("Projects/Params[@Project='"
                + sPath + "']/Param[@WallType='"
                + wallType + "'][@Func='"
                + func + "'][@MaterId='"
                + materId + "']");
            // On a miss, a Param is created with both DRXS and XZXS set to "1", and "1" is
            // returned whatever pName asked for, so every parameter defaults to 1. The new entry
            // stays in memory until saveWallParams.
            if (node == null)
            {
                XmlElement param = XmlInfo.docWallParams.CreateElement("Param");
                param.SetAttribute("WallType", wallType);
                param.SetAttribute("Func", func);
                param.SetAttribute("MaterId", materId);
                param.SetAttribute("DRXS", "1");
                param.SetAttribute("XZXS", "1");
                // The project's Params element must already exist, made by
                // CreateProjectWallParams. Otherwise P is null and AppendChild throws.
                XmlNode P = XmlInfo.docWallParams.SelectSingleNode("Projects/Params[@Project='" + sPath + "']");
                P.AppendChild(param);
                return "1";
            }
            else
            {
                // pName must name an attribute present on the Param. Otherwise the indexer gives
                // null and reading Value throws.
                return node.Attributes[pName].Value;
            }
        }

        //修改墙体设计参数
        public static void ModifyWallParam(string sPath, string wallType, string func, string materId, string pName, string sVal)
        {
            // Same four-part lookup as GetWallParam.
            XmlNode node = XmlInfo.docWallParams.SelectSingleNode("Projects/Params[@Project='"
                + sPath + "']/Param[@WallType='"
                + wallType + "'][@Func='"
                + func + "'][@MaterId='"
                + materId + "']");
            if (node == null)
            {
                XmlElement param = XmlInfo.docWallParams.CreateElement("Param");
                param.SetAttribute("WallType", wallType);
                param.SetAttribute("Func", func);
                param.SetAttribute("MaterId", materId);
                param.SetAttribute("DRXS", "1");
                param.SetAttribute("XZXS", "1");
                // Set after the defaults, so when pName is DRXS or XZXS the given value replaces
                // the "1". Any other name becomes an extra attribute.
                param.SetAttribute(pName, sVal);
                XmlNode P = XmlInfo.docWallParams.SelectSingleNode("Projects/Params[@Project='" + sPath + "']");
                P.AppendChild(param);
            }
            else
            {
                // Only updates an attribute that already exists. If the Param lacks pName, the
                // indexer gives null and this throws instead of adding it.
                node.Attributes[pName].Value = sVal;
            }
        }

        //参数取值
        public static void GetAttrVal(string strAttrName, System.Windows.Forms.ComboBox comBox)
        {
            string attrName = "";
            // Any name that includes "标高", with extra text before or after it, is folded to that
            // single key, so all such names get the same level list.
            if (strAttrName.Contains("标高"))
            {
                attrName = "标高";
            }
            else
            {
                attrName = strAttrName;
            }
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(XmlInfo.xmlAttrVal);

            XmlNodeList nodes = null;
            // Only the "标高" key fills nodes. For every other name, nodes stays null and the combo
            // box is left as it was.
            switch (attrName)
            {
                case "标高":
                    {
                        // Needs LoadAttrVal to have run first. In the initial string, Elements has
                        // no Level child, so SelectSingleNode returns null and reading ChildNodes
                        // throws.
                        nodes = doc.SelectSingleNode("Elements/Level").ChildNodes;
                        break;
                    }
            }

            if (nodes != null)
            {
                WinFormTools.BindValueComboBox(comBox, nodes);
            }
        }

        //加载参数取值
        public static void LoadAttrVal(ExternalCommandData revit)
        {
            // Rebuilds the value store on each call: old children are removed, then one Level
            // element holding a LevelVal per level name is written back.
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(XmlInfo.xmlAttrVal);

            // Clearing the root keeps level names from an earlier model from remaining next to the
            // new ones.
            doc.DocumentElement.RemoveAll();

            //标高
            ICollection<Element> levels = RevitTools.GetAllLevelVal(revit);
            XmlElement elementLevel = doc.CreateElement("Level");

            // Names are written in the order the collection yields them. A model with two levels
            // gives one Level element with two LevelVal children holding their names.
            for (int i = 0; i < levels.Count; i++)
            {
                Element ele = levels.ElementAt(i);
                XmlElement val = doc.CreateElement("LevelVal");
                val.InnerText = ele.Name;
                elementLevel.AppendChild(val);
            }
            doc.DocumentElement.AppendChild(elementLevel);

            // Readers such as GetAttrVal see the new list only through this string.
            XmlInfo.xmlAttrVal = doc.InnerXml;
        }

        public static bool IsSpaceKeyUsed(string strKey)
        {
            // True when any keyword entry already uses this KeyName. The keyword file must be
            // loaded by loadSpaceKeyword first.
            if (XmlInfo.docSpaceKeyword.SelectSingleNode("SpaceKeywords/SpaceKeyword[@KeyName='" + strKey + "']") == null)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        public static XmlNode GetKeyById(string keyId)
        {
            // Returns null when no entry has this KID.
            return XmlInfo.docSpaceKeyword.SelectSingleNode("SpaceKeywords/SpaceKeyword[@KID='" + keyId + "']");
        }

        public static XmlNodeList GetScheduleByName(string ScheduleName)
        {
            // Throws when no DaySchedule has that name, because ChildNodes is read from a null
            // node. ScheduleIsExist or scheduleNameIsUse can check first.
            return docSpaceType.SelectSingleNode("SpaceTypes/DaySchedules/DaySchedule[@name='" + ScheduleName + "']").ChildNodes;
        }

        public static XmlNodeList GetSpaceInfoValue()
        {
            // Reads the first SpaceType in the trimmed copy, which after loadSpaceInfo is the "默认"
            // one.
            return docSpaceInfo.SelectSingleNode("SpaceTypes/SpaceType").ChildNodes;
        }

        public static void ChangeSpaceInfo(string pName, string pValue)
        {
            // The Param must exist in the trimmed copy. When it carries dayScheduleIdRef, pValue
            // is taken as a schedule name and that schedule's id is copied in from the template,
            // so the schedule must exist in docSpaceType.
            XmlNode param = docSpaceInfo.SelectSingleNode("SpaceTypes/SpaceType/Param[@name='" + pName + "']");
            param.Attributes["value"].Value = pValue;
            if (param.Attributes["dayScheduleIdRef"] != null)
            {
                param.Attributes["dayScheduleIdRef"].Value = docSpaceType.SelectSingleNode("SpaceTypes/DaySchedules/DaySchedule[@name='" + pValue + "']").Attributes["id"].Value;
            }
        }

        public static string ConvertSpaceInfoValue(string pName, string pValue)
        {
            string value = "";
            if (pName.Contains("温度"))
            {
                value = (Convert.ToDouble(pValue) - 273.15).ToString();
            }
            else
            {
                value = pValue;
            }
            return value;
        }

        public static void SetSpaceInfoValue(ExternalCommandData cmdData, Space space)
        {
            // Only Params of the "默认" SpaceType are refreshed. Each is looked up on the space by
            // the same name, so the XML names must match the Revit parameter names.
            XmlNodeList sTypes = docSpaceInfo.SelectNodes("SpaceTypes/SpaceType[@name='默认']/Param");
            Parameter param;
            foreach (XmlNode sType in sTypes)
            {
                param = space.get_Parameter(sType.Attributes["name"].Value);
                sType.Attributes["value"].Value = ConvertSpaceInfoValue(sType.Attributes["name"].Value,RevitTools.GetParamVal(cmdData.Application.ActiveUIDocument.Document,param));
            }
        }

        public static string GetSpaceInfoValue(string sName)
        {
            // Reads the cached value written by SetSpaceInfoValue or ChangeSpaceInfo, not the live
            // space.
            return docSpaceInfo.SelectSingleNode("SpaceTypes/SpaceType[@name='默认']/Param[@name='" + sName + "']").Attributes["value"].Value;
        }

        public static string GetSpaceInfoValue(string sName,Space space,ExternalCommandData cmdData)
        {
            // Reads straight from the space instead of the cache, applying the same temperature
            // conversion.
            Parameter param = space.get_Parameter(sName);
            return ConvertSpaceInfoValue(sName,RevitTools.GetParamVal(cmdData.Application.ActiveUIDocument.Document, param));
        }

        public static void loadSpaceInfo()
        {
            docSpaceInfo = new XmlDocument();
            // Copying through InnerXml gives an independent document, so trimming it below leaves
            // docSpaceType whole. Requires loadSpaceType first.
            docSpaceInfo.InnerXml = docSpaceType.InnerXml;
            XmlNodeList nodes = docSpaceInfo.SelectNodes("SpaceTypes/SpaceType");
            // The matches are copied into a list first, so removing nodes does not disturb the
            // enumeration.
            foreach (XmlNode node in nodes.Cast<XmlNode>().ToList())
            {
                // Keeps only SpaceTypes named "默认". If several share that name, all stay, and
                // GetSpaceInfoValue() reads the first.
                if (node.Attributes["name"].Value != "默认")
                {
                    node.ParentNode.RemoveChild(node);
                }
            }
        }
        //加载房间关键字
        public static void loadSpaceKeyword()
        {
            docSpaceKeyword = new XmlDocument();
            // Replaces the in-memory keywords, discarding unsaved changes.
            docSpaceKeyword.Load(WinFormTools.hyGetSpaceKeywordPath());
        }
        //保存房间关键字
        public static void saveSpaceKeyword()
        {
            docSpaceKeyword.Save(WinFormTools.hyGetSpaceKeywordPath());
        }
        //加载房间类型模板
        public static void loadSpaceType()
        {
            docSpaceType = new XmlDocument();
            // Each document is parsed from the file on its own, so the two never share nodes.
            docSpaceType.Load(WinFormTools.hyGetSpaceTypesPath());
            docSpaceTypeTmp = new XmlDocument();
            docSpaceTypeTmp.Load(WinFormTools.hyGetSpaceTypesPath());
        }
        //保存房间类型模板
        public static void saveSpaceType()
        {
            // Only the template is written; docSpaceTypeTmp and docSpaceInfo are not saved here.
            docSpaceType.Save(WinFormTools.hyGetSpaceTypesPath());
        }
        //查询名称是否已经存在
        public static bool spaceNameIsUse(string typeName)
        {
            // The name comparison is exact and case-sensitive.
            XmlNode space = docSpaceType.SelectSingleNode("SpaceTypes/SpaceType[@name='" + typeName + "']");
            if (space == null)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        //查询Schedule名称是否已经存在
        public static bool scheduleNameIsUse(string typeName)
        {
            // Same check as ScheduleIsExist.
            XmlNode schedule = docSpaceType.SelectSingleNode("SpaceTypes/DaySchedules/DaySchedule[@name='" + typeName + "']");
            if (schedule == null)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        //修改房间类型参数
        public static void ChangeSpaceType(string typeName, string pName, string pValue)
        {
            // Same rule as ChangeSpaceInfo, but it edits the template itself. Both the type and
            // its Param must exist or this throws.
            XmlNode param = docSpaceType.SelectSingleNode("SpaceTypes/SpaceType[@name='" + typeName + "']/Param[@name='" + pName + "']");
            param.Attributes["value"].Value = pValue;
            if (param.Attributes["dayScheduleIdRef"] != null)
            {
                param.Attributes["dayScheduleIdRef"].Value = XmlInfo.docSpaceType.SelectSingleNode("SpaceTypes/DaySchedules/DaySchedule[@name='" + pValue + "']").Attributes["id"].Value;
            }
        }

        //获取关键字列表
        public static XmlNodeList GetSpaceKeyword()
        {
            return XmlInfo.docSpaceKeyword.DocumentElement.ChildNodes;
        }
        //删除关键字
        public static void DeleteSpaceKeyword(string KID)
        {
            XmlNode node = XmlInfo.docSpaceKeyword.SelectSingleNode("SpaceKeywords/SpaceKeyword[@KID='" + KID + "']");
            // Throws if no keyword has this KID, because node is null.
            node.ParentNode.RemoveChild(node);
        }

        //修改关键词
        public static void ChangeSpaceKeyword(string KID, string KeyName, string TypeName)
        {
            XmlNode node = docSpaceKeyword.SelectSingleNode("SpaceKeywords/SpaceKeyword[@KID='" + KID + "']");
            // Both attributes must already exist on the entry, since the indexer does not create
            // them.
            node.Attributes["KeyName"].Value = KeyName;
            node.Attributes["TypeName"].Value = TypeName;
        }

        //获取根据ID关键字名称
        public static string GetKeyNameById(string KID)
        {
            XmlNode node = docSpaceKeyword.SelectSingleNode("SpaceKeywords/SpaceKeyword[@KID='" + KID + "']");
            // A missing id gives an empty string rather than null.
            if (node != null)
            {
                return node.Attributes["KeyName"].Value;
            }
            else
            {
                return "";
            }
        }

        //获取房间类型模板
        public static XmlNodeList GetSpaceTypes()
        {
            return docSpaceType.SelectNodes("SpaceTypes/SpaceType");
        }

        //获取计划列表
        public static XmlNodeList GetDaySchedules()
        {
            return docSpaceType.SelectNodes("SpaceTypes/DaySchedules/DaySchedule");
        }

        //根据关键字获取类型
        public static string GetSpaceTypeNameByKey(string sKey)
        {
            sKey.Replace("?", "[0-9]*[0-9]");
            XmlNodeList nodes = WelviVio.HVAC.XmlInfo.GetSpaceKeyword();
            //带有优先级的是否存在
            ArrayList arrKeys = new ArrayList();
            // All keyword names are collected first, then each is used as a regular expression
            // against sKey. An invalid pattern makes the Regex constructor throw
            // ArgumentException.
            foreach (XmlNode node in nodes)
            {
                arrKeys.Add(node.Attributes["KeyName"].Value);
            }
            IEnumerator ie = arrKeys.GetEnumerator();

            // "默认" serves as the marker for no match found yet.
            string maxKeyName = "默认";
            while (ie.MoveNext())
            {
                string strKey = (string)ie.Current;
                System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex(strKey);
                if (r.IsMatch(sKey))
                {
                    // The first matching keyword is taken. A later match replaces it only when it
                    // contains the current choice as a substring, so the more specific key wins.
                    // With keywords "Office" then "OfficeMain" and sKey "OfficeMain 2", both match
                    // and "OfficeMain" is kept; a later match such as "Main" would not replace it.
                    if (maxKeyName == "默认")
                    {
                        maxKeyName = strKey;
                    }
                    else
                    {
                        if (strKey.IndexOf(maxKeyName) >= 0)
                        {
                            maxKeyName = strKey;
                        }
                    }
                }
            }

            // With no match, the type stays "默认". When several entries share the chosen KeyName,
            // the last one's TypeName wins, because the loop does not stop early.
            string sType = "默认";
            foreach (XmlNode node in nodes)
            {
                if (node.Attributes["KeyName"].Value == maxKeyName)
                {
                    sType = node.Attributes["TypeName"].Value;
                }
            }
            return sType;
        }

        public static XmlNodeList GetSpaceTypeValue(string sName)
        {
            // An empty name or an unknown type returns null instead of throwing, unlike the
            // two-argument overloads below.
            if (sName == "")
            {
                return null;
            }
            else
            {
                if (docSpaceType.SelectSingleNode("SpaceTypes/SpaceType[@name='" + sName + "']") != null)
                {
                    return docSpaceType.SelectSingleNode("SpaceTypes/SpaceType[@name='" + sName + "']").ChildNodes;
                }
                else
                {
                    return null;
                }
            }
        }
        /// <param name="sTypeName">房间类型名称，如：普通房间</param>
        /// <param name="sName">属性名称，如：灯光功率密度</param>
        public static string GetSpaceTypeValue(string sTypeName, string sName)
        {
            // Throws when the type or the Param is missing.
            return docSpaceType.SelectSingleNode("SpaceTypes/SpaceType[@name='" + sTypeName + "']/Param[@name='" + sName + "']").Attributes["value"].Value;
        }

        public static string GetSpaceTypeSchedule(string sTypeName, string sName)
        {
            // Returns the schedule's id, not its name. Throws if the Param has no
            // dayScheduleIdRef.
            return docSpaceType.SelectSingleNode("SpaceTypes/SpaceType[@name='" + sTypeName + "']/Param[@name='" + sName + "']").Attributes["dayScheduleIdRef"].Value;
        }

        //判断选择集名称是否存在
        public static bool SelNameIsExist(string sName)
        {
            // Works on hyXmlDoc loaded from SelSets.xml and matches the Text attribute, unlike the
            // string store, which keys on Title and Path.
            if (hyXmlDoc.SelectSingleNode("SelSets/SelSet[@Text='" + sName + "']") == null)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        //过滤更新节点
        public static void UpdateFilter(XmlNode nodeSelSet,
             XmlNode nodeFilters, string name, string valid, string attr, string value, string formula)
        {
            // The Filter is created by hyXmlDoc, so nodeSelSet and nodeFilters must belong to that
            // document. Appending nodeFilters a second time moves it to the end of nodeSelSet
            // rather than copying it. Any exception is caught and dropped, so the caller sees no
            // failure.
            try
            {
                XmlElement selFilter = hyXmlDoc.CreateElement("Filter");
                selFilter.SetAttribute("Name", name);
                selFilter.SetAttribute("Valid", valid);
                selFilter.SetAttribute("Attr", attr);
                selFilter.SetAttribute("Value", value);
                selFilter.SetAttribute("Formula", formula);
                nodeFilters.AppendChild(selFilter);
                nodeSelSet.AppendChild(nodeFilters);
            }
            catch (Exception e)
            {

            }
        }

        /// <summary>
        /// Same steps as the XmlNode overload. The compiler picks this one when the filters
        /// argument is typed as XmlElement.
        /// </summary>
        public static void UpdateFilter(XmlNode nodeSelSet,
            XmlElement nodeFilters, string name, string valid, string attr, string value, string formula)
        {
            try
            {
                XmlElement selFilter = hyXmlDoc.CreateElement("Filter");
                selFilter.SetAttribute("Name", name);
                selFilter.SetAttribute("Valid", valid);
                selFilter.SetAttribute("Attr", attr);
                selFilter.SetAttribute("Value", value);
                selFilter.SetAttribute("Formula", formula);
                nodeFilters.AppendChild(selFilter);
                nodeSelSet.AppendChild(nodeFilters);
            }
            catch (Exception e)
            {

            }
        }

        public static void hyLoadXml()
        {
            // Must run before SelNameIsExist or UpdateFilter, since hyXmlDoc starts empty.
            hyXmlDoc.Load(hyGetPath());
        }

        public static void hySaveXml()
        {
            // Overwrites the file at the path from hyGetPath.
            hyXmlDoc.Save(hyGetPath());
        }

        public static string hyGetPath()
        {
            // Goes up two levels from the assembly file: Root\Bin\Plugin.dll becomes Root\Bin,
            // then Root, giving Root\Data\SelSets.xml.
            string path = Assembly.GetExecutingAssembly().Location;
            path = Path.GetDirectoryName(path);
            path = Path.GetDirectoryName(path);
            return path + @"\Data\SelSets.xml";
        }

        public static void AddSelSet(string sPath, string sTitle, string selSetXml)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(XmlInfo.xmlSelSets);

            // Updates or inserts by Title and Path together: an existing entry has its text
            // replaced, otherwise a new SelSet is appended. The stored text is the
            // CEncrypt.DesEncrypt output of selSetXml.
            XmlNode node = doc.SelectSingleNode("SelSets/SelSet[@Title='" + sTitle + "'][@Path='" + sPath + "']");
            if (node != null)
            {
                node.InnerText = CEncrypt.DesEncrypt(selSetXml);
            }
            else
            {
                XmlElement childNode = doc.CreateElement("SelSet");
                childNode.SetAttribute("Title", sTitle);
                childNode.SetAttribute("Path", sPath);
                childNode.InnerText = CEncrypt.DesEncrypt(selSetXml);
                doc.DocumentElement.AppendChild(childNode);
            }

            // Only the string store changes; nothing is written to disk here.
            XmlInfo.xmlSelSets = doc.InnerXml;
        }

        //删除选择集
        public static void DeleteSelSet(string sPath, string sTitle)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(XmlInfo.xmlSelSets);
            // A missing entry is ignored and the store is left unchanged.
            XmlNode node = doc.SelectSingleNode("SelSets/SelSet[@Title='" + sTitle + "'][@Path='" + sPath + "']");
            if (node != null)
            {
                node.ParentNode.RemoveChild(node);
                XmlInfo.xmlSelSets = doc.InnerXml;
            }
        }

        public static string GetSelSet(string sPath, string sTitle)
        {
            // When no entry matches, an empty Elements document is returned, so callers can always
            // pass the result to LoadXml.
            string sResult = "<?xml version=\"1.0\" encoding=\"utf-8\" ?><Elements></Elements>";
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(XmlInfo.xmlSelSets);

            XmlNode node = doc.SelectSingleNode("SelSets/SelSet[@Title='" + sTitle + "'][@Path='" + sPath + "']");
            if (node != null)
            {
                // The text goes through CEncrypt.DesDecrypt, the counterpart of the DesEncrypt
                // call in AddSelSet.
                sResult = CEncrypt.DesDecrypt(node.InnerText);
            }

            return sResult;
        }

        public static string GetSelSetStr(string filePath, string sPath, string sTitle)
        {
            // Reads a given file instead of the in-memory store. A missing entry and any failure,
            // such as a missing file, bad XML or a decode error, both give null.
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(filePath);

                XmlNode node = doc.SelectSingleNode("SelSets/SelSet[@Title='" + sTitle + "'][@Path='" + sPath + "']");
                if (node != null)
                {
                    return CEncrypt.DesDecrypt(node.InnerText);
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        public static void SetSelSetStr(string filePath, string sPath, string sTitle, string sXml)
        {
            // File-backed counterpart of AddSelSet: it loads filePath, updates or adds the entry,
            // and saves the file back. The file must already exist with a root element.
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(filePath);

                XmlNode node = doc.SelectSingleNode("SelSets/SelSet[@Title='"
                    + sTitle + "'][@Path='"
                    + sPath + "']");

                if (node != null)
                {
                    node.InnerText = CEncrypt.DesEncrypt(sXml);
                }
                else
                {
                    XmlElement childNode = doc.CreateElement("SelSet");
                    childNode.SetAttribute("Title", sTitle);
                    childNode.SetAttribute("Path", sPath);
                    childNode.InnerText = CEncrypt.DesEncrypt(sXml);
                    doc.DocumentElement.AppendChild(childNode);
                }

                doc.Save(filePath);
            }
            catch (UnauthorizedAccessException ex)
            {
                // Access-denied errors show a message that data cannot be saved without
                // administrator rights; other errors show the exception text. Neither case
                // rethrows.
                MessageBox.Show("非管理员身份运行，数据无法保存。");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        //通过选择集名称和类型删除
        public static void selDelete(string sPath, string sTitle)
        {
            // Loads the decoded set, removes Select entries whose Check is "true", and stores the
            // rest through AddSelSet, which creates the entry if it was absent. Each Select needs
            // a Check attribute.
            string selStr = GetSelSet(sPath, sTitle);

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(selStr);

            XmlNodeList selNode = doc.SelectNodes("Elements/Select");
            foreach (XmlNode node in selNode)
            {
                if (node.Attributes["Check"].Value == "true")
                {
                    node.ParentNode.RemoveChild(node);
                }
            }
            AddSelSet(sPath, sTitle, doc.InnerXml);
        }

        public static bool SelIsNull(string sPath, string sTitle)
        {
            // True when the set has no Select entries, including when no set with that Title and
            // Path exists.
            string selStr = GetSelSet(sPath, sTitle);
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(selStr);

            XmlNodeList selNode = doc.SelectNodes("Elements/Select");
            if (selNode.Count == 0)
            {
                return true;
            }
            return false;
        }

        public static XmlNode GetSelectSetByName(string selName, string sPath, string sTitle)
        {
            string selStr = GetSelSet(sPath, sTitle);
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(selStr);
            // The node belongs to a temporary document built from the decoded text, so changes
            // made to it are not stored. Returns null when no Select has that Name.
            return doc.SelectSingleNode("Elements/Select[@Name='" + selName + "']");
        }

        public static XmlNodeList GetCheckSelectSet(string sPath, string sTitle)
        {
            string selStr = XmlInfo.GetSelSet(sPath, sTitle);
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(selStr);

            // Like GetSelectSetByName, these nodes come from a temporary document, so edits to
            // them are not kept.
            return doc.SelectNodes("Elements/Select[@Check=\"true\"]");
        }



        //显示第一行
        public static bool LevelFirst()
        {
            // Needs at least one Level with a Check attribute; otherwise Item(0) returns null and
            // this throws.
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(XmlInfo.xmlLevelStr);
            XmlNodeList levelNodes = doc.SelectNodes("Elements/Level");
            if (levelNodes.Item(0).Attributes["Check"].Value == "true")
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public static void ChangeFirstLevel(bool b)
        {
            // Only the first Level changes; the rest keep their values.
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(XmlInfo.xmlLevelStr);
            XmlNodeList levelNodes = doc.SelectNodes("Elements/Level");
            if (b == true)
            {
                levelNodes.Item(0).Attributes["Check"].Value = "true";
            }
            else
            {
                levelNodes.Item(0).Attributes["Check"].Value = "false";
            }
            XmlInfo.xmlLevelStr = doc.InnerXml;
        }

        public static void ChangeSelLevel(int row, bool b)
        {
            // row is a zero-based index into the Level list. An index past the end gives null and
            // throws.
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(XmlInfo.xmlLevelStr);
            XmlNodeList levelNodes = doc.SelectNodes("Elements/Level");
            if (b == true)
            {
                levelNodes.Item(row).Attributes["Check"].Value = "true";
            }
            else
            {
                levelNodes.Item(row).Attributes["Check"].Value = "false";
            }
            //选择集本设置情况下其他以上不起作用
            foreach (XmlNode levelNode in levelNodes)
            {
                levelNode.Attributes["Check"].Value = "true";
            }
            XmlInfo.xmlLevelStr = doc.InnerXml;
        }

        /// <summary>
        /// 构件类别
        /// </summary>
        public static bool CateFirst()
        {
            // The initial string holds ten categories, all unchecked, so this returns false until
            // ChangeFirstCate or ChangeSelCate checks the first one.
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(XmlInfo.xmlCateStr);
            XmlNodeList levelNodes = doc.SelectNodes("Elements/Cate");
            if (levelNodes.Item(0).Attributes["Check"].Value == "true")
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public static void ChangeFirstCate(bool b)
        {
            // Only the first category changes; the others keep their flags.
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(XmlInfo.xmlCateStr);
            XmlNodeList levelNodes = doc.SelectNodes("Elements/Cate");
            if (b == true)
            {
                levelNodes.Item(0).Attributes["Check"].Value = "true";
            }
            else
            {
                levelNodes.Item(0).Attributes["Check"].Value = "false";
            }
            XmlInfo.xmlCateStr = doc.InnerXml;
        }

        public static void ChangeSelCate(int row, bool b)
        {
            // row is zero-based in the order of xmlCateStr: 0 is "风管" and 9 is "窗". A larger index
            // gives null and throws.
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(XmlInfo.xmlCateStr);
            XmlNodeList CateNodes = doc.SelectNodes("Elements/Cate");
            if (b == true)
            {
                CateNodes.Item(row).Attributes["Check"].Value = "true";
            }
            else
            {
                CateNodes.Item(row).Attributes["Check"].Value = "false";
            }
            XmlInfo.xmlCateStr = doc.InnerXml;
        }



        public static void RegForm(string proTitle, string proPath)
        {
            // Both values are stored encrypted with CEncrypt.Encrypt. No duplicate check is made,
            // so registering twice yields two entries.
            proTitle = CEncrypt.Encrypt(proTitle);
            proPath = CEncrypt.Encrypt(proPath);

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(XmlInfo.xmlForm);

            XmlElement node = doc.DocumentElement;

            //注册
            XmlElement mProject = doc.CreateElement("Form");
            mProject.SetAttribute("Title", proTitle);
            mProject.SetAttribute("Path", proPath);
            node.AppendChild(mProject);

            XmlInfo.xmlForm = doc.InnerXml;
        }

        public static bool FormIsExist(string proTitle, string proPath)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(XmlInfo.xmlForm);
            // The inputs are encrypted before comparing, which relies on CEncrypt.Encrypt giving
            // the same output for the same input.
            if (doc.SelectSingleNode("Forms/Form[@Title='" + CEncrypt.Encrypt(proTitle) + "'][@Path='" + CEncrypt.Encrypt(proPath) + "']") != null)
            {
                return true;
            }
            return false;
        }

        //退出报表
        public static void FormLogout(string proTitle, string proPath)
        {
            proTitle = CEncrypt.Encrypt(proTitle);
            proPath = CEncrypt.Encrypt(proPath);

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(XmlInfo.xmlForm);
            // Removes every Form matching both encrypted values, so duplicates from repeated
            // RegForm calls are all removed.
            XmlNodeList nodes = doc.SelectNodes("Forms/Form[@Title='" + proTitle + "'][@Path='" + proPath + "']");
            foreach (XmlNode node in nodes)
            {
                if (node != null)
                {
                    node.ParentNode.RemoveChild(node);
                }
            }

            XmlInfo.xmlForm = doc.InnerXml;
        }

        //规格

        public static void SetCountSpec(List<string> listSpec)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(XmlInfo.xmlCountSpec);

            XmlElement rootItem = doc.DocumentElement;

            foreach (string item in listSpec)
            {
                // Names already present are skipped and keep their Check; new ones go to the end
                // as checked. InsertAfter with the last child appends, and on an empty root
                // LastChild is null, so the node becomes the only child.
                if (doc.SelectSingleNode("Elements/Spec[@Name='" + item + "']") == null)
                {
                    XmlElement node = doc.CreateElement("Spec");
                    node.SetAttribute("Name", item);
                    node.SetAttribute("Check", "true");
                    rootItem.InsertAfter(node, rootItem.LastChild);
                }
            }

            // No name is ever removed here, so the list only grows.
            XmlInfo.xmlCountSpec = doc.InnerXml;
        }

        public static void ChangeFirstSpec(bool b)
        {
            // Only the first Spec's flag changes. The list must not be empty, or Item(0) is null
            // and this throws.
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(XmlInfo.xmlCountSpec);
            XmlNodeList SpecNodes = doc.SelectNodes("Elements/Spec");
            if (b == true)
            {
                SpecNodes.Item(0).Attributes["Check"].Value = "true";
            }
            else
            {
                SpecNodes.Item(0).Attributes["Check"].Value = "false";
            }
            XmlInfo.xmlCountSpec = doc.InnerXml;
        }
        //材质

        public static void SetCountMater(List<string> listMater)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(XmlInfo.xmlCountMater);

            XmlElement rootItem = doc.DocumentElement;

            foreach (string item in listMater)
            {
                // Same merge as SetCountSpec, applied to materials.
                if (doc.SelectSingleNode("Elements/Mater[@Name='" + item + "']") == null)
                {
                    XmlElement node = doc.CreateElement("Mater");
                    node.SetAttribute("Name", item);
                    node.SetAttribute("Check", "true");
                    rootItem.InsertAfter(node, rootItem.LastChild);
                }
            }

            XmlInfo.xmlCountMater = doc.InnerXml;
        }

        public static void ChangeFirstMater(bool b)
        {
            // Only the first Mater's flag changes, and the list must not be empty.
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(XmlInfo.xmlCountMater);
            XmlNodeList MaterNodes = doc.SelectNodes("Elements/Mater");
            if (b == true)
            {
                MaterNodes.Item(0).Attributes["Check"].Value = "true";
            }
            else
            {
                MaterNodes.Item(0).Attributes["Check"].Value = "false";
            }
            XmlInfo.xmlCountMater = doc.InnerXml;
        }

        //判断材质是否选中
        public static bool CountMaterIsCheck(string materName)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(XmlInfo.xmlCountMater);
            // True only if a Mater has exactly this Name and Check="true". Unknown names return
            // false.
            XmlNodeList MaterNodes = doc.SelectNodes("Elements/Mater[@Name='" + materName + "'][@Check='true']");
            if (MaterNodes.Count > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        //判断规格是否选中
        public static bool CountSpecIsCheck(string specName)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(XmlInfo.xmlCountSpec);
            // Same test as CountMaterIsCheck, applied to the spec list.
            XmlNodeList SpecNodes = doc.SelectNodes("Elements/Spec[@Name='" + specName + "'][@Check='true']");
            if (SpecNodes.Count > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
