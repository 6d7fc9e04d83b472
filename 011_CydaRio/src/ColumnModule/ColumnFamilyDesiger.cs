/*
 * Builds a column family document from profile data and saves it as a family file in the temporary
 * folder. Design opens a family template chosen by the Revit version number. Inside one
 * transaction, an IrregularColumnFamilyCreator then runs a fixed sequence of build steps. The
 * first step that does not succeed stops the sequence, rolls back, and closes the family document
 * unsaved. On success the transaction is committed, and the document is saved under the family
 * name and closed. The family document field is set by the open step and used by every later step.
 */
using System;
using Autodesk.Revit.DB;
using autodesk = Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using DataDefine = CydaRio.ColumnModule.DataDefine;
using System.IO;

namespace CydaRio.ColumnModule
{
    public class ColumnFamilyDesiger
    {
        private Autodesk.Revit.UI.ExternalCommandData m_Revit = null;
        private Autodesk.Revit.DB.Document m_FamilyDocument = null;

        private DataDefine.ColumnFamily m_FamilyInfos;
        private ElementId m_MaterialId;
        private ColumnFamilyCreator m_FamilyCreator = null;
        private Autodesk.Revit.ApplicationServices.Application m_RevitApp = null;
        /// <summary>
        /// Only stores the inputs; no document is opened until Design runs.
        /// </summary>
        public ColumnFamilyDesiger(Autodesk.Revit.UI.ExternalCommandData cmdData, DataDefine.ColumnFamily familyInfos,ElementId materialId)
        {
            m_Revit = cmdData;
            m_RevitApp = m_Revit.Application.Application;
            m_FamilyInfos = familyInfos;
            m_MaterialId = materialId;
        }
  
        /// <summary>
        /// familyFilePath is written only after every build step succeeds; an unsupported version
        /// throws out of this method instead of returning a result.
        /// </summary>
        public Autodesk.Revit.UI.Result Design(ref string familyFilePath, ref string message)
        {
            Autodesk.Revit.UI.Result result = OpenAndActiveFamilyTemplateDocument(ref message);
            if (result != Autodesk.Revit.UI.Result.Succeeded)
            {
                return result;
            }

            Transaction trans = null;
            trans = new Transaction(m_FamilyDocument);
            trans.Start("create family");
            // The creator is constructed after the transaction starts and is handed
            // m_FamilyDocument, so its edits fall under this transaction.
            m_FamilyCreator = new IrregularColumnFamilyCreator(m_Revit, m_FamilyInfos, m_MaterialId, m_FamilyDocument);
            result = Create(ref message);
            if (result != Autodesk.Revit.UI.Result.Succeeded)
            {
                if (trans != null && trans.HasStarted() && !trans.HasEnded())
                {
                    trans.RollBack();
                }
                DocumentClose();
                return result;
            }
            trans.Commit();
            result = SaveFamilyFile(ref familyFilePath, ref message);
            if (result != Autodesk.Revit.UI.Result.Succeeded)
            {
                DocumentClose();
                return result;
            }
            return result;
        }

        /// <summary>
        /// Runs the build steps in a fixed order: planes, extrusion, alignments, parameters,
        /// dimensions, symbols. It returns the first non-Succeeded result unchanged, so Design
        /// passes Cancelled and Failed through as they are.
        /// </summary>
        private Autodesk.Revit.UI.Result Create(ref string message)
        {
            Autodesk.Revit.UI.Result result = m_FamilyCreator.AddReferencePlanes(ref message);
            if (result != Autodesk.Revit.UI.Result.Succeeded)
            {
                return result;
            }
            result = m_FamilyCreator.CreateExtrusion(ref message);
            if (result != Autodesk.Revit.UI.Result.Succeeded)
            {
                return result;
            }
            result = m_FamilyCreator.AddAlignments(ref message);
            if (result != Autodesk.Revit.UI.Result.Succeeded)
            {
                return result;
            }
            result = m_FamilyCreator.AddParameters(ref message);
            if (result != Autodesk.Revit.UI.Result.Succeeded)
            {
                return result;
            }
            result = m_FamilyCreator.AddDimensions(ref message);
            if (result != Autodesk.Revit.UI.Result.Succeeded)
            {
                return result;
            }
            result = m_FamilyCreator.AddSymbols(ref message);
            if (result != Autodesk.Revit.UI.Result.Succeeded)
            {
                return result;
            }
            return Autodesk.Revit.UI.Result.Succeeded;
        }

        private Autodesk.Revit.UI.Result OpenAndActiveFamilyTemplateDocument(ref string message)
        {
            string path = global::Assist.AssistFunc.GetAppRootPath();

            // Only the version numbers 2012, 2013 and 2014 select a template folder under the
            // application root.
            string verString = m_Revit.Application.Application.VersionNumber;
            if (verString.CompareTo("2012") == 0)
            {
                path += @"\Templates\2012\公制柱.rft";
            }
            else 
            if (verString.CompareTo("2013") == 0)
            {
                path += @"\Templates\2013\公制柱.rft";
            }else 
         if (verString.CompareTo("2014") == 0)
         {
             path += @"\Templates\2014\公制柱.rft";
         }
            else
            {
                throw new Exception("Unsupported version");
            }
           
            // A null document is reported through message, with Failed.
            m_FamilyDocument = m_RevitApp.NewFamilyDocument(path);
            if (m_FamilyDocument == null)
            {
                message = "族模板目录缺少‘公制柱.rft’文件，无法创建族文档.";
                return Autodesk.Revit.UI.Result.Failed;
            }
            return Autodesk.Revit.UI.Result.Succeeded;
        }

        private Autodesk.Revit.UI.Result SaveFamilyFile(ref string familyFilePath, ref string message)
        {
            string path = Path.GetTempPath();
            // The path is the temp folder, plus the family name, plus .rfa; a family named C1 goes
            // to C1.rfa there. An existing file with that name is deleted first, so the save does
            // not meet an existing file.
            familyFilePath = path + m_FamilyInfos.Name + ".rfa";
            if (File.Exists(familyFilePath))
            {
                File.Delete(familyFilePath);
            }
            global::Assist.RevitVersionFuncs.SaveAs(m_FamilyDocument, familyFilePath);
            // The document is closed here after saving, so Design does not close it again on the
            // success path.
            m_FamilyDocument.Close(true);
            return Autodesk.Revit.UI.Result.Succeeded;
        }

        private void DocumentClose()
        {
            // Closes without saving, which discards the family document on the failure paths.
            m_FamilyDocument.Close(false);
        }
    }
}
