/*
 * Checks the command base classes and two small helpers by running tiny commands on a one-level
 * document through TestHost.Run and then reading the level's name. The name shows whether the
 * rename inside the command was committed or rolled back. The returned Result shows how the base
 * class mapped the command's ending, whether that was a return value or an exception. The INI test
 * writes settings to a temp file and reads them back. The Product test saves and restores the
 * shared config file around its writes, and the licence test expects every licence kind to be
 * refused.
 */
using System;
using System.IO;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Welvivio.ProductLicense;
using WelviVio.LIB;
using WelviVio.Revit;
using Xunit;

namespace WelviVio.Tests
{
    public class BaseTests
    {
        /// <summary>A command that renames the document's one level, then ends as told.</summary>
        private class RenameLevel : HYExternalCommand
        {
            /// <summary>
            /// HYExecute calls this at its end, after the rename has happened, so each test picks
            /// the ending: a returned Result or a thrown exception.
            /// </summary>
            public Func<Result> End = () => Result.Succeeded;

            public override Result HYExecute(ref string TranName)
            {
                // Id 1 is the level that OneLevel adds to the fresh document; NameAfter reads the
                // same id back to see whether this rename survived.
                Doc.GetElement(new ElementId(1)).Name = "Renamed";
                return End();
            }
        }

        /// <summary>
        /// Same rename, but from a base class that opens no transaction; the test expects the name
        /// to stay unchanged and the result to be Failed.
        /// </summary>
        private class RenameWithoutTransaction : HYNoTranExternalCommand
        {
            public override Result HYExecute()
            {
                Doc.GetElement(new ElementId(1)).Name = "Renamed";
                return Result.Succeeded;
            }
        }

        /// <summary>
        /// Drives Assist.HYCommandAuto through its HYExcute override; Outcome decides whether the
        /// base class keeps the rename.
        /// </summary>
        private class AutoRename : Assist.HYCommandAuto
        {
            public Result Outcome = Result.Succeeded;

            protected override Result HYExcute(ExternalCommandData cmdData, ref string message, ElementSet elements)
            {
                m_doc.GetElement(new ElementId(1)).Name = "Renamed";
                return Outcome;
            }
        }

        /// <summary>
        /// Builds a document holding exactly one level named Level 1, so every run starts from the
        /// same known name.
        /// </summary>
        private static Document OneLevel()
        {
            Document doc = new Document();
            doc.AddElement(new Level { Name = "Level 1" });
            return doc;
        }

        /// <summary>
        /// Runs the command on a new one-level document and returns the level's name afterwards,
        /// with the command's Result passed out; the host's message is dropped.
        /// </summary>
        private static string NameAfter(IExternalCommand command, out Result result)
        {
            Document doc = OneLevel();
            string message;
            result = TestHost.Run(command, doc, out message);
            return doc.GetElement(new ElementId(1)).Name;
        }

        [Fact]
        public void HYExternalCommand_CommitsOnSuccessAndRollsBackOtherwise()
        {
            Result result;
            Assert.Equal("Renamed", NameAfter(new RenameLevel(), out result));
            Assert.Equal(Result.Succeeded, result);

            // A Failed return must roll the rename back.
            Assert.Equal("Level 1", NameAfter(new RenameLevel { End = () => Result.Failed }, out result));
            Assert.Equal(Result.Failed, result);

            // An ordinary exception is turned into Failed, and the rename is rolled back.
            Assert.Equal("Level 1", NameAfter(new RenameLevel { End = () => throw new InvalidOperationException("broken") }, out result));
            Assert.Equal(Result.Failed, result);

            // Revit's OperationCanceledException maps to Cancelled rather than Failed, and the
            // rename is still rolled back.
            Assert.Equal("Level 1", NameAfter(new RenameLevel { End = () => throw new Autodesk.Revit.Exceptions.OperationCanceledException() }, out result));
            Assert.Equal(Result.Cancelled, result);
        }

