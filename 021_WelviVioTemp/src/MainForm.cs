/*
 * Runs the hydraulic calculation window for a pipe system handed in by the caller. The caller
 * builds the form with a UIDocument and then calls Attach with an HYPipeSystem. From then on, each
 * menu command calls m_view.UpdateData(true), runs an operation on the shared HYPipeSystemDocument
 * (open, save, design, check, path views, export or write-back) and reports the result in a
 * message box and through ShowMessage. The document's Modified flag links the commands: design,
 * check and edits set it, a successful AssignBack clears it, and closing while it is set asks
 * whether to write results back. hasChecked makes a design that follows a check ask for
 * confirmation first.
 */
using WelviVio.Revit;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using WelviVio.LIB;

namespace WelviVio.Temp
{
    public class MainForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// InitializeComponent never assigns this, so it stays null and Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components= null;

        private System.Windows.Forms.MenuStrip mainMenu;
        private System.Windows.Forms.StatusStrip statusStrip;
        private ToolStripContainer toolStripContainer1;
        private HYPipeSystemView m_view;
        private ToolStripStatusLabel toolStripStatusLabel;
        /// <summary>
        /// Holds the last message shown to the user. Each command overwrites it with its own text
        /// or with the ErrorString of the document, view or updater.
        /// </summary>
        private String ErrorString = "";
        /// <summary>
        /// Status-label icons for ShowMessage: errorImg goes with failures and succeedImg with
        /// successes.
        /// </summary>
        System.Drawing.Bitmap errorImg = WelviVio.LIB.Resources.error16;
        System.Drawing.Bitmap succeedImg = WelviVio.LIB.Resources.successface16;
        System.Drawing.Bitmap waitingImg = WelviVio.LIB.Resources.waitingface16;
        /// <summary>
        /// Flashes elements in the Revit view. Only the UIDocument constructor creates it, so it is
        /// null when the parameterless constructor is used; OnClosed and the highlight handlers
        /// check for that.
        /// </summary>
        private WelviVio.Revit.HYTwinkle hyTwinkle;
        /// <summary>
        /// Set true by a successful check and false by a successful design. StripItemOnClick_Design
        /// reads it to warn that a new design replaces the diameters set during checking.
        /// </summary>
        bool hasChecked =false;

