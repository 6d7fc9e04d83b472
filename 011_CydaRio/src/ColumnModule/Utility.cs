/*
 * Internal static helpers for column work in family documents. They collect all elements of a
 * class, copy a reference plane at an offset under a new name, build a sketch plane from a normal
 * and an origin, and read a face normal at a sample point. Plane creation runs in a
 * subtransaction, so a transaction must already be open when it is called. Creation failures
 * surface either as a thrown exception or as a null return, depending on the helper.
 */
using System;
using Autodesk.Revit;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB.Structure;
using System.Collections.Generic;
using System.Linq;

namespace CydaRio.ColumnModule
{
	class Utility
	{
        /// <summary>
        /// 文档中某类的全部图元
        /// </summary>
        public static List<T> GetElements<T>(Document doc) where T : Element
        {
            // Returns an empty list rather than null when nothing of type T is found.
            return new FilteredElementCollector(doc).OfClass(typeof(T)).Cast<T>().ToList();
        }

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
                ReferencePlane refPlane = host;
                // A null host skips creation; refPlane then still holds null and that is what the
                // method returns.
                if (host != null)
                {
                    //偏移
                    bubbleEnd = host.BubbleEnd.Add(offSet);
                    // Shifting both ends by one vector moves the plane without turning it: ends
                    // (2,0,0) and (2,8,0) with offSet (1,0,0) become (3,0,0) and (3,8,0).
                    freeEnd = host.FreeEnd.Add(offSet);

                    //创建参照平面
                    using (SubTransaction subTransaction = new SubTransaction(doc))
                    {
                        // SubTransaction can only start inside an already open Transaction. If
                        // none is open, the exception lands in the catch below and the method
                        // returns null.
                        subTransaction.Start();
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
                // Every failure, whether during creation, naming or commit, is reported only as
                // null, with no message.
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
            // Unlike OffsetCreateRefPlane, this helper throws on failure instead of returning
            // null.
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

        #region 根据面得到一个法矢
        /// <summary>
        /// 根据面得到一个法矢
        /// </summary>
        /// <param name="face">面</param>
        /// <returns>法向矢</returns>
        public static XYZ GetNormalWithFace(Face face)
        {
            // Requires at least one edge loop with at least one edge, and uses only the first edge
            // of the first loop.
            Edge edg = face.EdgeLoops[0][0];
            // Evaluates at the edge's normalized midpoint to get a UV position on the face where
            // the normal is computed.
            UV pnt = edg.EvaluateOnFace(0.5, face);
            return face.ComputeNormal(pnt);
        }
        #endregion
	}
}
