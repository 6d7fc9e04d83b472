/*
 * Turns Revit MEP elements (pipes, fittings, accessories and terminals) into HY pipe-network
 * objects, copying ids, names, loss coefficients, flows, pressures and connector sizes. Every
 * connector size goes through ToPipeSpecification, which fills a specification passed by ref and
 * keeps the source connector in its Tag. CreateFitting reads the fitting's part type, dispatches
 * to the elbow, tee or cross builder, and then overwrites id, coefficient and name on the result.
 * CreateCross reuses GetTeeLinkInfo for its first three connectors and adds only the second side
 * port. Unit conversion and parameter reads are done by RevitUtils.
 */
using System;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;

namespace WelviVio.Temp
{
    internal static class RevitDataExchange
    {
        public static void ToPipeSpecification(Autodesk.Revit.DB.Connector conn, ref HYPipeSpecification ds)
        {
            // A null connector leaves the specification as the caller created it, with no diameter
            // and no Tag.
            if (conn == null) { return; }
            // Diameter is twice the connector radius, converted by DistanceToInternal, multiplied
            // by 1000, passed through Fix and then truncated by the int cast. For example, a
            // converted value of 0.05 gives 50.
            ds.Diameter = (int)RevitUtils.Fix(RevitUtils.DistanceToInternal(2 * conn.Radius) * 1000.0, 3);
            // Tag keeps the Revit connector reachable from the model specification.
            ds.Tag = conn;
        }

        public static HYPipeFitting CreateFitting(FamilyInstance fi, Connector connIn, Connector connOut,
            Connector connSub1, Connector connSub2)//创建构件
        {
            // Only instances whose MEPModel is a MechanicalFitting are converted; any other
            // instance yields null.
            MechanicalFitting mf = fi.MEPModel as Autodesk.Revit.DB.Mechanical.MechanicalFitting;
            if (mf == null)
            {
                return null;
            }
            // The RBS_LOSS_COEFFICIENT value assigned further down replaces the family coefficient
            // that CreateElbow and CreateTee set themselves.
            double ws = RevitUtils.GetValue(fi, BuiltInParameter.RBS_LOSS_COEFFICIENT);
            string desp = RevitUtils.GetFamilyInstanceName(fi);
            HYPipeFitting dm = null;
            switch (mf.PartType)
            {
                // Transitions and unlisted part types become bare objects with no port or flow
                // data.
                case PartType.Transition:
                    dm = new HYPipeTransition();
                    break;
                case PartType.Elbow:
                    dm = CreateElbow(fi, connIn, connOut);
                    break;
                case PartType.Tee:
                    // A tee uses only connSub1; connSub2 is ignored.
                    dm = CreateTee(fi, connIn, connOut, connSub1);
                    break;
                case PartType.Cross:
                    dm = CreateCross(fi, connIn, connOut, connSub1, connSub2);
                    break;
                default:
                    dm = new HYPipeFitting();
                    break;
            }
            if (dm != null)
            {
                // CreateTee and CreateCross set no Id, so this line is where those objects get
                // one.
                dm.Id = fi.Id.IntegerValue;
                dm.Coefficient = ws;
                dm.Name = desp;
            }
            return dm;
        }

        public static HYPipeStraight CreateStraight(Pipe revitPipe)//转为系统水管
        {
            HYPipeStraight s = new HYPipeStraight();
            s.Id = revitPipe.Id.IntegerValue;
            HYPipeSpecification spec = new HYPipeSpecification();
            // If no connector is found, ToPipeSpecification returns early and the section stays
            // default.
            Autodesk.Revit.DB.Connector conn = RevitUtils.GetMEPObjectConnector(revitPipe);
            ToPipeSpecification(conn, ref spec);
            s.Section = spec;
            s.Roughness = RevitUtils.GetRoughness(revitPipe, BuiltInParameter.RBS_PIPE_ROUGHNESS_PARAM);
            s.Length = RevitUtils.GetCurveLength(revitPipe, BuiltInParameter.CURVE_ELEM_LENGTH);
            s.Velocity = RevitUtils.GetVelocity(revitPipe, BuiltInParameter.RBS_PIPE_VELOCITY_PARAM);
            s.Flow = RevitUtils.GetFlow(revitPipe, BuiltInParameter.RBS_PIPE_FLOW_PARAM);
            s.Rm = RevitUtils.GetRm(revitPipe, BuiltInParameter.RBS_PIPE_FRICTION_PARAM);
            s.FrictionalResistance = RevitUtils.GetPressure(revitPipe, BuiltInParameter.RBS_PIPE_PRESSUREDROP_PARAM);
            // ShockResistance is not assigned in this method, so the sum uses whatever the new
            // object already holds.
            s.Resistance = s.ShockResistance + s.FrictionalResistance;
            s.Re = RevitUtils.GetValue(revitPipe, BuiltInParameter.RBS_PIPE_REYNOLDS_NUMBER_PARAM);
            return s;
        }

        public static HYPipeAccessory CreateAccessory(FamilyInstance fi, Connector connIn)
        {
            HYPipeAccessory ha = new HYPipeAccessory();
            ha.Id = fi.Id.IntegerValue;
            // The coefficient comes from the family, not from the loss-coefficient parameter, and
            // only the inlet connector sets the section.
            ha.Coefficient = RevitUtils.GetFamilyCoefficient(fi);
            ha.Name = RevitUtils.GetFamilyInstanceName(fi);
            HYPipeSpecification spec = new HYPipeSpecification();
            ToPipeSpecification(connIn, ref spec);
            ha.Section = spec;
            return ha;
        }

