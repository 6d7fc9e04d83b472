/*
 * Moves system type rows between a flat list and the five groups of a bigStruct, and turns Revit
 * colour, line pattern and line weight settings into display strings and back. SaveArray filters
 * the rows by their SystemClass label and fills a new array of the same length with new instances
 * that have seven fields set from the matches. The SaveBigList overloads call SaveArray once per
 * group label, and one of them reads the static SystemTypeManageForm.structList, which must be
 * filled first. The string helpers use "无" (none) to mark an unset value, and getXMLDataColor
 * reads that marker back as black.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Plumbing;
using System.IO;

namespace WelviVio.HVAC
{
    class SystemManageHelper
    {
        /// <summary>
        /// 根据管路系统名称  输出该系统类型的数组
        /// </summary>
        public systemTypeStruct[] SaveArray(string systemNmae, List<systemTypeStruct> structList)
        {
            // The match is exact against SystemClass, so labels must match byte for byte the ones
            // produced by the classification methods, such as "空调风系统".
            var matches = structList.Where(b => b.SystemClass == systemNmae);
            // With no matches tx is 0 and an empty array is returned, not null.
            int tx = matches.Count();
            systemTypeStruct[] stsArray = new systemTypeStruct[0];
            stsArray = new systemTypeStruct[tx];
            for (int i = 0; i < tx; i++)
            {
                stsArray[i] = new systemTypeStruct();
            }
            for (int j = 0; j < tx; j++)
            {
                // Each field is read again from the filtered sequence by index, so the output
                // keeps the order of structList.
                stsArray[j].PipingSystemType = matches.ToArray().ElementAt(j).PipingSystemType;
                stsArray[j].PipingSystemTypeAbb = matches.ToArray().ElementAt(j).PipingSystemTypeAbb;
                stsArray[j].PipeSystemType = matches.ToArray().ElementAt(j).PipeSystemType;
                stsArray[j].Color = matches.ToArray().ElementAt(j).Color;
                stsArray[j].LinePattern = matches.ToArray().ElementAt(j).LinePattern;
                stsArray[j].LineWeight = matches.ToArray().ElementAt(j).LineWeight;
                stsArray[j].SystemClass = matches.ToArray().ElementAt(j).SystemClass;
            }
            return stsArray;
        }
        /// <summary>
        /// 新建一个bigstruct 具体的north and south and dragflag
        /// </summary>
        public void SaveBigList(bigStruct bs, List<systemTypeStruct> structList)
        {
            // Each group gets its own filtered array. A row whose SystemClass matches none of the
            // five labels, for example an empty string, ends up in no group.
            bs.HVACDuctsystemStruct = SaveArray("空调风系统", structList);//空调风系统
            bs.HVACWatersystemStruct = SaveArray("空调水系统", structList);//空调水系统
            bs.WatersystemStruct = SaveArray("给排水系统", structList); //给排水系统
            bs.CNsystemStruct = SaveArray("采暖系统", structList); //采暖系统
            bs.FiresystemStruct = SaveArray("消防系统", structList); //消防系统
        }
        /// <summary>
        /// 新建一个bigstruct 具体的north and south and dragflag
        /// </summary>
        public void SaveBigList(bigStruct bs)
        {
            // Same grouping, but it reads the form's static structList, so the result depends on
            // what that shared list holds when this is called.
            bs.HVACDuctsystemStruct = SaveArray("空调风系统", SystemTypeManageForm.structList);//空调风系统
            bs.HVACWatersystemStruct = SaveArray("空调水系统", SystemTypeManageForm.structList);//空调水系统
            bs.WatersystemStruct = SaveArray("给排水系统", SystemTypeManageForm.structList); //给排水系统
            bs.CNsystemStruct = SaveArray("采暖系统", SystemTypeManageForm.structList); //采暖系统
            bs.FiresystemStruct = SaveArray("消防系统", SystemTypeManageForm.structList); //消防系统
        }
        /// <summary>
        /// 根据Color得到RGB string
        /// </summary>
        /// <param name="colorCell"></param>
        /// <returns></returns>
        public static string getColorRGBString(System.Drawing.Color colorCell)
        {
            // Gives space-separated components such as "255 0 0" for pure red, the same format
            // that getXMLDataColor parses.
            return colorCell.R + " " + colorCell.G + " " + colorCell.B;
        }
        /// <summary>
        /// 根据Color得到Revit.ui.Color  RGB
        /// </summary>
        /// <param name="colorCell"></param>
        /// <returns></returns>
        public static Autodesk.Revit.DB.Color getRevirColor(System.Drawing.Color colorCell)
        {
            // Formats the components into a string and parses them back, so red 255, green 128,
            // blue 0 gives a Revit colour (255, 128, 0); alpha is dropped.
            string strRGB = colorCell.R + " " + colorCell.G + " " + colorCell.B;
            byte r = (byte)int.Parse(strRGB.Split(' ').ElementAt(0));
            byte g = (byte)int.Parse(strRGB.Split(' ').ElementAt(1));
            byte b = (byte)int.Parse(strRGB.Split(' ').ElementAt(2));
            return new Autodesk.Revit.DB.Color(r, g, b);
        }
        /// <summary>
        /// 创建新线型
        /// </summary>
        /// <param name="patternName"></param>
        /// <returns></returns>
        public static Autodesk.Revit.DB.LinePatternElement CreateLinePatternElement(string patternName,Autodesk.Revit.DB.Document doc)
        {
            // A dot, a 0.02 space, a 0.03 dash and another 0.02 space, in Revit's internal length
            // unit (feet); the sequence repeats along the line.
            List<LinePatternSegment> patternSegments = new List<LinePatternSegment>();

            patternSegments.Add(new LinePatternSegment(LinePatternSegmentType.Dot, 0.0));
            patternSegments.Add(new LinePatternSegment(LinePatternSegmentType.Space, 0.02));
            patternSegments.Add(new LinePatternSegment(LinePatternSegmentType.Dash, 0.03));
            patternSegments.Add(new LinePatternSegment(LinePatternSegmentType.Space, 0.02));
            LinePattern pattern = new LinePattern(patternName);
            pattern.SetSegments(patternSegments);
            // a line pattern must be in a valid transaction
            
            // use the form below for creating line patterns in an existing transaction

            LinePatternElement patternElement = LinePatternElement.Create(doc, pattern);
            return patternElement;
        }
        /// <summary>
        /// 获取线型对象列表
        /// </summary>
        /// <param name="document">文件</param>
        /// <returns></returns>
        public static List<LinePatternElement> Get_LinePatternElement(Autodesk.Revit.DB.Document document)
        {
            //过滤器;
            FilteredElementCollector elementCollector = new FilteredElementCollector(document);

            //过滤出所有LinePatternElement;
            ICollection<Element> pipingSystemTypeList = elementCollector.OfClass(typeof(LinePatternElement)).ToElements();

            // OfClass limits the results to LinePatternElement, so every cast succeeds.
            List<LinePatternElement> list = new List<LinePatternElement>();
            foreach (Element element in pipingSystemTypeList)
            {
                LinePatternElement line = element as LinePatternElement;
                list.Add(line);
            }
            return list;
        }
        /// <summary>
        /// 根据XML存储的字符串获取颜色
        /// </summary>
        /// <param name="rgb"></param>
        /// <returns></returns>
        public static System.Drawing.Color getXMLDataColor(string rgb)
        {
            System.Drawing.Color colorCell = new System.Drawing.Color();
            // "无" marks an unset colour and becomes black. Any other input must contain three
            // space-separated integers from 0 to 255; otherwise int.Parse, ElementAt or FromArgb
            // throws.
            if (rgb != "无")
            {
                int r = int.Parse(rgb.Split(' ').ElementAt(0));
                int g = int.Parse(rgb.Split(' ').ElementAt(1));
                int b = int.Parse(rgb.Split(' ').ElementAt(2));
                colorCell = System.Drawing.Color.FromArgb(r, g, b);
            }
            else
            {
                colorCell = System.Drawing.Color.Black;
            }
            return colorCell;
        }
        /// <summary>
        /// 得到管道系统类型的颜色值
        /// </summary>
        /// <param name="pst"></param>
        /// <returns></returns>
        public static string getRGB(Autodesk.Revit.DB.Plumbing.PipingSystemType pst)
        {
            string rgb = null;
            // An invalid LineColor means no colour is set, and it is written as the "无" marker
            // that getXMLDataColor turns into black.
            if (pst.LineColor.IsValid)
            {
                rgb = pst.LineColor.Red + " " + pst.LineColor.Green + " " + pst.LineColor.Blue;
            }
            else
            {
                rgb = "无";
            }
            return rgb;
        }
        /// <summary>
        /// 得到风管系统类型的颜色值
        /// </summary>
        /// <param name="mst"></param>
        /// <returns></returns>
        public static string getRGB(Autodesk.Revit.DB.Mechanical.MechanicalSystemType mst)
        {
            string rgb = null;
            // Same format as the piping overload: "R G B", or "无" when the colour is not valid.
            if (mst.LineColor.IsValid)
            {
                rgb = mst.LineColor.Red + " " + mst.LineColor.Green + " " + mst.LineColor.Blue;
            }
            else
            {
                rgb = "无";
            }
            return rgb;
        }
        /// <summary>
        /// 得到管道系统类型的线型
        /// </summary>
        /// <param name="pst"></param>
        /// <returns></returns>
        public static string getLinePattern(PipingSystemType pst, Document doc)
        {
            string lp = null;
            // An IntegerValue of -1 is InvalidElementId, meaning no pattern is assigned, so "无" is
            // returned instead of looking up a pattern.
            if (pst.LinePatternId.IntegerValue != -1)
            {
                lp = LinePatternElement.GetLinePattern(doc, pst.LinePatternId).Name;
            }
            else
            {
                lp = "无";
            }
            return lp;
        }
        /// <summary>
        /// 得到风管系统类型的线型
        /// </summary>
        /// <param name="pst"></param>
        /// <returns></returns>
        public static string getLinePattern(Autodesk.Revit.DB.Mechanical.MechanicalSystemType pst, Document doc)
        {
            string lp = null;
            // Same check as the piping overload; a real id is resolved to the pattern's name
            // through the document.
            if (pst.LinePatternId.IntegerValue != -1)
            {
                lp = LinePatternElement.GetLinePattern(doc, pst.LinePatternId).Name;
            }
            else
            {
                lp = "无";
            }
            return lp;
        }
        /// <summary>
        /// 获取风管系统类型的线宽
        /// </summary>
        /// <param name="pst"></param>
        /// <returns></returns>
        public static string getLineWeight(Autodesk.Revit.DB.Mechanical.MechanicalSystemType pst)
        {
            string lw = null;
            // Only weights 0 to 16 are written as their number; for example, 5 gives "5", while 17
            // or -1 gives "无".
            if (pst.LineWeight == 0 || pst.LineWeight == 1|| pst.LineWeight == 2|| pst.LineWeight == 3|| pst.LineWeight == 4|| pst.LineWeight == 5|| pst.LineWeight == 6|| pst.LineWeight == 7|| pst.LineWeight == 8|| pst.LineWeight == 9|| pst.LineWeight == 10|| pst.LineWeight == 11|| pst.LineWeight == 12|| pst.LineWeight == 13|| pst.LineWeight == 14|| pst.LineWeight == 15|| pst.LineWeight == 16)
            {
                lw = pst.LineWeight.ToString();
            }
            else
            {
                lw = "无";
            }
            
            return lw;
        }
        /// <summary>
        /// 获取管道系统类型的线宽
        /// </summary>
        /// <param name="pst"></param>
        /// <returns></returns>
        public static string getLineWeight(PipingSystemType pst)
        {
            string lw = null;
            // Same 0 to 16 range as the duct overload; any value outside it is shown as "无".
            if (pst.LineWeight == 0 || pst.LineWeight == 1 || pst.LineWeight == 2 || pst.LineWeight == 3 || pst.LineWeight == 4 || pst.LineWeight == 5 || pst.LineWeight == 6 || pst.LineWeight == 7 || pst.LineWeight == 8 || pst.LineWeight == 9 || pst.LineWeight == 10 || pst.LineWeight == 11 || pst.LineWeight == 12 || pst.LineWeight == 13 || pst.LineWeight == 14 || pst.LineWeight == 15 || pst.LineWeight == 16)
            {
                lw = pst.LineWeight.ToString();
            }
            else
            {
                lw = "无";
            }

            return lw;
        }
    }
}
