using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;

using WelviVio.Revit;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace WelviVio.HVAC
{
    public partial class HYPipeConnect
    {
        /// <summary>
        /// 自动熔水管破梁
        /// </summary>
        /// <param name="listElement">选中的元素</param>
        public void AutoPipeRoundBeam(IList<Element> listElement)
        {
            for (int i = 0; i < listElement.Count; i++)
            {
                if (listElement.ElementAt(i) is Pipe)
                {
                    Pipe myPipe = listElement.ElementAt(i) as Pipe;
                    var pipeLine = (myPipe.Location as LocationCurve).Curve;
                    HYLine pipeHYLine = new HYLine(pipeLine.GetHYEndPoint(0), pipeLine.GetHYEndPoint(1));
                }
                if (listElement.ElementAt(i) is Duct)
                {
                    Duct myDuct = listElement.ElementAt(i) as Duct;
                    var ductLine = (myDuct.Location as LocationCurve).Curve;
                    HYLine ductHYLine = new HYLine(ductLine.GetHYEndPoint(0), ductLine.GetHYEndPoint(1));
                }
                for (int ii = int.Parse(1.ToString()); ii < listElement.Count; ii++)
                {
                    if (listElement.ElementAt(ii) is Pipe)
                    {
                        Pipe myPipe2 = listElement.ElementAt(ii) as Pipe;
                        var pipeLine2 = (myPipe2.Location as LocationCurve).Curve;
                    }
                    if (listElement.ElementAt(ii) is Duct)
                    {
                        Duct myDuct2 = listElement.ElementAt(ii) as Duct;
                        var ductLine2 = (myDuct2.Location as LocationCurve).Curve;
                    }
                    XYZ centerPointXYZ = null;
                    # region 水管与风管相交
                    // Each branch below reroutes exactly one of the two crossing runs. In a pipe
                    // and duct pair, the pipe is always the one moved. In a pipe and pipe pair,
                    // the smaller diameter is moved. In a duct and duct pair, the lower height is
                    // moved.
                    if (HYRevitTools.IsElementIntersectsElement(listElement.ElementAt(i), listElement.ElementAt(ii)))
                    {
                        if (listElement.ElementAt(i) is Pipe && listElement.ElementAt(ii) is Duct)
                        {
                            // The centre point lies on the run that will be rerouted. The new
                            // start points are measured from it along that same line.
                            HYLine line1 = new HYLine(HYRevitTools.getDuctOrPipeLine(listElement.ElementAt(i) as Pipe));
                            centerPointXYZ = line1.IntersectionPoint(HYRevitTools.getIntersectLine(HYRevitTools.getDuctOrPipeLine(listElement.ElementAt(i) as Pipe), HYRevitTools.getDuctOrPipeLine(listElement.ElementAt(ii) as Duct)));
                            HYPipeConnect pipeConnect = new HYPipeConnect();
                            IList<XYZ> newStartPointXYZ = new List<XYZ>();
                            IList<Pipe> PipePrimeterYPoint = new List<Pipe>();
                            double ductHeight = 0.0;
                            double ductWidth = getDuctWidth((listElement.ElementAt(ii) as Duct ));                          
                            ductHeight = getDuctHeight(listElement.ElementAt(ii) as Duct);//画破梁指示线时的初始offset        
                            double flagWidth = getPipeDiameter(listElement.ElementAt(i) as Pipe);
                            // This is the initial width shown in the dialog: the duct width plus
                            // twice the pipe diameter. For a 1.0 ft duct and a 0.1 ft pipe, that
                            // is 1.0 + 0.2 = 1.2.
                            double oldFlagWidth = (listElement.ElementAt(ii) as Duct).Width
                                                            + 2 * getPipeDiameter(listElement.ElementAt(i) as Pipe);
                            // The pipe is added twice, so PipeRoundBeam receives a two-element
                            // list that holds the same pipe in both slots.
                            PipePrimeterYPoint.Add(listElement.ElementAt(i) as Pipe);
                            PipePrimeterYPoint.Add(listElement.ElementAt(i) as Pipe);
   
                            // The dialog starts from the crossing element's width and height. The
                            // result is read only on OK. On any other result, depth, offSet and
                            // angle stay 0 and nothing is rerouted.
                            FormAutoRoungBeam formAutoBeam = new FormAutoRoungBeam(oldFlagWidth, ductHeight);
                            DialogResult dia = formAutoBeam.ShowDialog();
                            double depth = 0;
                            double offSet = 0;
                            double angle = 0;
                            double absOffSet = 0;
                            if (dia == DialogResult.OK)
                            {
                                // The dialog returns millimetres, and the geometry below works in
                                // feet. The signed offSet goes on to PipeRoundBeam, so its sign is
                                // kept. Only the trigonometry uses the absolute value.
                                offSet = mmToFeet(formAutoBeam.offSet);
                                absOffSet = Math.Abs(offSet);                          
                                double oldWidth =ductWidth;
                                //路由指示线的宽度
                                if (!formAutoBeam.isAngle)
                                {
                                    // In width mode, the angle is derived from half the entered
                                    // width and the offset. With offset 300 mm (about 0.984 ft),
                                    // width 1000 mm (depth about 1.640 ft) and oldWidth 0.5 ft,
                                    // the denominator is (1.640 - 0.5) / 2 = 0.570. The angle is
                                    // then atan(0.984 / 0.570), about 1.045 rad (about 59.9
                                    // degrees).
                                    depth = mmToFeet(formAutoBeam.width / 2);
                                    // If depth equals oldWidth, the division gives infinity and
                                    // Atan returns PI/2. If depth is smaller, the ratio is
                                    // negative, and Abs keeps the angle positive.
                                    angle = Math.Abs(Math.Atan(absOffSet / ((depth - oldWidth) / 2)));
                                }
                                else if (formAutoBeam.isAngle)
                                {
                                    angle = formAutoBeam.angle;
                                    // A right angle is handled separately because Tan(PI/2) is not
                                    // usable as a divisor here. This exact comparison matches only
                                    // when the dialog returns exactly Math.PI / 2.
                                    if (angle == (Math.PI / 2))
                                    {
                                        depth = (oldWidth +  2 * flagWidth) / 2;
                                    }
                                    else
                                    {
                                        // In angle mode, depth is the run along the line needed to
                                        // climb the offset at that angle, plus half the crossed
                                        // width plus the pipe diameter. For angle PI/4, absOffSet
                                        // 1.0, oldWidth 0.5 and flagWidth 0.1, depth = 1.0 + 0.25
                                        // + 0.1 = 1.35.
                                        depth = absOffSet / Math.Tan(angle) + oldWidth / 2 + flagWidth;
                                    }                              
                                }
                                // The points handed to the reroute routine are derived from the
                                // centre point and depth, both in feet.
                                newStartPointXYZ = line1.GetLineXYZList(centerPointXYZ, depth);
                                pipeConnect.PipeRoundBeam(PipePrimeterYPoint, newStartPointXYZ, offSet, angle);
                                
                            }
                            // Setting both counters to Count ends both loops, so one call handles
                            // only the first intersecting pair it finds. The loops end here even
                            // when the dialog was cancelled and nothing was rerouted.
                            i = listElement.Count;
                            ii = listElement.Count;
                        }
                        else if (listElement.ElementAt(i) is Duct && listElement.ElementAt(ii) is Pipe)
                        {
                            // This is the mirror of the branch above with i and ii swapped. The
                            // pipe at index ii is still the element that is rerouted.
                            HYLine line1 = new HYLine(HYRevitTools.getDuctOrPipeLine(listElement.ElementAt(ii) as Pipe));
                            centerPointXYZ = line1.IntersectionPoint(HYRevitTools.getIntersectLine(HYRevitTools.getDuctOrPipeLine(listElement.ElementAt(ii) as Pipe), HYRevitTools.getDuctOrPipeLine(listElement.ElementAt(i) as Duct)));
                            HYPipeConnect pipeConnect = new HYPipeConnect();
                            IList<XYZ> newStartPointXYZ = new List<XYZ>();
                            IList<Pipe> PipePrimeterYPoint = new List<Pipe>();

                            double ductWidth = getDuctWidth((listElement.ElementAt(i) as Duct));                          
                            double ductHeight = getDuctHeight(listElement.ElementAt(i) as Duct);//画破梁指示线时的初始offset                         
                            double flagWidth = getPipeDiameter(listElement.ElementAt(ii) as Pipe);
                            double oldFlagWidth = (listElement.ElementAt(i) as Duct).Width
                                                            + 2 * getPipeDiameter(listElement.ElementAt(ii) as Pipe);
                            // As in the first branch, the same pipe is listed twice.
                            PipePrimeterYPoint.Add(listElement.ElementAt(ii) as Pipe);
                            PipePrimeterYPoint.Add(listElement.ElementAt(ii) as Pipe);

                            FormAutoRoungBeam formAutoBeam = new FormAutoRoungBeam(oldFlagWidth, ductHeight);
                            DialogResult dia = formAutoBeam.ShowDialog();
                            double depth = 0;
                            double offSet = 0;
                            double angle = 0;
                            double absOffSet = 0;
                            if (dia == DialogResult.OK)
                            {
                                offSet = mmToFeet(formAutoBeam.offSet);
                                absOffSet = Math.Abs(offSet);                                  
                                double oldWidth = ductWidth;
                                //路由指示线的宽度
                                if (!formAutoBeam.isAngle)
                                {
                                    depth = mmToFeet(formAutoBeam.width / 2);
                                    angle = Math.Abs(Math.Atan(absOffSet / ((depth - oldWidth) / 2)));
                                }
                                else if (formAutoBeam.isAngle)
                                {
                                    angle = formAutoBeam.angle;
                                    if (angle == (Math.PI / 2))
                                    {
                                        depth = (oldWidth +  2 * flagWidth) / 2;
                                    }
                                    else
                                    {
                                        depth = absOffSet / Math.Tan(angle) + oldWidth / 2 + flagWidth;
                                    }
 
                                }
                                newStartPointXYZ = line1.GetLineXYZList(centerPointXYZ, depth);
                                pipeConnect.PipeRoundBeam(PipePrimeterYPoint, newStartPointXYZ, offSet, angle);
                            }
                            // Both loops end after this pair, whatever the dialog result.
                            i = listElement.Count;
                            ii = listElement.Count;
                        }
                    #endregion
                    #region 水管与水管相交
                        else if (listElement.ElementAt(i) is Pipe && listElement.ElementAt(ii) is Pipe)
                        {
                            // Equal diameters send the pipe at index i into the reroute.
                            if (getPipeDiameter(listElement.ElementAt(i) as Pipe)<=getPipeDiameter(listElement.ElementAt(ii) as Pipe))
                            {
                                HYLine line1 = new HYLine(HYRevitTools.getDuctOrPipeLine(listElement.ElementAt(i) as Pipe));
                                centerPointXYZ = line1.IntersectionPoint(HYRevitTools.getIntersectLine(HYRevitTools.getDuctOrPipeLine(listElement.ElementAt(i) as Pipe), HYRevitTools.getDuctOrPipeLine(listElement.ElementAt(ii) as Pipe)));
                                HYPipeConnect pipeConnect = new HYPipeConnect();
                                IList<XYZ> newStartPointXYZ = new List<XYZ>();
                                IList<Pipe> PipePrimeterYPoint = new List<Pipe>();

                                // This diameter belongs to the pipe being crossed, not the one
                                // moved. It also seeds the dialog's initial height.
                                double pipeWidth = getPipeDiameter(listElement.ElementAt(ii) as Pipe);
                                double pipeHeight = getPipeDiameter(listElement.ElementAt(ii) as Pipe);                          
                                double oldPipeHeight = getPipeDiameter(listElement.ElementAt(i) as Pipe);
                                // For pipes, the initial width is the crossed pipe's diameter plus
                                // twice the moved pipe's diameter. For 0.3 and 0.1, that gives
                                // 0.5.
                                double oldFlagWidth = getPipeDiameter(listElement.ElementAt(ii) as Pipe)
                                                                + 2 * getPipeDiameter(listElement.ElementAt(i) as Pipe);
                                PipePrimeterYPoint.Add(listElement.ElementAt(i) as Pipe);
                                PipePrimeterYPoint.Add(listElement.ElementAt(i) as Pipe);


                                FormAutoRoungBeam formAutoBeam = new FormAutoRoungBeam(oldFlagWidth, pipeHeight);
                                DialogResult dia = formAutoBeam.ShowDialog();
                                double depth = 0;
                                double offSet = 0;
                                double angle = 0;
                                double absOffSet = 0;
                                
                                if (dia == DialogResult.OK)
                                {

                                    offSet = mmToFeet(formAutoBeam.offSet);
                                    absOffSet = Math.Abs(offSet);
                                    double oldWidth = getPipeDiameter(listElement.ElementAt(i) as Pipe);                               
                                    
                                    
                                    if (!formAutoBeam.isAngle)
                                    {
                                        //formAutoBeam.width单位是mm
                                        depth =  mmToFeet(formAutoBeam.width / 2);//depth单位是feet
                                        // Here oldWidth is the moved pipe's own diameter, unlike
                                        // the pipe and duct branches, where it is the duct width.
                                        angle = Math.Abs(Math.Atan(absOffSet / ((depth - oldWidth) / 2)));
                                    }
                                    else if (formAutoBeam.isAngle)
                                    {
                                        angle = formAutoBeam.angle;
                                        if (angle == (Math.PI / 2))
                                        {
                                            // At a right angle, depth is half the moved pipe's
                                            // diameter plus that diameter again.
                                            depth = ( oldWidth + 2 * oldPipeHeight) / 2;
                                        }
                                        else
                                        {
                                            depth = absOffSet / Math.Tan(angle) + oldWidth / 2 + oldPipeHeight;
                                        }

                                    }
                                    newStartPointXYZ = line1.GetLineXYZList(centerPointXYZ, depth);
                                    pipeConnect.PipeRoundBeam(PipePrimeterYPoint, newStartPointXYZ, offSet, angle);
                                }
                                i = listElement.Count;
                                ii = listElement.Count;
                            }
                            else
                            {
                                // In this branch the pipe at index i is larger, so the pipe at
                                // index ii is rerouted.
                                HYLine line1 = new HYLine(HYRevitTools.getDuctOrPipeLine(listElement.ElementAt(ii) as Pipe));
                                centerPointXYZ = line1.IntersectionPoint(HYRevitTools.getIntersectLine(HYRevitTools.getDuctOrPipeLine(listElement.ElementAt(ii) as Pipe), HYRevitTools.getDuctOrPipeLine(listElement.ElementAt(i) as Pipe)));
                                HYPipeConnect pipeConnect = new HYPipeConnect();
                                IList<XYZ> newStartPointXYZ = new List<XYZ>();
                                IList<Pipe> PipePrimeterYPoint = new List<Pipe>();
                                double oldWidth = getPipeDiameter(listElement.ElementAt(i) as Pipe);                           
                                double oldPipeHeight = getPipeDiameter(listElement.ElementAt(i) as Pipe);
                                double pipeHeight = getPipeDiameter(listElement.ElementAt(ii) as Pipe);                               
                                double oldFlagWidth = getPipeDiameter(listElement.ElementAt(i) as Pipe)
                                                                + 2 * getPipeDiameter(listElement.ElementAt(ii) as Pipe);
                                PipePrimeterYPoint.Add(listElement.ElementAt(ii) as Pipe);
                                PipePrimeterYPoint.Add(listElement.ElementAt(ii) as Pipe);

                                
                                // The dialog's initial height comes from the larger pipe at index
                                // i.
                                FormAutoRoungBeam formAutoBeam = new FormAutoRoungBeam(oldFlagWidth, oldPipeHeight);
                                DialogResult dia = formAutoBeam.ShowDialog();
                                double depth = 0;
                                double offSet = 0;
                                double angle = 0;
                                double absOffSet = 0;
                                
                                if (dia == DialogResult.OK)
                                {

                                    offSet = mmToFeet(formAutoBeam.offSet);
                                    absOffSet = Math.Abs(offSet);
                                    //路由指示线的宽度
                                    double oldOffSet = getPipeDiameter(listElement.ElementAt(ii) as Pipe);                               
                                    if (!formAutoBeam.isAngle)
                                    {
                                        depth = mmToFeet(formAutoBeam.width / 2);
                                        // oldOffSet is the diameter of the pipe being moved. It
                                        // plays the role that oldWidth plays in the other pipe
                                        // branch.
                                        angle = Math.Abs(Math.Atan(absOffSet / ((depth - oldOffSet) / 2)));
                                    }
                                    else if (formAutoBeam.isAngle)
                                    {
                                        angle = formAutoBeam.angle;
                                        if (angle == (Math.PI / 2))
                                        {
                                            // pipeHeight here is the moved pipe's diameter, so
                                            // depth equals 1.5 times that diameter.
                                            depth = (oldOffSet + 2* pipeHeight) / 2;
                                        }
                                        else
                                        {
                                            depth = absOffSet / Math.Tan(angle) + oldOffSet / 2 + pipeHeight;
                                        }
 
                                    }
                                    newStartPointXYZ = line1.GetLineXYZList(centerPointXYZ, depth);
                                    pipeConnect.PipeRoundBeam(PipePrimeterYPoint, newStartPointXYZ, offSet, angle);
                                }
                                i = listElement.Count;
                                ii = listElement.Count;
                            }
                        }
                    #endregion
                    #region 风管与风管相交
                        else if (listElement.ElementAt(i) is Duct && listElement.ElementAt(ii) is Duct)
                        {
                            // Duct pairs are compared by height. On a tie, the duct at index i is
                            // rerouted through DuctRoundBeam rather than the pipe routine.
                            if (getDuctHeight(listElement.ElementAt(i) as Duct) <= getDuctHeight(listElement.ElementAt(ii) as Duct))
                            {
                                HYLine line1 = new HYLine(HYRevitTools.getDuctOrPipeLine(listElement.ElementAt(i) as Duct));
                                centerPointXYZ = line1.IntersectionPoint(HYRevitTools.getIntersectLine(HYRevitTools.getDuctOrPipeLine(listElement.ElementAt(i) as Duct), HYRevitTools.getDuctOrPipeLine(listElement.ElementAt(ii) as Duct)));
                                HYDuctAlignment ductConnect = new HYDuctAlignment();
                                IList<XYZ> newStartPointXYZ = new List<XYZ>();
                                IList<Duct> ductPrimeterYPoint = new List<Duct>();

                                //新生成管的宽、高
                                double ductWidth = getDuctWidth(listElement.ElementAt(ii) as Duct);
                                double ductHeight = getDuctHeight(listElement.ElementAt(ii) as Duct);
                                double oldDuctHeight = getDuctHeight(listElement.ElementAt(i) as Duct);
                                // The initial width for ducts is the crossed duct's width plus
                                // twice the moved duct's height.
                                double flagWidth = (listElement.ElementAt(ii) as Duct).Width
                                                                + 2 * getDuctHeight(listElement.ElementAt(i) as Duct);
                                // Both list slots hold the same duct, mirroring the pipe branches.
                                ductPrimeterYPoint.Add(listElement.ElementAt(i) as Duct);
                                ductPrimeterYPoint.Add(listElement.ElementAt(i) as Duct);

                                FormAutoRoungBeam formAutoBeam = new FormAutoRoungBeam(flagWidth, ductHeight);
                                DialogResult dia = formAutoBeam.ShowDialog();
                                double depth = 0;
                                double offSet = 0;
                                double angle = 0;
                                double absOffSet = 0;
                                if (dia == DialogResult.OK)
                                {
                                    
                                    offSet = mmToFeet(formAutoBeam.offSet);
                                    
                                    // For ducts, twice the crossed duct's width takes the place of
                                    // the crossed width used in the pipe formulas. For a 1.0 ft
                                    // wide duct, this gives 2.0.
                                    double newDuctHeight =  ductWidth * 2;
                                    absOffSet = Math.Abs(offSet);
                                    if (!formAutoBeam.isAngle)
                                    {
                                        depth = mmToFeet( formAutoBeam.width / 2 );
                                        // The same width-mode formula as for pipes applies. With
                                        // depth 2.5 ft and newDuctHeight 2.0 ft, the denominator
                                        // is 0.25. A 0.5 ft offset then gives atan(2), about 1.107
                                        // rad.
                                        angle = Math.Abs(Math.Atan(absOffSet / ((depth - newDuctHeight) / 2)));
                                    }
                                    else if (formAutoBeam.isAngle)
                                    {
                                        angle = formAutoBeam.angle;
                                        if (angle == (Math.PI / 2))
                                        {
                                            // At a right angle, depth is the full crossed width
                                            // (half of newDuctHeight) plus the moved duct's
                                            // height.
                                            depth =  (newDuctHeight + 2 * oldDuctHeight) / 2;
                                        }
                                        else
                                        {
                                            // Here the moved duct's height adds to the depth, in
                                            // the same way the pipe diameter does in the pipe
                                            // branches.
                                            depth = absOffSet / Math.Tan(angle) + newDuctHeight / 2 + oldDuctHeight;
                                        }
                                    }
                                    newStartPointXYZ = line1.GetLineXYZList(centerPointXYZ, depth);
                                    // The signed offset and the derived angle are passed on. The
                                    // offset's direction is decided inside DuctRoundBeam.
                                    ductConnect.DuctRoundBeam(ductPrimeterYPoint, newStartPointXYZ, offSet, angle);
                                }
                                i = listElement.Count;
                                ii = listElement.Count;
                            }
                            else
                            {
                                // In this branch the duct at index ii has the lower height and is
                                // rerouted.
                                HYLine line1 = new HYLine(HYRevitTools.getDuctOrPipeLine(listElement.ElementAt(ii) as Duct));
                                centerPointXYZ = line1.IntersectionPoint(HYRevitTools.getIntersectLine(HYRevitTools.getDuctOrPipeLine(listElement.ElementAt(ii) as Duct), HYRevitTools.getDuctOrPipeLine(listElement.ElementAt(i) as Duct)));
                                HYDuctAlignment ductConnect = new HYDuctAlignment();
                                IList<XYZ> newStartPointXYZ = new List<XYZ>();
                                IList<Duct> ductPrimeterYPoint = new List<Duct>();

                                // The width and height are taken from the taller duct at index i,
                                // which is the one being crossed.
                                double ductWidth = getDuctWidth(listElement.ElementAt(i) as Duct);
                                double ductHeight = getDuctHeight(listElement.ElementAt(i) as Duct);
                                double oldDuctHeight = getDuctHeight(listElement.ElementAt(ii) as Duct);
                                double flagWidth = (listElement.ElementAt(i) as Duct).Width
                                                                + 2 * getDuctHeight(listElement.ElementAt(ii) as Duct);
                                ductPrimeterYPoint.Add(listElement.ElementAt(ii) as Duct);
                                ductPrimeterYPoint.Add(listElement.ElementAt(ii) as Duct);

                                FormAutoRoungBeam formAutoBeam = new FormAutoRoungBeam(flagWidth, ductHeight);
                                DialogResult dia = formAutoBeam.ShowDialog();
                                double depth = 0;
                                double offSet = 0;
                                double angle = 0;
                                double absOffSet = 0;
                                if (dia == DialogResult.OK)
                                {

                                    offSet = mmToFeet(formAutoBeam.offSet);
                                    absOffSet = Math.Abs(offSet);                               
                                    // This is again twice the crossed duct's width, as in the
                                    // other duct branch.
                                    double newDuctHeight = 2*ductWidth;
                                    //路由指示线的宽度
                                    if (!formAutoBeam.isAngle)
                                    {
                                        depth = mmToFeet(formAutoBeam.width / 2);
                                        angle = Math.Abs(Math.Atan(absOffSet / ((depth - newDuctHeight) / 2)));
                                    }
                                    else if (formAutoBeam.isAngle)
                                    {
                                        angle = formAutoBeam.angle;
                                        if (angle == (Math.PI / 2))
                                        {
                                            depth = (newDuctHeight + 2 * oldDuctHeight) / 2;
                                        }
                                        else
                                        {
                                            depth = absOffSet / Math.Tan(angle) + newDuctHeight / 2 + oldDuctHeight;
                                        }
                                    }
                                    newStartPointXYZ = line1.GetLineXYZList(centerPointXYZ, depth);
                                    ductConnect.DuctRoundBeam(ductPrimeterYPoint, newStartPointXYZ, offSet, angle);
                                }
                                // Both loops end once this duct pair has been offered to the user.
                                i = listElement.Count;
                                ii = listElement.Count;
                            }
                        }
                    }
                    #endregion
                }
            }
        }
    }
}
