/*
 * Describes one parameter definition for display in a property grid and ordering. The constructor
 * fixes the name, Revit parameter type and definition type, and the other fields are set through
 * properties. The System.ComponentModel attributes control the grid: Browsable(false) hides a
 * property, ReadOnly(true) shows it without letting the user edit it, and Category puts the
 * visible ones under one heading. Two definitions are equal when their names match without regard
 * to case. Order is set only through SetOrder or the public mOrder field, and ParamDefinitionComp
 * sorts definitions by it.
 */
using System;
using System.ComponentModel;

using Autodesk.Revit.DB;

namespace SolneRio.DataManager
{
    /// <summary>
    /// 参数定义基类，所有构件参数定义继承这个类。
    /// </summary>
    [DefaultProperty("Parameter")]
    public class DbParamDefinition
    {
        #region Private Variable

        /// <summary>
        /// 参数类型
        /// </summary>
        private ParamDefinitionType paramDefinitionType;

        #endregion

        #region Constructor


        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="pName"></param>
        /// <param name="pType"></param>
        /// <param name="pDefinitionType"></param>
        public DbParamDefinition
            (string pName, 
            Autodesk.Revit.DB.ParameterType pType,
            ParamDefinitionType pDefinitionType)
        {
            // Name has no setter, so only this constructor or a derived class, through the
            // protected mName, can set the name that ToString and Equals rely on.
            this.mName = pName;

            this.parameterType = pType;

            // The definition type is stored in a private field, so derived classes reach it only
            // through the ParamDefinitionType property.
            this.paramDefinitionType = pDefinitionType;
        }
        #endregion

        #region Public Property

        /// <summary>
        /// 参数类型
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public ParamDefinitionType ParamDefinitionType
        {
            get
            {
                return this.paramDefinitionType;
            }
            set
            {
                this.paramDefinitionType = value;
            }
        }

        /// <summary>
        /// 参数名
        /// </summary>
        [System.ComponentModel.DisplayName("名称")]
        [System.ComponentModel.Description("参数名称")]
        [System.ComponentModel.Category("属性")]
        public string Name
        {
            get
            {
                return this.mName;
            }
        }

        /// <summary>
        /// 自定义名称，供用户显示
        /// </summary>
        [System.ComponentModel.Description("参数别名")]
        [System.ComponentModel.DisplayName("别名")]
        [System.ComponentModel.Category("属性")]
        public string CustomName
        {
            get
            {
                return this.mCustomName;
            }
            set
            {
                this.mCustomName = value;
            }
        }

        /// <summary>
        /// 参数显示单位
        /// </summary>
        [System.ComponentModel.ReadOnly(true)]
        [System.ComponentModel.DisplayName("显示单位")]
        [System.ComponentModel.Category("属性")]
        [System.ComponentModel.Description("参数显示单位-DisplayUnitType")]
        public DisplayUnitType DisplayUnitType
        {
            get
            {
                // Stays DUT_UNDEFINED, from the field initializer, until a caller assigns a
                // display unit.
                return this.displayUnitType;
            }
            set
            {
                this.displayUnitType = value;
            }
        }

        /// <summary>
        /// 参数类型
        /// </summary>
        [System.ComponentModel.Description("参数类型-ParameterType")]
        [System.ComponentModel.DisplayName("类型")]
        [System.ComponentModel.ReadOnly(true)]
        [System.ComponentModel.Category("属性")]
        public Autodesk.Revit.DB.ParameterType ParameterType
        {
            get
            {
                // The constructor always assigns this field, so the Text default in its
                // initializer is replaced on every construction.
                return this.parameterType;
            }
            set
            {
                this.parameterType = value;
            }
        }

        /// <summary>
        /// 参数单位
        /// </summary>
        [System.ComponentModel.Category("属性")]
        [System.ComponentModel.DisplayName("单位")]
        [System.ComponentModel.Description("参数单位")]
        public string Unit
        {
            get
            {
                return this.mUunit;
            }
            set
            {
                this.mUunit = value;
            }
        }

