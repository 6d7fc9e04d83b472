/*
 * Runs a Revit external command that shows the FrmPipeMark form and turns its markContent key into
 * a tag name through GetTagName. It then dispatches on markStyle to one of three HYTagOperate
 * marking calls inside a manual transaction. One HYTagOperate instance is built before the loop
 * and reused by every pass. The do-while loop shows the form while the last DialogResult is OK and
 * repeats the marking step while it is Yes. Exceptions leave the loop, and a finally block settles
 * a transaction still open.
 */
using System;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.DB.Architecture;
using System.Windows.Forms;
using WelviVio;
using WelviVio.DataModel;
using System.Security.Cryptography;

namespace WelviVio.HVAC
{
    [Transaction(TransactionMode.Manual)]
    public class CreatPipeTags : IExternalCommand
    {
        /// <summary>
        /// Returns Succeeded on normal exit or OperationCanceledException; any other exception
        /// gives Failed, with the exception text in message.
        /// </summary>
        public Result Execute(ExternalCommandData commandData, ref string message, Autodesk.Revit.DB.ElementSet elements)
        {
            Transaction tran = null;
            DialogResult userResult;
            try
            {
                if (commandData == null)
                {
                    throw new ArgumentNullException();
                }
                UIApplication uiApp = commandData.Application;
                UIDocument uiDoc = uiApp.ActiveUIDocument;
                Document doc = uiDoc.Document;
                Autodesk.Revit.DB.View uView = uiDoc.ActiveView;
                Selection choices = uiDoc.Selection;

                FrmPipeMark frm = new FrmPipeMark();
                // Starting at OK makes the first pass show the form; a Cancel from that first
                // dialog ends the loop without any transaction.
                userResult = DialogResult.OK;

                HYTagOperate tagOperate = new HYTagOperate(commandData);  

                do
                {
                    if (userResult == DialogResult.OK)
                    {
                        userResult = frm.ShowDialog();
                    }
                    if (userResult == DialogResult.Yes)
                    {
                        tran = new Transaction(doc);
                        tran.Start("水管标注");

                        string tagName = GetTagName(frm.markContent);
                        // The numeric arguments are literals. markDistance feeds only the auto
                        // call and isHaveSlash only the multiply call. A markStyle that matches no
                        // case marks nothing, yet the empty transaction is still committed.
                        switch (frm.markStyle)
                        {
                            case "single":
                                tagOperate.MarkSinglePipe(tagName, 500);
                                break;
                            case "auto":
                                tagOperate.MarkAutoPipe(tagName, 500, frm.markDistance);
                                break;
                            case "multiply":
                                tagOperate.MarkMultiplyPipe(tagName, 550, frm.isHaveSlash);
                                break;
                        }
                        // Holding the result at Yes makes later passes skip the form and mark
                        // again, so from here on the loop can end only through an exception.
                        userResult = DialogResult.Yes;

                        doc.Regenerate();
                        tran.Commit();
                    }
                } while (userResult != DialogResult.Cancel);

                frm.Close();
                return Result.Succeeded;

            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                return Result.Succeeded;
            }
            catch (Exception ex)
            {
                message = ex.Message;
                return Result.Failed;
            }
            finally
            {
                if (tran != null)
                {
                    // Started means an exception escaped before Commit, and that pass's changes
                    // are committed anyway; Error rolls them back.
                    TransactionStatus staus = new TransactionStatus();
                    staus = tran.GetStatus();
                    if (staus == TransactionStatus.Started)
                        tran.Commit();
                    else if (staus == TransactionStatus.Error)
                        tran.RollBack();
                }
            }
        }

        /// <summary>
        /// Maps a markContent key to a tag name. A null or unlisted key matches no case and yields
        /// the empty string, which is still passed on to the marking call.
        /// </summary>
        private string GetTagName(string styleName)
        {
            //判断标注类型名称
            string tagName = "";
            switch (styleName)
            {
                case "style1": tagName = "水管系统缩写标注"; break;
                case "style2": tagName = "水管类型管径标注"; break;
                case "style21": tagName = "水管类型外径标注"; break;
                case "style3": tagName = "水管类型标高标注"; break;
                case "style4": tagName = "水管类型管径标高标注"; break;
                case "style41": tagName = "水管类型外径标高标注"; break;
                case "style5": tagName = "水管管径标注"; break;
                case "style51": tagName = "水管外径标注"; break;
                case "style6": tagName = "水管管径标高标注"; break;
                case "style61": tagName = "水管外径标高标注"; break;
                case "style7": tagName = "水管标高标注"; break;
            }
            return tagName;
        }

    }
}
