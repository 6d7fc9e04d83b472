/*
 * Static helpers that read and write three XML data files under the product install folder, and
 * gather wall types from a Revit document. Climate regions and heat-ratio entries are parsed from
 * element attributes into RegionArea and HeatRatio objects. ModifyWallHeatRatio and
 * SetWallTypeDefaultName write changes back to the heat-ratio file. Wall types are collected by
 * adding each wall's WallType to a WallTypeSet only once, then optionally filtered by kind and
 * function. SetWallTypeDefaultName joins both sides: it appends a file entry for each document
 * wall type whose name the file lacks. A separate pair reads and writes one thickness attribute in
 * a third file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;
using WelviVio.BIM;
using WelviVio.LIB;
using Application = Autodesk.Revit.ApplicationServices.Application;
using WelviVio.Revit;

namespace WelviVio.DataModel
{
    public class WallInfoOperate
    {
        // 气候分区数据路径
        private static string pathNameRegion = Product.InstallLocation+"\\Data\\ClimaticZonation.xml";
        // 外墙传热系数修正系数路径
        private static string pathWallHeat = Product.InstallLocation+"\\Data\\WallHeatRatio.xml";
        // 外墙层厚路径
        private static string wallThickPath = Product.InstallLocation+"\\Data\\HYMarkCheck.xml";

        /// <summary>
        /// 获取所有气候分区
        /// </summary>
        /// <returns></returns>
        public static IList<RegionArea> GetAllRegionArea()
        {
            IList<RegionArea> listRegion = new List<RegionArea>();
            // Each child element of the loaded root becomes one RegionArea. A missing attribute
            // makes Value fail, and Convert parses numbers with the current culture.
            XElement xmlData = XElement.Load(pathNameRegion);
            foreach (XElement xeTemp in xmlData.Elements())
            {
                RegionArea region = new RegionArea();
                region.RTypeId = Convert.ToInt32(xeTemp.Attribute("rTypeId").Value);
                region.Spelling = xeTemp.Attribute("spelling").Value;
                region.Name = xeTemp.Attribute("name").Value;
                region.Shape3 = Convert.ToDouble(xeTemp.Attribute("shape3").Value);
                region.Shape4 = Convert.ToDouble(xeTemp.Attribute("shape4").Value);
                listRegion.Add(region);
            }
            return listRegion;
        }

        /// <summary>
        /// 得到相同墙体功能链的墙体类型集
        /// </summary>
        /// <param name="listWall"></param>
        /// <param name="wKind"></param>
        /// <param name="funcNum"></param>
        /// <returns></returns>
        public static WallTypeSet GetTermWallType(IList<Wall> listWall, WallKind wKind, int funcNum)
        {
            WallTypeSet result = new WallTypeSet();
            WallTypeSet tempSet = new WallTypeSet();
            foreach (Wall tempWall in listWall)
            {
                // The Contains check keeps each wall type once even when many walls share it; for
                // example, ten walls using two types give a set of two.
                if (!tempSet.Contains(tempWall.WallType))
                {
                    tempSet.Insert(tempWall.WallType);
                }
            }
            // The set holds plain objects, so each item is cast back to WallType before its kind
            // and function are compared.
            foreach (object tempObj in tempSet)
            {
                WallType tempWallType = tempObj as WallType;
                if (tempWallType.Kind == wKind)
                {
                    Parameter parameter = tempWallType.get_Parameter(BuiltInParameter.FUNCTION_PARAM);
                    // Only types whose FUNCTION_PARAM integer equals funcNum are kept, and only
                    // after the kind has already matched wKind.
                    if (parameter.AsInteger() == funcNum)
                    {
                        result.Insert(tempWallType);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 获取项目工程下相同墙体功能的墙类型集合
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="wKind"></param>
        /// <param name="funcNum"></param>
        /// <returns></returns>
        public static WallTypeSet GetTermWallType(Autodesk.Revit.DB.Document doc, WallKind wKind, int funcNum)
        {
            // This uses the same deduplicate-then-filter steps as the list overload, but takes its
            // walls from every wall element the filter finds in the document.
            IList<Element> list = HYElementFilter.GetElementByCategory(doc, typeof(Wall), BuiltInCategory.OST_Walls);

            WallTypeSet result = new WallTypeSet();

            WallTypeSet tempSet = new WallTypeSet();
            foreach (Wall tempWall in list)
            {
                if (!tempSet.Contains(tempWall.WallType))
                {
                    tempSet.Insert(tempWall.WallType);
                }
            }
            foreach (object tempObj in tempSet)
            {
                WallType tempWallType = tempObj as WallType;
                if (tempWallType.Kind == wKind)
                {
                    Parameter parameter = tempWallType.get_Parameter(BuiltInParameter.FUNCTION_PARAM);
                    if (parameter.AsInteger() == funcNum)
                    {
                        result.Insert(tempWallType);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 获得项目文档下所有墙体类型集
        /// </summary>
        /// <param name="doc"></param>
        /// <returns></returns>
        public static WallTypeSet GetDocAllWallType(Autodesk.Revit.DB.Document doc)
        {
            WallTypeSet wtSet = new WallTypeSet();
            IList<Element> list = HYElementFilter.GetElementByCategory(doc, typeof(Wall), BuiltInCategory.OST_Walls);
            foreach (Element eleTemp in list)
            {
                Wall wall = eleTemp as Wall;
                // The set is keyed on the type object, so the result has one entry per wall type
                // used by at least one wall; types with no walls are not included.
                if (!wtSet.Contains(wall.WallType))
                {
                    wtSet.Insert(wall.WallType);
                }
            }
            return wtSet;
        }

        /// <summary>
        /// 选取相应类型的墙体
        /// </summary>
        /// <param name="listWall"></param>
        /// <param name="wallType"></param>
        /// <param name="sel"></param>
        public static void BrightTermWall(IList<Wall> listWall, WallType wallType, Selection sel)
        {
            foreach (Wall tempWall in listWall)
            {
                Wall wallAdded = tempWall;
                // Walls match by type name, not by object, and each match is added to the existing
                // selection without clearing it first.
                if (wallAdded.WallType.Name == wallType.Name)
                {
                    sel.Elements.Add(tempWall);
                }
            }
        }

        /// <summary>
        /// 获得外墙传热系数修正系数列表
        /// </summary>
        /// <returns></returns>
        public static IList<HeatRatio> GetAllWallHeatRatio()
        {
            IList<HeatRatio> listHr = new List<HeatRatio>();

            XElement xmlData = XElement.Load(pathWallHeat);
            foreach (XElement xeTemp in xmlData.Elements())
            {
                HeatRatio hr = new HeatRatio();
                hr.WallName = xeTemp.Attribute("wallName").Value;
                // The attribute name "KVaule" must match the name used by ModifyWallHeatRatio and
                // SetWallTypeDefaultName when they write.
                hr.KValue = Convert.ToDouble(xeTemp.Attribute("KVaule").Value);
                listHr.Add(hr);
            }
            return listHr;
        }

        /// <summary>
        /// 修改墙体对应传热系数修正系数
        /// </summary>
        /// <param name="hr"></param>
        public static void ModifyWallHeatRatio(HeatRatio hr)
        {
            XElement xmlData = XElement.Load(pathWallHeat);
            foreach (XElement xeTemp in xmlData.Elements())
            {
                // Every entry with a matching name is updated, not just the first. If none match,
                // the file is still saved, with no changes.
                if (xeTemp.Attribute("wallName").Value == hr.WallName)
                {
                    xeTemp.SetAttributeValue("KVaule", hr.KValue);
                }
            }
            xmlData.Save(pathWallHeat);
        }

        /// <summary>
        /// 根据文档下墙体类型，增加类型默认传热修正系数
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="heatRatio"></param>
        public static void SetWallTypeDefaultName(Autodesk.Revit.DB.Document doc, double heatRatio)
        {
            WallTypeSet wtSet = WallInfoOperate.GetDocAllWallType(doc);
            // The existing entries are read once before the loop, and only their names are
            // compared with the type names.
            IList<HeatRatio> listHr = WallInfoOperate.GetAllWallHeatRatio();
            foreach (WallType wtTemp in wtSet)
            {
                bool isExist = false;
                foreach (HeatRatio htxb in listHr)
                {
                    if (htxb.WallName == wtTemp.Name)
                    {
                        isExist = true;
                        break;
                    }
                }
                if (!isExist)
                {
                    // For each missing type, the file is reloaded, one HeatRatio element is
                    // appended and the file is saved. For example, three new type names give three
                    // load-and-save cycles, each adding one entry whose value is heatRatio.
                    XElement xmlData = XElement.Load(pathWallHeat);
                    XElement xe = new XElement("HeatRatio",
                        new XAttribute("wallName", wtTemp.Name),
                        new XAttribute("KVaule", heatRatio.ToString()));
                    xmlData.Add(xe);
                    xmlData.Save(pathWallHeat);
                }
            }
        }

        /// <summary>
        /// 获得数值框墙体层厚
        /// </summary>
        /// <returns></returns>
        public static string GetWallThickValue()
        {
            string tValue = "";

            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, Load does not fetch external resources such as DTDs that the file
            // refers to.
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(wallThickPath);
            // FirstChild.NextSibling assumes that the first node is the XML declaration and the
            // next one is the root. WallThick is then looked up as a direct child of that root.
            XmlNode xName1 = xmlDoc.FirstChild.NextSibling;
            XmlNode xNameSpecial = xName1.SelectSingleNode("WallThick");
            XmlElement selV = xNameSpecial as XmlElement;
            // GetAttribute returns an empty string when the element has no thick attribute, so a
            // missing value does not throw here.
            tValue = selV.GetAttribute("thick");

            return tValue;
        }

        /// <summary>
        /// 保存数值框墙体层厚
        /// </summary>
        /// <param name="tValue"></param>
        public static void SaveWallThickValue(string tValue)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(wallThickPath);
            // This uses the same node path as GetWallThickValue, so the two methods read and write
            // the same attribute.
            XmlNode xName1 = xmlDoc.FirstChild.NextSibling;

            XmlNode xNameSpecial = xName1.SelectSingleNode("WallThick");
            XmlElement selV = xNameSpecial as XmlElement;
            selV.SetAttribute("thick", tValue);

            // The whole document is written back to the same path, so any other content in the
            // file is kept alongside the new thick value.
            xmlDoc.Save(wallThickPath);
        }
    }
}
