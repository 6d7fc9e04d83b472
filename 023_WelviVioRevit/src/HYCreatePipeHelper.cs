/*
 * Creates pipes in a Revit document and finds the pipe and piping system types they use.
 * DrawRisePipe makes a vertical pipe at a point. It either builds a new pipe from a type or copies
 * the first pipe that copyPipe finds. DrawParallelPipe copies that same first pipe and moves it
 * beside a given pipe, using getNewParallelPipeXYZ and lookForK to work out the shifted endpoints.
 * Both then set the diameter, system type and pipe type, so they change the model and need an open
 * transaction. Sizes arrive as millimetre strings and are divided by 304.8 into Revit's internal
 * feet.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Plumbing;
using WelviVio.Revit.RevitExtension;
using System;
using System.Collections.Generic;
using System.Linq;

namespace WelviVio.Revit
{
    public class HYCreatePipeHelper
    {
        /// <summary>
        ///  获取所有某类型的名字
        /// </summary>
        /// <param name="document">活动文档</param>
        /// <param name="type">类型名称</param>
        /// <returns></returns>
        public static List<string> GetElementType(Document document, Type type)
        {
            // Collects every element of the given class, so type must be a Revit Element subclass.
            // Names are added in collector order, and repeated names are kept.
            FilteredElementCollector fec = new FilteredElementCollector(document);
            var typeCollection = fec.OfClass(type).ToElements();
            List<string> names = new List<string>();

            foreach (var item in typeCollection)
            {
                if (item != null)
                {
                    names.Add(item.Name);
                }
            }
            return names;
        }

        /// <summary>
        /// Returns the first PipeType whose name equals type exactly (case-sensitive), or null when
        /// no name matches.
        /// </summary>
        public static PipeType GetPipeTypeAccordName(Document document, string type)
        {
            FilteredElementCollector fec = new FilteredElementCollector(document);
            var typeCollection = fec.OfClass(typeof(PipeType)).ToElements();
            PipeType pipeType = null;

            foreach (var item in typeCollection)
            {
                var sysType = item as PipeType;
                if (sysType.Name == type)
                {
                    pipeType = sysType;
                    break;
                }
            }
            return pipeType;
        }

        /// <summary>
        /// Runs the same search as GetPipeTypeAccordName over piping system types, and returns null
        /// when no name matches.
        /// </summary>
        public static PipingSystemType GetPipingSystemTypeAccordName(Document document, string type)
        {
            FilteredElementCollector fec = new FilteredElementCollector(document);
            var typeCollection = fec.OfClass(typeof(PipingSystemType)).ToElements();
            PipingSystemType pipeType = null;

            foreach (var item in typeCollection)
            {
                var sysType = item as PipingSystemType;
                if (sysType.Name == type)
                {
                    pipeType = sysType;
                    break;
                }
            }
            return pipeType;
        }

        /// <summary>
        ///  创建竖管
        /// </summary>
        /// <param name="x">测试模型的x坐标</param>
        /// <param name="y">测试模型的y坐标</param>
        /// <param name="zStart">测试模型的z坐标</param>
        /// <param name="zEnd">测试模型的z坐标</param>
        /// <param name="document">活动文档</param>
        /// <param name="pipeType">管道名称</param>
        /// <param name="paraDiameter">管径</param>
        /// <param name="pipingSystemType">管道系统</param>
        public void DrawRisePipe(double x, double y, double zStart, double zEnd, Document document, PipeType pipeType, string paraDiameter, PipingSystemType pipingSystemType)
        {
            //测试管道的一端点
            XYZ start = new XYZ(x, y, zStart);
            //测试管道的另一端点
            XYZ end = new XYZ(x, y, zEnd);

            // When the document holds no pipe, a new one is made from the type; otherwise an
            // existing pipe is copied so its settings carry over. The system type is applied on
            // both paths.
            if (copyPipe(document) == null)
            {
                //创建管道
                Pipe pipe = document.Create.NewPipe(start, end, pipeType);
                //设置管道的直径
                Parameter parameterDiameter = pipe.get_Parameter(BuiltInParameter.RBS_PIPE_DIAMETER_PARAM);
                // int.Parse accepts only a whole number of millimetres and throws on "100.5". For
                // example, "100" becomes 100 / 304.8, about 0.328 ft.
                parameterDiameter.Set(int.Parse(paraDiameter) / 304.8);

                Parameter parameterPipingSystemType = pipe.get_Parameter(BuiltInParameter.RBS_PIPING_SYSTEM_TYPE_PARAM);
                parameterPipingSystemType.Set(pipingSystemType.Id);
            }
            else
            {
                // Copies the first pipe in the document 10 ft along Y. This move is temporary,
                // because the copy's curve is replaced below with the start-to-end line.
                var idCollection = ElementTransformUtils.CopyElement(document, copyPipe(document).Id, new XYZ(0, 10, 0));
                Pipe pipe = document.GetElementById(idCollection.ElementAt(0)) as Pipe;
                // The type is set before the diameter, so the diameter written next is the value
                // left on the pipe.
                pipe.PipeType = pipeType;

                //设置管道的直径
                Parameter parameterDiameter = pipe.get_Parameter(BuiltInParameter.RBS_PIPE_DIAMETER_PARAM);
                parameterDiameter.Set(int.Parse(paraDiameter) / 304.8);

                Parameter parameterPipingSystemType = pipe.get_Parameter(BuiltInParameter.RBS_PIPING_SYSTEM_TYPE_PARAM);
                parameterPipingSystemType.Set(pipingSystemType.Id);

                var locationCurve = pipe.Location as LocationCurve;
                var xyzStart = locationCurve.Curve.GetHYEndPoint(0);
                var xyzEnd = locationCurve.Curve.GetHYEndPoint(1);

                // The endpoints read above are replaced by the requested points, so the copy ends
                // up vertical at (x, y), running from zStart to zEnd. zStart and zEnd must differ
                // for the bound line to be built.
                xyzStart = start;
                xyzEnd = end;

                var line = xyzStart.HYGetBound(xyzEnd);

                locationCurve.Curve = line;
            }


        }

        /// <summary>
        /// Copies the first pipe in the document, which need not be pipe, and moves it alongside
        /// pipe, shifted sideways by offset millimetres. It needs at least one pipe in the
        /// document, because copyPipe returns null when there is none.
        /// </summary>
        public void DrawParallelPipe(Document document, double offset, string levelOffset, Pipe pipe, PipeType pipeType, string paraDiameter, PipingSystemType pipingSystemType)
        {
            //获取管道两端点坐标
            var locationCurve = pipe.Location as LocationCurve;
            XYZ start = locationCurve.Curve.GetHYEndPoint(0);
            XYZ end = locationCurve.Curve.GetHYEndPoint(1);

            //获取管道偏移量和所在楼层信息
            Parameter parameterLevel = pipe.get_Parameter(BuiltInParameter.RBS_START_LEVEL_PARAM);
            Element elem = document.GetElementById(parameterLevel.AsElementId());

            // Both endpoints get the same perpendicular shift, so the new pipe keeps the
            // original's direction and length.
            XYZ startNew = getNewParallelPipeXYZ(start, pipe, offset);
            XYZ endNew = getNewParallelPipeXYZ(end, pipe, offset);

            // The 1 ft move in X and Y is temporary; the copy's curve is replaced with the shifted
            // line below.
            var idCollection = ElementTransformUtils.CopyElement(document, copyPipe(document).Id, new XYZ(1, 1, 0));
            Pipe pipeNew = document.GetElementById(idCollection.ElementAt(0)) as Pipe;
            var locationCurveNew = pipeNew.Location as LocationCurve;
            var xyzStart = locationCurveNew.Curve.GetHYEndPoint(0);
            var xyzEnd = locationCurveNew.Curve.GetHYEndPoint(1);

            xyzStart = startNew;
            xyzEnd = endNew;

            var line = xyzStart.HYGetBound(xyzEnd);

            locationCurveNew.Curve = line;

            //设置管道的直径
            Parameter parameterDiameter = pipeNew.get_Parameter(BuiltInParameter.RBS_PIPE_DIAMETER_PARAM);
            parameterDiameter.Set(int.Parse(paraDiameter) / 304.8);

            Parameter parameterPipingSystemType = pipeNew.get_Parameter(BuiltInParameter.RBS_PIPING_SYSTEM_TYPE_PARAM);
            parameterPipingSystemType.Set(pipingSystemType.Id);

            //设置管道所在楼层信息
            Parameter parameterLevelPipeNew = pipeNew.get_Parameter(BuiltInParameter.RBS_START_LEVEL_PARAM);
            Element elemPipeNew = document.GetElementById(parameterLevelPipeNew.AsElementId());
            var level = elemPipeNew as Level;
            // levelOffset is in millimetres and is converted to feet, giving the offset above the
            // level assigned on the next line.
            double offsetInternal = Double.Parse(levelOffset) / 304.8;
            // The new pipe takes the original pipe's start level, and LevelOffset is then measured
            // from that level.
            parameterLevelPipeNew.Set(parameterLevel.AsElementId());
            pipeNew.LevelOffset = offsetInternal;

            // The pipe type is applied last, after the diameter and system type have been set.
            pipeNew.PipeType = pipeType;
        }

        /// <summary>
        ///  获取新的平行管的点坐标
        /// </summary>
        /// <param name="oldXYZ">原管道端点</param>
        /// <param name="pipe">原管道</param>
        /// <param name="offset">偏移值</param>
        /// <returns></returns>
        public XYZ getNewParallelPipeXYZ(XYZ oldXYZ, Pipe pipe, double offset)
        {
            XYZ returnXYZ = null;
            var locationCurveOld = pipe.Location as LocationCurve;
            XYZ xyzStartOld = locationCurveOld.Curve.GetHYEndPoint(0);
            XYZ xyzEndOld = locationCurveOld.Curve.GetHYEndPoint(1);
            Line lineOld = xyzStartOld.HYGetBound(xyzEndOld);

            // A pipe along X (equal Y) shifts in Y, and a pipe along Y (equal X) shifts in X. A
            // vertical pipe also has equal Y, so it takes the first branch. Coordinates are
            // compared exactly, so a pipe that is only nearly parallel to an axis falls to the
            // sloped branch.
            if (xyzStartOld.Y == xyzEndOld.Y)   //管道与X轴同方向
            {
                returnXYZ = new XYZ(oldXYZ.X, oldXYZ.Y + offset / 304.8, oldXYZ.Z);
            }
            else if (xyzStartOld.X == xyzEndOld.X) //管道与Y轴同方向
            {
                returnXYZ = new XYZ(oldXYZ.X + offset / 304.8, oldXYZ.Y, oldXYZ.Z);
            }
            else if (xyzStartOld.Y != xyzEndOld.Y && xyzStartOld.X != xyzEndOld.X)
            {
                //方式一计算管道偏移后的点坐标
                double xOffset = Math.Abs((xyzEndOld.X - xyzStartOld.X) / lineOld.Length) * (offset / 304.8);
                // The shift is the offset in feet times the pipe's direction components swapped,
                // which gives a vector perpendicular to the pipe. For a pipe from (0,0) to (3,4)
                // ft with an offset of 304.8 mm, the length is 5, xOffset is 0.6 and yOffset is
                // 0.8.
                double yOffset = Math.Abs((xyzEndOld.Y - xyzStartOld.Y) / lineOld.Length) * (offset / 304.8);
                // In the example the slope is 4/3 > 0, so the point moves by (-0.8, +0.6), which
                // is perpendicular to (0.6, 0.8). For a pipe from (0,0) to (3,-4) the slope is
                // negative and the point moves by (+0.8, +0.6). In both cases the shift has a
                // positive Y part.
                if (lookForK(xyzStartOld, xyzEndOld) < 0.000001)
                {
                    returnXYZ = new XYZ(oldXYZ.X + yOffset, oldXYZ.Y + xOffset, oldXYZ.Z);
                }
                else if (lookForK(xyzStartOld, xyzEndOld) > 0.000001)
                {
                    returnXYZ = new XYZ(oldXYZ.X - yOffset, oldXYZ.Y + xOffset, oldXYZ.Z);
                }
            }
            return returnXYZ;
        }

        #region 计算管道倾斜后的增量
        /// <summary>
        ///  计算K
        /// </summary>
        /// <param name="start">起点</param>
        /// <param name="end">终点</param>
        /// <returns></returns>
        public double lookForK(XYZ start, XYZ end)
        {
            double startY = start.X;
            double endY = end.X;

            double startExecX = start.Y;
            double endExecX = end.Y;

            double k = 0.0;
            // k is the change in Y over the change in X, because startExecX and endExecX hold Y
            // values and startY and endY hold X values. getNewParallelPipeXYZ calls this only when
            // the X values differ.
            k = (endExecX - startExecX) / (endY - startY);
            return k;
        }
        #endregion

        /// <summary>
        ///  Copy Pipe
        /// </summary>
        /// <param name="document"></param>
        /// <returns></returns>
        public static Pipe copyPipe(Document document)
        {
            // Returns the first Pipe the collector yields, or null when the document has none.
            // Which pipe comes first depends on collector order, not on the user's selection.
            var fecLevel = new FilteredElementCollector(document);
            var levelCollection = fecLevel.OfClass(typeof(Pipe)).ToElements();
            Pipe pipe = null;

            foreach (var item in levelCollection)
            {
                if (item != null && item is Pipe)
                {
                    pipe = item as Pipe;
                    break;
                }
            }

            return pipe;
        }

        /// <summary>
        /// Returns the elevation in feet of the level named levelName plus offset. offset is
        /// divided by 0.3048, so it is read as metres: a level at 10 ft with offset 3 gives 10 +
        /// 9.84, about 19.84 ft.
        /// </summary>
        public static double zCoord(string levelName, double offset, Document document)
        {
            //标高
            var fecLevel = new FilteredElementCollector(document);
            var levelCollection = fecLevel.OfClass(typeof(Level)).ToElements();

            double zCoord = 0.0;

            foreach (var item in levelCollection)
            {
                if (item != null && item is Level)
                {
                    var level = item as Level;
                    // The loop does not stop at a match, so with duplicate level names the last
                    // one wins. With no match the result is 0.
                    if (level.Name == levelName)
                    {
                        zCoord = level.ProjectElevation + offset / 0.3048;
                    }
                }
            }
            return zCoord;
        }
    }
}
