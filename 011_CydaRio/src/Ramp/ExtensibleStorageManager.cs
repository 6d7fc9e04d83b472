/*
 * Stores a list of width values on a Floor through Revit extensible storage and reads it back,
 * keyed by one fixed schema GUID held in a static field. Writing builds the schema with a single
 * double array field of length unit type, fills an entity with the list and attaches it to the
 * floor. Reading looks the schema up by the same GUID and appends the stored values to the
 * caller's list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB.ExtensibleStorage;

namespace CydaRio.Ramp
{
    public class ExtensibleStorageManager
    {
        public static void WriteRampExtensibleStorage(Floor ramp, List<double> widthList)
        {
            Guid guid = new Guid(m_GUID);
            //创建一个可扩展存储实例
            SchemaBuilder sb = new SchemaBuilder(guid);
            //初始化SchemaBuilder的名称
            sb.SetSchemaName("HY_Ramp_ESData");
            //向SchemaBuilder中添加Field
            FieldBuilder wl = sb.AddArrayField("WidthList", typeof(double));
            //设置存储单元的类型
            wl.SetUnitType(UnitType.UT_Length);
            //以上是Schema建模过程
            Schema schema = sb.Finish();
            //创建Schema实例
            Entity widthEnt = new Entity(schema);
            Field fieldWl = schema.GetField("WidthList");
            // Both write and read pass DUT_DECIMAL_INCHES, so values come back in the same display
            // units they were written in.
            widthEnt.Set<IList<double>>(fieldWl, widthList, DisplayUnitType.DUT_DECIMAL_INCHES);
            ramp.SetEntity(widthEnt);
        }
        public static bool ReadRampExtensibleStorage(Floor ramp, ref List<double> widthList)
        {
            Guid guid = new Guid(m_GUID);
            Schema schema = Schema.Lookup(guid);
            // Returns false with the list untouched when no schema with this GUID is found.
            if (schema == null) return false;
            Entity widthEnt = ramp.GetEntity(schema);
            if (widthEnt == null || !widthEnt.IsValid()) return false;
            IList<double> valueList = widthEnt.Get<IList<double>>
                     (schema.GetField("WidthList"), DisplayUnitType.DUT_DECIMAL_INCHES);
            // Values are appended rather than replacing the contents, so the caller should pass an
            // empty list to get only the stored widths.
            foreach (double value in valueList)
            {
                double v = value;
                widthList.Add(v);
            }
            return true;
        }
        static string m_GUID = "D7EA64A1-BA2E-4454-B16C-8C7C9CB7A5B3";
    }
}
