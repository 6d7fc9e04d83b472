/*
 * Loads and saves two XML files: one holding legend groups, each with four sides of drawing
 * shapes, and one mapping family names and GUIDs to legend names. The public legend methods each
 * load the whole file with external resolution disabled, find the LegendGroupArray root, and
 * rewrite it in full. Groups are matched by the text of their Name child. A paired set of private
 * readers and writers uses the same element names, so a node written here reads back into the same
 * values. Reader helpers fall back to empty strings, zeros and XYZ.Zero rather than failing on
 * missing data.
 */
namespace SystemDiagram.SystemDiagramLegend
{
	using System;
	using System.Drawing;
	using System.Drawing.Imaging;
	using System.Windows.Forms;
	using System.Collections.Generic;
	using System.Xml;
	using Autodesk.Revit.UI;
	using Autodesk.Revit.Attributes;
	using Autodesk.Revit.DB;
	using Autodesk.Revit.Exceptions;
	using ADS = Autodesk;
	using SystemDiagram;
	using SystemDiagram.Utils;
	
	using SystemDiagram.SystemDiagramLegend.DataDefine;
	
	public class XMLKit{
		public XMLKit(){}
		
		/// <summary>
		/// 读取示意符号文件
		/// </summary>
		public static  List<LegendGroup> ReadLegendXMLFile(string fileName){
			// Load errors such as a missing file are not caught here and reach the caller, unlike
			// ReadMappingFile.
			XmlDocument xmlDoc = new XmlDocument();
			// With no resolver, references to outside DTDs or entities in the file are not
			// fetched.
			xmlDoc.XmlResolver = null;
			xmlDoc.Load(fileName);
			List<LegendGroup> legendGroupList = new List<LegendGroup>();
			
			// SelectSingleNode on the document only matches when LegendGroupArray is the root
			// element; any other root gives an empty list.
			XmlNode rootNode = xmlDoc.SelectSingleNode("LegendGroupArray");
			if(rootNode == null)
				return legendGroupList;
			
			XmlNodeList nodeList = rootNode.ChildNodes;
			LegendGroup tempLegendGroup;
			// Every child of the root is parsed as a group, whatever its element name.
			foreach(XmlNode node in nodeList){
				tempLegendGroup = ReadLegendGroup(node);
				if(tempLegendGroup != null){
					legendGroupList.Add(tempLegendGroup);
				}
			}
			return legendGroupList;
		}
		
		/// <summary>
		/// 将LegendGroup信息写入示意符号文件中
		/// </summary>
		public static bool  AddLegendInfoToLegendFile(string fileName,LegendGroup legendGroup){
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.XmlResolver = null;
			xmlDoc.Load(fileName);
			
			XmlNode rootNode = xmlDoc.SelectSingleNode("LegendGroupArray");
			if(rootNode == null)
				return false;
			
			XmlNodeList nodeList  = rootNode.ChildNodes;
			// Removes only the first child whose Name matches. The loop stops right after removal
			// because ChildNodes is live and the indices shift.
			for(int i=0;i<nodeList.Count;i++){
				string name = ReadStringSubNode(nodeList.Item(i),"Name");
				// string.CompareTo uses a culture-sensitive comparison, and a child with no Name
				// compares against the empty string.
				if(legendGroup.TheName.CompareTo(name) == 0){
					rootNode.RemoveChild(nodeList.Item(i));
					break;
				}
			}
				
			// The new node is appended at the end, so a replaced group moves to the end of the
			// file.
			XmlNode newLegendGroupNode = WriteLegendGroup(xmlDoc,legendGroup);
			rootNode.AppendChild(newLegendGroupNode);
			
			xmlDoc.Save(fileName);
			
			return true;
		}
		
		/// <summary>
		/// 删除指定名称的指定的示意符号
		/// </summary>
		public static bool DeleteLegendInfoFromLegendFile(string fileName, LegendGroup legendGroup)
		{
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.XmlResolver = null;
			xmlDoc.Load(fileName);

			XmlNode rootNode = xmlDoc.SelectSingleNode("LegendGroupArray");
			if (rootNode == null)
				return false;

			XmlNodeList nodeList = rootNode.ChildNodes;
			for (int i = 0; i < nodeList.Count; i++)
			{
				string name = ReadStringSubNode(nodeList.Item(i), "Name");
				if (legendGroup.TheName.CompareTo(name) == 0)
				{
					rootNode.RemoveChild(nodeList.Item(i));
					break;
				}
			}

			xmlDoc.Save(fileName);

			return true;
		}

