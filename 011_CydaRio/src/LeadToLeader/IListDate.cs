using System.Collections.Generic;
using System.Collections;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.Attributes;

namespace CydaRio.LeadToLeader
{
    /// <summary>
    /// 静态存值
    /// </summary>
    [Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual),
    Journaling(JournalingMode.NoCommandData),
    Regeneration(RegenerationOption.Manual)]
    public class IListDate
    {
        /// <summary>
        /// 表现Element集合
        /// </summary>
        private static List<Element> getManyElement;

        /// <summary>
        /// 表现一组Reference集合
        /// </summary>
        private static IList<Reference> getManyReference;

        /// <summary>
        /// 表现Reference
        /// </summary>
        private static Reference getReference;

        /// <summary>
        /// 表现Element
        /// </summary>
        private static Element getElement;

        /// <summary>
        /// 获取字体列表
        /// </summary>
        private static List<string> fontFamily;

        /// <summary>
        /// 箭头类型列表
        /// </summary>
        private static List<string> arrowType;


        private void ElementDate()
        {

        }

        /// <summary>
        /// 表现Element集合
        /// </summary>
        public static List<Element> GetManyElement
        {
            // Shared by every caller through static state. It stays null until something sets it.
            get { return getManyElement; }
            // Replaces the stored list; null is accepted and clears it. The list is held, not
            // copied, so later changes by its owner show here.
            set
            {
                if (getManyElement != null)
                {
                    getManyElement = null;
                }
                getManyElement = value;
            }
        }

        /// <summary>
        /// 表现一组Reference集合
        /// </summary>
        public static IList<Reference> GetManyReference
        {
            get { return getManyReference; }
            // Same rule as GetManyElement: the last assignment wins, null clears the value, and
            // the list is shared rather than copied.
            set
            {
                if (getManyReference != null)
                {
                    getManyReference = null;
                }
                getManyReference = value;
            }
        }

        /// <summary>
        /// 表现Reference
        /// </summary>
        public static Reference GetReference
        {
            get { return getReference; }
            // The last assignment wins, and null clears the stored reference.
            set
            {
                if (getReference != null)
                {
                    getReference = null;
                }
                getReference = value;
            }
        }

        /// <summary>
        /// 表现Element
        /// </summary>
        public static Element GetElement
        {
            get { return getElement; }
            set
            {
                getElement = value;
            }
        }

        /// <summary>
        /// 获取字体列表
        /// </summary>
        public static List<string> FontFamily
        {
            // Null until set. Every caller gets the same list object, so changes by one are seen
            // by all.
            get { return fontFamily; }
            set { fontFamily = value; }
        }

        /// <summary>
        /// 箭头类型列表
        /// </summary>
        public static List<string> ArrowType
        {
            get { return arrowType; }
            set { arrowType = value; }
        }

        /// <summary>The names of the project's wall types, which the balcony window lists.</summary>
        public static List<string> WallTypeList { get; set; }

        /// <summary>The names of the project's floor types, which the balcony window lists.</summary>
        public static List<string> FloorTypeList { get; set; }
    }
}
