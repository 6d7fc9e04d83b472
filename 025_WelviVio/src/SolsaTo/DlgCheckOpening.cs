/*
 * A form that lists the stored openings still unopened. GetInstance reads them through
 * ReadUnopened, and the private constructor binds them to a read-only grid. Its two buttons only
 * record a request in Request, one to add tags and one to clear them; the form itself changes
 * nothing in the model, so that work falls to the code that reads Request.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using DBService;
using WelviVio.Revit.MEP.Opening;

namespace SolsaTo
{
    /// <summary>
    /// 开洞检查: reads the stored openings (the project's, from the database, or the local data
    /// file's) and lists those not opened yet, which the application can tag in the model.
    /// </summary>
    public class DlgCheckOpening : Form
    {
        public static DlgCheckOpening GetInstance(UIDocument uidoc, bool server, string fileName)
        {
            // Only the document of uidoc is used, and only to find the project when reading from
            // the database.
            return new DlgCheckOpening(ReadUnopened(uidoc.Document, server, fileName));
        }

        private DlgCheckOpening(List<DbOpeningBase> unopened)
        {
            Request = new Request();
            OpiningList = new BindingList<DbOpeningBase>(unopened);
            // The count in the title is taken once, here.
            Text = "开洞检查: " + unopened.Count + " 个洞口未开";
            Width = 520;
            Height = 360;
            // AutoGenerateColumns is off, so only these four properties appear. With
            // AllowUserToAddRows off, no blank new row is shown.
            DataGridView grid = new DataGridView { Dock = DockStyle.Fill, AutoGenerateColumns = false, ReadOnly = true, AllowUserToAddRows = false };
            grid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "类型", DataPropertyName = "CutType" });
            grid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "宿主", DataPropertyName = "HostType" });
            grid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "标高", DataPropertyName = "Level" });
            grid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "备注", DataPropertyName = "Remark" });
            // Because the grid is bound to a BindingList, adding or removing items in OpiningList
            // changes its rows.
            grid.DataSource = OpiningList;
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36 };
            Button tag = new Button { Text = "标记未开洞口", AutoSize = true };
            tag.Click += delegate { Request.Make(RequestId.AddTag); };
            Button clear = new Button { Text = "清除标记", AutoSize = true };
            clear.Click += delegate { Request.Make(RequestId.ClearTag); };
            buttons.Controls.Add(tag);
            buttons.Controls.Add(clear);
            Controls.Add(grid);
            Controls.Add(buttons);
        }

        /// <summary>The request that the application's Idling handler carries out.</summary>
        public Request Request { get; private set; }

        /// <summary>The openings not opened yet.</summary>
        public BindingList<DbOpeningBase> OpiningList { get; private set; }

        /// <summary>The stored openings whose status is still Unopen.</summary>
        public static List<DbOpeningBase> ReadUnopened(Document doc, bool server, string fileName)
        {
            List<DbOpeningBase> openings = new List<DbOpeningBase>();
            if (server)
            {
                // In server mode the project comes from the document and fileName is not used.
                DbProject project = DbProject.GetProjectByCurrentDoc(doc);
                openings.AddRange(DbOpeningBase.GetByProject(project.Id, project.Database));
            }
            else
            {
                // Otherwise both wall and floor openings are read from the same local file.
                openings.AddRange(XmlUtils.ReadWallOpening(fileName));
                openings.AddRange(XmlUtils.ReadFloorOpening(fileName));
            }
            // Both sources are filtered the same way; for example, three stored openings of which
            // one is opened give two rows.
            return openings.Where(o => o.Status == OpeningStatus.Unopen).ToList();
        }
    }
}