		/// <summary>
		/// 将LegendGroup信息写入示意符号文件中
		/// </summary>
		public static bool RenameLegendInfoToLegendFile(string fileName, string oldName, 
		                                                LegendGroup legendGroup){
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.XmlResolver = null;
			xmlDoc.Load(fileName);
			
			XmlNode rootNode = xmlDoc.SelectSingleNode("LegendGroupArray");
			if(rootNode == null)
				return false;
			
			XmlNodeList nodeList  = rootNode.ChildNodes;
			for(int i=0;i<nodeList.Count;i++){
				string name = ReadStringSubNode(nodeList.Item(i),"Name");
				if(oldName.CompareTo(name) == 0){
					rootNode.RemoveChild(nodeList.Item(i));
					break;
				}
			}
				
			XmlNode newLegendGroupNode = WriteLegendGroup(xmlDoc,legendGroup);
			rootNode.AppendChild(newLegendGroupNode);
			
			xmlDoc.Save(fileName);
			
			return true;
		}
		
		/// <summary>
		/// 读取项目中构件名称与示意符号名称对应信息
		/// </summary>
		public static  List<MappingData> ReadMappingFile(string fileName){
			List<MappingData> mappingDataList = new List<MappingData>();
			
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.XmlResolver = null;
			try {
				xmlDoc.Load(fileName);
			}catch (Exception) {
				return mappingDataList;
			}
			
			XmlNode rootNode = xmlDoc.SelectSingleNode("MappingRoot");
			
			if(rootNode == null)
				return mappingDataList;
			
			XmlNodeList nodeList = rootNode.ChildNodes;
			foreach(XmlNode node in nodeList){
				XmlElement xmlElement = node as XmlElement; 
				// GetAttribute returns an empty string for an absent attribute, so partial entries
				// still produce MappingData.
				string familyName = xmlElement.GetAttribute("FamilyName");
				string familyGUID = xmlElement.GetAttribute("FamilyGUID");
				string legendName = xmlElement.GetAttribute("LegendName");
				MappingData mappingData = new MappingData(familyName, familyGUID,legendName);
				mappingDataList.Add(mappingData);
			}
			return mappingDataList;
		}
		
		/// <summary>
		/// Builds a new document from the list and overwrites the file, so entries not in the list
		/// are dropped.
		/// </summary>
		public static void WriteMappingFile(string fileName,
		                                    List<MappingData> mappingDataList)
		{
			XmlDocument xmlDoc = new XmlDocument(); 
			//加入XML的声明段落, <?xml version="1.0" encoding="gb2312"?>
			XmlNode xmlNode = xmlDoc.CreateNode(XmlNodeType.XmlDeclaration, "", ""); 
			// XmlDocument.Save writes the file in the encoding named by this declaration.
			xmlNode.InnerText = "version=\"1.0\""+ " encoding=\"GB2312\"";
			xmlDoc.AppendChild(xmlNode); 
			XmlElement rootNode = xmlDoc.CreateElement("", "MappingRoot", ""); 
			xmlDoc.AppendChild(rootNode); 
			foreach (MappingData data in mappingDataList) {
				XmlElement mappingNode = xmlDoc.CreateElement("Mapping");
				mappingNode.SetAttribute("FamilyName",data.FamilyName);
				mappingNode.SetAttribute("FamilyGUID",data.FamilyGUID);
				mappingNode.SetAttribute("LegendName",data.LegendName);
				rootNode.AppendChild(mappingNode);
			}
			// Save errors are caught and the message is discarded, so the caller gets no signal of
			// failure.
			try {
				xmlDoc.Save(fileName);
			}catch (Exception ex) {
				String msg = ex.Message;
			}
		}
		
		
		/*************************************/
		/**************读取XML信息*************/
		/*************************************/
		private static LegendGroup ReadLegendGroup(XmlNode legendGroupNode){
			string name = ReadStringSubNode(legendGroupNode,"Name");
			int legendKind = ReadIntSubNode(legendGroupNode,"Kind");
			
			Legend legendL = ReadLegend(legendGroupNode,"Legend_Left");
			Legend legendR = ReadLegend(legendGroupNode,"Legend_Right");
			Legend legendT = ReadLegend(legendGroupNode,"Legend_Top");
			Legend legendB = ReadLegend(legendGroupNode,"Legend_Bottom");
			LegendGroup legendGroup = new LegendGroup(name,(LegendKind)legendKind,
			                                          legendL,legendR,legendT,legendB);
			return legendGroup;
		}
		
