/*
 * Plain value structs that hold design data for HVAC ducts, pipes, fittings, equipment, terminals
 * and accessories, with every value kept as text. DataFileParam is the common header with type,
 * id, name, system and a location point. Each element struct embeds it as DataTitle and adds its
 * own sizes and flow figures. The duct and pipe segment structs also carry an EndPoint. As structs
 * they are copied on assignment, and unset string fields are null.
 */
using Autodesk.Revit.DB;

namespace WelviVio.HVAC
{
    // HVAC 构件类
    /// <summary>
    /// 此类只是一个记录风管设计信息的结构，并不是用于和V9进行交换的对象
    /// </summary>
    public struct HYPoint
    {
        //坐标
        public string X;
        public string Y;
        public string Z;
    }
    /// <summary>
    /// 此类只是一个记录风管设计信息的结构，并不是用于和V9进行交换的对象
    /// </summary>
    public struct DataFileParam
    {
        //通用信息
        public string System_type;
        public string Element_type;
        public string Element_id;

        public string ElementName;

        /// <summary>
        /// Location of the element; the segment structs pair it with their own EndPoint.
        /// </summary>
        public HYPoint Point;

        /// <summary>
        /// System_type and SystemType are separate members, so setting one leaves the other
        /// unchanged.
        /// </summary>
        public string SystemType;
        public string SystemName;
    }
    /// <summary>
    /// 此类只是一个记录风管设计信息的结构，并不是用于和V9进行交换的对象
    /// </summary>
    public struct DataFileDuctParam
    {
        //风管段
        public DataFileParam DataTitle;

        /// <summary>
        /// Second end of the duct segment, with DataTitle.Point as the first end.
        /// </summary>
        public HYPoint EndPoint;
        public string ConnSystemType;

        public string Section;
        public string Width;
        public string Height;
        public string Diameter;
        public string Offset;

        public string AirFlow;
        public string Velocity;
        public string PressureDrop;
    }
    /// <summary>
    /// 此类只是一个记录风管设计信息的结构，并不是用于和V9进行交换的对象
    /// </summary>
    public struct DataFileDuctFittingParam
    {
        //风管管件
        public DataFileParam DataTitle;

        public string Width;
        public string Height;
        public string Diameter;
        public string Section;
    }
    /// <summary>
    /// 此类只是一个记录风管设计信息的结构，并不是用于和V9进行交换的对象
    /// </summary>
    public struct DataFileEquipmentCoilParam
    {
        //设备
        public DataFileParam DataTitle;

        public string CoolFlow;
        public string HotFlow;
        public string AirFlow;
        public string PressureDrop;
        public string WaterFlow;
    }
    /// <summary>
    /// 此类只是一个记录风管设计信息的结构，并不是用于和V9进行交换的对象
    /// </summary>
    public struct DataFileTerminalParam
    {
        /// <summary>
        /// Holds the terminal's own size and the size of the duct it connects to in separate
        /// fields.
        /// </summary>
        public DataFileParam DataTitle;

        public string TerminalWidth;
        public string TerminalHeight;
        public string DuctWidth;
        public string DuctHeight;
        public string DuctDiameter;
        public string AirFlow;
        public string Section;
        public string PressureDrop;
        public string Velocity;
    }
    /// <summary>
    /// 此类只是一个记录风管设计信息的结构，并不是用于和V9进行交换的对象
    /// </summary>
    public struct DataFileAccessoryParam
    {
        public DataFileParam DataTitle;
        public string Width;
        public string Height;
        public string Diameter;
        public string Section;
        /// <summary>
        /// Accessories add a LossCoefficient next to their size fields.
        /// </summary>
        public string LossCoefficient;
    }
    /// <summary>
    /// 此类只是一个记录水管设计信息的结构，并不是用于和V9进行交换的对象
    /// </summary>
    public struct DataFilePipeParam
    {
        //水管段
        public DataFileParam DataTitle;

        /// <summary>
        /// Pipe segments keep a single Diameter instead of the duct Width, Height and Section
        /// fields.
        /// </summary>
        public HYPoint EndPoint;
        public string ConnSystemType;

        public string Diameter;
        public string Offset;

        public string AirFlow;
        public string Velocity;
        public string PressureDrop;
    }
    /// <summary>
    /// 此类只是一个记录水管设计信息的结构，并不是用于和V9进行交换的对象
    /// </summary>
    public struct DataFilePipeFittingParam
    {
        //水管管件
        public DataFileParam DataTitle;

        public string Diameter;
    }
    /// <summary>
    /// 此类只是一个记录水管设计信息的结构，并不是用于和V9进行交换的对象
    /// </summary>
    public struct DataFilePipeAccessoryParam
    {
        public DataFileParam DataTitle;
        /// <summary>
        /// Pipe accessories carry only a Diameter and a LossCoefficient beyond the shared header.
        /// </summary>
        public string Diameter;
        public string LossCoefficient;
    }
}
