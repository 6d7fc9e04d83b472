/*
 * Makes sure a panel and its electrical circuit carry a set of shared parameters grouped under one
 * electrical-data group. For each of the two elements, the instance is probed for every name in a
 * name-to-type table. The first missing name triggers a single insertion call that passes the
 * whole table with the electrical equipment or electrical circuit category, and probing then
 * stops. The panel table holds ten entries and the circuit table eight; the panel's extra two are
 * a Text and a Number entry.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;

using Autodesk.Revit.DB.Electrical;

using Autodesk.Revit.DB.Mechanical;

using Autodesk.Revit.UI;

using Autodesk.Revit.UI.Selection;

using System.Windows.Forms;







namespace CalriFen.PowerSystem

{
    class ElectricSystemCommand

    {

        /// <summary>
        /// 添加配电柜的共享参数
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="panel"></param>
        /// <param name="eleSys"></param>
        public static void AddShardParameters(Autodesk.Revit.DB.Document doc, Autodesk.Revit.DB.FamilyInstance panel, ElectricalSystem eleSys)
        {
            // Keys must stay distinct, since Dictionary.Add throws on a duplicate name.
            Dictionary<string, Autodesk.Revit.DB.ParameterType> panelPara = new Dictionary<string, Autodesk.Revit.DB.ParameterType>();
           
            panelPara.Add("导线截面", Autodesk.Revit.DB.ParameterType.Text);
            panelPara.Add("敷设方式", Autodesk.Revit.DB.ParameterType.Text);
            panelPara.Add("穿管类型", Autodesk.Revit.DB.ParameterType.Text);
            panelPara.Add("开关名称", Autodesk.Revit.DB.ParameterType.Text);
            panelPara.Add("开关规格", Autodesk.Revit.DB.ParameterType.Text);
            panelPara.Add("开关型号", Autodesk.Revit.DB.ParameterType.Text);
            panelPara.Add("穿管管径", Autodesk.Revit.DB.ParameterType.Length);
            panelPara.Add("导线类别", Autodesk.Revit.DB.ParameterType.Text);
            panelPara.Add("负荷名称", Autodesk.Revit.DB.ParameterType.Text);
            panelPara.Add("功率因数", Autodesk.Revit.DB.ParameterType.Number);
            foreach (KeyValuePair<string, Autodesk.Revit.DB.ParameterType> item in panelPara)
            {
                // Only the given panel instance is checked; if all ten names already exist on it,
                // no insertion is made for the equipment category.
                Autodesk.Revit.DB.Parameter p = panel.get_Parameter(item.Key);
                if (null == p)
                {
                    // The full table is passed rather than only the missing name, and the break
                    // limits the work to at most one insertion call per category however many
                    // names are missing.
                    Assist.SharedParameter.InsertSharedParameter(doc, Autodesk.Revit.DB.BuiltInCategory.OST_ElectricalEquipment, "电气数据", panelPara, true);
                    break;
                }
            }
            Dictionary<string, Autodesk.Revit.DB.ParameterType> circuitPara = new Dictionary<string, Autodesk.Revit.DB.ParameterType>();
            circuitPara.Add("导线截面", Autodesk.Revit.DB.ParameterType.Text);
            circuitPara.Add("敷设方式", Autodesk.Revit.DB.ParameterType.Text);
            circuitPara.Add("穿管类型", Autodesk.Revit.DB.ParameterType.Text);
            circuitPara.Add("开关名称", Autodesk.Revit.DB.ParameterType.Text);
            circuitPara.Add("开关规格", Autodesk.Revit.DB.ParameterType.Text);
            circuitPara.Add("开关型号", Autodesk.Revit.DB.ParameterType.Text);
            circuitPara.Add("穿管管径", Autodesk.Revit.DB.ParameterType.Length);
            circuitPara.Add("导线类别", Autodesk.Revit.DB.ParameterType.Text);
            foreach (KeyValuePair<string, Autodesk.Revit.DB.ParameterType> item in circuitPara)
            {
                // Same probe against the circuit: if only one of the eight names is missing, the
                // loop reaches it, inserts the whole table once and exits.
                Autodesk.Revit.DB.Parameter p = eleSys.get_Parameter(item.Key);
                if (null == p)
                {
                    Assist.SharedParameter.InsertSharedParameter(doc, Autodesk.Revit.DB.BuiltInCategory.OST_ElectricalCircuit, "电气数据", circuitPara, true);
                    break;
                }
            }
        }
    }
}
