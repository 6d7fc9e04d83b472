/*
 * xUnit tests for the door and window commands, the door insertion, the project settings dialog,
 * the door and window schedule and the level dialogs. Most tests build a fresh plan with Plan and
 * AddDoor, or load a model file, then run a command through TestHost.Run or open a dialog. They
 * click buttons by calling the private handlers through Call and read or fill controls through
 * Field. Any handler that writes to the model is wrapped in InTransaction, because it needs an
 * open transaction. The only shared state is the static pick queue of Selection, which the
 * insertion test clears before it fills it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using CydaRio.DoorWinModule;
using CydaRio.GlobleSetModule;
using Xunit;
using View = Autodesk.Revit.DB.View;

namespace WelviVio.Tests
{
    /// <summary>
    /// Part 011, doors and windows and the global settings. The flips run from their ribbon class
    /// on a stand-in plan with a door in a wall; the windows' jobs from what their buttons run.
    /// </summary>
    public class DoorWinTests
    {
        /// <summary>A plan of level 1F at 0 and 2F at 3000 mm, a wall along X, a door in it at x = 5.</summary>
        private static Document Plan(out FamilyInstance door)
        {
            // Lengths in the model are in feet, so millimetre values are divided by 304.8; for
            // example, 2F's 3000 mm becomes about 9.843 ft.
            Document doc = new Document();
            // Both levels use this head type, so the level dialogs find them under one type.
            LevelType head = (LevelType)doc.AddElement(new LevelType { Name = "上标头", Category = doc.Settings.Categories.get_Item(BuiltInCategory.OST_LevelHeads) });
            Level level = (Level)doc.AddElement(new Level { Name = "1F", Elevation = 0, TypeId = head.Id });
            doc.AddElement(new Level { Name = "2F", Elevation = 3000 / 304.8, TypeId = head.Id });
            // Commands that look at the active view see this 1F plan, so any tag they create is
            // placed in it.
            doc.ActiveView = (View)doc.AddElement(new ViewPlan { Name = "1F", GenLevel = level });
            WallType wallType = new WallType { Name = "240" };
            // At 0.8 ft thick, the wall's faces lie at y = ±0.4, which is where the insertion test
            // picks.
            wallType.Width = 0.8;
            doc.AddElement(wallType);
            // The wall runs from x = 0 to x = 20 ft along the X axis, so its ends are the
            // distances the insertion tests measure from.
            Wall wall = new Wall { LevelId = level.Id, TypeId = wallType.Id, Category = doc.Settings.Categories.get_Item(BuiltInCategory.OST_Walls), Location = new LocationCurve(Line.CreateBound(XYZ.Zero, new XYZ(20, 0, 0))) };
            wall.AddParameter("Unconnected Height", StorageType.Double, 10.0);
            doc.AddElement(wall);
            // The door sits 5 ft from the wall's start and 15 ft from its end.
            door = AddDoor(doc, level, wall, new XYZ(5, 0, 0), "M1");
            return doc;
        }

        private static FamilyInstance AddDoor(Document doc, Level level, Wall wall, XYZ point, string mark)
        {
            Category doors = doc.Settings.Categories.get_Item(BuiltInCategory.OST_Doors);
            // This reuses the first FamilySymbol already in the document, whatever its category,
            // so a second door added later gets that type. The door family and type are created
            // only when the document has no symbol yet.
            FamilySymbol symbol = doc.Elements.OfType<FamilySymbol>().FirstOrDefault();
            if (symbol == null)
            {
                Family family = (Family)doc.AddElement(new Family { Name = "单扇平开门", FamilyCategory = doors });
                symbol = (FamilySymbol)doc.AddElement(new FamilySymbol { Name = "M0921", Family = family, Category = doors });
                // The door type has 2100 high and 900 wide stored as raw numbers; the insertion
                // test sets its width again in feet.
                symbol.AddParameter("Height", StorageType.Double, 2100.0, BuiltInParameter.DOOR_HEIGHT);
                symbol.AddParameter("Width", StorageType.Double, 900.0, BuiltInParameter.DOOR_WIDTH);
            }
            // Each door is hosted by the given wall and placed at its point with rotation 0.
            FamilyInstance door = (FamilyInstance)doc.AddElement(new FamilyInstance { TypeId = symbol.Id, Category = doors, LevelId = level.Id, HostId = wall.Id, Location = new LocationPoint(point, 0) });
            // The mark is what the schedule groups by and counts under.
            door.AddParameter("Mark", StorageType.String, mark, BuiltInParameter.ALL_MODEL_MARK);
            door.AddParameter("Offset", StorageType.Double, 0.0, BuiltInParameter.INSTANCE_ELEVATION_PARAM);
            door.AddParameter("Sill Height", StorageType.Double, 0.0, BuiltInParameter.INSTANCE_SILL_HEIGHT_PARAM);
            return door;
        }

        private static object Call(object target, string method, params object[] args)
        {
            // Finds an instance method whether it is public or private, so dialog click handlers
            // can be run without a click. A missing name makes GetMethod return null and the call
            // throw. Exceptions from the method come back wrapped in TargetInvocationException.
            return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
        }

        private static T Field<T>(object target, string name)
        {
            // Reads an instance field, public or private, such as a dialog's controls. The cast
            // throws if the field holds another type.
            return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
        }

        /// <summary>The window's level list, made so that its selection is kept as the user's clicks keep it.</summary>
        private static ListView Levels(DlgLevelSet dlg)
        {
            ListView levels = Field<ListView>(dlg, "lvLevels");
            // Reading Handle creates the list's native window before the test sets any selection;
            // the value itself is not needed.
            IntPtr handle = levels.Handle;
            return levels;
        }

        private static void InTransaction(Document doc, Action work)
        {
            // Start and Commit bracket the work. If work throws, Commit is skipped and the using
            // block disposes the transaction with its changes left uncommitted.
            using (Transaction tran = new Transaction(doc, "test"))
            {
                tran.Start();
                work();
                tran.Commit();
            }
        }

        private static double ElevationMM(Level level)
        {
            // Converts feet to mm and rounds to 3 decimals, so 3500 comes out exact even after the
            // feet round trip. For example, 3000 / 304.8 * 304.8 may otherwise differ from 3000 in
            // its last bits.
            return Math.Round(level.get_Parameter(BuiltInParameter.LEVEL_ELEV).AsDouble() * 304.8, 3);
        }

        [Fact]
        public void LeftRightTurn_MirrorsThePickedDoorAlongItsWall_KeepingItsTag()
        {
            FamilyInstance door;
            Document doc = Plan(out door);
            IndependentTag tag = null;
            // The tag is made in its own transaction, 2 ft off the door, so the command starts
            // from a door that already carries a tag.
            InTransaction(doc, () => tag = doc.Create.NewTag(doc.ActiveView, door, false, TagMode.TM_ADDBY_CATEGORY, TagOrientation.Horizontal, new XYZ(5, 2, 0)));
            ElementId tagType = doc.AddElement(new FamilySymbol { Name = "门标记" }).Id;
            // The tag's type is changed to a separate symbol so the test can check that the new
            // tag gets the same type and not a default one.
            InTransaction(doc, () => tag.ChangeTypeId(tagType));

            string message;
            // door.Id is handed to TestHost.Run as the element the command works on.
            Result result = TestHost.Run(new CmdLeftRightTurn(), doc, out message, door.Id);

            Assert.Equal(Result.Succeeded, result);
            // The picked door is deleted and a mirrored copy takes its place, so the old object is
            // no longer valid.
            Assert.False(door.IsValidObject);
            FamilyInstance turned = doc.Elements.OfType<FamilyInstance>().Single();
            Assert.True(turned.Mirrored);
            Assert.True(turned.HandFlipped);
            Assert.False(turned.FacingFlipped);
            // Mirroring along the wall keeps the door at x = 5, y = 0.
            Assert.True(((LocationPoint)turned.Location).Point.IsAlmostEqualTo(new XYZ(5, 0, 0)));
            IndependentTag newTag = doc.Elements.OfType<IndependentTag>().Single();
            // The single remaining tag now points at the new door, so the command moves the tag
            // over rather than leaving a second one.
            Assert.Equal(turned.Id, newTag.TaggedLocalElementId);
            Assert.Equal(tagType, newTag.GetTypeId());
        }

        [Fact]
        public void UpDownTurn_MirrorsThePickedDoorsAcrossTheirWall_OneAfterAnother()
        {
            // The model file is read from a Models folder next to the test assembly.
            Document doc = ModelFile.Load(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(typeof(DoorWinTests).Assembly.Location), "Models", "DoorWin.model.xml"));
            // In that model, elements 8 and 9 are the two doors the command is given, in that
            // order.
            Element door = doc.GetElement(new ElementId(8)), second = doc.GetElement(new ElementId(9));

            string message;
            Result result = TestHost.Run(new CmdUpDownTurn(), doc, out message, door.Id, second.Id);

            Assert.Equal(Result.Succeeded, result);
            List<FamilyInstance> doors = doc.Elements.OfType<FamilyInstance>().ToList();
            Assert.Equal(2, doors.Count);
            // Both picked doors are replaced, so neither of the original objects is in the list
            // any more.
            Assert.DoesNotContain(door, doors);
            Assert.DoesNotContain(second, doors);
            // A flip across the wall turns the facing side only; the hand stays as it was.
            Assert.All(doors, d => Assert.True(d.FacingFlipped && !d.HandFlipped));
        }

        [Fact]
        public void Flip_PicksOnlyDoorsAndWindows()
        {
            FamilyInstance door;
            Document doc = Plan(out door);
            // This is the same pick filter the flip commands use for their picks.
            global::Assist.DoorWinFilter filter = new global::Assist.DoorWinFilter();

            Assert.True(filter.AllowElement(door));
            // The door's host wall is refused, even though it holds the door.
            Assert.False(filter.AllowElement(door.Host));

            string message;
            // Running the flip with the wall's id still succeeds but leaves the door untouched.
            Assert.Equal(Result.Succeeded, TestHost.Run(new CmdLeftRightTurn(), doc, out message, door.HostId));
            Assert.True(door.IsValidObject);
        }

        [Fact]
        public void DoorInsert_ByButtress_PlacesTheDoorAPierAwayFromTheNearestWallEnd()
        {
            FamilyInstance door;
            Document doc = Plan(out door);
            Level level = door.Level;
            // These parameters give the level and the wall the values the insertion code reads
            // from them.
            level.AddParameter("Base Level", StorageType.ElementId, level.Id, BuiltInParameter.SCHEDULE_BASE_LEVEL_PARAM);
            Wall wall = (Wall)door.Host;
            wall.AddParameter("Host Id", StorageType.ElementId, wall.Id, BuiltInParameter.HOST_ID_PARAM);
            level.AddParameter("Host Id", StorageType.ElementId, level.Id, BuiltInParameter.HOST_ID_PARAM);
            FamilySymbol symbol = door.Symbol;
            // The door width is set to 900 mm in feet inside a transaction, and the rough width is
            // added to match. The expected position below uses half of it, 450 mm.
            InTransaction(doc, () => symbol.get_Parameter(BuiltInParameter.DOOR_WIDTH).Set(900 / 304.8));
            symbol.AddParameter("Rough Width", StorageType.Double, 900 / 304.8, BuiltInParameter.GENERIC_WIDTH);

            // What the insert window's OK hands on: insertion by a 300 mm pier, then the wall
            // face picked near its end x = 20.
            Assembly part = typeof(CmdDoorInsert).Assembly;
            // DoorWinDatum is built through its non-public constructor and handed as is to the
            // insertion job, just as the window's OK would hand it on.
            object datum = Activator.CreateInstance(part.GetType("CydaRio.DoorWinModule.DoorWinDatum"), true);
            object insert = Activator.CreateInstance(part.GetType("CydaRio.DoorWinModule.ImpDoorWinInsert"), TestHost.Open(doc), datum);
            // The pick queue is static, so leftovers from another test are cleared before the one
            // wall pick is queued.
            Autodesk.Revit.UI.Selection.Selection.Picks.Clear();
            // The point (18, 0.4) lies on the wall face at y = +0.4 and is 2 ft from the end at x
            // = 20, so that end is the nearest one.
            Autodesk.Revit.UI.Selection.Selection.Picks.Enqueue(new Reference(wall) { GlobalPoint = new XYZ(18, 0.4, 0) });
            // The arguments are the category, the door type, an offset of 0.0 and an empty string,
            // passed in the order the insertion method takes them.
            object[] args = { BuiltInCategory.OST_Doors, symbol, 0.0, "" };
            // Esc at the next wall pick ends the insertion (as a failed pick: the placed door stays).
            Call(insert, "ButtressInsert", args);

            FamilyInstance placed = doc.Elements.OfType<FamilyInstance>().Single(d => d.Id != door.Id);
            Assert.Equal(wall.Id, placed.HostId);
            Assert.Equal(level.Id, placed.LevelId);
            XYZ point = ((LocationPoint)placed.Location).Point;
            // The door's centre lands at the pier plus half the door width from the end: 20 - (300
            // + 450) / 304.8 ≈ 17.539 ft.
            Assert.Equal(20 - (300 + 450) / 304.8, point.X, 6);
            // The door is placed on the wall's axis at y = 0, not at the picked face.
            Assert.Equal(0, point.Y, 6);
        }

        [Fact]
        public void ProSet_OkWritesTheChosenStylesBesideTheProject()
        {
            FamilyInstance door;
            Document doc = Plan(out door);
            // A unique name in the temp folder gives this run its own project path. The dialog
            // writes its configuration file next to that path, so runs do not mix.
            doc.PathName = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "DoorWin_ProSet_" + Guid.NewGuid().ToString("N") + ".rvt");
            doc.AddElement(new GridType { Name = "6.5mm 编号" });
            doc.AddElement(new DimensionType { Name = "线性尺寸", StyleType = DimensionStyleType.Linear });
            // The same database object is handed to the dialog for all five of its library slots.
            SolneRio.DataManager.FamilyLibDatabase arch = SolneRio.DataManager.FamilyLibDatabase.GetSqliteDB(SolneRio.DataManager.SubjectType.DoorAndWindow, "2014");
            string config;
            using (DlgProSet dlg = new DlgProSet(doc, arch, arch, arch, arch, arch))
            {
                // OK is run without showing the window, so the values checked are the dialog's own
                // choices for this plan.
                Call(dlg, "btnOk_Click", dlg, EventArgs.Empty);
                // fInfo holds the configuration file the OK wrote; its path is read before the
                // dialog is disposed.
                config = Field<System.IO.FileInfo>(dlg, "fInfo").FullName;
            }
            try
            {
                // Each setting is read back by section and key. The grid, door and dimension
                // styles match what Plan and this test put in the document.
                Assert.Equal("6.5mm 编号", global::Assist.FileUtil.GetDataFromConfigFile(config, "全局配置", "轴线样式"));
                Assert.Equal("单扇平开门", global::Assist.FileUtil.GetDataFromConfigFile(config, "全局配置", "门样式"));
                Assert.Equal("线性尺寸", global::Assist.FileUtil.GetDataFromConfigFile(config, "全局配置", "直线标注"));
                Assert.Equal("门标记", global::Assist.FileUtil.GetDataFromConfigFile(config, "全局配置", "门标注"));
                Assert.Equal("窗标记", global::Assist.FileUtil.GetDataFromConfigFile(config, "全局配置", "窗标注"));
            }
            finally
            {
                // The file is deleted even if an assertion fails.
                System.IO.File.Delete(config);
            }
        }

        [Fact]
        public void DoorWinSchedule_CountsDoorsAndWindowsByLevelFamilySizeInMillimetresAndMark()
        {
            Document doc = ModelFile.Load(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(typeof(DoorWinTests).Assembly.Location), "Models", "DoorWin.model.xml"));
            FamilyInstance door = (FamilyInstance)doc.GetElement(new ElementId(8));
            // A second door marked M1 is added at x = 9 on the first door's wall, giving two M1
            // doors on the same level.
            AddDoor(doc, door.Level, (Wall)door.Host, new XYZ(9, 0, 0), "M1");

            DoorWinStatistics statistics = new DoorWinStatistics();
            statistics.StatisticsByDoc(doc);

            // The two M1 doors fall into one row, and the model's M2 door gets its own row, so
            // there are two rows.
            Assert.Equal(2, statistics.arResults.Count);
            DoorWinStatisticsResult m1 = statistics.arResults.Single(r => r.Num == "M1");
            Assert.Equal(2, m1.Quantity);
            Assert.Equal("1F", m1.Level);
            // Sizes are given as millimetre text with no decimals.
            Assert.Equal(new[] { "2100", "900" }, new[] { m1.Height, m1.Width });
            Assert.Equal(1, statistics.arResults.Single(r => r.Num == "M2").Quantity);

            // A window whose type gives its sizes under the window's names is listed by them.
            statistics.StatisticsByDoc(ModelFile.Load(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(typeof(DoorWinTests).Assembly.Location), "Models", "Plan.model.xml")));
            // The Plan model's window is found by its mark C1.
            DoorWinStatisticsResult c1 = statistics.arResults.Single(r => r.Num == "C1");
            Assert.Equal(new[] { "1800", "1500" }, new[] { c1.Height, c1.Width });
        }

        [Fact]
        public void LevelSet_AppliesAStoreyHeight_AndOkWritesTheLevelsAbove()
        {
            FamilyInstance door;
            Document doc = Plan(out door);
            using (DlgLevelSet dlg = new DlgLevelSet(TestHost.Open(doc)))
            {
                ListView levels = Levels(dlg);
                // Levels are listed from the highest down, so 2F is row 0 and 1F is row 1.
                Assert.Equal(new[] { "2F", "1F" }, levels.Items.Cast<ListViewItem>().Select(i => i.Text));

                // The lower level, 1F, raised to 500 mm: 2F stays 3000 mm above it.
                levels.Items[0].Selected = false;
                // Only 1F is selected, so the changes below apply to it.
                levels.Items[1].Selected = true;
                // Adding above or below with an elevation that is no number: "底标高只能为实数！", nothing added.
                Field<System.Windows.Forms.TextBox>(dlg, "tbEle").Text = "abc";
                int boxes = 0;
                // A Forms timer ticks on the UI thread while each modal message box pumps
                // messages. Its handler counts and closes every open form whose type is named
                // MessageBoxForm, so neither click blocks the test.
                using (Timer closer = new Timer { Interval = 100 })
                {
                    closer.Tick += (o, e) => { foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList()) { boxes++; box.Close(); } };
                    closer.Start();
                    Call(dlg, "btnAdd_Click", dlg, EventArgs.Empty);
                    Call(dlg, "btnAddDown_Click", dlg, EventArgs.Empty);
                }
                // One box for each button shows that both the add-above and add-below handlers
                // refuse the text "abc".
                Assert.Equal(2, boxes);
                // The list still holds only 1F and 2F.
                Assert.Equal(2, levels.Items.Count);
                Field<System.Windows.Forms.TextBox>(dlg, "tbEle").Text = "500";
                Field<System.Windows.Forms.TextBox>(dlg, "tbHeight").Text = "3000";
                Call(dlg, "btnApply_Click", dlg, EventArgs.Empty);
                // Apply changes only the list; OK writes it to the model, so OK runs inside a
                // transaction.
                InTransaction(doc, () => Call(dlg, "btnOK_Click", dlg, EventArgs.Empty));
            }
            // Ordering by name puts 1F first and 2F second.
            Level[] all = doc.Elements.OfType<Level>().OrderBy(l => l.Name).ToArray();
            Assert.Equal(500, ElevationMM(all[0]));
            // 1F moves to 500 mm and 2F follows at 500 + 3000 = 3500 mm.
            Assert.Equal(3500, ElevationMM(all[1]));
        }

        [Fact]
        public void LevelSet_DeletesAndCreatesLevelsOnlyOnOk()
        {
            FamilyInstance door;
            Document doc = Plan(out door);
            Level upper = doc.Elements.OfType<Level>().Single(l => l.Name == "2F");
            using (DlgLevelSet dlg = new DlgLevelSet(TestHost.Open(doc)))
            {
                ListView levels = Levels(dlg);
                // Row 0 is 2F, the upper level.
                levels.Items[0].Selected = true;
                Call(dlg, "btnDel_Click", dlg, EventArgs.Empty);
                // Delete removes the level only from the list; the model's level survives until
                // OK.
                Assert.True(upper.IsValidObject);
                InTransaction(doc, () => Call(dlg, "btnOK_Click", dlg, EventArgs.Empty));
            }
            Assert.False(upper.IsValidObject);

            CmdLevelSet2 command = new CmdLevelSet2();
            // The form reads its document from the command's m_doc field, which is declared two
            // base types up, so the field is set there by reflection.
            typeof(CmdLevelSet2).BaseType.BaseType.GetField("m_doc", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(command, doc);
            // With an empty list of system levels, the form starts from nothing but the name and
            // elevation typed below.
            command.SystemLevelsDatum = new List<LevelsDataSource>();
            using (LevelsForm form = new LevelsForm(command))
            {
                // Its buttons' panel holds them all, 关闭 too.
                form.Show();
                Button close = form.Controls.OfType<FlowLayoutPanel>().Single().Controls.OfType<Button>().Single(b => b.Text == "关闭");
                // The close button fits inside its panel's client area, so it is not cut off.
                Assert.True(close.Parent.ClientRectangle.Contains(close.Bounds));
                Field<System.Windows.Forms.TextBox>(form, "tbName").Text = "3F";
                Field<System.Windows.Forms.TextBox>(form, "tbElevation").Text = "6000";
                // Adding writes straight to the model, so it runs in a transaction.
                InTransaction(doc, () => Call(form, "btnAdd_Click", form, EventArgs.Empty));
            }
            Level created = doc.Elements.OfType<Level>().Single(l => l.Name == "3F");
            Assert.Equal(6000, ElevationMM(created));
            // Adding a level also adds a plan view of the same name based on it.
            Assert.Contains(doc.Elements.OfType<ViewPlan>(), v => v.Name == "3F" && v.GenLevel == created);
        }

        [Fact]
        public void MultModify_NumbersTheLevelsDownwardSkippingZero()
        {
            FamilyInstance door;
            Document doc = Plan(out door);
            // Four rows named L0 to L3, listed from the top down like the level list.
            List<LevelsDataSource> rows = Enumerable.Range(0, 4).Select(i => new LevelsDataSource { Name = "L" + i }).ToList();
            using (DlgMultModify dlg = new DlgMultModify(TestHost.Open(doc), ref rows))
            {
                // Numbering starts at 2 with no prefix and the suffix F. Names and heights are
                // changed; types are not.
                Field<System.Windows.Forms.TextBox>(dlg, "tbStartNum").Text = "2";
                Field<System.Windows.Forms.TextBox>(dlg, "tbDefaultH").Text = "3300";
                Field<System.Windows.Forms.TextBox>(dlg, "tbBefore").Text = "";
                Field<System.Windows.Forms.TextBox>(dlg, "tbAfter").Text = "F";
                Field<RadioButton>(dlg, "rbCut").Checked = true;
                Field<System.Windows.Forms.CheckBox>(dlg, "cbModifyName").Checked = true;
                Field<System.Windows.Forms.CheckBox>(dlg, "cbModifyHeight").Checked = true;
                Field<System.Windows.Forms.CheckBox>(dlg, "cbModifyType").Checked = false;
                Call(dlg, "btnOK_Click", dlg, EventArgs.Empty);
                // The test asserts that OK sets dlg.type to 1.
                Assert.Equal(1, dlg.type);
            }
            // From 2 the numbers count down over the four rows: 2, 1, then -1 and -2, with 0
            // skipped.
            Assert.Equal(new[] { "2F", "1F", "-1F", "-2F" }, rows.Select(r => r.Name));
            // Every row gets the default storey height of 3300.
            Assert.All(rows, r => Assert.Equal(3300, r.LevelHeight));
        }
    }
}
