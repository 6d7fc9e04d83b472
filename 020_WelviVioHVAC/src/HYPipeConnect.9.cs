using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using System.Windows.Forms;
using WelviVio.Revit;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Plumbing;
using System.Runtime.CompilerServices;
using WelviVio.HVAC;
using DuctAlignment;
using DataManage;

namespace WelviVio.HVAC
{
    public partial class HYPipeConnect
    {
        XYZ getMiddlePoint(XYZ xyzone, XYZ xyztwo)
        {
            XYZ xyzOrigin = new XYZ((xyzone.X + xyztwo.X) / 2,
                (xyzone.Y + xyztwo.Y) / 2,
                (xyzone.Z + xyztwo.Z) / 2);
            return xyzOrigin;
        }

        XYZ getMiddlePoint(Pipe hyODuct)
        {
            XYZ txyzStart = (hyODuct.Location as LocationCurve).Curve.GetHYEndPoint(0);
            XYZ txyzEnd = (hyODuct.Location as LocationCurve).Curve.GetHYEndPoint(1);
            XYZ xyzOrigin = new XYZ((txyzStart.X + txyzEnd.X) / 2,
                (txyzStart.Y + txyzEnd.Y) / 2,
                (txyzStart.Z + txyzEnd.Z) / 2);
            return xyzOrigin;
        }

