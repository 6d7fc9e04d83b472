using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Transfer.Utils;

namespace Transfer
{
    /// <summary>
    /// 跨项目管线族实例的复制
    /// </summary>
    public class GeneralElementsTransfer
    {
        private ExternalCommandData m_Revit;
        private Document m_Doc;
        private List<Element> m_SelectElements = new List<Element>();

        // 设置一个远距离移动向量用于避免构件框选时的重叠 目的是能够确定镜像后和旋转后的构件
        private XYZ m_FarawayMoveVector = XYZ.BasisX.Multiply(1000);

        // 记录用户之前选择的镜像的平面 旋转的角度和旋转的轴线
        private TransformOperate m_TransformOperate;
        public GeneralElementsTransfer(ExternalCommandData cmdData, Transform transformMatrix)
        {
            m_Revit = cmdData;
            m_Doc = m_Revit.Application.ActiveUIDocument.Document;
            // The transform is broken down once, here, into a mirror plane, a rotation angle and
            // axis, and an offset, and reused for every call.
            InitTransformOperateInfo(transformMatrix);
        }

        /// <summary>
        /// 按照realtransform的变换矩阵将构件进行子变换
        /// </summary>
        /// <param name="elementsIdList"> 通过框选筛选出来的构件的elementIdList列表 可执行粘贴操作的构件的列表 </param>
        /// <returns> bool 是否成功</returns>
        public bool TrasformGeneralElements(ICollection<ElementId> elementsIdList)
        {
            // This re-reads the active document instead of using m_Doc, so it depends on the
            // document being active when the method is called.
            Document doc = m_Revit.Application.ActiveUIDocument.Document;
            // An empty list counts as success and leaves the document unchanged.
            if (elementsIdList.Count < 1)
            {
                return true;
            }

            try
            {
                //远距离移动
                ICollection<ElementId> cpElements = ElementTransformUtils.CopyElements(
                    doc,
                    elementsIdList,
                    m_FarawayMoveVector);

                // 判断是否有镜像 此处的平面是符合旋转前的平面的
                if (m_TransformOperate.IsMirrored())
                {
                    // The element count is taken before mirroring so that
                    // MirrorOperater.GetElementsIdAfter can pick out the newly created elements as
                    // the mirrored ones.
                    int curElementCount = MirrorOperater.GetElementCount(doc);
                    ElementTransformUtils.MirrorElements(doc, cpElements, m_TransformOperate.MirrorPlane);
                    List<ElementId> mirredElementIds = MirrorOperater.GetElementsIdAfter(curElementCount, doc);
                    // When no new elements are detected the method returns false. The faraway
                    // copies made above are not deleted on this path.
                    if (mirredElementIds.Count < 1)
                    {
                        return false;
                    }

                    // 删除镜像前的构件
                    foreach (ElementId eleId in cpElements)
                    {
                        // Only the mirrored elements continue to the rotate and move steps, so the
                        // unmirrored copies are removed here.
                        doc.Delete(eleId);
                    }

                    // cpElements is reused as the working set. Every later step acts on the
                    // contents it holds at that point.
                    cpElements.Clear();
                    foreach (ElementId eleId in mirredElementIds)
                    {
                        cpElements.Add(eleId);
                    }
                }

                // 旋转
                if (m_TransformOperate.IsRotated())
                {
                    ElementTransformUtils.RotateElements(
                        doc,
                        cpElements,
                        m_TransformOperate.RotateAxis,
                        m_TransformOperate.RotatedAngle);
                }

                // 组合好的矩阵再移动复制出来的构件
                // 应该是先移动回去 再平移
                XYZ finalVecor = -m_FarawayMoveVector;
                if (m_TransformOperate.IsMoved())
                {
                    finalVecor += m_TransformOperate.MoveVector;
                }

                // Undoing the faraway shift and applying the origin offset are folded into one
                // move. With a transform origin of (5,2,0) the final vector is (-1000,0,0)+(5,2,0)
                // = (-995,2,0).
                ElementTransformUtils.MoveElements(doc, cpElements, finalVecor);
                // The model is refreshed only after all transform steps have been applied.
                Common.UpdateModel(m_Revit.Application.ActiveUIDocument, false);
                return true;
            }
            catch (Exception)
            {
                // Any API failure is reported as false. Copies already made before the failure are
                // not removed here.
                return false;
            }
        }

