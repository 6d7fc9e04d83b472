/*
 * Shows the openings a detection found in a grid bound to OpiningList, and lets the user save them
 * or have the model changed through Request. Each action that concerns one opening first stores it
 * in NewTag, DelOpening or OpeningToChange and only then calls Request.Make, so whatever serves
 * the request finds the opening of that action. 全部标记 and 清除标记 pass no opening. mServer, fixed at
 * construction, decides for the whole window whether saving goes to the database or to mFileName.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Autodesk.Revit.UI;
using DBService;
using WelviVio.Revit.MEP.Opening;

namespace SolsaTo
{
    /// <summary>
    /// 开洞检测: lists the openings that the detection found, stores them (in the database, or in the
    /// local data file) and asks the application, through Request, to tag them in the model.
    /// </summary>
    public class DlgOpeningDetect : Form
    {
        private readonly bool mServer;
        private readonly string mFileName;
        /// <summary>
        /// AutoGenerateColumns off keeps the grid to the four columns added in the constructor;
        /// full-row selection makes CurrentRow the opening the buttons act on.
        /// </summary>
        private readonly DataGridView grid = new DataGridView { Dock = DockStyle.Fill, AutoGenerateColumns = false, AllowUserToAddRows = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect };

        public static DlgOpeningDetect GetInstance(List<DbOpeningBase> ol, UIApplication app, bool server, bool isLinkModel, string fileName)
        {
            return new DlgOpeningDetect(ol, server, isLinkModel, fileName);
        }

        private DlgOpeningDetect(List<DbOpeningBase> ol, bool server, bool isLinkModel, string fileName)
        {
            mServer = server;
            mFileName = fileName;
            Request = new Request();
            // The BindingList wraps ol rather than copying it, so removing an opening here also
            // removes it from ol and from the grid's rows.
            OpiningList = new BindingList<DbOpeningBase>(ol);
            Text = "开洞检测" + (isLinkModel ? "(含链接模型)" : "");
            Width = 640;
            Height = 400;
            grid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "类型", DataPropertyName = "CutType", ReadOnly = true });
            grid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "宿主", DataPropertyName = "HostType", ReadOnly = true });
            grid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "标高", DataPropertyName = "Level", ReadOnly = true });
            grid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "备注", DataPropertyName = "Remark" });
            grid.DataSource = OpiningList;
            // Only 备注 is editable, so this runs after a remark edit; e.RowIndex indexes
            // OpiningList because the grid is bound straight to it.
            grid.CellEndEdit += delegate(object sender, DataGridViewCellEventArgs e) { ChangeOpening(OpiningList[e.RowIndex]); };
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36 };
            AddButton(buttons, "保存", SaveOpenings);
            AddButton(buttons, "全部标记", delegate { Request.Make(RequestId.AddTag); });
            AddButton(buttons, "清除标记", delegate { Request.Make(RequestId.ClearTag); });
            // Both act on the current row only, and do nothing while the grid has no current row.
            AddButton(buttons, "标记选中", delegate { if (Selected != null) MakeNewTag(Selected); });
            AddButton(buttons, "删除选中", delegate { if (Selected != null) DeleteOpening(Selected); });
            Controls.Add(grid);
            Controls.Add(buttons);
        }

        private static void AddButton(Control panel, string text, System.Action click)
        {
            Button button = new Button { Text = text, AutoSize = true };
            // Wrapping click lets callers pass a parameterless method such as SaveOpenings or a
            // short delegate.
            button.Click += delegate { click(); };
            panel.Controls.Add(button);
        }

        private DbOpeningBase Selected
        {
            // DataBoundItem is the OpiningList item behind the row.
            get { return grid.CurrentRow == null ? null : grid.CurrentRow.DataBoundItem as DbOpeningBase; }
        }

        /// <summary>The request that the application's Idling handler carries out.</summary>
        public Request Request { get; private set; }

        public BindingList<DbOpeningBase> OpiningList { get; private set; }

        /// <summary>The opening whose tag is to be updated (ChangeOpeningStyle).</summary>
        public DbOpeningBase OpeningToChange { get; private set; }

        /// <summary>The opening to be tagged (NewTag).</summary>
        public DbOpeningBase NewTag { get; private set; }

        /// <summary>The opening taken out of the list, whose tag is to be removed (DelTag).</summary>
        public DbOpeningBase DelOpening { get; private set; }

        /// <summary>保存: every opening of the list into the database (协同) or the local data file.</summary>
        public void SaveOpenings()
        {
            // The database handle is fetched once, and only in 协同 mode; in file mode db stays null
            // and every opening is written to the same mFileName in list order.
            SqlServerDb db = mServer ? SqlServerDb.Default : null;
            foreach (DbOpeningBase opening in OpiningList)
            {
                if (mServer)
                {
                    opening.AddToDb(db);
                }
                else
                {
                    opening.WirteToXML(mFileName);
                }
            }
        }

        public void MakeNewTag(DbOpeningBase opening)
        {
            NewTag = opening;
            Request.Make(RequestId.NewTag);
        }

        public void DeleteOpening(DbOpeningBase opening)
        {
            // The opening leaves the list and the grid before the removal is requested; DelOpening
            // keeps it reachable for the request.
            OpiningList.Remove(opening);
            DelOpening = opening;
            Request.Make(RequestId.DelTag);
        }

        public void ChangeOpening(DbOpeningBase opening)
        {
            OpeningToChange = opening;
            Request.Make(RequestId.ChangeOpeningStyle);
        }
    }
}
