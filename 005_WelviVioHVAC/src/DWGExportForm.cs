/*
 * Exports Revit views to DWG and packages each DWG, together with an XML data file describing the
 * document's ducts, pipes, fittings, accessories, air terminals and coil equipment, into a .dat
 * archive. The form lists printable views and lets the user choose either the active view or
 * several views, plus an output path. On export it validates the path, confirms overwrites, calls
 * Document.Export, writes the XML through WriteDWGDataFile, zips one archive per view and deletes
 * the intermediate files. WriteDWGDataFile gathers element ids per category and turns each element
 * into a record through the *Assign methods, which share GetParameterByName, the location helpers
 * and SectionCheck. ExportCurrentView runs the same pipeline for the active view into the working
 * location without the dialog.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using WelviVio.LIB;
using WelviVio.Revit;
using View = Autodesk.Revit.DB.View;

namespace WelviVio.HVAC
{
    public partial class DWGExportForm : Form
    {
        /// <summary>
        /// Revit document that supplies the view list, the export and every element written to the
        /// data file; it is set once in the constructor.
        /// </summary>
        private Document doc;

        /// <summary>
        /// The form must be built with the document it exports, because every later step reads doc.
        /// </summary>
        public DWGExportForm(Document doc)
        {
            InitializeComponent();
            // doc is assigned before InitViewList and InitOtherSetting because both read it.
            this.doc = doc;
            InitViewList();
            InitOtherSetting();
            // The designer starts with the current-view radio button checked, so the view list and
            // the select-all box begin disabled to match.
            IsEnableChange(false);
        }
        
        /// <summary>
        ///     初始化其它设置
        /// </summary>
        private void InitOtherSetting()
        {
            // The default output path is the only other setting prepared here.
            ExportLocation();
        }

        /// <summary>
        ///     初始化导出位置
        /// </summary>
        private void ExportLocation()
        {
            // For a document that has never been saved, PathName is empty, and the default name is
            // placed under the user data location instead.
            var pathName = doc.PathName;
            if (pathName.Count() < 1)
            {
                tbFilePath.Text = Product.UserDataLocation + "\\未命名.dat";
                return;
            }
            // The text after the last dot is replaced, so a document saved as C:\proj\a.rvt gives
            // C:\proj\a.dat.
            tbFilePath.Text = pathName.Substring(0, pathName.LastIndexOf("."))
                              + ".dat";
        }

        /// <summary>
        ///     初始化视图列表
        /// </summary>
        private void InitViewList()
        {
            // Scans every View element in the document and keeps it in printableViews only if it
            // is not a template, can be printed and is not a sheet, panel schedule or legend.
            var viewCollector = new FilteredElementCollector(doc);
            var views = viewCollector.OfClass(typeof (View)).GetElementIterator();
            // The iterator is reset before the first MoveNext so that enumeration starts at the
            // first element.
            views.Reset();
            while (views.MoveNext())
            {
                var view = views.Current as View;
                if (view != null)
                    if (!view.IsTemplate)
                        if (view.CanBePrinted)
                            if (view.ViewType != ViewType.DrawingSheet && view.ViewType != ViewType.PanelSchedule &&
                                view.ViewType != ViewType.Legend)
                                printableViews.Insert(view);
            }

            // Each list entry is the display type label, a colon and a space, then the view name;
            // GetSelectViews parses this exact format back, so both must change together.
            foreach (View v in printableViews)
            {
                // Only the document's active view starts checked.
                if (v.Id == doc.ActiveView.Id)
                    chklsViewList.Items.Add(GetViewType(v.ViewType) + ": " + v.ViewName, true);
                else
                    chklsViewList.Items.Add(GetViewType(v.ViewType) + ": " + v.ViewName);
            }
        }

        /// <summary>
        ///     修改控件的状态
        /// </summary>
        /// <param name="trueOrFalse"></param>
        private void IsEnableChange(bool trueOrFalse)
        {
            // Both the select-all box and the list follow the same flag;
            // rdoMoreView_CheckedChanged passes the radio state here.
            chkAll.Enabled = trueOrFalse;
            chklsViewList.Enabled = trueOrFalse;
        }

        /// <summary>
        ///     获取视图类型
        /// </summary>
        /// <param name="viewType"></param>
        private string GetViewType(ViewType viewType)
        {
            // Types without a case keep their enum name as the label; for example
            // ViewType.AreaPlan is listed as AreaPlan.
            var viewStr = viewType.ToString();
            switch (viewType)
            {
                case ViewType.CeilingPlan:
                    viewStr = "天花板投影平面";
                    break;
                case ViewType.DraftingView:
                    viewStr = "绘图视图";
                    break;
                case ViewType.Elevation:
                    viewStr = "立面";
                    break;
                case ViewType.FloorPlan:
                    viewStr = "楼层平面";
                    break;
                case ViewType.Legend:
                    viewStr = "图例";
                    break;
                case ViewType.PanelSchedule:
                    viewStr = "配电盘明细表";
                    break;
                case ViewType.Section:
                    viewStr = "剖面";
                    break;
                case ViewType.ThreeD:
                    viewStr = "三维视图";
                    break;
            }

            return viewStr;
        }

        /// <summary>
        ///     获取选择的视图
        /// </summary>
        /// <returns></returns>
        private ViewSet GetSelectViews()
        {
            // Rebuilds the checked list entries into View objects by matching each entry's type
            // label and name against printableViews.
            var retViewSet = new ViewSet();
            foreach (int index in chklsViewList.CheckedIndices)
            {
                var viewName = chklsViewList.Items[index].ToString();
                // Splits at the first colon, so the entry "立面: North: A" yields the type label
                // "立面" and the name "North: A"; the +2 skips the colon and the following space.
                var viewType = viewName.Substring(0, viewName.IndexOf(":"));
                var viewValue = viewName.Substring(viewName.IndexOf(":") + 2);
                // The first view whose label and name both match is taken. Two views sharing a
                // label and a name both resolve to that first view.
                foreach (View view in printableViews)
                {
                    var vType = view.ViewType;
                    if (viewType == GetViewType(vType) && viewValue == view.ViewName)
                    {
                        retViewSet.Insert(view);
                        break;
                    }
                }
            }

            return retViewSet;
        }

        /// <summary>
        ///     导出视图
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnExport_Click(object sender, EventArgs e)
        {
            // The empty-selection check applies only in multi-view mode; in current-view mode the
            // list is ignored.
            if (chklsViewList.CheckedIndices.Count <= 0 && rdoMoreView.Checked)
            {
                MessageBox.Show("请选择要导出的视图！", "鸿业提示", MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk);
                return;
            }

            // Surrounding blanks are dropped before the path is split.
            var filePath = tbFilePath.Text.Trim();
            // Either separator splits the folder from the file name; a path with none is rejected.
            var split = filePath.LastIndexOfAny(new[] { '\\', '/' });
            if (split < 0)
            {
                MessageBox.Show("请选择正确的文件夹！", "鸿业提示", MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk);
                return;
            }
            // For D:\out\model.dat the folder is D:\out and the name is model.dat.
            var directoryName = filePath.Substring(0, split);
            var fileName = filePath.Substring(split + 1);
            var uiDwgFile = "";
            if (!Directory.Exists(directoryName))
            {
                MessageBox.Show("请选择正确的文件夹！", "鸿业提示", MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk);
                return;
            }
            // A path ending in a separator, such as D:\out\, leaves an empty file name.
            if (fileName == "")
            {
                MessageBox.Show("请填写文件名！", "鸿业提示", MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk);
                return;
            }
            var relationViewNames = new List<string>();
            var fileList = new List<string>();
            var delFileList = new List<string>();
            var selViews = new ViewSet();
            selViews = GetSelectViews();
            IList<ElementId> viewIds = new List<ElementId>();
            // Current-view mode exports only the active view and adds no entries to
            // relationViewNames, which the multi-view branches below iterate.
            if (rdoCurrentView.Checked)
                viewIds.Add(doc.ActiveView.Id);
            else
                foreach (View v in selViews)
                {
                    viewIds.Add(v.Id);
                    // Each per-view suffix is the display type label, a dash and the view name
                    // passed through RemoveSpace; the existence checks and the zip step expect the
                    // exported DWG for that view under exactly this suffix.
                    relationViewNames.Add(GetViewType(v.ViewType) + "-" + v.Name.RemoveSpace());
                }

            // These options match ExportCurrentView: the layer mapping file comes from the install
            // Data folder, line scaling is paper space, properties follow the layer, and the DWG
            // format is AutoCAD 2007.
            var dwgExportOptions = new DWGExportOptions();
            dwgExportOptions.LayerMapping = Path.Combine(installLocation, "Data", "标准配置.txt");
            dwgExportOptions.LineScaling = LineScaling.PaperSpace;
            dwgExportOptions.PropOverrides = PropOverrideMode.ByLayer;
            dwgExportOptions.FileVersion = ACADVersion.R2007;
            try
            {
                // A trailing .dat is removed regardless of case, so Model.DAT becomes Model; this
                // stripped name is the base passed to Export.
                if (fileName.Length >= 4 && fileName.Substring(fileName.Length - 4, 4).ToLower() == ".dat")
                {
                    fileName = fileName.Substring(0, fileName.Length - 4);
                }
                var exportName = directoryName + "\\" + fileName;
                var fileNameLength = exportName.Length;
                // A second trailing .dat is removed from the combined path; for an ordinary name
                // like model.dat nothing remains to strip here.
                if (fileNameLength >= 4 &&
                    exportName.Substring(fileNameLength - 4, 4).ToLower() == ".dat")
                {
                    exportName = exportName.Substring(0, fileNameLength - 4);
                }

                // uiDwgFile is the base name that the existence checks, the zip inputs and the
                // archive names all build on.
                uiDwgFile = fileName;
                // The multi-file naming applies only when two or more view ids are exported; a
                // single checked view in multi-view mode uses the plain names of the else branch.
                if (viewIds.Count > 1)
                {
                    foreach (var v in relationViewNames)
                    {
                        var filePaths = new[]
                        {
                            directoryName + "\\" + uiDwgFile + "-" + v + ".dwg",
                            directoryName + "\\" + uiDwgFile + ".xml",
                            directoryName + "\\" + uiDwgFile + "-" + v + ".dat"
                        };
                        // The shared XML path is checked for every view, so an existing XML can
                        // trigger a prompt per view; answering anything but Yes to any prompt
                        // cancels the whole export before anything is written.
                        if (File.Exists(filePaths[0]) || File.Exists(filePaths[1]) || File.Exists(filePaths[2]))
                        {
                            var dialog = MessageBox.Show("文件已存在，是否覆盖？", "鸿业提示", MessageBoxButtons.YesNo,
                                MessageBoxIcon.Question);
                            if (DialogResult.Yes != dialog)
                            {
                                return;
                            }
                        }
                    }
                }
                else
                {
                    var filePaths = new[]
                    {
                        directoryName + "\\" + uiDwgFile + ".dwg",
                        directoryName + "\\" + uiDwgFile + ".xml",
                        directoryName + "\\" + uiDwgFile + ".dat"
                    };
                    if (File.Exists(filePaths[0]) || File.Exists(filePaths[1]) || File.Exists(filePaths[2]))
                    {
                        var dialog = MessageBox.Show("文件已存在，是否覆盖？", "鸿业提示", MessageBoxButtons.YesNo,
                            MessageBoxIcon.Question);
                        if (DialogResult.Yes != dialog)
                        {
                            return;
                        }
                    }
                }

                // Writes the DWG output into the chosen folder under the stripped base name; a
                // false result ends the export with a message and no cleanup, since no files have
                // been registered yet.
                var result = doc.Export(directoryName, fileName, viewIds, dwgExportOptions);
                if (!result)
                {
                    MessageBox.Show("导出失败！", "鸿业提示", MessageBoxButtons.OK,
                        MessageBoxIcon.Asterisk);
                    return;
                }

                // One XML file, named from exportName, is written for the whole document and is
                // later added to every view's archive.
                if (!WriteDWGDataFile(exportName + ".xml"))
                {
                    MessageBox.Show("数据文件写入失败！", "鸿业提示", MessageBoxButtons.OK,
                        MessageBoxIcon.Asterisk);
                    // The throw moves control to the catch block, which shows a second, general
                    // failure message; at this point neither cleanup list has entries.
                    throw new Exception("导出数据文件失败");
                }

                if (viewIds.Count > 1)
                {
                    foreach (var v in relationViewNames)
                    {
                        var result2 = "";
                        var fileTemp = new[]
                        {
                            directoryName + "\\" + uiDwgFile + "-" + v + ".dwg",
                            directoryName + "\\" + uiDwgFile + ".xml"
                        };
                        // Each archive holds that view's DWG and the shared XML and is named after
                        // the view suffix.
                        var ret = WelviVio.Controls.Zip.ZipFile(fileTemp, directoryName + "\\" + uiDwgFile + "-" + v + ".dat",
                            ref result2);

                        // The temporary files and the archive are registered before ret is
                        // checked, so a failed archive is deleted by the catch block and the
                        // temporary files by the finally block.
                        fileList.Add(fileTemp[0]);
                        fileList.Add(fileTemp[1]);
                        fileList.Add(directoryName + "\\" + uiDwgFile + "-" + v + ".pcp");
                        delFileList.Add(directoryName + "\\" + uiDwgFile + "-" + v + ".dat");
                        if (!ret)
                        {
                            MessageBox.Show(result2, "鸿业提示", MessageBoxButtons.OK,
                                MessageBoxIcon.Asterisk);
                            // Zip failure shows the zip's own message, then the catch block's
                            // general one.
                            throw new Exception("压缩失败");
                        }
                    }
                }
                else
                {
                    var result2 = "";
                    var fileTemp = new[]
                    {
                        directoryName + "\\" + uiDwgFile + ".dwg", directoryName + "\\" + uiDwgFile + ".xml",
                    };
                    var ret = WelviVio.Controls.Zip.ZipFile(fileTemp, directoryName + "\\" + uiDwgFile + ".dat",
                        ref result2);

                    fileList.Add(fileTemp[0]);
                    fileList.Add(fileTemp[1]);
                    fileList.Add(directoryName + "\\" + uiDwgFile + ".pcp");
                    delFileList.Add(directoryName + "\\" + uiDwgFile + ".dat");
                    if (!ret)
                    {
                        MessageBox.Show(result2, "鸿业提示", MessageBoxButtons.OK,
                            MessageBoxIcon.Asterisk);
                        throw new Exception("压缩失败");
                    }
                }

                MessageBox.Show("导出成功！", "鸿业提示", MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk);
            }
            catch (Exception)
            {
                // Removes every .dat archive registered so far, including archives from earlier
                // views that zipped successfully in the same run.
                foreach (var dFile in delFileList)
                {
                    File.Delete(dFile);
                }
                MessageBox.Show("导出失败！", "鸿业提示", MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk);
            }
            finally
            {
                // Runs on success, failure and after the message boxes, removing the DWG, XML and
                // .pcp intermediates; File.Delete raises nothing for a path that does not exist,
                // so a repeated XML entry or a .pcp that was never written does no harm here.
                foreach (var file in fileList)
                {
                    File.Delete(file);
                }
            }
        }

        /// <summary>
        ///     管理员权限
        /// </summary>
        /// <returns></returns>
        public static bool IsAdministrator()
        {
            // True only if the current Windows identity belongs to the built-in Administrators
            // role.
            var identity = WindowsIdentity.GetCurrent();
            var principal = new WindowsPrincipal(identity);
            return principal.IsInRole(WindowsBuiltInRole.Administrator);
        }

        /// <summary>
        ///     写DWG数据文件
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        private bool WriteDWGDataFile(string filePath)
        {
            // Returns true only after the file has been saved; any exception from collecting,
            // building or saving records is shown as a message and yields false.
            var retValue = false;
            try
            {
                // Every collector scans the whole document, not just the exported views, so the
                // data file describes all matching elements.
                var ductIds = GetElementIds(typeof (Duct));
                var terminalIds = GetElementIds(BuiltInCategory.OST_DuctTerminal);
                var ductAccessoryIds = GetElementIds(BuiltInCategory.OST_DuctAccessory);
                var pipeAccessoryIds = GetElementIds(BuiltInCategory.OST_PipeAccessory);
                var pipeIds = GetElementIds(typeof (Pipe));
                var ductFittingIds = GetElementIds(BuiltInCategory.OST_DuctFitting);
                var pipeFittingIds = GetElementIds(BuiltInCategory.OST_PipeFitting);
                // Mechanical equipment is kept only when it has both an HVAC and a piping
                // connector; see the three-argument GetElementIds.
                var equipmentCoilIds = GetElementIds(BuiltInCategory.OST_MechanicalEquipment, "风机盘管");

                // Deleting the target and then appending leaves the file as an exact copy of the
                // template XML from the install Data folder, which XMLDataFile then opens and
                // extends.
                if (File.Exists(filePath))
                    File.Delete(filePath);
                File.AppendAllText(
                    filePath,
                    File.ReadAllText(installLocation + "\\Data\\HYDWGExportDataFile.xml")
                    );

                var xmlDataFile = new XMLDataFile(filePath);

                // Records are appended in a fixed order: ducts, air terminals, duct accessories,
                // pipe accessories, pipes, duct fittings, pipe fittings, then coil equipment.
                foreach (var ductId in ductIds)
                {
                    var paramList = DuctParamAssign(ductId);
                    xmlDataFile.AddElement(paramList);
                }

                foreach (var terminalId in terminalIds)
                {
                    var paramList = DuctTerminalAssign(terminalId);
                    xmlDataFile.AddElement(paramList);
                }

                foreach (var id in ductAccessoryIds)
                {
                    var paramList = DuctAccessoryAssign(id);
                    xmlDataFile.AddElement(paramList);
                }

                foreach (var id in pipeAccessoryIds)
                {
                    var paramList = PipeAccessoryAssign(id);
                    xmlDataFile.AddElement(paramList);
                }

                foreach (var pipeId in pipeIds)
                {
                    var paramList = PipeParamAssign(pipeId);
                    xmlDataFile.AddElement(paramList);
                }

                foreach (var id in ductFittingIds)
                {
                    var paramList = DuctFittingAssign(id);
                    xmlDataFile.AddElement(paramList);
                }

                foreach (var id in pipeFittingIds)
                {
                    var paramList = PipeFittingAssign(id);
                    xmlDataFile.AddElement(paramList);
                }

                foreach (var id in equipmentCoilIds)
                {
                    var paramList = EquipmentCoilAssign(id);
                    xmlDataFile.AddElement(paramList);
                }
                // Nothing is persisted until this save; an exception in any earlier record leaves
                // the file holding only the template text.
                xmlDataFile.SaveFile();
                retValue = true;
            }
            catch (Exception e)
            {
                // Only the exception message is shown; the caller decides what to do with the
                // false result.
                MessageBox.Show(e.Message);
            }
            return retValue;
        }

        #region 获取值

        /// <summary>
        /// Requires an element with a point location; for any other location the as-cast gives null
        /// and reading Point throws, which ends WriteDWGDataFile with false.
        /// </summary>
        private XYZ GetLocationPoint(Element elem)
        {
            return (elem.Location as LocationPoint).Point;
        }

        /// <summary>
        /// Returns the curve's start point at index 0 and its end point at index 1; the element
        /// must have a curve location, otherwise the cast gives null and the call throws.
        /// </summary>
        private List<XYZ> GetLocationCurve(Element elem)
        {
            var retValue = new List<XYZ>();
            var curve = (elem.Location as LocationCurve).Curve;
            retValue.Add(curve.get_EndPoint(0));
            retValue.Add(curve.get_EndPoint(1));
            return retValue;
        }

        /// <summary>
        /// Converts a number held as text by dividing it by 1000: "2500" becomes "2.5" and an empty
        /// string becomes "0". double.Parse uses the current culture and throws on text that is not
        /// a plain number.
        /// </summary>
        private string mmToM(string mm)
        {
            const string strEmpty = "";
            return strEmpty == mm
                ? "0"
                : (double.Parse(mm) / 1000).ToString();
        }

        /// <summary>
        /// Double and integer values come back formatted through AsValueString, element ids as the
        /// referenced element's name, strings as stored, and any other storage type as an empty
        /// string.
        /// </summary>
        private string GetParameterValue(Parameter param)
        {
            var strValue = "";
            switch (param.StorageType)
            {
                case StorageType.Double:
                    strValue = param.AsValueString();
                    break;
                case StorageType.ElementId:
                    // The referenced id is assumed to resolve to an element, since .Name is read
                    // from the result directly.
                    strValue = doc.GetElementById(param.AsElementId()).Name;
                    break;
                case StorageType.Integer:
                    strValue = param.AsValueString();
                    break;
                case StorageType.String:
                    strValue = param.AsString();
                    break;
            }

            return strValue;
        }

        /// <summary>
        /// Looks the parameter up on the element first, then on its type: DuctType for ducts,
        /// PipeType for pipes, and the element returned by GetTypeId for everything else; an empty
        /// string means neither carries it.
        /// </summary>
        private string GetParameterByName(Element elem, string name)
        {
            var strValue = "";
            Parameter parameter = null;
            parameter = elem.get_Parameter(name);
            if (parameter == null)
            {
                if (elem is Duct)
                {
                    parameter = (elem as Duct).DuctType.get_Parameter(name);
                }
                else if (elem is Pipe)
                {
                    parameter = (elem as Pipe).PipeType.get_Parameter(name);
                }
                else
                {
                    // For an element whose type id does not resolve, GetElementById returns null
                    // and this call throws.
                    parameter = doc.GetElementById(elem.GetTypeId()).get_Parameter(name);
                }
            }

            if (parameter != null)
            {
                strValue = GetParameterValue(parameter);
            }
            return strValue;
        }

        /// <summary>
        /// Uses the same instance-then-type lookup as the name-based overload, keyed by a built-in
        /// parameter instead.
        /// </summary>
        private string GetParameterByName(Element elem, BuiltInParameter builtInparameter)
        {
            var strValue = "";
            Parameter parameter = null;
            parameter = elem.get_Parameter(builtInparameter);
            if (parameter == null)
            {
                if (elem is Duct)
                {
                    parameter = (elem as Duct).DuctType.get_Parameter(builtInparameter);
                }
                else if (elem is Pipe)
                {
                    parameter = (elem as Pipe).PipeType.get_Parameter(builtInparameter);
                }
                else
                {
                    parameter = doc.GetElementById(elem.GetTypeId()).get_Parameter(builtInparameter);
                }
            }

            if (parameter != null)
            {
                strValue = GetParameterValue(parameter);
            }
            return strValue;
        }

        #endregion

        #region 数据获取

        /// <summary> 风管配件数据获取 </summary>
        /// <param name="elemId"></param>
        /// <returns></returns>
        private DataFileAccessoryParam DuctAccessoryAssign(ElementId elemId)
        {
            // Builds a duct-accessory record: point location, system name and classification, the
            // named duct height, width and diameter parameters, the loss coefficient and the
            // section code.
            var retValue = new DataFileAccessoryParam();
            var elem = doc.GetElementById(elemId);
            // GetLocationPoint is called once per coordinate; all three calls read the same point.
            var point = new HYPoint
            {
                X = GetLocationPoint(elem).X.ToString(),
                Y = GetLocationPoint(elem).Y.ToString(),
                Z = GetLocationPoint(elem).Z.ToString()
            };

            var dataTitle = new DataFileParam
            {
                Element_id = elemId.IntegerValue.ToString(),
                Element_type = "DuctAccessory",
                ElementName = elem.Name,
                System_type = "MechanicalSystem",
                Point = point,
                SystemName = GetParameterByName(elem, BuiltInParameter.RBS_SYSTEM_NAME_PARAM),
                SystemType = GetParameterByName(elem, BuiltInParameter.RBS_SYSTEM_CLASSIFICATION_PARAM)
            };
            // An element with no system classification gets the placeholder "未定义" so the record
            // never carries an empty type.
            if ("" == dataTitle.SystemType)
                dataTitle.SystemType = "未定义";
            retValue.DataTitle = dataTitle;
            retValue.Height = GetParameterByName(elem, "风管高度");
            retValue.Width = GetParameterByName(elem, "风管宽度");
            retValue.Diameter = GetParameterByName(elem, "风管直径");
            // The calculated velocity-pressure coefficient passes through RemoveUnit, and an empty
            // result is stored as "0".
            retValue.LossCoefficient =
                GetParameterByName(elem, BuiltInParameter.RBS_VELOCITY_PRESSURE_COEFFICIENT_CALCULATED).RemoveUnit();
            if ("" == retValue.LossCoefficient)
                retValue.LossCoefficient = "0";
            // Stores the section code from SectionCheck as text: "0" round, "1" rectangular, "2"
            // oval, "-1" otherwise.
            retValue.Section = SectionCheck(elem).ToString();
            return retValue;
        }

        /// <summary> 风管管件数据获取 </summary>
        /// <param name="elemId"></param>
        /// <returns></returns>
        private DataFileDuctFittingParam DuctFittingAssign(ElementId elemId)
        {
            // Same shape as the duct-accessory record but without a loss coefficient and with
            // element type DuctFitting.
            var retValue = new DataFileDuctFittingParam();
            var elem = doc.GetElementById(elemId);
            var point = new HYPoint
            {
                X = GetLocationPoint(elem).X.ToString(),
                Y = GetLocationPoint(elem).Y.ToString(),
                Z = GetLocationPoint(elem).Z.ToString()
            };

            var dataTitle = new DataFileParam
            {
                Element_id = elemId.IntegerValue.ToString(),
                Element_type = "DuctFitting",
                ElementName = elem.Name,
                System_type = "MechanicalSystem",
                Point = point,
                SystemName = GetParameterByName(elem, BuiltInParameter.RBS_SYSTEM_NAME_PARAM),
                SystemType = GetParameterByName(elem, BuiltInParameter.RBS_SYSTEM_CLASSIFICATION_PARAM)
            };
            if ("" == dataTitle.SystemType)
                dataTitle.SystemType = "未定义";
            retValue.DataTitle = dataTitle;
            retValue.Height = GetParameterByName(elem, "风管高度");
            retValue.Width = GetParameterByName(elem, "风管宽度");
            retValue.Diameter = GetParameterByName(elem, "风管直径");
            retValue.Section = SectionCheck(elem).ToString();
            return retValue;
        }

        /// <summary> 水管配件数据获取 </summary>
        /// <param name="elemId"></param>
        /// <returns></returns>
        private DataFilePipeAccessoryParam PipeAccessoryAssign(ElementId elemId)
        {
            // A pipe-accessory record carries only the named diameter parameter and the loss
            // coefficient beyond the shared header, and it has no section code.
            var retValue = new DataFilePipeAccessoryParam();
            var elem = doc.GetElementById(elemId);
            var point = new HYPoint
            {
                X = GetLocationPoint(elem).X.ToString(),
                Y = GetLocationPoint(elem).Y.ToString(),
                Z = GetLocationPoint(elem).Z.ToString()
            };

            var dataTitle = new DataFileParam
            {
                Element_id = elemId.IntegerValue.ToString(),
                Element_type = "PipeAccessory",
                ElementName = elem.Name,
                System_type = "PipingSystem",
                Point = point,
                SystemName = GetParameterByName(elem, BuiltInParameter.RBS_SYSTEM_NAME_PARAM),
                SystemType = GetParameterByName(elem, BuiltInParameter.RBS_SYSTEM_CLASSIFICATION_PARAM)
            };
            if ("" == dataTitle.SystemType)
                dataTitle.SystemType = "未定义";
            retValue.DataTitle = dataTitle;
            retValue.Diameter = GetParameterByName(elem, "水管直径");
            retValue.LossCoefficient =
                GetParameterByName(elem, BuiltInParameter.RBS_VELOCITY_PRESSURE_COEFFICIENT_CALCULATED).RemoveUnit();
            if ("" == retValue.LossCoefficient)
                retValue.LossCoefficient = "0";
            return retValue;
        }

        /// <summary> 水管管件数据获取 </summary>
        /// <param name="elemId"></param>
        /// <returns></returns>
        private DataFilePipeFittingParam PipeFittingAssign(ElementId elemId)
        {
            // The pipe-fitting record holds the header and the named diameter parameter only.
            var retValue = new DataFilePipeFittingParam();
            var elem = doc.GetElementById(elemId);
            var point = new HYPoint
            {
                X = GetLocationPoint(elem).X.ToString(),
                Y = GetLocationPoint(elem).Y.ToString(),
                Z = GetLocationPoint(elem).Z.ToString()
            };

            var dataTitle = new DataFileParam
            {
                Element_id = elemId.IntegerValue.ToString(),
                Element_type = "PipeFitting",
                ElementName = elem.Name,
                System_type = "PipingSystem",
                Point = point,
                SystemName = GetParameterByName(elem, BuiltInParameter.RBS_SYSTEM_NAME_PARAM),
                SystemType = GetParameterByName(elem, BuiltInParameter.RBS_SYSTEM_CLASSIFICATION_PARAM)
            };
            if ("" == dataTitle.SystemType)
                dataTitle.SystemType = "未定义";
            retValue.DataTitle = dataTitle;
            retValue.Diameter = GetParameterByName(elem, "水管直径");
            return retValue;
        }

        /// <summary> 风口部件数据获取 </summary>
        /// <param name="elemId"></param>
        /// <returns></returns>
        private DataFileTerminalParam DuctTerminalAssign(ElementId elemId)
        {
            // Builds an air-terminal record with the terminal's own width and height, the
            // connected duct sizes, flow, a velocity value and pressure drop.
            var retValue = new DataFileTerminalParam();
            var elem = doc.GetElementById(elemId);
            var point = new HYPoint
            {
                X = GetLocationPoint(elem).X.ToString(),
                Y = GetLocationPoint(elem).Y.ToString(),
                Z = GetLocationPoint(elem).Z.ToString()
            };

            var dataTitle = new DataFileParam
            {
                Element_id = elemId.IntegerValue.ToString(),
                Element_type = "AirTerminal",
                ElementName = elem.Name,
                System_type = "MechanicalSystem",
                Point = point,
                SystemName = GetParameterByName(elem, BuiltInParameter.RBS_SYSTEM_NAME_PARAM),
                SystemType = GetParameterByName(elem, BuiltInParameter.RBS_SYSTEM_CLASSIFICATION_PARAM)
            };
            if ("" == dataTitle.SystemType)
                dataTitle.SystemType = "未定义";
            retValue.DataTitle = dataTitle;

            retValue.TerminalWidth = GetParameterByName(elem, "散流器宽度");
            retValue.TerminalHeight = GetParameterByName(elem, "散流器高度");
            retValue.DuctHeight = GetParameterByName(elem, "风管高度");
            retValue.DuctWidth = GetParameterByName(elem, "风管宽度");
            retValue.DuctDiameter = GetParameterByName(elem, "风管直径");
            retValue.AirFlow = GetParameterByName(elem, "流量").RemoveUnit();
            // The Velocity field takes the first non-empty value among three named parameters,
            // tried in the order shown; the pressure-drop parameter is the last fallback and is
            // also stored separately below.
            var v = GetParameterByName(elem, "水头损失");
            if ("" == v)
                v = GetParameterByName(elem, "阻力损失");
            if ("" == v)
                v = GetParameterByName(elem, "压降");

            retValue.Velocity = v.RemoveUnit();
            retValue.PressureDrop = GetParameterByName(elem, "压降").RemoveUnit();
            retValue.Section = SectionCheck(elem).ToString();
            return retValue;
        }

        /// <summary> 风管段数据获取 </summary>
        /// <param name="elemId"></param>
        /// <returns></returns>
        private DataFileDuctParam DuctParamAssign(ElementId elemId)
        {
            // Builds a duct-segment record whose header point is the curve start and whose
            // EndPoint is the curve end.
            var retValue = new DataFileDuctParam();
            var elem = doc.GetElementById(elemId);
            // GetLocationCurve is called for each coordinate; every call returns the same two
            // endpoints, index 0 for the start and index 1 for the end.
            var beginPoint = new HYPoint
            {
                X = GetLocationCurve(elem)[0].X.ToString(),
                Y = GetLocationCurve(elem)[0].Y.ToString(),
                Z = GetLocationCurve(elem)[0].Z.ToString()
            };
            var endPoint = new HYPoint
            {
                X = GetLocationCurve(elem)[1].X.ToString(),
                Y = GetLocationCurve(elem)[1].Y.ToString(),
                Z = GetLocationCurve(elem)[1].Z.ToString()
            };
            var dataTitle = new DataFileParam
            {
                Element_id = elemId.IntegerValue.ToString(),
                Element_type = "Duct",
                ElementName = elem.Name,
                System_type = "MechanicalSystem",
                Point = beginPoint,
                SystemName = GetParameterByName(elem, BuiltInParameter.RBS_SYSTEM_NAME_PARAM),
                SystemType = GetParameterByName(elem, BuiltInParameter.RBS_SYSTEM_CLASSIFICATION_PARAM)
            }; //连通系统类型
            retValue.EndPoint = endPoint;
            if ("" == dataTitle.SystemType)
                dataTitle.SystemType = "未定义";
            retValue.DataTitle = dataTitle;
            // ConnSystemType is the MechanicalSystem's SystemType enum name when the duct belongs
            // to such a system, and "未定义" for any other system, for no system, or for a non-duct
            // element.
            if (elem is Duct)
            {
                if ((elem as Duct).MEPSystem is MechanicalSystem)
                {
                    retValue.ConnSystemType = ((elem as Duct).MEPSystem as MechanicalSystem).SystemType.ToString();
                }
                else
                {
                    retValue.ConnSystemType = "未定义";
                }
            }
            else
            {
                retValue.ConnSystemType = "未定义";
            }


            retValue.Section = SectionCheck(elem).ToString();
            // Width, height and diameter are read as formatted display strings without unit
            // removal, while flow, velocity and pressure drop pass through RemoveUnit.
            retValue.Width = GetParameterByName(elem, BuiltInParameter.RBS_CURVE_WIDTH_PARAM);
            retValue.Height = GetParameterByName(elem, BuiltInParameter.RBS_CURVE_HEIGHT_PARAM);
            retValue.Diameter = GetParameterByName(elem, BuiltInParameter.RBS_CURVE_DIAMETER_PARAM);
            // The offset text is divided by 1000 in mmToM; an empty offset becomes "0".
            retValue.Offset = mmToM(GetParameterByName(elem, BuiltInParameter.RBS_OFFSET_PARAM));
            retValue.AirFlow = GetParameterByName(elem, BuiltInParameter.RBS_DUCT_FLOW_PARAM).RemoveUnit();
            retValue.Velocity = GetParameterByName(elem, BuiltInParameter.RBS_DUCT_VELOCITY_PARAM).RemoveUnit();
            retValue.PressureDrop = GetParameterByName(elem, BuiltInParameter.RBS_PRESSURE_DROP).RemoveUnit();
            return retValue;
        }

        /// <summary> 水管段数据获取 </summary>
        /// <param name="elemId"></param>
        /// <returns></returns>
        private DataFilePipeParam PipeParamAssign(ElementId elemId)
        {
            // Mirrors DuctParamAssign for pipes, using PipingSystem for ConnSystemType and the
            // pipe-specific built-in parameters, with no width, height or section code.
            var retValue = new DataFilePipeParam();
            var elem = doc.GetElementById(elemId);
            var beginPoint = new HYPoint
            {
                X = GetLocationCurve(elem)[0].X.ToString(),
                Y = GetLocationCurve(elem)[0].Y.ToString(),
                Z = GetLocationCurve(elem)[0].Z.ToString()
            };
            var endPoint = new HYPoint
            {
                X = GetLocationCurve(elem)[1].X.ToString(),
                Y = GetLocationCurve(elem)[1].Y.ToString(),
                Z = GetLocationCurve(elem)[1].Z.ToString()
            };
            var dataTitle = new DataFileParam
            {
                Element_id = elemId.IntegerValue.ToString(),
                Element_type = "Pipe",
                ElementName = elem.Name,
                System_type = "PipingSystem",
                Point = beginPoint,
                SystemName = GetParameterByName(elem, BuiltInParameter.RBS_SYSTEM_NAME_PARAM),
                SystemType = GetParameterByName(elem, BuiltInParameter.RBS_SYSTEM_CLASSIFICATION_PARAM)
            };
            retValue.EndPoint = endPoint;
            if ("" == dataTitle.SystemType)
                dataTitle.SystemType = "未定义";
            retValue.DataTitle = dataTitle;
            if (elem is Pipe)
            {
                if ((elem as Pipe).MEPSystem is PipingSystem)
                {
                    retValue.ConnSystemType = ((elem as Pipe).MEPSystem as PipingSystem).SystemType.ToString();
                }
                else
                {
                    retValue.ConnSystemType = "未定义";
                }
            }
            else
            {
                retValue.ConnSystemType = "未定义";
            }

            retValue.Diameter = GetParameterByName(elem, BuiltInParameter.RBS_PIPE_DIAMETER_PARAM);
            retValue.Offset = mmToM(GetParameterByName(elem, BuiltInParameter.RBS_OFFSET_PARAM));
            retValue.AirFlow = GetParameterByName(elem, BuiltInParameter.RBS_PIPE_FLOW_PARAM).RemoveUnit();
            retValue.Velocity = GetParameterByName(elem, BuiltInParameter.RBS_PIPE_VELOCITY_PARAM).RemoveUnit();
            retValue.PressureDrop = GetParameterByName(elem, BuiltInParameter.RBS_PIPE_FRICTION_LOSS).RemoveUnit();
            return retValue;
        }

        /// <summary> 风机盘管数据获取 </summary>
        /// <param name="elemId"></param>
        /// <returns></returns>
        private DataFileEquipmentCoilParam EquipmentCoilAssign(ElementId elemId)
        {
            // A coil record leaves SystemName and SystemType empty and has no "未定义" placeholder,
            // unlike the other records; it stores cooling, heating, air flow, water flow and
            // pressure drop through RemoveUnit.
            var retValue = new DataFileEquipmentCoilParam();
            var elem = doc.GetElementById(elemId);
            var point = new HYPoint
            {
                X = GetLocationPoint(elem).X.ToString(),
                Y = GetLocationPoint(elem).Y.ToString(),
                Z = GetLocationPoint(elem).Z.ToString()
            };

            retValue.DataTitle = new DataFileParam
            {
                Element_id = elemId.IntegerValue.ToString(),
                Element_type = "EquipmentCoil",
                ElementName = elem.Name,
                System_type = "MechanicalSystem",
                Point = point,
                SystemName = "",
                SystemType = ""
            };
            retValue.CoolFlow = GetParameterByName(elem, "制冷量").RemoveUnit();
            retValue.HotFlow = GetParameterByName(elem, "制热量").RemoveUnit();
            retValue.AirFlow = GetParameterByName(elem, "风量").RemoveUnit();
            retValue.WaterFlow = GetParameterByName(elem, "水流量").RemoveUnit();
            retValue.PressureDrop = GetParameterByName(elem, "压降").RemoveUnit();
            return retValue;
        }

        /// <summary>
        ///     截面检查
        /// </summary>
        /// <param name="elem"></param>
        /// <returns></returns>
        private int SectionCheck(Element elem)
        {
            // Decides the code from the first connector that is not a curve connector; the Revit
            // enum is spelled ConnectorSharp.
            var ret = 1; //0圆1矩形2椭圆
            ConnectorSetIterator setIterator = null;
            if (elem is Duct)
            {
                // Ducts expose their connectors directly, while family instances reach them
                // through MEPModel.
                setIterator = (elem as Duct).ConnectorManager.Connectors.ForwardIterator();
            }
            else if (elem is FamilyInstance)
            {
                var mepModel = (elem as FamilyInstance).MEPModel;
                // A family instance without an MEP model or connector manager keeps the
                // rectangular default of 1.
                if (mepModel == null || mepModel.ConnectorManager == null)
                    return ret;
                setIterator = mepModel.ConnectorManager.Connectors.ForwardIterator();
            }

            if (setIterator != null)
            {
                while (setIterator.MoveNext())
                {
                    var conn = setIterator.Current as Connector;
                    // Curve connectors are skipped; if every connector is a curve connector, or
                    // there are none, the default 1 is returned.
                    if (conn == null ||
                        (conn.ConnectorType == ConnectorType.Curve))
                        continue;
                    if (conn.Shape == ConnectorSharp.Rect)
                    {
                        ret = 1;
                        break;
                    }

                    if (conn.Shape == ConnectorSharp.Round)
                    {
                        ret = 0;
                        break;
                    }

                    if (conn.Shape == ConnectorSharp.Oval)
                    {
                        ret = 2;
                        break;
                    }

                    // A first usable connector whose shape is not rectangular, round or oval gives
                    // -1.
                    ret = -1;
                    break;
                }
            }
            else
            {
                // An element that is neither a Duct nor a FamilyInstance gets -1.
                ret = -1;
            }

            return ret;
        }

        /// <summary>
        ///     获取类型ID集合
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        private ICollection<ElementId> GetElementIds(Type type)
        {
            // Returns the ids of every element of the given class in the whole document.
            var collector2 = new FilteredElementCollector(doc);
            return collector2.OfClass(type).ToElementIds();
        }

        /// <summary>
        ///     获取类型ID集合
        /// </summary>
        /// <param name="builtInCategory"></param>
        /// <returns></returns>
        private ICollection<ElementId> GetElementIds(BuiltInCategory builtInCategory)
        {
            // Restricts to family instances of one category, so system families of that category
            // are not returned.
            var collector2 = new FilteredElementCollector(doc);
            var ids = collector2.OfClass(typeof (FamilyInstance))
                                .OfCategory(builtInCategory)
                                .ToElementIds();
            return ids;
        }

        /// <summary>
        ///     获取类型ID集合
        /// </summary>
        /// <param name="builtInCategory"></param>
        /// <returns></returns>
        private ICollection<ElementId> GetElementIds(BuiltInCategory builtInCategory, string equipment)
        {
            // Selection depends only on connector domains: an instance qualifies when it has at
            // least one HVAC connector and at least one piping connector; the string argument
            // takes no part in the test.
            var collector2 = new FilteredElementCollector(doc);
            var elems = collector2.OfClass(typeof (FamilyInstance))
                                 .OfCategory(builtInCategory)
                                 .ToElements();
            ICollection<ElementId> retIds = new List<ElementId>();
            foreach (var elem in elems)
            {
                var IsAir = false;
                var IsWater = false;
                ConnectorSetIterator setIterator = null;
                try
                {
                    // Instances without an MEP model or connector manager throw here and are
                    // skipped.
                    setIterator =
                        (elem as FamilyInstance).MEPModel
                                                .ConnectorManager.Connectors.ForwardIterator();
                }
                catch (Exception)
                {
                    continue;
                }
                while (setIterator.MoveNext())
                {
                    var conn = setIterator.Current as Connector;
                    if ((conn != null) && (conn.Domain == Domain.DomainHvac))
                        if (!IsAir)
                            IsAir = true;
                    if ((conn != null) && (conn.Domain == Domain.DomainPiping))
                        if (!IsWater)
                            IsWater = true;
                }
                // For example, a unit with one duct connector and two pipe connectors is kept,
                // while one with only duct connectors is not.
                if (IsAir&&IsWater)
                    retIds.Add(elem.Id);
            }
            return retIds;
        }

        #endregion

        #region Getter
        /// <summary>
        /// Maps the enum's text name back to a value: "ByEntity" and "ByLayer" map to themselves,
        /// and any other text, including null, maps to NewLayer.
        /// </summary>
        private PropOverrideMode GetLayerAndProperty(string poMode)
        {
            var retValue = PropOverrideMode.ByEntity;
            if (PropOverrideMode.ByEntity.ToString() == poMode)
            {
                retValue = PropOverrideMode.ByEntity;
            }
            else if (PropOverrideMode.ByLayer.ToString() == poMode)
            {
                retValue = PropOverrideMode.ByLayer;
            }
            else
            {
                retValue = PropOverrideMode.NewLayer;
            }
            return retValue;
        }

        /// <summary>
        /// "ModelSpace" and "ViewScale" map to themselves; any other text falls through to
        /// PaperSpace.
        /// </summary>
        private LineScaling GetLineScaling(string lineScaling)
        {
            var retValue = LineScaling.ModelSpace;
            if (LineScaling.ModelSpace.ToString() == lineScaling)
            {
                retValue = LineScaling.ModelSpace;
            }
            else if (LineScaling.ViewScale.ToString() == lineScaling)
            {
                retValue = LineScaling.ViewScale;
            }
            else
            {
                retValue = LineScaling.PaperSpace;
            }
            return retValue;
        }
        #endregion

        private void btnExit_Click(object sender, EventArgs e)
        {
            // Setting DialogResult on a form shown with ShowDialog closes it and returns Cancel to
            // the caller.
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        ///     多个视图Radio框发生变化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rdoMoreView_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged fires on both check and uncheck, so the list and select-all box are
            // enabled exactly while multi-view mode is selected.
            IsEnableChange(rdoMoreView.Checked);
        }

        /// <summary>
        ///     CheckBox所有Check
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkAll_CheckedChanged(object sender, EventArgs e)
        {
            // Every item is set to the select-all state, so unchecking it also clears the active
            // view's default check.
            for (var i = 0; i < chklsViewList.Items.Count; i++)
            {
                chklsViewList.SetItemChecked(i, chkAll.Checked);
            }
        }

        /// <summary>
        ///     选择目录
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnFolderBrowser_Click(object sender, EventArgs e)
        {
            // A fresh dialog starts with an empty SelectedPath, so cancelling leaves the path text
            // unchanged; the ShowDialog result itself is not read.
            var dlg = new FolderBrowserDialog();
            dlg.Description = "文件导出位置选择"; //窗口标题
            dlg.ShowNewFolderButton = true; //是否显示新建文件夹按钮
            dlg.ShowDialog();
            if (dlg.SelectedPath != "")
            {
                var directoryName = dlg.SelectedPath;
                var pathName = doc.PathName;
                var fileName = "";
                // The base name comes from the document file without its folder and extension:
                // C:\proj\a.rvt gives a, and the path becomes the chosen folder plus a.dat.
                if (pathName.Count() < 1)
                {
                    fileName = "未命名";
                }
                else
                {
                    fileName = doc.PathName.Substring(0, doc.PathName.LastIndexOf("."));
                    fileName = fileName.Substring(fileName.LastIndexOfAny(new[] { '\\', '/' }) + 1);
                }

                tbFilePath.Text = Path.Combine(directoryName, fileName + ".dat");
            }
        }

        /// <summary>
        /// Fires when the radio is checked or unchecked and rebuilds the list from printableViews,
        /// restoring the default where only the active view is checked; the select-all box keeps
        /// its own state.
        /// </summary>
        private void rdoCurrentView_CheckedChanged(object sender, EventArgs e)
        {
            chklsViewList.Items.Clear();
            foreach (View v in printableViews)
            {
                if (v.Id == doc.ActiveView.Id)
                    chklsViewList.Items.Add(GetViewType(v.ViewType) + ": " + v.ViewName, true);
                else
                    chklsViewList.Items.Add(GetViewType(v.ViewType) + ": " + v.ViewName);
            }
        }

        /// <summary>
        /// Runs the whole export for the active view alone, without the dialog's controls, and
        /// returns the path of the resulting .dat archive, or an empty string when the DWG export
        /// reports failure.
        /// </summary>
        public string ExportCurrentView(System.ComponentModel.BackgroundWorker bkWorker = null)
        {
            var retValue = string.Empty;
            IList<ElementId> viewIds = new List<ElementId>();
            viewIds.Add(doc.ActiveView.Id);
            // Progress is reported at 10, 20, 50, 55, 60 and 65 percent;
            // BackgroundWorker.ReportProgress throws unless the worker has WorkerReportsProgress
            // enabled.
            if (bkWorker != null)
                bkWorker.ReportProgress(10);
            var dwgExportOptions = new DWGExportOptions();
            dwgExportOptions.LayerMapping = Path.Combine(installLocation, "Data", "标准配置.txt");
            dwgExportOptions.LineScaling = LineScaling.PaperSpace;
            dwgExportOptions.PropOverrides = PropOverrideMode.ByLayer;
            dwgExportOptions.FileVersion = ACADVersion.R2007;
            if (bkWorker != null)
                bkWorker.ReportProgress(20);
            var directoryName = Product.WorkingLocation;
            // The name uses the 12-hour hour, minutes, seconds and milliseconds, so 14:05:09.123
            // gives currentView_020509123; runs at the same clock reading twelve hours apart
            // produce the same name.
            var fileName = "currentView_" + DateTime.Now.ToString("hhmmssfff");
            var result = doc.Export(directoryName, fileName, viewIds, dwgExportOptions);
            if (bkWorker != null)
                bkWorker.ReportProgress(50);
            if (!result)
            {
                MessageBox.Show("导出失败！", "鸿业提示", MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk);
                return retValue;
            }
            if (bkWorker != null)
                bkWorker.ReportProgress(55);
            var exportName = Path.Combine(directoryName, fileName);
            if (!WriteDWGDataFile(exportName + ".xml"))
            {
                // Data-file and zip failures raise an exception to the caller instead of returning
                // an empty string, and in those cases the intermediate files are not deleted.
                throw new Exception("数据文件写入失败");
            }
            if (bkWorker != null)
                bkWorker.ReportProgress(60);
            var fileList = new List<string>();
            var uiDwgFile = fileName;
            var result2 = "";
            var fileTemp = new[]
            {
                        Path.Combine(directoryName,uiDwgFile + ".dwg"), Path.Combine(directoryName,uiDwgFile + ".xml"),
                    };
            var ret = WelviVio.Controls.Zip.ZipFile(fileTemp, Path.Combine(directoryName, uiDwgFile + ".dat"),
                ref result2);

            fileList.Add(fileTemp[0]);
            fileList.Add(fileTemp[1]);
            fileList.Add(Path.Combine(directoryName, uiDwgFile + ".pcp"));
            // The return value is set before the zip result is checked, but a failed zip throws,
            // so the path is returned only on success.
            retValue = Path.Combine(directoryName, uiDwgFile + ".dat");
            if (!ret)
            {
                throw new Exception("压缩失败");
            }

            // On success the DWG, XML and .pcp intermediates are removed, leaving only the .dat
            // archive in the working location.
            foreach (var file in fileList)
            {
                File.Delete(file);
            }
            if (bkWorker != null)
                bkWorker.ReportProgress(65);
            return retValue;
        }
    }
}