		/// <summary>
		/// 依据名字读取某侧示意符号信息
		/// </summary>
		private static Legend ReadLegend(XmlNode legendGroupNode, string name){
			XmlNode legendNode = legendGroupNode.SelectSingleNode(name);
			if(legendNode == null)
				return null;
			
			XYZ pos = ReadPointSubNode(legendNode,"Position");
			
			XmlNode shapsNode = legendNode.SelectSingleNode("ShapArray");
			if(shapsNode == null)
				return null;
			
			List<TextNoteInfo> textList = new List<TextNoteInfo>();
			List<CurveInfo> curveList = new List<CurveInfo>();
			List<FillRegion> regionList = new List<FillRegion>();
			
			XmlNodeList nodeList = shapsNode.ChildNodes;
			// Children are sorted by element name, so their order in the file does not matter. Any
			// name other than Curve or Text is read as a fill region, which covers the Region
			// elements the writer emits.
			foreach(XmlNode node in nodeList){
				if(node.LocalName.CompareTo("Curve") == 0){
					CurveInfo tempCurve= ReadCurveSubNode(node);
					// Curves are kept only when IsNull reports false. Texts and regions are added
					// without a check.
					if(!tempCurve.IsNull()){
						curveList.Add(tempCurve);
					}
				}else if(node.LocalName.CompareTo("Text") == 0){
					TextNoteInfo text = ReadTextNoteSubNode(node);
					textList.Add(text);
				}else{
					FillRegion ifcRegion = ReadFillRegionSubNode(node);
					regionList.Add(ifcRegion);
				}
			}
			
			return new Legend(pos, textList, curveList, regionList);
		}
		
		private static EdgeInfo ReadEdgeSubNode(XmlNode node){
			XYZ startPoint = ReadPointSubNode(node,"StartPoint");
			XYZ endPoint = ReadPointSubNode(node,"EndPoint");
			// "Bugle" is the element name used by the writers; the two must stay spelled the same
			// for bulge values to round-trip.
			double bugle = ReadDoubleSubNode(node, "Bugle");
			return new EdgeInfo(startPoint, endPoint, bugle);
		}
		
		private static CurveInfo ReadCurveSubNode(XmlNode node){
			EdgeInfo edge = ReadEdgeSubNode(node);
			// Color and line width are not stored in the file, so every loaded curve is black with
			// width 1.0.
			return new CurveInfo(edge,PenColor.PC_Black,1.0f);
		}
		
		private static FillRegion ReadFillRegionSubNode(XmlNode node){
			List<EdgeInfo> edgeLoop = new List<EdgeInfo>();
			XmlNodeList nodeList = node.ChildNodes;
			// Each child is read as an edge whatever its name. Missing points or bulge become
			// zero.
			foreach(XmlNode mnode in nodeList){
				EdgeInfo tempEdge = ReadEdgeSubNode(mnode);
				if(tempEdge != null){
					edgeLoop.Add(tempEdge);
				}
			}
			
			return new FillRegion(edgeLoop,PenColor.PC_Black);
		}
		
		/// <param name="node">XmlNode to be dealed with.</param>
		private static TextNoteInfo ReadTextNoteSubNode(XmlNode node){
			string tempString = ReadStringSubNode(node, "String");
			XYZ center = ReadPointSubNode(node, "Position");
			double dWidth = ReadDoubleSubNode(node, "Width");
			double dHeight = ReadDoubleSubNode(node, "Height");

			// Text height is not stored and is derived from the box: a Height of 10 gives a text
			// height of 7.
			TextNoteInfo text = new TextNoteInfo(tempString,PenColor.PC_Black,dHeight*0.7,
			                                     center,dWidth,dHeight);
			return text;
		}
		
		private static XYZ ReadPointSubNode(XmlNode node, string name){
			XmlNode ptNode = node.SelectSingleNode(name);
			// A missing point element gives XYZ.Zero; a missing coordinate inside it gives 0 for
			// that axis.
			if(ptNode == null)
				return XYZ.Zero;
			double x = ReadDoubleSubNode(ptNode, "X");
			double y = ReadDoubleSubNode(ptNode, "Y");
			double z = ReadDoubleSubNode(ptNode, "Z");
			return new XYZ(x,y,z);
		}
		
		/// <summary>
		/// Reads the inner text of the first child matching name as an XPath. Returns an empty
		/// string when the child is missing or empty, and never returns null.
		/// </summary>
		private static string  ReadStringSubNode(XmlNode node, string name){
			string text = "";
			
			XmlNode textNode = node.SelectSingleNode(name);
			if(textNode == null)
				return text;
			if (textNode.InnerText.CompareTo("") != 0){
				text = textNode.InnerText;
			}
			return text;
		}
		
