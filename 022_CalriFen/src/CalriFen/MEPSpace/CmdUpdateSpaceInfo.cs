/*
 * Lets the user pick one MEP space in the active document and copies its linked room's name,
 * number, department and comments into the space's own Comments parameter as one text line.
 * HYExcute loads the electric family library, takes the pick through a space-only filter, then
 * hands the space to UpdateSpaceInfo. UpdateSpaceInfo does the write inside a sub-transaction and
 * rolls it back on any error.
 */
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using SolneRio.DataManager;
using System.Windows.Forms;
using WelviVio.Revit;

namespace CalriFen.MEPSpace
{
    /// <summary>
    /// 更新空间命令
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class CmdUpdateSpaceInfo : global::Assist.HYCommandAuto
    {
        protected override Result HYExcute(Autodesk.Revit.UI.ExternalCommandData cmdData, ref string message, ElementSet elements)
        {
            try
            {
                // Any exception from here on, including cancelling the pick, lands in the catch
                // below, which ends the command without showing the success message.
                FamilyLibDatabase.GetSqliteDB(SubjectType.Electric, cmdData.Application.Application.VersionNumber);//动态加载电气构件库
                Document doc = cmdData.Application.ActiveUIDocument.Document;

                //选择一个空间
                Space space = doc.GetElementById(cmdData.Application.ActiveUIDocument.Selection.PickObject(ObjectType.Element, new Assist.SpaceFilter()).ElementId) as Space;

                //更新空间对应的信息
                UpdateSpaceInfo(space);

                //提示   
                System.Windows.Forms.MessageBox.Show("空间信息更新成功。");
                return Result.Succeeded;
            }
            catch
            {
                //失败
                return Result.Succeeded;
            }
        }

        /// <summary>
        /// 更新空间信息
        /// </summary>
        /// <param name="space"></param>
        private void UpdateSpaceInfo(Space space)
        {
            Autodesk.Revit.DB.Document doc = space.Document;       
            // A SubTransaction can only start while a Transaction is already open on the document,
            // so this method relies on its caller having one open.
            SubTransaction trans = new SubTransaction(doc);
            trans.Start();
            // Any failure here, including a space with no room (null Room), rolls back and is
            // rethrown, so the caller skips the success message.
            try
            {
                //得到Space所对应的Room对象
                Autodesk.Revit.DB.Architecture.Room room = space.Room;
                //获取参数
                Parameter RoomDepartmentParam = room.get_Parameter(BuiltInParameter.ROOM_DEPARTMENT);
                Parameter RoomNameParam = room.get_Parameter(BuiltInParameter.ROOM_NAME);
                Parameter RoomNumberParam = room.get_Parameter(BuiltInParameter.ROOM_NUMBER);
                Parameter RoomCommentParam = room.get_Parameter(BuiltInParameter.ALL_MODEL_INSTANCE_COMMENTS);
                //组装信息
                string strText = string.Format("房间名称:{0},房间编号:{1}部门:{2}房间注释:{3}",RoomNameParam.AsString(),RoomNumberParam.AsString(),RoomDepartmentParam.AsString(),RoomCommentParam.AsString());
                //得到存储的辅助参数
                Parameter assistParam = space.get_Parameter(BuiltInParameter.ALL_MODEL_INSTANCE_COMMENTS);
                // Overwrites whatever comment the space already had.
                assistParam.Set(strText);
                trans.Commit();
            }
            catch
            {
                trans.RollBack();
                throw;
            }
        }
    }

}
