/*
 * Edits the selection set flagged Select='true' in the shared XmlInfo.hyXmlDoc document: its name,
 * description, entity categories and up to four attribute filters. On load the form reads that
 * node, checks the matching category items and restores the enabled filters. BindData must run
 * before hyLoadFilter because the attribute lists are built from whatever categories are checked
 * at that moment. Any change of category selection rebuilds the attribute lists and clears every
 * filter row, and choosing an attribute fills that row's formula and value lists. Only the OK
 * handler writes back to the document, after validation, and then sets DialogResult to OK; cancel
 * closes without writing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.UI;
using System.Xml;

namespace WelviVio.HVAC
{
    #region 类 hyFrmEdit:用于类别的选择和过滤条件的选择
    /// <summary>
    /// 类 hyFrmEdit:用于类别的选择和过滤条件的选择。
    /// </summary>
    public partial class hyFrmEdit : Form
    {
        #region 窗体事件

        /// <summary>
        /// 构造函数
        /// </summary>
        public hyFrmEdit()
        {
            // Creates the controls and wires every event handler used below; nothing is read from
            // the XML until Load.
            InitializeComponent();
        }

        /// <summary>
        /// 加载窗体事件 。
        /// </summary>
        private void hyFrmEdit_Load(object sender, EventArgs e)
        {
            // Any exception from the three steps, such as a null node when no selection set is
            // flagged, is shown in a message box, and the form stays open with whatever was filled
            // so far.
            try
            {
                // Runs first so the attribute and formula boxes are list-only before hyLoadFilter
                // assigns their Text; on a list-only box that assignment selects the matching
                // item, which raises the row's SelectedIndexChanged handler.
                SetDropDownList();

                // SetItemChecked does not raise SelectedIndexChanged, so checking categories here
                // does not trigger CheckListChange and wipe the filters about to be loaded.
                BindData();
                hyLoadFilter();
            }
            catch (Exception err)
            {
                MessageBox.Show(err.ToString());
            }
        }

        /// <summary>
        /// 把下拉菜单设置成不可以编辑状态。
        /// </summary>
        private void SetDropDownList()
        {
            // Attribute and formula boxes accept only listed entries, so their Text is either
            // empty or one of the items; the four value boxes are left editable so a user can type
            // any value.
            cboxAttr1.DropDownStyle = ComboBoxStyle.DropDownList;
            cboxAttr2.DropDownStyle = ComboBoxStyle.DropDownList;
            cboxAttr3.DropDownStyle = ComboBoxStyle.DropDownList;
            cboxAttr4.DropDownStyle = ComboBoxStyle.DropDownList;

            cboxFormula1.DropDownStyle = ComboBoxStyle.DropDownList;
            cboxFormula2.DropDownStyle = ComboBoxStyle.DropDownList;
            cboxFormula3.DropDownStyle = ComboBoxStyle.DropDownList;
            cboxFormula4.DropDownStyle = ComboBoxStyle.DropDownList;
        }

        #endregion

        #region 绑定数据

        /// <summary>
        /// 绑定基本信息和选择类别。
        /// </summary>
        private void BindData()
        {
            // If no SelSet has Select='true', or it lacks a Text or Des attribute, the next lines
            // throw NullReferenceException, which Load catches.
            XmlNode xNode = XmlInfo.hyXmlDoc.SelectSingleNode("SelSets/SelSet[@Select='true']");
            // Keeps the name as loaded so btnOk_Click can accept an unchanged name that
            // SelNameIsExist reports as existing.
            strCurrName = xNode.Attributes["Text"].Value;
            txtText.Text = xNode.Attributes["Text"].Value;
            txtDes.Text = xNode.Attributes["Des"].Value;



            foreach (XmlNode xCate in xNode.SelectNodes("Cates/Cate"))
            {
                string strCheckListTex树;
                strCheckListTex树 = "";
                // Stored category names and list labels differ for two entries: "风口" is shown as
                // "风口，散流器" and "机械设备" as "风机盘管"; btnOk_Click maps them back the other way.
                if (xCate.InnerText == "风口")
                {
                    strCheckListTex树 = "风口，散流器";
                }
                else if (xCate.InnerText == "机械设备")
                {
                    strCheckListTex树 = "风机盘管";
                }
                else
                {
                    strCheckListTex树 = xCate.InnerText;
                }

                // Each list is scanned by exact text, so a stored name may check items in any of
                // the three lists, and a name matching no item checks nothing without error.
                if (strCheckListTex树 != "")
                {
                    for (int i = 0; i < checkedListBox1.Items.Count; i++)
                    {
                        if (checkedListBox1.Items[i].ToString() == strCheckListTex树)
                            checkedListBox1.SetItemChecked(i, true);
                    }

                    for (int i = 0; i < checkedListBox2.Items.Count; i++)
                    {
                        if (checkedListBox2.Items[i].ToString() == strCheckListTex树)
                            checkedListBox2.SetItemChecked(i, true);
                    }

                    for (int i = 0; i < checkedListBox3.Items.Count; i++)
                    {
                        if (checkedListBox3.Items[i].ToString() == strCheckListTex树)
                            checkedListBox3.SetItemChecked(i, true);
                    }
                }
            }
        }

        #endregion

        #region 加载过滤条件

        /// <summary>
        /// 绑定过滤条件。
        /// </summary>
        private List<string> GetAttrs()
        {
            // Builds the union of Attr texts configured under SelSets/Config/Cate for every
            // checked category in the three lists. For example, if 墙 lists attributes A and B and
            // 门 lists B and C, checking both yields A, B, C with B kept once. With nothing
            // checked, or for a category with no Config entry, nothing is added.
            List<string> strList = new List<string>();
            for (int i = 0; i < checkedListBox1.Items.Count; i++)
            {
                if (checkedListBox1.GetItemChecked(i))
                {
                    string strCateName;
                    strCateName = checkedListBox1.GetItemText(checkedListBox1.Items[i]);
                    // Labels of the first list that differ from config names are translated before
                    // the lookup, matching the mapping in BindData.
                    if (strCateName == "风口，散流器")
                    {
                        foreach (XmlNode xAttr in XmlInfo.hyXmlDoc.SelectNodes("SelSets/Config/Cate[@Name='风口']/Attr"))
                        {
                            if (!strList.Contains(xAttr.InnerText))
                                strList.Add(xAttr.InnerText);
                        }
                    }
                    else if (strCateName == "风机盘管")
                    {
                        foreach (XmlNode xAttr in XmlInfo.hyXmlDoc.SelectNodes("SelSets/Config/Cate[@Name='机械设备']/Attr"))
                        {
                            if (!strList.Contains(xAttr.InnerText))
                                strList.Add(xAttr.InnerText);
                        }
                    }
                    else
                    {
                        // The label is placed inside the XPath literal, so it must equal a Cate
                        // Name exactly to find any attributes.
                        foreach (XmlNode xAttr in XmlInfo.hyXmlDoc.SelectNodes("SelSets/Config/Cate[@Name='" + strCateName + "']/Attr"))
                        {
                            if (!strList.Contains(xAttr.InnerText))
                                strList.Add(xAttr.InnerText);
                        }
                    }

                }
            }

            // Labels of the second and third lists are used as config names directly, with no
            // translation.
            for (int i = 0; i < checkedListBox2.Items.Count; i++)
            {
                if (checkedListBox2.GetItemChecked(i))
                {
                    string strCateName;
                    strCateName = checkedListBox2.GetItemText(checkedListBox2.Items[i]);
                    foreach (XmlNode xAttr in XmlInfo.hyXmlDoc.SelectNodes("SelSets/Config/Cate[@Name='" + strCateName + "']/Attr"))
                    {
                        if (!strList.Contains(xAttr.InnerText))
                            strList.Add(xAttr.InnerText);
                    }
                }
            }

            for (int i = 0; i < checkedListBox3.Items.Count; i++)
            {
                if (checkedListBox3.GetItemChecked(i))
                {
                    string strCateName;
                    strCateName = checkedListBox3.GetItemText(checkedListBox3.Items[i]);
                    foreach (XmlNode xAttr in XmlInfo.hyXmlDoc.SelectNodes("SelSets/Config/Cate[@Name='" + strCateName + "']/Attr"))
                    {
                        if (!strList.Contains(xAttr.InnerText))
                            strList.Add(xAttr.InnerText);
                    }
                }
            }

            // Sorted with the default string comparer so all four attribute boxes show the same
            // order.
            var strSortList = from s in strList orderby s select s;


            return strSortList.ToList();
        }

        /// <summary>
        /// 加载过滤条件
        /// </summary>
        private void hyLoadFilter()
        {
            List<string> strAttrList = new List<string>();

            // Reads the check marks set by BindData; if the result is empty the attribute boxes
            // stay empty and cannot show a saved attribute.
            strAttrList = GetAttrs();

            // The same list goes into all four boxes, so every filter row offers the same
            // attributes.
            foreach (string tempAttr in strAttrList)
            {
                cboxAttr1.Items.Add(tempAttr);
                cboxAttr2.Items.Add(tempAttr);
                cboxAttr3.Items.Add(tempAttr);
                cboxAttr4.Items.Add(tempAttr);
            }

            // A missing Filters element means nothing to restore; the attribute lists stay filled.
            XmlNode xFilters = XmlInfo.hyXmlDoc.SelectSingleNode("SelSets/SelSet[@Select='true']/Filters");
            if (xFilters == null)
                return;
            // Each child must carry Name, Valid, Attr, Value and Formula attributes, or the
            // lookups below throw and Load reports the error. Children named other than 过滤器1 to
            // 过滤器4, and filters whose Valid is not "true", are skipped.
            foreach (XmlNode xFilter in xFilters.ChildNodes)
            {
                string fName = xFilter.Attributes["Name"].Value;
                string fValid = xFilter.Attributes["Valid"].Value;
                string fAttr = xFilter.Attributes["Attr"].Value;
                string fValue = xFilter.Attributes["Value"].Value;
                string fFormula = xFilter.Attributes["Formula"].Value;

                if (fName == "过滤器1")
                {
                    if (fValid == "true")
                    {
                        // On the list-only box this selects fAttr only if GetAttrs returned it,
                        // and the selection raises cboxAttr1_SelectedIndexChanged, which fills the
                        // formula and value lists.
                        cboxAttr1.Text = fAttr;
                        // Looks the attribute up under any category in the config, taking the
                        // first match in document order, so the formula list is bound even when
                        // the attribute box could not select it.
                        XmlNode xAttr = XmlInfo.hyXmlDoc.SelectSingleNode("SelSets/Config/Cate/Attr[text()='" + fAttr + "']");
                        if (xAttr != null)
                            WinFormTools.BindComboBox(cboxFormula1, xAttr);
                        // Must follow the binding: the formula box is list-only, so this selects
                        // the saved formula only if it is already an item.
                        cboxFormula1.Text = fFormula;

                        // The value box is editable, so the saved value is shown even when it is
                        // not in its list.
                        cboxVal1.Text = fValue;
                    }
                }
                else if (fName == "过滤器2")
                {
                    // Rows 2 to 4 repeat the same steps with their own boxes.
                    if (fValid == "true")
                    {
                        cboxAttr2.Text = fAttr;
                        XmlNode xAttr = XmlInfo.hyXmlDoc.SelectSingleNode("SelSets/Config/Cate/Attr[text()='" + fAttr + "']");
                        if (xAttr != null)
                            WinFormTools.BindComboBox(cboxFormula2, xAttr);
                        cboxFormula2.Text = fFormula;

                        cboxVal2.Text = fValue;
                    }
                }
                else if (fName == "过滤器3")
                {
                    if (fValid == "true")
                    {
                        cboxAttr3.Text = fAttr;
                        XmlNode xAttr = XmlInfo.hyXmlDoc.SelectSingleNode("SelSets/Config/Cate/Attr[text()='" + fAttr + "']");
                        if (xAttr != null)
                            WinFormTools.BindComboBox(cboxFormula3, xAttr);
                        cboxFormula3.Text = fFormula;

                        cboxVal3.Text = fValue;
                    }
                }
                else if (fName == "过滤器4")
                {
                    if (fValid == "true")
                    {
                        cboxAttr4.Text = fAttr;
                        XmlNode xAttr = XmlInfo.hyXmlDoc.SelectSingleNode("SelSets/Config/Cate/Attr[text()='" + fAttr + "']");
                        if (xAttr != null)
                            WinFormTools.BindComboBox(cboxFormula4, xAttr);
                        cboxFormula4.Text = fFormula;

                        cboxVal4.Text = fValue;
                    }
                }
            }
        }

        #endregion

        #region 过滤条件包含的属性改变

        /// <summary>
        /// Refreshes row 1 when its attribute changes: binds the formula list from the config Attr
        /// node and reloads the value list through XmlInfo.GetAttrVal. If the event fires with no
        /// item selected, SelectedItem is null, ToString throws and the error is shown in a message
        /// box.
        /// </summary>
        private void cboxAttr1_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                XmlNode xAttr = XmlInfo.hyXmlDoc.SelectSingleNode("SelSets/Config/Cate/Attr[text()='" + cboxAttr1.SelectedItem.ToString() + "']");

                if (xAttr != null)
                    WinFormTools.BindComboBox(cboxFormula1, xAttr);

                // Cleared before GetAttrVal so values of the previous attribute do not stay in the
                // list.
                cboxVal1.Items.Clear();

                XmlInfo.GetAttrVal(cboxAttr1.Text, cboxVal1);

            }
            catch (Exception err)
            {
                MessageBox.Show(err.ToString());
            }

        }

        private void cboxAttr2_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Cleared first so formulas of the previous attribute do not remain when the new
                // attribute has no config node and BindComboBox is skipped.
                cboxFormula2.Items.Clear();

                XmlNode xAttr = XmlInfo.hyXmlDoc.SelectSingleNode("SelSets/Config/Cate/Attr[text()='" + cboxAttr2.SelectedItem.ToString() + "']");
                if (xAttr != null)
                    WinFormTools.BindComboBox(cboxFormula2, xAttr);

                cboxVal2.Items.Clear();
                XmlInfo.GetAttrVal(cboxAttr2.Text, cboxVal2);
            }
            catch (Exception err)
            {
                MessageBox.Show(err.ToString());
            }
        }

        private void cboxAttr3_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                cboxFormula3.Items.Clear();

                XmlNode xAttr = XmlInfo.hyXmlDoc.SelectSingleNode("SelSets/Config/Cate/Attr[text()='" + cboxAttr3.SelectedItem.ToString() + "']");
                if (xAttr != null)
                    WinFormTools.BindComboBox(cboxFormula3, xAttr);

                cboxVal3.Items.Clear();
                XmlInfo.GetAttrVal(cboxAttr3.Text, cboxVal3);
            }
            catch (Exception err)
            {
                MessageBox.Show(err.ToString());
            }
        }

        private void cboxAttr4_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                cboxFormula4.Items.Clear();


                XmlNode xAttr = XmlInfo.hyXmlDoc.SelectSingleNode("SelSets/Config/Cate/Attr[text()='" + cboxAttr4.SelectedItem.ToString() + "']");
                if (xAttr != null)
                    WinFormTools.BindComboBox(cboxFormula4, xAttr);


                cboxVal4.Items.Clear();
                XmlInfo.GetAttrVal(cboxAttr4.Text, cboxVal4);


            }
            catch (Exception err)
            {
                MessageBox.Show(err.ToString());
            }
        }

        #endregion

        #region hyFrmEdit 确定

        /// <summary>
        /// Validates in order: name not blank after trimming, no characters flagged by
        /// IsHaveUseless, name not used by another set, at least one category checked. On the first
        /// failure it shows a message, switches to the tab holding the bad input and returns before
        /// the document is touched. Otherwise it rewrites the selected SelSet node in
        /// XmlInfo.hyXmlDoc and sets DialogResult to OK, which closes the form when it was shown
        /// with ShowDialog.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                if (txtText.Text.Trim() == "")
                {
                    MessageBox.Show("请输入选择集名称。");
                    tabControl1.SelectedIndex = 0;
                    return;
                }

                if (WinFormTools.IsHaveUseless(txtText.Text))
                {
                    MessageBox.Show("选择集名称不可包含非法字符。", "鸿业提示");
                    tabControl1.SelectedIndex = 0;
                    return;
                }

                // A name equal to the one loaded passes even though it exists: with strCurrName
                // "A", keeping "A" is allowed, but typing another existing name "B" is rejected.
                if (XmlInfo.SelNameIsExist(txtText.Text) && strCurrName != txtText.Text)
                {
                    MessageBox.Show("选择集名称已经存在。", "鸿业提示");
                    tabControl1.SelectedIndex = 0;
                    return;
                }

                if ((!WinFormTools.CheckedListBoxIsCheck(checkedListBox1)) && (!WinFormTools.CheckedListBoxIsCheck(checkedListBox2)) && (!WinFormTools.CheckedListBoxIsCheck(checkedListBox3)))
                {
                    MessageBox.Show("请选择类别", "鸿业提示");
                    tabControl1.SelectedIndex = 1;
                    return;
                }


                // From here the node is changed in place; if a later step throws, for example
                // because Cates is missing, the earlier changes stay in the document.
                XmlNode xNode = XmlInfo.hyXmlDoc.SelectSingleNode("SelSets/SelSet[@Select='true']");

                xNode.Attributes["Text"].Value = txtText.Text;
                xNode.Attributes["Des"].Value = txtDes.Text;
                XmlNode xCates = xNode.SelectSingleNode("Cates");

                #region 重新写入类别。

                // RemoveAll drops every Cate child and any attribute on Cates, so the list is
                // rebuilt only from the current check marks.
                xCates.RemoveAll();

                for (int i = 0; i < checkedListBox1.CheckedItems.Count; i++)
                {
                    XmlElement xCat = XmlInfo.hyXmlDoc.CreateElement("Cate");
                    // Reverses the label mapping used by BindData so the stored names match the
                    // config category names.
                    if ("风口，散流器" == checkedListBox1.CheckedItems[i].ToString())
                    {
                        xCat.InnerText = "风口";
                    }
                    else if ("风机盘管" == checkedListBox1.CheckedItems[i].ToString())
                    {
                        xCat.InnerText = "机械设备";
                    }
                    else
                    {
                        xCat.InnerText = checkedListBox1.CheckedItems[i].ToString();
                    }
                    xCates.AppendChild(xCat);
                }

                for (int i = 0; i < checkedListBox2.CheckedItems.Count; i++)
                {
                    XmlElement xCat = XmlInfo.hyXmlDoc.CreateElement("Cate");
                    xCat.InnerText = checkedListBox2.CheckedItems[i].ToString();
                    xCates.AppendChild(xCat);
                }

                for (int i = 0; i < checkedListBox3.CheckedItems.Count; i++)
                {
                    XmlElement xCat = XmlInfo.hyXmlDoc.CreateElement("Cate");
                    xCat.InnerText = checkedListBox3.CheckedItems[i].ToString();
                    xCates.AppendChild(xCat);
                }

                // Cates is already a child of xNode; under DOM rules appending it again moves it
                // to the end of xNode's children rather than adding a copy.
                xNode.AppendChild(xCates);


                #endregion


                #region 写入过滤条件

                // Creates Filters when absent, then empties it so the four slots below are written
                // afresh.
                XmlNode xFiltersNode = xNode.SelectSingleNode("Filters");
                if (xFiltersNode == null)
                    xFiltersNode = xNode.AppendChild(XmlInfo.hyXmlDoc.CreateElement("Filters"));
                xFiltersNode.RemoveAll();


                // A row is enabled only when its value is non-blank after trimming and both its
                // attribute and formula are chosen; otherwise 过滤器1 is passed with Valid "false"
                // and empty fields, so all four slots are always sent to UpdateFilter. The value
                // itself is passed untrimmed.
                if (cboxVal1.Text.Trim() != "" && cboxAttr1.Text != "" && cboxFormula1.Text != "")
                {
                    XmlInfo.UpdateFilter(xNode, xFiltersNode, "过滤器1", "true", cboxAttr1.Text, cboxVal1.Text, cboxFormula1.Text);
                }
                else
                {
                    XmlInfo.UpdateFilter(xNode, xFiltersNode, "过滤器1", "false", "", "", "");
                }

                if (cboxVal2.Text.Trim() != "" && cboxAttr2.Text != "" && cboxFormula2.Text != "")
                {
                    XmlInfo.UpdateFilter(xNode, xFiltersNode, "过滤器2", "true", cboxAttr2.Text, cboxVal2.Text, cboxFormula2.Text);
                }
                else
                {
                    XmlInfo.UpdateFilter(xNode, xFiltersNode, "过滤器2", "false", "", "", "");
                }

                if (cboxVal3.Text.Trim() != "" && cboxAttr3.Text != "" && cboxFormula3.Text != "")
                {
                    XmlInfo.UpdateFilter(xNode, xFiltersNode, "过滤器3", "true", cboxAttr3.Text, cboxVal3.Text, cboxFormula3.Text);
                }
                else
                {
                    XmlInfo.UpdateFilter(xNode, xFiltersNode, "过滤器3", "false", "", "", "");
                }

                if (cboxVal4.Text.Trim() != "" && cboxAttr4.Text != "" && cboxFormula4.Text != "")
                {
                    XmlInfo.UpdateFilter(xNode, xFiltersNode, "过滤器4", "true", cboxAttr4.Text, cboxVal4.Text, cboxFormula4.Text);
                }
                else
                {
                    XmlInfo.UpdateFilter(xNode, xFiltersNode, "过滤器4", "false", "", "", "");
                }



                #endregion

                this.DialogResult = DialogResult.OK;
            }
            catch (UnauthorizedAccessException)
            {
                // This catch precedes the general one because C# rejects a specific catch placed
                // after a catch of Exception; it handles that exception from any call in the try
                // block.
                MessageBox.Show("请以管理员身份运行。");
            }
            catch (Exception err)
            {
                MessageBox.Show(err.ToString());
            }
        }

        #endregion

        #region 选择类别的执行事件

        /// <summary>
        /// 根据用户点击左边的复选框，显示可以过滤的属性
        /// </summary>
        private void BindFilters()
        {
            // Called on every category change; clears and then refills all four attribute boxes
            // with the same sorted GetAttrs list.
            cboxAttr1.Items.Clear();
            cboxAttr2.Items.Clear();
            cboxAttr3.Items.Clear();
            cboxAttr4.Items.Clear();

            List<string> strAttrList = new List<string>();
            strAttrList = GetAttrs();
            foreach (string tempAttr in strAttrList)
            {
                cboxAttr1.Items.Add(tempAttr);
                cboxAttr2.Items.Add(tempAttr);
                cboxAttr3.Items.Add(tempAttr);
                cboxAttr4.Items.Add(tempAttr);
            }

        }

        /// <summary>
        /// 选择类别发生改变
        /// </summary>
        private void checkedListBox1_SelectedIndexChanged(object sender, EventArgs e)
        {

            try
            {
                // An error while rebuilding the lists is shown in a message box rather than
                // leaving the event handler.
                CheckListChange();
            }
            catch (Exception err)
            {
                MessageBox.Show(err.ToString());
            }
        }

        /// <summary>
        /// 选择类别发生改变。
        /// </summary>
        private void CheckListChange()
        {
            // Any change to the category lists discards all four filter rows, clearing attributes,
            // formulas and values, since an attribute chosen earlier may not belong to the
            // categories now checked.
            BindFilters();

            cboxAttr1.Text = "";
            cboxAttr2.Text = "";
            cboxAttr3.Text = "";
            cboxAttr4.Text = "";

            cboxFormula1.Items.Clear();
            cboxFormula2.Items.Clear();
            cboxFormula3.Items.Clear();
            cboxFormula4.Items.Clear();

            cboxFormula1.Text = "";
            cboxFormula2.Text = "";
            cboxFormula3.Text = "";
            cboxFormula4.Text = "";


            cboxVal1.Items.Clear();
            cboxVal2.Items.Clear();
            cboxVal3.Items.Clear();
            cboxVal4.Items.Clear();

            cboxVal1.Text = "";
            cboxVal2.Text = "";
            cboxVal3.Text = "";
            cboxVal4.Text = "";
        }
        #endregion


            #region hyFrmEdit 窗体关闭

        private void hyFrmEdit_FormClosing(object sender, FormClosingEventArgs e)
        {

        }
        #endregion




        /// <summary>
        /// Same reset as for the first category list.
        /// </summary>
        private void checkedListBox2_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                CheckListChange();
            }
            catch (Exception err)
            {
                MessageBox.Show(err.ToString());
            }
        }


        /// <summary>
        /// 取消
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Closes without writing; only btnOk_Click changes XmlInfo.hyXmlDoc, so edits made on
            // the form are discarded. For a modal form, Close leaves DialogResult as Cancel.
            Close();
        }

        /// <summary>
        /// Same reset as for the first category list.
        /// </summary>
        private void checkedListBox3_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                CheckListChange();
            }
            catch (Exception err)
            {
                MessageBox.Show(err.ToString());
            }
        }

        /// <summary>
        /// Rejects each typed character that IsHaveUseless flags by marking the key handled; pasted
        /// text does not pass through KeyPress, so the whole-name check in btnOk_Click is still
        /// needed.
        /// </summary>
        private void txtText_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (WinFormTools.IsHaveUseless(e.KeyChar.ToString()))
            {
                e.Handled = true;
                return;
            }
            else
            {
                e.Handled = false;
            }
        }
    }

    #endregion
}
