/*
 * Shows the family libraries as a three-pane picker: a tree of subjects and categories, the
 * families of the selected node, and the type names of the selected family. Selecting a tree node
 * refills the family list and clears the type list, and selecting a family refills the type list.
 * OK looks up the chosen type in the family's database, stores it in DbFamilySymbo and closes the
 * form with DialogResult.OK. GetInstance shares one instance and builds a new one only after that
 * instance is disposed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.Revit.UI;
using SolneRio.DataManager;

namespace SolneRio.FamilyLibModule
{
    /// <summary>
    /// 族库管理主窗口：左为各专业族库的分类树，中为所选分类下的族，右为所选族的类型（规格）；
    /// 选定类型后“确定”，由 DbFamilySymbo 交给命令在当前文档中创建并布置。
    /// </summary>
    public class DlgMain : Form
    {
        /// <summary>
        /// Shared instance returned by GetInstance. Until it is disposed, it keeps the
        /// UIApplication it was first built with, and later arguments are ignored.
        /// </summary>
        private static DlgMain dlgMain;

        private UIApplication m_uiApp;
        private TreeView tvCategory;
        private ListBox lbFamily;
        private ListBox lbType;
        private Button btnOk;
        private Button btnCancel;

        /// <summary>
        /// 选定的族类型
        /// </summary>
        public DbFamilySymbol DbFamilySymbo { get; private set; }

        /// <summary>
        /// 单态模式保证本对话框的单例；窗口释放后重新创建
        /// </summary>
        public static DlgMain GetInstance(UIApplication uiApp)
        {
            if (dlgMain == null || dlgMain.IsDisposed)
            {
                dlgMain = new DlgMain(uiApp);
            }
            return dlgMain;
        }

        private DlgMain(UIApplication uiApp)
        {
            m_uiApp = uiApp;
            // The controls must exist before LoadLibraries fills the tree.
            InitializeComponent();
            LoadLibraries();
        }

        /// <summary>
        /// Builds the layout in code. The OK button carries DialogResult.None, so a click does not
        /// close the form by itself; btnOk_Click checks the selection and sets OK. Docking
        /// processes the last-added control first, so the button bar spans the bottom, the tree
        /// sits at the far left and lbType fills the rest.
        /// </summary>
        private void InitializeComponent()
        {
            this.tvCategory = new TreeView { Dock = DockStyle.Left, Width = 220, HideSelection = false };
            this.lbFamily = new ListBox { Dock = DockStyle.Left, Width = 200 };
            this.lbType = new ListBox { Dock = DockStyle.Fill };
            this.btnOk = new Button { Text = "确定", DialogResult = DialogResult.None };
            this.btnCancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel };
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            buttons.Controls.Add(this.btnCancel);
            buttons.Controls.Add(this.btnOk);
            this.tvCategory.AfterSelect += new TreeViewEventHandler(this.tvCategory_AfterSelect);
            this.lbFamily.SelectedIndexChanged += new EventHandler(this.lbFamily_SelectedIndexChanged);
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            this.Controls.Add(this.lbType);
            this.Controls.Add(this.lbFamily);
            this.Controls.Add(this.tvCategory);
            this.Controls.Add(buttons);
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(640, 420);
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "族库管理";
        }

        /// <summary>
        /// 各专业的本地族库：专业为根节点，其下为分类树；没有族库文件的专业不列出，几个专业同用的库只列一次
        /// </summary>
        private void LoadLibraries()
        {
            // Names of the libraries already listed, so a database file shared by several subjects
            // is shown once.
            List<string> names = new List<string>();
            foreach (SubjectType type in Enum.GetValues(typeof(SubjectType)))
            {
                // Null when the subject has no library for this Revit version, in which case the
                // subject is skipped.
                FamilyLibDatabase db = FamilyLibDatabase.GetSqliteDB(type, m_uiApp.Application.VersionNumber);
                if (db == null || names.Contains(db.Name))
                {
                    continue;
                }
                names.Add(db.Name);
                // Each subject becomes a root node whose Tag holds the DbSubject, so
                // tvCategory_AfterSelect can cast the Tag to Parent.
                foreach (DbSubject subject in db.SubjectTable.AllSubject())
                {
                    TreeNode node = new TreeNode(subject.Name) { Tag = subject };
                    AddChildren(node, subject);
                    this.tvCategory.Nodes.Add(node);
                }
            }
        }

        /// <summary>
        /// Adds each child category under its node and recurses, so the whole category tree is
        /// built before the node is attached.
        /// </summary>
        private void AddChildren(TreeNode node, Parent parent)
        {
            foreach (DbCategory category in parent.GetAllChildren(false))
            {
                TreeNode child = new TreeNode(category.Name) { Tag = category };
                AddChildren(child, category);
                node.Nodes.Add(child);
            }
        }

        private void tvCategory_AfterSelect(object sender, TreeViewEventArgs e)
        {
            this.lbFamily.Items.Clear();
            this.lbType.Items.Clear();
            // Subjects and categories are both read as Parent here. The type list is cleared
            // because no family is selected any more.
            foreach (DbFamily family in ((Parent)e.Node.Tag).GetAllFamilies(false))
            {
                this.lbFamily.Items.Add(family);
            }
        }

        private void lbFamily_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.lbType.Items.Clear();
            DbFamily family = this.lbFamily.SelectedItem as DbFamily;
            if (family != null)
            {
                foreach (string typeName in family.Symbols)
                {
                    this.lbType.Items.Add(typeName);
                }
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            DbFamily family = this.lbFamily.SelectedItem as DbFamily;
            // Without both a family and a type, the form stays open.
            if (family == null || this.lbType.SelectedItem == null)
            {
                MessageBox.Show("请选择族和类型。", "族库管理");
                return;
            }
            SelectSymbol(family, this.lbType.SelectedItem.ToString());
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// 选定族的一个类型（确定所做的）
        /// </summary>
        public DbFamilySymbol SelectSymbol(DbFamily family, string typeName)
        {
            // The type table's indexer finds the type by family and type name in the family's own
            // database.
            this.DbFamilySymbo = family.Database.TypeTable[family, typeName];
            return this.DbFamilySymbo;
        }
    }
}
