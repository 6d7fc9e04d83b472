/*
 * Lets the user tag rooms in the active Revit view by picking points repeatedly, while a modeless
 * form supplies the tag's prefix, number and suffix. Create opens the form and starts one
 * transaction. It then loops on point picks until picking fails. Each pick is checked against the
 * form, resolved to a room by GetRoomByPoint, and tagged through Common helpers. When the tag text
 * matches an existing tag and the form does not ask for a prompt, ChangeTagNameWithSameNameRoomTag
 * first shifts the names of the conflicting run of rooms.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.UI;

namespace CydaRio.NumberRoom
{
    public class PickNumberControler
    {
        /// <summary>
        /// Windows SendMessageA, used here both to move focus and to post the custom notification
        /// to the form.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessageA")]
        public static extern int SendMessage(IntPtr hwnd, int wMsg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// WM_USER (0x0400) plus 256, so WM_MYMESSAGE is 0x0501, inside the application-defined
        /// message range.
        /// </summary>
        public const int USER = 0x0400 + 256;
        public const int WM_MYMESSAGE = USER + 1; //用户发送一个消息

        private ExternalCommandData m_Revit;

        public PickNumberControler(ExternalCommandData cmdData)
        {
            m_Revit = cmdData;
        }
        public void Create()
        {
            Document doc = this.m_Revit.Application.ActiveUIDocument.Document;
            Autodesk.Revit.DB.View view = this.m_Revit.Application.ActiveUIDocument.ActiveView;

            PickNumberForm frm = new PickNumberForm();
            // The form is owned by the Revit window, then WM_SETFOCUS (7) is sent to Revit so
            // keyboard and mouse input returns to the view for picking.
            frm.Show(CmdPickNumberRoom._hWndRevit);
            const int WM_SETFOCUS = 7;
            SendMessage(CmdPickNumberRoom._hWndRevit.Handle, WM_SETFOCUS, IntPtr.Zero, IntPtr.Zero);

            Transaction trans = null;
            XYZ pt = null;
            try
            {
                // A single transaction spans the whole picking session, so every tag placed is
                // committed together or rolled back together.
                trans = new Transaction(doc);
                trans.Start("create room tag");

                // The loop ends only when SelelctPosision returns false, meaning PickPoint threw,
                // for example when the user cancels.
                while (SelelctPosision(ref pt))
                {
                    // An invalid number on the form skips this pick but keeps the session going.
                    if (!frm.RoomNumberValidating())
                    {
                        continue;
                    }
                    Autodesk.Revit.DB.Architecture.Room selectRoom = null;
                    if (!GetRoomByPoint(pt, frm.CreateRoom, ref selectRoom))
                    {
                        continue;
                    }

                    string roomTagName = frm.RoomTagFirstName + frm.RoomTagNumber + frm.RoomTagSecondName;
                    // Only acts when the room's current name differs from the requested text, so
                    // re-picking an already named room does nothing.
                    if (Common.GetRoomName(selectRoom).CompareTo(roomTagName) != 0)
                    {
                        if (Common.HasSameNameRoomTag(doc, view.Id, roomTagName))
                        {
                            // With prompting on, the clash is reported and the pick is skipped;
                            // otherwise other rooms are renumbered first so the new name becomes
                            // unique.
                            if (frm.PromptSameName)
                            {
                                System.Windows.Forms.MessageBox.Show("存在同名房间标记。");
                                continue;
                            }
                            ChangeTagNameWithSameNameRoomTag(selectRoom.Id, frm.RoomTagFirstName, frm.RoomTagNumber, frm.RoomTagSecondName, frm.IsContinuous);
                        }
                        Common.CreateRoomTag(doc, view, selectRoom, pt, roomTagName);

                        Common.UpdateModel(m_Revit.Application.ActiveUIDocument, false);

                        // Sent after each created tag, once the model has been regenerated.
                        SendMessage(frm.Handle, PickNumberControler.WM_MYMESSAGE, IntPtr.Zero, IntPtr.Zero);
                    }
                }

                trans.Commit();
            }
            catch (Exception ex)
            {
                string str = ex.Message;
                frm.Close();
                // Rollback is attempted only on a transaction that started and has not yet ended.
                if (null != trans && trans.HasStarted() && !trans.HasEnded())
                {
                    trans.RollBack();
                }
                return;
            }

            frm.Close();
        }

        protected bool SelelctPosision (ref XYZ pt)
        {
            try
            {
                // PickPoint throws when the user cancels, and that exception is turned into the
                // loop's stop signal.
                pt = m_Revit.Application.ActiveUIDocument.Selection.PickPoint("选取房间标记位置");
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// When createRoom is true, a temporary room is placed in every plan circuit of the view's
        /// level that lacks one, so unenclosed areas can be hit too. The first room in the view
        /// containing pt is chosen; if it is one of the new rooms it is kept. All other temporary
        /// rooms are then deleted. Returns true if any room contains the point.
        /// </summary>
        private bool GetRoomByPoint(XYZ pt, bool createRoom, ref Autodesk.Revit.DB.Architecture.Room selectRoom)
        {
            List<ElementId> newIds = new List<ElementId>();
            Document doc = this.m_Revit.Application.ActiveUIDocument.Document;
            Autodesk.Revit.DB.View aView = this.m_Revit.Application.ActiveUIDocument.ActiveView;
            Level level = aView.GenLevel;
            PlanTopology topology = doc.get_PlanTopology(level);
            foreach (PlanCircuit circuit in topology.Circuits)
            {
                if (circuit.IsRoomLocated)
                {
                    continue;
                }
                if (createRoom)
                {
                    Autodesk.Revit.DB.Architecture.Room room = doc.Create.NewRoom(null, circuit);
                    newIds.Add(room.Id);
                }
            }

            bool hasRoom = false;
            //根据点获取房间信息
            List<Autodesk.Revit.DB.Architecture.Room> rooms = Common.GetRooms(doc, m_Revit.Application.ActiveUIDocument.ActiveView.Id);
            foreach (var room in rooms)
            {
                if (room.IsPointInRoom(pt))
                {
                    // Checks whether the hit room is one of the rooms just created.
                    int index = newIds.FindIndex(delegate(ElementId id)
                    {
                        return (id.Compare(room.Id) == 0);
                    });
                    if (index < 0)
                    {
                        selectRoom = room;
                    }
                    else if (createRoom)
                    {
                        // Removing its id keeps the hit room from being deleted below.
                        newIds.RemoveAt(index);
                        selectRoom = room;
                    }
                    hasRoom = true;
                    break;
                }
            }

            // Deletes the temporary rooms that the point did not fall in.
            foreach (var id in newIds)
            {
                doc.Delete(id);
            }
            return hasRoom;
        }

        /// <summary>
        /// Pairs the number parsed from a room name with that room, for sorting.
        /// </summary>
        private struct RoomNumberInfo
        {
            public int number;
            public Autodesk.Revit.DB.Architecture.Room room;
        }

        /// <summary>
        /// Example with prefix "A", number 3, empty suffix, continuous numbering: other rooms A3,
        /// A4 and A6 give numbers 3, 4 and 6. The run stops at 6 because 6-4 exceeds 1, so A4
        /// becomes A5 and then A3 becomes A4. The selected room itself is excluded.
        /// </summary>
        private void ChangeTagNameWithSameNameRoomTag(ElementId selectRoomId, string roomTagFirstName, int roomTagNumber, string roomTagSecondName, bool isContinuous)
        {
            Document doc = this.m_Revit.Application.ActiveUIDocument.Document;
            ElementId id = m_Revit.Application.ActiveUIDocument.ActiveView.Id;
            IEnumerable<Autodesk.Revit.DB.Architecture.Room> rooms = new FilteredElementCollector(doc, id)
                .WherePasses(new RoomFilter())
                .ToElements()
                .Select(elem => new { elem, theRoom = elem as Autodesk.Revit.DB.Architecture.Room })
                .Where(a => a.theRoom != null)
                .Select(a => a.theRoom);

            if (null == rooms)
            {
                return;
            }
            List<RoomNumberInfo> numinfos = new List<RoomNumberInfo>();
            foreach(var room in rooms)
            {
                if (room.Id.Compare(selectRoomId) == 0)
                {
                    continue;
                }
                string roomName = Common.GetRoomName(room);
                // The name must start with the prefix; IndexOf of an empty prefix is 0, so an
                // empty prefix always passes.
                int index = roomName.IndexOf(roomTagFirstName);
                if (index != 0)
                {
                    continue;
                }
                int index2 = roomName.Length;
                if (roomTagSecondName.CompareTo("") != 0)
                {
                    index2 = roomName.IndexOf(roomTagSecondName);
                }
                // Requires at least one character between prefix and suffix, and the first
                // occurrence of the suffix must end the name. For "A12F" with "A" and "F", index2
                // is 3, so the middle is "12".
                if (!(index2 - roomTagFirstName.Length >= 1 && roomName.Length - roomTagSecondName.Length == index2))
                {
                    continue;
                }
                string strTemp = roomName.Substring(roomTagFirstName.Length, index2 - roomTagFirstName.Length);
                int iTemp = 0;
                bool isSuccess = Common.ConvertToInt(strTemp, ref iTemp);
                // Names whose middle is not an integer, or whose number is below the requested
                // one, are left alone.
                if (!isSuccess || iTemp < roomTagNumber)
                {
                    continue;
                }
                RoomNumberInfo info = new RoomNumberInfo();
                info.number = iTemp;
                info.room = room;
                numinfos.Add(info);
            }
            if (numinfos.Count < 1)
            {
                return;
            }
            numinfos.Sort(delegate(RoomNumberInfo left, RoomNumberInfo right)
            {
                return left.number.CompareTo(right.number);
            });

            // Non-continuous numbering steps by 2, which sets both the largest gap allowed in the
            // run and the rename shift.
            int countInterval = 1;
            if (!isContinuous)
            {
                countInterval = 2;
            }
            List<RoomNumberInfo> roomOrderNum = new List<RoomNumberInfo>();
            // The run starts at the smallest qualifying number, which may be above roomTagNumber.
            roomOrderNum.Add(numinfos[0]);
            for(int i=1; i < numinfos.Count; i++)
            {
                int curNumber = numinfos[i - 1].number;
                int nextNumber = numinfos[i].number;
                if (nextNumber - curNumber > countInterval)
                {
                    break;
                }
                roomOrderNum.Add(numinfos[i]);
            }

            // Renaming from the highest number down means no rename ever produces a name still
            // held by the next room in the run.
            roomOrderNum.Reverse();

            foreach(var numinfo in roomOrderNum)
            {
                Autodesk.Revit.DB.Architecture.Room room = numinfo.room;
                string newName = roomTagFirstName + (numinfo.number + countInterval).ToString() + roomTagSecondName;
                Common.SetRoomName(room, newName);
            }
        }
    }
}
