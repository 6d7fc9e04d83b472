/*
 * Returns a group's member ids by calling Group.GetMemberIds, and hands that list back unchanged.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System.Runtime;
using System.Collections.Generic;

namespace WelviVio.Revit.Electric
{
    /// <summary>
    /// 辅助工具类
    /// </summary>
    public class HyRevitUtils
    {

        #region 获取组的成员
        /// <summary>
        /// 获取组内的成员
        /// </summary>
        public static IList<ElementId> GetGroupMemberIds(Group group)
        {
            IList<ElementId> members = null;
            members = group.GetMemberIds();
            return members;
        }
        #endregion
    }
}