        [Fact]
        public void HYExternalCommand_ReportsTheFailureMessage()
        {
            string message;
            // The exception's own message is what the host passes back through the message out
            // parameter.
            Result result = TestHost.Run(new RenameLevel { End = () => throw new InvalidOperationException("broken") }, OneLevel(), out message);
            Assert.Equal(Result.Failed, result);
            Assert.Equal("broken", message);
        }

        [Fact]
        public void HYNoTranExternalCommand_OpensNoTransaction()
        {
            Result result;
            // Without a transaction the edit does not take: the name stays Level 1 and the command
            // reports Failed.
            Assert.Equal("Level 1", NameAfter(new RenameWithoutTransaction(), out result));
            Assert.Equal(Result.Failed, result);
        }

        [Fact]
        public void HYCommandAuto_CommitsOnSuccessAndRollsBackOtherwise()
        {
            Result result;
            Assert.Equal("Renamed", NameAfter(new AutoRename(), out result));
            // A Cancelled outcome rolls back here, as Failed does in the other base class.
            Assert.Equal("Level 1", NameAfter(new AutoRename { Outcome = Result.Cancelled }, out result));
            Assert.Equal(Result.Cancelled, result);
        }

        [Fact]
        public void IniHelper_ReadsWhatItWroteAndFallsBack()
        {
            // A new temp file per run; the finally block deletes it even when an assertion fails.
            string file = Path.GetTempFileName();
            try
            {
                IniHelper.WriteSetting("System", "WorkingLocation", "/tmp/work", file);
                IniHelper.WriteSetting("Product", "Type", 2, file);
                // Writing the same key twice replaces the value, so 3 is read back below.
                IniHelper.WriteSetting("Product", "Type", 3, file);
                // 1,5x does not parse as a double, so GetDoubleSetting falls back to its default
                // of 0.5.
                IniHelper.WriteSetting("Product", "Ratio", "1,5x", file);

                // Section and key are matched without regard to case.
                Assert.Equal("/tmp/work", IniHelper.GetSetting("system", "workinglocation", file));
                Assert.Equal(3, IniHelper.GetIntSetting("Product", "Type", file));
                // A missing key, or below a missing section, returns the default that was passed
                // in.
                Assert.Equal(7, IniHelper.GetIntSetting("Product", "Missing", file, 7));
                Assert.Equal(0.5, IniHelper.GetDoubleSetting("Product", "Ratio", file, 0.5));
                Assert.Equal("def", IniHelper.GetSetting("Nowhere", "Type", file, "def"));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void Product_KeepsTheSoftwareTypeWithinOneToThree()
        {
            // Product writes to this shared file, so its text is saved first and put back in
            // finally, or the file is deleted if it did not exist before.
            string file = Product.ConfigFileName;
            string saved = File.Exists(file) ? File.ReadAllText(file) : null;
            try
            {
                Product.SaveSoftWareType(2);
                Assert.Equal(2, Product.GetSoftWareType());
                // 9 is outside the range 1 to 3 and reads back as 1, as does a 0 written straight
                // to the file.
                Product.SaveSoftWareType(9);
                Assert.Equal(1, Product.GetSoftWareType());
                IniHelper.WriteSetting("Product", "Type", 0, file);
                Assert.Equal(1, Product.GetSoftWareType());
            }
            finally
            {
                if (saved == null) File.Delete(file); else File.WriteAllText(file, saved);
            }
        }

        [Fact]
        public void Licences_AreRefusedByTheLicenceLibrary()
        {
            // All three licence kinds use the same product id; each must fail GetLicense with a
            // non-zero ErrorCode and also fail CheckLicense.
            License[] licences = { new NetworkLicense { ProductId = 7064 }, new StandaloneLicense { ProductId = 7064 }, new TrialLicense(7064) };
            foreach (License licence in licences)
            {
                Assert.False(licence.GetLicense());
                Assert.NotEqual(0, licence.ErrorCode);
                Assert.False(licence.CheckLicense());
            }
        }
    }
}
