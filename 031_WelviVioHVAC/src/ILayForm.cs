/*
 * Shows modal dialogs for choosing and laying out HVAC and plumbing families in a Revit document.
 * Each method builds a tree, or for fan coils a flat list, from one of two data readers that the
 * constructor binds to the same document. It hands that to a dedicated form, then returns the
 * chosen FamilySymbol, or null if the dialog was not accepted. On acceptance it also copies the
 * form's layout mode and parameters into public fields. Several methods write the same fields, so
 * callers must read them right after the call, before another dialog overwrites them.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using System.Windows.Forms;
using WelviVio;
using WelviVio.Controls;
using WelviVio.LIB;
using WelviVio.DataModel;

namespace WelviVio.HVAC
{
    public class ILayForm
    {
        /// <summary>
        /// Used for the duct-side trees, and also for pipe fittings, radiators and the fan coil
        /// list; plumbDR serves sprinklers, fire hydrants, water tanks, plumbing fixtures and water
        /// accessories.
        /// </summary>
        HVACDataReader hvacDR;
        PlumbingDataReader plumbDR;

        /// <summary>
        /// Written only by LayDuctEquipmentCoilFormShow: cleared at the start of each call and set
        /// to true only when that dialog closes with DialogResult.Ignore.
        /// </summary>
        public bool IsSelection;

        /// <summary>
        /// These four layout parameter objects are shared by every dialog method; a call assigns at
        /// most one of them, and the others keep whatever an earlier call left.
        /// </summary>
        public LayAreaParameter layAreaParas;
        public LayLineParameter layLineParas;
        public LayWindowParameter layWindowParas;
        public LayMidParameter layMidParas;

        /// <summary>
        /// Each of these objects is filled by one kind of dialog, except equipmentPara, which the
        /// duct equipment, fire hydrant and water tank methods all overwrite.
        /// </summary>
        public AirTerminalParam airTerminalPara;
        public SprinklersParam sprinklersPara;
        public EquipmentCoilParam equipmentCoilPara;
        public EquipmentParam equipmentPara;
        public PlumbingFixturesParam plumbingFixturesPara;
        public RadiatorParam radiatorPara;

        /// <summary>
        /// Set to 1 when the duct fitting dialog returns OK and to 0 on Retry; any other result
        /// leaves the previous value in place.
        /// </summary>
        public int ductFittingFlag;
        /// <summary>
        /// Same rule as ductFittingFlag, but written only by LayPipeFittingFormShow.
        /// </summary>
        public int pipeFittingFlag;
        /// <summary>
        /// Shared by the air terminal, fan coil, sprinkler and plumbing fixture methods; 1, 3 and 4
        /// choose which layout parameter object is copied, and any other value copies none.
        /// </summary>
        public int layTerminalType;
        /// <summary>
        /// Kept apart from layTerminalType so that laying out a radiator does not change the
        /// terminal mode; 1 copies line parameters and 2 copies window parameters.
        /// </summary>
        public int layRadiatorType;
        /// <summary>
        /// Only the value 5 causes planeParam to be copied; the sprinkler dialog never sets this
        /// field, so it keeps a value from an earlier dialog.
        /// </summary>
        public int isOnFace;
        public ListItemPlane planeParam;

        Dictionary<int, HYPropertys> dictionaryTreeProperty = new Dictionary<int, HYPropertys>();//控制界面右侧控件

        /// <summary>
        /// Most dialog methods replace this tree before showing a form; LayAirTerminalFormShow
        /// passes it as it stands, so that form gets either this empty tree or the tree left by the
        /// previous call.
        /// </summary>
        TreeView tv = new TreeView();//构建树形控件对象

        /// <summary>
        /// Filled only for the fan coil dialog, which takes a flat family list rather than a tree.
        /// </summary>
        List<SolneRio.DataManager.DbFamily> DbFamilyList = new List<SolneRio.DataManager.DbFamily>();

        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="doc"></param>
        public ILayForm(Document doc)
        {
            // Both readers stay bound to the constructor's document for the object's lifetime; the
            // doc argument of each later method goes only to the form.
            hvacDR = new HVACDataReader(doc);
            plumbDR = new PlumbingDataReader(doc);
        }

        #region 通风空调常用设备布置方法列表

        /// <summary>
        /// 布置风口
        /// </summary>
        /// <param name="doc">Document 类型</param>
        /// <param name="categoryName">布置构件Category名称</param>
        /// <returns>返回选择的FamilySymbol</returns>
        public FamilySymbol LayAirTerminalFormShow(Document doc, string categoryName)
        {
            FamilySymbol fs = null;//返回设置的FamilySymbol

            // ShowDialog blocks until the form closes; every field the form exposes is read only
            // after that.
            LayAirTerminalForms layAirTerminalForm = new LayAirTerminalForms(tv, doc);
            DialogResult dialogResult = layAirTerminalForm.ShowDialog();
            if (dialogResult == DialogResult.OK)
            {
                fs = layAirTerminalForm.fs;
                this.isOnFace = layAirTerminalForm.isOnFace;
                // Plane data is taken only in the on-face mode 5; otherwise planeParam keeps its
                // earlier value.
                if (5 == this.isOnFace)
                {
                    this.planeParam = layAirTerminalForm.planeParameter;
                }
                // 参数获得
                this.airTerminalPara = layAirTerminalForm.airTerminalPara;
                this.layTerminalType = layAirTerminalForm.layType;
                // For example, layType 3 copies only layAreaParam; layLineParas and layMidParas
                // stay as they were, and a layType of 2 copies nothing.
                if (this.layTerminalType == 1)
                {
                    this.layLineParas = layAirTerminalForm.layLineParam;
                }
                else if (this.layTerminalType == 3)
                {
                    this.layAreaParas = layAirTerminalForm.layAreaParam;
                }
                else if (this.layTerminalType == 4)
                {
                    this.layMidParas = layAirTerminalForm.layMidParam;
                }
            }
           
            // Null unless the dialog returned OK, so callers can treat null as a cancel.
            return fs;
        }

        /// <summary>
        /// 布置风管附件
        /// </summary>
        /// <param name="doc">Document 类型</param>
        /// <param name="categoryName">布置构件Category名称</param>
        /// <returns>返回选择的FamilySymbol</returns>
        public FamilySymbol LayDuctAccessoryFormShow(Document doc, string categoryName)
        {
            FamilySymbol fs = null;//返回设置的FamilySymbol
            // The tree is rebuilt from the category name on each call, so the form always sees the
            // families currently loaded in the reader's document.
            this.tv = hvacDR.GetFamilyAllInfoTree(categoryName);
            // The same form class handles duct accessories, pipe accessories and water
            // accessories; only the two mode strings passed here differ.
            DuctAccessoryForm ductAccessoryForm = new DuctAccessoryForm(this.tv, doc, "duct", "lay");
            DialogResult dialogResult = ductAccessoryForm.ShowDialog();
            if (dialogResult == DialogResult.OK)
            {
                fs = ductAccessoryForm.fs;
            }

            return fs;
        }

        /// <summary>
        /// 布置管路附件
        /// </summary>
        /// <param name="doc">Document 类型</param>
        /// <param name="categoryName">布置构件Category名称</param>
        /// <returns>返回选择的FamilySymbol</returns>
        public FamilySymbol LayPipeAccessoryFormShow(Document doc, string categoryName, string chooseType)
        {
            FamilySymbol fs = null;//返回设置的FamilySymbol
            this.tv = hvacDR.GetFamilyAllInfoTree(categoryName);
            // Unlike the duct version, the second mode string comes from the caller rather than
            // being fixed.
            DuctAccessoryForm ductAccessoryForm = new DuctAccessoryForm(this.tv, doc, "pipe", chooseType);
            DialogResult dialogResult = ductAccessoryForm.ShowDialog();
            if (dialogResult == DialogResult.OK)
            {
                fs = ductAccessoryForm.fs;
            }
            return fs;
        }


        /// <summary>
        /// 布置水路附件
        /// </summary>
        /// <param name="doc">Document 类型</param>
        /// <returns>返回选择的FamilySymbol</returns>
        public FamilySymbol LayAffordPipeAccessoryFormShow(Document doc)
        {
            FamilySymbol fs = null;//返回设置的FamilySymbol
            // The tree is built from three fixed category names (pipe accessories, water-supply
            // accessories, drainage accessories), not from a caller-supplied category.
            this.tv = plumbDR.GetPipeAccessoryFamilyAllInfoTree("管道附件","给水附件","排水附件");
            DuctAccessoryForm ductAccessoryForm = new DuctAccessoryForm(this.tv, doc, "PipeAccessories", "lay");
            DialogResult dialogResult = ductAccessoryForm.ShowDialog();
            if (dialogResult == DialogResult.OK)
            {
                fs = ductAccessoryForm.fs;
            }
            return fs;
        }

        /// <summary>
        /// 布置风管设备
        /// </summary>
        /// <param name="doc">Document 类型</param>
        /// <param name="categoryName">布置构件Category名称</param>
        /// <returns>返回选择的FamilySymbol</returns>
        public FamilySymbol LayDuctEquipmentFormShow(Document doc, string categoryName)
        {
            FamilySymbol fs = null;//返回设置的FamilySymbol
            this.tv = hvacDR.GetFamilyAllInfoTree(categoryName);
            // Unlike the terminal dialogs, this one copies no layout mode, so layTerminalType and
            // the layout parameters are left unchanged.
            LayDuctEquipmentForms equipmentForm = new LayDuctEquipmentForms(this.tv, doc);

            DialogResult dialogResult = equipmentForm.ShowDialog();
            if (dialogResult == DialogResult.OK)
            {
                fs = equipmentForm.fs;
                // 参数获得
                this.equipmentPara = equipmentForm.equipmentPara;
            }
            return fs;
        }

        /// <summary>
        /// 布置消火栓
        /// </summary>
        /// <param name="doc">Document 类型</param>
        /// <param name="categoryName">布置构件Category名称</param>
        /// <returns>返回选择的FamilySymbol</returns>
        public FamilySymbol LayFireHydrantFormShow(Document doc, string categoryName)
        {
            FamilySymbol fs = null;//返回设置的FamilySymbol
            this.tv = plumbDR.GetFamilyAllInfoTree(categoryName);
            // Fire hydrants and water tanks share this form class; the label string passed here is
            // the only difference between the two calls.
            LayFireHydrantForms fireHydrantForm = new LayFireHydrantForms(this.tv, doc,"消火栓");

            DialogResult dialogResult = fireHydrantForm.ShowDialog();
            if (dialogResult == DialogResult.OK)
            {
                fs = fireHydrantForm.fs;
                // 参数获得
                this.equipmentPara = fireHydrantForm.equipmentPara;
            }
            return fs;
        }

        /// <summary>
        /// 布置水箱
        /// </summary>
        /// <param name="doc">Document 类型</param>
        /// <param name="categoryName">布置构件Category名称</param>
        /// <returns>返回选择的FamilySymbol</returns>
        public FamilySymbol LayWaterTanksFormShow(Document doc, string categoryName)
        {
            FamilySymbol fs = null;//返回设置的FamilySymbol
            this.tv = plumbDR.GetFamilyAllInfoTree(categoryName);
            // The result lands in the same equipmentPara field that the fire hydrant and duct
            // equipment dialogs write.
            LayFireHydrantForms waterTanksForm = new LayFireHydrantForms(this.tv, doc,"水箱");

            DialogResult dialogResult = waterTanksForm.ShowDialog();
            if (dialogResult == DialogResult.OK)
            {
                fs = waterTanksForm.fs;
                // 参数获得
                this.equipmentPara = waterTanksForm.equipmentPara;
            }
            return fs;
        }

        /// <summary>
        /// 布置风机盘管
        /// </summary>
        /// <param name="doc">Document 类型</param>
        /// <param name="categoryName">布置构件Category名称</param>
        /// <returns>返回选择的FamilySymbol</returns>
        public FamilySymbol LayDuctEquipmentCoilFormShow(Document doc, string categoryName, LayToSelectionParameter layParameter)
        {
            // Reset first so that a value left by an earlier call cannot make an OK or a cancel
            // look like a selection request.
            this.IsSelection = false;
            FamilySymbol fs = null;//返回设置的FamilySymbol

            // Replaces the list on each call; the form receives the list, not the shared tree.
            this.DbFamilyList = hvacDR.GetFamilyAllInfoList(categoryName);
            DuctEquipmentCoilForms ductEquipmentCoilForm = new DuctEquipmentCoilForms(this.DbFamilyList, doc);

            DialogResult dialogResult = ductEquipmentCoilForm.ShowDialog();
            if (dialogResult == DialogResult.OK)
            {
                fs = ductEquipmentCoilForm.fs;
                this.isOnFace = ductEquipmentCoilForm.isOnFace;
                if (5 == this.isOnFace)
                {
                    this.planeParam = ductEquipmentCoilForm.planeParameter;
                }
                //  参数获得
                this.equipmentCoilPara = ductEquipmentCoilForm.equipmentCoilPara;
                this.layTerminalType = ductEquipmentCoilForm.layType;
                // Same mapping as the air terminal method: 1 copies line, 3 area and 4 middle
                // parameters.
                if (this.layTerminalType == 1)
                {
                    this.layLineParas = ductEquipmentCoilForm.layLineParam;
                }
                else if (this.layTerminalType == 3)
                {
                    this.layAreaParas = ductEquipmentCoilForm.layAreaParam;
                }
                else if (this.layTerminalType == 4)
                {
                    this.layMidParas = ductEquipmentCoilForm.layMidParam;
                }
            }else if(dialogResult == DialogResult.Ignore)
            {
                this.IsSelection = true;
            }

            return fs;
        }

        /// <summary>
        /// 布置喷淋
        /// </summary>
        /// <param name="doc">Document 类型</param>
        /// <param name="categoryName">布置构件Category名称</param>
        /// <returns>返回选择的FamilySymbol</returns>
        public FamilySymbol LaySprinklersFormShow(Document doc, string categoryName)
        {
            FamilySymbol fs = null;//返回设置的FamilySymbol
            this.tv = plumbDR.GetFamilyAllInfoTree(categoryName);
            LaySprinklersForms sprinklersForm = new LaySprinklersForms(this.tv, doc);
            DialogResult dialogResult = sprinklersForm.ShowDialog();
            if (dialogResult == DialogResult.OK)
            {
                fs = sprinklersForm.fs;
                //  参数获得
                this.sprinklersPara = sprinklersForm.sprinklersPara;
                // Layout mode 1, 3 or 4 copies the matching parameters, as with air terminals, but
                // no plane or isOnFace data is read here.
                this.layTerminalType = sprinklersForm.layType;
                if (this.layTerminalType == 1)
                {
                    this.layLineParas = sprinklersForm.layLineParam;
                }
                else if (this.layTerminalType == 3)
                {
                    this.layAreaParas = sprinklersForm.layAreaParam;
                }
                else if (this.layTerminalType == 4)
                {
                    this.layMidParas = sprinklersForm.layMidParam;
                }
            }
            return fs;
        }

        /// <summary>
        /// 布置卫浴装置
        /// </summary>
        /// <param name="doc">Document 类型</param>
        /// <param name="categoryName">布置构件Category名称</param>
        /// <returns>返回选择的FamilySymbol</returns>
        public FamilySymbol LayPlumbingFixturesFormShow(Document doc, string categoryName)
        {
            FamilySymbol fs = null;//返回设置的FamilySymbol         

            this.tv = plumbDR.GetFamilyAllInfoTree(categoryName);

            LayPlumbingFixturesForms plumbingForm = new LayPlumbingFixturesForms(this.tv, doc);

            DialogResult dialogResult = plumbingForm.ShowDialog();
            if (dialogResult == DialogResult.OK)
            {
                fs = plumbingForm.fs;
                // Plumbing fixtures follow the same on-face and layout-mode rules as air
                // terminals, including the plane copy for mode 5.
                this.isOnFace = plumbingForm.isOnFace;
                if (5 == this.isOnFace)
                {
                    this.planeParam = plumbingForm.planeParameter;
                }
                //  参数获得
                this.plumbingFixturesPara = plumbingForm.plumbingFixturesPara;

                this.layTerminalType = plumbingForm.layType;
                if (this.layTerminalType == 1)
                {
                    this.layLineParas = plumbingForm.layLineParam;
                }
                else if (this.layTerminalType == 3)
                {
                    this.layAreaParas = plumbingForm.layAreaParam;
                }
                else if (this.layTerminalType == 4)
                {
                    this.layMidParas = plumbingForm.layMidParam;
                }
            }
            return fs;
        }

        #endregion

        #region 小工具布置代码
        /// <summary>
        /// 风管管件布置专用列表
        /// </summary>
        /// <param name="doc">Document 类型</param>
        /// <param name="categoryName">布置构件Category名称</param>
        /// <returns>返回选择的FamilySymbol</returns>
        public FamilySymbol LayDuctFittingFormShow(Document doc, string categoryName)
        {
            FamilySymbol fs = null;//返回设置的FamilySymbol

            this.tv = hvacDR.GetFamilyAllInfoTree(categoryName);
            LayDuctFittingForms ductFittingForm = new LayDuctFittingForms(this.tv, doc, categoryName);

            DialogResult dialogResult = ductFittingForm.ShowDialog();
            //二类布置FamilyInstance
            if (dialogResult == DialogResult.OK)
            {
                // Both OK and Retry return the chosen symbol, so callers have to read
                // ductFittingFlag to tell the two placement kinds apart; other results return
                // null.
                this.ductFittingFlag = 1;
                fs = ductFittingForm.fs;
            }
            //一类按钮布置对应的是FamilySymbol
            else if (dialogResult == DialogResult.Retry)
            {
                this.ductFittingFlag = 0;
                fs = ductFittingForm.fs;
            }

            return fs;
        }

        /// <summary>
        /// 管路管件布置专用列表
        /// </summary>
        /// <param name="doc">Document 类型</param>
        /// <param name="categoryName">布置构件Category名称</param>
        /// <returns>返回选择的FamilySymbol</returns>
        public FamilySymbol LayPipeFittingFormShow(Document doc, string categoryName)
        {
            FamilySymbol fs = null;//返回设置的FamilySymbol

            // Pipe fittings get their tree from the HVAC reader, not the plumbing reader.
            this.tv = hvacDR.GetFamilyAllInfoTree(categoryName);
            LayPipeFittingForms pipeFittingForm = new LayPipeFittingForms(this.tv, doc, categoryName);

            DialogResult dialogResult = pipeFittingForm.ShowDialog();
            //二类布置FamilyInstance
            if (dialogResult == DialogResult.OK)
            {
                // As with duct fittings, the flag alone separates OK from Retry, since both return
                // a symbol.
                this.pipeFittingFlag = 1;
                fs = pipeFittingForm.fs;
            }
            //一类按钮布置对应的是FamilySymbol
            else if (dialogResult == DialogResult.Retry)
            {
                this.pipeFittingFlag = 0;
                fs = pipeFittingForm.fs;
            }

            return fs;
        }

        /// <summary>
        /// 布置散热器
        /// </summary>
        /// <param name="doc">Document 类型</param>
        /// <param name="categoryName">布置构件Category名称</param>
        /// <returns>返回选择的FamilySymbol</returns>
        public FamilySymbol LayRadiatorFormShow(Document doc, string categoryName)
        {
            FamilySymbol fs = null;//返回设置的FamilySymbol

            this.tv = hvacDR.GetFamilyAllInfoTree(categoryName);
            LayRadiatorForms radiatorForm = new LayRadiatorForms(this.tv, doc);

            DialogResult dialogResult = radiatorForm.ShowDialog();
            if (dialogResult == DialogResult.OK)
            {
                fs = radiatorForm.fs;
                // 参数获得
                this.radiatorPara = radiatorForm.radiatorPara;
                this.layRadiatorType = radiatorForm.layType;
                // Mode 1 reuses the shared layLineParas that terminal dialogs also write, while
                // mode 2 is the only path that sets layWindowParas.
                if (this.layRadiatorType == 1)
                {
                    this.layLineParas = radiatorForm.layLineParam;
                }
                else if (this.layRadiatorType == 2)
                {
                    this.layWindowParas = radiatorForm.layWindowParam;
                }
            }

            return fs;
        }
        #endregion
    }
}
