/*
 * Sizes fire sprinkler piping in Revit by counting the sprinklers downstream of each pipe or
 * fitting and looking up a diameter in a SQLite table. The chosen danger index and id are kept in
 * an XML marking file that is loaded once, when the object is built. ChangeDiameter flattens an
 * ElementNode tree into PipeInfo records with AddElementNode and counts sprinklers below each
 * element with GetSprinklerNum. It then turns each count into a diameter with
 * GetPDiameterBySprinklers, using Fire_PtDn rows such as those GetListFirePtDn returns for a
 * danger id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Plumbing;
using WelviVio.Revit;
using System.Data;
using System.Xml;

namespace WelviVio.DataModel
{
	public class SprinklerCalOperate
	{
		private string markPath = WelviVio.LIB.Product.InstallLocation + "\\Data\\HYMarking.xml";
		private string dataSource = WelviVio.LIB.Product.InstallLocation + "\\Data\\HYMEPDatasource.db";
		private XmlDocument xmlDoc = new XmlDocument();
		/// <summary>
		/// Loads the marking XML and points the SQLite helper at the data file, so every later
		/// read, save and query depends on both files being present.
		/// </summary>
		public SprinklerCalOperate()
		{
			xmlDoc.Load(markPath);
			LIB.SQLiteDataOperate.SetDataSource(dataSource);
		}

		/// <summary>
		/// Reads from the copy loaded at construction, so it sees saves made through this object
		/// but not later edits to the file; non-numeric text makes Convert.ToInt32 throw.
		/// </summary>
		public int GetDangerIndex()
		{
			int dIndex = 0;
			XmlNode markingNode = xmlDoc.SelectSingleNode("Marking");
			XmlNode indexNode = markingNode.SelectSingleNode("DangerIndex");
			dIndex = Convert.ToInt32(indexNode.InnerText);
			return dIndex;
		}

		public int GetDangerId()
		{
			int dId = 0;
			XmlNode markingNode = xmlDoc.SelectSingleNode("Marking");
			XmlNode IdNode = markingNode.SelectSingleNode("DangerID");
			dId = Convert.ToInt32(IdNode.InnerText);
			return dId;
		}

		/// <summary>
		/// Rewrites the whole XML document to markPath on each save.
		/// </summary>
		public void SaveDangerIndex(string dIndex)
		{
			XmlNode markingNode = xmlDoc.SelectSingleNode("Marking");
			XmlNode indexNode = markingNode.SelectSingleNode("DangerIndex");
			indexNode.InnerText = dIndex;
			xmlDoc.Save(markPath);
		}

		public void SaveDangerId(string dangerId)
		{
			XmlNode markingNode = xmlDoc.SelectSingleNode("Marking");
			XmlNode IdNode = markingNode.SelectSingleNode("DangerID");
			IdNode.InnerText = dangerId;
			xmlDoc.Save(markPath);
		}

		public List<BIM.Fire_Danger> GetListFireDanger()
		{
			List<BIM.Fire_Danger> listReturn = new List<BIM.Fire_Danger>();
			// Only MissingFieldException is caught and turned into a null result, so callers must
			// handle null as well as an empty list; other failures propagate.
			try
			{
				string sql = "select * from [Fire_Danger]";
				DataTable dt = LIB.SQLiteDataOperate.ExecQuery(sql);
				foreach (DataRow row in dt.Rows)
				{
					BIM.Fire_Danger fd = new BIM.Fire_Danger();
					fd.Id = Convert.ToInt32(row["id"]);
					fd.DangerLevel = Convert.ToString(row["wxdj"]);
					fd.MaxDia = Convert.ToInt32(row["maxdn"]);
					fd.Distance = Convert.ToDouble(row["dis"]);
					listReturn.Add(fd);
				}
				return listReturn;
			}
			catch (MissingFieldException)
			{
				return null;
			}
		}

		public List<BIM.Fire_PtDn> GetListFirePtDn(int danId)
		{
			List<BIM.Fire_PtDn> listReturn = new List<BIM.Fire_PtDn>();
			try
			{
				string sql = string.Format("select * from [Fire_PtDN] where dangerid={0}", danId);
				DataTable dt = LIB.SQLiteDataOperate.ExecQuery(sql);
				foreach (DataRow row in dt.Rows)
				{
					BIM.Fire_PtDn fd = new BIM.Fire_PtDn();
					fd.Id = Convert.ToInt32(row["id"]);
					fd.DangerId = Convert.ToInt32(row["dangerid"]);
					fd.Diameter = Convert.ToInt32(row["DN"]);
					fd.SprinklerNum = Convert.ToInt32(row["ptnum"]);
					// Every row gets the same AddInfo value.
					fd.AddInfo = BIM.AddSprinklerDiameter.Only1;
					listReturn.Add(fd);
				}
				return listReturn;
			}
			catch (MissingFieldException)
			{
				return null;
			}
		}

		/// <summary>
		/// Passes the SQL through unchanged and returns the helper's success flag.
		/// </summary>
		public bool ExecuteCmdPT(string sql)
		{
			bool isSuccess = false;
			isSuccess = LIB.SQLiteDataOperate.ExecuteCommand(sql);
			return isSuccess;
		}

		/// <summary>
		/// Walks the parent-id links recursively and adds one to sNum for each sprinkler found at
		/// any depth below elemId; the element itself is never counted.
		/// </summary>
		public void GetSprinklerNum(string elemId, List<PipeInfo> listInfo, ref int sNum)
		{
			List<string> listChildElementId = new List<string>();
			foreach (PipeInfo pInfo in listInfo)
			{
				string pId = pInfo.ParentId;
				if (pId == elemId)
				{
					listChildElementId.Add(pInfo.ElemId);
					Element element = pInfo.ENode.Element;
					if (element is FamilyInstance)
					{
						BuiltInCategory bic = (BuiltInCategory)(element.Category.Id.IntegerValue);
						if (bic == BuiltInCategory.OST_Sprinklers)
						{
							sNum = sNum + 1;
						}
					}
				}
			}
			if (listChildElementId.Count > 0)
			{
				foreach (var id in listChildElementId)
				{
					GetSprinklerNum(id, listInfo, ref sNum);
				}
			}
		}

		/// <summary>
		/// Depth-first flattening: the root gets an empty ParentId, every later node uses its
		/// Preview element's id, and the Next chain is followed before SubElementNode branches.
		/// </summary>
		public void AddElementNode(ElementNode eNode, ref List<PipeInfo> listInfo, ref int id)
		{
			if (eNode == null)
			{
				return;
			}
			PipeInfo pInfo = new PipeInfo();
			// id counts the nodes added so far, so only the first call sees zero.
			if (id == 0)
			{
				pInfo.ParentId = "";
			}
			else
			{
				pInfo.ParentId = eNode.Preview.Element.Id.ToString();
			}
			id = id + 1;
			pInfo.ElemId = eNode.Element.Id.ToString();
			pInfo.ENode = eNode;
			listInfo.Add(pInfo);
			AddElementNode(eNode.Next, ref listInfo, ref id);
			if (eNode.SubElementNode != null)
			{
				foreach (var enode in eNode.SubElementNode)
				{
					AddElementNode(enode, ref listInfo, ref id);
				}
			}
		}

		/// <summary>
		/// Index 0 collects pipes with no downstream sprinklers. Index 1 collects every pipe
		/// visited, whether or not Set succeeded. Pipes and fittings with 0 sprinklers are not resized.
		/// </summary>
		public IList<Element>[] ChangeDiameter(ElementNode eNode, List<BIM.Fire_PtDn> listPtNum, int maxDiameter)
		{
			IList<Element>[] listReturnError = new IList<Element>[2];
			listReturnError[0] = new List<Element>();
			listReturnError[1] = new List<Element>();
			List<PipeInfo> listInfo = new List<PipeInfo>();
			int id = 0;
			int count = 0;
			AddElementNode(eNode, ref listInfo, ref id);
			foreach (PipeInfo pInfo in listInfo)
			{
				Pipe p = pInfo.ENode.Element as Pipe;
				if (p != null)
				{
					int sNum = 0;
					GetSprinklerNum(p.Id.ToString(), listInfo, ref sNum);
					if (sNum < 1)
					{
						listReturnError[0].Add(pInfo.ENode.Element);
						listReturnError[1].Add(pInfo.ENode.Element);
						continue;
					}
					// The table diameter is divided by 304.8, the number of millimetres in a foot,
					// because Revit stores lengths in feet.
					int diaFeet =GetPDiameterBySprinklers(sNum, listPtNum, maxDiameter);
					Parameter pa = p.get_Parameter(BuiltInParameter.RBS_PIPE_DIAMETER_PARAM);
					if (pa.Set(diaFeet / 304.8))
					{
						// count, shown in the message box, counts only pipes whose Set returned
						// true; fittings are never counted.
						count++;
					}
					listReturnError[1].Add(pInfo.ENode.Element);
				}
				FamilyInstance fi = pInfo.ENode.Element as FamilyInstance;
				if (fi != null)
				{
					BuiltInCategory bic = (BuiltInCategory)(fi.Category.Id.IntegerValue);
					if (bic == BuiltInCategory.OST_PipeFitting)
					{
						int sNum = 0;
						GetSprinklerNum(fi.Id.ToString(), listInfo, ref sNum);
						if (sNum < 1)
						{
							continue;
						}
						int diaFeet =GetPDiameterBySprinklers(sNum, listPtNum, maxDiameter);
						foreach (Parameter pa in fi.Parameters)
						{
							// The fitting parameters are matched by their display name; the first
							// takes half the diameter and the second takes the full diameter, and
							// read-only ones are skipped.
							if (pa.Definition.Name == "公称半径")
							{
								Parameter pad = pa;
								if (!pad.IsReadOnly)
								{
									pad.Set((double)diaFeet / 2 / 304.8);
								}
							}
							if (pa.Definition.Name == "公称直径")
							{
								Parameter pad = pa;
								if (!pad.IsReadOnly)
								{
									pad.Set(diaFeet / 304.8);
								}
							}
						}
					}
				}
			}
			WelviVio.Controls.HYMessageBox.Show("共确定并修改" + count + "条水管。");
			return listReturnError;
		}

		/// <summary>
		/// Sorts the caller's list in place by SprinklerNum. With rows 1→25, 3→40 and 8→50: 3
		/// sprinklers match exactly and give 40, 5 fall between 3 and 8 and give 50, and 10 is at
		/// or above the last row and gives 50. A count below the first row gives 0, and an empty
		/// list throws on index -1.
		/// </summary>
		public int GetPDiameterBySprinklers(int spNum, List<BIM.Fire_PtDn> listPtNum, int maxDia)
		{
			int diameter = 0;
			listPtNum.Sort(delegate(BIM.Fire_PtDn first, BIM.Fire_PtDn second)
			{
				return first.SprinklerNum.CompareTo(second.SprinklerNum);
			});
			int count = listPtNum.Count;
			if (spNum >= listPtNum[count - 1].SprinklerNum)
			{
				diameter = listPtNum[count - 1].Diameter;
			}
			else
			{
				for (int i = 0; i < count - 1; i++)
				{
					if (spNum == listPtNum[i].SprinklerNum)
					{
						diameter = listPtNum[i].Diameter;
					}
					else if (spNum > listPtNum[i].SprinklerNum && spNum < listPtNum[i + 1].SprinklerNum)
					{
						diameter = listPtNum[i + 1].Diameter;
					}
				}
			}
			// Caps the result, so with maxDia 40 a looked-up 50 becomes 40.
			if(diameter >= maxDia)
			{
				return maxDia;
			}
			return diameter;
		}
	}

	/// <summary>
	/// Flat record that pairs a tree node with its own id and its parent's id as strings, so
	/// GetSprinklerNum can find children by matching ParentId.
	/// </summary>
	public class PipeInfo
	{
		private ElementNode eNode;
		private string elemId;
		private string parentId;

		public string ParentId
		{
			get
			{
				return parentId;
			}
			set
			{
				parentId = value;
			}
		}

		public string ElemId
		{
			get
			{
				return elemId;
			}
			set
			{
				elemId = value;
			}
		}

		public ElementNode ENode
		{
			get
			{
				return eNode;
			}
			set
			{
				eNode = value;
			}
		}
	}
}
