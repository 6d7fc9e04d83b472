/*
 * Shows the rooms of the active Revit document in a tree beside a property grid. Each node's Tag
 * holds the DbRoomInfo record that the grid edits directly. On load the records are reconciled
 * with the model through either the project database (service mode) or an XML file named by
 * FileName. Placed rooms without a record get one, and records whose room id no longer appears in
 * the document are removed. Selecting a node shows that room in Revit and enables editing, and
 * committing writes every node's record back to the same store the load used. GetInstance keeps
 * one live dialog at a time, and a small data class with two properties sits beside the form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using DBService;
using Assist;
using TextBox = System.Windows.Forms.TextBox;

namespace CydaRio.RoomRoofModule
{
	public class DlgRoomInfo : Form
	{
		private IContainer components = null;

		private TreeView treeView1;

		private PropertyGrid propertyGrid1;

		private SplitContainer splitContainer1;

		private SplitContainer splitContainer2;

		private Button btnCancel;

		private Button btnCommit;

		private Button btnView;

		private Button btnUpdate;

		private ToolStrip toolStrip1;

		private RadioButton rbByFile;

		private RadioButton rbByServer;

		/// <summary>
		/// Shared dialog handed out by GetInstance; it is replaced only once it is null or
		/// disposed.
		/// </summary>
		private static DlgRoomInfo dri;

		private ExternalCommandData revit;

		private Document doc;

		private UIDocument uiDoc;

        private TextBox tbFileName;

        /// <summary>
        /// Set once in the constructor; DlgRoomInfo_Load uses it to choose between the database and
        /// the XML file.
        /// </summary>
        public bool IsService;

        public string FileName;

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(DlgRoomInfo));
			this.treeView1 = new TreeView();
			this.propertyGrid1 = new PropertyGrid();
			this.splitContainer1 = new SplitContainer();
			this.splitContainer2 = new SplitContainer();
			this.btnUpdate = new Button();
			this.btnCancel = new Button();
			this.btnCommit = new Button();
			this.btnView = new Button();
			this.toolStrip1 = new ToolStrip();
			this.rbByFile = new RadioButton();
			this.rbByServer = new RadioButton();
			this.tbFileName = new TextBox();
			((System.ComponentModel.ISupportInitialize)this.splitContainer1).BeginInit();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.splitContainer2).BeginInit();
			this.splitContainer2.Panel1.SuspendLayout();
			this.splitContainer2.Panel2.SuspendLayout();
			this.splitContainer2.SuspendLayout();
			base.SuspendLayout();
			this.treeView1.Dock = DockStyle.Fill;
			this.treeView1.Location = new global::System.Drawing.Point(0, 0);
			this.treeView1.Name = "treeView1";
			this.treeView1.Size = new global::System.Drawing.Size(183, 351);
			this.treeView1.TabIndex = 0;
			this.treeView1.AfterSelect += new TreeViewEventHandler(this.treeView1_AfterSelect);
			this.propertyGrid1.Dock = DockStyle.Fill;
			this.propertyGrid1.Enabled = false;
			this.propertyGrid1.Location = new global::System.Drawing.Point(0, 0);
			this.propertyGrid1.Name = "propertyGrid1";
			this.propertyGrid1.Size = new global::System.Drawing.Size(362, 312);
			this.propertyGrid1.TabIndex = 1;
			this.propertyGrid1.Click += new EventHandler(this.propertyGrid1_Click);
			this.propertyGrid1.Validating += new CancelEventHandler(this.propertyGrid1_Validating);
			this.propertyGrid1.Validated += new EventHandler(this.propertyGrid1_Validated);
			this.splitContainer1.Dock = DockStyle.Fill;
			this.splitContainer1.Location = new global::System.Drawing.Point(0, 25);
			this.splitContainer1.Name = "splitContainer1";
			this.splitContainer1.Panel1.Controls.Add(this.treeView1);
			this.splitContainer1.Panel1MinSize = 100;
			this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
			this.splitContainer1.Panel2MinSize = 350;
			this.splitContainer1.Size = new global::System.Drawing.Size(549, 351);
			this.splitContainer1.SplitterDistance = 183;
			this.splitContainer1.TabIndex = 2;
			this.splitContainer2.Dock = DockStyle.Fill;
			this.splitContainer2.FixedPanel = FixedPanel.Panel2;
			this.splitContainer2.Location = new global::System.Drawing.Point(0, 0);
			this.splitContainer2.Name = "splitContainer2";
			this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.splitContainer2.Panel1.Controls.Add(this.propertyGrid1);
			this.splitContainer2.Panel2.Controls.Add(this.btnUpdate);
			this.splitContainer2.Panel2.Controls.Add(this.btnCancel);
			this.splitContainer2.Panel2.Controls.Add(this.btnCommit);
			this.splitContainer2.Panel2.Controls.Add(this.btnView);
			this.splitContainer2.Size = new global::System.Drawing.Size(362, 351);
			this.splitContainer2.SplitterDistance = 312;
			this.splitContainer2.TabIndex = 0;
			this.btnUpdate.Location = new global::System.Drawing.Point(8, 5);
			this.btnUpdate.Name = "btnUpdate";
			this.btnUpdate.Size = new global::System.Drawing.Size(75, 23);
			this.btnUpdate.TabIndex = 3;
			this.btnUpdate.Text = "从模型更新";
			this.btnUpdate.UseVisualStyleBackColor = true;
			this.btnUpdate.Visible = false;
			this.btnUpdate.Click += new EventHandler(this.btnUpdate_Click);
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new global::System.Drawing.Point(284, 5);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new global::System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "退出";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
			this.btnCommit.Enabled = false;
			this.btnCommit.Location = new global::System.Drawing.Point(203, 5);
			this.btnCommit.Name = "btnCommit";
			this.btnCommit.Size = new global::System.Drawing.Size(75, 23);
			this.btnCommit.TabIndex = 1;
			this.btnCommit.Text = "提交修改";
			this.btnCommit.UseVisualStyleBackColor = true;
			this.btnCommit.Click += new EventHandler(this.btnCommit_Click);
			this.btnView.Location = new global::System.Drawing.Point(89, 5);
			this.btnView.Name = "btnView";
			this.btnView.Size = new global::System.Drawing.Size(75, 23);
			this.btnView.TabIndex = 0;
			this.btnView.Text = "查看";
			this.btnView.UseVisualStyleBackColor = true;
			this.btnView.Visible = false;
			this.btnView.Click += new EventHandler(this.btnView_Click);
			this.toolStrip1.Location = new global::System.Drawing.Point(0, 0);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.Size = new global::System.Drawing.Size(549, 25);
			this.toolStrip1.TabIndex = 3;
			this.toolStrip1.Text = "toolStrip1";
			this.rbByFile.AutoSize = true;
			this.rbByFile.Checked = true;
			this.rbByFile.Enabled = false;
			this.rbByFile.Location = new global::System.Drawing.Point(12, 3);
			this.rbByFile.Name = "rbByFile";
			this.rbByFile.Size = new global::System.Drawing.Size(95, 16);
			this.rbByFile.TabIndex = 1;
			this.rbByFile.TabStop = true;
			this.rbByFile.Text = "本地文件方式";
			this.rbByFile.UseVisualStyleBackColor = true;
			this.rbByServer.AutoSize = true;
			this.rbByServer.Enabled = false;
			this.rbByServer.Location = new global::System.Drawing.Point(113, 3);
			this.rbByServer.Name = "rbByServer";
			this.rbByServer.Size = new global::System.Drawing.Size(83, 16);
			this.rbByServer.TabIndex = 4;
			this.rbByServer.Text = "服务器方式";
			this.rbByServer.UseVisualStyleBackColor = true;
            // tbFileName
            this.tbFileName.Enabled = false;
            this.tbFileName.Location = new global::System.Drawing.Point(202, 0);
            this.tbFileName.Name = "tbFileName";
            this.tbFileName.Size = new global::System.Drawing.Size(335, 21);
            this.tbFileName.TabIndex = 5;
			base.AutoScaleDimensions = new SizeF(6f, 12f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.CancelButton = this.btnCancel;
			base.ClientSize = new global::System.Drawing.Size(549, 376);
            base.Controls.Add(this.tbFileName);
			base.Controls.Add(this.rbByServer);
			base.Controls.Add(this.rbByFile);
			base.Controls.Add(this.splitContainer1);
			base.Controls.Add(this.toolStrip1);
			base.Icon = (Icon)resources.GetObject("$this.Icon");
			base.Name = "DlgRoomInfo";
			this.ShowInTaskbar = false;
			base.StartPosition = FormStartPosition.CenterParent;
			this.Text = "房间信息";
			base.Load += new EventHandler(this.DlgRoomInfo_Load);
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)this.splitContainer1).EndInit();
			this.splitContainer1.ResumeLayout(false);
			this.splitContainer2.Panel1.ResumeLayout(false);
			this.splitContainer2.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)this.splitContainer2).EndInit();
			this.splitContainer2.ResumeLayout(false);
			base.ResumeLayout(false);
			base.PerformLayout();
		}

        /// <summary>
        /// Returns the existing dialog while it is alive, so the arguments of later calls are
        /// ignored until that dialog is disposed.
        /// </summary>
        public static DlgRoomInfo GetInstance(ExternalCommandData rvt, bool service, string fileName)
		{
			if (DlgRoomInfo.dri == null || DlgRoomInfo.dri.IsDisposed)
			{
                DlgRoomInfo.dri = new DlgRoomInfo(rvt, service, fileName);
			}
			return DlgRoomInfo.dri;
		}

        public DlgRoomInfo(ExternalCommandData rvt, bool service, string fileName)
		{
            this.IsService = service;
            this.FileName = fileName;
			this.revit = rvt;
			// Document handles are read before InitializeComponent, but the radio buttons and text
			// box below can only be set after it has created them.
			this.uiDoc = this.revit.Application.ActiveUIDocument;
			this.doc = this.uiDoc.Document;
			this.InitializeComponent();
            if (service)
            {
                this.rbByFile.Checked = false;
                this.rbByServer.Checked = true;
                this.tbFileName.Visible = false;
            }
            else
            {
                this.rbByFile.Checked = true;
                this.rbByServer.Checked = false;
                this.tbFileName.Visible = true;
                this.tbFileName.Text = fileName;
            }
		}

		private void btnUpdate_Click(object sender, EventArgs e)
		{
		}

		private void propertyGrid1_Click(object sender, EventArgs e)
		{
		}

		private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
		{
			if (this.treeView1.SelectedNode != null)
			{
				this.btnCommit.Enabled = true;
				this.propertyGrid1.Enabled = true;
				DbRoomInfo roomInfo = (DbRoomInfo)this.treeView1.SelectedNode.Tag;
				// RoomId on the record is used as the Revit element id, and ShowElements brings
				// that room into view.
				Autodesk.Revit.DB.Element room = RevitVersionFuncs.GetElement(this.doc, new Autodesk.Revit.DB.ElementId(roomInfo.RoomId));
				this.uiDoc.ShowElements(room);
				// The grid edits the DbRoomInfo in the Tag in place, so changes stay in memory
				// until btnCommit_Click saves them.
				this.propertyGrid1.SelectedObject = roomInfo;
			}
		}

		private void btnCommit_Click(object sender, EventArgs e)
		{
            if (this.rbByFile.Checked)
            {
                // Every top-level node is saved, not only the selected one; the radio button,
                // fixed from IsService, picks the XML file or the database.
                foreach (TreeNode node in this.treeView1.Nodes)
                {
                    DbRoomInfo roomInfo = (DbRoomInfo)node.Tag;
                    roomInfo.UpdateToXML(FileName);
                }

            }
            else
            {
                foreach (TreeNode node in this.treeView1.Nodes)
                {
                    DbRoomInfo roomInfo = (DbRoomInfo)node.Tag;
                    roomInfo.UpdateToDb();
                }
            }
            MessageBox.Show("提交完成。");
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			base.Close();
		}

		private void btnView_Click(object sender, EventArgs e)
		{
			if (this.treeView1.SelectedNode != null)
			{
				DbRoomInfo roomInfo = (DbRoomInfo)this.treeView1.SelectedNode.Tag;
				Autodesk.Revit.DB.Element room = RevitVersionFuncs.GetElement(this.doc, new Autodesk.Revit.DB.ElementId(roomInfo.RoomId));
				this.uiDoc.ShowElements(room);
			}
		}

		private void DlgRoomInfo_Load(object sender, EventArgs e)
		{
			this.treeView1.Nodes.Clear();
			if (this.IsService)
			{
				DbProject project = DbProject.GetProjectByCurrentDoc(doc);
				if (project != null)
				{
					FilteredElementCollector fec = new FilteredElementCollector(doc);
					fec.OfClass(typeof(SpatialElement)).OfCategory(BuiltInCategory.OST_Rooms);
					foreach (global::Autodesk.Revit.DB.Element e2 in fec)
					{
						Autodesk.Revit.DB.Architecture.Room room = e2 as Autodesk.Revit.DB.Architecture.Room;
						// Rooms without a Location are skipped, so they get no node and no new
						// record.
						if (room != null && room.Location != null)
						{
							DbRoomInfo roomInfo = null;
							// A room with no stored record gets a new one tied to the project id,
							// which is inserted before it is shown.
							if (DbRoomInfo.GetByProject(project, room.Id.IntegerValue) == null)
							{
								roomInfo = new DbRoomInfo(project.Id, room);
								roomInfo.AddToDb(SqlServerDb.Default);
							}
							else
							{
								roomInfo = DbRoomInfo.GetByProject(project, room.Id.IntegerValue);
							}
							TreeNode node = new TreeNode(roomInfo.Name);
							node.Tag = roomInfo;
							this.treeView1.Nodes.Add(node);
						}
					}
					// Stale records are pruned against every room id the collector returns,
					// including unplaced rooms, so records of unplaced rooms are kept.
					List<DbRoomInfo> listDbRooms = DbRoomInfo.GetByProject(project);
					List<Autodesk.Revit.DB.ElementId> idsInDoc = fec.ToElementIds() as List<Autodesk.Revit.DB.ElementId>;
					foreach (DbRoomInfo roomIfo in listDbRooms)
					{
						Autodesk.Revit.DB.ElementId id = new Autodesk.Revit.DB.ElementId(roomIfo.RoomId);
						if (!idsInDoc.Contains(id))
						{
							roomIfo.RemoveFromDb();
						}
					}
					// An empty tree closes the dialog right after loading.
					if (this.treeView1.Nodes.Count <= 0)
					{
						MessageBox.Show("该项目目前没有房间信息！");
						base.Close();
						return;
					}
				}
				else
				{
					MessageBox.Show("此模型未加入任何项目，请先创建项目再操作。");
					base.Close();
					return;
				}
			}
			else
			{
				FilteredElementCollector fec = new FilteredElementCollector(doc);
				fec.OfClass(typeof(SpatialElement)).OfCategory(BuiltInCategory.OST_Rooms);
				foreach (global::Autodesk.Revit.DB.Element e2 in fec)
				{
					Autodesk.Revit.DB.Architecture.Room room = e2 as Autodesk.Revit.DB.Architecture.Room;
					if (room != null && room.Location != null)
					{
						DbRoomInfo roomInfo = null;
                        bool b = false;
                        // The XML file is read again for each room, and the first record with a
                        // matching RoomId is used.
                        foreach (DbRoomInfo rm in DbRoomInfo.ReadFromXML(this.FileName))
                        {
                            if (rm.RoomId == room.Id.IntegerValue)
                            {
                                roomInfo = rm;
                                b = true;
                                break;
                            }
                        }
                        if(!b)
                        {
                            // Records created in file mode use 0 as the project id.
                            roomInfo = new DbRoomInfo(0, room);
                            roomInfo.WirteToXML(FileName);
                        }
                        TreeNode node = new TreeNode(roomInfo.Name);
                        node.Tag = roomInfo;
                        this.treeView1.Nodes.Add(node);
					}
				}                    
                List<DbRoomInfo> listDbRooms = DbRoomInfo.ReadFromXML(FileName);
                List<Autodesk.Revit.DB.ElementId> idsInDoc = fec.ToElementIds() as List<Autodesk.Revit.DB.ElementId>;
                foreach (DbRoomInfo roomIfo in listDbRooms)
                {
                    Autodesk.Revit.DB.ElementId id = new Autodesk.Revit.DB.ElementId(roomIfo.RoomId);
                    if (!idsInDoc.Contains(id))
                    {
                        roomIfo.RemoveFromXml(FileName);
                    }
                }
				if (this.treeView1.Nodes.Count <= 0)
				{
					MessageBox.Show("该项目目前没有房间信息！");
					base.Close();
				}
			}
		}

		private void propertyGrid1_Validating(object sender, CancelEventArgs e)
		{
		}

		private void propertyGrid1_Validated(object sender, EventArgs e)
		{
		}
	}
	/// <summary>
	/// Plain holder for two auto-properties, with no logic of its own.
	/// </summary>
	public class DimFloorData
	{
		public DimType DimType
		{
			get;
			set;
		}

		public SelectType SelectType
		{
			get;
			set;
		}
	}
}