        /// <summary>
        /// Data shared by the view and every command; only the UIDocument constructor creates it.
        /// </summary>
        HYPipeSystemDocument m_document;
        UIDocument m_uiDocument;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Places the menu at the top (24 px high) and the status strip at the bottom (22 px). The
        /// view fills the container's 776 by 402 content panel. Load is the only event wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainMenu = new System.Windows.Forms.MenuStrip();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.m_view = new HYPipeSystemView();
            this.statusStrip.SuspendLayout();
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainMenu
            // 
            this.mainMenu.Location = new System.Drawing.Point(0, 0);
            this.mainMenu.Name = "mainMenu";
            this.mainMenu.Size = new System.Drawing.Size(776, 24);
            this.mainMenu.TabIndex = 1;
            this.mainMenu.Text = "mainMenu";
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel});
            this.statusStrip.Location = new System.Drawing.Point(0, 451);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size(776, 22);
            this.statusStrip.TabIndex = 3;
            this.statusStrip.Text = "statusStrip";
            // 
            // toolStripStatusLabel
            // 
            this.toolStripStatusLabel.Name = "toolStripStatusLabel";
            this.toolStripStatusLabel.Size = new System.Drawing.Size(131, 17);
            this.toolStripStatusLabel.Text = "toolStripStatusLabel1";
            this.toolStripStatusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolStripStatusLabel.ToolTipText = "提示信息";
            // 
            // toolStripContainer1
            // 
            this.toolStripContainer1.ContentPanel.Controls.Add(this.m_view);
            this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(776, 402);
            this.toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripContainer1.Location = new System.Drawing.Point(0, 24);
            this.toolStripContainer1.Name = "toolStripContainer1";
            this.toolStripContainer1.Size = new System.Drawing.Size(776, 427);
            this.toolStripContainer1.TabIndex = 4;
            this.toolStripContainer1.Text = "toolStripContainer1";
            // 
            // m_view
            // 
            this.m_view.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_view.Location = new System.Drawing.Point(0, 0);
            this.m_view.Name = "m_view";
            this.m_view.Size = new System.Drawing.Size(776, 402);
            this.m_view.TabIndex = 0;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(776, 473);
            this.Controls.Add(this.toolStripContainer1);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.mainMenu);
            this.MainMenuStrip = this.mainMenu;
            this.MinimizeBox = false;
            this.Name = "MainForm";
            this.Text = "鸿业空调水管水力计算";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Sets the icon and clears the label's designer placeholder text. It then passes the form,
        /// the menu and the container to MenuStripHelper.Init.
        /// </summary>
        public MainForm()
        {
            InitializeComponent();
            this.Icon = LIB.Resources.WelviVioIcon;
            toolStripStatusLabel.Text = "";
            MenuStripHelper.Init(this, mainMenu, this.toolStripContainer1);
        }

        /// <summary>
        /// The UIDocument is needed before hyTwinkle.View can be set to its active view.
        /// Subscribing to the two view events here routes highlight requests raised by m_view to
        /// the flashing helper.
        /// </summary>
        public MainForm(UIDocument uiDocument): this()
        {
            RevitUIDocument = uiDocument;
            m_document = new HYPipeSystemDocument();
            hyTwinkle = new HYTwinkle();
            hyTwinkle.View = RevitUIDocument.ActiveView;

            m_view.HighLightElement += OnHighLightElement;
            m_view.HighLightBranch += OnHighLightBranch;
        }

        /// <summary>
        /// 文档
        /// </summary>
        public UIDocument RevitUIDocument
        {
            get { return m_uiDocument; }
            set { m_uiDocument = value; }
        }

        /// <summary>
        /// Call this after construction. It replaces the document's pipe system, rebinds the view
        /// to the document and reports success in the status bar.
        /// </summary>
        public void Attach(HYPipeSystem pipeSystem)
        {
            m_document.PipeSystem = pipeSystem;
            m_view.Attach(m_document);
            ErrorString = "读取数据成功!";
            ShowMessage(ErrorString, succeedImg);
        }

        private void MainForm_Load(System.Object sender, System.EventArgs e)
        {
            // Centres the window over its owner when it is first shown.
            CenterToParent();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // When the form runs under ShowDialog, setting DialogResult ends the dialog, so
            // minimizing closes the window and returns Abort to the caller.
            if (WindowState == FormWindowState.Minimized)
            {
                this.DialogResult = DialogResult.Abort;
            }
        }

        protected override void OnClosing(CancelEventArgs e)
        {           
            //如果数据有修改，提示是否需要赋回图面,防止用户误关闭
            if (m_document != null  && m_document.Modified)
            {
                DialogResult d = MessageBox.Show("数据有修改，要赋回图面么？", WelviVio.LIB.Resources.MessageBoxTitle, MessageBoxButtons.YesNoCancel);
                // Yes writes back through AssignBack, and the form then closes whatever the
                // write-back result. No closes without writing. Cancel sets e.Cancel so the form
                // stays open.
                switch (d)
                {
                    case DialogResult.No: break;

                    case DialogResult.Yes:
                        {
                            AssignBack();
                            break;
                        }

                    case DialogResult.Cancel:
                        {
                            e.Cancel = true;
                            break;
                        }
                } //switch               
            }
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            // hyTwinkle is null when the parameterless constructor was used.
            if( null != hyTwinkle)
	            hyTwinkle.Dispose();
        }

        /// <summary>
        /// All status reports go through here; the label shows one message and one icon at a time,
        /// replacing the previous pair.
        /// </summary>
        public void ShowMessage(String message,Image img)
        {
            this.toolStripStatusLabel.Text = message;
            this.toolStripStatusLabel.Image = img;
        }

        /// <summary>
        /// 打开计算书文件
        /// </summary>
        private void StripItemOnClick_Open(System.Object sender, System.EventArgs e)
        {
            // OnOpenFile reports its own success, and the view is rebound to the document only
            // when it succeeds.
            bool bSucceed = m_document.OnOpenFile();

            if (bSucceed)
            {
                m_view.Attach(m_document);
            }
            else
            {
                ErrorString = m_document.ErrorString;
                MessageBox.Show(ErrorString, WelviVio.LIB.Resources.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                ShowMessage(ErrorString, errorImg);
            }
        }

        /// <summary>
        /// 保存计算书到当前文件名
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void StripItemOnClick_Save(System.Object sender, System.EventArgs e)
        {
            //设置默认路径为项目文件所在目录
            string path = RevitUIDocument.Document.PathName;
            // PathName is empty for a project that has never been saved, and m_document.Path then
            // keeps its earlier value. For a saved project such as folder\model.rvt, the default
            // folder becomes folder.
            if (!string.IsNullOrEmpty(path))
                m_document.Path = Path.GetDirectoryName(path);
            
            // Both branches read m_document.ErrorString, so the document supplies the success text
            // as well as the failure text.
            bool bSucceed = m_document.OnSaveFile();
            if (bSucceed)
            {
                ErrorString = m_document.ErrorString;
                ShowMessage(ErrorString, succeedImg);
            }
            else
            {
                ErrorString = m_document.ErrorString;
                MessageBox.Show(ErrorString, WelviVio.LIB.Resources.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                ShowMessage(ErrorString, errorImg);
            }
        }

        /// <summary>
        /// 保存到指定名称的文件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void StripItemOnClick_SaveAs(System.Object sender, System.EventArgs e)
        {
            //设置默认路径为项目文件所在目录
            string path =  RevitUIDocument.Document.PathName;
            // Uses the same default-folder rule as Save.
            if (!string.IsNullOrEmpty(path))
                m_document.Path = Path.GetDirectoryName(path);

            bool bSucceed = m_document.OnSaveAs();
            if (bSucceed)
            {
                ErrorString = m_document.ErrorString;
                ShowMessage(ErrorString, succeedImg);
            }
            else
            {
                ErrorString = m_document.ErrorString;
                MessageBox.Show(ErrorString, WelviVio.LIB.Resources.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                ShowMessage(ErrorString, errorImg);
            }            
        }

        /// <summary>
        /// 退出程序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void StripItemOnClick_Exit(System.Object sender, System.EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// 从图面拾取
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void StripItemOnClick_Pick(System.Object sender, System.EventArgs e)
        {
            // Under ShowDialog this ends the dialog with OK, returning control to the caller for
            // the pick.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// 参数设置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void StripItemOnClick_Parameters(System.Object sender, System.EventArgs e)
        {
            // The dialog receives m_document.Option, and its result is not inspected here.
            OptionForm optionForm = new OptionForm();
            optionForm.SetOption(m_document.Option);
            optionForm.ShowDialog();
        }

        /// <summary>
        /// 管径规格修订
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void StripItemOnClick_Specification (System.Object sender, System.EventArgs e)
        {
            // The dialog works on the document's specification table; the view reloads its
            // specification data only when the dialog returns OK.
            PipeSpecificationForm specForm = new PipeSpecificationForm(m_document.Specifications);
            if (DialogResult.OK != specForm.ShowDialog())
                return;

            m_view.InitSpecificationData();
        }

        private void StripItemOnClick_Modify(System.Object sender, System.EventArgs e)
        {
            // Stops the command when no document or pipe system has been attached yet.
            if (null == m_document || null == m_document.PipeSystem)
                return;

            m_view.UpdateData(true);
            var listSelectedRow = m_view.GetSelectRows();
            if (listSelectedRow.Count == 0)
            {
                MessageBox.Show("请先选择要修改的数据行，可多选");
                return;
            }

            // Only the first selected row seeds the dialog's starting values, and the title shows
            // how many rows are selected.
            var objSelected = listSelectedRow[0].MEPObject;
            PipeModifyForm pipeModifyForm = new PipeModifyForm(objSelected, m_document);
            pipeModifyForm.Text = string.Format("共选中{0}根水管", listSelectedRow.Count);
            if (DialogResult.OK != pipeModifyForm.ShowDialog())
                return;

            // The chosen values go to every selected row. For example, with three rows and only
            // flow ticked, all three get the same Flow and keep their own Section.
            foreach (var row in listSelectedRow)
            {
                if (pipeModifyForm.ModifyFlow)
                {
                    row.MEPObject.Flow = pipeModifyForm.Flow;
                }
                if (pipeModifyForm.ModifySpec)
                {
                    row.MEPObject.Section = pipeModifyForm.Spec;
                }
                // Refresh redraws each row after its object has changed.
                row.Refresh();
            }
            // Modified accumulates. Pressing OK with neither flow nor spec ticked leaves it as an
            // earlier calculation set it.
            m_document.Modified =( m_document.Modified || pipeModifyForm.ModifyFlow || pipeModifyForm.ModifySpec );
        }

        /// <summary>
        /// 设计计算
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void StripItemOnClick_Design(System.Object sender, System.EventArgs e)
        {
            m_view.UpdateData(true);

            // Design recalculates diameters, so after a check the user must confirm. Any answer
            // other than Yes stops before the document is touched.
            if (hasChecked)
            {
                DialogResult result = MessageBox.Show("再次设计计算会重新计算管径，校核计算设定的管径将被复原！\n确定要设计计算么？",
WelviVio.LIB.Resources.MessageBoxTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk);
                if (result != DialogResult.Yes)
                    return;
            }

            bool bSuceed = m_document.OnDesign();
            if (bSuceed)
            {
                // Clearing hasChecked lets the next design run without the prompt. Setting
                // Modified makes closing ask about write-back.
                hasChecked = false;
                m_view.UpdateData(false);
                ErrorString = "设计计算成功! \n 笑脸表示计算结果符合管径规格控制数据范围\n红脸表示计算结果超出控制范围。";
                MessageBox.Show(ErrorString, WelviVio.LIB.Resources.MessageBoxTitle);
                ShowMessage(ErrorString, succeedImg);
                m_document.Modified = true;
            }
            else
            {
                ErrorString = m_document.ErrorString;
                MessageBox.Show(ErrorString, WelviVio.LIB.Resources.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                ShowMessage(ErrorString, errorImg);
            } 
        }

        /// <summary>
        /// 校核计算
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void StripItemOnClick_Check(System.Object sender, System.EventArgs e)
        {
            m_view.UpdateData(true);

            // Check keeps the current diameters; on success it sets hasChecked, so a later design
            // asks for confirmation.
            bool bSuceed = m_document.OnCheck();
            if (bSuceed)
            {
                hasChecked = true;
                m_view.UpdateData(false);
                ErrorString = "校核计算成功! \n 笑脸表示计算结果符合管径规格控制数据范围\n红脸表示计算结果超出控制范围。";
                MessageBox.Show(ErrorString, WelviVio.LIB.Resources.MessageBoxTitle);
                ShowMessage(ErrorString, succeedImg);
                m_document.Modified = true;
            }
            else
            {
                ErrorString = m_document.ErrorString;
                MessageBox.Show(ErrorString, WelviVio.LIB.Resources.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                ShowMessage(ErrorString, errorImg);
            }             
        }

        /// <summary>
        /// 查看最长路径
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void StripItemOnClick_ViewLongest(System.Object sender, System.EventArgs e)
        {
            m_view.UpdateData(true);
            string strMessage = string.Empty;
            // On success the view supplies the message. On failure the text comes from
            // m_document.ErrorString rather than strMessage; the worst-loop and most-unbalanced
            // commands follow the same pattern.
            if ( m_view.ShowLongetBranch(out strMessage) )
            {
                this.ErrorString = strMessage;
                ShowMessage(strMessage,succeedImg);
            }
            else
            {
                ErrorString = m_document.ErrorString;
                MessageBox.Show(ErrorString, WelviVio.LIB.Resources.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                ShowMessage(ErrorString, errorImg);
            }            
        }

        /// <summary>
        /// 查看最不利环路
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void StripItemOnClick_ViewWorst(System.Object sender, System.EventArgs e)
        {
            m_view.UpdateData(true);
            string strMessage = string.Empty;
            if (m_view.ShowMaxResistanceBranch(out strMessage))
            {
                this.ErrorString = strMessage;
                ShowMessage(strMessage, succeedImg);
            }
            else
            {
                ErrorString = m_document.ErrorString;
                MessageBox.Show(ErrorString, WelviVio.LIB.Resources.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                ShowMessage(ErrorString, errorImg);
            }
        }

        /// <summary>
        /// 查看最不平衡支路
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void StripItemOnClick_ViewMostUnbalanced(System.Object sender, System.EventArgs e)
        {
            m_view.UpdateData(true);
            string strMessage = string.Empty;
            if (m_view.ShowMostUnbalanceBranch(out strMessage))
            {
                this.ErrorString = strMessage;
                ShowMessage(strMessage, succeedImg);
            }
            else
            {
                ErrorString = m_document.ErrorString;
                MessageBox.Show(ErrorString, WelviVio.LIB.Resources.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                ShowMessage(ErrorString, errorImg);
            }
        }

        /// <summary>
        /// 查看回到起点
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void StripItemOnClick_ViewAll(System.Object sender, System.EventArgs e)
        {
            m_view.UpdateData(true);
            // Success puts nothing in the status bar; only failures are reported.
            if (!m_view.ShowAllStraight())
            {
                ErrorString = m_document.ErrorString;
                MessageBox.Show(ErrorString, WelviVio.LIB.Resources.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                ShowMessage(ErrorString, errorImg);
            }
        }

        /// <summary>
        /// 导出计算书
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void StripItemOnClick_Excel(System.Object sender, System.EventArgs e)
        {
            m_view.UpdateData(true);
            // The try also covers creating and showing the progress dialog, so an exception raised
            // during export is shown as a warning instead of leaving the menu handler.
            try
            {
                ExcelProgressBar pgb = new ExcelProgressBar(m_document);
                pgb.ShowDialog();
                ErrorString = m_document.ErrorString;

                // pgb.Succeed decides the outcome, and the message is read from the document in
                // both branches.
                if (pgb.Succeed)
                {
                    ShowMessage(ErrorString, succeedImg);
                }
                else
                {
                    ErrorString = m_document.ErrorString;
                    MessageBox.Show(ErrorString, WelviVio.LIB.Resources.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    ShowMessage(ErrorString, errorImg);     
                }
            }
            catch (Exception ex)
            {
                ErrorString = ex.Message;
                MessageBox.Show(ErrorString, WelviVio.LIB.Resources.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                ShowMessage(ErrorString, errorImg);                  
            }
        }

        private void AssignBack()
        {
            m_view.UpdateData(true);
            // Modified serves as the "calculated or edited" flag, so write-back is refused until a
            // design, check or edit has set it.
            if (null == m_document || false == m_document.Modified)
            {
                ErrorString = "还没进行计算，计算以后才能赋回图面。";
                MessageBox.Show(ErrorString, WelviVio.LIB.Resources.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                ShowMessage(ErrorString, errorImg);
                return;
            }

            // The updater receives the calculated data and the Revit document; its Update result
            // and ErrorString drive the report.
            RevitPipeSystemUpdate update = new RevitPipeSystemUpdate(m_document,RevitUIDocument.Document);

            bool bSuceed = update.Update();
            if (bSuceed)
            {
                // Clearing Modified after a successful write-back stops OnClosing from asking
                // again. A failed write-back leaves the flag set.
                m_document.Modified = false;
                ErrorString = update.ErrorString;
                MessageBox.Show(ErrorString, WelviVio.LIB.Resources.MessageBoxTitle, MessageBoxButtons.OK);
                ShowMessage(ErrorString, succeedImg);
            }
            else
            {
                ErrorString = update.ErrorString;
                MessageBox.Show(ErrorString, WelviVio.LIB.Resources.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                ShowMessage(ErrorString, errorImg);                  
            }            
        }

        /// <summary>
        /// 赋回图面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void StripItemOnClick_AssignBack(System.Object sender, System.EventArgs e)
        {
            AssignBack();
        }

        #region 闪烁

        private void StopTwinkle()
        {
            hyTwinkle.Stop();
        }

        #endregion

        /// <summary>
        /// Restarts the flash on a single element. The previous flash is stopped, and the integer
        /// id from the event is wrapped in an ElementId that becomes the only id before Start.
        /// </summary>
        private void OnHighLightElement(Object sender, ElementEventArgs e)
        {
            if (null == hyTwinkle)
                return;

            hyTwinkle.Stop();
            ElementId id = new ElementId( e.ElementId);
            List<ElementId> listId = new List<ElementId>();
            listId.Add(id);
            hyTwinkle.Ids = listId;

            hyTwinkle.Start();
        }

        private void OnHighLightBranch(Object sender, BranchEventArgs e)
        {
            if (null == hyTwinkle)
                return;

            hyTwinkle.Stop();

            var branch = e.Branch;
        }
    }
}
