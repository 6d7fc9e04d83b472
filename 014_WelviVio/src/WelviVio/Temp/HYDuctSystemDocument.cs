/*
 * Holds one duct system with its design options and duct size tables, and moves them between XML
 * files, the design and check steps and an Excel report. The constructor loads options from the
 * user config and starts an empty system. Save writes a root element with a Version attribute and
 * two children, one for the options and one for the system, and Open reads those children back
 * into the existing objects. OnOpenFile, OnSaveFile and OnSaveAs wrap file dialogs around Open and
 * Save. OnDesign first narrows the rectangular sizes with FilterSpecifications and then passes
 * them, with the round sizes, to the system. Failures are reported by returning false, usually
 * with a message left in ErrorString.
 */
using System;
using System.Xml.Linq;
using System.IO;

using WelviVio.LIB;

namespace WelviVio.Temp
{
    class HYDuctSystemDocument
    {
        /// <summary>
        /// 风系统
        /// </summary>
        public HYDuctSystem DuctSystem { get; set; }

        /// <summary>
        /// 设计计算选项
        /// </summary>
        public HYDuctSystemOption Option { get; set; }

        /// <summary>
        /// 命名
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// 修改标记
        /// </summary>
        public bool Modified { get; set; }

        /// <summary>
        /// 文件路径
        /// </summary>
        public string Path { get; set; }

        /// <summary>
        /// Exposes the integer m_Version as a double.
        /// </summary>
        public double Version
        {
            get { return m_Version; }
        }

        public string ErrorString { get; set; }

        /// <summary>
        /// OnOpenFile requires this as the root name, which is the root that Save writes.
        /// </summary>
        readonly string XmlRootNode = "HYDuctSystemDocument";
        /// <summary>
        /// Save writes this value into the Version attribute of the root element.
        /// </summary>
        private int m_Version = 1;

        /// <summary>
        /// 圆形风管数据
        /// </summary>
        public HYDuctSpecifications Rounds
        {
            get
            {
                // The table is loaded on first access and then cached. If the loader leaves the
                // field null, the next access tries to load it again.
                if (m_Rounds == null)
                {
                    HYDataAccess.GetDuctSpecifications(out m_Rounds, HYShapeProfile.Round);
                }

                return m_Rounds;
            }
        }
        HYDuctSpecifications m_Rounds;

        /// <summary>
        /// 矩形风管数据
        /// </summary>
        public HYDuctSpecifications Rects
        {
            get
            {
                if (m_Rects == null)
                {
                    // The rectangular table is loaded lazily, the same way as Rounds.
                    HYDataAccess.GetDuctSpecifications(out m_Rects, HYShapeProfile.Rectangular);
                }
                return m_Rects;
            }
        }

        HYDuctSpecifications m_Rects;

        public HYDuctSpecifications AvailableMainRects
        {
            get { return m_AvailableMainRects; }
        }

        HYDuctSpecifications m_AvailableMainRects;

        public HYDuctSpecifications AvailableSideRects
        {
            get { return m_AvailableSideRects; }
        }
        HYDuctSpecifications m_AvailableSideRects;

        public HYDuctSystemDocument()
        {
            Option = new HYDuctSystemOption();
            // A new document starts with the options stored in the user config file.
            Option.Load(Product.UserConfigFile);

            DuctSystem = new HYDuctSystem();
        }

        public bool Save()
        {
            if (string.IsNullOrEmpty(this.FileName))
            {
                ErrorString = "文件名为空！";
                return false;
            }

            try
            {
                // The root name matches XmlRootNode, which OnOpenFile checks before it loads a
                // file.
                XElement document = new XElement("HYDuctSystemDocument",
                    new XAttribute("Version", m_Version));

                XElement optionElement = new XElement("HYDuctSystemOption");
                Option.WriteXml(optionElement);

                document.Add(optionElement);

                XElement systemElement = new XElement("HYDuctSystem");
                document.Add(systemElement);
                DuctSystem.WriteXml(systemElement);

                // Modified is cleared only after the write succeeds. Any exception skips that line
                // and leaves Modified unchanged.
                document.Save(FileName);
                ErrorString = "文件保存成功！";
                this.Modified = false;

                return true;
            }
            catch (Exception)
            {
                ErrorString = "保存数据失败，请检查文件位置";
                return false;
            }
        }

        public bool Open()
        {
            if (string.IsNullOrEmpty(FileName) ||
                !File.Exists(FileName))
            {
                ErrorString = "文件不存在";
                return false;
            }

            try
            {
                // Open does not check the root name. It reads the two children into the existing
                // Option and DuctSystem, and any exception during the read gives the read-error
                // message.
                XElement document = XElement.Load(FileName);
                var optionElement = document.Element("HYDuctSystemOption");
                Option.ReadXml(optionElement);

                var systemElement = document.Element("HYDuctSystem");
                DuctSystem.ReadXml(systemElement);

                ErrorString = "打开文件成功！";
                return true;
            }
            catch (Exception)
            {
                ErrorString = "读取文件错误，请确认数据文件是否完整！";
                return false;
            }
        }

