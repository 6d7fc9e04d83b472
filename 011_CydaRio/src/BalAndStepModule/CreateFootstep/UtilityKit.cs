/*
 * Static geometry and creation helpers used while editing families. OffsetCreateRefPlane makes a
 * shifted, renamed copy of an existing reference plane inside a subtransaction, so the caller must
 * already have a transaction open. CreateSketchPlane builds a geometric plane and wraps it in a
 * sketch plane. GetElements gathers every element of one class, and GetNormalWithFace samples a
 * face normal at the middle of one boundary edge. The helpers keep no state and can be called in
 * any order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;

namespace CydaRio.BalAndStepModule.CreateFootstep
{
    /// <summary>
    /// 一些通用工具,比如各种几何类转化的函数
    /// </summary>
    public class UtilityKit
    {

        #region 创建参照平面
        /// <summary>
        /// 创建参照平面
        /// </summary>
        /// <param name="doc">文档</param>
        /// <param name="host">参照点</param>
        /// <param name="pView">指定视图</param>
        /// <param name="cutVec">参照平面法向矢</param>
        /// <param name="offSet">偏移参照参照平面</param>
        /// <returns>参照平面</returns>
        public static ReferencePlane OffsetCreateRefPlane(
            Document doc,
            ReferencePlane host,
            View pView,
            XYZ cutVec,
            XYZ offSet,
            string name)
        {
            //中间值
            XYZ bubbleEnd = new XYZ();
            XYZ freeEnd = new XYZ();
            try
            {
                // With a null host, refPlane stays null and is returned as is, so no plane is
                // created and nothing is written.
                ReferencePlane refPlane = host;
                if (host != null)
                {
                    //偏移
                    bubbleEnd = host.BubbleEnd.Add(offSet);
                    // Both ends move by the same vector, so the new plane keeps the host's length
                    // and direction: host ends (0,0,0) and (10,0,0) with offSet (0,5,0) give
                    // (0,5,0) and (10,5,0).
                    freeEnd = host.FreeEnd.Add(offSet);

                    //创建参照平面
                    using (SubTransaction subTransaction = new SubTransaction(doc))
                    {
                    subTransaction.Start();
                    // cutVec is passed in separately and is not taken from the host. FamilyCreate
                    // is the family-document creation object.
                    refPlane = doc.FamilyCreate.NewReferencePlane(
                        bubbleEnd, freeEnd, cutVec, pView);

                    refPlane.Name = name;
                    subTransaction.Commit();
                    }
                }
                return refPlane;
            }
            catch
            {
                // Any exception from creating or naming the plane is swallowed and shows up only
                // as null, so callers must test the result.
                return null;
            }
        }
        #endregion

        #region 根据法矢和原点得到一个草图平面
        /// <summary>
        /// 根据法矢和原点得到一个草图平面
        /// </summary>
        /// <param name="app">应用程序</param>
        /// <param name="factory">族创建工厂</param>
        /// <param name="normal">法向矢</param>
        /// <param name="origin">原点</param>
        /// <returns>草图平面</returns>
        public static SketchPlane CreateSketchPlane(Application app,
                Autodesk.Revit.Creation.FamilyItemFactory factory, XYZ normal, XYZ origin)
        {
            // NewPlane takes the normal first and the origin second. A null result from either
            // creation step is turned into an exception instead of being returned.
            Plane geoPlane = app.Create.NewPlane(normal, origin);
            if (null == geoPlane)
            {
                throw new Exception("Create the geometry plane failed.");
            }

            SketchPlane skp = factory.NewSketchPlane(geoPlane);
            if (null == skp)
            {
                throw new Exception("Create the sketch plane failed.");
            }

            return skp;
        }
        #endregion

        #region 获取文档中某类的全部元素
        /// <summary>
        /// 获取文档中某类的全部元素
        /// </summary>
        public static List<T> GetElements<T>(Document doc) where T : Element
        {
            // ToList gives an empty list, not null, when the document has no element of that
            // class.
            return new FilteredElementCollector(doc).OfClass(typeof(T)).Cast<T>().ToList();
        }
        #endregion

        #region 根据面得到一个法矢
        /// <summary>
        /// 根据面得到一个法矢
        /// </summary>
        /// <param name="face">面</param>
        /// <returns>法向矢</returns>
        public static XYZ GetNormalWithFace(Face face)
        {
            // Assumes the face has at least one edge loop containing at least one edge. Only the
            // first edge of the first loop is used.
            Edge edg = face.EdgeLoops[0][0];
            // 0.5 is the middle of the edge's normalized parameter range, so the UV point lies on
            // the face boundary halfway along that edge.
            UV pnt = edg.EvaluateOnFace(0.5, face);
            // On a planar face this is the face's one normal. On a curved face it is only the
            // normal at that boundary point.
            return face.ComputeNormal(pnt);
        }
        #endregion
    }
}
