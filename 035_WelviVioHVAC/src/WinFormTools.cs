/*
 * Static helpers for the add-in's Windows Forms dialogs: checks for special characters in typed
 * names, data and help file paths beside the assembly, filling combo boxes, selecting tree nodes,
 * a progress dialog owned by the Revit main window, and Excel automation. The Excel methods share
 * the static app, wb and ws fields, so InitExcel must run before anything uses them, and
 * WriteExcel releases and clears them again. The space file getters rely on hyDataPath for the
 * seed copies they place in the user data folder.
 */
using Autodesk.Revit.UI;
using WelviVio.Controls;
using WelviVio.LIB;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using ComboBox = System.Windows.Forms.ComboBox;

namespace WelviVio.HVAC
{
    partial class WinFormTools
    {
        public static hyFrmManage frmSelectSet = null;

        /// <summary>
        /// 创建进度条对话框
        /// </summary>
        public static HYProgressBar proBar = new HYProgressBar();

        #region declare

        #region 1.真正的对象
        public static object missing = Type.Missing;                  //表示未指定的参数
        public static Microsoft.Office.Interop.Excel.Application app = null;       // excel应用程序实例，然后设置其他属性
        public static Workbook wb = null;            // excel工作簿实例  
        public static Worksheet ws = null;           // excel工作表实例
        public static Range r = null;                //excel工作单元
        #endregion

        #endregion


        /// <summary>
        /// 获取前台窗口句柄
        /// </summary>
        /// <returns></returns>
        [DllImport("user32.dll", EntryPoint = "GetForegroundWindow")]

        public static extern IntPtr GetForegroundWindow();


        /// <summary>
        /// 判断当前输入文本是否包含特殊字符
        /// </summary>
        /// <param name="txt"></param>
        /// <returns></returns>
        public static bool IsHaveUseless(string txt)
        {
            // Any of these characters in the trimmed text makes the result true; for example "a(b"
            // gives count 1 and returns true, while "ab" returns false. A null txt throws on Trim.
            char[] uselessText = new char[] { '~', '`', '!', '@', '#', '$', '%', '^', '&', '*', '(', ')', '<', '>', '?', ':', '"', '{', '}' };
            char[] txtChar = txt.Trim().ToCharArray();
            int count = 0;
            for (int i = 0; i < uselessText.Length; i++)
            {
                for (int j = 0; j < txtChar.Length; j++)
                {
                    if (uselessText[i] == txtChar[j])
                    {
                        count++;
                    }
                }

            }

            if (count > 0)
            {
                return true;
            }


            return false;
        }

        /// <summary>
        /// 判断当前输入文本是否包含特殊字符（允许*和?）
        /// </summary>
        /// <param name="txt"></param>
        /// <returns></returns>
        public static bool IsHaveUselessReg(string txt)
        {
            // Same check as IsHaveUseless, but '*' and '?' are left out of the set, so a wildcard
            // pattern such as "AHU*" returns false.
            char[] uselessText = new char[] { '~', '`', '!', '@', '#', '$', '%', '^', '&', '(', ')', '<', '>', ':', '"', '{', '}' };
            char[] txtChar = txt.Trim().ToCharArray();
            int count = 0;
            for (int i = 0; i < uselessText.Length; i++)
            {
                for (int j = 0; j < txtChar.Length; j++)
                {
                    if (uselessText[i] == txtChar[j])
                    {
                        count++;
                    }
                }

            }

            if (count > 0)
            {
                return true;
            }


            return false;
        }

       /// <summary>
       /// 获得空间类型的文件
       /// </summary>
       /// <returns></returns>
        public static string hyGetSpaceTypesPath()
        {
            // The copy in the user data folder is the one returned, so edits persist there; the
            // file under hyDataPath only seeds it.
            string SpaceTypesPath = Product.UserDataLocation + "\\SpaceTypes.xml";


            // 如果用户文件夹中SpaceTypes.xml没有，拷贝一份最初的文件过去
            if (!File.Exists(SpaceTypesPath))
            {
                // File.Copy without overwrite would throw if the target existed, which the Exists
                // check prevents; a missing seed file still makes it throw.
                File.Copy(hyDataPath() + "SpaceTypes.xml", SpaceTypesPath);
            }


            return SpaceTypesPath;

        }


        /// <summary>
        /// Works like hyGetSpaceTypesPath for the keyword file: the user copy is seeded once from
        /// the Data folder, then returned on every call.
        /// </summary>
        public static string hyGetSpaceKeywordPath()
        {
            string SpaceKeywordPath = Product.UserDataLocation + "\\SpaceKeyword.xml";


            // 如果用户文件夹中SpaceKeyword.xml没有，拷贝一份最初的文件过去
            if (!File.Exists(SpaceKeywordPath))
            {
                File.Copy(hyDataPath() + "SpaceKeyword.xml", SpaceKeywordPath);
            }


            return SpaceKeywordPath;

        }