        public static HYPipeElbow CreateElbow(Autodesk.Revit.DB.FamilyInstance fi, Connector connIn, Connector connOut)
        {
            HYPipeElbow he = new HYPipeElbow();
            he.Id = fi.Id.IntegerValue;
            he.Coefficient = RevitUtils.GetFamilyCoefficient(fi);
            he.Name = RevitUtils.GetFamilyInstanceName(fi);
            he.Angle = RevitUtils.GetAngle(fi);
            HYPipeSpecification spec = new HYPipeSpecification();
            ToPipeSpecification(connIn, ref spec);
            he.InPort = spec;
            HYPipeSpecification spec1 = new HYPipeSpecification();
            ToPipeSpecification(connOut, ref spec1);
            he.OutPort = spec1;
            return he;
        }
        public static HYPipeTee CreateTee(Autodesk.Revit.DB.FamilyInstance fi, Connector teeIn, Connector teeOut, Connector teeSide)
        {
            // No Id is set here; callers other than CreateFitting get an object without one.
            HYPipeTee ht = new HYPipeTee();
            ht.Coefficient = RevitUtils.GetFamilyCoefficient(fi);
            ht.Name = RevitUtils.GetFamilyInstanceName(fi);
            GetTeeLinkInfo(ht, teeIn, teeOut, teeSide);
            return ht;
        }

        public static HYPipeCross CreateCross(Autodesk.Revit.DB.FamilyInstance fi, Autodesk.Revit.DB.Connector connIn,
    Autodesk.Revit.DB.Connector connOut, Autodesk.Revit.DB.Connector connSub1, Autodesk.Revit.DB.Connector connSub2)
        {
            // Coefficient and Name are not set here; CreateFitting supplies them.
            HYPipeCross hc = new HYPipeCross();
            GetTeeLinkInfo(hc, connIn, connOut, connSub1);
            HYPipeSpecification spec = new HYPipeSpecification();
            ToPipeSpecification(connSub2, ref spec);
            hc.Side2Port = spec;
            // connSub2 must be non-null: ToPipeSpecification tolerates null, but reading Flow here
            // does not.
            hc.Side2Flow = RevitUtils.FlowToInternal(connSub2.Flow);
            // Like SideAngle in GetTeeLinkInfo, this angle is measured from the outlet connector.
            hc.Side2Angle = RevitUtils.GetConnectorAngle(connOut, connSub2);
            return hc;
        }

        /// <summary>
        /// A HYPipeCross is accepted here, so it is a HYPipeTee. All three connectors must be
        /// non-null because their Flow is read directly.
        /// </summary>
        public static void GetTeeLinkInfo(HYPipeTee tee, Autodesk.Revit.DB.Connector teeIn, Autodesk.Revit.DB.Connector teeOut,
            Autodesk.Revit.DB.Connector side)
        {
            HYPipeSpecification spec = new HYPipeSpecification();
            ToPipeSpecification(teeIn, ref spec);
            HYPipeSpecification spec1 = new HYPipeSpecification();
            ToPipeSpecification(teeOut, ref spec1);
            HYPipeSpecification specSize = new HYPipeSpecification();
            ToPipeSpecification(side, ref specSize);
            tee.InPort = spec;
            tee.Flow = RevitUtils.FlowToInternal(teeIn.Flow);
            tee.OutPort = spec1;
            tee.OutFlow = RevitUtils.FlowToInternal(teeOut.Flow);
            tee.SidePort = specSize;
            tee.SideFlow = RevitUtils.FlowToInternal(side.Flow);
            // Angle is PI minus the inlet-outlet connector angle. If GetConnectorAngle returns PI,
            // Angle is 0; if it returns PI/2, Angle is PI/2.
            tee.Angle = Math.PI - RevitUtils.GetConnectorAngle(teeIn, teeOut);
            tee.SideAngle = RevitUtils.GetConnectorAngle(teeOut, side);
        }
        public static HYPipeTerminal CreateTerminal(FamilyInstance fi, Connector conn)
        {
            if (fi == null)
            {
                return null;
            }
            HYPipeTerminal pt = new HYPipeTerminal();
            pt.Id = fi.Id.IntegerValue;
            pt.Name = RevitUtils.GetFamilyInstanceName(fi);
            HYPipeSpecification spec = new HYPipeSpecification();
            ToPipeSpecification(conn, ref spec);
            pt.Port = spec;
            // conn must be non-null: a null conn passes ToPipeSpecification but fails on Flow.
            pt.Flow = RevitUtils.FlowToInternal(conn.Flow);
            pt.PressureDrop = RevitUtils.PressureToInternal(conn.PressureDrop);
            // Resistance defaults to the connector pressure drop and is replaced only when one of
            // the two named parameters exists.
            pt.Resistance = pt.PressureDrop;
            pt.DynamicPressure = RevitUtils.PressureToInternal(conn.VelocityPressure);
            // The first parameter name takes priority; the second is tried only when the first is
            // absent, and its double is converted like the connector pressures.
            Parameter p = fi.get_Parameter("阻力损失");
            if (p == null)
            {
                p = fi.get_Parameter("水头损失");
            }
            if (p != null)
            {
                pt.Resistance = RevitUtils.PressureToInternal(p.AsDouble());
            }
            return pt;
        }
    }
}
