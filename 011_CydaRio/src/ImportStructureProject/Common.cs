/*
 * Unit conversions between millimetres and Revit's internal feet, and a helper that regenerates a
 * document, optionally auto-joins elements and redraws the active view.
 */
using System;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.Exceptions;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using System.Windows.Forms;

namespace CydaRio.ImportStructureProject
{
    
    public partial class Common
    {

        private const double _eps = 1.0e-9;

        /// <summary>
        /// Convert from mm to internal feet
        /// </summary>
        public static double MMtoIntch(double val)
        {
            // One foot is 304.8 mm, so 3048 mm gives 10 feet; IntchtoMM below undoes this.
            return val / 304.8;
        }

        /// <summary>
        /// Convert to mm 
        /// </summary>
        public static double IntchtoMM(double val)
        {
            const double _feetToMilimeters = 304.8;

            return val * _feetToMilimeters;
        }

        /// <summary>
        /// 刷新视图
        /// </summary>
        public static void UpdateModel(UIDocument uiDoc,bool autoJoin)
        {
            // Regeneration comes first so that joining and the view refresh work on updated
            // geometry.
            uiDoc.Document.Regenerate();

            if(autoJoin)
            {
                uiDoc.Document.AutoJoinElements();
            }
            uiDoc.RefreshActiveView();
        }

    }

       
}
