/*
 * Shows a dialog where the user picks which space attributes to annotate. Unless it is opened in
 * annotate-only mode, the user also picks an hclx source file whose data is bound into the Revit
 * model before annotation. On load it restores the last source path from the registry, loads the
 * space attribute file and fills the tri-state tree with each group and its listed attributes. The
 * Update button writes the tree's check marks back into the attribute objects and saves them. In
 * import mode it then validates and loads the file, binds shared parameters and the database, and
 * offers to save detected data changes; annotation of all spaces runs last, and the form closes
 * with OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Autodesk.Revit.DB;

using System.IO;


namespace WelviVio.HCLoad.Import
{
    public partial class ImportForm : System.Windows.Forms.Form
    {
        string sWelviVioSpaceParametersFile = Utils.HcUtils.SpaceParametersFile;

        const string sXmlFileExternsion = "hcXml";
        /// <summary>
        /// Passed to the file filter builder, so the open dialog offers hclx files.
        /// </summary>
        const string sHclxFileExternsion = "hclx";

        bool m_bEn = Utils.HcUtils.IsEnglish;

        /// <summary>
        /// In annotate-only mode the file controls are hidden, the options group box is stretched
        /// upward, and the Update click skips the import steps.
        /// </summary>
        bool m_bAnnotate;

        /// <summary>
        /// Read from the registry on load and replaced by the file dialog choice or the text box
        /// contents; it is written back to the registry only after passing CheckSourceFile.
        /// </summary>
        string m_sSourceFileName;

        private Autodesk.Revit.UI.UIApplication m_UIApplication;

        /// <summary>
        /// customized property appears as attributes
        /// </summary>
        private Parameters.SpaceAttributeFile m_SpaceAttributeFile;

        /// <summary>
        /// The attribute file is created here but stays empty until ImportForm_Load calls Load on
        /// it.
        /// </summary>
        public ImportForm(Autodesk.Revit.UI.UIApplication UIApp, bool bAnnotate)
        {
            m_UIApplication = UIApp;
            InitializeComponent();
            m_bAnnotate = bAnnotate;
            m_SpaceAttributeFile = new Parameters.SpaceAttributeFile();
        }

        #region "事件处理"

        #region "ImportForm事件函数"

        /// <summary>
        /// 对话框的显示
        /// </summary>
        private void ImportForm_Layout(object sender, LayoutEventArgs e)
        {
            System.Drawing.Rectangle rc1 = label_SelectFile.Bounds;
            System.Drawing.Rectangle rc2 = groupBox_annotate_options.Bounds;
            

            if (m_bAnnotate)
            {
                // Moves the group box up to 8 pixels below the label's top and grows the box and
                // tree by the same amount, so the bottom edge stays put. For example, a label top
                // of 12 and a box top of 80 give deltaTop 60 and a new box top of 20. Later Layout
                // events then compute 0, so the shift happens only once.
                int deltaTop = rc2.Top - rc1.Top - 8;
                groupBox_annotate_options.Top -= deltaTop;
                groupBox_annotate_options.Height += deltaTop;
                treeView_Annotate_Options.Height += deltaTop;
            }
        }

        private void ImportForm_Load(object sender, EventArgs e)
        {
            if (m_bAnnotate)
            {
                label_SelectFile.Hide();
                textBox_FileName.Hide();
                button_SelectFile.Hide();

                this.Text = Properties.Resources.RIBBON_BUTTON_ANNOTATE_NAME;
                button_UpdateSpace.Text = Properties.Resources.RIBBON_BUTTON_ANNOTATE_NAME;
            }

            // The text box starts with the path remembered by the last import that passed
            // validation.
            HCLoad.Controls.HcRegistry.GetRegValue("SourceFileName", ref m_sSourceFileName);
            textBox_FileName.Text = m_sSourceFileName;

            if (m_SpaceAttributeFile == null)
            {
                m_SpaceAttributeFile = new Parameters.SpaceAttributeFile();
            }
            // Must run before InitTree, which builds the tree from the loaded groups.
            m_SpaceAttributeFile.Load(Utils.HcUtils.SpaceParametersFile);

            InitTree();

        }


        private void button_Cancel_Click(object sender, EventArgs e)
        {
            Close();
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }

        private void button_SelectFile_Click(object sender, EventArgs e)
        {
            // The button is hidden in this mode, and this return keeps the handler inert as well.
            if (m_bAnnotate)
            {
                return;
            }

            string PathFileName = textBox_FileName.Text;
            OpenFileDialog dlg = new OpenFileDialog();



            // Opens the dialog in the folder of the current path with its file name prefilled.
            if (PathFileName != null && PathFileName.Length > 0)
            {
                dlg.InitialDirectory = System.IO.Path.GetDirectoryName(PathFileName);
                dlg.FileName = System.IO.Path.GetFileNameWithoutExtension(PathFileName);
            }

            dlg.Filter = Utils.HcUtils.ConstructFileFilter(sHclxFileExternsion);

            // Selects the first entry of the filter built above.
            dlg.FilterIndex = 1;
            dlg.RestoreDirectory = true;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                m_sSourceFileName = dlg.FileName;
                // Clear followed by Paste replaces the whole text box content with the chosen
                // path.
                textBox_FileName.Clear();
                textBox_FileName.Paste(m_sSourceFileName);
            }
        }


        #endregion


        /// <summary>
        /// Rebuilds the tree from scratch. Each parent Tag holds a SpaceAttributeGroup and each
        /// child Tag a SpaceAttribute; SaveAnnotateOption depends on every child carrying a
        /// SpaceAttribute.
        /// </summary>
        private void InitTree()
        {
            Controls.HcTriStateTreeView tree = this.treeView_Annotate_Options;

            tree.Nodes.Clear();

            TreeNode parentNode;
            TreeNode childNode;

            // init all spaces
            foreach (Parameters.SpaceAttributeGroup spaceGrp in m_SpaceAttributeFile.Groups)
            {
                if (spaceGrp.PropId < 0) //如果属性是固定属性，不列出来
                {
                    continue;
                }

                // Groups that pass the filter are added even if all of their attributes are
                // skipped, leaving a parent with no children.
                parentNode = tree.Nodes.Add(spaceGrp.Name);
                parentNode.Tag = spaceGrp;
                foreach (Parameters.SpaceAttribute spaceAttr in spaceGrp.Attributes)
                {
                    if (spaceAttr.PropId < 0) //如果属性是固定属性，不列出来, tag=null,写入错误
                    {
                        continue;
                    }

                    childNode = parentNode.Nodes.Add(spaceAttr.Name);
                    childNode.Tag = spaceAttr;
                    childNode.Checked = spaceAttr.Cheked;
                }

                if ("1" == spaceGrp.DataCategory)//默认展开"房间"属性
                {
                    parentNode.Expand();
                }
            }

            tree.Refresh();

            // Runs after all children are added and checked so that the parent boxes reflect them.
            UpdateTreeState();
        }

        /// <summary>
        /// Only top-level nodes get a state image, computed from their direct children.
        /// </summary>
        private void UpdateTreeState()
        {
            foreach (TreeNode node in treeView_Annotate_Options.Nodes)
            {
                node.StateImageIndex = GetState(node);
            }
        }

        /// <summary>
        /// Counts checked direct children. For example, 1 of 3 checked returns 2, and 3 of 3
        /// returns 1. A node with no children hits count == 0 first and reads as unchecked.
        /// </summary>
        private int GetState(TreeNode treeNode)
        {
            //0 不选, 1 全选,  2 部分选
            int count = 0;
            foreach (TreeNode node in treeNode.Nodes)
            {
                if (node.Checked)
                {
                    count++;
                }
            }

            if (count == 0)
            {
                return 0;
            }
            if (count == treeNode.Nodes.Count)
            {
                return 1;
            }
            return 2;

        }

        /// <summary>
        /// 将共享参数自动绑定到项目文件
        /// </summary>
        private bool BindingWelviVioParameters()
        {
            string sFile = Utils.HcUtils.SharedParametersFile;

            return Parameters.SpaceSharedParameters.Binding(sFile, m_UIApplication);
        }

        /// <summary>
        /// An empty path and a missing file each show their own message and return false.
        /// </summary>
        private bool CheckSourceFile()
        {
            if (m_sSourceFileName.Length == 0)
            {
                MessageBox.Show(Properties.Resources.Error_SourceFileName_Null);
                return false;
            }

            if (!File.Exists(m_sSourceFileName))
            {
                MessageBox.Show(Properties.Resources.Error_SourceFileName_NotExist);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Copies every child's Checked flag into its SpaceAttribute, then saves the file. The
        /// parent nodes' own checkboxes are not stored.
        /// </summary>
        private void SaveAnnotateOption()
        {
            System.Windows.Forms.TreeView tree = this.treeView_Annotate_Options;
            TreeNode parentNode;
            Parameters.SpaceAttribute spaceAttr;

            foreach (TreeNode node in tree.Nodes)
            {
                parentNode = node;
                foreach (TreeNode childNode in parentNode.Nodes) //store attributes
                {
                    spaceAttr = childNode.Tag as Parameters.SpaceAttribute;
                    spaceAttr.Cheked = childNode.Checked;

                }
            }

            m_SpaceAttributeFile.Save();
        }

        private void button_UpdateSpace_Click(object sender, EventArgs e)
        {
            SaveAnnotateOption();

            // Options are already saved at this point. If nothing is checked, the user must answer
            // Yes to continue; No returns and leaves the dialog open.
            bool bAttributeChecked = m_SpaceAttributeFile.IsAnyItemChecked();
            if (!bAttributeChecked && DialogResult.Yes != MessageBox.Show("没有选择标注项，将不会标注计算结果。原有标注内容将被删除！ \r\n要继续么？", "系统提示", MessageBoxButtons.YesNo))
            {
                return;
            }

            if (!m_bAnnotate) // not only annotate
            {
                // Uses the text box, so a typed path counts as well as one chosen in the dialog.
                m_sSourceFileName = textBox_FileName.Text;
                if (!CheckSourceFile())
                {
                    return;
                }

                // The path is remembered before loading, so a file that later fails to load is
                // still restored next time.
                HCLoad.Controls.HcRegistry.SetRegValue("SourceFileName", m_sSourceFileName);

                XmlData.DataBase db = new XmlData.DataBase();

                if (!Utils.HcUtils.LoadHclxFile(m_sSourceFileName, ref db))
                {
                    return;
                }
                BindingWelviVioParameters();

                // If binding fails, the result becomes Cancel and no annotation runs.
                if (!DataBinding.DatabaseBinding.Binding(m_UIApplication, db, m_SpaceAttributeFile))
                {
                    DialogResult = System.Windows.Forms.DialogResult.Cancel;
                    return;
                }

                if (DataBinding.DatabaseBinding.DataChanged)
                {
                    if (DialogResult.Yes ==
                       MessageBox.Show(Properties.Resources.Error_DataChanged,
                            Properties.Resources.MSGBOX_TITLE, MessageBoxButtons.YesNo,
                            MessageBoxIcon.Asterisk))
                    {
                        String sFileName;

                        sFileName = System.IO.Path.GetDirectoryName(m_sSourceFileName)
                            + "\\" + System.IO.Path.GetFileNameWithoutExtension(m_sSourceFileName);
                        sFileName += "_Changes.xml";

                        if (DataBinding.DatabaseBinding.SaveConstructionChanges(sFileName))
                        {
                            MessageBox.Show(
                                Properties.Resources.DataChange_Saved + sFileName,
                                Properties.Resources.MSGBOX_TITLE);
                        }

                    }
                    else
                    {
                        // Declining closes the form with Cancel and skips annotation.
                        DialogResult = System.Windows.Forms.DialogResult.Cancel;
                        Close();
                        return;
                    }

                }  // if (DataBinding.DatabaseBinding.DataChanged)

            }


            // Uses the attribute selection saved above; in annotate-only mode this is the only
            // work the button does.
            Annotate.SpaceAnnotate annoate = new Annotate.SpaceAnnotate(m_UIApplication, m_SpaceAttributeFile);
            annoate.AnnotateAllSpace();

            DialogResult = System.Windows.Forms.DialogResult.OK;
            Close();

        }

        #endregion




    }
}
