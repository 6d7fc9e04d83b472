/*
 * A modal picker for duct or pipe accessory families. It shows a caller-supplied family tree on
 * the left and a thumbnail list of the tree's DbFamily nodes on the right, and keeps the two
 * selections in step by matching node text against item text. The constructor hides one of two
 * stacked buttons according to the chooser mode. That choice then decides which saved family name
 * is preselected. Confirming in placement mode saves the choice and creates a FamilySymbol in
 * `fs`. Confirming in choose mode returns only the node text in `strFamilyName`.
 */
using System;
using System.Collections.Generic;

using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Autodesk.Revit.DB;

using WelviVio.DataModel;
using WelviVio.LIB;
using SolneRio.DataManager;

namespace WelviVio.HVAC
{
	public class DuctAccessoryForm : Form
	{
		private IContainer components;
		private Button btnOk;
		private Button btnCancel;
		private ListView lsvDetail;
		private ImageList imgLarge;
		private ImageList imgSmall;
		private SplitContainer splitContainer1;
		private Button btnChoose;

		/// <summary>
		/// Set only after a successful placement confirm; the caller reads it once the dialog
		/// returns OK.
		/// </summary>
		public FamilySymbol fs;
		private Document doc;
		private TreeView treeView;
		/// <summary>
		/// The tree node currently painted as highlighted, so the next selection can reset its
		/// colours.
		/// </summary>
		private TreeNode tnSelected;
		private HVACDataReader hvacDR;
		private List<TreeNode> allTreeNodes = new List<TreeNode>();
		private HVACUserSetting userSetting = new HVACUserSetting();
		private string accessoryType = "duct";
		/// <summary>
		/// Holds the chosen node text when the form runs in choose mode; the caller reads it after
		/// OK.
		/// </summary>
		public string strFamilyName = "";

		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new Container();
			this.btnOk = new Button();
			this.btnCancel = new Button();
			this.lsvDetail = new ListView();
			this.imgLarge = new ImageList(this.components);
			this.imgSmall = new ImageList(this.components);
			this.splitContainer1 = new SplitContainer();
			this.btnChoose = new Button();
			((ISupportInitialize)(this.splitContainer1)).BeginInit();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnOk
			// 
			this.btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnOk.Location = new System.Drawing.Point(428, 408);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new Size(75, 23);
			this.btnOk.TabIndex = 2;
			this.btnOk.Text = "布置";
			this.btnOk.UseVisualStyleBackColor = true;
			this.btnOk.Click += new EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(517, 408);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(75, 23);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "取消";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
			// 
			// lsvDetail
			// 
			this.lsvDetail.Dock = DockStyle.Fill;
			this.lsvDetail.HideSelection = false;
			this.lsvDetail.LargeImageList = this.imgLarge;
			this.lsvDetail.Location = new System.Drawing.Point(0, 0);
			this.lsvDetail.Name = "lsvDetail";
			this.lsvDetail.Size = new Size(421, 387);
			this.lsvDetail.SmallImageList = this.imgSmall;
			this.lsvDetail.TabIndex = 3;
			this.lsvDetail.UseCompatibleStateImageBehavior = false;
			this.lsvDetail.SelectedIndexChanged += new EventHandler(this.lsvDetail_SelectedIndexChanged);
			this.lsvDetail.MouseDoubleClick += new MouseEventHandler(this.lsvDetail_MouseDoubleClick);
			// 
			// imgLarge
			// 
			this.imgLarge.ColorDepth = ColorDepth.Depth8Bit;
			this.imgLarge.ImageSize = new Size(90, 90);
			this.imgLarge.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// imgSmall
			// 
			this.imgSmall.ColorDepth = ColorDepth.Depth8Bit;
			this.imgSmall.ImageSize = new Size(45, 45);
			this.imgSmall.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// splitContainer1
			// 
			this.splitContainer1.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom)
				| AnchorStyles.Left)
				| AnchorStyles.Right;
			this.splitContainer1.Location = new System.Drawing.Point(9, 9);
			this.splitContainer1.Name = "splitContainer1";
			this.splitContainer1.Panel2.Controls.Add(this.lsvDetail);
			this.splitContainer1.Size = new Size(598, 387);
			this.splitContainer1.SplitterDistance = 173;
			this.splitContainer1.TabIndex = 4;
			// 
			// btnChoose
			// 
			this.btnChoose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnChoose.Location = new System.Drawing.Point(428, 408);
			this.btnChoose.Name = "btnChoose";
			this.btnChoose.Size = new Size(75, 23);
			this.btnChoose.TabIndex = 5;
			this.btnChoose.Text = "确定";
			this.btnChoose.UseVisualStyleBackColor = true;
			this.btnChoose.Click += new EventHandler(this.btnChoose_Click);
			// 
			// DuctAccessoryForm
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleDimensions = new SizeF(6F, 12F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(617, 445);
			this.Controls.Add(this.btnChoose);
			this.Controls.Add(this.splitContainer1);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Name = "DuctAccessoryForm";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "风管阀件";
			this.Load += new EventHandler(this.DuctAccessoryForm_Load);
			this.splitContainer1.Panel2.ResumeLayout(false);
			((ISupportInitialize)(this.splitContainer1)).EndInit();
			this.splitContainer1.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		public DuctAccessoryForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The tree control is reparented into the left panel, so the caller's control now lives
		/// inside this form. AcceptButton must be assigned before initFamilyTypeCB runs, because
		/// that method compares AcceptButton to btnChoose to pick which saved name to preselect.
		/// </summary>
		public DuctAccessoryForm(TreeView treeView, Document doc, string accessoryType, string chooseType)
		{
			InitializeComponent();

			// 设置窗口图标
			this.Icon = Resources.WelviVioIcon;

			this.doc = doc;
			hvacDR = new HVACDataReader(this.doc);
			this.accessoryType = accessoryType;

			this.treeView = treeView;
			splitContainer1.Panel1.Controls.Add(this.treeView);

			initTreeView();
			initlsvDetail();

			// btnOk and btnChoose share one location, so hiding one leaves exactly one confirm
			// button in that spot.
			if(chooseType == "ConnectionSetting")
			{
				btnOk.Hide();
				this.AcceptButton = btnChoose;
			}
			else
			{
				btnChoose.Hide();
				this.AcceptButton = btnOk;
			}

			initFamilyTypeCB();

			if(accessoryType == "duct")
				this.Text = "风管阀件";
			else if(accessoryType == "pipe")
				this.Text = "水管阀件";
			else if(accessoryType == "PipeAccessories")
				this.Text = "管道附件";
		}

		private void initTreeView()
		{
			this.treeView.Dock = DockStyle.Fill;
			this.treeView.FullRowSelect = true;
			this.treeView.AfterSelect += this.treeView_AfterSelect;
			this.treeView.BeforeSelect += this.treeView_BeforeSelect;
			this.treeView.NodeMouseDoubleClick += this.treeView_NodeMouseDoubleClick;
		}

		/// <summary>
		/// Each node whose Tag is a DbFamily becomes a list item, and its image is keyed by the
		/// family name. ImageKey later resolves the thumbnail by that same name.
		/// </summary>
		private void initlsvDetail()
		{
			foreach(TreeNode tn in treeView.Nodes)
			{
				allTreeNodes.AddRange(TreeViewTools.GetAllChildNode(tn));
			}
			foreach(TreeNode item in allTreeNodes)
			{
				if(item.Tag is DbFamily)
				{
					var temp = item.Tag as DbFamily;
					this.lsvDetail.LargeImageList.Images.Add(temp.Name, temp.Image);
					var lvi = new ListViewItem();
					lvi.Text = temp.Name;
					lvi.Tag = temp;
					lvi.ImageKey = temp.Name;
					this.lsvDetail.Items.Add(lvi);
				}
			}
		}

		/// <summary>
		/// In choose mode it preselects the DefaultValve from the coil settings; otherwise it uses
		/// the name saved for the accessory type. If no node matches, it falls back to GetFirstNode
		/// of the first root node. Setting SelectedNode raises AfterSelect, which selects the
		/// matching list item.
		/// </summary>
		private void initFamilyTypeCB()
		{
			string familyName = "";
			if(("duct" == this.accessoryType))
			{
				familyName = userSetting.GetAccessoryText();
			}
			else if("pipe" == this.accessoryType)
			{
				familyName = userSetting.GetPipeAccessoryText();
			}
			else if("PipeAccessories" == this.accessoryType)
			{
				familyName = userSetting.GetWaterPipeAccessoryText();
			}
			string pipeValve = "";
			var setData = userSetting.GetEquipmentCoilSetText();
			pipeValve = setData.DefaultValve;
			if(this.AcceptButton == this.btnChoose)
				this.tnSelected = TreeViewTools.GetSelectedNode(this.treeView, pipeValve);
			else
				this.tnSelected = TreeViewTools.GetSelectedNode(this.treeView, familyName);
			if((tnSelected != null))
			{
				this.treeView.SelectedNode = this.tnSelected;
				return;
			}
			else
			{
				if(((this.treeView.Nodes != null)
				    && (this.treeView.Nodes.Count > 0)))
				{
					TreeNode treeNode = this.treeView.Nodes[0];
					this.tnSelected = TreeViewTools.GetFirstNode(treeNode);
					this.treeView.SelectedNode = this.tnSelected;
				}
			}
		}
		
		/// <summary>
		/// Only leaf nodes confirm on double-click; double-clicking a group node does nothing here.
		/// </summary>
		protected void treeView_NodeMouseDoubleClick(System.Object sender, System.Windows.Forms.TreeNodeMouseClickEventArgs e)
		{
			if(((e.Node.Nodes == null) || (e.Node.Nodes.Count < 1)))
			{
				this.treeView.SelectedNode = e.Node;
				if((this.btnOk.Visible))
				{
					this.btnOk_Click(null, null);
				}
				else
				{
					this.btnChoose_Click(null, null);
				}
			}
		}

		void btnCancel_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
		}

		void DuctAccessoryForm_Load(object sender, EventArgs e)
		{

		}

		/// <summary>
		/// Clears the custom highlight on the previously selected node before the tree moves its
		/// selection.
		/// </summary>
		protected void treeView_BeforeSelect(System.Object sender, System.Windows.Forms.TreeViewCancelEventArgs e)
		{
			if(this.tnSelected != null)
			{
				this.tnSelected.BackColor = System.Drawing.Color.White;
				this.tnSelected.ForeColor = System.Drawing.Color.Black;
			}
		}

		/// <summary>
		/// Group nodes are ignored. For a leaf, every list item whose text equals the node text is
		/// selected and all others are deselected, so duplicate names select several items.
		/// </summary>
		protected void treeView_AfterSelect(System.Object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			if(((e.Node.Nodes == null) || (e.Node.Nodes.Count < 1)))
			{
				foreach(ListViewItem item in this.lsvDetail.Items)
				{
					if((item.Text == e.Node.Text))
					{
						item.Selected = true;
						continue;
					}
					else
					{
						item.Selected = false;
						continue;
					}
				}
			}
		}

		/// <summary>
		/// This also fires on deselection; then no item is selected and nothing changes. Only the
		/// first selected item is used. The old node's colours are reset, the tree selection moves
		/// by text, and the new node is painted DodgerBlue and white so it stays visible while the
		/// list has focus.
		/// </summary>
		void lsvDetail_SelectedIndexChanged(object sender, EventArgs e)
		{
			foreach(ListViewItem item in this.lsvDetail.Items)
			{
				if(item.Selected)
				{
					if((this.treeView.SelectedNode != null))
					{
						this.tnSelected = this.treeView.SelectedNode;
						this.tnSelected.BackColor = System.Drawing.Color.White;
						this.tnSelected.ForeColor = System.Drawing.Color.Black;
					}
					this.treeView.SelectedNode = TreeViewTools.GetSelectedNode(this.treeView, item.Text);
					this.tnSelected = this.treeView.SelectedNode;
					this.tnSelected.BackColor = System.Drawing.Color.DodgerBlue;
					this.tnSelected.ForeColor = System.Drawing.Color.White;
					item.EnsureVisible();
					break;
				}
			}
		}
		/// <summary>
		/// Routes to whichever confirm button is visible, so double-clicking acts like pressing it.
		/// </summary>
		void lsvDetail_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			if((this.btnOk.Visible))
			{
				this.btnOk_Click(null, null);
			}
			else
			{
				this.btnChoose_Click(null, null);
			}
		}

		/// <summary>
		/// A null selection or a node with children is rejected. The setting is written before the
		/// family loads, so the name is saved even if loading then fails.
		/// </summary>
		void btnOk_Click(object sender, EventArgs e)
		{
			if(((this.treeView.SelectedNode == null)
			    || ((this.treeView.SelectedNode.Nodes != null)
			        && (this.treeView.SelectedNode.Nodes.Count >= 1))))
			{
				MessageBox.Show("请选择阀件");
				return;
			}
			else
			{
				try
				{
					this.UserSettingWrite();
					FamilyLoad();
					// Setting DialogResult closes the modal dialog and returns OK to the caller.
					this.DialogResult = DialogResult.OK;
				}
				catch(Exception ex)
				{
					MessageBox.Show(ex.Message,
					                "系统提示",
					                MessageBoxButtons.OK,
					                MessageBoxIcon.Error);
				}
			}
		}

		/// <summary>
		/// Applies the same leaf check as btnOk_Click, but it neither loads a family nor saves a
		/// setting.
		/// </summary>
		void btnChoose_Click(object sender, EventArgs e)
		{
			if(((this.treeView.SelectedNode == null)
			    || ((this.treeView.SelectedNode.Nodes != null)
			        && (this.treeView.SelectedNode.Nodes.Count >= 1))))
			{
				MessageBox.Show("请选择阀件");
				return;
			}
			else
			{
				this.strFamilyName = this.treeView.SelectedNode.Text;
				this.DialogResult = DialogResult.OK;
			}
		}

		/// <summary>
		/// When no family symbol is found, or it does not load, this throws, and btnOk_Click shows
		/// the message and keeps the dialog open.
		/// </summary>
		private void FamilyLoad()
		{
			var tag = this.treeView.SelectedNode.Tag as DbFamily;
			var dbFs = hvacDR.GetFirstFamilySymbol(tag);
			if (dbFs != null)
			{
				fs = dbFs.Create(this.doc);
				
				if(fs == null)
					throw new Exception("加载族失败");
			}
			else
			{
				throw new Exception("读取族库失败");
			}
		}
		
		/// <summary>
		/// 记录设置
		/// </summary>
		private void UserSettingWrite()
		{
			// Any exception is swallowed, so a failed settings write never stops btnOk_Click from
			// loading the family.
			try
			{
				string tmpFamilyType = "";
				if(this.treeView.SelectedNode != null)
				{
					tmpFamilyType = this.treeView.SelectedNode.Text;
					if("duct" == this.accessoryType)
					{
						userSetting.WriteAccessoryText(tmpFamilyType);
					}
					else if("pipe" == this.accessoryType)
					{
						userSetting.WritePipeAccessoryText(tmpFamilyType);
					}
					else if("PipeAccessories" == this.accessoryType)
					{
						userSetting.WriteWaterPipeAccessoryText(tmpFamilyType);
					}
				}
			}
			catch(Exception) { }
		}
	}
}
