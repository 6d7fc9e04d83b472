/*
 * Opens the electric-subject SQLite family library for the running Revit version, shows a layout
 * dialog for the given main category, and starts the placement command that matches the layout
 * method the user picked. The private helpers turn a category's subcategories and families into
 * TreeNodes on the instance's treeview, each node tagged with its database object.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SolneRio.DataManager;

namespace CalriFen.EquipmentLayout
{
    public class CmdEquipmentLayout
    {
        /// <summary>
        /// Filled by GetFamilyAllInfoTree and never cleared, so repeated calls append more root
        /// nodes.
        /// </summary>
        TreeView treeview = new TreeView();

        //真正读的数据库对象
        private FamilyLibDatabase ElectricSys;
        public CmdEquipmentLayout()
        {
           
        }

        /// <summary>
        /// 获取设备类型，显示相应的对话框
        /// </summary>
        /// <param name="cmdData"></param>
        /// <returns></returns>
        public bool LayoutAnyType(ExternalCommandData cmdData, List<string> LayoutTypeStr,string LayoutType, string MainCategory, EquipmentType equipType)
        {
            try
            {
                // The library is chosen by the Revit version number. If opening it throws, the
                // message is shown and false is returned before any dialog appears.
                ElectricSys = FamilyLibDatabase.GetSqliteDB(SubjectType.Electric, cmdData.Application.Application.VersionNumber);
            }
            catch (Exception eex)
            {
                MessageBox.Show(eex.Message);
                return false;
            }


            // Looked up by name, so MainCategory must be a key in CategoryTable.
            DbCategory dbLampCategory = ElectricSys.CategoryTable[MainCategory];
            
            DlgLampLayoutForm TempDlg = null;
            // Only this category name uses the constructor without the LayoutType string. Every
            // other category also passes LayoutType to the dialog.
            if (MainCategory == "灯具")
            {
                TempDlg = new DlgLampLayoutForm(dbLampCategory, cmdData,LayoutTypeStr,equipType);
            }
            else
            {
                TempDlg = new DlgLampLayoutForm(dbLampCategory, cmdData, LayoutType, LayoutTypeStr, equipType);
            }

          DialogResult IDlg = TempDlg.ShowDialog();
            // A cancelled dialog is treated as success and returns true. It is not reported as a
            // failure.
            if (IDlg == DialogResult.Cancel)
            {
                TempDlg.Close();
                return true;
            }
            else if (IDlg == DialogResult.OK)
            {
                try
                {
                    // The dialog's integer is compared with the EquipmentLayoutMethod values. Any
                    // value that matches none of them falls to the default branch, which does the
                    // same as free layout.
                    int layouttype = TempDlg.LayoutType;
                    switch (layouttype)
                    {
                        case (int)EquipmentLayoutMethod.自由布置://随机布线
                            // With an equipType of 5, free layout runs CmdVolumeArrange with 0
                            // instead of RandomLayOut.
                            if ((int) equipType == 5)
                            {
                                // The new object is discarded, so all layout work happens in the
                                // constructors.
                                new CmdVolumeArrange(cmdData, TempDlg.m_equipSym, 0);
                            }
                            else
                            {
                                new RandomLayOut(cmdData, TempDlg.m_equipSym, TempDlg.subType, equipType);
                            }

                            break;
                        case (int)EquipmentLayoutMethod.矩形布置://矩形布线
                            new RectLayout(cmdData, TempDlg.m_equipSym, TempDlg.subType, TempDlg.m_intType);
                            break;
                        case (int)EquipmentLayoutMethod.弧形布置://弧形布线
                            new ArcLayout(cmdData, TempDlg.m_equipSym, TempDlg.subType, TempDlg.m_intType);
                            break;
                        case (int)EquipmentLayoutMethod.拖拽布线://拖拽布线
                            new DragLineLayout(cmdData, TempDlg.m_equipSym, TempDlg.subType, TempDlg.m_intType);
                            break;
                        default:
                            new RandomLayOut(cmdData, TempDlg.m_equipSym, TempDlg.subType, equipType);
                            break;
                    }

                }
                catch (Exception)
                {

                    // Any exception thrown by a layout command is swallowed and reported only as
                    // false.
                    return false;
                }

            }

            // Dialog results other than OK and Cancel also end here and return true.
            return true;
        }

        /// <summary>
        /// 获取所有的TreeNode对象
        /// </summary>
        /// <param name="DB"></param>
        /// <param name="categoryName"></param>
        private void GetFamilyAllInfoTree(FamilyLibDatabase DB, string categoryName)
        {
            // Each direct child category becomes a root node carrying its full subtree. Families
            // directly under the category are then added as root leaves after all category nodes.
            List<DbCategory> infotemplist = DB.CategoryTable[categoryName].GetAllChildren(false);
            TreeNode node=null;
            foreach (var var in infotemplist)
            {
                node = GetAllInfo(var);
                if (node!=null)
                {
                    treeview.Nodes.Add(node);
                } 
            }

            TreeNode node1;
            List<DbFamily> familytemplist = DB.CategoryTable[categoryName].GetAllFamilies(false);
            foreach (var var in familytemplist)
            {
                // The return value is ignored. The call runs for each family before its node is
                // built.
                var.GetInstanceParamDefinitionList();
                node1 = GetAllSymbol(var);
                if (node1 != null)
                {
                    treeview.Nodes.Add(node1);
                }
            }
        }

        /// <summary>
        /// 递归获取设备
        /// </summary>
        /// <param name="dbCategory"></param>
        private void GetAllFamily(DbCategory dbCategory,ref TreeNode tn)
        {
            // A null category adds nothing to tn.
            if (dbCategory != null)
            {

                List<DbFamily> dbfams = dbCategory.GetAllFamilies(false);
                TreeNode node;
                foreach (var var in dbfams)
                {
                    node = GetAllSymbol(var);
                    if (node!=null)
                    {
                        tn.Nodes.Add(node);
                    }
                   
                }
           
            }

        }

        /// <summary>
        /// 获取对应的设备类型
        /// </summary>
        /// <param name="dbFamily"></param>
        private TreeNode GetAllSymbol(DbFamily dbFamily)
        {
            // Returns null for a null family, and callers skip null results. Name, text and
            // tooltip all use the family name.
            TreeNode tn = null;
            if (dbFamily!=null)
            {
                tn = new TreeNode(dbFamily.Name);
                tn.Name = dbFamily.Name;
                tn.Tag = dbFamily;
                tn.ToolTipText = dbFamily.Name;
            }
            return tn;
        }

        /// <summary>
        /// 递归获取设备分类
        /// </summary>
        /// <param name="dbCategory"></param>
        private TreeNode GetAllInfo(DbCategory dbCategory)
        {
            TreeNode tn = null;
            if (dbCategory!=null)
            {
                tn = new TreeNode(dbCategory.Name);
                tn.Name = dbCategory.Name;
                tn.Tag = dbCategory;
                tn.ToolTipText = dbCategory.Name;

                // Recursion goes first through child categories and then adds this category's own
                // families. So in every node, subcategory nodes come before family nodes, and the
                // recursion is as deep as the category nesting.
                List<DbCategory> dbcats = dbCategory.GetAllChildren(false);
                TreeNode node;
                foreach (var var in dbcats)
                {
                    node = GetAllInfo(var);
                    if (node!=null)
                    {
                        tn.Nodes.Add(node);
                    }
                   
                }

                // tn is passed by ref but is never reassigned, so only its Nodes collection
                // changes.
                GetAllFamily(dbCategory, ref tn);
            }

            return tn;

        }

    }
}
