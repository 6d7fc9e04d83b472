using System;
using Autodesk.Revit.Attributes;

using Autodesk.Revit.DB;
using RDB = Autodesk.Revit.DB;
using RDBPlumbing = Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB.Structure;


using WelviVio.Revit;
using WelviVio.HYControls;

namespace WelviVio.HVAC
{
    public partial class HYPipeConnect
    {
        #region 获取管径、风管宽高的方法
        /// <summary>
        /// 获取水管管径
        /// </summary>
        /// <param name="pipe">待获取管径的水管</param>
        private Double getPipeDiameter(Pipe pipe)
        {
            Double pipeDiameter = 0;
            // The value is in Revit internal length units (feet), not project display units.
            pipeDiameter = pipe.get_Parameter(BuiltInParameter.RBS_PIPE_DIAMETER_PARAM).AsDouble();
            return pipeDiameter;
        }
        /// <summary>
        /// 获取风管的高度
        /// </summary>
        /// <param name="duct">需要获取高度的管道</param>
        private Double getDuctHeight(Duct duct)
        {
            Double ductHeight = 0;
            HYPiping<Duct> hyduct = new HYPiping<Duct>(duct);
            // A round duct's connector has no width or height, so its diameter is returned as both
            // height and width.
            if (hyduct.StartConnector.Connector.Shape == ConnectorSharp.Round)
            {
                ductHeight = duct.Diameter;
            }
            else
            {
                ductHeight = duct.Height;
            }
            return ductHeight;
        }
        /// <summary>
        /// 获取风管的宽度
        /// </summary>
        /// <param name="duct">需要获取宽度的管道</param>
        private Double getDuctWidth(Duct duct)
        {
            Double ductWidth = 0;
            HYPiping<Duct> hyduct = new HYPiping<Duct>(duct);
            if (hyduct.StartConnector.Connector.Shape == ConnectorSharp.Round)
            {
                ductWidth = duct.Diameter;
            }
            else
            {
                ductWidth = duct.Width;
            }
            return ductWidth;
        }
        #endregion
        #region 利用参数转换复制水管参数

        /// <summary>
        /// 参数转换函数
        /// </summary>
        /// <param name="sourcePipe">参数来源水管</param>
        /// <param name="newPipe">接收参数的水管</param>
        /// <param name="document">所在文档</param>
        private void ParameterConvert(Pipe sourcePipe, Pipe newPipe, Document document)
        {
            // All the Set calls below run inside one sub-transaction so they succeed or roll back
            // together.
            SubTransaction _subTransaction = new SubTransaction(document);
            _subTransaction.Start();
            // The loop runs over the receiving pipe's parameters and looks up the source value by
            // the same Definition.
            foreach (Parameter np in newPipe.Parameters)
            {
                switch (np.StorageType)
                {
                    case StorageType.Double:
                        // One double parameter, identified by this built-in id, is never copied,
                        // so the new pipe keeps its own value for it; read-only values are skipped
                        // because Set cannot change them.
                        if (np.Id.IntegerValue != -1114132 && !np.IsReadOnly)
                        {
                            np.Set(sourcePipe.get_Parameter(np.Definition).AsDouble());
                        }
                        break;
                    case StorageType.ElementId:
                        np.AsElementId();
                        if (!np.IsReadOnly)
                        {
                            np.Set(sourcePipe.get_Parameter(np.Definition).AsElementId());
                        }
                        break;
                    case StorageType.Integer:
                        if (!np.IsReadOnly)
                        {
                            np.Set(sourcePipe.get_Parameter(np.Definition).AsInteger());
                        }
                        break;
                    case StorageType.String:
                        // Only shared string parameters are copied; other writable text parameters
                        // on the new pipe keep their own values.
                        if (!np.IsReadOnly && np.IsShared)
                        {
                            np.Set(sourcePipe.get_Parameter(np.Definition).AsString());
                        }
                        break;
                }
            }
            // The sets are kept only if the commit succeeds; when Commit reports Error the whole
            // group of sets is rolled back, so the pipe is not left half-copied.
            if (_subTransaction.Commit() == TransactionStatus.Error)
            {
                _subTransaction.RollBack();
            }
        }
        #endregion
    }
}
