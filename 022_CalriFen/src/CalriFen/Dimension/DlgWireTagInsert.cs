/*
 * A modeless-style Windows Forms dialog for wire circuit tags: it lists tag families from the
 * electrical family library and offers a tag text combo box that remembers recent entries. The
 * constructor fills both lists and then restores the last session's choices from the temp data
 * file; closing the form writes them back. The text list keeps "<默认>" as its last item, and a
 * chosen or typed text moves to the front. When the mouse leaves the form, the typed text is
 * committed and focus goes either back to the form or to the Revit window.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using Autodesk.Revit.UI;
using WelviVio.Revit.Electric.Common;
using Assist;
using SolneRio.DataManager;

namespace CalriFen.Dimension
{
    internal partial class DlgWireTagInsert : Form
    {
        private DbFamily selectDbFamily = null;
        /// <summary>
        /// Mirrors the family combo box selection; null when the library yielded no families or
        /// nothing is selected.
        /// </summary>
        public DbFamily SelectDbFamily
        {
            get { return selectDbFamily; }
        }

        public DlgWireTagInsert(UIApplication ui_app)
        {
            InitializeComponent();

            // Both lists must be filled before LoadDlgData, because the saved indexes are checked
            // against their item counts.
            InitTagTypes(ui_app);
            InitTagText();

            LoadDlgData();
        }

        /// <summary>
        /// Returns the raw combo box text, which can be the "&lt;默认&gt;" placeholder rather than a
        /// real tag text.
        /// </summary>
        public string TagText
        {
            get { return cbxTag.Text; }
        }

        //获取族库标注族类型
        private void InitTagTypes(UIApplication ui_app)
        {
            cbxFamily.Items.Clear();

            FamilyLibDatabase db = null;
            try
            {
                // If the library cannot be opened, the error is shown and the family list stays
                // empty.
                db = FamilyLibDatabase.GetSqliteDB(SubjectType.Electric, ui_app.Application.VersionNumber);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return;
            }

            // The family category is reached through a three-level category path; if it is
            // missing, the list stays empty.
            DbCategory dbcat = db.CategoryTable["电气标记"]["电线标记"]["回路标记"];
            if (dbcat == null)
            {
                return;
            }

            List<DbFamily> fams = dbcat.GetAllFamilies(false);

            foreach (DbFamily fam in fams)
            {
                cbxFamily.Items.Add(fam);
            }
        }

        //初始化标注文字下拉列表值
        private void InitTagText()
        {
            cbxTag.Items.Clear();
            // This entry stays last, because every later text is inserted ahead of it.
            cbxTag.Items.Add("<默认>");
        }

        private void LoadDlgData()
        {
            System.IO.FileInfo fi = FileUtil.GetTempDataFile();

            string content = FileUtil.GetDataFromTempFile(fi.FullName, "导线回路标记", "标记样式").Trim();
            content.Trim();
            // An empty saved value means index 0; otherwise it must parse as an integer, since
            // Convert.ToInt32 throws on other text. An out-of-range index, for example 5 with two
            // families, falls back to the first family, or to -1 when there are none.
            int index = content.Length == 0 ? 0 : Convert.ToInt32(content);
            if (index < 0 || index >= cbxFamily.Items.Count)
            {
                cbxFamily.SelectedIndex = cbxFamily.Items.Count > 0 ? 0 : -1;
            }
            else
            {
                cbxFamily.SelectedIndex = index;
            }
            selectDbFamily = cbxFamily.SelectedItem as DbFamily;

            content = FileUtil.GetDataFromTempFile(fi.FullName, "导线回路标记", "标记文字").Trim();
            // Saved texts are joined by "&"; for example "A&B&" splits into A and B, and the empty
            // tail entry is dropped.
            string[] tagTexts = content.Split(new string[]{"&"},StringSplitOptions.RemoveEmptyEntries);
            foreach (string tag in tagTexts)
            {
                if (!cbxTag.Items.Contains(tag))
                {
                    // Inserting before "<默认>" keeps the saved order. The list stops at 4 items: three
                    // recent texts plus "<默认>".
                    cbxTag.Items.Insert(cbxTag.Items.Count - 1, tag);
                    if (cbxTag.Items.Count >= 4)
                    {
                        break;
                    }
                }
            }

            content = FileUtil.GetDataFromTempFile(fi.FullName, "导线回路标记", "标记项").Trim();
            content.Trim();
            index = content.Length == 0 ? 0 : Convert.ToInt32(content);
            // An out-of-range saved index selects the last item, "<默认>".
            if (index < 0 || index >= cbxTag.Items.Count)
            {
                cbxTag.SelectedIndex = cbxTag.Items.Count - 1;
            }
            else
            {
                cbxTag.SelectedIndex = index;
            }
        }

        private void SaveDlgData()
        {
            System.IO.FileInfo fi = FileUtil.GetTempDataFile();

            Dictionary<string, string> content = new Dictionary<string, string>();
            string text;
            // 标记样式索引保存
            int index = cbxFamily.SelectedIndex;
            text = index.ToString();
            content.Add("标记样式", text);

            // 标记文字保存
            text = "";
            // Saves at most the first three items, never the trailing "<默认>", each followed by
            // "&"; for example A, B, <默认> gives "A&B&".
            for (int i = 0; i < cbxTag.Items.Count - 1 && i < 3; i++)
            {
                text += cbxTag.Items[i] + "&";
            }
            text.TrimEnd(new char[]{'&'});
            content.Add("标记文字", text);

            // 标记项索引保存
            text = cbxTag.SelectedIndex.ToString();
            content.Add("标记项", text);

            FileUtil.WriteTempData(fi.FullName, "导线回路标记", ConfigData.WireTagData, content);
        }

        private void cbxTag_SelectedIndexChanged(object sender, EventArgs e)
        {
            int index = cbxTag.SelectedIndex;
            // Moves a picked middle entry to the front: with A, B, C, <默认>, picking C gives C, A,
            // B, <默认>. Index 0 and "<默认>" stay put, so the re-fired event from setting index 0
            // does nothing.
            if (index != 0 
                && index != (cbxTag.Items.Count - 1))
            {
                string text = cbxTag.SelectedItem as string;
                cbxTag.Items.RemoveAt(index);
                cbxTag.Items.Insert(0, text);
                cbxTag.SelectedIndex = 0;
            }
        }

        private void cbxTag_Leave(object sender, EventArgs e)
        {
            string text = cbxTag.Text;
            text = text.Trim();

            // Blank input is turned back into the placeholder, which is already in the list and so
            // only gets selected.
            if (text.Length == 0)
            {
                cbxTag.Text = "<默认>";
                text = cbxTag.Text;
            }

            if (cbxTag.Items.Contains(text))
            {
                cbxTag.SelectedIndex = cbxTag.Items.IndexOf(text);
                return;
            }

            if (cbxTag.Items.Count >= 4)
            {
                for (int i = 3; i < cbxTag.Items.Count-1; i++)
                {
                    cbxTag.Items.RemoveAt(i);
                }
            }
          
            // A new text goes to the front, so the newest entry is the first to be saved.
            cbxTag.Items.Insert(0, text);
            cbxTag.SelectedIndex = 0;
        }

        private void cbxTag_MouseClick(object sender, MouseEventArgs e)
        {
            // Clears the placeholder so the user types into an empty box.
            if (cbxTag.Text == "<默认>")
            {
                cbxTag.Text = "";
            }
        }

        private void cbxTag_Enter(object sender, EventArgs e)
        {
            if (cbxTag.Text == "<默认>")
            {
                cbxTag.Text = "";
            }
        }

        private void DlgWireTagInsert_FormClosed(object sender, FormClosedEventArgs e)
        {
            SaveDlgData();
        }

        private void DlgWireTagInsert_MouseLeave(object sender, EventArgs e)
        {
            cbxTag_Leave(sender, e);
            // The cursor's screen position is mapped into client coordinates to tell whether the
            // mouse really left the form or only passed over a child control.
            if (!this.ClientRectangle.Contains(this.PointToClient(Cursor.Position)))
            {
                WindowHelper.SendMessageToWndRevit();
            }
            else
            {
                this.Focus();
            }
        }

        private void cbxFamily_SelectedIndexChanged(object sender, EventArgs e)
        {
            selectDbFamily = cbxFamily.SelectedItem as DbFamily;
        }

        private void DlgWireTagInsert_Load(object sender, EventArgs e)
        {
            this.Icon = WelviVio.LIB.Resources.WelviVioIcon;
        }

    }
}