        /// <summary>
        /// 获得帮助文件的路径
        /// </summary>
        /// <returns></returns>
        public static string hyGetPath()
        {
            //获得程序集所在目录的上级目录
            string assemblyPath = Assembly.GetExecutingAssembly().Location;
            // Two GetDirectoryName calls climb from the assembly file to its folder's parent, so
            // C:\App\Bin\x.dll gives C:\App\Help\HYRME.chm.
            assemblyPath = Path.GetDirectoryName(assemblyPath);
            assemblyPath = Path.GetDirectoryName(assemblyPath);
            return (assemblyPath + "\\Help\\HYRME.chm");
        }

        /// <summary>
        /// Setting the parameter to null only clears the local copy of the reference; the caller's
        /// variable still points to the thread.
        /// </summary>
        public static void DisThread(Thread thread)
        {
            if (thread != null)
            {
                thread.Abort();
                thread.IsBackground = true;
                thread = null;
            }
        }

        public static Thread ThreadShowProgressBar(ExternalCommandData commandData)
        {

            return null;
        }

        /// <summary>
        /// 显示进度条对话框
        /// </summary>
        public static void Method3D()
        {

            // ShowDialog blocks the calling thread until the progress dialog closes; passing the
            // Revit window as owner keeps the dialog in front of it.
            proBar.ShowDialog(GetRevitForm());
        }


        /// <summary>
        /// 显示进度条对话框
        /// </summary>
        public static void ThreadMethod3D()
        {
            proBar.ShowDialog(GetRevitForm());
        }

        public static void ChangeTreeViewColor(System.Windows.Forms.TreeView treeView)
        {
            // OwnerDrawText raises DrawNode for each node, and the handler sets DrawDefault, so
            // the system still draws every node itself.
            treeView.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
            treeView.DrawNode += new System.Windows.Forms.DrawTreeNodeEventHandler(treeView_DrawNode);

        }

        public static void treeView_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            e.DrawDefault = true;
        }

        public static IntPtr GetIntPtr()
        {
            return Process.GetCurrentProcess().MainWindowHandle;
        }

        public static Form GetRevitForm()
        {
            // Form.FromHandle returns null for a handle no Windows Forms control owns, and the
            // cast then yields a null Form.
            return (Form)Form.FromHandle(GetIntPtr());
        }

        /// <summary>
        /// 64位不需要delete
        /// </summary>
        public static void DeleteExcel()
        {
            File.Delete("D:\\hi.xlsx");
        }


        /// <summary>
        /// Starts Excel with a new book and keeps the application, the book and its first sheet.
        /// </summary>
        public static void InitExcel()
        {
            // Replaces app, wb and ws with a new Excel instance, one added empty workbook and its
            // first sheet; Excel sheet indexes start at 1.
            app = new Microsoft.Office.Interop.Excel.Application();
            wb = app.Workbooks.Add(missing);
            ws = (Worksheet)wb.Worksheets[1];
        }

        public static void ReadExcel()
        {
            InitExcel();
            // Takes the single cell A1 of the sheet InitExcel set up; its value is read before
            // Quit, after which the COM objects can no longer be used.
            r = ws.Range["A1", missing];
            string text = r.get_Value(Type.Missing);
            app.Quit();

            MessageBox.Show(text);
        }

        public static void WriteExcel()
        {
            InitExcel();
            ws.Cells[1, 1] = "修改的内容";
            // xlNoChange keeps the workbook's access mode, and every other optional argument is
            // left to Excel's default.
            wb.SaveAs("D:\\hi.xlsx", missing, missing, missing, missing, missing, XlSaveAsAccessMode.xlNoChange, missing, missing, missing, missing, missing);
            wb.Close(null, null, null);
            app.Workbooks.Close();
            app.Application.Quit();
            app.Quit();
            // Releasing sheet, book and application, child before parent, then nulling the fields
            // drops the COM references so the Excel process can end; later Excel calls need
            // InitExcel again.
            Marshal.ReleaseComObject(ws);
            Marshal.ReleaseComObject(wb);
            Marshal.ReleaseComObject(app);
            ws = null;
            wb = null;
            app = null;
        }


        public static string hyDataPath()
        {
            //获得程序集所在目录的上级目录
            string assemblyPath = Assembly.GetExecutingAssembly().Location;
            assemblyPath = Path.GetDirectoryName(assemblyPath);
            assemblyPath = Path.GetDirectoryName(assemblyPath);
            // Same two-level climb as hyGetPath; the trailing backslash lets callers append a bare
            // file name, as the space file getters do.
            return assemblyPath + "\\Data\\";
        }