        public bool PipeRoundBeam(IList<Pipe> pipes,IList<XYZ> xyzs,double offSet, double angle)
        {
            bool result = false;
            SubTransaction subTransaction = null;
            try
            {

                // At least two pipes and two points are needed, because only index 0 and index 1
                // of each list are read.
                if (pipes.Count < 2 || xyzs.Count < 2)
                {
                    throw new ArgumentNullException("pipes");
                }
                // Both entries must be the same pipe; the first two points are taken on that
                // single pipe.
                if (pipes[0].Id != pipes[1].Id)
                {
                    throw new ArgumentNullException("pipes");
                }
                // A zero offset leaves the pipe where it is, so nothing is split and the call
                // reports success.
                if (0 == offSet) { return true; }
                double tan = Math.Tan(angle);
                // Angles whose tangent is below 0.0001 (including negative tangents) are treated
                // as vertical, so the riser gets no horizontal run and tanW stays 0.
                if (tan < 0.0001)
                {
                    tan = 0;
                }
                double tanW = 0;
                if (0 != tan)
                {
                    // tanW is the horizontal run of a slope that climbs offSet at the given angle.
                    // For example, offSet 0.5 at 30° (tan about 0.577) gives a run of about 0.866.
                    tanW = Math.Abs(offSet / tan);
                }
                if (Math.Abs(tanW) < 0.0001)
                {
                    tanW = 0;
                }
                // The rise and the fall each take tanW of run, so both must fit between the two
                // chosen points. With offSet 1 and angle 45°, tanW is 1 and the points must be
                // more than 2 apart.
                if (tanW * 2 >= xyzs[0].DistanceTo(xyzs[1]))
                {
                    return false;
                }
                Document doc = pipes[0].Document;
                HYPiping<Pipe> Piping = new HYPiping<Pipe>(pipes[0]);
                subTransaction = new SubTransaction(doc);
                subTransaction.Start();
                // The split has to happen somewhere on the pipe, so at least one of the two points
                // must project onto its curve.
                if (!Piping.IsPointOnPipingCurve(Piping.GetProject(xyzs[0], true))
                    && !Piping.IsPointOnPipingCurve(Piping.GetProject(xyzs[1], true)))
                {

                    throw new Exception("选择错误，升降点必须至少有一个在水管上有投影。");
                }
                // Only the second point projects onto the pipe. The raised section runs from that
                // projection to whichever end connector is nearer the first point.
                if (!Piping.IsPointOnPipingCurve(Piping.GetProject(xyzs[0], true)) 
                    && Piping.IsPointOnPipingCurve(Piping.GetProject(xyzs[1], true)))
                {
                    //01 获取原始风主管的起点，终点,截面类型
                    XYZ xyztemp0 = Piping.StartConnector.Origin;
                    XYZ xyztemp1 = Piping.EndConnector.Origin;
                    MEPCurveType mepCurveType = Piping.Piping.PipeType;
                    //02 获取连动偏移线轴线与原始风管轴线的交点
                    XYZ xyzLine = Piping.GetGlobalOnCenterLinePoint(xyzs[1]);
                    XYZ xyzAdd = null;
                    // The end connector nearer to xyzs[0] becomes the far end of the raised
                    // section.
                    if (xyzs[0].DistanceTo(xyztemp1) > xyzs[0].DistanceTo(xyztemp0))
                    {
                        xyzAdd = xyztemp0;
                    }
                    else
                    {
                        xyzAdd = xyztemp1;
                    }
                    XYZ udr  = new XYZ();
                    udr = (xyzAdd - xyzLine).Normalize();
                    XYZ p1 = new XYZ();
                    XYZ p2 = new XYZ();
                    // p1 sits tanW along the run direction and offSet up from the split point. p2
                    // is the chosen end moved the same way, so the raised run stays parallel to
                    // the original.
                    p1 = xyzLine + udr * tanW + offSet * XYZ.BasisZ;
                    p2 = xyzAdd + udr * tanW + offSet * XYZ.BasisZ;

                    IList<Pipe> newPipings = Piping.Separate(xyzLine);
                    // Regenerate before the pieces are read, so their new geometry is current.
                    doc.Regenerate();
                    Pipe newPipe1 = HYRevitTools.NewPipe(newPipings[0], xyzLine, p1);
                    Pipe newPipe2 = HYRevitTools.NewPipe(newPipings[1], p1, p2);
                    ParameterConvert(newPipings[0], newPipe1, doc);
                    ParameterConvert(newPipings[1], newPipe2, doc);
                    HYPipeConnect connect = new HYPipeConnect();

                    Pipe pipeA = null, pipeB = null;
                    // dA and dB compare X midpoints with the start of the slope pipe. A negative
                    // product is taken to mean the first piece lies on the opposite side from the
                    // raised run, so it is kept and the other piece is deleted.
                    double dA = (newPipings[0].Location as LocationCurve).Curve.GetHYEndPoint(0).X / 2
                              + (newPipings[0].Location as LocationCurve).Curve.GetHYEndPoint(1).X / 2
                              - (newPipe1.Location as LocationCurve).Curve.GetHYEndPoint(0).X;
                    double dB = (newPipe2.Location as LocationCurve).Curve.GetHYEndPoint(0).X / 2
                              + (newPipe2.Location as LocationCurve).Curve.GetHYEndPoint(1).X / 2
                              - (newPipe1.Location as LocationCurve).Curve.GetHYEndPoint(0).X;
                    if (dA * dB < 0)
                    {
                        pipeA = newPipings[0];
                        pipeB = newPipings[1];
                    }
                    else
                    {
                        pipeA = newPipings[1];
                        pipeB = newPipings[0];
                    }

                    connect.NewElbowFitting(new List<Pipe>() { pipeA ,newPipe1});
                    connect.NewElbowFitting(new List<Pipe>() { newPipe1, newPipe2 });
                    // This piece is replaced by the raised section, so it is removed after the
                    // elbows are placed.
                    doc.Delete(pipeB);
                    subTransaction.Commit();
                    doc.Regenerate();
                    result = true;
                    return result;
                }


                // Mirror of the branch above: only the first point projects onto the pipe, and the
                // roles of xyzs[0] and xyzs[1] are swapped.
                if (Piping.IsPointOnPipingCurve(Piping.GetProject(xyzs[0], true)) && !Piping.IsPointOnPipingCurve(Piping.GetProject(xyzs[1], true)))
                {
                    //1 获取原始风主管的起点，终点,p,截面类型
                    XYZ xyztemp0 = Piping.StartConnector.Origin;
                    XYZ xyztemp1 = Piping.EndConnector.Origin;
                    MEPCurveType mepCurveType = Piping.Piping.PipeType;
                    //2 获取连动偏移线轴线与原始风管轴线的交点
                    XYZ xyzLine = Piping.GetGlobalOnCenterLinePoint(xyzs[0]);
                    XYZ xyzAdd = null;
                    if (xyzs[1].DistanceTo(xyztemp1) > xyzs[1].DistanceTo(xyztemp0))
                    {
                        xyzAdd = xyztemp0;
                    }
                    else
                    {
                        xyzAdd = xyztemp1;
                    }
                    XYZ udr = new XYZ();
                    udr = (xyzAdd - xyzLine).Normalize();
                    XYZ p1 = new XYZ();
                    XYZ p2 = new XYZ();
                    p1 = xyzLine + udr * tanW + offSet * XYZ.BasisZ;
                    p2 = xyzAdd + udr * tanW + offSet * XYZ.BasisZ;

                    IList<Pipe> newPipings = Piping.Separate(xyzLine);
                    doc.Regenerate();
                    Pipe newPipe1 = HYRevitTools.NewPipe(newPipings[0], xyzLine, p1);
                    Pipe newPipe2 = HYRevitTools.NewPipe(newPipings[1], p1, p2);
                    ParameterConvert(newPipings[0], newPipe1, doc);
                    ParameterConvert(newPipings[1], newPipe2, doc);

                    HYPipeConnect connect = new HYPipeConnect();

                    Pipe pipeA = null, pipeB = null;
                    double dA = (newPipings[0].Location as LocationCurve).Curve.GetHYEndPoint(0).X / 2
                              + (newPipings[0].Location as LocationCurve).Curve.GetHYEndPoint(1).X / 2
                              - (newPipe1.Location as LocationCurve).Curve.GetHYEndPoint(0).X;
                    double dB = (newPipe2.Location as LocationCurve).Curve.GetHYEndPoint(0).X / 2
                              + (newPipe2.Location as LocationCurve).Curve.GetHYEndPoint(1).X / 2
                              - (newPipe1.Location as LocationCurve).Curve.GetHYEndPoint(0).X;
                    if (dA * dB < 0)
                    {
                        pipeA = newPipings[0];
                        pipeB = newPipings[1];
                    }
                    else
                    {
                        pipeA = newPipings[1];
                        pipeB = newPipings[0];
                    }

                    connect.NewElbowFitting(new List<Pipe>() { pipeA, newPipe1 });
                    connect.NewElbowFitting(new List<Pipe>() { newPipe1, newPipe2 });
                    doc.Delete(pipeB);
                    subTransaction.Commit();
                    doc.Regenerate();
                    result = true;
                    return result;
                }

                {
                    //1 获取原始风主管的起点，终点,p,截面类型
                    XYZ xyztemp0 = Piping.StartConnector.Origin;
                    XYZ xyztemp1 = Piping.EndConnector.Origin;
                    MEPCurveType mepCurveType = Piping.Piping.PipeType;
                    //2 获取连动偏移线轴线与原始风管轴线的交点
                    XYZ xyzLine = Piping.GetGlobalOnCenterLinePoint(xyzs[0]);
                    XYZ xyzAdd = Piping.GetGlobalOnCenterLinePoint(xyzs[1]);


                    XYZ udr = (xyzAdd - xyzLine).Normalize();
                    XYZ p1 = new XYZ();
                    XYZ p2 = new XYZ();
                    p1 = xyzLine + udr * tanW + offSet * XYZ.BasisZ;
                    // p2 steps back by tanW from the second point, so the two slopes face each
                    // other. This is why the check above requires the span to exceed 2*tanW.
                    p2 = xyzAdd - udr * tanW + offSet * XYZ.BasisZ;

                    IList<Pipe> newPipings = Piping.Separate(xyzLine);
                    doc.Regenerate();
                    HYPiping<Pipe> newODuctA = null;
                    HYPiping<Pipe> newODuctB = null;
                    HYPiping<Pipe> newPipingA = null;
                    // After the first split, the original element may or may not still hold the
                    // second point. This test picks which piece is split again.
                    if (Piping.IsPointOnPipingCurve(xyzAdd))
                    {
                        newODuctA = new HYPiping<Pipe>(newPipings[1]);
                        IList<Pipe> newODucts = Piping.Separate(xyzAdd);
                        doc.Regenerate();

                        // If the split element still touches one of the original ends,
                        // newODucts[0] is treated as the outer piece. Otherwise the order is
                        // reversed.
                        if (Piping.StartConnector.Origin.IsAlmostEqualTo(xyztemp0) 
                       || Piping.StartConnector.Origin.IsAlmostEqualTo(xyztemp1) 
                       || Piping.EndConnector.Origin.IsAlmostEqualTo(xyztemp0) 
                       || Piping.EndConnector.Origin.IsAlmostEqualTo(xyztemp1))
                        {
                            newODuctB = new HYPiping<Pipe>(newODucts[0]);
                            newPipingA = new HYPiping<Pipe>(newODucts[1]);
                        }
                        else
                        {
                            newODuctB = new HYPiping<Pipe>(newODucts[1]);
                            newPipingA = new HYPiping<Pipe>(newODucts[0]);
                        }
                    }
                    else
                    {
                        HYPiping<Pipe> tempODuct = new HYPiping<Pipe>(newPipings[1]);
                        newODuctA = new HYPiping<Pipe>(newPipings[0]);
                        IList<Pipe> newODucts = tempODuct.Separate(xyzAdd);
                        doc.Regenerate();
                        if (tempODuct.StartConnector.Origin.IsAlmostEqualTo(xyztemp0) ||
                            tempODuct.StartConnector.Origin.IsAlmostEqualTo(xyztemp1) ||
                            tempODuct.EndConnector.Origin.IsAlmostEqualTo(xyztemp0) ||
                            tempODuct.EndConnector.Origin.IsAlmostEqualTo(xyztemp1))
                        {
                            newODuctB = new HYPiping<Pipe>(newODucts[0]);
                            newPipingA = new HYPiping<Pipe>(newODucts[1]);
                        }
                        else
                        {
                            newODuctB = new HYPiping<Pipe>(newODucts[1]);
                            newPipingA = new HYPiping<Pipe>(newODucts[0]);
                        }
                    }
                    // The middle piece between the two split points is replaced by the three new
                    // pipes.
                    doc.Delete(newPipingA.Piping);
                    doc.Regenerate();
                    // All three new pipes copy type and parameters from newODuctA, so the rerouted
                    // run matches the original pipe.
                    Pipe newPiping1 = HYRevitTools.NewPipe(newODuctA.Piping, xyzLine, p1);
                    Pipe newPiping2 = HYRevitTools.NewPipe(newODuctA.Piping, p1, p2);
                    Pipe newPiping3 = HYRevitTools.NewPipe(newODuctA.Piping, p2, xyzAdd);
                    ParameterConvert(newODuctA.Piping, newPiping1, doc);
                    ParameterConvert(newODuctA.Piping, newPiping2, doc);
                    ParameterConvert(newODuctA.Piping, newPiping3, doc);

                    HYPipeConnect HYConnect = new HYPipeConnect();

                    // The elbows are placed in order along the path: outer piece, up-slope, raised
                    // run, down-slope, outer piece.
                    HYConnect.NewElbowFitting(new List<Pipe>() { newODuctA.Piping, newPiping1 });
                    HYConnect.NewElbowFitting(new List<Pipe>() { newPiping1, newPiping2 });
                    HYConnect.NewElbowFitting(new List<Pipe>() { newPiping2,newPiping3 });
                    HYConnect.NewElbowFitting(new List<Pipe>() { newPiping3, newODuctB.Piping });
                    subTransaction.Commit();
                    doc.Regenerate();
                    result = true;
                    return result;
                }

            }
            catch (Exception ex)
            {
                result = false;
                // The exception is rethrown after result is cleared. The rollback still runs in
                // the finally block before the caller sees the error.
                throw ex;
            }
            finally
            {
                if (subTransaction != null)
                {
                    //事务没有正常提交
                    if (subTransaction.GetStatus() != TransactionStatus.Committed)
                    {
                        subTransaction.RollBack();
                    }
                }
            }
          
        }

    }
}
