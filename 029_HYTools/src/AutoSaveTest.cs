/*
 * Revit add-in that saves the active document on a timer and keeps a rolling set of backup copies.
 * OnStartup reads the settings file, builds a repeating System.Timers.Timer in milliseconds and
 * hooks DocumentSaved. Each tick brings the Revit main window forward, synthesizes Ctrl+S through
 * SendSaveCommand and sets m_StartSaveMark. The next DocumentSaved event consumes that mark. It
 * renames the newest sibling file named like "name.*.ext" into a timestamped "name_HY(...)"
 * backup, then deletes the oldest backups beyond m_FileCount. CmdAutoSave changes the running
 * settings through the public Set methods.
 */
namespace HYTools
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using System.Diagnostics;
    using System.Runtime.InteropServices;
    using System.Timers;
    using System.IO;
    using System.Xml.Serialization;
    using Autodesk.Revit.Attributes;
    using Autodesk.Revit.DB;
    using Autodesk.Revit.UI;
    using Autodesk.Revit.UI.Selection;
    /// <summary>
    /// 自动保存模块
    /// </summary>
    #region Class AutoSaveTest
    [RegenerationAttribute(RegenerationOption.Manual)]
    [TransactionAttribute(TransactionMode.Automatic)]
    public class AutoSaveApp : IExternalApplication
    {
        /// <summary>
        /// Static and filled only while still null, so the handle captured at the first startup is
        /// reused. It is compared with the active window on every tick.
        /// </summary>
        static public WindowHandle _hWndRevit;  //revit窗口句柄  
        private System.Timers.Timer m_AutoSaveTimer; //自动保存时钟
        private bool m_AutoSave; //是否定时保存
        /// <summary>
        /// Set by the timer thread after Ctrl+S is sent and cleared by the next DocumentSaved
        /// event, so rotation runs for the first save after a tick rather than for every save.
        /// </summary>
        private bool m_StartSaveMark;
        /// <summary>
        /// Backup cap, overwritten from the settings file at startup; it becomes 5 when the file
        /// cannot be read.
        /// </summary>
        private int m_FileCount = 5;

        #region 声明句柄
        [DllImport("user32.dll")]
        public static extern IntPtr GetActiveWindow();
        [DllImport("user32.dll")]
        public static extern IntPtr SetActiveWindow(IntPtr hwnd);
        [DllImport("USER32.DLL")]
        public static extern bool SetForegroundWindow(IntPtr hWnd);  //调用窗口句柄  
        #endregion

        /// <summary>
        /// 初始化applition
        /// </summary>
        /// <param name="application"></param>
        /// <returns></returns>
        public Result OnStartup(UIControlledApplication application)
        {
            if (_hWndRevit == null)
            {
                Process pro = Process.GetCurrentProcess();
                IntPtr h = pro.MainWindowHandle;            //自动获取当前运行的Revit的句柄
                _hWndRevit = new WindowHandle(h);
            }

            string path = Assist.AssistFunc.GetAppRootPath() + "\\Data\\AutoSaveSettingFile.xml";

            double interval = 0;
            if (!AutoSaveSettingFileReadWriteKit.ReadMappingFile(path, ref m_AutoSave, ref interval, ref m_FileCount))
            {
                m_AutoSave = false;
                interval = 30;
                m_FileCount = 5;
            }

            // The settings file stores minutes; for example 30 becomes 1,800,000 ms.
            interval = interval * 60 * 1000; //单位：毫秒 = 1000 * 60 

            //实例化Timer类，设置间隔时间为 interval单位：毫秒 
            m_AutoSaveTimer = new System.Timers.Timer(interval);

            m_AutoSaveTimer.Elapsed += new ElapsedEventHandler(AutoSave); //到达时间的时候执行事件；

            m_AutoSaveTimer.AutoReset = true;   //设置是执行一次（false）还是一直执行(true)；
            
            // Must come after the timer is created, since SetAutoSaveMark dereferences
            // m_AutoSaveTimer to enable or disable it.
            SetAutoSaveMark(m_AutoSave);


            application.ControlledApplication.DocumentSaved += new EventHandler<Autodesk.Revit.DB.Events.DocumentSavedEventArgs>(app_eventsHandlerMethod);

            return Result.Succeeded;
        }
        
        /// <summary>
        /// 退出Revit时执行的动作
        /// </summary>
        /// <param name="application"></param>
        /// <returns></returns>
        public Result OnShutdown(UIControlledApplication application)
        {
            if (m_AutoSaveTimer != null)
            {
                // Disabling the timer before the reference is dropped stops further Elapsed
                // callbacks.
                SetAutoSaveMark(false);
                m_AutoSaveTimer = null;

            }
            // A new delegate for the same method on the same instance compares equal, so this
            // removes the handler added in OnStartup.
            application.ControlledApplication.DocumentSaved -= new EventHandler<Autodesk.Revit.DB.Events.DocumentSavedEventArgs>(app_eventsHandlerMethod);
            return Result.Succeeded;
        }

        public void SetAutoSaveMark(bool autoSave)
        {
            // Also updates m_AutoSave, which the save handler checks before rotating backups.
            m_AutoSave = autoSave;
            if (m_AutoSave)
            {
                m_AutoSaveTimer.Enabled = true;
            }
            else
            {
                m_AutoSaveTimer.Enabled = false;
            }
        }

        /// <summary>
        /// Expects milliseconds, the unit AutoSaveForm.Interval returns.
        /// </summary>
        public void SetTimerInterval(double interval)
        {
            //间隔时间
            m_AutoSaveTimer.Interval = interval;
        }

        /// <summary>
        /// 保存文件数量上限设定
        /// </summary>
        /// <param name="count"></param>
        public void SetFileCount(int count)
        {
            m_FileCount = count;
        }

        /// <summary>
        /// Runs on a thread-pool thread because the timer has no SynchronizingObject. Synthesized
        /// keys go to the foreground window, so Revit is activated first. If it cannot be brought
        /// forward, this tick is skipped and the mark is left as it was.
        /// </summary>
        private void AutoSave(object source, ElapsedEventArgs e)
        {
            IntPtr handle = GetActiveWindow();
            if (handle != _hWndRevit.Handle)
            {
                SetActiveWindow(_hWndRevit.Handle);
                if (!SetForegroundWindow(_hWndRevit.Handle))
                {
                    return;
                }
            }

            SendSaveCommand sendCommand = new SendSaveCommand();
            sendCommand.Execute();

            // The save itself happens later, when Revit processes the keystrokes;
            // app_eventsHandlerMethod consumes this mark.
            m_StartSaveMark = true;
        }

        /// <summary>
        /// For a saved file "C:\p\a.rvt", the helpers give expandedName "rvt", directory "C:\p\",
        /// fileName "a.rvt" and pureName "a". Candidates are then files such as "a.0001.rvt" in the
        /// same folder.
        /// </summary>
        void app_eventsHandlerMethod(object obj, Autodesk.Revit.DB.Events.RevitAPIPostDocEventArgs args)
        {
            Autodesk.Revit.DB.Document doc = args.Document;

            if (m_AutoSave && m_StartSaveMark)
            {
                // Cleared first so one tick triggers at most one rotation.
                m_StartSaveMark = false;
                string path = doc.PathName;
                string expandedName = GetFileExpandedName(path);
                string directory = GetPath(path);
                string fileName = GetFileName(path);
                string pureName = GetFilePureName(fileName);

                FileInfo cloudFile = new FileInfo(path);
                DateTime cloudDate = cloudFile.LastWriteTime;
                TimeSpan minTime = TimeSpan.MaxValue;

                List<string> result = new List<string>();

                result = GetAllFile(directory, expandedName);

                int index = -1;
                // Picks the file with the smallest gap to the saved file's write time, i.e. the
                // most recently written file whose name starts with the pure name and a dot, excluding
                // the saved file. A file written later than the saved file gives a negative span and
                // wins.
                for (int i = 0; i < result.Count; i++)
                {
                    string filePath = result[i];
                    if (GetFileName(filePath).StartsWith(pureName + ".", StringComparison.OrdinalIgnoreCase) && (filePath.CompareTo(path) != 0))
                    {
                        FileInfo upperLocalFile = new FileInfo(filePath);

                        DateTime localFileDate = upperLocalFile.LastWriteTime;

                        TimeSpan timeSpan = cloudDate - localFileDate;
                        if (timeSpan.CompareTo(minTime) < 0)
                        {
                            minTime = timeSpan;
                            index = i;
                        }
                    }

                }

                // Nothing is renamed or deleted when no candidate was found.
                if (index != -1)
                {
                    FileInfo upperLocalFile = new FileInfo(result[index]);
                    DateTime localFileDate = upperLocalFile.LastWriteTime;

                    // The fields are joined with dots and have no zero padding, so single-digit
                    // months, hours and the like stay one digit long.
                    string time = localFileDate.Year.ToString() + "." + localFileDate.Month.ToString() + "." + localFileDate.Day.ToString() + "." +
                                    localFileDate.Hour.ToString() + "." + localFileDate.Minute.ToString() + "." + localFileDate.Second.ToString();

                    // Depends on directory ending in a backslash, which GetPath keeps. The result
                    // has the shape "a_HY(stamp).rvt" beside the saved file.
                    string desPath = directory + pureName + "_HY" + "(" + time + ")" + "." + expandedName;

                    try
                    {
                        // A failed move is ignored, and the rotation below still runs.
                        File.Move(result[index], desPath);
                    }
                    catch (Exception)
                    {

                    }

                    result.Clear();
                    // Rescanned so the backup just created by the rename is counted.
                    result = GetAllFile(directory, expandedName);


                    string filePrefix = directory + pureName + "_HY";

                    List<KeyValuePair<string, TimeSpan>> sortList = new List<KeyValuePair<string, TimeSpan>>();
                    for (int i = 0; i < result.Count; i++)
                    {
                        string filePath = result[i];
                        // Matches the full path prefix "directory + pureName + _HY" anywhere in
                        // the path and excludes the saved file itself.
                        if ((filePath.IndexOf(filePrefix) != -1) && (filePath.CompareTo(path) != 0))
                        {
                            FileInfo backupLocalFile = new FileInfo(filePath);

                            DateTime backupFileDate = backupLocalFile.LastWriteTime;

                            // The smaller the span, the closer the backup's write time is to the
                            // saved file's, which makes it the newer backup.
                            TimeSpan timeSpan = cloudDate - backupFileDate;

                            KeyValuePair<string, TimeSpan> pair = new KeyValuePair<string, TimeSpan>(filePath, timeSpan);
                            sortList.Add(pair);
                        }

                    }
                    //排序  
                    sortList.Sort(new FileTimeComparer());

                    // After the ascending sort the newest backups come first. Indices 0 to
                    // m_FileCount-1 are kept and the rest deleted, so with a cap of 5 and 7
                    // backups the two oldest go. Delete failures are ignored.
                    for (int i=0; i < sortList.Count; i++)
                    {
                        if ((i + 1) > m_FileCount)
                        {
                            try
                            {
                                File.Delete(sortList[i].Key);
                            }
                            catch (Exception)
                            {

                            }
                        }
                    }
                }


            }

        }
        /// <summary>
        /// Orders pairs by ascending TimeSpan, so the smallest gap to the saved file's time sorts
        /// first.
        /// </summary>
        public class FileTimeComparer : IComparer<KeyValuePair<String, TimeSpan>>
        {
            public int Compare(KeyValuePair<String, TimeSpan> lhv, KeyValuePair<String, TimeSpan> rhv)
            {
                return TimeSpan.Compare(lhv.Value, rhv.Value);
            }
        }

        /// <summary>
        /// 获取目录下，所有类型的文件
        /// </summary>
        /// <param name="directory">目录</param>
        /// <param name="expandedName">扩展名</param>
        /// <returns></returns>
        private List<string> GetAllFile(string directory,string expandedName)
        {
            // Lists only the top level of the directory, using the pattern "*." plus the
            // extension.
            List<string> allFile = new List<string>();

            DirectoryInfo di = new DirectoryInfo(directory);

            string fileName = "*." + expandedName;

            foreach (FileInfo fi in di.GetFiles(fileName))
            {
                allFile.Add(fi.FullName);
            }

            return allFile;
        }

        private string GetPath(string fileFillPath)
        {
            int i = fileFillPath.LastIndexOf("\\");

            // Keeps the trailing backslash; with no backslash, i is -1 and the result is empty.
            return fileFillPath.Substring(0, i + 1);
        }

        private string GetFileName(string fileFillPath)
        {
            int i = fileFillPath.LastIndexOf("\\");
            // Text after the last backslash, or the whole string when there is none.
            return fileFillPath.Substring(i + 1, fileFillPath.Length - i - 1);
        }

        private string GetFilePureName(string fileName)
        {
            int i = fileName.LastIndexOf(".");

            // Name before the last dot: "a.0001.rvt" gives "a.0001".
            return fileName.Substring(0, i);
        }
        private string GetFileExpandedName(string fileFillPath)
        {
            int i = fileFillPath.LastIndexOf(".");

            // Extension without its dot: "a.rvt" gives "rvt".
            return fileFillPath.Substring(i + 1, fileFillPath.Length - i - 1);
        }
    }
    #endregion
    /// <summary>
    /// Sends Ctrl+S as synthesized keyboard input to whichever window currently has focus.
    /// </summary>
    public class SendSaveCommand
    {
        #region 无参数keybd_event方法(按键动作捕获)
        [DllImport("user32.dll")]
        public static extern void keybd_event(byte bVk, byte bScan, int dwFlags, int dwExtraInfo);
        #endregion

        public void Execute()
        {
            /*如果没有这一段，会在保存对话框的文件名里输入ctrl+s*/
            byte vkCtrl = 17;   //虚拟代码17对应Ctrl键
            byte vkS = 83;      //虚拟代码83对应“S”键
            const int KEYEVENTF_KEYDOWN = 0x0000; //Key down flag
            const int KEYEVENTF_KEYUP = 0x0002; //Key up flag
            // Ctrl is pressed before S and both are down together, so the target window receives
            // Ctrl+S before the releases.
            keybd_event(vkCtrl, 0, KEYEVENTF_KEYDOWN, 0);
            keybd_event(vkS, 0, KEYEVENTF_KEYDOWN, 0);
            keybd_event(vkCtrl, 0, KEYEVENTF_KEYUP, 0);
            keybd_event(vkS, 0, KEYEVENTF_KEYUP, 0);
        }
    }
}
