/*
 * Carries out the picks behind the wall join commands. SetSingle changes the join setting at the
 * wall end nearest the picked point, SetOne changes it at both ends of one picked wall, and
 * SetMulti changes it at both ends of every wall in a box selection. JoinType.UnJoin disallows
 * joining and any other value allows it. Each method returns false only when Revit's pick call
 * throws, as on cancel, and otherwise returns true after UpdateModel regenerates, auto-joins and
 * refreshes the view. The changes need an open transaction, which the calling command provides.
 */
#region Namespaces
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.DB;

using Geometry = CydaRio.WallModule.Utils.Geometry;
#endregion

namespace CydaRio.WallModule
{
	public class WallJoinOperator
	{
		public bool SetSingle(ExternalCommandData m_Revit, JoinType joinType)
		{
			Autodesk.Revit.DB.Document document = m_Revit.Application.ActiveUIDocument.Document;
            Reference rf = null;
            Selection sel = m_Revit.Application.ActiveUIDocument.Selection;
            String promp = "";
            try
            {
            	// The prompt text depends only on the join type and is shown while Revit waits for
            	// the pick.
            	if(joinType == JoinType.UnJoin)
            	{
            		promp="选择被打断墙体的一端";
            	}
            	else
            	{
            		promp="选择需要与相交墙体自动连接的墙体一端";
            	}
                rf = sel.PickObject(ObjectType.Element, new WallFilter(), promp);
            }
            catch (Exception)
            {
               	// Any pick failure, including the user cancelling, is reported as false so the
               	// caller's loop can stop.
               	return false;
            }
            Autodesk.Revit.DB.XYZ pickPnt = rf.GlobalPoint;
            Element e=document.GetElement(rf);
            Wall wall = e as Wall;
            
            if (null == wall)
            {
            	// A non-wall pick shows a message but returns true, so the caller keeps picking.
            	MessageBox.Show("请选择墙体");
            	return true;
            }
            
            LocationCurve lc= wall.Location as LocationCurve;
            Curve cu = lc.Curve;
            
            
            Autodesk.Revit.DB.XYZ p0=cu.get_EndPoint(0);
            Autodesk.Revit.DB.XYZ p1=cu.get_EndPoint(1);
            
            // Example: for a wall from (0,0,0) to (10,0,0) and a pick at (2,1,0), length0 ≈ 2.24
            // and length1 ≈ 8.06, so end 0 is changed.
            double length0=(pickPnt-p0).GetLength();
            double length1=(pickPnt-p1).GetLength();
            
            // When Geometry.LessThan does not report length0 as the smaller distance, end 1 is
            // changed.
            if(Geometry.LessThan(length0, length1))
            {
            	if(joinType == JoinType.UnJoin)
            		WallUtils.DisallowWallJoinAtEnd(wall, 0);
            	else
            		WallUtils.AllowWallJoinAtEnd(wall, 0);
            }
            else
            {
            	if(joinType == JoinType.UnJoin)
            		WallUtils.DisallowWallJoinAtEnd(wall, 1);
            	else
            		WallUtils.AllowWallJoinAtEnd(wall, 1);
            }
            
            
			// Every method passes true, so auto-joining always follows the change.
			UpdateModel(m_Revit.Application.ActiveUIDocument, true);
            
			return true;
		}
		
		public bool SetOne(ExternalCommandData m_Revit, JoinType joinType)
		{
			Autodesk.Revit.DB.Document document = m_Revit.Application.ActiveUIDocument.Document;
            Reference rf = null;
            Selection sel = m_Revit.Application.ActiveUIDocument.Selection;
            String promp = "";
            try
            {
            	if(joinType == JoinType.UnJoin)
            	{
            		promp="选择被打断墙体";
            	}
            	else
            	{
            		promp="选择需要与相交墙体自动连接的墙体";
            	}
                rf = sel.PickObject(ObjectType.Element, new WallFilter(), promp);
            }
            catch (Exception)
            {
               	return false;
            }
            Element e=document.GetElement(rf);
            Wall wall = e as Wall;
            
            if (null == wall)
            {
            	MessageBox.Show("请选择墙体");
            	return true;
            }
            
            // Both ends are set, so the whole wall becomes unjoinable, or joinable, at either end.
            if (joinType == JoinType.UnJoin)
			{
				WallUtils.DisallowWallJoinAtEnd(wall, 0);
				WallUtils.DisallowWallJoinAtEnd(wall, 1);
			}
			else
			{
				WallUtils.AllowWallJoinAtEnd(wall, 0);
				WallUtils.AllowWallJoinAtEnd(wall, 1);
			}
            
            
			UpdateModel(m_Revit.Application.ActiveUIDocument, true);
            
			return true;
		}
		
		public bool SetMulti(ExternalCommandData m_Revit, JoinType joinType)
		{
			Autodesk.Revit.DB.Document document = m_Revit.Application.ActiveUIDocument.Document;
            IList<Reference> rfs = null;
            Selection sel = m_Revit.Application.ActiveUIDocument.Selection;
            string promot = "";
            try
            {
            	if(joinType == JoinType.UnJoin)
            	{
            		promot="框选被打断墙体";
            	}
            	else
            	{
            		promot="框选需要与相交墙体自动连接的墙体";
            	}
                // PickObjects lets the user select several elements before finishing; cancelling
                // throws and gives false.
                rfs = sel.PickObjects(ObjectType.Element,new WallFilter(), promot);
            }
            catch (Exception)
            {
               	return false;
            }


            // An empty selection skips straight to the model update.
            foreach (Reference rf in rfs)
            {
				Element e=document.GetElement(rf);
				Wall wall=e as Wall;
				if (null == wall)
				{
					// Each non-wall reference gets its own message box, and the remaining
					// references are still processed.
					MessageBox.Show("请选择墙体");
				}
				else
				{
					if (joinType == JoinType.UnJoin)
					{
						WallUtils.DisallowWallJoinAtEnd(wall, 0);
						WallUtils.DisallowWallJoinAtEnd(wall, 1);
					}
					else
					{
						WallUtils.AllowWallJoinAtEnd(wall, 0);
						WallUtils.AllowWallJoinAtEnd(wall, 1);
					}
				}
			}
			UpdateModel(m_Revit.Application.ActiveUIDocument, true);
			return true;
		}
		private void UpdateModel(UIDocument uiDoc, bool autoJoin)
		{
		    // Regenerate first so the changed join settings are applied before AutoJoinElements
		    // runs, then refresh so the user sees the result before the next pick.
		    uiDoc.Document.Regenerate();
		    if (autoJoin)
		    {
		        uiDoc.Document.AutoJoinElements();	
		    }
		    uiDoc.RefreshActiveView();
		}
	}
}
