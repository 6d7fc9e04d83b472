using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Plumbing;
using WelviVio.Revit;

namespace WelviVio.HVAC
{
    /// <summary>
    /// 水管连接类
    /// </summary>
    public partial class HYPipeConnect
    {
        /// <summary>
        /// 圆管连接方法
        /// </summary>
        /// <param name="pipes">管道</param>
        /// <param name="xyzs">点的集合</param>
        /// <param name="offSet">高差</param>
        /// <param name="angle">单高角</param>
        /// <param name="copyElem">偏移多出构件集合</param>
        /// <returns>创建成功返回true</returns>
        public bool PipeRoundBeam(IList<Pipe> pipes, IList<XYZ> xyzs, double offSet, double angle, ICollection<ElementId> copyElem)
        {
            // Reroutes one pipe by a height offSet between two picked points. It builds sloped or
            // vertical runs joined by elbows, then moves the elements in copyElem onto the middle
            // of the raised run. It returns false when the runs do not fit between the picks.
            // Errors are rethrown after any open sub-transaction is rolled back.
            bool result = false;
            SubTransaction subTransaction = null;
            try
            {
                if (pipes.Count < 2 || xyzs.Count < 2)
                {
                    throw new ArgumentNullException("pipes");
                }
                // Both list entries must be the same pipe, since the two picks are taken on one
                // element.
                if (pipes[0].Id != pipes[1].Id)
                {
                    throw new ArgumentNullException("pipes");
                }
                // A zero offset leaves the model untouched and counts as success.
                if (0.0 == offSet)
                {
                    return true;
                }
                // The horizontal length of each sloped run is offSet / tan(angle). For example,
                // offSet 1.0 at 45° gives tan 1.0 and a run of 1.0. At 30° (tan ≈ 0.577) it gives
                // a run of ≈ 1.73.
                double tanAngle = Math.Tan(angle);
                // A tangent below 0.0001, which includes zero and negative values, is treated as a
                // vertical rise with no horizontal run.
                if (tanAngle < 0.0001)
                {
                    tanAngle = 0.0;
                }
                double runLength = 0.0;
                if (0.0 != tanAngle)
                {
                    runLength = Math.Abs(offSet / tanAngle);
                }
                if (Math.Abs(runLength) < 0.0001)
                {
                    runLength = 0.0;
                }
                // Two sloped runs must fit between the picks. With a run of 1.73, the picks must
                // be more than 3.46 apart, or nothing is built.
                if (runLength * 2.0 >= xyzs[0].DistanceTo(xyzs[1]))
                {
                    return false;
                }
                Document document = pipes[0].Document;
                HYPiping<Pipe> pipe = new HYPiping<Pipe>(pipes[0]);
                // Every model change below sits in this sub-transaction. The finally block rolls
                // it back unless it reached Commit.
                subTransaction = new SubTransaction(document);
                subTransaction.Start();
                // At least one pick must project onto the pipe's curve. The branches below differ
                // in which pick does.
                if (!pipe.IsPointOnPipingCurve(pipe.GetProject(xyzs[0], true)) && !pipe.IsPointOnPipingCurve(pipe.GetProject(xyzs[1], true)))
                {
                    throw new Exception("选择错误，升降点必须至少有一个在水管上有投影。");
                }
                // Here only the second pick lies over the pipe. The pipe is split there, and the
                // raised run heads toward the pipe end nearer the first pick.
                if (!pipe.IsPointOnPipingCurve(pipe.GetProject(xyzs[0], true)) && pipe.IsPointOnPipingCurve(pipe.GetProject(xyzs[1], true)))
                {
                    XYZ startOrigin = pipe.StartConnector.Origin;
                    XYZ endOrigin = pipe.EndConnector.Origin;
                    XYZ centerPoint = pipe.GetGlobalOnCenterLinePoint(xyzs[1]);
                    XYZ nearEnd = null;
                    // The end farther from the first pick is rejected, so the raised run points
                    // toward the off-pipe pick.
                    if (xyzs[0].DistanceTo(endOrigin) > xyzs[0].DistanceTo(startOrigin))
                    {
                        nearEnd = startOrigin;
                    }
                    else
                    {
                        nearEnd = endOrigin;
                    }
                    XYZ direction = (nearEnd - centerPoint).Normalize();
                    XYZ raisedStart = new XYZ();
                    XYZ raisedEnd = new XYZ();
                    // The raised run starts runLength past the split point and offSet higher. It
                    // ends runLength beyond the chosen pipe end, so the whole run is shifted
                    // outward by the slope length.
                    raisedStart = centerPoint + direction * runLength + offSet * XYZ.BasisZ;
                    raisedEnd = nearEnd + direction * runLength + offSet * XYZ.BasisZ;
                    IList<Pipe> separatedPipes = pipe.Separate(centerPoint);
                    // Regenerate so the split pieces have updated geometry before new pipes are
                    // based on them.
                    document.Regenerate();
                    Pipe risePipe = HYRevitTools.NewPipe(separatedPipes[0], centerPoint, raisedStart);
                    Pipe raisedPipe = HYRevitTools.NewPipe(separatedPipes[1], raisedStart, raisedEnd);
                    // The new pipes take their parameters from the split pieces they were created
                    // from.
                    HYPipeConnect.ParameterConvert(separatedPipes[0], risePipe, document);
                    HYPipeConnect.ParameterConvert(separatedPipes[1], raisedPipe, document);
                    HYPipeConnect connect = new HYPipeConnect();
                    Pipe keptPipe = null;
                    Pipe removedPipe = null;
                    // Each value is the X of a segment midpoint minus the X where the rise starts.
                    // A negative product means the segments lie on opposite sides of the split, so
                    // separatedPipes[0] is the piece that stays low.
                    double firstSide = (separatedPipes[0].Location as LocationCurve).Curve.GetHYEndPoint(0).X / 2.0 + (separatedPipes[0].Location as LocationCurve).Curve.GetHYEndPoint(1).X / 2.0 - (risePipe.Location as LocationCurve).Curve.GetHYEndPoint(0).X;
                    double secondSide = (raisedPipe.Location as LocationCurve).Curve.GetHYEndPoint(0).X / 2.0 + (raisedPipe.Location as LocationCurve).Curve.GetHYEndPoint(1).X / 2.0 - (risePipe.Location as LocationCurve).Curve.GetHYEndPoint(0).X;
                    if (firstSide * secondSide < 0.0)
                    {
                        keptPipe = separatedPipes[0];
                        removedPipe = separatedPipes[1];
                    }
                    else
                    {
                        keptPipe = separatedPipes[1];
                        removedPipe = separatedPipes[0];
                    }
                    // The elbows chain the kept low piece to the rise, and then the rise to the
                    // raised run.
                    connect.NewElbowFitting(new List<Pipe>
                    {
                        keptPipe,
                        risePipe
                    });
                    connect.NewElbowFitting(new List<Pipe>
                    {
                        risePipe,
                        raisedPipe
                    });
                    // The low piece under the raised run is replaced by it and removed.
                    document.Delete(removedPipe);
                    HYPiping<Pipe> raisedPiping = new HYPiping<Pipe>(raisedPipe);
                    if (copyElem.Count > 0)
                    {
                        // The raised run is cut at its quarter points and the middle half is
                        // removed, leaving two stubs with a gap for the picked fittings.
                        XYZ startPoint = raisedPiping.GetLocationCurve().GetHYEndPoint(0);
                        XYZ endPoint = raisedPiping.GetLocationCurve().GetHYEndPoint(1);
                        XYZ midPoint = this.getMiddlePoint(startPoint, endPoint);
                        XYZ firstQuarter = this.getMiddlePoint(startPoint, midPoint);
                        XYZ secondQuarter = this.getMiddlePoint(endPoint, midPoint);
                        IList<Pipe> firstParts = raisedPiping.Separate(firstQuarter);
                        document.Regenerate();
                        HYPiping<Pipe> leftPiping = null;
                        HYPiping<Pipe> rightPiping = null;
                        Pipe gapPipe = null;
                        // A piece is an outer stub when its midpoint is more than a quarter of the
                        // run from the run's middle. For a run of length 8, the cut is at 2 and
                        // the middle at 4. The piece 0–2 has its midpoint at 1, which is 3 away
                        // and more than 2, so it is outer. The piece 2–8 has its midpoint at 5,
                        // which is 1 away, so it is the remainder.
                        if (this.getMiddlePoint(firstParts.ElementAt(0)).DistanceTo(midPoint) > startPoint.DistanceTo(endPoint) / 4.0)
                        {
                            leftPiping = new HYPiping<Pipe>(firstParts.ElementAt(0));
                            HYPiping<Pipe> remainPiping = new HYPiping<Pipe>(firstParts.ElementAt(1));
                            IList<Pipe> secondParts = remainPiping.Separate(secondQuarter);
                            document.Regenerate();
                            // The same test on the second cut, at 6, decides which piece is the
                            // right stub and which is the middle gap piece.
                            if (this.getMiddlePoint(secondParts.ElementAt(0)).DistanceTo(midPoint) > startPoint.DistanceTo(endPoint) / 4.0)
                            {
                                rightPiping = new HYPiping<Pipe>(secondParts.ElementAt(0));
                                gapPipe = secondParts.ElementAt(1);
                            }
                            else
                            {
                                rightPiping = new HYPiping<Pipe>(secondParts.ElementAt(1));
                                gapPipe = secondParts.ElementAt(0);
                            }
                        }
                        else if (this.getMiddlePoint(firstParts.ElementAt(0)).DistanceTo(midPoint) < startPoint.DistanceTo(endPoint) / 4.0)
                        {
                            leftPiping = new HYPiping<Pipe>(firstParts.ElementAt(1));
                            HYPiping<Pipe> remainPiping = new HYPiping<Pipe>(firstParts.ElementAt(0));
                            IList<Pipe> secondParts = remainPiping.Separate(secondQuarter);
                            document.Regenerate();
                            if (this.getMiddlePoint(secondParts.ElementAt(0)).DistanceTo(midPoint) < startPoint.DistanceTo(endPoint) / 4.0)
                            {
                                rightPiping = new HYPiping<Pipe>(secondParts.ElementAt(1));
                                gapPipe = secondParts.ElementAt(0);
                            }
                            else
                            {
                                rightPiping = new HYPiping<Pipe>(secondParts.ElementAt(0));
                                gapPipe = secondParts.ElementAt(1);
                            }
                        }
                        // Left and right stubs are passed in this order to the accessory
                        // connection.
                        List<HYPiping<Pipe>> accessoryPipings = new List<HYPiping<Pipe>>();
                        accessoryPipings.Add(leftPiping);
                        accessoryPipings.Add(rightPiping);
                        // The middle half is deleted so the fittings can occupy the gap.
                        document.Delete(gapPipe.Id);
                        document.Regenerate();
                        XYZ awayOffset = new XYZ(-100.0, -100.0, -100.0);
                        // The fittings are moved away first, then raised by offSet, before being
                        // placed. The final vector is measured after these moves, so their end
                        // position depends only on the midpoint.
                        ElementTransformUtils.MoveElements(document, copyElem, awayOffset);
                        document.Regenerate();
                        ElementTransformUtils.MoveElements(document, copyElem, new XYZ(0.0, 0.0, offSet));
                        document.Regenerate();
                        XYZ moveVector = null;
                        if (copyElem.Count == 1)
                        {
                            // The move vector takes the first element from its location point to
                            // the run's midpoint. All elements share this vector, which keeps
                            // their layout relative to one another. The first element must have a
                            // LocationPoint.
                            moveVector = new XYZ(midPoint.X - (document.GetElementById(copyElem.ElementAt(0)).Location as LocationPoint).Point.X, midPoint.Y - (document.GetElementById(copyElem.ElementAt(0)).Location as LocationPoint).Point.Y, midPoint.Z - (document.GetElementById(copyElem.ElementAt(0)).Location as LocationPoint).Point.Z);
                        }
                        else
                        {
                            moveVector = new XYZ(midPoint.X - (document.GetElementById(copyElem.ElementAt(0)).Location as LocationPoint).Point.X, midPoint.Y - (document.GetElementById(copyElem.ElementAt(0)).Location as LocationPoint).Point.Y, midPoint.Z - (document.GetElementById(copyElem.ElementAt(0)).Location as LocationPoint).Point.Z);
                        }
                        document.Regenerate();
                        ElementTransformUtils.MoveElements(document, copyElem, moveVector);
                        // The fittings at the midpoint are connected into the two stubs.
                        connect.NewDuctAccessory(accessoryPipings, midPoint, copyElem, document);
                    }
                    // Commit before returning so the finally block sees a committed status and
                    // does not roll back.
                    subTransaction.Commit();
                    document.Regenerate();
                    result = true;
                    return result;
                }
                else if (pipe.IsPointOnPipingCurve(pipe.GetProject(xyzs[0], true)) && !pipe.IsPointOnPipingCurve(pipe.GetProject(xyzs[1], true)))
                {
                    XYZ startOrigin = pipe.StartConnector.Origin;
                    XYZ endOrigin = pipe.EndConnector.Origin;
                    XYZ centerPoint = pipe.GetGlobalOnCenterLinePoint(xyzs[0]);
                    XYZ nearEnd = null;
                    if (xyzs[1].DistanceTo(endOrigin) > xyzs[1].DistanceTo(startOrigin))
                    {
                        nearEnd = startOrigin;
                    }
                    else
                    {
                        nearEnd = endOrigin;
                    }
                    XYZ direction = (nearEnd - centerPoint).Normalize();
                    XYZ raisedStart = new XYZ();
                    XYZ raisedEnd = new XYZ();
                    raisedStart = centerPoint + direction * runLength + offSet * XYZ.BasisZ;
                    raisedEnd = nearEnd + direction * runLength + offSet * XYZ.BasisZ;
                    IList<Pipe> separatedPipes = pipe.Separate(centerPoint);
                    document.Regenerate();
                    Pipe risePipe = HYRevitTools.NewPipe(separatedPipes[0], centerPoint, raisedStart);
                    Pipe raisedPipe = HYRevitTools.NewPipe(separatedPipes[1], raisedStart, raisedEnd);
                    HYPipeConnect.ParameterConvert(separatedPipes[0], risePipe, document);
                    HYPipeConnect.ParameterConvert(separatedPipes[1], raisedPipe, document);
                    HYPipeConnect connect = new HYPipeConnect();
                    Pipe keptPipe = null;
                    Pipe removedPipe = null;
                    // As above, opposite signs of these X differences pick separatedPipes[0] as
                    // the low piece to keep.
                    double firstSide = (separatedPipes[0].Location as LocationCurve).Curve.GetHYEndPoint(0).X / 2.0 + (separatedPipes[0].Location as LocationCurve).Curve.GetHYEndPoint(1).X / 2.0 - (risePipe.Location as LocationCurve).Curve.GetHYEndPoint(0).X;
                    double secondSide = (raisedPipe.Location as LocationCurve).Curve.GetHYEndPoint(0).X / 2.0 + (raisedPipe.Location as LocationCurve).Curve.GetHYEndPoint(1).X / 2.0 - (risePipe.Location as LocationCurve).Curve.GetHYEndPoint(0).X;
                    if (firstSide * secondSide < 0.0)
                    {
                        keptPipe = separatedPipes[0];
                        removedPipe = separatedPipes[1];
                    }
                    else
                    {
                        keptPipe = separatedPipes[1];
                        removedPipe = separatedPipes[0];
                    }
                    connect.NewElbowFitting(new List<Pipe>
                    {
                        keptPipe,
                        risePipe
                    });
                    connect.NewElbowFitting(new List<Pipe>
                    {
                        risePipe,
                        raisedPipe
                    });
                    document.Delete(removedPipe);
                    HYPiping<Pipe> raisedPiping = new HYPiping<Pipe>(raisedPipe);
                    // The fittings are placed in the middle of the raised run exactly as in the
                    // previous branch.
                    if (copyElem.Count > 0)
                    {
                        XYZ startPoint = raisedPiping.GetLocationCurve().GetHYEndPoint(0);
                        XYZ endPoint = raisedPiping.GetLocationCurve().GetHYEndPoint(1);
                        XYZ midPoint = this.getMiddlePoint(startPoint, endPoint);
                        XYZ firstQuarter = this.getMiddlePoint(startPoint, midPoint);
                        XYZ secondQuarter = this.getMiddlePoint(endPoint, midPoint);
                        IList<Pipe> firstParts = raisedPiping.Separate(firstQuarter);
                        document.Regenerate();
                        HYPiping<Pipe> leftPiping = null;
                        HYPiping<Pipe> rightPiping = null;
                        Pipe gapPipe = null;
                        if (this.getMiddlePoint(firstParts.ElementAt(0)).DistanceTo(midPoint) > startPoint.DistanceTo(endPoint) / 4.0)
                        {
                            leftPiping = new HYPiping<Pipe>(firstParts.ElementAt(0));
                            HYPiping<Pipe> remainPiping = new HYPiping<Pipe>(firstParts.ElementAt(1));
                            IList<Pipe> secondParts = remainPiping.Separate(secondQuarter);
                            document.Regenerate();
                            if (this.getMiddlePoint(secondParts.ElementAt(0)).DistanceTo(midPoint) > startPoint.DistanceTo(endPoint) / 4.0)
                            {
                                rightPiping = new HYPiping<Pipe>(secondParts.ElementAt(0));
                                gapPipe = secondParts.ElementAt(1);
                            }
                            else
                            {
                                rightPiping = new HYPiping<Pipe>(secondParts.ElementAt(1));
                                gapPipe = secondParts.ElementAt(0);
                            }
                        }
                        else if (this.getMiddlePoint(firstParts.ElementAt(0)).DistanceTo(midPoint) < startPoint.DistanceTo(endPoint) / 4.0)
                        {
                            leftPiping = new HYPiping<Pipe>(firstParts.ElementAt(1));
                            HYPiping<Pipe> remainPiping = new HYPiping<Pipe>(firstParts.ElementAt(0));
                            IList<Pipe> secondParts = remainPiping.Separate(secondQuarter);
                            document.Regenerate();
                            if (this.getMiddlePoint(secondParts.ElementAt(0)).DistanceTo(midPoint) < startPoint.DistanceTo(endPoint) / 4.0)
                            {
                                rightPiping = new HYPiping<Pipe>(secondParts.ElementAt(1));
                                gapPipe = secondParts.ElementAt(0);
                            }
                            else
                            {
                                rightPiping = new HYPiping<Pipe>(secondParts.ElementAt(0));
                                gapPipe = secondParts.ElementAt(1);
                            }
                        }
                        List<HYPiping<Pipe>> accessoryPipings = new List<HYPiping<Pipe>>();
                        accessoryPipings.Add(leftPiping);
                        accessoryPipings.Add(rightPiping);
                        document.Delete(gapPipe.Id);
                        document.Regenerate();
                        XYZ awayOffset = new XYZ(-100.0, -100.0, -100.0);
                        ElementTransformUtils.MoveElements(document, copyElem, awayOffset);
                        document.Regenerate();
                        ElementTransformUtils.MoveElements(document, copyElem, new XYZ(0.0, 0.0, offSet));
                        document.Regenerate();
                        XYZ moveVector = null;
                        if (copyElem.Count == 1)
                        {
                            moveVector = new XYZ(midPoint.X - (document.GetElementById(copyElem.ElementAt(0)).Location as LocationPoint).Point.X, midPoint.Y - (document.GetElementById(copyElem.ElementAt(0)).Location as LocationPoint).Point.Y, midPoint.Z - (document.GetElementById(copyElem.ElementAt(0)).Location as LocationPoint).Point.Z);
                        }
                        else
                        {
                            moveVector = new XYZ(midPoint.X - (document.GetElementById(copyElem.ElementAt(0)).Location as LocationPoint).Point.X, midPoint.Y - (document.GetElementById(copyElem.ElementAt(0)).Location as LocationPoint).Point.Y, midPoint.Z - (document.GetElementById(copyElem.ElementAt(0)).Location as LocationPoint).Point.Z);
                        }
                        document.Regenerate();
                        ElementTransformUtils.MoveElements(document, copyElem, moveVector);
                        connect.NewDuctAccessory(accessoryPipings, midPoint, copyElem, document);
                    }
                    subTransaction.Commit();
                    document.Regenerate();
                    result = true;
                    return result;
                }
                else
                {
                    // Both picks lie over the pipe. The section between them becomes a rise, a
                    // raised run and a drop, with both ends staying on the original pipe.
                    XYZ startOrigin = pipe.StartConnector.Origin;
                    XYZ endOrigin = pipe.EndConnector.Origin;
                    XYZ firstCenterPoint = pipe.GetGlobalOnCenterLinePoint(xyzs[0]);
                    XYZ secondCenterPoint = pipe.GetGlobalOnCenterLinePoint(xyzs[1]);
                    XYZ direction = (secondCenterPoint - firstCenterPoint).Normalize();
                    XYZ raisedStart = new XYZ();
                    XYZ raisedEnd = new XYZ();
                    raisedStart = firstCenterPoint + direction * runLength + offSet * XYZ.BasisZ;
                    // The raised run is pulled in by runLength at each end, so the rise and drop
                    // each slope over runLength horizontally.
                    raisedEnd = secondCenterPoint - direction * runLength + offSet * XYZ.BasisZ;
                    IList<Pipe> separatedPipes = pipe.Separate(firstCenterPoint);
                    document.Regenerate();
                    HYPiping<Pipe> basePiping;
                    HYPiping<Pipe> otherPiping;
                    HYPiping<Pipe> middlePiping;
                    // After the first split, the original element may still contain the second
                    // point. The second split is made on whichever element holds it.
                    if (pipe.IsPointOnPipingCurve(secondCenterPoint))
                    {
                        basePiping = new HYPiping<Pipe>(separatedPipes[1]);
                        IList<Pipe> secondSeparated = pipe.Separate(secondCenterPoint);
                        document.Regenerate();
                        // The piece still touching an original pipe end is the outer part kept
                        // low. The other piece lies between the picks.
                        if (pipe.StartConnector.Origin.IsAlmostEqualTo(startOrigin) || pipe.StartConnector.Origin.IsAlmostEqualTo(endOrigin) || pipe.EndConnector.Origin.IsAlmostEqualTo(startOrigin) || pipe.EndConnector.Origin.IsAlmostEqualTo(endOrigin))
                        {
                            otherPiping = new HYPiping<Pipe>(secondSeparated[0]);
                            middlePiping = new HYPiping<Pipe>(secondSeparated[1]);
                        }
                        else
                        {
                            otherPiping = new HYPiping<Pipe>(secondSeparated[1]);
                            middlePiping = new HYPiping<Pipe>(secondSeparated[0]);
                        }
                    }
                    else
                    {
                        HYPiping<Pipe> restPiping = new HYPiping<Pipe>(separatedPipes[1]);
                        basePiping = new HYPiping<Pipe>(separatedPipes[0]);
                        IList<Pipe> secondSeparated = restPiping.Separate(secondCenterPoint);
                        document.Regenerate();
                        if (restPiping.StartConnector.Origin.IsAlmostEqualTo(startOrigin) || restPiping.StartConnector.Origin.IsAlmostEqualTo(endOrigin) || restPiping.EndConnector.Origin.IsAlmostEqualTo(startOrigin) || restPiping.EndConnector.Origin.IsAlmostEqualTo(endOrigin))
                        {
                            otherPiping = new HYPiping<Pipe>(secondSeparated[0]);
                            middlePiping = new HYPiping<Pipe>(secondSeparated[1]);
                        }
                        else
                        {
                            otherPiping = new HYPiping<Pipe>(secondSeparated[1]);
                            middlePiping = new HYPiping<Pipe>(secondSeparated[0]);
                        }
                    }
                    // The low section between the picks is removed before the new pipes are
                    // created in its place.
                    document.Delete(middlePiping.Piping);
                    document.Regenerate();
                    // All three new pipes are based on the low piece at the first pick and copy
                    // its parameters.
                    Pipe risePipe = HYRevitTools.NewPipe(basePiping.Piping, firstCenterPoint, raisedStart);
                    Pipe raisedPipe = HYRevitTools.NewPipe(basePiping.Piping, raisedStart, raisedEnd);
                    Pipe dropPipe = HYRevitTools.NewPipe(basePiping.Piping, raisedEnd, secondCenterPoint);
                    HYPipeConnect.ParameterConvert(basePiping.Piping, risePipe, document);
                    HYPipeConnect.ParameterConvert(basePiping.Piping, raisedPipe, document);
                    HYPipeConnect.ParameterConvert(basePiping.Piping, dropPipe, document);
                    HYPipeConnect connect = new HYPipeConnect();
                    // Four elbows join the chain: low piece, rise, raised run, drop, then the
                    // other low piece.
                    connect.NewElbowFitting(new List<Pipe>
                    {
                        basePiping.Piping,
                        risePipe
                    });
                    connect.NewElbowFitting(new List<Pipe>
                    {
                        risePipe,
                        raisedPipe
                    });
                    connect.NewElbowFitting(new List<Pipe>
                    {
                        raisedPipe,
                        dropPipe
                    });
                    connect.NewElbowFitting(new List<Pipe>
                    {
                        dropPipe,
                        otherPiping.Piping
                    });
                    HYPiping<Pipe> raisedPiping = new HYPiping<Pipe>(raisedPipe);
                    // The fittings are placed in the middle of the raised run, as in the one-sided
                    // branches.
                    if (copyElem.Count > 0)
                    {
                        XYZ startPoint = raisedPiping.GetLocationCurve().GetHYEndPoint(0);
                        XYZ endPoint = raisedPiping.GetLocationCurve().GetHYEndPoint(1);
                        XYZ midPoint = this.getMiddlePoint(startPoint, endPoint);
                        XYZ firstQuarter = this.getMiddlePoint(startPoint, midPoint);
                        XYZ secondQuarter = this.getMiddlePoint(endPoint, midPoint);
                        IList<Pipe> firstParts = raisedPiping.Separate(firstQuarter);
                        document.Regenerate();
                        HYPiping<Pipe> leftPiping = null;
                        HYPiping<Pipe> rightPiping = null;
                        Pipe gapPipe = null;
                        if (this.getMiddlePoint(firstParts.ElementAt(0)).DistanceTo(midPoint) > startPoint.DistanceTo(endPoint) / 4.0)
                        {
                            leftPiping = new HYPiping<Pipe>(firstParts.ElementAt(0));
                            HYPiping<Pipe> remainPiping = new HYPiping<Pipe>(firstParts.ElementAt(1));
                            IList<Pipe> secondParts = remainPiping.Separate(secondQuarter);
                            document.Regenerate();
                            if (this.getMiddlePoint(secondParts.ElementAt(0)).DistanceTo(midPoint) > startPoint.DistanceTo(endPoint) / 4.0)
                            {
                                rightPiping = new HYPiping<Pipe>(secondParts.ElementAt(0));
                                gapPipe = secondParts.ElementAt(1);
                            }
                            else
                            {
                                rightPiping = new HYPiping<Pipe>(secondParts.ElementAt(1));
                                gapPipe = secondParts.ElementAt(0);
                            }
                        }
                        else if (this.getMiddlePoint(firstParts.ElementAt(0)).DistanceTo(midPoint) < startPoint.DistanceTo(endPoint) / 4.0)
                        {
                            leftPiping = new HYPiping<Pipe>(firstParts.ElementAt(1));
                            HYPiping<Pipe> remainPiping = new HYPiping<Pipe>(firstParts.ElementAt(0));
                            IList<Pipe> secondParts = remainPiping.Separate(secondQuarter);
                            document.Regenerate();
                            if (this.getMiddlePoint(secondParts.ElementAt(0)).DistanceTo(midPoint) < startPoint.DistanceTo(endPoint) / 4.0)
                            {
                                rightPiping = new HYPiping<Pipe>(secondParts.ElementAt(1));
                                gapPipe = secondParts.ElementAt(0);
                            }
                            else
                            {
                                rightPiping = new HYPiping<Pipe>(secondParts.ElementAt(0));
                                gapPipe = secondParts.ElementAt(1);
                            }
                        }
                        List<HYPiping<Pipe>> accessoryPipings = new List<HYPiping<Pipe>>();
                        accessoryPipings.Add(leftPiping);
                        accessoryPipings.Add(rightPiping);
                        document.Delete(gapPipe.Id);
                        document.Regenerate();
                        XYZ awayOffset = new XYZ(-100.0, -100.0, -100.0);
                        ElementTransformUtils.MoveElements(document, copyElem, awayOffset);
                        document.Regenerate();
                        ElementTransformUtils.MoveElements(document, copyElem, new XYZ(0.0, 0.0, offSet));
                        document.Regenerate();
                        XYZ moveVector = null;
                        if (copyElem.Count == 1)
                        {
                            moveVector = new XYZ(midPoint.X - (document.GetElementById(copyElem.ElementAt(0)).Location as LocationPoint).Point.X, midPoint.Y - (document.GetElementById(copyElem.ElementAt(0)).Location as LocationPoint).Point.Y, midPoint.Z - (document.GetElementById(copyElem.ElementAt(0)).Location as LocationPoint).Point.Z);
                        }
                        else
                        {
                            moveVector = new XYZ(midPoint.X - (document.GetElementById(copyElem.ElementAt(0)).Location as LocationPoint).Point.X, midPoint.Y - (document.GetElementById(copyElem.ElementAt(0)).Location as LocationPoint).Point.Y, midPoint.Z - (document.GetElementById(copyElem.ElementAt(0)).Location as LocationPoint).Point.Z);
                        }
                        document.Regenerate();
                        ElementTransformUtils.MoveElements(document, copyElem, moveVector);
                        connect.NewDuctAccessory(accessoryPipings, midPoint, copyElem, document);
                    }
                    subTransaction.Commit();
                    document.Regenerate();
                    result = true;
                    return result;
                }
            }
            catch (Exception ex)
            {
                result = false;
                throw ex;
            }
            finally
            {
                // Any exit without a commit, whether by a throw or the early false return, undoes
                // all changes made in the sub-transaction.
                if (subTransaction != null && subTransaction.GetStatus() != TransactionStatus.Committed)
                {
                    subTransaction.RollBack();
                }
            }
        }
    }
}
