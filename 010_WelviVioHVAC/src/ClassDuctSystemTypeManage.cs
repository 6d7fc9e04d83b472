/*
 * Revit external command that opens the system type management dialog for air systems inside one
 * manual transaction. It collects every piping and mechanical system type in the document and
 * passes them to the form, together with the document, the application and the class label "风系统".
 * The transaction is committed only when the dialog returns OK. In every other outcome, including
 * cancel and exceptions, the finally block rolls back, so any changes the form made are discarded.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System.Windows.Forms;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.DB.Plumbing;
using System.Collections;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Mechanical;

namespace WelviVio.HVAC
{
    /// <summary>
    /// 风系统类型管理
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class ClassDuctSystemTypeManage : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            // Declared outside the try so that the finally block can still roll it back after an
            // exception.
            Transaction transaction = null;
            try
            {
                UIApplication UIapplication = commandData.Application;
                Autodesk.Revit.ApplicationServices.Application application = UIapplication.Application;
                Document document = UIapplication.ActiveUIDocument.Document;
                UIDocument openDoc = commandData.Application.ActiveUIDocument;
                Autodesk.Revit.DB.View viewCurrent = document.ActiveView;
                Selection selection = openDoc.Selection;

                // The transaction is started before the form is created, so any model changes the
                // form makes fall inside this transaction.
                transaction = new Transaction(document, "系统类型管理");
                //开启事务
                transaction.Start();

                List<PipingSystemType> pipTypeList = Get_PipingSystemType(document);
                List<MechanicalSystemType> mechTypeList = Get_MechanicalSystemType(document);
                string systemClass = "风系统";
                Form systemTypeWin = new SystemTypeManageForm(pipTypeList,mechTypeList,document,UIapplication, systemClass);//风系统
                // ShowDialog is modal, so the commit decision waits until the user closes the
                // form.
                DialogResult dr = systemTypeWin.ShowDialog();
                // Cancelling or closing the dialog skips the commit; the method still returns
                // Succeeded, and finally then rolls back the edits.
                if (dr == DialogResult.OK)
                    transaction.Commit();
                return Result.Succeeded;
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                // A cancelled Revit operation is reported as success rather than failure, and
                // finally still rolls back.
                return Result.Succeeded;
            }
            catch (System.Exception ex)
            {
                // Any other exception is shown to the user and reported as Failed.
                System.Windows.Forms.MessageBox.Show(ex.Message, "鸿业提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return Result.Failed;
            }
            finally
            {
                // The status check keeps a committed transaction from being rolled back.
                if (transaction != null && transaction.GetStatus() != TransactionStatus.Committed)
                {
                    //如果事务没有提交，回滚当前事务所有的修改，避免图元的创建对项目数据造成影响
                    transaction.RollBack();
                }
            }
        }
        /// <summary>
        /// 获取管道系统类型信息对象列表
        /// </summary>
        /// <param name="document">文件</param>
        /// <returns></returns>
        public List<PipingSystemType> Get_PipingSystemType(Document document)
        {
            //过滤器;
            FilteredElementCollector elementCollector = new FilteredElementCollector(document);

            //过滤出所有PipingSystemType;
            ICollection<Element> pipingSystemTypeList = elementCollector.OfClass(typeof(PipingSystemType)).ToElements();

            // OfClass already limits the results to PipingSystemType, so the as-cast yields the
            // same object, not null.
            List<PipingSystemType> list = new List<PipingSystemType>();
            foreach (Element element in pipingSystemTypeList)
            {
                PipingSystemType A1 = element as PipingSystemType;
                list.Add(A1);
            }
            return list;
        }

        /// <summary>
        /// 获取风管系统类型信息对象列表
        /// </summary>
        /// <param name="document">文件</param>
        /// <returns></returns>
        public List<MechanicalSystemType> Get_MechanicalSystemType(Document document)
        {
            //过滤器;
            FilteredElementCollector elementCollector = new FilteredElementCollector(document);

            //过滤出所有MechanicalSystemType;
            ICollection<Element> mechanicalSystemTypeList = elementCollector.OfClass(typeof(MechanicalSystemType)).ToElements();

            // Same pattern as the piping collector, restricted to MechanicalSystemType by OfClass.
            List<MechanicalSystemType> list = new List<MechanicalSystemType>();
            foreach (Element element in mechanicalSystemTypeList)
            {
                MechanicalSystemType A1 = element as MechanicalSystemType;
                list.Add(A1);
            }
            return list;
        }
    }
}