        /// <summary>
        /// 参数存储类型
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public Autodesk.Revit.DB.StorageType StorageType
        {
            get
            {
                return this.mStorageType;
            }
            set
            {
                this.mStorageType = value;
            }
        }

        /// <summary>
        /// 描述
        /// </summary>
        [System.ComponentModel.Category("属性")]
        [System.ComponentModel.DisplayName("描述")]
        [System.ComponentModel.Description("参数描述")]
        public string Description
        {
            get
            {
                return this.mDescription;
            }
            set
            {
                this.mDescription = value;
            }
        }

        /// <summary>
        /// 分组
        /// </summary>
        [System.ComponentModel.ReadOnly(true)]
        [System.ComponentModel.Category("属性")]
        [System.ComponentModel.Description("参数分组-BuiltInParameterGroup")]
        [System.ComponentModel.DisplayName("分组")]
        public BuiltInParameterGroup BuiltInParameterGroup
        {
            get
            {
                return this.builtInParameterGroup;
            }
            set
            {
                this.builtInParameterGroup = value;
            }
        }


        #region 临时字段

        /// <summary>
        /// 参数别名
        /// </summary>
        protected string mCustomName;

        /// <summary>
        /// 参数单位
        /// </summary>
        protected string mUunit;

        /// <summary>
        /// 参数存储类型
        /// </summary>
        protected Autodesk.Revit.DB.StorageType mStorageType;

        /// <summary>
        /// 描述
        /// </summary>
        protected string mDescription;

        /// <summary>
        /// 参数名称
        /// </summary>
        protected string mName;

        /// <summary>
        /// 显示单位
        /// </summary>
        protected DisplayUnitType displayUnitType = DisplayUnitType.DUT_UNDEFINED;

        /// <summary>
        /// 参数类型
        /// </summary>
        protected Autodesk.Revit.DB.ParameterType parameterType = Autodesk.Revit.DB.ParameterType.Text;

        /// <summary>
        /// This field has no initializer, so it holds the enum's default value until the setter is
        /// called.
        /// </summary>
        private BuiltInParameterGroup builtInParameterGroup;

        #endregion


        #endregion

        #region Public Method
        /// <summary>
        /// 重写ToString()方法
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Returns the raw name, not CustomName, so any list that shows these objects through
            // ToString shows the parameter name.
            return this.mName;
        }

        /// <summary>
        /// This public field can be written directly, which skips the Limit property.
        /// </summary>
        public bool mLimit;

        /// <summary>
        /// 只读 
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public bool Limit
        {
            get
            {
                return this.mLimit;
            }
            set
            {
                this.mLimit = value;
            }
        }

        /// <summary>
        /// Order has only a getter, so this public field and SetOrder are the only ways to change
        /// the sort key.
        /// </summary>
        public int mOrder;

        [System.ComponentModel.Browsable(false)]
        public int Order
        {
            get
            {
                return this.mOrder;
            }
        }

        /// <summary>
        /// 用于行排序
        /// </summary>
        /// <param name="value"></param>
        public void SetOrder(int value)
        {
            // ParamDefinitionComp compares this value in ascending order. For example, definitions
            // set to 3, 1 and 2 sort as 1, 2, 3.
            this.mOrder = value;
        }

        /// <summary>
        /// Any object that is not a DbParamDefinition, null included, compares unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
            DbParamDefinition param = obj as DbParamDefinition;

            if (param != null)
            {
                // ToUpper is called on both names, so both must be non-null. Names such as "Width"
                // and "WIDTH" count as the same parameter.
                if (this.mName.ToUpper() == param.mName.ToUpper())
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        public override int GetHashCode()
        {
            return this.Name.GetHashCode();
        }

        #endregion

       
    }
}