        /// <summary>
        /// 使用相应的xmlNode绑定ComboBox的值
        /// </summary>
        /// <param name="comBox"></param>
        /// <param name="xmlNode"></param>
        public static void BindComboBox(ComboBox comBox, XmlNode xmlNode)
        {
            // Operators are chosen by the node's Type attribute: Double gets 大于/小于, Integer both
            // pairs, String and ElementId only 等于/不等于, and any other type leaves the box empty. A
            // node without a Type attribute throws here.
            comBox.Items.Clear();
            switch (xmlNode.Attributes["Type"].Value)
            {
                case "Double":
                    BindGreatLess(comBox);
                    break;

                case "Integer":
                    BindGreatLess(comBox);
                    BindEqualNot(comBox);
                    break;

                case "String":
                    BindEqualNot(comBox);
                    break;

                case "ElementId":
                    BindEqualNot(comBox);
                    break;

            }
        }

        public static void BindValueComboBox(ComboBox comBox, XmlNodeList xmlNodeList)
        {
            // Appends without clearing first, so binding the same list twice duplicates the
            // entries.
            foreach (XmlNode element in xmlNodeList)
            {
                comBox.Items.Add(element.InnerText);
            }
        }


        public static void BindGreatLess(ComboBox comboBox)
        {
            comboBox.Items.Add("大于");
            comboBox.Items.Add("小于");
           
        }

        public static void BindEqualNot(ComboBox comboBox)
        {
            comboBox.Items.Add("等于");
            comboBox.Items.Add("不等于");
        }

        public static void MsgBox(string str)
        {
        }

        public static void SelectTreeView(TreeView treeView, string selectStr)
        {
            treeView.Focus();
            // Only second-level nodes are searched; the first exact match is selected and its root
            // expanded, and with no match the selection stays as it was.
            for (int i = 0; i < treeView.Nodes.Count; i++)
            {
                for (int j = 0; j < treeView.Nodes[i].Nodes.Count; j++)
                {
                    if (treeView.Nodes[i].Nodes[j].Text == selectStr)
                    {
                        treeView.SelectedNode = treeView.Nodes[i].Nodes[j];
                        treeView.Nodes[i].Expand();
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// 用于查找风系统选择
        /// </summary>
        /// <param name="treeView"></param>
        /// <param name="selectStr"></param>
        public static void SelectTreeView3Level(TreeView treeView, string selectStr)
        {
            // Only third-level nodes are searched; on a match both ancestors are expanded so the
            // selected node is visible.
            treeView.Focus();
            for (int i = 0; i < treeView.Nodes.Count; i++)
            {
                for (int j = 0; j < treeView.Nodes[i].Nodes.Count; j++)
                {
                    for (int k = 0; k < treeView.Nodes[i].Nodes[j].Nodes.Count; k++)
                    {
                        if (treeView.Nodes[i].Nodes[j].Nodes[k].Text == selectStr)
                        {
                            treeView.SelectedNode = treeView.Nodes[i].Nodes[j].Nodes[k];
                            treeView.Nodes[i].Expand();
                            treeView.Nodes[i].Nodes[j].Expand();
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 判断CheckedListBox中是否存在已勾选的项
        /// </summary>
        /// <param name="checkedListBox"></param>
        /// <returns>是否存在复选框</returns>
        public static bool CheckedListBoxIsCheck(CheckedListBox checkedListBox)
        {
            // True when at least one item is checked; an empty list returns false.
            bool isCheck = false;
            for (int i = 0; i < checkedListBox.Items.Count; i++)
            {
                if (checkedListBox.GetItemChecked(i))
                {
                    isCheck = true;
                }
            }
            return isCheck;
        }

        /// <summary>
        /// 判断筛选器名称是否为预设的筛选器名称
        /// </summary>
        /// <param name="strName"></param>
        /// <returns></returns>
        public static bool IsDefault(string strName)
        {
            // ArrayList.Contains compares with Equals, so only an exact, case-sensitive match
            // counts.
            ArrayList defaultList = new ArrayList() { "风管", "风系统", "水管", "水系统", "建筑" };
            if (defaultList.Contains(strName))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 判断当前账户是否为管理员
        /// </summary>
        /// <returns>是否为管理员</returns>
        public static bool IsAdministrator()
        {
            WindowsIdentity current = WindowsIdentity.GetCurrent();
            WindowsPrincipal windowsPrincipal = new WindowsPrincipal(current);
            return windowsPrincipal.IsInRole(WindowsBuiltInRole.Administrator);
        }





        /// <summary>
        /// 对面板的边框重新画
        /// </summary>
        /// <param name="panel">控件</param>
        /// <param name="e">绘制事件参数</param>
        public static void SetPanelColor(Panel panel, PaintEventArgs e)
        {
            // Call from the panel's Paint handler with that event's args, so the 1-pixel border is
            // redrawn on every paint.
            ControlPaint.DrawBorder(e.Graphics, panel.ClientRectangle,
                                    Color.LightSeaGreen, 1, ButtonBorderStyle.Solid,
                                    Color.LightSeaGreen, 1, ButtonBorderStyle.Solid,
                                    Color.LightSeaGreen, 1, ButtonBorderStyle.Solid,
                                    Color.LightSeaGreen, 1, ButtonBorderStyle.Solid);
        }

    }
}
