using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.UI;
using CydaRio.GlobleSetModule;
using WelviVio.HCLoad.Import;
using WelviVio.HCLoad.Parameters;
using Xunit;

namespace WelviVio.Tests
{
    /// <summary>
    /// Issue 47 (items 2 and 3): a level's elevation parameter moves it; the shared parameter file
    /// set in one run is the program's in the next. Their windows are modal: they are shown
    /// modeless here and their buttons pressed.
    /// </summary>
    public class Issue47_StandInTests_A
    {
        private static Document Model(string name)
        {
            return ModelFile.Load(Path.Combine(Path.GetDirectoryName(typeof(Issue47_StandInTests_A).Assembly.Location), "Models", name));
        }

        private static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
        }

        private static void Click(Form form, string text)
        {
            form.Controls.OfType<FlowLayoutPanel>().Single().Controls.OfType<Button>().Single(b => b.Text == text).PerformClick();
        }

        /// <summary>What the command lists (the levels, in mm, highest first) and its window's 修改 and 添加.</summary>
        [Fact]
        public void LevelSet2_ModifyMovesTheLevelAndAddPlacesTheNewOneAtItsMillimetres()
        {
            Document doc = Model("Issue47_Levels.model.xml");
            CmdLevelSet2 command = new CmdLevelSet2();
            typeof(CmdLevelSet2).BaseType.BaseType.GetField("m_doc", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(command, doc);
            command.SystemLevelsDatum = doc.Elements.OfType<Level>().Select(l => new LevelsDataSource { LevelIDValue = l.Id.IntegerValue, Name = l.Name, Elevation = Math.Round(l.Elevation * 304.8, 1) }).ToList();
            command.SystemLevelsDatum.Sort(new LevelsDataComparer());
            using (Transaction t = new Transaction(doc, "CmdLevelSet2"))
            using (LevelsForm form = new LevelsForm(command))
            {
                t.Start();
                form.Show();
                Field<ListView>(form, "lvLevels").Items.Cast<ListViewItem>().Single(i => i.Text == "2F").Selected = true;
                Field<System.Windows.Forms.TextBox>(form, "tbElevation").Text = "3300";
                Click(form, "修改");
                Field<System.Windows.Forms.TextBox>(form, "tbName").Text = "3F";
                Field<System.Windows.Forms.TextBox>(form, "tbElevation").Text = "7000";
                Click(form, "添加");
                t.Commit();
            }

            Assert.Equal(3300 / 304.8, doc.Elements.OfType<Level>().Single(l => l.Name == "2F").Elevation, 9);
            Assert.Equal(22.97, doc.Elements.OfType<Level>().Single(l => l.Name == "3F").Elevation, 2);
        }

        /// <summary>The import's update in one run; in the next (a new application) the annotation puts back the office's note taken away.</summary>
        [Fact]
        public void HcLoadAnnotate_InTheRunAfterTheImport_NotesTheSpaces()
        {
            Document doc = Model("Issue47_Loads.model.xml");
            using (ImportForm import = new ImportForm(TestHost.Open(doc), false))
            {
                import.Show();
                Field<System.Windows.Forms.TextBox>(import, "textBox_FileName").Text = Issue09_LoadsTests.HclxFile();
                Field<Button>(import, "button_UpdateSpace").PerformClick();
            }
            Space office = (Space)doc.GetElement(new ElementId(70));
            using (Transaction t = new Transaction(doc, "delete"))
            {
                t.Start();
                doc.Delete(new ElementId(office.get_Parameter(SpaceSharedParameters.AnnotateParamName).AsInteger()));
                t.Commit();
            }

            using (ImportForm annotate = new ImportForm(TestHost.Open(doc), true))
            {
                annotate.Show();
                Field<Button>(annotate, "button_UpdateSpace").PerformClick();
            }

            TextNote note = doc.GetElement(new ElementId(office.get_Parameter(SpaceSharedParameters.AnnotateParamName).AsInteger())) as TextNote;
            Assert.Equal("冷负荷:1000\n热负荷:1500", note?.Text);
        }
    }
}
