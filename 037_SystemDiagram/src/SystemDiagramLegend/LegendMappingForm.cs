/*
 * Lets the user pair families from a family library database with legend symbols read from XML and
 * saves those pairings back to XML when the form closes. On load, the saved mappings are read
 * first, then the legend groups, then the family list, whose legend names are taken from the
 * mappings by family GUID; only after that are the two trees built. Mapping a family updates three
 * places that must stay in step: the family's LegendName, its tree icon and the mapping list that
 * is written out. The legend preview panel gets its data through DefWndProc, which picks the
 * selected legend's variant for the checked angle radio button.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Autodesk.Revit.UI;

namespace SystemDiagram.SystemDiagramLegend
{
    public partial class LegendMappingForm : Form
    {
        /// <summary>
        /// One family row shown in the family tree; only LegendName can change after construction,
        /// and an empty LegendName marks the family as not yet mapped.
        /// </summary>
        public class FamilyData
        {
            string m_Name;
            string m_GUID;
            Image m_Preview;
            string m_LegendName;

            /// <summary>
            /// Copies the four fields; the preview Image reference is shared with the original, not
            /// duplicated.
            /// </summary>
            public FamilyData(FamilyData orig)
            {
                m_Name = orig.m_Name;
                m_GUID = orig.m_GUID;
                m_Preview = orig.m_Preview;
                m_LegendName = orig.m_LegendName;
            }

            public FamilyData(string name, string strGUID, Image preview, string legendName)
            {
                m_Name = name;
                m_GUID = strGUID;
                m_Preview = preview;
                m_LegendName = legendName;
            }

            public string Name
            {
                get { return m_Name; }
            }

            public string GUID
            {
                get { return m_GUID; }
            }

            public Image Preview
            {
                get { return m_Preview; }
            }

            public string LegendName
            {
                get { return m_LegendName; }
                set { m_LegendName = value; }
            }
        };

        /// <summary>
        /// Kept for its application version number, which selects the family library database in
        /// ReadFamilyData and InitializeFamilyList.
        /// </summary>
        private Autodesk.Revit.UI.ExternalCommandData m_Revit;
        /// <summary>
        /// Family-to-legend pairs keyed by family GUID; read in ReadMappingFile, changed in
        /// btnMapping_Click and written in WriteMappingFile.
        /// </summary>
        List<DataDefine.MappingData> m_MappingDataList = new List< DataDefine.MappingData>();
        /// <summary>
        /// Built in ReadFamilyData and searched by family name from both the family tree and the
        /// selection handlers.
        /// </summary>
        List<FamilyData> m_FamilyDataList = new List<FamilyData>();
        List<DataDefine.LegendGroup> m_LegendGroupList = new List<DataDefine.LegendGroup>();

        Previewer m_LegendPreviewer = null;

        public LegendMappingForm(ExternalCommandData cmdData)
            : base()
        {
            m_Revit = cmdData;

            InitializeComponent();

            // Makes the 0° option the default, so DefWndProc starts out using each legend's
            // RightLink data.
            rb0.Checked = true;
        }

        private void LegendMappingForm_Load(object sender, EventArgs e)
        {
        	//读取原始数据
           	ReadMappingFile();
        	// ReadMappingFile must run before ReadFamilyData, which looks up every family's legend
        	// name in m_MappingDataList.
        	ReadLegendData();
        	ReadFamilyData();
        	
        	//初始化界面
        	InitializeLegendList();
        	// Runs after ReadFamilyData because CreateFamilyChildNode only adds families already
        	// in m_FamilyDataList and takes their icon from LegendName.
        	InitializeFamilyList();
        }

        private void LegendMappingForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Writes the whole mapping list on every close, whether or not anything was changed.
            WriteMappingFile();
        }

        //映射系统图图例
        private void btnMapping_Click(object sender, EventArgs e)
        {
        	// Both selections must be leaf nodes: legend category nodes and family folder nodes
        	// have children and are refused here.
        	if(!SelectedFamilyNode()||!SelectedLegendNode())
        		return;
        	
        	//图例设置
            int indexLegend = FindSelectedLegendIndex();
            DataDefine.LegendGroup legendGroup = m_LegendGroupList[indexLegend];
            lbMapping.Text = legendGroup.TheName;
            
            //族设置
            int indexFamily = FindSelectedFamilyIndex();
            if (indexFamily == -1)
                return;
            // The change goes into m_FamilyDataList first so that a later AfterSelect on this
            // family shows the new legend name.
            m_FamilyDataList[indexFamily].LegendName = legendGroup.TheName;
       		FamilyData familyData = m_FamilyDataList[indexFamily];
            // Index 1 of imglstMapped is the image keyed "Mapping.png", which marks the node as
            // mapped.
            treeViewFamily.SelectedNode.ImageIndex = 1;
            treeViewFamily.SelectedNode.SelectedImageIndex = 1;

        	//映射数据设置
            int indexMapping = m_MappingDataList.FindIndex(delegate(DataDefine.MappingData s)
                {
                    // Mappings are matched by GUID, while family tree nodes are matched by name in
                    // FindSelectedFamilyIndex.
                    return s.FamilyGUID.CompareTo(familyData.GUID) == 0;
                }
            );

            // No mapping yet for this GUID: a new entry is added; otherwise the existing entry is
            // overwritten, so each GUID keeps at most one mapping through this path.
            if (indexMapping == -1)
            {
                DataDefine.MappingData newMapping = new DataDefine.MappingData(familyData.Name, 
                                                                               familyData.GUID,
                                                                               legendGroup.TheName);
                m_MappingDataList.Add(newMapping);
            }
            else
            {
                m_MappingDataList[indexMapping].LegendName = legendGroup.TheName;
            }        
            // Gives focus back to the family tree so the user can go on to the next family.
            treeViewFamily.Select();
        }

        
        //读取族映射的信息
        void ReadFamilyData()
        {
            string revitVersion = m_Revit.Application.Application.VersionNumber;
            // The same database lookup is repeated in InitializeFamilyList; both use the running
            // application's version number.
            SolneRio.DataManager.FamilyLibDatabase libDB = SolneRio.DataManager.FamilyLibDatabase.GetSqliteDB(SolneRio.DataManager.SubjectType.SPrinklerSys,revitVersion);
            
            var dbFamilyList = libDB.FamilyTable.GetAll();

            foreach (SolneRio.DataManager.DbFamily family in dbFamilyList)
            {
                // The GUID is compared as a string because MappingData stores FamilyGUID as text.
                string strGUID = family.Guid.ToString();

                int index = m_MappingDataList.FindIndex(delegate(DataDefine.MappingData s)
                    {
                        return s.FamilyGUID.CompareTo(strGUID) == 0;
                    }
                );

                // Families with no saved mapping get an empty legend name, which later gives them
                // the unmapped icon (index 0).
                string legendName = "";
                if (index != -1)
                {
                    legendName = m_MappingDataList[index].LegendName;
                }

                FamilyData fd = new FamilyData(family.Name, strGUID,family.Image, legendName);
                m_FamilyDataList.Add(fd);   
            }

        }

        //读取图例的信息
        void ReadLegendData()
        {
            string filePath = DataDefine.LegendInfoFilePathKit.LegendDataFilePath();
            m_LegendGroupList = XMLKit.ReadLegendXMLFile(filePath);
        }

        //读取映射配置文件
        void ReadMappingFile()
        {
        	string filePath = DataDefine.LegendInfoFilePathKit.LegendMappingInfoFilePath();
            // Replaces the list created by the field initializer with whatever the XML reader
            // returns.
            m_MappingDataList = XMLKit.ReadMappingFile(filePath);
        }

        void WriteMappingFile()
        {
            //存储信息
        	string rootPath = Assist.AssistFunc.GetAppRootPath();
            // The path is built here from the application root rather than taken from
            // LegendInfoFilePathKit as in ReadMappingFile.
            string filePath = rootPath + "\\Data\\mappingWithFamily2ndLegend.xml";
            XMLKit.WriteMappingFile(filePath,m_MappingDataList);
        }

        //初始化族的列表
        void InitializeFamilyList()
        {
            treeViewFamily.ImageList = imglstMapped;

            string revitVersion = m_Revit.Application.Application.VersionNumber;
            SolneRio.DataManager.FamilyLibDatabase libDB = SolneRio.DataManager.FamilyLibDatabase.GetSqliteDB(SolneRio.DataManager.SubjectType.SPrinklerSys, revitVersion);
            try
            {
                var dbCategoryList = libDB.CategoryTable.GetAll();

                // Only the first subject in the database becomes the tree root; its Tag is read by
                // CreateCategoryChildNode to find the top-level categories.
                SolneRio.DataManager.DbSubject dbSubject = libDB.SubjectTable.AllSubject()[0];
                
                TreeNode treeNode = new TreeNode(dbSubject.Name);
                treeNode.Tag = dbSubject;
                // Index 2 of imglstMapped is the image keyed "Folder.png", used for the root and
                // every category node.
                treeNode.ImageIndex = 2;
                treeNode.SelectedImageIndex = 2; 

                //建立树型
                CreateCategoryChildNode(treeNode, dbCategoryList);

                this.treeViewFamily.Nodes.Add(treeNode);
                treeNode.Expand();          
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Builds the category tree recursively: each call scans the whole category list and keeps
        /// only the entries whose ParentId equals the Guid of the node passed in. For example, with
        /// a subject S, category A whose parent is S, and B whose parent is A, the call for S adds
        /// A, and the nested call for A adds B under it.
        /// </summary>
        void CreateCategoryChildNode(TreeNode treeNode, List<SolneRio.DataManager.DbCategory> categoryList)
        {
            foreach (SolneRio.DataManager.DbCategory dbCategory in categoryList)
            {
                // The category named "水管管件" and, because it is never added, its whole subtree are
                // left out of the family tree.
                if (dbCategory.Name.CompareTo("水管管件") == 0)
                    continue;

                Guid parentID = Guid.Empty;

                if (treeNode.Tag is SolneRio.DataManager.DbCategory)
                    parentID = ((SolneRio.DataManager.DbCategory)treeNode.Tag).Guid;
                else if (treeNode.Tag is SolneRio.DataManager.DbSubject)
                    parentID = ((SolneRio.DataManager.DbSubject)treeNode.Tag).Guid;

                if (dbCategory.ParentId != parentID)
                    continue;

                TreeNode childNode = new TreeNode(dbCategory.Name);
                childNode.Tag = dbCategory;
                childNode.ImageIndex = 2;
                childNode.SelectedImageIndex = 2;

                // Subcategories are added before the category's own families, so folders come
                // first among each node's children.
                CreateCategoryChildNode(childNode, categoryList);

                List<SolneRio.DataManager.DbFamily> familyList = dbCategory.GetAllFamilies(false);
                CreateFamilyChildNode(childNode, familyList);

                treeNode.Nodes.Add(childNode);

            }
        }

        /// <summary>
        /// Adds one leaf per family of the category, but only families also found by name in
        /// m_FamilyDataList; when names repeat, the first entry found decides the icon.
        /// </summary>
        void CreateFamilyChildNode(TreeNode treeNode, List<SolneRio.DataManager.DbFamily> familyList)
        {
            foreach (SolneRio.DataManager.DbFamily family in familyList)
            {
            	int familyIndex = m_FamilyDataList.FindIndex(delegate(FamilyData s)
            	                                           	{
	            	                                            return s.Name.CompareTo(family.Name) == 0;
                                                            }
            	                                            );
            	if(familyIndex == -1)
            		continue;
            	
            	// Icon index 0 ("UnMapping.png") for families with no legend name, index 1
            	// ("Mapping.png") once a legend name is set.
            	int decorateIndex = 0;
            	if(m_FamilyDataList[familyIndex].LegendName.CompareTo("") != 0)
            		decorateIndex = 1;
                TreeNode childNode = new TreeNode(family.Name);
                childNode.Tag = family;
                childNode.ImageIndex = decorateIndex;
                childNode.SelectedImageIndex = decorateIndex;
                treeNode.Nodes.Add(childNode);
            }
        }


        //初始化图例列表 
        void InitializeLegendList()
        {
            //初始化预览窗口
            m_LegendPreviewer = new Previewer(this,pnlLegend.Left, pnlLegend.Top,
                                              pnlLegend.Width, pnlLegend.Height
                                              ,1u);
            // Mouse wheel events of the whole form are passed to the previewer.
            MouseWheel += new MouseEventHandler(m_LegendPreviewer.MouseWheel);
            
            //分组
            List<List<DataDefine.LegendGroup>> groupedLegend = new List<List<DataDefine.LegendGroup>>();
            // Groups legends by TheLegendKind, keeping the order in which each kind first appears:
            // kinds Water, Drain, Water give two groups, [Water, Water] and [Drain].
            foreach(DataDefine.LegendGroup legendGroup in m_LegendGroupList)
            {
            	bool ownGroup = false;
                for(int groupId = 0;groupId < groupedLegend.Count;groupId++)
                {
                    List<DataDefine.LegendGroup> oneGroup = groupedLegend[groupId];

                    if (oneGroup.Count == 0)
                    {
                        continue;
                    }

                    if (oneGroup[0].TheLegendKind == legendGroup.TheLegendKind)
                    {
                        groupedLegend[groupId].Add(legendGroup);
                        ownGroup = true;
                        break;
                    }
                }
                
                if(ownGroup == false)
                {
                    List<DataDefine.LegendGroup> newGroup = new List<DataDefine.LegendGroup>();
                    newGroup.Add(legendGroup);
                    groupedLegend.Add(newGroup);
                }
            }
			
            // Every group has at least one member, so oneGroup[0] is always present; the group
            // becomes a parent node and its legends become leaves.
            foreach(List<DataDefine.LegendGroup> oneGroup in groupedLegend)
            {
                DataDefine.LegendGroup base_LegendGroup = oneGroup[0];
            	string parentText = GetLegendKindName(base_LegendGroup);

                TreeNode parentNode = new TreeNode(parentText);
                treeViewLegend.Nodes.Add(parentNode);
                foreach (DataDefine.LegendGroup legendGroup in oneGroup)
                {
                    TreeNode childNode = new TreeNode(legendGroup.TheName);
                    parentNode.Nodes.Add(childNode);
                }
            }
        }


        /// <summary>
        /// Maps a legend kind to the Chinese header text for the legend tree; a kind not listed
        /// here gives an empty header.
        /// </summary>
        string GetLegendKindName(DataDefine.LegendGroup legendGroup)
        {
        	string strLegendKind = "";
        	switch(legendGroup.TheLegendKind)
        	{
        		case DataDefine.LegendKind.LK_Water:
        			strLegendKind = "给水";
        			break;
        		case DataDefine.LegendKind.LK_ColdWater:
        			strLegendKind = "冷水";
        			break;
        		case DataDefine.LegendKind.LK_HotWater:
        			strLegendKind = "热水";
        			break;
        		case DataDefine.LegendKind.LK_Drain:
        			strLegendKind = "排水";
        			break;
        		case DataDefine.LegendKind.LK_Valves:
        			strLegendKind = "阀件";
        			break;
        		case DataDefine.LegendKind.LK_ApplianceText:
        			strLegendKind = "器具文字";
        			break;
                case DataDefine.LegendKind.LK_ArchSymbols:
                    strLegendKind = "建筑符号";
                    break;
                case DataDefine.LegendKind.LK_SanitaryWare:
                    strLegendKind = "卫生器具";
                    break;
                case DataDefine.LegendKind.LK_Hydrant:
                    strLegendKind = "消火栓";
                    break;
                case DataDefine.LegendKind.LK_SprinklerHead:
                    strLegendKind = "喷头";
                    break;
        	}
        	
        	return strLegendKind;
        }

        private void treeViewFamily_AfterSelect(object sender, TreeViewEventArgs e)
        {
        	if(!SelectedFamilyNode())
        		return;

            int indexFamily = FindSelectedFamilyIndex();
            if (indexFamily == -1)
                return;
            FamilyData familyData = m_FamilyDataList[indexFamily];

            //设置预览图
            Image image = familyData.Preview;
            // The stored preview is cast to Bitmap and resized to fit the picture box each time a
            // family is selected.
            pbFamily.Image = Assist.AssistFunc.ResizeImage((Bitmap)image, pbFamily.Width, pbFamily.Height);

            // An unmapped family clears the label and the legend selection, and so the preview
            // too.
            if (familyData.LegendName.CompareTo("") == 0)
            {
                lbMapping.Text = "";
                treeViewLegend.SelectedNode = null;
            }
            else
            {
                int indexLegend = m_LegendGroupList.FindIndex(
                                    delegate(DataDefine.LegendGroup s)
                                    {
                                        return s.TheName.CompareTo(familyData.LegendName) == 0;
                                    }
                                 );

                // A saved legend name that is no longer among the loaded legends is handled like
                // an unmapped family.
                if (indexLegend == -1)
                {
                    lbMapping.Text = "";
                    treeViewLegend.SelectedNode = null;
                    this.Refresh();
                    return;
                }

                DataDefine.LegendGroup legendGroup = m_LegendGroupList[indexLegend];
                lbMapping.Text = legendGroup.TheName;

                // Setting SelectedNode also raises treeViewLegend_AfterSelect, which refreshes the
                // form again.
                treeViewLegend.SelectedNode = FindTreeViewLegendNodeByName(legendGroup.TheName);
            }

            this.Refresh();
        }

        /// <summary>
        /// This handler and the four radio handlers only call Refresh; the preview content itself
        /// is chosen in DefWndProc.
        /// </summary>
        private void treeViewLegend_AfterSelect(object sender, TreeViewEventArgs e)
        {
        	this.Refresh();
        }

        private void rb0_CheckedChanged(object sender, EventArgs e)
        {
        	this.Refresh();
        }
        
        private void rb90_CheckedChanged(object sender, EventArgs e)
        {
        	this.Refresh();
        }
        private void rb180_CheckedChanged(object sender, EventArgs e)
        {
        	this.Refresh();
        }
        
        private void rb270_CheckedChanged(object sender, EventArgs e)
        {
        	this.Refresh();
        }

        /// <summary>
        /// Handles window message 1125 itself and passes every other message to the base class;
        /// message 1125 with any WParam other than 1 is consumed and does nothing.
        /// </summary>
        protected override void DefWndProc(ref Message m)
        {
        	if((m.Msg == 1125))
            {
                if (m.WParam.ToInt32() == 1)
                {
                    List<CurveInfo> curveInfoList = new List<CurveInfo>();
                    List<TextNoteInfo> textNoteInfoList = new List<TextNoteInfo>();
                    List<FillRegion> fillRegionList = new List<FillRegion>();

                    // With no legend leaf selected the previewer gets empty lists, which clears
                    // what it shows.
                    int legendIndex = FindSelectedLegendIndex();
                    if (legendIndex == -1)
                    {
                        m_LegendPreviewer.Curves = curveInfoList;
                        m_LegendPreviewer.TextNotes = textNoteInfoList;
                        m_LegendPreviewer.FillRegions = fillRegionList;
                        
                        return ;
                    }
                    DataDefine.LegendGroup group = m_LegendGroupList[legendIndex];
                    // Angle to data: 0° uses RightLink, 90° TopLink, 180° LeftLink, and 270° (the
                    // else branch) BottomLink.
                    if (rb0.Checked)
                    {
                        curveInfoList = group.RightLink.CurveInfoList;
                        textNoteInfoList = group.RightLink.TextNoteInfoList;
                        fillRegionList = group.RightLink.FillRegionList;
                    }
                    else if (rb90.Checked)
                    {
                        curveInfoList = group.TopLink.CurveInfoList;
                        textNoteInfoList = group.TopLink.TextNoteInfoList;
                        fillRegionList = group.TopLink.FillRegionList;
                    }
                    else if (rb180.Checked)
                    {
                        curveInfoList = group.LeftLink.CurveInfoList;
                        textNoteInfoList = group.LeftLink.TextNoteInfoList;
                        fillRegionList = group.LeftLink.FillRegionList;
                    }
                    else
                    {
                        curveInfoList = group.BottomLink.CurveInfoList;
                        textNoteInfoList = group.BottomLink.TextNoteInfoList;
                        fillRegionList = group.BottomLink.FillRegionList;
                    }

                    m_LegendPreviewer.Curves = curveInfoList;
                    m_LegendPreviewer.TextNotes = textNoteInfoList;
                    m_LegendPreviewer.FillRegions = fillRegionList;
                }
            }
            else
                base.DefWndProc(ref m);
        }

        /// <summary>
        /// True only for a selected node with no children, that is, a legend leaf rather than a
        /// kind header.
        /// </summary>
        bool SelectedLegendNode()
        {
        	TreeNode treeNode = treeViewLegend.SelectedNode;
        	if(treeNode == null)
        		return false;
        	
        	if(treeNode.FirstNode != null)
        		return false;
        	
        	return true;
        }
        
        //找到选择的图例的位置
        int FindSelectedLegendIndex()
        {
            if(!SelectedLegendNode())
            	return -1;
            
            string nodeText = treeViewLegend.SelectedNode.Text;

            // Matches on the node's text, so two legends with the same name always resolve to the
            // first one in m_LegendGroupList.
            int index = m_LegendGroupList.FindIndex(
                            delegate(DataDefine.LegendGroup s)
                            {
                                return s.TheName.CompareTo(nodeText) == 0;
                            }
                        );

            return index;
        }
        
        //根据图例的名称查找图例树的节点
        TreeNode FindTreeViewLegendNodeByName(string legendName)
        {
            foreach (TreeNode node in treeViewLegend.Nodes)
            {
                TreeNode foundNode = FindNode(node, legendName);
                if (foundNode != null)
                {
                    return foundNode;
                }
            }

            return null;
        }

        /// <summary>
        /// Recursive depth-first search that checks the node before its children and stops at the
        /// first match found.
        /// </summary>
        private TreeNode FindNode(TreeNode tnParent, String strValue)
        {
            if (tnParent == null)
            {
                return null;
            }

            if (tnParent.Text == strValue)
            {
                return tnParent;
            }

            TreeNode tnRet = null;
            foreach (TreeNode tn  in tnParent.Nodes)
            {
                tnRet = FindNode(tn, strValue);

                if (tnRet != null)
                {
                    break;
                }
            }
            return tnRet;
        }

        /// <summary>
        /// Same leaf test as SelectedLegendNode, for the family tree; a category with no children
        /// also counts as a leaf here.
        /// </summary>
        bool SelectedFamilyNode()
        {
        	TreeNode treeNode = treeViewFamily.SelectedNode;
        	if(treeNode == null)
        		return false;
        	
        	if(treeNode.FirstNode != null)
        		return false;
        	
        	return true;
        }
        
        
        //找到选择的族的位置
        int FindSelectedFamilyIndex()
        {
            if(!SelectedFamilyNode())
            	return -1;
            
            string nodeText = treeViewFamily.SelectedNode.Text;

            // Families are identified by name, so a tree node maps to the first family with that
            // name.
            int index = m_FamilyDataList.FindIndex(
                            delegate(FamilyData s)
                            {
                                return s.Name.CompareTo(nodeText) == 0;
                            }
                        );
            
            return index;
        }

        /// <summary>
        /// Search results: none shows a message, exactly one is selected directly, and several are
        /// offered in ListSearchLegendForm for the user to choose from.
        /// </summary>
        private void btnSearchLegend_Click(object sender, EventArgs e)
        {
            string strValue = tbSearchLegend.Text;

            List<TreeNode> findedNodeList =new List<TreeNode>();
            foreach (TreeNode tn in treeViewLegend.Nodes)
            {
                SearchNode(tn, strValue, ref findedNodeList); 
            }

            if (findedNodeList.Count == 0)
            {
                MessageBox.Show("没有找到相关的查找项");
                return;
            }

            if (findedNodeList.Count == 1)
            {
                treeViewLegend.SelectedNode = findedNodeList[0];
                return;
            }

            ListSearchLegendForm dlg = new ListSearchLegendForm(findedNodeList);
            if (dlg.ShowDialog() != DialogResult.OK)
                return;

            treeViewLegend.SelectedNode = dlg.SelectNode;
        }


        /// <summary>
        /// Collects every node whose text contains strValue as a case-sensitive substring, header
        /// nodes included, in depth-first order; an empty search text matches every node, since
        /// IndexOf with an empty string returns 0.
        /// </summary>
        private void SearchNode(TreeNode tnParent, String strValue, ref List<TreeNode> findedNodeList)
        {
            if (tnParent == null)
            {
                return;
            }

            if(tnParent.Text.IndexOf(strValue) != -1)
            {
                findedNodeList.Add(tnParent);
            }

            foreach (TreeNode tn in tnParent.Nodes)
            {
                SearchNode(tn, strValue, ref findedNodeList);
            }

        }



    }

}