        /// <summary>
        /// 初始化变换所需的基本变换操作信息
        /// （1） 将变换矩阵的基本变换操作信息提取出来
        /// （2） 进行空间变换的构件做基本的几何变换 再进行最终的平移复制到target model
        /// </summary>
        /// <param name="transformMatrix"> 源模型和目标模型的间的变换矩阵 包含了原点到原点的平移信息 </param>
        private void InitTransformOperateInfo(Transform transformMatrix)
        {
            // although the default plane of mirroring operation in revit is YOZ Plane
            // ShoW here to illustate the basic keys of mirror plane building
            Plane mirrorPlane = null;
            // store the offset information between the original origin and target origin
            XYZ offsetlVector = transformMatrix.Origin;

            // Caution: all of the three bool type are independent to each other;
            if (transformMatrix.BasisZ.IsAlmostEqualTo(-XYZ.BasisZ))
            {
                // A Z basis flipped to -Z is the only case that sets a mirror plane; any other
                // matrix leaves it null, so IsMirrored is false and no mirror step runs.
                mirrorPlane = Plane.CreateByNormalAndOrigin(XYZ.BasisY, m_FarawayMoveVector);
            }
            // use arctan and acos to get the rotation angle info.
            double rotateAngle = Geometry.getAngle(XYZ.Zero, transformMatrix.BasisX);

            // The rotation axis is a vertical line through the same faraway point, so the copies
            // turn in place. Turning about the world Z axis would also swing their offset, and
            // moving back by -m_FarawayMoveVector would then miss.
            Line rotateAxis = Line.CreateUnbound(m_FarawayMoveVector, XYZ.BasisZ);

            // 移动的矢量特殊考虑
            XYZ moveVect = offsetlVector;

            m_TransformOperate = new TransformOperate(mirrorPlane, rotateAngle, rotateAxis, moveVect);
        }

        /// <summary>
        /// 在跨项目进行构件复制时记录基本的变换几何操作
        /// </summary>
        private class TransformOperate
        {
            #region Public Properties

            /// <summary>
            /// 镜像平面
            /// </summary>
            public Plane MirrorPlane
            {
                get
                {
                    return m_MirrorPlane;
                }
            }

            /// <summary>
            /// 旋转角度
            /// </summary>
            public double RotatedAngle
            {
                get
                {
                    return m_RotatedAngle;
                }
            }

            /// <summary>
            /// 旋转轴线
            /// </summary>
            public Line RotateAxis
            {
                get
                {
                    return m_RotateAxis;
                }
            }

            /// <summary>
            /// 平移矢量
            /// </summary>
            public XYZ MoveVector
            {
                get
                {
                    return m_MoveVector;
                }
            }

            #endregion Public Properties

            #region Private Fields

            /// <summary>
            /// 镜像平面
            /// </summary>
            private Plane m_MirrorPlane;

            /// <summary>
            /// 旋转角度
            /// </summary>
            private double m_RotatedAngle;

            /// <summary>
            /// 旋转轴线
            /// </summary>
            private Line m_RotateAxis;

            /// <summary>
            /// 平移矢量
            /// </summary>
            private XYZ m_MoveVector;

            #endregion Private Fields

            #region Public Constructors

            /// <summary>
            /// 构造函数 初始化基本变换信息
            /// </summary>
            /// <param name="mirrorPlane"> 镜像平面 </param>
            /// <param name="rotatedAngle"> 旋转角度 </param>
            /// <param name="rotateAxis"> 旋转轴线 </param>
            /// <param name="moveVector"> 平移矢量 </param>
            public TransformOperate(
              Plane mirrorPlane,
              double rotatedAngle,
              Line rotateAxis,
              XYZ moveVector)
            {
                m_MirrorPlane = mirrorPlane;
                m_RotatedAngle = rotatedAngle;
                m_RotateAxis = rotateAxis;
                m_MoveVector = moveVector;
            }

            #endregion Public Constructors

            #region Public Methods

            /// <summary>
            /// 判断是否进行镜像操作
            /// </summary>
            /// <returns> true: 镜像 false: 非镜像 </returns>
            public bool IsMirrored()
            {
                if (m_MirrorPlane == null)
                {
                    return false;
                }

                return true;
            }

            /// <summary>
            /// 判断是否进行旋转操作
            /// </summary>
            /// <returns> true: 旋转 false: 非旋转 </returns>
            public bool IsRotated()
            {
                // Geometry.IsEqual is used as a tolerant comparison, so a near-zero angle skips
                // the rotation step.
                if (Geometry.IsEqual(m_RotatedAngle, 0.0))
                {
                    return false;
                }

                return true;
            }

            /// <summary>
            /// 判断是否进行平移操作
            /// </summary>
            /// <returns> true: 平移 false: 非平移 </returns>
            public bool IsMoved()
            {
                // Only the length of the offset is tested. A near-zero origin offset leaves just
                // the return from the faraway position.
                if (Geometry.IsEqual(m_MoveVector.GetLength(), 0.0))
                {
                    return false;
                }

                return true;
            }

            #endregion Public Methods
        }
    }
}
