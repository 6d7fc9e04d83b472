/*
 * Lets the user choose door or window tagging, a tag family from the system family library, a tag
 * prefix, and whether to number one element or a selection, optionally filtered by type. The
 * constructor opens the architecture and system SQLite family databases for the running Revit
 * version and builds the controls. It then restores the last choices from a temp data file under
 * the "门窗编号" section: InitType first fills cbxSymbol and selects the saved style, then InitSelect
 * restores the numbering mode. btnOK writes the same keys back, so the next opening starts from
 * them. The door and window radio handlers refill the style list whenever the choice changes.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.DB.Mechanical;

using SolneRio;        // 使用族库管理
using SolneRio.DataManager;

namespace CydaRio.DoorWinModule
{
    partial class DlgDoorWinTagInsert : Form
    {
        /// <summary>
        /// Its Application.VersionNumber decides which family databases are opened.
        /// </summary>
        private UIApplication m_application;		                // Store for the Revit Application
        private Document m_document;		                        // Store for the Revit Document
        private FamilyLibDatabase archDB;                           // 建筑专业库端口
        /// <summary>
        /// Source of the tag-family categories that fill cbxSymbol.
        /// </summary>
        public FamilyLibDatabase sysDB;                             // 系统库端口
        /// <summary>
        /// Temp file holding the remembered settings; InitType and InitSelect read it and btnOK
        /// writes it.
        /// </summary>
        FileInfo fInfo;

        public DlgDoorWinTagInsert(UIApplication uiApp)
        {
            
            // Any failure is only shown in a message box, so the dialog can still be created with
            // some fields null or some controls unfilled.
            try
            {
                m_application = uiApp;
                m_document = uiApp.ActiveUIDocument.Document;

                // Must be set before InitType and InitSelect, which both read fInfo.FullName.
                fInfo = global::Assist.FileUtil.GetTempDataFile();

                archDB = FamilyLibDatabase.GetSqliteDB(SubjectType.Architecture, m_application.Application.VersionNumber);
                sysDB = FamilyLibDatabase.GetSqliteDB(SubjectType.System, m_application.Application.VersionNumber);

                // Controls and their event handlers exist only after this, and InitType and
                // InitSelect depend on both.
                InitializeComponent();

                // In the window branch, setting rbtWin.Checked raises the already wired handlers,
                // which fill the list first; InitType clears it before filling it again, so
                // nothing is duplicated. In the door branch rbtDoor is already checked by the
                // designer, so no event fires and the list starts empty.
                InitType();

                InitSelect();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        #region 默认值
        void InitSelect()
        {
            // Saved values are "是" or "否"; any other value, including a missing entry, restores
            // single-element mode.
            string isSelect = global::Assist.FileUtil.GetDataFromTempFile(fInfo.FullName, "门窗编号", "是否选择集编号");
            if (isSelect == "是")
            {
                rbSelection.Checked = true;
                // Read only after rbSelection is checked, because its handler resets cbByType to
                // unchecked; setting the flag earlier would be lost.
                string blTypeFilter = global::Assist.FileUtil.GetDataFromTempFile(fInfo.FullName, "门窗编号", "类型过滤");
                if (blTypeFilter == "是")
                {
                    cbByType.Checked = true;
                }
            }
            else
            {
                rbSingle.Checked = true;
            }
          

        }

        void InitType()
        {
            // Anything other than "是" means door mode.
            string isWin = global::Assist.FileUtil.GetDataFromTempFile(fInfo.FullName, "门窗编号", "是否窗编号");

            if (isWin == "是")
            {
                rbtWin.Checked = true;
                cbxSymbol.Items.Clear();
                // Scans every system category by name, so each category named "窗标记" adds its
                // families to the list.
                List<DbCategory> listTem = sysDB.CategoryTable.GetAll();

                foreach (DbCategory item in listTem)
                {
                    if (item.Name == "窗标记")
                    {
                        List<DbFamily> fList = item.GetAllFamilies(false);
                        foreach (DbFamily item2 in fList)
                        {
                            cbxSymbol.Items.Add(item2);
                        }

                    }
                }

                string lastType = global::Assist.FileUtil.GetDataFromTempFile(fInfo.FullName, "门窗编号", "窗标记样式");

                // Selects the item whose ToString equals the saved style. Each non-matching item
                // before it resets the selection to index 0, so with no match the first family
                // stays selected, and an empty list selects nothing. Example: with items A, B, C
                // and saved "B", A selects index 0, then B is selected and the loop stops.
                foreach (var item in cbxSymbol.Items)
                {
                    string str = item.ToString();
                    if (str == lastType)
                    {
                        cbxSymbol.SelectedItem = item;
                        break;
                    }
                    else if (cbxSymbol.Items.Count > 0)
                    {
                        cbxSymbol.SelectedIndex = 0;
                    }
                }
                // Window tags get the default prefix "C" and door tags get "M"; this replaces any
                // text the handlers set.
                tbxStart.Text = "C";
            }
            else 
            {
                rbtDoor.Checked = true;
                List<DbCategory> listTem = sysDB.CategoryTable.GetAll();

                foreach (DbCategory item in listTem)
                {
                    if (item.Name == "门标记")
                    {
                        List<DbFamily> fList = item.GetAllFamilies(false);
                        foreach (DbFamily item2 in fList)
                        {
                            cbxSymbol.Items.Add(item2);
                        }

                    }
                }

                string lastType = global::Assist.FileUtil.GetDataFromTempFile(fInfo.FullName, "门窗编号", "门标记样式");

                foreach (var item in cbxSymbol.Items)
                {
                    string str = item.ToString();
                    if (str == lastType)
                    {
                        cbxSymbol.SelectedItem = item;
                        break;
                    }
                    else if (cbxSymbol.Items.Count > 0)
                    {
                        cbxSymbol.SelectedIndex = 0;
                    }
                }
                tbxStart.Text = "M";
            }
        }
        #endregion

        #region 事件
        /// <summary>
        /// The type filter has no meaning for a single element, so it is cleared and disabled.
        /// </summary>
        private void rbSingle_CheckedChanged(object sender, EventArgs e)
        {
            if (rbSingle.Checked)
            {
                cbByType.Checked = false;
                cbByType.Enabled = false;
            }
        }

        /// <summary>
        /// Enabling the filter always unchecks it, so a restored "类型过滤" value must be applied after
        /// this handler runs.
        /// </summary>
        private void rbSelection_CheckedChanged(object sender, EventArgs e)
        {
            if (rbSelection.Checked)
            {
                cbByType.Checked = false;
                cbByType.Enabled = true;
            }
        }

        /// <summary>
        /// Clears the "&lt;默认编号&gt;" placeholder so the user can type; tbxTag_Leave puts it back if
        /// the box is left empty.
        /// </summary>
        private void tbxTag_MouseClick(object sender, MouseEventArgs e)
        {
            if (tbxTag.Text == "<默认编号>")
            {
                tbxTag.Text = "";
            }
        }

        private void tbxTag_Leave(object sender, EventArgs e)
        {
            if (tbxTag.Text == "")
            {
                tbxTag.Text = "<默认编号>";
            }
        }

        /// <summary>
        /// Only saves settings; the button's DialogResult closes the dialog. cbxSymbol.Text is the
        /// selected item's display text, the same string that InitType matches against ToString on
        /// reload. The text boxes tbxTag and tbxStart are not saved.
        /// </summary>
        private void btnOK(object sender, EventArgs e)
        {
            Dictionary<string, string> tagValueList = new Dictionary<string, string>();
            if (rbtDoor.Checked)
            {
                tagValueList.Add("是否窗编号", "否");
                tagValueList.Add("门标记样式", cbxSymbol.Text);
            }
            else 
            {
                tagValueList.Add("是否窗编号", "是");
                tagValueList.Add("窗标记样式", cbxSymbol.Text);
            }
            if (rbSingle.Checked)
            {
                tagValueList.Add("是否选择集编号", "否");
            }
            else
            {
                tagValueList.Add("是否选择集编号", "是");
            }
            if (cbByType.Checked)
            {
                tagValueList.Add("类型过滤", "是");
            }
            else
            {
                tagValueList.Add("类型过滤", "否");
            }
            // The keys written here are the same ones InitType and InitSelect read back.
            global::Assist.FileUtil.WriteTempData(fInfo.FullName, "门窗编号", global::Assist.ConfigData.DoorWinTagData, tagValueList);
        }


        /// <summary>
        /// Runs when door becomes checked and when it becomes unchecked; the prefix and list are
        /// reset in both cases, and the list is refilled only while door is checked.
        /// </summary>
        private void rbtDoor_CheckedChanged(object sender, EventArgs e)
        {
            tbxStart.Text = "M";
            cbxSymbol.Items.Clear();
            {
                if (rbtDoor.Checked)
                {

                    // Gets the category by the "建筑标记" then "门标记" indexers, not by InitType's scan
                    // over all names.
                    DbCategory category = sysDB.CategoryTable["建筑标记"]["门标记"];
                    List<DbFamily> fList = category.GetAllFamilies(false);
                    foreach (DbFamily item2 in fList)
                    {
                        cbxSymbol.Items.Add(item2);
                    }

                    string lastType = global::Assist.FileUtil.GetDataFromTempFile(fInfo.FullName, "门窗编号", "门标记样式");

                    foreach (var item in cbxSymbol.Items)
                    {
                        string str = item.ToString();
                        if (str == lastType)
                        {
                            cbxSymbol.SelectedItem = item;
                            break;
                        }
                        else if (cbxSymbol.Items.Count > 0)
                        {
                            cbxSymbol.SelectedIndex = 0;
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Mirrors the door handler with the "C" prefix, the "窗标记" category and the saved window
        /// style.
        /// </summary>
        private void rbtWin_CheckedChanged(object sender, EventArgs e)
        {
            tbxStart.Text = "C";
            cbxSymbol.Items.Clear();
            {
                if (rbtWin.Checked)
                {
                    DbCategory category = sysDB.CategoryTable["建筑标记"]["窗标记"];
                    List<DbFamily> fList = category.GetAllFamilies(false);
                    foreach (DbFamily item2 in fList)
                    {
                        cbxSymbol.Items.Add(item2);
                    }

                    string lastType = global::Assist.FileUtil.GetDataFromTempFile(fInfo.FullName, "门窗编号", "窗标记样式");

                    foreach (var item in cbxSymbol.Items)
                    {
                        string str = item.ToString();
                        if (str == lastType)
                        {
                            cbxSymbol.SelectedItem = item;
                            break;
                        }
                        else if (cbxSymbol.Items.Count > 0)
                        {
                            cbxSymbol.SelectedIndex = 0;
                        }
                    }
                }
            }
        }
        #endregion
    }
}