		private static int ReadIntSubNode(XmlNode node, string name){
			string content = ReadStringSubNode(node,name);
			try{
				// An empty or non-numeric string makes Convert throw, which is turned into 0, so
				// "" and "abc" both read as 0.
				return Convert.ToInt32(content);
			}
			catch (System.Exception){
				return 0;
			}
		}
		
		private static double ReadDoubleSubNode(XmlNode node, string name){
			string content = ReadStringSubNode(node,name);
			try{
				// Parsing uses the current culture, like the ToString calls in the double
				// NewElement overload. A bad value reads as 0.0.
				return Convert.ToDouble(content);
			}
			catch (System.Exception){
				return 0.0;
			}
		}
		
		/*************************************/
		/**************存入XML中***************/
		/*************************************/
		/// <param name="legendGroup">The LegendGroup need to be writed into file.</param>
		private static XmlNode WriteLegendGroup(XmlDocument xmlDoc, LegendGroup legendGroup){
			string graphName = "LegendGroup";
			
			XmlNode nodeGraph = xmlDoc.CreateElement(graphName);
			XmlNode nodeLegendName = NewElement(xmlDoc, "Name", legendGroup.TheName);
			nodeGraph.AppendChild(nodeLegendName);
			
			XmlNode nodeLegendKind = NewElement(xmlDoc, "Kind", (int)legendGroup.TheLegendKind);
			nodeGraph.AppendChild(nodeLegendKind);
			
			// Each Link property is passed straight to ExporterLegend, which reads its Position
			// and shape lists.
			XmlNode nodeLegendLeft = ExporterLegend(xmlDoc, legendGroup.LeftLink, "Legend_Left");
			nodeGraph.AppendChild(nodeLegendLeft);
			
			XmlNode nodeLegendRight = ExporterLegend(xmlDoc, legendGroup.RightLink,"Legend_Right");
			nodeGraph.AppendChild(nodeLegendRight);
			
			XmlNode nodeLegendTop = ExporterLegend(xmlDoc, legendGroup.TopLink, "Legend_Top");
			nodeGraph.AppendChild(nodeLegendTop);
			
			XmlNode nodeLegendBottom =ExporterLegend(xmlDoc, legendGroup.BottomLink, "Legend_Bottom");
			nodeGraph.AppendChild(nodeLegendBottom);
			
			return nodeGraph;
		}

		/// <summary>
		/// Writes curves, then texts, then regions under ShapArray. The reader splits them by
		/// element name, so this order is not needed for reading back.
		/// </summary>
		private static XmlNode ExporterLegend(XmlDocument xmlDoc, 
			Legend legend, string nodeName)
		{
			XmlNode nodeLegend = xmlDoc.CreateElement(nodeName);
			
			XmlNode nodePos = NewElement(xmlDoc,"Position",legend.Position);
			nodeLegend.AppendChild(nodePos);
			XmlNode shapsNode = xmlDoc.CreateElement("ShapArray");
			nodeLegend.AppendChild(shapsNode);
			
			List<CurveInfo> curveInfoList = legend.CurveInfoList;
			for(int i=0;i<curveInfoList.Count;i++){
				CurveInfo curveInfo = curveInfoList[i];
				XmlNode mycurve = ExporterCurve(xmlDoc, curveInfo);
				if(mycurve != null){
					shapsNode.AppendChild(mycurve);
				}
			}
			
			List<TextNoteInfo> textNoteInfoList = legend.TextNoteInfoList;
			for(int i=0;i<textNoteInfoList.Count;i++){
				TextNoteInfo text = textNoteInfoList[i];
				XmlNode mytext = ExporterText(xmlDoc, text);
				if(mytext != null){
					shapsNode.AppendChild(mytext);
				}
			}
			
			List<FillRegion> fillRegionList = legend.FillRegionList;
			for(int i=0;i<fillRegionList.Count;i++){
				
				FillRegion pFillRegion = fillRegionList[i];
				XmlNode tempNode = ExporterFillRegion(xmlDoc, pFillRegion);
				if(tempNode != null){
					shapsNode.AppendChild(tempNode);
				}
			}
			
			return nodeLegend;
		}
		
