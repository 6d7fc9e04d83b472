/*
 * Binds four shared parameters to sprinkler instances through HYRevitTools.SetInstanceParameter,
 * each using the shared-parameter file HYShared Parameters.txt from the product data folder and
 * the group 喷头布置. The radius and hazard-level methods pass true as the final flag and the spacing
 * methods pass false, and each returns the helper's result.
 */
using System.IO;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using WelviVio.LIB;
using WelviVio.Revit;

namespace WelviVio.DataModel
{
	public class HYParametersSetting
	{
		private UIApplication uiApp;
		private string path = "";

		public HYParametersSetting(UIApplication uiApp)
		{
			// The path is fixed once here and reused by every call.
			this.path = Path.Combine(Product.DataLocation, "HYShared Parameters.txt");
			this.uiApp = uiApp;
		}

		public bool SetSprinklersRudioShareParam()
		{
			return HYRevitTools.SetInstanceParameter(this.uiApp, path, "喷头布置", "喷淋半径", BuiltInCategory.OST_Sprinklers, true);
		}

		public bool SetSprinklersDangerShareParam()
		{
			return HYRevitTools.SetInstanceParameter(this.uiApp, path, "喷头布置", "危险等级", BuiltInCategory.OST_Sprinklers, true);
		}

		public bool SetSprinklersRowDistanceShareParam()
		{
			return HYRevitTools.SetInstanceParameter(this.uiApp, path, "喷头布置", "行间距", BuiltInCategory.OST_Sprinklers, false);
		}

		public bool SetSprinklersColDistanceShareParam()
		{
			return HYRevitTools.SetInstanceParameter(this.uiApp, path, "喷头布置", "列间距", BuiltInCategory.OST_Sprinklers, false);
		}
	}
}
