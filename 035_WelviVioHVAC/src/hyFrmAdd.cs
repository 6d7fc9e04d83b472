/*
 * A modal dialog that builds one new SelSet element in the shared XmlInfo.hyXmlDoc from three
 * tabs: a name and description, checked categories from three checked lists, and up to four
 * attribute filters. Checking categories rebuilds the attribute lists from the Config part of the
 * same document, picking an attribute fills that row's formula and value boxes, and changing
 * categories again clears all four rows. On OK the input is checked first, and the element is
 * appended to the document root only once it is complete.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;


namespace WelviVio.HVAC
{
    public partial class hyFrmAdd : Form
    {
        public hyFrmAdd()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Checks run in a fixed order: empty name, illegal characters, duplicate name, then at
        /// least one category. Each failure shows a message, switches to the tab holding the bad
        /// input and returns before anything is added to the document.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {

            try
            {
                // Trim is used only for this emptiness test. The untrimmed text is what gets
                // checked for duplicates and stored, so "选择集1 " is stored with its trailing space.
                if (txtText.Text.Trim() == "")
                {
                    MessageBox.Show("请输入选择集名称。", "示例提示");
                    tabControl1.SelectedIndex = 0;
                    return;
                }
                // KeyPress already blocks these characters while typing, but pasted text never
                // raises KeyPress, so the name is checked again here.
                if (WinFormTools.IsHaveUseless(txtText.Text))
                {
                    MessageBox.Show("选择集名称不可包含非法字符。", "示例提示");
                    tabControl1.SelectedIndex = 0;
                    return;
                }
                if (XmlInfo.SelNameIsExist(txtText.Text))
                {
                    MessageBox.Show("选择集名称已经存在。", "示例提示");
                    tabControl1.SelectedIndex = 0;
                    return;
                }
                if (!WinFormTools.CheckedListBoxIsCheck(this.checkedListBox1) &&
                    !WinFormTools.CheckedListBoxIsCheck(this.checkedListBox2)&&
                    !WinFormTools.CheckedListBoxIsCheck(this.checkedListBox3))
                {
                    MessageBox.Show("请选择类别", "示例提示");
                    tabControl1.SelectedIndex = 1;
                    return;
                }

                var selset = XmlInfo.hyXmlDoc.CreateElement("SelSet");
                selset.SetAttribute("Text", txtText.Text);
                selset.SetAttribute("Des", txtDes.Text);
                // A new selection set always starts with Hide true, Lock false and Select false.
                // The user cannot set these flags in this dialog.
                selset.SetAttribute("Hide", "true");
                selset.SetAttribute("Lock", "false");
                selset.SetAttribute("Select", "false");
                var cates = XmlInfo.hyXmlDoc.CreateElement("Cates");
                // CheckedItems lists items in their list order, so the Cate children follow the
                // first list's order, then the second's, then the third's.
                for (int i = 0; i < checkedListBox1.CheckedItems.Count; i++)
                {
                    var cate = XmlInfo.hyXmlDoc.CreateElement("Cate");
                    // The display label "风口，散流器" is stored under the config category name "风口",
                    // the same name GetAttrs uses to look up its attributes. Every other label is
                    // stored as shown.
                    if (checkedListBox1.CheckedItems[i].ToString() == "风口，散流器")
                    {
                        cate.InnerText = "风口";
                    }
                    else if (checkedListBox1.CheckedItems[i].ToString() == "风机盘管")
                    {
                        cate.InnerText = "机械设备";
                    }
                    else
                    {
                        cate.InnerText = checkedListBox1.CheckedItems[i].ToString();
                    }
                    cates.AppendChild(cate);
                }
                for (int i = 0; i < checkedListBox2.CheckedItems.Count; i++)
                {
                    var cate = XmlInfo.hyXmlDoc.CreateElement("Cate");
                    cate.InnerText = checkedListBox2.CheckedItems[i].ToString();
                    cates.AppendChild(cate);
                }
                for (int i = 0; i < checkedListBox3.CheckedItems.Count; i++)
                {
                    var cate = XmlInfo.hyXmlDoc.CreateElement("Cate");
                    cate.InnerText = checkedListBox3.CheckedItems[i].ToString();
                    cates.AppendChild(cate);
                }
                selset.AppendChild(cates);

                // Four filter entries are always written, named 过滤器1 to 过滤器4. A row counts as
                // enabled only when its attribute, formula and value are all non-blank. Otherwise
                // it is written as "false" with empty fields, so a row with an attribute but no
                // value is saved as disabled.
                var filters = XmlInfo.hyXmlDoc.CreateElement("Filters");

                if (cboxVal1.Text.Trim() != "" && cboxAttr1.Text != "" && cboxFormula1.Text != "")
                {
                    XmlInfo.UpdateFilter(selset, filters, "过滤器1",
                    "true", cboxAttr1.Text, cboxVal1.Text, cboxFormula1.Text);
                }
                else
                {
                    XmlInfo.UpdateFilter(selset, filters, "过滤器1",
                    "false", "", "", "");
                }

                if (cboxVal2.Text.Trim() != "" && cboxAttr2.Text != "" && cboxFormula2.Text != "")
                {
                    XmlInfo.UpdateFilter(selset, filters, "过滤器2",
                        "true", cboxAttr2.Text, cboxVal2.Text, cboxFormula2.Text);
                }
                else
                {
                    XmlInfo.UpdateFilter(selset, filters, "过滤器2",
                        "false", "", "", "");
                }
                if (cboxVal3.Text.Trim() != "" && cboxAttr3.Text != "" && cboxFormula3.Text != "")
                {
                    XmlInfo.UpdateFilter(selset, filters, "过滤器3",
                    "true", cboxAttr3.Text, cboxVal3.Text, cboxFormula3.Text);
                }
                else
                {
                    XmlInfo.UpdateFilter(selset, filters, "过滤器3",
                        "false", "", "", "");
                }
                if (cboxVal4.Text.Trim() != "" && cboxAttr4.Text != "" && cboxFormula4.Text != "")
                {
                    XmlInfo.UpdateFilter(selset, filters, "过滤器4",
                    "true", cboxAttr4.Text, cboxVal4.Text, cboxFormula4.Text);
                }
                else
                {
                    XmlInfo.UpdateFilter(selset, filters, "过滤器4",
                        "false", "", "", "");
                }

                // The new element is attached to the in-memory document only after its Cates and
                // filters are built, so a failure in an earlier step leaves the document without a
                // half-built set.
                XmlInfo.hyXmlDoc.DocumentElement.AppendChild(selset);

                // When the dialog is shown modally, setting DialogResult closes it and returns OK
                // to the caller. On an exception the form stays open.
                DialogResult = DialogResult.OK;
            }
            catch (UnauthorizedAccessException )
            {
                // Any UnauthorizedAccessException raised inside the try block is reported as a
                // request to run with administrator rights.
                MessageBox.Show("请以管理员身份运行。");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }
        /// <summary>
        /// 过滤器1的过滤方式变化
        /// </summary>
        private void cboxAttr1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Takes the first Attr node under any Config category whose text equals the chosen
            // attribute. That node is then used to fill this row's formula list. The value box is
            // cleared before GetAttrVal fills it, so values from an earlier attribute do not
            // remain.
            var nd = XmlInfo.hyXmlDoc.SelectSingleNode("SelSets/Config/Cate/Attr[text()='"
                + cboxAttr1.SelectedItem.ToString() + "']");
            WinFormTools.BindComboBox(cboxFormula1, nd);
            cboxVal1.Items.Clear();
            XmlInfo.GetAttrVal(cboxAttr1.Text, cboxVal1);
        }
        /// <summary>
        /// 过滤器2的过滤方式变化
        /// </summary>
        private void cboxAttr2_SelectedIndexChanged(object sender, EventArgs e)
        {
            var nd = XmlInfo.hyXmlDoc.SelectSingleNode("SelSets/Config/Cate/Attr[text()='"
                + cboxAttr2.SelectedItem.ToString() + "']");
            WinFormTools.BindComboBox(cboxFormula2, nd);
            cboxVal2.Items.Clear();
            XmlInfo.GetAttrVal(cboxAttr2.Text, cboxVal2);
        }
        /// <summary>
        /// 过滤器3的过滤方式变化
        /// </summary>
        private void cboxAttr3_SelectedIndexChanged(object sender, EventArgs e)
        {
            var nd = XmlInfo.hyXmlDoc.SelectSingleNode("SelSets/Config/Cate/Attr[text()='"
                + cboxAttr3.SelectedItem.ToString() + "']");
            WinFormTools.BindComboBox(cboxFormula3, nd);
            cboxVal3.Items.Clear();
            XmlInfo.GetAttrVal(cboxAttr3.Text, cboxVal3);
        }
        /// <summary>
        /// 过滤器4的过滤方式变化
        /// </summary>
        private void cboxAttr4_SelectedIndexChanged(object sender, EventArgs e)
        {
            var nd = XmlInfo.hyXmlDoc.SelectSingleNode("SelSets/Config/Cate/Attr[text()='"
                + cboxAttr4.SelectedItem.ToString() + "']");
            WinFormTools.BindComboBox(cboxFormula4, nd);
            cboxVal4.Items.Clear();
            XmlInfo.GetAttrVal(cboxAttr4.Text, cboxVal4);
        }
        /// <summary>
        /// 绑定过滤器
        /// </summary>
        private void BindFilters()
        {
            // All four attribute boxes are cleared and refilled with the same list, so each filter
            // row offers the same choices.
            cboxAttr1.Items.Clear();
            cboxAttr2.Items.Clear();
            cboxAttr3.Items.Clear();
            cboxAttr4.Items.Clear();
            var list = GetAttrs();
            foreach (var item in list)
            {
                cboxAttr1.Items.Add(item);
                cboxAttr2.Items.Add(item);
                cboxAttr3.Items.Add(item);
                cboxAttr4.Items.Add(item);
            }
        }

        /// <summary>
        /// 获取所选择集类别下的属性列表
        /// </summary>
        private List<string> GetAttrs()
        {
            // Builds the union of attribute names defined under every checked category.
            // List.Contains keeps each name only once. For example, if 墙 and 门 both define one
            // attribute, it appears once. With nothing checked the result is empty.
            List<string> list = new List<string>();

            for (int i = 0; i < checkedListBox1.Items.Count; i++)
            {
                if (checkedListBox1.GetItemChecked(i))
                {
                    // The display label is mapped to the same config category name that
                    // btnOk_Click writes into the Cate element, so the filter choices match what
                    // is stored.
                    string cateName = checkedListBox1.GetItemText(checkedListBox1.Items[i]);
                    if (cateName == "风口，散流器")
                    {
                        var nodelist = XmlInfo.hyXmlDoc.SelectNodes("SelSets/Config/Cate[@Name='风口']/Attr");
                        foreach (System.Xml.XmlNode nd in nodelist)
                        {
                            if (!list.Contains(nd.InnerText)) list.Add(nd.InnerText);
                        }
                    }
                    else if (cateName == "风机盘管")
                    {
                        var nodelist = XmlInfo.hyXmlDoc.SelectNodes("SelSets/Config/Cate[@Name='机械设备']/Attr");
                        foreach (System.Xml.XmlNode nd in nodelist)
                        {
                            if (!list.Contains(nd.InnerText)) list.Add(nd.InnerText);
                        }
                    }
                    else
                    {
                        var nodelist = XmlInfo.hyXmlDoc.SelectNodes("SelSets/Config/Cate[@Name='"
                                + cateName + "']/Attr");
                        foreach (System.Xml.XmlNode nd in nodelist)
                        {
                            if (!list.Contains(nd.InnerText)) list.Add(nd.InnerText);
                        }
                    }
                }
            }

            for (int i = 0; i < checkedListBox2.Items.Count; i++)
            {
                if (checkedListBox2.GetItemChecked(i))
                {
                    string cateName = checkedListBox2.GetItemText(checkedListBox2.Items[i]);
                    var nodelist = XmlInfo.hyXmlDoc.SelectNodes("SelSets/Config/Cate[@Name='"
                            + cateName + "']/Attr");
                    foreach (System.Xml.XmlNode nd in nodelist)
                    {
                        if (!list.Contains(nd.InnerText)) list.Add(nd.InnerText);
                    }
                }
            }

            for (int i = 0; i < checkedListBox3.Items.Count; i++)
            {
                if (checkedListBox3.GetItemChecked(i))
                {
                    string cateName = checkedListBox3.GetItemText(checkedListBox3.Items[i]);
                    var nodelist = XmlInfo.hyXmlDoc.SelectNodes("SelSets/Config/Cate[@Name='"
                            + cateName + "']/Attr");
                    foreach (System.Xml.XmlNode nd in nodelist)
                    {
                        if (!list.Contains(nd.InnerText)) list.Add(nd.InnerText);
                    }
                }
            }
            // Sorted with the default culture-aware string comparison, so the order shown in all
            // four boxes does not depend on which list a category came from.
            return list.OrderBy(s => s).ToList();
        }
        /// <summary>
        /// 窗体加载
        /// </summary>
        private void hyFrmAdd_Load(object sender, EventArgs e)
        {
            // The designer leaves every category unchecked, so BindFilters here produces empty
            // attribute lists. The rows fill only after the user checks a category.
            try
            {
                //设置选择集名称默认值
                BindDefault();
                //设置下拉列表下拉属性
                SetDropDownList();
                //绑定过滤器属性列表
                BindFilters();

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// 设置选择集名称默认值
        /// </summary>
        private void BindDefault()
        {
            // Tries 选择集1 through 选择集999 and takes the first name not yet in use. If all are taken,
            // the designer default "选择集1" remains and is rejected as a duplicate on OK unless the
            // user changes it.
            for (int i = 1; i < 1000; i++)
            {
                if (!XmlInfo.SelNameIsExist("选择集" + i))
                {
                    this.txtText.Text = "选择集" + i;
                    break;
                }
            }
        }

        /// <summary>
        /// 设置部件下拉选项属性  不可编辑
        /// </summary>
        private void SetDropDownList()
        {
            // DropDownList stops typing in the attribute and formula boxes, so their Text is
            // either an item from the list or empty. The value boxes stay editable for free input.
            this.cboxAttr1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboxAttr2.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboxAttr3.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboxAttr4.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboxFormula1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboxFormula2.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboxFormula3.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboxFormula4.DropDownStyle = ComboBoxStyle.DropDownList;
        }

        /// <summary>
        /// 类别选择集选项变化
        /// </summary>
        private void checkedListBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            CheckedListBoxChange();
        }
        /// <summary>
        /// Called by all three category lists. It rebuilds the attribute choices, then clears every
        /// formula and value box and its text, so no filter row can keep an attribute that came
        /// from a category now unchecked.
        /// </summary>
        private void CheckedListBoxChange()
        {
            BindFilters();
            this.cboxAttr1.Text = "";
            this.cboxAttr2.Text = "";
            this.cboxAttr3.Text = "";
            this.cboxAttr4.Text = "";
            this.cboxFormula1.Items.Clear();
            this.cboxFormula2.Items.Clear();
            this.cboxFormula3.Items.Clear();
            this.cboxFormula4.Items.Clear();
            this.cboxFormula1.Text = "";
            this.cboxFormula2.Text = "";
            this.cboxFormula3.Text = "";
            this.cboxFormula4.Text = "";
            this.cboxVal1.Items.Clear();
            this.cboxVal2.Items.Clear();
            this.cboxVal3.Items.Clear();
            this.cboxVal4.Items.Clear();
            this.cboxVal1.Text = "";
            this.cboxVal2.Text = "";
            this.cboxVal3.Text = "";
            this.cboxVal4.Text = "";
        }



        private void hyFrmAdd_FormClosing(object sender, FormClosingEventArgs e)
        {

        }
        /// <summary>
        /// 管道选择集选项变化
        /// </summary>
        private void checkedListBox2_SelectedIndexChanged(object sender, EventArgs e)
        {
            CheckedListBoxChange();
        }
        /// <summary>
        /// 取消按钮
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Closing a modal form this way returns DialogResult.Cancel, and nothing is added to
            // the document.
            this.Close();
        }

        /// <summary>
        /// The third category list shares the same reset as the other two.
        /// </summary>
        private void checkedListBox3_SelectedIndexChanged(object sender, EventArgs e)
        {
            CheckedListBoxChange();
        }

        private void txtText_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (WinFormTools.IsHaveUseless(e.KeyChar.ToString()))
            {
                // Setting Handled to true drops the typed character before it reaches the text
                // box. Every other character passes through unchanged.
                e.Handled = true;
            }
            else
            {
                e.Handled = false;
            }
        }
    }
}
