/*
 * Builds an extruded footstep family in a new family document and saves it as an .rfa file in the
 * user temp folder. DesignExtrusionFootstep drives the flow: it opens a family document from a
 * template chosen by Revit version, runs the creator's steps inside one transaction, commits, and
 * then saves under a numbered name. The family document is kept in a field that every step shares,
 * so OpenAndActiveFamilyTemplateDocument must run before the creator is built or anything is saved
 * or closed. The number in the saved name is one past the highest number already used by families
 * loaded in the active project.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.Creation;
using System.Windows.Forms;
using System.IO;

namespace CydaRio.BalAndStepModule.CreateFootstep
{
    /// <summary>
    /// 生成族Footstep
    /// </summary>
    public class MassingFamilyDesigner
    {
        /// <summary>
        /// Cmdata参数
        /// </summary>
        private ExternalCommandData m_Revit;
        /// <summary>
        /// 族文档
        /// </summary>
        private Autodesk.Revit.DB.Document m_FamilyDocument;
        /// <summary>
        /// 族创建
        /// </summary>
        private MassingFamilyCreator m_FamilyCreator;
        /// <summary>
        /// 材质
        /// </summary>
        private ElementId m_MaterialId;


        /// <summary>
        /// Revit中app
        /// </summary>
        private Autodesk.Revit.ApplicationServices.Application m_RevitApp;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="cmdData">cm数据</param>
        /// <param name="materialId">材质Id</param>
        public MassingFamilyDesigner(ExternalCommandData cmdData, ElementId materialId)
        {
            // Only references are stored here; no family document is opened until
            // DesignExtrusionFootstep runs.
            m_Revit = cmdData;
            m_RevitApp = m_Revit.Application.Application;

            m_MaterialId = materialId;
        }

        /// <param name="familyName">族名</param>
        /// <param name="familyFilePath">路径</param>
        /// <param name="message">信息</param>
        /// <returns>返回执行结果</returns>
        public Result DesignExtrusionFootstep(List<List<LoopEdge>> hierarchicalLoopEdge, double stepHeight, ref string familyFilePath, ref string familyName,ref string symbolName, ref string message)
        {
            // The template document must exist first, because both the transaction and the creator
            // below are bound to m_FamilyDocument; if opening fails nothing has been created, so
            // there is nothing to close.
            Result result = OpenAndActiveFamilyTemplateDocument(ref message);
            if (result != Result.Succeeded)
            {
                return result;
            }

            Transaction trans = null;
            // Every creator step runs inside this one transaction, so a failure at any step rolls
            // back the geometry made by the earlier steps.
            trans = new Transaction(m_FamilyDocument);
            trans.Start("create family");

            m_FamilyCreator = new ExtrusionFootstepFamilyCreator(m_Revit, m_MaterialId, m_FamilyDocument);
            result = CreateExtrusionFootstep(hierarchicalLoopEdge, stepHeight,ref symbolName, ref message);
            if (result != Result.Succeeded)
            {
                // The state checks keep RollBack from being called on a transaction that is not
                // active.
                if (trans != null && trans.HasStarted() && !trans.HasEnded())
                {
                    trans.RollBack();
                }
                // The family document is then closed without saving, and the failing step's result
                // and message go back to the caller unchanged.
                DocumentClose();
                return result;
            }
            trans.Commit();

            // Saving follows the commit, so the file holds the created family; on success
            // familyFilePath and familyName return the generated temp path and name.
            result = SaveFamilyFile(ref familyFilePath, ref familyName);
            if (result != Result.Succeeded)
            {
                DocumentClose();
                return result;
            }

            return result;
        }

        /// <summary>
        /// Runs the six creator steps in the order written and returns the first result other than
        /// Succeeded, skipping the later steps; symbolName can change only if the run reaches
        /// AddSymbols.
        /// </summary>
        private Result CreateExtrusionFootstep(List<List<LoopEdge>> hierarchicalLoopEdge, double stepHeight,ref string symbolName, ref string message)
        {
            Result result = m_FamilyCreator.AddReferencePlanes(ref message);
            if (result != Result.Succeeded)
            {
                return result;
            }

            result = m_FamilyCreator.CreateExtrusion(hierarchicalLoopEdge, stepHeight, ref message);
            if (result != Result.Succeeded)
            {
                return result;
            }

            result = m_FamilyCreator.AddAlignments(ref message);
            if (result != Result.Succeeded)
            {
                return result;
            }

            result = m_FamilyCreator.AddParameters(ref message);
            if (result != Result.Succeeded)
            {
                return result;
            }

            result = m_FamilyCreator.AddDimensions(ref message);
            if (result != Result.Succeeded)
            {
                return result;
            }

            result = m_FamilyCreator.AddSymbols(ref symbolName,ref message);
            if (result != Result.Succeeded)
            {
                return result;
            }

            return Result.Succeeded;
        }

        /// <summary>
        /// 打开并且生成族文档
        /// </summary>
        /// <param name="message">返回信息</param>
        /// <returns>返回执行生成结果</returns>
        private Result OpenAndActiveFamilyTemplateDocument(ref string message)
        {
            // The template path is the application root plus a folder named after the Revit
            // version number; only 2012, 2013 and 2014 are mapped, and any other version throws
            // instead of returning Failed.
            string templatePath = global::Assist.AssistFunc.GetAppRootPath();
            string revitVersion = m_Revit.Application.Application.VersionNumber;

            if (revitVersion.CompareTo("2012") == 0)
            {
                templatePath = templatePath + "\\Templates\\2012\\公制常规模型.rft";
            }
            else if (revitVersion.CompareTo("2013") == 0)
            {
                templatePath = templatePath + "\\Templates\\2013\\公制常规模型.rft";
            }
            else if (revitVersion.CompareTo("2014") == 0)
            {
                templatePath = templatePath + "\\Templates\\2014\\公制常规模型.rft";
            }
            else
            {
                throw (new System.Exception("Unsupported version"));
            }

            // A null document is reported to the caller through message as a missing template
            // file.
            m_FamilyDocument = m_RevitApp.NewFamilyDocument(templatePath);
            if (null == m_FamilyDocument)
            {
                message = "族模板目录缺少‘公制常规模型.rft’文件，无法创建族文档.";
                return Result.Failed;
            }

            return Result.Succeeded;
        }

        private Result SaveFamilyFile(ref string familyFilePath, ref string familyName)
        {
            // The name is the fixed prefix plus this number, e.g. 4 gives JalvaRio4 and the path
            // temp folder + JalvaRio4.rfa, because GetTempPath already ends with a separator.
            int number = CalculateFamilyNumber();

            string dir = System.IO.Path.GetTempPath();
            familyName = "JalvaRio" + number;
            familyFilePath = dir + familyName + ".rfa";

            if (System.IO.File.Exists(familyFilePath))
            {
                System.IO.File.Delete(familyFilePath);
            }

            global::Assist.RevitVersionFuncs.SaveAs(m_FamilyDocument, familyFilePath);

            // The family document is closed after saving, so it cannot be used again once this
            // method returns.
            m_FamilyDocument.Close(true);

            return Result.Succeeded;
        }
        private int CalculateFamilyNumber()
        {
            string kitchenFamilyName = "JalvaRio";
            int lengthKitchenFamilyName = kitchenFamilyName.Length;
            List<int> list = new List<int>();

            // Numbers are read from the families loaded in the active project document, not from
            // the new family document, so the new name is one past any number already in use
            // there.
            FilteredElementCollector filter = new FilteredElementCollector(m_Revit.Application.ActiveUIDocument.Document);
            IList<Element> elementlist = filter.OfClass(typeof(Family)).ToElements();
            foreach (Element ele in elementlist)
            {
                Family family = ele as Family;
                if (null != family)
                {
                    string name = family.Name;
                    // IndexOf finds the prefix anywhere in the name, case-sensitively, and the
                    // Substring length takes everything after it: 'XJalvaRio12' gives the suffix
                    // '12'.
                    int i = name.IndexOf(kitchenFamilyName);
                    if (i != -1)
                    {
                        string strNumber = name.Substring(i + lengthKitchenFamilyName, name.Length - i - lengthKitchenFamilyName);
                        int number = 0;
                        try
                        {
                            // Convert.ToInt32 allows surrounding spaces and a sign, so
                            // 'JalvaRio-2' yields -2 and is kept; a suffix too large for an int
                            // overflows and is skipped by the catch.
                            number = Convert.ToInt32(strNumber);
                        }
                        catch (Exception)
                        {
                            // Suffixes that are empty or not numbers, as in "JalvaRio" or
                            // "JalvaRioA", are skipped.
                            continue;
                        }

                        list.Add(number);
                    }
                }
            }


            // This early return keeps list[list.Count - 1] below from indexing an empty list.
            if (list.Count == 0)
            {
                return 1;
            }

            list.Sort();

            // Takes the largest number plus one, so gaps are not reused: with JalvaRio1 and
            // JalvaRio3 loaded, the next is 4. When none is found, numbering starts at 1.
            return list[list.Count - 1] + 1;
        }

        private void DocumentClose()
        {
            // Closing with false discards unsaved changes; DesignExtrusionFootstep calls this on
            // its failure paths.
            m_FamilyDocument.Close(false);
        }
    }
}