        /// <summary>
        /// Builds the rectangular size lists for main and side ducts. Both size tables must be
        /// non-empty. The rectangles can be narrowed by aspect factor within a deviation, and then
        /// the main and side height ranges are each applied to that same narrowed set. On the first
        /// two early returns both outputs stay null.
        /// </summary>
        public bool FilterSpecifications(out HYDuctSpecifications mainSpecs, out HYDuctSpecifications sideSpecs)
        {
            mainSpecs = null;
            sideSpecs = null;

            HYDuctSpecifications allRects = null;

            // Reading Rects or Rounds here may trigger the first load from the data store.
            if (Rects == null || Rects.Count == 0)
            {
                ErrorString = "没有矩形风管数据，请首先设置风管管径！";
                return false;
            }

            if (Rounds == null || Rounds.Count == 0)
            {
                ErrorString = "没有圆形风管数据，请首先设置风管管径！";
                return false;
            }

            if (Option.RectRactorEnable)
            {
                allRects = this.Rects.GetMatchSpecificationsByFactor(Option.RectFactor, Option.RectFactorDeviation);
            }
            else
            {
                allRects = this.Rects;
            }
            // Only a null result from the factor filter is rejected here. An empty result is left
            // for the height checks below.
            if (allRects == null)
            {
                ErrorString = "宽高比设置不合理，过滤不到管径。请重新设置。";
                return false;
            }

            mainSpecs = new HYDuctSpecifications();
            sideSpecs = new HYDuctSpecifications();

            //高度限制
            if (Option.MainRangeEnable)
            {
                mainSpecs = allRects.GetMatchSpecificationsByHeight(Option.MainRange);
            }
            else
            {
                // With the main range disabled, mainSpecs is allRects itself, so an empty set is
                // caught by the Count check below.
                mainSpecs = allRects;
            }
            if (mainSpecs == null || mainSpecs.Count == 0)
            {
                ErrorString = "主管高度范围设置不合理，过滤不到管径，请重新设置。";
                return false;
            }

            if (Option.SideRangeEnable)
            {
                // The side list is filtered from allRects, not from mainSpecs, so the main range
                // does not limit it.
                sideSpecs = allRects.GetMatchSpecificationsByHeight(Option.SideRange);
            }
            else
            {
                sideSpecs = allRects;
            }
            if (sideSpecs == null || sideSpecs.Count == 0)
            {
                ErrorString = "支管高度范围设置不合理，过滤不到管径，请重新设置。";
                return false;
            }

            return true;
        }


        public bool OnDesign()
        {
            HYDuctSpecifications availableMainRects;
            HYDuctSpecifications availableSideRects;
            if (!FilterSpecifications(out availableMainRects, out availableSideRects))
            {
                return false;
            }

            // The round sizes are passed in unfiltered. They are only checked for being empty.
            if (!DuctSystem.Design(Option, availableMainRects, availableSideRects, Rounds))
            {
                this.ErrorString = DuctSystem.ErrorString;
                return false;
            }
            return true;
        }

        public bool OnCheck()
        {
            // On failure the system's own message is copied up so callers read every error from
            // this document.
            if (!DuctSystem.Check(Option))
            {
                this.ErrorString = DuctSystem.ErrorString;
                return false;
            }
            return true;
        }

        /// <summary>
        /// 打开文件
        /// </summary>
        /// <returns></returns>
        public bool OnOpenFile()
        {
            System.Windows.Forms.OpenFileDialog dialog = new System.Windows.Forms.OpenFileDialog();
            dialog.InitialDirectory = this.Path;
            dialog.Filter = "Fabrikam风系统计算文件|*.xml";
            dialog.RestoreDirectory = true;
            dialog.FilterIndex = 0;
            dialog.CheckFileExists = true;
            if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                return false;
            }
            string fileName = dialog.FileName;
            string justFileName = System.IO.Path.GetFileName(fileName);

            try
            {
                // The file is parsed once here only to check its root name. A parse failure or a
                // different root gives the invalid-file message with just the file name. If the
                // check passes, Open loads the file again.
                XElement loaded = XElement.Load(fileName);
                if (loaded == null || loaded.Name != this.XmlRootNode)
                    throw new Exception();

                // FileName must be set before Open, because Open reads from FileName.
                this.FileName = fileName;
                return this.Open();
            }
            catch (Exception)
            {
                ErrorString = justFileName + "不是一个有效的Fabrikam风管系统计算数据文件";
                return false;
            }
        }

        /// <summary>
        /// 保存文件
        /// </summary>
        /// <returns></returns>
        public bool OnSaveFile()
        {
            if (string.IsNullOrEmpty(this.FileName))
            {
                // If the user cancels the dialog, FileName stays empty and Save returns false with
                // the empty-name message.
                OnSaveAs();
            }

            return this.Save();
        }

        /// <summary>
        /// 另存为
        /// </summary>
        /// <returns></returns>
        public bool OnSaveAs()
        {
            System.Windows.Forms.SaveFileDialog dialog = new System.Windows.Forms.SaveFileDialog();
            dialog.InitialDirectory = this.Path;
            dialog.Filter = "Fabrikam风系统计算文件|*.xml";
            dialog.RestoreDirectory = true;
            dialog.FilterIndex = 0;
            if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                return false;
            }

            // The chosen path replaces FileName even if the Save that follows fails.
            FileName = dialog.FileName;
            return this.Save();
        }

        /// <summary>
        /// 导出Excel 计算书
        /// </summary>
        /// <returns></returns>
        public bool OnExcel(System.ComponentModel.BackgroundWorker bkWorker = null)
        {
            // The optional worker is passed through unchanged, and it is null when the caller
            // gives none.
            HYDuctSystemExcelBook book = new HYDuctSystemExcelBook(DuctSystem, bkWorker);
            if (book.RunExcel())
            {
                this.ErrorString = "生成Excel计算书成功!";
                return true;
            }
            else
            {
                this.ErrorString = book.ErrorString;
                return false;
            }
        }

        /// <summary>
        /// 导出 Txt 结果
        /// </summary>
        /// <returns></returns>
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
