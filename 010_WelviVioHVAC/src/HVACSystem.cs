/*
 * Plain data holders for pipe and duct system-type settings. Each systemTypeStruct is one row of
 * text values; bigStruct groups such rows into five arrays, one per system family named in its
 * fields, next to a single style string. Nothing here checks, parses or converts the values.
 */
using System.Windows.Forms;
using System.Xml.Serialization;

namespace WelviVio.HVAC
{
    public class systemTypeStruct
    {
        /// <summary>
        /// Every value, including colour, line pattern and line weight, is kept as raw text. Each
        /// starts as null until its property setter runs.
        /// </summary>
        string pipeSystemType,
            pipingSystemType,
            systemClass,
            pipingSystemTypeAbb,
            color,
            linePattern,
            lineWeight;
        /// <summary>
        /// DisplayName and Description set the label and help text a property grid shows. Every
        /// property here gives both attributes the same Chinese text.
        /// </summary>
        [System.ComponentModel.DisplayName("系统分类")]
        [System.ComponentModel.Description("系统分类")]
        public string PipeSystemType
        {
            get { return pipeSystemType; }
            set { pipeSystemType = value; }
        }
        [System.ComponentModel.DisplayName("系统类型")]
        [System.ComponentModel.Description("系统类型")]
        public string PipingSystemType
        {
            get { return pipingSystemType; }
            set { pipingSystemType = value; }
        }
        [System.ComponentModel.DisplayName("专业分类")]
        [System.ComponentModel.Description("专业分类")]
        public string SystemClass
        {
            get { return systemClass; }
            set { systemClass = value; }
        }
        [System.ComponentModel.DisplayName("系统类型缩写")]
        [System.ComponentModel.Description("系统类型缩写")]
        public string PipingSystemTypeAbb
        {
            get { return pipingSystemTypeAbb; }
            set { pipingSystemTypeAbb = value; }
        }
        [System.ComponentModel.DisplayName("颜色")]
        [System.ComponentModel.Description("颜色")]
        public string Color
        {
            get { return color; }
            set { color = value; }
        }
        [System.ComponentModel.DisplayName("线形")]
        [System.ComponentModel.Description("线形")]
        public string LinePattern
        {
            get { return linePattern; }
            set { linePattern = value; }
        }
        [System.ComponentModel.DisplayName("线宽")]
        [System.ComponentModel.Description("线宽")]
        public string LineWeight
        {
            get { return lineWeight; }
            set { lineWeight = value; }
        }
    }
    public class bigStruct
    {
        public string style;
        /// <summary>
        /// Each array is null until it is assigned. No length is fixed here, so an empty or partly
        /// filled array is allowed.
        /// </summary>
        public systemTypeStruct[] HVACDuctsystemStruct;
        public systemTypeStruct[] HVACWatersystemStruct;
        public systemTypeStruct[] WatersystemStruct;
        public systemTypeStruct[] FiresystemStruct;
        public systemTypeStruct[] CNsystemStruct;
    }

}
