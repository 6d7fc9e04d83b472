/*
 * Lets the user convert grids between main and auxiliary one at a time. Execute builds one
 * MainAuxiliaryConversion and calls Convert repeatedly. Each call opens its own transaction, has
 * the user pick a grid and passes that grid's name to AxisNameManager.MainAuxiliaryConversion.
 * Because each conversion is committed separately, each grid can be undone on its own. The loop
 * ends on the first call that does not return Succeeded, including Esc at the pick prompt, since
 * that cancellation exception lands in Convert's catch and becomes Failed.
 */
using System;
using System.Text;
using System.Windows.Forms;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;

namespace CydaRio.AxisModule
{
    /// <summary>
    ///  主辅转换
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class CmdMain_AuxiliaryConversion : IExternalCommand
    {
        #region IExternalCommand Members

        /// <summary>
        /// 主辅转换
        /// </summary>
        public Result Execute(ExternalCommandData cmdData, ref string msg, ElementSet elems)
        {
            try
            {
                if (cmdData == null)
                {
                    throw new ArgumentNullException("commandData");
                }

                MainAuxiliaryConversion mac = new MainAuxiliaryConversion(cmdData);
                Result bRestult = Result.Succeeded;
                // Repeats until a conversion fails or the pick is cancelled; that is the normal
                // way out, so the command reports Succeeded after the loop whatever stopped it.
                do
                {
                    bRestult = mac.Convert();
                } while (bRestult == Result.Succeeded);

                return Result.Succeeded;
            }
            catch (Exception ex)
            {
                // Convert handles its own exceptions, so this mainly carries the null command data
                // check back to Revit.
                msg = ex.Message;
                return Result.Failed;
            }
        }

        #endregion

    }

    public class MainAuxiliaryConversion
    {
        protected ExternalCommandData m_Revit;

        public MainAuxiliaryConversion(ExternalCommandData cmdData)
        {
            m_Revit = cmdData;
        }

        public Result Convert()
        {
            Transaction trans = null;
            try
            {
                Document doc = m_Revit.Application.ActiveUIDocument.Document;
                trans = new Transaction(doc);
                // The transaction is opened before the pick so the renaming done by the name
                // manager falls inside it; every exit below either commits or rolls it back.
                trans.Start("main/auxiliary conversion");
                Selection sel = m_Revit.Application.ActiveUIDocument.Selection;

                //选择轴线
                Assist.GridFilter gridFilter = new Assist.GridFilter();
                Reference g1 = sel.PickObject(ObjectType.Element, gridFilter, "选择轴线");
                Grid ls = doc.GetElement(g1) as Grid;
                if (null == ls)
                {
                    // Caught by the handler below, which rolls back and returns Failed, ending the
                    // loop in Execute.
                    throw new ArgumentNullException("不是轴线");
                }

                AxisNameManager anm = new AxisNameManager(m_Revit);
                string psMsg = "";
                bool bRes = anm.MainAuxiliaryConversion(ls.Name, ref psMsg);
                if (bRes == false)
                {
                    // An empty psMsg only suppresses the message box; the rollback and Failed
                    // result happen either way.
                    if (psMsg.CompareTo("") != 0)
                    {
                        MessageBox.Show(psMsg);
                    }
                    if (null != trans)
                    {
                        if (trans.HasStarted() &&
                            !trans.HasEnded())
                        {
                            trans.RollBack();
                        }
                    }
                    return Result.Failed;
                }
                trans.Commit();
                return Result.Succeeded;
            }
            catch (Exception)
            {
                if (null != trans)
                {
                    if (trans.HasStarted() &&
                        !trans.HasEnded())
                    {
                        trans.RollBack();
                    }
                }
                
                return Result.Failed;
            }
        }
    }
}
