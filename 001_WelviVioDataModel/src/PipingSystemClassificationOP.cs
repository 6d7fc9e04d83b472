/*
 * Classifies a piping system name as air, fire or pipe by comparing it with the texts of the
 * matching nodes in HYPipingSystemClassification.xml, which is loaded once in the constructor.
 * Each check is an exact, case-sensitive match and returns false when no node text equals the
 * name.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;
using WelviVio.LIB;
using WelviVio.Revit;

namespace WelviVio.DataModel
{
	public class PipingSystemClassificationOP
	{
		private XmlDocument xmlDoc;

		public PipingSystemClassificationOP()
		{
			this.xmlDoc = XMLOperating.LoadXml(Path.Combine(Product.DataLocation, "HYPipingSystemClassification.xml"));
		}

		public bool IsAirSystem(string name)
		{
			var flag = false;
			List<string> texts = new List<string>();
			// Node texts are collected anew from the cached document on each call, so changes to
			// the file after construction are not seen.
			texts = XMLOperating.GetAllNodesText(this.xmlDoc, "piping/air");
			foreach (var item in texts)
			{
				if (item == name)
				{
					flag = true;
					break;
				}
			}
			return flag;
		}

		public bool IsFireSystem(string name)
		{
			var flag = false;
			List<string> texts = new List<string>();
			texts = XMLOperating.GetAllNodesText(this.xmlDoc, "piping/fire");
			foreach (var item in texts)
			{
				if (item == name)
				{
					flag = true;
					break;
				}
			}
			return flag;
		}

		public bool IsPipeSystem(string name)
		{
			var flag = false;
			List<string> texts = new List<string>();
			texts = XMLOperating.GetAllNodesText(this.xmlDoc, "piping/pipe");
			foreach (var item in texts)
			{
				if (item == name)
				{
					flag = true;
					break;
				}
			}
			return flag;
		}
	}
}
