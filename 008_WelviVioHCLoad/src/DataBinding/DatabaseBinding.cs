/*
 * Records which room-load surfaces changed for each Revit space, saves those records as XML, and
 * copies load results from a load-calculation DataBase into the active Revit document.
 * AppendChange adds entries to a static dictionary and raises the shared changed flag, and
 * SaveConstructionChanges writes that dictionary out. Binding clears both, then walks buildings,
 * floors and rooms inside one Revit transaction and hands each room to SpaceBinding.Binding.
 * Because this state is static, every caller in the process shares it, and a Binding call discards
 * whatever was recorded before it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using WelviVio.HCLoad.Utils;
using WelviVio.HCLoad.XmlData;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Analysis;
using Autodesk.Revit.UI.Selection;
using WelviVio.HCLoad.Parameters;
using WelviVio.HCLoad.Properties;


namespace WelviVio.HCLoad.DataBinding
{
    public class DatabaseBinding
    {

        /// <summary>
        /// Set by AppendChange, cleared at the start of Binding, and read or reset by callers
        /// through DataChanged.
        /// </summary>
        static bool m_bDataChanged = false;
        /// <summary>
        /// Created on the first AppendChange, so it stays null until something is recorded; each
        /// Space key collects all of its items in one list.
        /// </summary>
        static Dictionary<Space, List<RoomLoad>> m_dictChanges = null;


        public static bool DataChanged { get { return DatabaseBinding.m_bDataChanged; } set { DatabaseBinding.m_bDataChanged = value; } }

        /// <summary>
        /// Returns false and records nothing when either argument is null; otherwise appends to the
        /// space's list, keeping duplicates, so the same item added twice is stored twice.
        /// </summary>
        public static bool AppendChange(Space space, RoomLoad loadItem)
        {
            if (space == null || loadItem == null)
            { return false; }

            if (m_dictChanges == null)
            { m_dictChanges = new Dictionary<Space, List<RoomLoad>>(); }

            List<RoomLoad> listChanges = null;
            if (m_dictChanges.ContainsKey(space))
            { listChanges = m_dictChanges[space]; }
            else
            {
                listChanges = new List<RoomLoad>();
                m_dictChanges.Add(space, listChanges);
            } //if

            // add item
            listChanges.Add(loadItem);

            DataChanged = true;
            return true;
        }//AppendChange

        /// <summary>
        /// Returns false without creating a file when nothing is recorded; records are not cleared
        /// afterwards, so calling again writes the same content again.
        /// </summary>
        public static bool SaveConstructionChanges(string sFileName)
        {
            if (m_dictChanges == null || m_dictChanges.Count == 0)
            { return false; }

            XmlDocument doc = new XmlDocument();
            // create declaration 
            XmlNode pNode = doc.CreateXmlDeclaration("1.0", "utf-8", null);
            doc.AppendChild(pNode);

            // create root node
            XmlElement pRootElem = doc.CreateElement("WelviVio.HCLoad.Changes");
            doc.AppendChild(pRootElem);


            // create space node
            Dictionary<Space, List<RoomLoad>>.Enumerator pos = m_dictChanges.GetEnumerator();
            while (pos.MoveNext())
            {
                Space space = pos.Current.Key;


                XmlElement pSpaceElm = doc.CreateElement("Space");
                // The Revit element id identifies the space in the output.
                pSpaceElm.SetAttribute("id", space.Id.ToString());
                pRootElem.AppendChild(pSpaceElm);


                // Name
                XmlElement pEditNameElem = doc.CreateElement("Name");
                pEditNameElem.AppendChild(doc.CreateTextNode(space.Name));
                pSpaceElm.AppendChild(pEditNameElem);

                foreach (RoomLoad rl in pos.Current.Value)
                {
                    //   <Surface (id=string) (surfaceType = string)  (constructionIdRef=string)  (constructionName=string)>
                    //     <Name>...</Name>
                    XmlElement pElem = doc.CreateElement("Surface");
                    pElem.SetAttribute("id", rl.GuidString);
                    // The load type is mapped to a ConstructionType name, e.g. hotSwall and
                    // hotMswall both become kWallSouth.
                    pElem.SetAttribute("surfaceType", HcUtils.ToConstructionTypeStr(rl.LoadType));
                    pElem.SetAttribute("constructionIdRef", rl.WhTempl.ID.ToString());
                    pElem.SetAttribute("constructionName", rl.WhTempl.Name);


                    XmlElement pSubElem = doc.CreateElement("Name");
                    XmlText pTxt = doc.CreateTextNode(rl.Name);
                    pSubElem.AppendChild(pTxt);
                    pElem.AppendChild(pSubElem);


                    pSpaceElm.AppendChild(pElem);
                } //foreach 
            } // while

            // Overwrites any existing file; I/O errors are not caught here and reach the caller.
            doc.Save(sFileName);

            return true;
        }//SaveConstructionChanges

        /// <summary>
        /// Returns false at once when the project or its building collection is missing; otherwise
        /// true when at least one room was bound.
        /// </summary>
        public static bool Binding(UIApplication rvtUIAPP, DataBase hcdb, SpaceAttributeFile spAttFile)
        {
            if (hcdb.Project == null || hcdb.Project.BuildingCollect == null)
            { return false; }

            bool bSuccess = false;
            Transaction trans = new Transaction(rvtUIAPP.ActiveUIDocument.Document, "WelviVio_HCLoad_CopySpaceResult");
            try
            {
                // Every room is bound inside this one transaction, so the whole copy is committed
                // or rolled back together.
                trans.Start();

                // Earlier change records are dropped here, so anything appended before this call
                // must already be saved.
                DataChanged = false;
                if (m_dictChanges != null && m_dictChanges.Count > 0)
                { m_dictChanges.Clear(); }

                // buildings
                IDictionaryEnumerator posBuilding = hcdb.Project.BuildingCollect.GetEnumerator();
                posBuilding.Reset();
                while (posBuilding.MoveNext())
                {
                    // The as-cast skips entries that are not Building objects; floors are guarded
                    // the same way below.
                    XmlData.Building building = posBuilding.Value as XmlData.Building;
                    if (building == null)
                    { continue; }

                    // floors
                    IDictionaryEnumerator posFloor = building.FloorCollect.GetEnumerator();
                    posFloor.Reset();
                    while (posFloor.MoveNext())
                    {
                        XmlData.Floor floor = posFloor.Value as XmlData.Floor;
                        if (floor == null)
                        { continue; }

                        // rooms
                        IDictionaryEnumerator posRoom = floor.RoomCollect.GetEnumerator();
                        posRoom.Reset();
                        while (posRoom.MoveNext())
                        {
                            XmlData.Room room = posRoom.Value as XmlData.Room;
                            // Once any room succeeds, bSuccess stays true; later failures do not
                            // reset it, and every room is still visited.
                            bSuccess |= SpaceBinding.Binding(rvtUIAPP, room, spAttFile);
                        }//while
                    }//while
                }//while
            }
            catch (Exception ex)
            {
                // After this rollback the transaction is no longer Started, so the finally block
                // skips the commit; the full exception text is shown and false is returned.
                trans.RollBack();
                string sError = ex.ToString();
                MessageBox.Show(sError);
                return false;
            }
            finally
            {
                if (trans.GetStatus() == TransactionStatus.Started)
                { trans.Commit(); }
            }

            if (!bSuccess)
            {
                // Shown when no room was bound; the message blames a data file that does not
                // belong to the current Revit project.
                MessageBox.Show("更新房间数据失败，可能数据文件不是当前revit项目的负荷计算文件！");
            }

            return bSuccess;
        }//Binding
    }

}