		/// <summary>
		/// Only the geometry is written; color and width come back as the fixed defaults in
		/// ReadCurveSubNode.
		/// </summary>
		private static XmlNode ExporterCurve(XmlDocument xmlDoc, 
			CurveInfo curve)
		{
			XmlNode nodeCurve = xmlDoc.CreateElement("Curve");
			
			XmlNode nodePs = NewElement(xmlDoc,"StartPoint",curve.CurveObj.StartPoint);
			nodeCurve.AppendChild(nodePs);
			XmlNode nodePe = NewElement(xmlDoc,"EndPoint",curve.CurveObj.EndPoint);
			nodeCurve.AppendChild(nodePe);
			
			XmlNode nodeBulge = NewElement(xmlDoc,"Bugle",curve.CurveObj.Bulge);
			nodeCurve.AppendChild(nodeBulge);
			
			return nodeCurve;
		}
		
		/// <summary>
		/// The text height is not written. ReadTextNoteSubNode rebuilds it as 0.7 times the Height
		/// written here.
		/// </summary>
		private static XmlNode ExporterText(XmlDocument xmlDoc, 
			TextNoteInfo text)
		{
			XmlNode nodeText = xmlDoc.CreateElement("Text");
			
			XmlNode nodeStr = NewElement(xmlDoc,"String",text.m_Text);
			nodeText.AppendChild(nodeStr);
			
			XmlNode nodePos = NewElement(xmlDoc,"Position",text.m_Center);
			nodeText.AppendChild(nodePos);
			
			XmlNode nodeWidth = NewElement(xmlDoc,"Width",text.m_BoundingBoxWidth);
			nodeText.AppendChild(nodeWidth);
			
			XmlNode nodeHeight = NewElement(xmlDoc,"Height",text.m_BoundingBoxHeight);
			nodeText.AppendChild(nodeHeight);
			
			return nodeText;
		}
		
		/// <summary>
		/// Writes each edge as an Edge child with start, end and bulge, in loop order.
		/// ReadFillRegionSubNode reads these children back in the same order.
		/// </summary>
		private static XmlNode ExporterFillRegion(XmlDocument xmlDoc, FillRegion pFillRegion)
		{
			XmlNode nodeRegion = xmlDoc.CreateElement("Region");
			
			List<EdgeInfo> edgeList = pFillRegion.EdgeLoop;
			for(int i=0; i<edgeList.Count; i++){
				XmlNode nodeEdge = xmlDoc.CreateElement("Edge");
				
				EdgeInfo curEdge = edgeList[i];
				XmlNode nodePs = NewElement(xmlDoc,"StartPoint",curEdge.StartPoint);
				nodeEdge.AppendChild(nodePs);
				
				XmlNode nodePe = NewElement(xmlDoc,"EndPoint",curEdge.EndPoint);
				nodeEdge.AppendChild(nodePe);
				
				XmlNode nodeBulge = NewElement(xmlDoc,"Bugle",curEdge.Bulge);
				nodeEdge.AppendChild(nodeBulge);
				
				nodeRegion.AppendChild(nodeEdge);
			}
			
			return nodeRegion;
		}
		
		/*************************************/
		/************创建XML节点的函数**********/
		/*************************************/
		
		private static XmlNode NewElement(XmlDocument xmlDoc, string elementName, 
		                                  string putText)
		{
			XmlNode node = xmlDoc.CreateElement(elementName);
			node.InnerText = putText;
			return node;
		}
		
		private static XmlNode NewElement(XmlDocument xmlDoc, string elementName, 
		                                  int putValue)
		{
			string putText = putValue.ToString();
			return NewElement(xmlDoc, elementName, putText);
		}
		
		private static XmlNode NewElement(XmlDocument xmlDoc, string elementName, 
		                                  double putValue)
		{
			string putText = putValue.ToString();
			return NewElement(xmlDoc, elementName, putText);
		}
		
		/// <summary>
		/// Writes X, Y and Z children, the layout ReadPointSubNode reads; for example, (1,2,0)
		/// becomes three children holding 1, 2 and 0.
		/// </summary>
		private static XmlNode NewElement(XmlDocument xmlDoc, string elementName, 
		                                  XYZ pt)
		{
			XmlNode node = xmlDoc.CreateElement(elementName);
			
			XmlNode nodeX = NewElement(xmlDoc, "X", pt.X);
			node.AppendChild(nodeX);
			
			XmlNode nodeY = NewElement(xmlDoc, "Y", pt.Y);
			node.AppendChild(nodeY);
			
			XmlNode nodeZ = NewElement(xmlDoc, "Z", pt.Z);
			node.AppendChild(nodeZ);
			
			return node;
		}
	}
}
