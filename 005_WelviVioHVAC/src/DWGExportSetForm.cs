/*
 * Manages the layer-mapping configuration files used for export: the left list holds the named
 * configurations registered in Data\HYDWGExport.xml under the install folder, and the right list
 * view shows the tab-separated rows of the selected configuration's text file. Selecting,
 * importing, adding (copying), renaming and deleting a configuration each keep three things in
 * step: the list box items, the text files on disk and the XML registry entries. Editing a row
 * changes only the list view, after which fileExport rewrites the whole file from the view. It
 * uses the raw fields kept in each row's Tag. Load must run first, because every handler reads
 * lstLayerSet.SelectedItem.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;
using WelviVio.LIB;
using WelviVio.DataModel;

namespace WelviVio.HVAC
{
    public class DWGExportSetForm : Form
    {
        #region Variables
        /// <summary>
        /// Root for the XML registry and for the built-in 标准配置 file, which is the only
        /// configuration resolved under the install Data folder.
        /// </summary>
        string installLocation = Product.InstallLocation;
        /// <summary>
        /// Folder for every other configuration file; new paths are built as userPath + "\" + name
        /// + ".txt".
        /// </summary>
        private string userPath = Product.UserDataLocation;
        /// <summary>
        /// Row last reported by ItemSelectionChanged; the edit handlers act on it and show a prompt
        /// while it is null.
        /// </summary>
        ListViewItem lvi;
        HVACUserSetting userSetting = new HVACUserSetting();
        /// <summary>
        /// Name persisted by WriteDWGExportValue on the previous selection; read in Load and used
        /// for preselection when selectedName is empty.
        /// </summary>
        private string listName = ""; //上次配置文件名
        /// <summary>
        /// Set by the caller before the form loads; takes precedence over listName when choosing
        /// the initial selection.
        /// </summary>
        public string selectedName = ""; //此次配置文件名
        #endregion

        private System.ComponentModel.IContainer components;
        private GroupBox groupBox1;
        private GroupBox groupBox2;
        private ListBox lstLayerSet;
        private Button btnImport;
        private Button btnExport;
        private ListView lsvLayerInformation;
        private ColumnHeader cId;
        private ColumnHeader cName;
        private ColumnHeader cColor;
        private ColumnHeader cCategory;
        private Button btnExit;
        private Button btnEditLayInformation;
        private Button btnDeleteLaySetting;
        private Button btnCopyLaySetting;
        private Button btnEditLaySetting;

        public DWGExportSetForm()
        {
            InitializeComponent();
        }

        private void DWGExportSetForm_Load(object sender, EventArgs e)
        {
            // Read before initLayerSet so its preselection can match the saved name.
            listName = userSetting.GetDWGExportValue();
            initLayerSet();
        }

        /// <summary>
        /// 初始化图层配置
        /// </summary>
        private void initLayerSet()
        {
            // Each registry element gives a Name and a bare file name in Id; the list items built
            // below replace Id with a full path, so later code can open Id directly.
            XMLOperation operationXML = new XMLOperation(installLocation + "\\Data\\HYDWGExport.xml");
            IList<ListItem> itemList = operationXML.GetAllUserElement();
            foreach (ListItem item in itemList)
            {
                if (item.Name == "标准配置")
                {
                    // Only the entry named exactly 标准配置 resolves to the install Data folder; any
                    // other name resolves under userPath.
                    lstLayerSet.Items.Add(new ListItem(installLocation + "\\Data\\" + item.Id, item.Name));
                }
                else
                {
                    lstLayerSet.Items.Add(new ListItem(userPath + "\\" + item.Id, item.Name));
                }
            }
            // Binds the ListItem Name and Id properties for display and value.
            lstLayerSet.DisplayMember = "Name";
            lstLayerSet.ValueMember = "Id";
            // With an empty registry, nothing is selected and no file is loaded into the detail
            // view.
            if ((lstLayerSet.Items.Count > 0))
            {
                // Order of preference: selectedName, then listName, then the first item. Example:
                // items [标准配置, A, B], selectedName "" and listName "B": the second loop breaks at
                // i = 2 and B is selected; with listName "C" it ends at i = 3 = Count and item 0
                // is selected.
                if (selectedName != "")//用户添加了配置文件
                {
                    int i = 0;
                    for (; i < (lstLayerSet.Items.Count); i++)
                    {
                        if ((lstLayerSet.Items[i] as ListItem).Name == selectedName)
                        {
                            lstLayerSet.SelectedItem = lstLayerSet.Items[i];
                            break;
                        }
                    }
                    // i reaches Count only when the loop finished without a break, meaning no item
                    // had the name.
                    if (i == lstLayerSet.Items.Count)
                    {
                        lstLayerSet.SelectedItem = lstLayerSet.Items[0];
                    }
                }
                else if (listName != "")//第二次打开导出窗口
                {
                    int i = 0;
                    for (; i < (lstLayerSet.Items.Count); i++)
                    {
                        if ((lstLayerSet.Items[i] as ListItem).Name == listName)
                        {
                            lstLayerSet.SelectedItem = lstLayerSet.Items[i];
                            break;
                        }
                    }
                    if (i == lstLayerSet.Items.Count)
                    {
                        lstLayerSet.SelectedItem = lstLayerSet.Items[0];
                    }
                }
                else//第一次进入导出窗口
                {
                    lstLayerSet.SelectedItem = lstLayerSet.Items[0];
                }
                // Selection set in code does not reach lstLayerSet_SelectedIndexChanged (it is
                // wired to Click), so the file is loaded here explicitly.
                ImFileInformation((lstLayerSet.SelectedItem as ListItem).Id);
                lstLayerSet.Focus();
            }
        }

        /// <summary>
        /// 点击图层配置选项，产生响应，显示文本内容
        /// </summary>
        private void lstLayerSet_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Reloads the detail view for the clicked configuration, clears the remembered row
            // because it belonged to the old view, and persists the name so the next Load
            // preselects it.
            ImFileInformation((lstLayerSet.SelectedItem as ListItem).Id);
            lvi = null;
            userSetting.WriteDWGExportValue((lstLayerSet.SelectedItem as ListItem).Name);
        }

        /// <summary>
        /// 点击退出按钮
        /// </summary>
        private void btnExit_Click(object sender, EventArgs e)
        {
            // Setting DialogResult on a form shown modally closes it.
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// 导入文件
        /// </summary>
        private void btnImport_Click(object sender, EventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Title = "导入ACS配置文件";
            dialog.Filter = "文本文件(*.txt)|*.txt";
            dialog.Multiselect = false;
            dialog.InitialDirectory = Product.UserDataLocation;
            DialogResult result = dialog.ShowDialog();
            if (DialogResult.OK != result)
            {
                return;
            }

            string fileName = dialog.FileName;
            // Splits the chosen path. Example: "D:\cfg\Duct.v2.txt" gives strName "Duct.v2.txt",
            // layerName "Duct.v2" (cut at the last dot) and destination userPath\Duct.v2.txt.
            string strName = fileName.Substring(fileName.LastIndexOf("\\") + 1);
            string filePath = userPath + "\\" + strName;
            string layerName = strName.Substring(0, strName.LastIndexOf("."));
            // A file whose base name equals the built-in configuration's name is refused before
            // anything is copied.
            if ("标准配置" == layerName)
            {
                System.Windows.Forms.MessageBox.Show("标准配置不能修改！", "蓝桥提示", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            // If the destination already exists, the user is asked; on No nothing changes. On Yes,
            // the two-argument overload is used, which reuses a list entry with the same name and
            // edits its registry element instead of adding one.
            if (File.Exists(filePath))
            {
                DialogResult result2 = System.Windows.Forms.MessageBox.Show("配置文件已存在！是否覆盖？", "蓝桥提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (DialogResult.Yes == result2)
                {
                    // fileImport loads the source file into the list view, and fileExport then
                    // writes those rows to the user folder. The copy is produced from the view, so
                    // this order is required.
                    if (fileImport(fileName, true))
                    {
                        fileExport(filePath);
                        System.Windows.Forms.MessageBox.Show("导入成功！", "蓝桥提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show("导入失败！", "蓝桥提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
            else
            {
                if (fileImport(fileName))
                {
                    fileExport(filePath);
                    System.Windows.Forms.MessageBox.Show("导入成功！", "蓝桥提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("导入失败！", "蓝桥提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }
        /// <summary>
        /// 导入文件
        /// </summary>
        /// <param name="filePath">文件路径</param>
        /// <returns>导入文件结果（true: 导入成功, false: 导入失败）</returns>
        private bool fileImport(string filePath)
        {
            // Always appends a new list entry and a new registry element; any exception, including
            // one from reading the source file, yields false.
            bool isSuccess = false;
            try
            {
                // 剪取文件名
                string strFileName = filePath.Substring(filePath.LastIndexOf("\\") + 1);
                string layerName = strFileName.Substring(0, strFileName.LastIndexOf("."));
                string newFilePath = userPath + "\\" + strFileName;
                lstLayerSet.Items.Add(new ListItem(newFilePath, layerName));
                // Selecting in code does not fire the Click-wired handler, so the detail view is
                // loaded explicitly and the name is not persisted here.
                lstLayerSet.SelectedItem = lstLayerSet.Items[lstLayerSet.Items.Count - 1];
                lstLayerSet.Focus();
                // Reads from the source path, because the user-folder copy is written afterwards
                // by the caller's fileExport.
                ImFileInformation(filePath);
                XMLOperation operationXML = new XMLOperation(installLocation + "\\Data\\HYDWGExport.xml");
                // The registry stores only the file name; initLayerSet later joins it with
                // userPath.
                LoadLayer loadLayer = new LoadLayer(layerName, layerName + ".txt");
                operationXML.AddElement(loadLayer);
                
                isSuccess = true;
            }
            catch (Exception)
            {
                isSuccess = false;
                return isSuccess;
            }
            return isSuccess;
        }

        /// <summary>
        /// Looks for an existing list entry with the same name and reuses the first match, adding
        /// one only if none exists.
        /// </summary>
        private bool fileImport(string filePath, bool isOverLoad)
        {
            bool isSuccess = false;
            try
            {
                // 剪取文件名
                string strFileName = filePath.Substring(filePath.LastIndexOf("\\") + 1);
                string layerName = strFileName.Substring(0, strFileName.LastIndexOf("."));
                string newFilePath = userPath + "\\" + strFileName;
                bool isOldLayer = false;
                ListItem lItem = null;
                foreach (ListItem li in lstLayerSet.Items)
                {
                    if (li.Name == layerName)
                    {
                        isOldLayer = true;
                        lItem = li;
                        break;
                    }
                }
                if (!isOldLayer)
                {
                    lItem = new ListItem(newFilePath, layerName);
                    lstLayerSet.Items.Add(lItem);
                }
                lstLayerSet.SelectedItem = lItem;
                lstLayerSet.Focus();
                ImFileInformation(filePath);
                XMLOperation operationXML = new XMLOperation(installLocation + "\\Data\\HYDWGExport.xml");
                LoadLayer loadLayer = new LoadLayer(layerName, layerName + ".txt");
                if (!isOldLayer)
                {
                    operationXML.AddElement(loadLayer);
                }
                else
                {
                    // An existing entry's registry element is replaced by name, so a re-import
                    // does not add a second element with that name.
                    operationXML.EditElement(layerName, loadLayer);
                }
                
                isSuccess = true;
            }
            catch (Exception)
            {
                isSuccess = false;
                return isSuccess;
            }
            return isSuccess;
        }

        /// <summary>
        /// 显示文件信息
        /// </summary>
        private void ImFileInformation(string filePath)
        {
            // Cleared first so rows from the previously shown file do not remain.
            lsvLayerInformation.Items.Clear();

            // 读文件
            StreamReader sr = new StreamReader(filePath, Encoding.Default);
            String line = sr.ReadLine();
            // i counts every line read, including skipped ones, so the Id column shows the line
            // number in the file.
            int i = 1;
            string[] strArray = new string[4];
            while (line != null)
            {
                strArray = line.Split('\t');
                if (strArray.Length >= 4)
                {
                    ListViewItem item = lsvLayerInformation.Items.Add(i.ToString());
                    // The two fields as read, which fileExport writes back.
                    item.Tag = new[] { strArray[0], strArray[1] };
                    if (strArray[1] != "")
                    {
                        strArray[0] = strArray[0] + "-" + strArray[1];
                    }
                    item.SubItems.Add(strArray[0]);
                    item.SubItems.Add(strArray[2]);
                    item.SubItems.Add(strArray[3]);
                }
                
                line = sr.ReadLine();
                i++;
            }
            sr.Close();
        }

        /// <summary>
        /// 点击导出文件
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Title = "导出ACS配置文件";
            dialog.Filter = "文本文件(*.txt)|*.txt";
            // The save dialog is prefilled with the selected configuration's name, and
            // OverwritePrompt asks before replacing a file.
            dialog.FileName = (lstLayerSet.SelectedItem as ListItem).Name;
            dialog.InitialDirectory = Product.UserDataLocation;
            dialog.AddExtension = true;
            dialog.CheckPathExists = true;
            dialog.OverwritePrompt = true;
            dialog.ValidateNames = true;
            DialogResult result = dialog.ShowDialog();
            if (DialogResult.OK != result)
            {
                return;
            }

            // Writes what the list view currently shows, which is the selected configuration's
            // rows.
            if (!fileExport(dialog.FileName))
            {
                System.Windows.Forms.MessageBox.Show("导出失败！", "蓝桥提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        /// <summary>
        /// 导出文件
        /// </summary>
        /// <param name="filePath">文件路径</param>
        /// <returns>导出文件结果（true: 导出成功, false: 导出失败）</returns>
        private bool fileExport(string filePath)
        {
            // This writes back the category and subcategory that ImFileInformation read and joined
            // with '-' for display; an empty subcategory is written as an empty field.
            bool isSuccess = false;
            try
            {
                // false truncates any existing file at the path.
                StreamWriter sw = new StreamWriter(filePath, false, Encoding.Default);
                string[] strArray = new string[2];
                // One line per row, in view order: the two raw fields from Tag, then the CAD name
                // and color subitems, which may have been edited.
                for (int i = 0; i < lsvLayerInformation.Items.Count; i++)
                {
                    ListViewItem item = lsvLayerInformation.Items[i];
                    strArray = (string[])item.Tag;
                    if (strArray[1] != "")
                        sw.WriteLine(strArray[0] + "\t" + strArray[1] + "\t" + item.SubItems[2].Text + "\t" + item.SubItems[3].Text);
                    else
                        sw.WriteLine(strArray[0] + "\t\t" + item.SubItems[2].Text + "\t" + item.SubItems[3].Text);
                }
                sw.Close();
                isSuccess = true;
            }
            catch (Exception)
            {
                isSuccess = false;
                return isSuccess;
            }
            return isSuccess;
        }

        /// <summary>
        /// 复制导出设置
        /// </summary>
        private void btnCopyLaySetting_Click(object sender, EventArgs e)
        {
            // Copies the selected configuration, including the built-in one, to a new name in the
            // user folder.
            ListItem li = lstLayerSet.SelectedItem as ListItem;
            string ld = li.Id;
            StringBuilder layerName = new StringBuilder();
            // The new name is read from the StringBuilder after the dialog returns OK.
            AddLaySettingForm addLaySetting = new AddLaySettingForm(layerName);
            DialogResult res;
            string soureFilePath;
            // The same dialog is shown again until the name differs from every list entry or the
            // user cancels.
            while (true)
            {
                res = addLaySetting.ShowDialog();
                if (DialogResult.OK != res)
                {
                    return;
                }
                soureFilePath = userPath + "\\" + layerName.ToString() + ".txt";
                if (LayNameVerify(layerName.ToString()))
                    System.Windows.Forms.MessageBox.Show("文件名已存在！", "蓝桥提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                else
                    break;
            }

            //用户注销命令之后有可能改变用户名，将导致导出文件的路径改变，从而目标文件找不到
            bool isImportNewFile = false;
            // When the name is free in the list but a file with that name is already in the user
            // folder, nothing is created and the import dialog is opened instead.
            if (File.Exists(soureFilePath))
            {
                System.Windows.Forms.MessageBox.Show("文件已存在，请导入。", "蓝桥提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                isImportNewFile = true;
            }
            else
            {
                lstLayerSet.Items.Add(new ListItem(soureFilePath, layerName.ToString()));
                // Copies from the full path of the selected entry; the new item is then selected
                // and loaded, and a registry element is added.
                File.Copy(ld, soureFilePath);
                lstLayerSet.SelectedItem = lstLayerSet.Items[lstLayerSet.Items.Count - 1];
                lstLayerSet.Focus();
                ImFileInformation(soureFilePath);

                XMLOperation operationXML = new XMLOperation(installLocation + "\\Data\\HYDWGExport.xml");
                LoadLayer loadLayer = new LoadLayer(layerName.ToString(), layerName.ToString() + ".txt");
                operationXML.AddElement(loadLayer);
            }
            if (isImportNewFile)
            {
                btnImport_Click(sender, e);
            }
        }
        /// <summary>
        /// 验证名称是否已存在
        /// </summary>
        /// <param name="layName"></param>
        /// <returns></returns>
        private bool LayNameVerify(string layName)
        {
            // Exact, case-sensitive comparison against every entry's Name; true if any entry
            // matches.
            bool res = false;
            for (int i = 0; i < lstLayerSet.Items.Count; i++)
            {
                if ((lstLayerSet.Items[i] as ListItem).Name == layName)
                {
                    res = true;
                }
            }
            return res;
        }
        /// <summary>
        /// 编辑图层配置文件
        /// </summary>
        private void btnEditLaySetting_Click(object sender, EventArgs e)
        {
            ListItem li = new ListItem();
            li = lstLayerSet.SelectedItem as ListItem;
            string ld = li.Id;
            string lySet = li.Name;
            int ind = lstLayerSet.SelectedIndex;
            // The built-in configuration cannot be renamed.
            if ("标准配置" == lySet)
            {
                System.Windows.Forms.MessageBox.Show("标准配置不能修改！", "蓝桥提示", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            StringBuilder layerName = new StringBuilder();
            
            // Prefills the dialog with the current name.
            layerName.Append(lySet);
            AddLaySettingForm addLaySetting = new AddLaySettingForm(layerName);
            DialogResult res;
            string soureFilePath;
            while (true)
            {
                res = addLaySetting.ShowDialog();
                if (DialogResult.OK != res)
                {
                    return;
                }
                soureFilePath = userPath + "\\" + layerName.ToString() + ".txt";
                // The name is checked against every entry, so a name equal to the current one is
                // also reported as existing.
                if (LayNameVerify(layerName.ToString()))
                    System.Windows.Forms.MessageBox.Show("文件名已存在！", "蓝桥提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                else
                    break;
            }

            //用户注销命令之后有可能改变用户名，将导致导出文件的路径改变，从而目标文件找不到
            bool isImportNewFile = false;
            if (File.Exists(soureFilePath))
            {
                System.Windows.Forms.MessageBox.Show("文件已存在，请导入。", "蓝桥提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                isImportNewFile = true;
            }
            else
            {
                ListItem listItem = new ListItem(soureFilePath, layerName.ToString());
                // Inserting the new item at ind pushes the old one to ind + 1, where it is
                // removed, so the entry keeps its position.
                lstLayerSet.Items.Insert(ind, listItem);
                lstLayerSet.Items.RemoveAt(ind+1);
                
                lstLayerSet.SelectedItem = lstLayerSet.Items[ind];
                lstLayerSet.Focus();

                // Renames the file on disk from the old full path to the new one.
                File.Move(ld, soureFilePath);
                XMLOperation operationXML = new XMLOperation(installLocation + "\\Data\\HYDWGExport.xml");
                //加载新配置文件
                LoadLayer loadLayerOld = operationXML.GetElement(lySet);
                LoadLayer loadLayer = new LoadLayer(layerName.ToString(), layerName.ToString() + ".txt", loadLayerOld.System, loadLayerOld.Flag);
                operationXML.EditElement(lySet, loadLayer);
            }
            if (isImportNewFile)
            {
                btnImport_Click(sender, e);
            }
        }

        /// <summary>
        /// 删除图层配置
        /// </summary>
        private void btnDeleteLaySetting_Click(object sender, EventArgs e)
        {
            DialogResult res = DialogResult.None;
            res = System.Windows.Forms.MessageBox.Show("确定要删除该项吗！", "蓝桥提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            // With YesNo buttons, only No aborts.
            if (DialogResult.No == res)
            {
                return;
            }
            int ind = lstLayerSet.SelectedIndex;
            string layerName = (lstLayerSet.SelectedItem as ListItem).Name;
            if ("标准配置" == layerName)
            {
                System.Windows.Forms.MessageBox.Show("标准配置不能删除！", "蓝桥提示", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            // The file at the entry's full path is deleted before the list item and the registry
            // element are removed.
            File.Delete((lstLayerSet.SelectedItem as ListItem).Id);
            lstLayerSet.Items.RemoveAt(ind);
            // When the first item is removed, no item is selected and the detail view is not
            // reloaded.
            if (ind > 0)
            {
                lstLayerSet.SelectedItem = lstLayerSet.Items[ind-1];
                lstLayerSet.Focus();
                ImFileInformation((lstLayerSet.SelectedItem as ListItem).Id);
            }
            XMLOperation operationXML = new XMLOperation(installLocation + "\\Data\\HYDWGExport.xml");
            operationXML.DeleteElement(layerName);
        }

        /// <summary>
        /// 事件响应-保存
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
        } 
       
        private void btnEditLayInformation_Click(object sender, EventArgs e)
        {
            if (null != lvi)
            {
                // Copies the four columns (line number, joined category, CAD name, color) into the
                // object the dialog edits.
                LayerInformation layInfo = new LayerInformation(lvi.SubItems[0].Text, lvi.SubItems[1].Text, lvi.SubItems[2].Text, lvi.SubItems[3].Text);
                LayerInformationForm layInfoSetting = new LayerInformationForm(layInfo);
                DialogResult result = layInfoSetting.ShowDialog();
                if (DialogResult.OK == result)
                {
                    // Only the CAD name and color are taken back. fileExport writes the category
                    // from Tag, not from the joined display text.
                    lvi.SubItems[2].Text = layInfo.CADName;
                    lvi.SubItems[3].Text = layInfo.CADColor;
                    string lysetName = (lstLayerSet.SelectedItem as ListItem).Id;
                    // Rewrites the whole selected file from the list view after each accepted
                    // edit.
                    fileExport(lysetName);
                }
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("请选择需要修改的图层！", "蓝桥提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void lsvLayerInformation_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            // Keeps the row of each selection change; MultiSelect is off, so at most one row is
            // selected.
            lvi = e.Item;
        }

        /// <summary>
        /// Double-clicking a row does the same as the edit button.
        /// </summary>
        private void lsvLayerInformation_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (null != lvi)
            {
                LayerInformation layInfo = new LayerInformation(lvi.SubItems[0].Text, lvi.SubItems[1].Text, lvi.SubItems[2].Text, lvi.SubItems[3].Text);
                LayerInformationForm layInfoSetting = new LayerInformationForm(layInfo);
                DialogResult result = layInfoSetting.ShowDialog();
                if (DialogResult.OK == result)
                {
                    lvi.SubItems[2].Text = layInfo.CADName;
                    lvi.SubItems[3].Text = layInfo.CADColor;
                    string lysetName = (lstLayerSet.SelectedItem as ListItem).Id;
                    fileExport(lysetName);
                }
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("请选择需要修改的图层！", "蓝桥提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer layout. lstLayerSet's Click event, not SelectedIndexChanged, is wired to
        /// lstLayerSet_SelectedIndexChanged, so only user clicks reload the details.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DWGExportSetForm));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnEditLaySetting = new System.Windows.Forms.Button();
            this.btnDeleteLaySetting = new System.Windows.Forms.Button();
            this.btnCopyLaySetting = new System.Windows.Forms.Button();
            this.btnExport = new System.Windows.Forms.Button();
            this.btnImport = new System.Windows.Forms.Button();
            this.lstLayerSet = new System.Windows.Forms.ListBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.btnEditLayInformation = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            this.lsvLayerInformation = new System.Windows.Forms.ListView();
            this.cId = new System.Windows.Forms.ColumnHeader();
            this.cCategory = new System.Windows.Forms.ColumnHeader();
            this.cName = new System.Windows.Forms.ColumnHeader();
            this.cColor = new System.Windows.Forms.ColumnHeader();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnEditLaySetting);
            this.groupBox1.Controls.Add(this.btnDeleteLaySetting);
            this.groupBox1.Controls.Add(this.btnCopyLaySetting);
            this.groupBox1.Controls.Add(this.btnExport);
            this.groupBox1.Controls.Add(this.btnImport);
            this.groupBox1.Controls.Add(this.lstLayerSet);
            this.groupBox1.Location = new System.Drawing.Point(8, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(229, 321);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "数据导出设置模板";
            // 
            // btnEditLaySetting
            // 
            this.btnEditLaySetting.Location = new System.Drawing.Point(153, 258);
            this.btnEditLaySetting.Name = "btnEditLaySetting";
            this.btnEditLaySetting.Size = new System.Drawing.Size(65, 23);
            this.btnEditLaySetting.TabIndex = 5;
            this.btnEditLaySetting.Text = "修改";
            this.btnEditLaySetting.UseVisualStyleBackColor = true;
            this.btnEditLaySetting.Click += new System.EventHandler(this.btnEditLaySetting_Click);
            // 
            // btnDeleteLaySetting
            // 
            this.btnDeleteLaySetting.Location = new System.Drawing.Point(82, 258);
            this.btnDeleteLaySetting.Name = "btnDeleteLaySetting";
            this.btnDeleteLaySetting.Size = new System.Drawing.Size(65, 23);
            this.btnDeleteLaySetting.TabIndex = 4;
            this.btnDeleteLaySetting.Text = "删除";
            this.btnDeleteLaySetting.UseVisualStyleBackColor = true;
            this.btnDeleteLaySetting.Click += new System.EventHandler(this.btnDeleteLaySetting_Click);
            // 
            // btnCopyLaySetting
            // 
            this.btnCopyLaySetting.Location = new System.Drawing.Point(11, 258);
            this.btnCopyLaySetting.Name = "btnCopyLaySetting";
            this.btnCopyLaySetting.Size = new System.Drawing.Size(65, 23);
            this.btnCopyLaySetting.TabIndex = 3;
            this.btnCopyLaySetting.Text = "添加";
            this.btnCopyLaySetting.UseVisualStyleBackColor = true;
            this.btnCopyLaySetting.Click += new System.EventHandler(this.btnCopyLaySetting_Click);
            // 
            // btnExport
            // 
            this.btnExport.Location = new System.Drawing.Point(82, 287);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(65, 23);
            this.btnExport.TabIndex = 2;
            this.btnExport.Text = "导出";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // btnImport
            // 
            this.btnImport.Location = new System.Drawing.Point(11, 288);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(65, 23);
            this.btnImport.TabIndex = 2;
            this.btnImport.Text = "导入";
            this.btnImport.UseVisualStyleBackColor = true;
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // lstLayerSet
            // 
            this.lstLayerSet.FormattingEnabled = true;
            this.lstLayerSet.ItemHeight = 12;
            this.lstLayerSet.Location = new System.Drawing.Point(11, 20);
            this.lstLayerSet.Name = "lstLayerSet";
            this.lstLayerSet.Size = new System.Drawing.Size(207, 232);
            this.lstLayerSet.TabIndex = 0;
            this.lstLayerSet.Click += new System.EventHandler(this.lstLayerSet_SelectedIndexChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.btnEditLayInformation);
            this.groupBox2.Controls.Add(this.btnExit);
            this.groupBox2.Controls.Add(this.lsvLayerInformation);
            this.groupBox2.Location = new System.Drawing.Point(244, 12);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(332, 321);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Revit类别与CAD图层对应信息";
            // 
            // btnEditLayInformation
            // 
            this.btnEditLayInformation.Location = new System.Drawing.Point(155, 290);
            this.btnEditLayInformation.Name = "btnEditLayInformation";
            this.btnEditLayInformation.Size = new System.Drawing.Size(85, 23);
            this.btnEditLayInformation.TabIndex = 2;
            this.btnEditLayInformation.Text = "修改信息...";
            this.btnEditLayInformation.UseVisualStyleBackColor = true;
            this.btnEditLayInformation.Click += new System.EventHandler(this.btnEditLayInformation_Click);
            // 
            // btnExit
            // 
            this.btnExit.Location = new System.Drawing.Point(246, 290);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(75, 23);
            this.btnExit.TabIndex = 1;
            this.btnExit.Text = "退出";
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // lsvLayerInformation
            // 
            this.lsvLayerInformation.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.cId,
            this.cCategory,
            this.cName,
            this.cColor});
            this.lsvLayerInformation.FullRowSelect = true;
            this.lsvLayerInformation.Location = new System.Drawing.Point(11, 20);
            this.lsvLayerInformation.MultiSelect = false;
            this.lsvLayerInformation.Name = "lsvLayerInformation";
            this.lsvLayerInformation.Size = new System.Drawing.Size(310, 264);
            this.lsvLayerInformation.TabIndex = 0;
            this.lsvLayerInformation.UseCompatibleStateImageBehavior = false;
            this.lsvLayerInformation.View = System.Windows.Forms.View.Details;
            this.lsvLayerInformation.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.lsvLayerInformation_ItemSelectionChanged);
            this.lsvLayerInformation.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lsvLayerInformation_MouseDoubleClick);
            // 
            // cId
            // 
            this.cId.Text = "Id";
            this.cId.Width = 40;
            // 
            // cCategory
            // 
            this.cCategory.Text = "Revit类别";
            this.cCategory.Width = 100;
            // 
            // cName
            // 
            this.cName.Text = "CAD图层名称";
            this.cName.Width = 100;
            // 
            // cColor
            // 
            this.cColor.Text = "颜色";
            this.cColor.Width = 45;
            // 
            // DWGExportSetForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(585, 341);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DWGExportSetForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "数据导出设置";
            this.Load += new System.EventHandler(this.DWGExportSetForm_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
