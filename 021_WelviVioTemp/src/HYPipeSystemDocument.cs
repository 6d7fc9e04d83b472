/*
 * Keeps one water pipe-system calculation together: its options, its pipe system and the pipe
 * specifications. It moves them between file dialogs, an XML file and the design and check steps.
 * Options come from the user config file at construction and are replaced by those in a document
 * file when one is opened. The On* methods are UI entry points; like Save, Open and
 * FilterSpecifications, they return false on failure and leave a message in ErrorString. OnDesign
 * filters the lazily loaded specifications by the options' DN range before handing the result to
 * the pipe system. PipeSystem is never assigned here, so callers set it before saving, opening,
 * designing or checking.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using System.ComponentModel;
using System.Xml.Linq;

namespace WelviVio.Temp
{
    /// <summary>
    /// 水设计数据管理
    /// </summary>
    class HYPipeSystemDocument
    {
        /// <summary>
        /// Root element name that OnOpenFile requires before it calls Open; Save writes the same
        /// name as a literal.
        /// </summary>
        private readonly string XmlRootNode = "HYPipeSystemDocument";
        /// <summary>
        /// Written as the root's Version attribute by Save; Open does not read it back.
        /// </summary>
        private int m_Version = 1;
        private HYPipeSpecifications m_Specifications = null;
        /// <summary>
        /// Null until FilterSpecifications runs; each call replaces it with the match result, even
        /// when that result is null or empty.
        /// </summary>
        private HYPipeSpecifications m_AvailableSpecifications = null;

        public HYPipeSystem PipeSystem { get; set; }
        public HYPipeSystemOption Option { get; set; }

        public string FileName { get; set; }
        /// <summary>
        /// Cleared by a successful Save; nothing in this class sets it to true.
        /// </summary>
        public bool Modified { get; set; }
        public string Path { get; set; }
        public double Version { get { return m_Version; } }
        public string ErrorString { get; set; }
        public HYPipeSpecifications Specifications
        {
            get
            {
                // Loaded lazily on first read. FilterSpecifications reads this property, so the
                // data is loaded before filtering.
                if (this.m_Specifications == null)
                {
                    this.m_Specifications = HYDataAccess.GetPipeSpecifications();
                }
                return m_Specifications;
            }
        }
        public HYPipeSpecifications AvailableSpecifications
        {
            get { return m_AvailableSpecifications; }
        }
        public HYPipeSystemDocument()
        {
            this.Option = new HYPipeSystemOption();

            this.Option.Load(WelviVio.LIB.Product.UserConfigFile);
        }

        /// <summary>
        /// Parses a whole file into an XElement with DTDs prohibited and no resolver, so a file
        /// carrying a DTD throws instead of loading and no external resource is fetched; callers
        /// catch the exception.
        /// </summary>
        private static XElement LoadXml(string fileName)
        {
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.DtdProcessing = DtdProcessing.Prohibit;
            settings.XmlResolver = null;
            using (XmlReader reader = XmlReader.Create(fileName, settings))
            {
                return XElement.Load(reader);
            }
        }

        /// <summary>
        /// Builds a new tree on each call and overwrites the file; any exception, including one
        /// from a null PipeSystem, ends in a generic message with Modified left as it was.
        /// </summary>
        public bool Save()
        {
            if (string.IsNullOrEmpty(this.FileName))
            {
                this.ErrorString = "文件名为空！";
                return false;
            }
            try
            {
                XElement root = new XElement("HYPipeSystemDocument",
                                        new XAttribute("Version", this.m_Version));

                XElement xmlOption = new XElement("HYPipeSystemOption");
                Option.WriteXml(xmlOption);
                root.Add(xmlOption);

                XElement hyPipeSystem = new XElement("HYPipeSystem");
                root.Add(hyPipeSystem);
                // The element has no parent when added, so the tree holds this same instance, and
                // what WriteXml puts into it afterwards is saved.
                this.PipeSystem.WriteXml(hyPipeSystem);

                root.Save(this.FileName);

                this.ErrorString = "文件保存成功！";
                this.Modified = false;
                return true;
            }
            catch (Exception ex)
            {
                string info = ex.Message;
                this.ErrorString = "保存数据失败，请检查文件位置";
                return false;
            }
        }
        /// <summary>
        /// Does not check the root name; OnOpenFile does that before calling here. Options are read
        /// before the pipe system, so a failure in the second read leaves the options already
        /// replaced.
        /// </summary>
        public bool Open()
        {
            if (string.IsNullOrEmpty(this.FileName) || !File.Exists(this.FileName))
            {
                this.ErrorString = "文件不存在";
                return false;
            }
            try
            {
                XElement root = LoadXml(this.FileName);

                // Element returns null when the child is missing, and that null goes to ReadXml
                // unchanged.
                XElement xmlOption = root.Element("HYPipeSystemOption");
                this.Option.ReadXml(xmlOption);

                XElement xmlPipeSystem = root.Element("HYPipeSystem");
                this.PipeSystem.ReadXml(xmlPipeSystem);

                this.ErrorString = "打开文件成功！";
                return true;
            }
            catch (Exception ex)
            {
                string info = ex.Message;
                this.ErrorString = "读取文件错误，请确认数据文件是否完整！";
                return false;
            }
        }
        public bool FilterSpecifications()
        {
            if (this.Specifications == null || this.Specifications.Count == 0)
            {
                this.ErrorString = "没有水管数据，请首先设置水管管径！";
                return false;
            }
            this.m_AvailableSpecifications = this.m_Specifications.GetMatchSpecificationsByDNRange(this.Option.DNRange);
            if (this.m_AvailableSpecifications == null || this.m_AvailableSpecifications.Count == 0)
            {
                this.ErrorString = "公称直径范围设置不合理，过滤不到管径。请重新设置。";
                return false;
            }

            return true;
        }
        /// <summary>
        /// Filtering runs on every design, so DN range changes made in Option take effect without a
        /// separate call.
        /// </summary>
        public bool OnDesign()
        {
            if (!this.FilterSpecifications())
                return false;

            if (!this.PipeSystem.Design(this.Option, this.m_AvailableSpecifications))
            {
                this.ErrorString = this.PipeSystem.ErrorString;
                return false;
            }
            return true;
        }
        public bool OnCheck()
        {
            if (!this.PipeSystem.Check(this.Option))
            {
                this.ErrorString = this.PipeSystem.ErrorString;
                return false;
            }
            return true;
        }
        /// <summary>
        /// The chosen file is parsed here only to check its root name and is parsed again by Open;
        /// FileName changes only after the check passes, so a rejected file keeps the previous
        /// name.
        /// </summary>
        public bool OnOpenFile()
        {
            OpenFileDialog fd = new OpenFileDialog();
            fd.InitialDirectory = this.Path;
            fd.Filter = "鸿业水系统计算文件|*.xml";
            fd.RestoreDirectory = true;
            fd.FilterIndex = 0;
            fd.CheckFileExists = true;

            if (fd.ShowDialog() != DialogResult.OK)
                return false;

            string fileName = fd.FileName;
            string fileNameOnly = System.IO.Path.GetFileName(fileName);

            try
            {
                XElement root = LoadXml(fileName);
                if (root == null)
                    throw (new Exception());

                if (root.Name != XmlRootNode)
                    throw (new Exception());

                this.FileName = fileName;
                return this.Open();
            }
            catch (Exception ex)
            {
                string info = ex.Message;
                this.ErrorString = fileNameOnly + "不是一个有效的鸿业水系统计算数据文件";
                return false;
            }
        }
        /// <summary>
        /// An empty FileName sends the user through OnSaveAs first; if that dialog is cancelled,
        /// Save then fails with the empty-name message.
        /// </summary>
        public bool OnSaveFile()
        {
            if (String.IsNullOrEmpty(this.FileName))
            {
                this.OnSaveAs();
            }
            return this.Save();
        }
        public bool OnSaveAs()
        {
            SaveFileDialog fd = new SaveFileDialog();
            fd.InitialDirectory = this.Path;
            fd.Filter = "鸿业水系统计算文件|*.xml";
            fd.RestoreDirectory = true;
            fd.FilterIndex = 0;

            if (fd.ShowDialog() != DialogResult.OK)
                return false;

            this.FileName = fd.FileName;
            return this.Save();
        }
        public bool OnExcel(BackgroundWorker bkWorker = null)
        {
            HYPipeSystemExcelBook book = new HYPipeSystemExcelBook(this.PipeSystem, bkWorker);
            if (book.RunExcel())
            {
                this.ErrorString = "生成Excel计算书成功!";
                return true;
            }

            this.ErrorString = book.ErrorString;
            return false;
        }
        public bool OnTxt()
        {

            return false;
        }
        public bool OnFormDestroy()
        {

            return false;
        }
    }
}
