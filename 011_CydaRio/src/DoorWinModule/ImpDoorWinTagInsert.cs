/*
 * Places a tag of a chosen type on a door or a window in the active view, first deleting any tag
 * of that category that already points at the same element. One static method opens a single
 * transaction and picks a branch by category id. It then offsets a tag point from the element's
 * location point, creates the tag and switches it to the requested type. An exception inside
 * either branch rolls the transaction back, so the deletions and the new tag are kept or dropped
 * together.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections;
using Autodesk.Revit;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Assist;

namespace CydaRio.DoorWinModule
{
    public static class ImpDoorWinTagInsert
    {
        /// <summary>
        /// The host is cast to Wall, so an element not hosted by a wall throws inside the try and
        /// leaves the model unchanged.
        /// </summary>
        public static void Do(UIDocument m_uiDoc, Element elem, ElementId tId)
        {
            Transaction trans = new Transaction(m_uiDoc.Document,"TAG");
            trans.Start();
            if (elem.Category.Id.IntegerValue == -2000023)  //门
            {
                try
                {
                    // Every door tag whose tagged element is this door is deleted, so running the
                    // method again replaces the tag rather than stacking a second one.
                    IList<Element> Tags = ElementFiltering.FindSpecialElements(m_uiDoc.Document,typeof(IndependentTag), BuiltInCategory.OST_DoorTags);
                    foreach (Element r in Tags)
                    {
                        if (((IndependentTag)r).TaggedLocalElementId.IntegerValue == elem.Id.IntegerValue)
                        { m_uiDoc.Document.Delete(r); }
                    }
                    FamilyInstance door = (FamilyInstance)elem;
                    XYZ pp = ((Autodesk.Revit.DB.LocationPoint)door.Location).Point;
                    Wall wall = (Wall)door.Host;
                    double wallWidth = wall.Width / 2;
                    BoundingBoxXYZ boundingBox = elem.get_BoundingBox(m_uiDoc.ActiveView);
                    // The centre takes the location point's Z, so the offset vector stays
                    // horizontal; e.g. pp (10,5,0) and box centre (9,5,…) give vector (1,0,0).
                    XYZ bbCenter = new XYZ((boundingBox.Min.X + boundingBox.Max.X) / 2, (boundingBox.Min.Y + boundingBox.Max.Y) / 2, pp.Z);
                    XYZ vector = pp- bbCenter;
                    // The first three cases push the tag along the vector by half the wall width
                    // plus 3; with a wall 0.8 wide that is 3.4 from pp.
                    if (vector.Y <= 0.00000000000001 && vector.X >= 0.00000000000001)
                    {
                        vector= vector / vector.GetLength() * (wallWidth +3); 
                    }
                    else if (vector.Y <= 0.00000000000001 && Math.Round(vector.X, 1) == 0)
                    {
                        vector= vector / vector.GetLength() * (wallWidth + 3); 
                    }
                    else if (vector.X >= 0.00000000000001 && Math.Round(vector.Y, 1) == 0)
                    {
                        vector= vector / vector.GetLength() * (wallWidth +3); 
                    }
                    else
                    {
                        // Here the length is half the width minus 1, and when that is negative the
                        // vector flips; with width 0.8 the tag lands 0.6 on the box-centre side of
                        // pp.
                        vector= vector / vector.GetLength() * (wallWidth - 1); 
                    }

                    XYZ tagPoint = null;
                    tagPoint = pp + vector;
                    var tagelem=m_uiDoc.Document.Create.NewTag(m_uiDoc.ActiveView, elem, false, TagMode.TM_ADDBY_CATEGORY, TagOrientation.Horizontal, tagPoint);
                    // The tag is created by category and only then changed to tId.
                    tagelem.ChangeTypeId(tId);
                    trans.Commit();
                }
                catch
                {
                    // Rolling back also restores the old tags deleted above.
                    trans.RollBack();
                }
            }
            else if (elem.Category.Id.IntegerValue == -2000014)  //窗
            {
                try
                {
                    IList<Element> Tags = ElementFiltering.FindSpecialElements(m_uiDoc.Document,typeof(IndependentTag), BuiltInCategory.OST_WindowTags);
                    foreach (Element r in Tags)
                    {
                        if (((IndependentTag)r).TaggedLocalElementId.IntegerValue == elem.Id.IntegerValue)
                        { m_uiDoc.Document.Delete(r); }
                    }
                    FamilyInstance window = (FamilyInstance)elem;
                    XYZ pp = ((Autodesk.Revit.DB.LocationPoint)window.Location).Point;
                    Wall wall = (Wall)window.Host;
                    double wallWidth = wall.Width;
                    BoundingBoxXYZ boundingBox = elem.get_BoundingBox(m_uiDoc.ActiveView);
                    XYZ bbCenter = new XYZ((boundingBox.Min.X + boundingBox.Max.X) / 2, (boundingBox.Min.Y + boundingBox.Max.Y) / 2, (boundingBox.Min.Z + boundingBox.Max.Z) / 2);
                    // Unlike the door branch, this points from the location point toward the full
                    // 3D box centre, so it may have a vertical part.
                    XYZ vector = bbCenter- pp;
                    // The offset is ten times the full wall width; a wall 0.5 wide puts the tag 5
                    // from pp.
                    vector = vector / vector.GetLength() * wallWidth*10;

                    XYZ tagPoint = null;
                    tagPoint = pp + vector;
                    var tagelem=m_uiDoc.Document.Create.NewTag(m_uiDoc.ActiveView, elem, false, TagMode.TM_ADDBY_CATEGORY, TagOrientation.Horizontal, tagPoint);
                    tagelem.ChangeTypeId(tId);
                    trans.Commit();
                }
                catch
                {
                    trans.RollBack();
                }
            }
        }
    }

 
}
