using WelviVio.BIM;
using WelviVio.Controls;

namespace WelviVio.LorlaRen
{
    /// <summary>
    /// Dialog renaming a day schedule (the part of its name after its type); it renames the schedule in
    /// FrmTimeAssignManage's list and returns Yes with it in tAssign.
    /// </summary>
    public class FrmModifyTimeName : NameForm
    {
        public TimeAssign tAssign = new TimeAssign();

        public FrmModifyTimeName(string tsFileName) : base("修改时间表名称")
        {
            foreach (TimeAssign ta in FrmTimeAssignManage.listTimeAssign)
            {
                if (ta.TsFileName == tsFileName) tAssign = ta;
            }
            txtName.Text = tAssign.TsName == null ? "" : tAssign.TsName.Substring(tAssign.TsName.IndexOf("_") + 1);
        }

        protected override bool Accept(string name)
        {
            string newName = tAssign.TsParent + "_" + name;
            foreach (TimeAssign ta in FrmTimeAssignManage.listTimeAssign)
            {
                if (ta != tAssign && ta.TsName == newName)
                {
                    HYMessageBox.Show("时间表不能重名");
                    return false;
                }
            }
            tAssign.TsName = newName;
            if (tAssign.Operation != "添加")
            {
                tAssign.Operation = "修改";
            }
            return true;
        }
    }
}
