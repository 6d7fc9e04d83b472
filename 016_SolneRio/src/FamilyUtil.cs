/*
 * Reads parameter lists and preview images from Revit family files into Windows Forms controls.
 * The two GetFamilyParams overloads open the family file as a separate document, walk its
 * FamilyManager parameters while skipping formula-driven ones, and close it without saving.
 * GetFamilyInstanceParam instead loads the family into the active document and places a temporary
 * instance to read its parameters. LoadFamily, GetName and GetPreview are shared helpers; loading
 * reuses a family already in the document, found by the file name without folder or extension.
 * Watch times an operation between Start and Stop and reports through message boxes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.UI;


namespace SolneRio
{
    public class FamilyUtil
    {
        /// <summary>
        /// The values in Rows.Add must stay in the grid's column order: name, a true flag,
        /// parameter type, id, display unit, storage type and group. Any exception is swallowed, so
        /// the grid can be left partly filled.
        /// </summary>
        public static void GetFamilyParams(UIApplication m_uiApp, string familyFileName, DataGridView dgv)
        {
            Document doc = m_uiApp.Application.OpenDocumentFile(familyFileName);
            try
            {
                if (doc.IsFamilyDocument)
                {
                    FamilyManager mag = doc.FamilyManager;
                    FamilyParameterSet ps = mag.Parameters;
                    foreach (FamilyParameter item in ps)
                    {
                        if (item.Formula == null)
                        {
                            string paraName = item.Definition.Name;
                            DisplayUnitType paraUnitType = DisplayUnitType.DUT_UNDEFINED;
                            // Reading the unit can throw. When it does, DUT_UNDEFINED is kept so
                            // the row can still be added.
                            try { paraUnitType = item.DisplayUnitType; }
                            catch { }

                            dgv.Rows.Add(paraName, true, item.Definition.ParameterType, item.Id.IntegerValue, paraUnitType, item.StorageType, item.Definition.ParameterGroup);
                        }
                    }
                }
            }
            catch { }
            finally
            {
                // The document is closed without saving, so the family file on disk is not changed
                // by this read.
                doc.Close(false);//不保存关闭文档
            }

        }

        //获取族参数，自定义的 为限定参数集
        public static void GetFamilyParams(UIApplication m_uiApp, string familyFileName, ListBox lbx, DataManager.DbCategory category)
        {    //这里考虑限定参数的问题
            // Lists only type parameters that have no formula. Each one whose name matches a
            // definition in the category's list is marked with mLimit.
            List<DataManager.DbParamDefinition> cats = category.GetParamDefinitionList();
            //此时ListBox已经存在该族类别下的公共参数了，首先清空
            lbx.Items.Clear();
            using (Document doc = m_uiApp.Application.OpenDocumentFile(familyFileName))
            {
                try
                {
                    if (doc.IsFamilyDocument)
                    {
                        FamilyManager mag = doc.FamilyManager;
                        FamilyParameterSet ps = mag.Parameters;

                        //参数在此处就进行了名称的替换
                        int i = 0;
                        // i counts only the parameters that pass the filter, so SetOrder receives
                        // 0, 1, 2 in list order with no gaps.
                        foreach (FamilyParameter item in ps)
                        {
                            if (item.Formula == null && !item.IsInstance)
                            {
                                string iName = item.Definition.Name;
                                DataManager.DbParamDefinition pd = new DataManager.DbParamDefinition(iName, ParameterType.Invalid, DataManager.ParamDefinitionType.TypeParam);
                                foreach (DataManager.DbParamDefinition lmtd in cats)
                                {
                                    //由于已经首先删除了ListBox中的标准公共参数，此处判别的即为限定参数
                                    if (lmtd.Name == iName)
                                    {
                                        pd.mLimit = true;
                                        break;
                                    }
                                }
                                //族类型参数BuiltInParameterGroup:
                                BuiltInParameterGroup barg = BuiltInParameterGroup.INVALID;
                                // Each property read has its own try block. One failure keeps only
                                // that fallback value (INVALID, DUT_UNDEFINED or Invalid), and the
                                // other properties are still filled in.
                                try { barg = item.Definition.ParameterGroup; }
                                catch { }
                                pd.BuiltInParameterGroup = barg;
                                DisplayUnitType pt = DisplayUnitType.DUT_UNDEFINED;
                                try { pt = item.DisplayUnitType; }
                                catch { }
                                pd.DisplayUnitType = pt;
                                ParameterType apt = ParameterType.Invalid;
                                try { apt = item.Definition.ParameterType; }
                                catch { }
                                pd.ParameterType = apt;
                                pd.CustomName = item.Definition.Name;
                                pd.SetOrder(i);
                                pd.StorageType = item.StorageType;
                                i++;
                                lbx.Items.Add(pd);
                            }
                        }
                    }
                }
                catch (Exception ee)
                {
                    // Unlike the grid overload, this one shows the error to the user. The finally
                    // block still closes the document.
                    MessageBox.Show(ee.Message);
                }
                finally
                {
                    doc.Close(false);//不保存关闭文档
                }
            }
        }

        //获得INSTANCE参数
        public static void GetFamilyInstanceParam(UIApplication m_uiApp, string familyFileName, ListBox lbx)
        {
            lbx.Items.Clear();
            // The family is loaded into the active document and stays there after this method
            // returns.
            Family f = LoadFamily(m_uiApp.ActiveUIDocument.Document, familyFileName);
            if (f != null)
            {
                FamilySymbol fs = null;

                // Only the first symbol is used to place the instance.
                foreach (FamilySymbol fss in f.Symbols)
                {
                    fs = fss;
                    break;
                }
                XYZ pt = new XYZ();
                Autodesk.Revit.DB.View view = m_uiApp.ActiveUIDocument.Document.ActiveView;
                // The instance is created and deleted inside the same transaction, so the commit
                // leaves no instance in the model.
                using (Transaction t = new Transaction(m_uiApp.ActiveUIDocument.Document, "temp"))
                {
                    t.Start();

                    Element e = m_uiApp.ActiveUIDocument.Document.Create.NewFamilyInstance(pt, fs, Autodesk.Revit.DB.Structure.StructuralType.NonStructural);

                    // Element.Parameters also includes built-in parameters. No formula filter is
                    // applied here, unlike the type-parameter lists.
                    foreach (Parameter fp in e.Parameters)
                    {
                        DataManager.DbParamDefinition pd = new DataManager.DbParamDefinition(fp.Definition.Name, ParameterType.Invalid, DataManager.ParamDefinitionType.InstanceParam);
                        //族类型参数DisplayUnitType:
                        DisplayUnitType pt1 = DisplayUnitType.DUT_UNDEFINED;
                        try { pt1 = fp.DisplayUnitType; }
                        catch { }
                        pd.DisplayUnitType = pt1;
                        //族类型参数ParameterType:
                        ParameterType apt = ParameterType.Invalid;
                        try { apt = fp.Definition.ParameterType; }
                        catch { }
                        pd.ParameterType = apt;
                        //族类型参数BuiltInParameterGroup:
                        BuiltInParameterGroup barg = BuiltInParameterGroup.INVALID;
                        try { barg = fp.Definition.ParameterGroup; }
                        catch { }
                        pd.BuiltInParameterGroup = barg;

                        lbx.Items.Add(pd);
                    }
                    m_uiApp.ActiveUIDocument.Document.Delete(e.Id);
                    t.Commit();
                }
            }
            else
            {
                // f is null when no family with that name exists and loading the file failed.
                MessageBox.Show("请检查族名是否符合规范。");
            }
        }

        public static void GetFamilyPreview(UIApplication m_uiApp, string familyFileName, PictureBox pbx)
        {
            try
            {
                Document doc = m_uiApp.ActiveUIDocument.Document;
                Family f = LoadFamily(doc, familyFileName);
                if (f != null)
                {
                    // The preview is rendered at the picture box's size. Any exception is
                    // swallowed and the previous image is kept.
                    pbx.Image = GetPreview(new Size(pbx.Size.Width, pbx.Size.Height), f);
                }
            }
            catch (Exception)
            {
            }
        }

        public static Family LoadFamily(Document doc, string familyFileName)
        {
            // The document is searched by name first, and the file is loaded only when no family
            // is found. A load failure is swallowed, and null is returned.
            string name = GetName(familyFileName);
            Family f = Assist.ElementFiltering.FindFamily(doc, name);
            try
            {
                if (f == null)
                {
                    using (Transaction tst = new Transaction(doc, "LoadFamily"))
                    {
                        tst.Start();
                        Family ftemp = null;
                        doc.LoadFamily(familyFileName, out ftemp);
                        tst.Commit();
                        f = ftemp;
                    }
                }
            }
            catch (Exception)
            {
            }
            return f;
        }

        /// <summary>
        /// Example: for C:\lib\Door.rfa on Windows, il points at the last backslash and id at the
        /// last dot, so the result is Door. With no separator, il is -1 and the name starts at
        /// index 0.
        /// </summary>
        public static string GetName(string fullName)
        {
            int il = fullName.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
            int id = fullName.LastIndexOf(".");
            return fullName.Substring(il + 1, id - il - 1);
        }

        public static Bitmap GetPreview(Size size, Family f)
        {
            // The Resource1._null bitmap is returned when the family has no symbols, when the
            // preview call throws, or when it returns null.
            System.Drawing.Bitmap bmp = Resource1._null;
            FamilySymbolSet fss = f.Symbols;
            if (fss.Size > 0)
            {
                FamilySymbol fs = null;
                foreach (FamilySymbol fss1 in fss)
                {
                    fs = fss1;
                    break;
                }
                try
                {
                    bmp = fs.GetPreviewImage(size);
                    // SetResolution changes only the DPI metadata, not the pixel size.
                    bmp.SetResolution(10, 10);
                }
                catch { }
                if (bmp == null)
                {
                    bmp = Resource1._null;
                }
            }

            return bmp;
        }
    }

    /// <summary>
    /// Start must be called before Stop. Each Start replaces the stopwatch and message, so Stop
    /// reports the milliseconds since the most recent Start.
    /// </summary>
    public class Watch
    {
        public void Start(string message)
        {
            mess = message;
            MessageBox.Show(mess + "开始执行。");
            sw = new Stopwatch();
            sw.Start();
        }
        public void Stop()
        {
            sw.Stop();
            MessageBox.Show(mess + "运行完毕。耗时：" + sw.ElapsedMilliseconds + "毫秒。");
        }
        private Stopwatch sw = new Stopwatch();
        private string mess;
    }
}
