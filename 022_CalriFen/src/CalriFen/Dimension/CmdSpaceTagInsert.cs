/*
 * Places space tags in the active view. HYExcute keeps reopening the dialog; on OK it loads the
 * chosen tag family into m_doc and takes its first symbol. It then either tags spaces one pick at
 * a time or tags a multi-selection. Each tag goes through ImpSpaceTagInsert in its own
 * transaction, which first deletes existing space tags whose space shares the target's name and
 * number. It then creates a tag at the space's location point and switches it to the chosen type.
 * m_doc and m_uiDoc are inherited from the base command.
 */
using System;
using System.Windows.Forms;
using WelviVio.Revit;
using Autodesk.Revit.UI;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.UI.Selection;
using SolneRio.DataManager;
using System.Collections.Generic;

namespace CalriFen.Dimension
{
    /// <summary>
    /// 批量空间标记
    /// </summary>
    [Regeneration(RegenerationOption.Manual),
    Transaction(TransactionMode.Manual)]
    public class CmdSpaceTagInsert : global::Assist.HYCommandManual
    {
        protected override Result HYExcute(ExternalCommandData cmdData, ref string message, ElementSet elements)
        {
            using (DlgSpaceTagInsert dlg = new DlgSpaceTagInsert(cmdData.Application))
            {
                try
                {


                    // Runs one tagging pass per OK. Cancel ends the loop, and so does any
                    // exception, because the catch sits outside the loop.
                    while (true)
                    {
                        DialogResult opcion = dlg.ShowDialog();
                        if (opcion == DialogResult.OK)
                        {
                            Family temfamily = ((DbFamily)dlg.cbxSymbol.SelectedItem).Load(m_doc);
                            FamilySymbolSetIterator familysymbole = temfamily.Symbols.ForwardIterator();
                            FamilySymbol m_Symbol = null;
                            familysymbole.Reset();//初始化
                            // Keeps only the first symbol. A family with none leaves m_Symbol
                            // null; the later tagSymbol.Id then throws inside DoInsert's try and
                            // is swallowed, so no tag is made.
                            while (familysymbole.MoveNext())
                            {
                                m_Symbol = familysymbole.Current as FamilySymbol;
                                break;
                            }
                            // With rbSelection unchecked, spaces are picked one by one; otherwise
                            // they are picked as a batch.
                            if (!dlg.rbSelection.Checked)
                            {
                                SingleTagInsert(cmdData, dlg.tbxTag.Text.Trim(), m_Symbol);
                            }
                            else
                            {
                                SelectionTagInsert(cmdData, dlg.tbxTag.Text.Trim(), m_Symbol);
                            }
                        }
                        else
                        {
                            break;
                        }
                    }
                }
                catch (Exception)
                {

                }

                // Reached after Cancel or after any caught exception; the base result is returned
                // either way.
                return base.HYExcute(cmdData, ref message, elements);

            }
        }

        private void SingleTagInsert(ExternalCommandData cmdData, string strTag, FamilySymbol fs)
        {
            UIDocument uiDoc = cmdData.Application.ActiveUIDocument;
            Autodesk.Revit.UI.Selection.Selection selection = uiDoc.Selection;
            try
            {
                // Repeats picks until PickObject throws, which Revit does when the user cancels;
                // the empty catch turns that into a normal return.
                while (true)
                {
                    Reference r = selection.PickObject(ObjectType.Element, new global::Assist.SpaceFilter(), "请选择需要标记的空间");
                    Autodesk.Revit.DB.Mechanical.Space m_Space = RevitDocumentExtension.GetElementById(m_uiDoc.Document, r.ElementId) as Autodesk.Revit.DB.Mechanical.Space;
                    DoInsert(strTag, m_Space, fs);
                }
            }
            catch
            {

            }
        }

        private void SelectionTagInsert(ExternalCommandData cmdData, string strTag, FamilySymbol fs)
        {
            UIDocument uiDoc = cmdData.Application.ActiveUIDocument;

            Selection selection = uiDoc.Selection;

            // A cancelled PickObjects throws out of this method into the catch in HYExcute, which
            // also ends the dialog loop.
            IList<Reference> rList = selection.PickObjects(ObjectType.Element, new global::Assist.SpaceFilter(), "请选择要标记的空间");

            foreach (Reference r in rList)
            {
                Autodesk.Revit.DB.Mechanical.Space m_Space = RevitDocumentExtension.GetElementById(m_uiDoc.Document, r.ElementId) as Autodesk.Revit.DB.Mechanical.Space;
                DoInsert(strTag, m_Space, fs);
            }
        }

        private void DoInsert(string strTag, Autodesk.Revit.DB.Mechanical.Space space, FamilySymbol tagSymbol)
        {
            try
            {
                if (space != null)
                {
                    // Both branches make the same call, and the text is not passed on; only an
                    // empty tag text skips tagging.
                    if (strTag == "<默认>")
                    {
                        ImpSpaceTagInsert(m_uiDoc, space, tagSymbol.Id);


                    }

                    else if (strTag != "")
                    {
                        ImpSpaceTagInsert(m_uiDoc, space, tagSymbol.Id);

                    }
                }
            }
            catch
            {

            }
        }

        private void ImpSpaceTagInsert(UIDocument m_uiDoc, Autodesk.Revit.DB.Mechanical.Space space, ElementId tId)
        {
            Transaction t = new Transaction(m_uiDoc.Document, "TAG");
            t.Start();
            try
            {
                IList<Element> SpaceTagList = global::Assist.ElementFiltering.FindSpecialElements(m_uiDoc.Document, typeof(SpatialElementTag), (BuiltInCategory)global::Assist.BuiltInCategorySet.OST_MEPSpaceTags);
                foreach (Element em in SpaceTagList)
                {


                    // Because matching is by name and number, a tag of any other space with the
                    // same pair is deleted as well.
                    if (((SpaceTag)em).Space.Name == space.Name && ((SpaceTag)em).Space.Number == space.Number)
                    {
                        m_uiDoc.Document.Delete(em);
                    }
                }
                // The space must have a point location. A failed cast or a failed creation throws,
                // and the catch rolls back the deletions too.
                SpaceTag m_SpaceTag = m_uiDoc.Document.Create.NewSpaceTag(space, new UV(((LocationPoint)space.Location).Point.X, ((LocationPoint)space.Location).Point.Y), m_uiDoc.ActiveView);
                m_SpaceTag.ChangeTypeId(tId);
                t.Commit();
            }
            catch { t.RollBack(); }
        }

    }
}
