/*
 * Checks what each updater writes into the Rules File and what it leaves alone. The constructor
 * copies the shipped RulesFile.xml to a fresh temporary file, and Dispose deletes it. The helpers
 * reload that file from disk on every call, so each assertion sees what was saved rather than what
 * is in memory. The last test compares the shared log files before and after a call, which needs
 * the earlier tests not to be writing to them at the same time.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using Torlalor.INSITE.BRIMEZA.FIRSTRuleFileSettings;
using Torlalor.INSITE.MessageLogger;
using Xunit;

namespace Torlalor.INSITE.BRIMEZA.FIRSTRuleFileManager.Tests
{
    /// <summary>
    /// The jobs of the updaters, each on a temporary copy of the shipped Rules File. All tests are
    /// in one class, so that the ones that read the shared log files do not run at the same time.
    /// </summary>
    public sealed class RuleFileUpdaterTests : IDisposable
    {
        /// <summary>
        /// Pairs each section name with a factory for its updater, so tests can check every data
        /// type and compare sections by name.
        /// </summary>
        private static readonly (string Name, Func<RuleFileDataSource, IRuleFileDataTypeUpdater> Create)[] Updaters =
        {
            ("INSITE ARA Log File", source => new ARALogFileUpdater(source)),
            ("INSITE Activity Log File", source => new ActivityLogsUpdater(source)),
            ("INSITE CSV File", source => new CSVFileUpdater(source)),
            ("INSITE EFC Output File", source => new EFCOutputFileUpdater(source)),
            ("INSITE EFPA File", source => new EFPAFileUpdater(source)),
            ("INSITE Exported Image File", source => new EIFFileUpdater(source)),
            ("INSITE FATSCR Log File", source => new FATSCRLogFileUpdater(source)),
            ("INSITE JSON File", source => new JSONFileUpdater(source)),
            ("INSITE SPT2 Log File", source => new SPT2LogFileUpdater(source)),
            ("INSITE Work Order", source => new WorkOrderImagesUpdater(source)),
        };

        /// <summary>
        /// GetTempFileName creates an empty file, which the constructor overwrites; xUnit builds a
        /// new instance for each test, so each test gets its own copy.
        /// </summary>
        private readonly string _rulesFilePath = Path.GetTempFileName();

        public RuleFileUpdaterTests()
        {
            File.Copy(Path.Combine(AppContext.BaseDirectory, "RulesFile.xml"), this._rulesFilePath, true);
        }

        public void Dispose()
        {
            File.Delete(this._rulesFilePath);
        }

        private XmlElement Section(string name)
        {
            XmlDocument rulesFile = new XmlDocument();
            rulesFile.Load(this._rulesFilePath);
            // SingleOrDefault returns null when no section has the name and throws when two do.
            return rulesFile.DocumentElement.ChildNodes.Cast<XmlElement>().SingleOrDefault(dataType => dataType.GetAttribute("Name") == name);
        }

        private string[] Paths(string name)
        {
            return this.Section(name).SelectNodes("Path").Cast<XmlNode>().Select(path => path.InnerText).ToArray();
        }

        /// <summary>
        /// Lists the registered names whose sections hold at least one Path, to show that an action
        /// touched only the one section meant.
        /// </summary>
        private string[] SectionsWithPaths()
        {
            return Updaters.Select(updater => updater.Name).Where(name => this.Paths(name).Length > 0).ToArray();
        }

        [Fact]
        public void EnableUploadFollowsTheFlagOnlyWhereTheTypeAllowsIt()
        {
            RuleFileDataSource source = new RuleFileDataSource(this._rulesFilePath);
            // Only these four types take the flag as given. The rest stay "true" whatever the
            // flag, except Work Order, which is always "false". With flag false, CSV expects true
            // && (false || !true) = false, and ARA expects true && (false || true) = true.
            string[] followTheFlag = { "INSITE Activity Log File", "INSITE CSV File", "INSITE EFPA File", "INSITE JSON File" };
            // Runs false and then true, so each section is checked after being set in both
            // directions.
            foreach (bool flag in new[] { false, true })
            {
                foreach (var updater in Updaters)
                {
                    updater.Create(source).EnableUpload(flag);
                    bool expected = updater.Name != "INSITE Work Order" && (flag || !followTheFlag.Contains(updater.Name));
                    // Prefixing the name makes a failing assertion show which section was wrong.
                    Assert.Equal(updater.Name + ": " + expected.ToString().ToLowerInvariant(), updater.Name + ": " + this.Section(updater.Name).GetAttribute("Enabled"));
                }
            }
        }

        [Fact]
        public void AddPathsAppendsAnArrayOrOneStringToItsSectionOnly()
        {
            IRuleFileDataTypeUpdater updater = new EFPAFileUpdater(new RuleFileDataSource(this._rulesFilePath));
            // Covers the three accepted shapes: a string[], a single string, and an object[] as a
            // COM caller would pass.
            updater.AddPaths(new[] { @"C:\a.log", @"C:\b.log" });
            updater.AddPaths(@"C:\c.log");
            updater.AddPaths(new object[] { @"C:\d.log" });

            Assert.Equal(new[] { @"C:\a.log", @"C:\b.log", @"C:\c.log", @"C:\d.log" }, this.Paths("INSITE EFPA File"));
            // This also relies on the shipped file holding no Path elements in any section.
            Assert.Equal(new[] { "INSITE EFPA File" }, this.SectionsWithPaths());
        }

        [Fact]
        public void AddCSVPathsAddsTheListOnlyThroughTheCSVUpdater()
        {
            RuleFileDataSource source = new RuleFileDataSource(this._rulesFilePath);
            // The raw text is compared, so any change to the file, even in formatting, makes the
            // test fail.
            string before = File.ReadAllText(this._rulesFilePath);
            foreach (var updater in Updaters.Where(updater => updater.Name != "INSITE CSV File"))
            {
                updater.Create(source).AddCSVPaths("a,b");
            }
            Assert.Equal(before, File.ReadAllText(this._rulesFilePath));

            // Split trims the entries and drops the empty ones, so " c, d,, " yields "c" and "d".
            new CSVFileUpdater(source).AddCSVPaths(" c, d,, ");
            Assert.Equal(new[] { "c", "d" }, this.Paths("INSITE CSV File"));
            Assert.Equal(new[] { "INSITE CSV File" }, this.SectionsWithPaths());
        }

        [Fact]
        public void ClearPathsEmptiesItsSectionOnly()
        {
            RuleFileDataSource source = new RuleFileDataSource(this._rulesFilePath);
            IRuleFileDataTypeUpdater json = new JSONFileUpdater(source);
            IRuleFileDataTypeUpdater spt2 = new SPT2LogFileUpdater(source);
            json.AddPaths(new[] { "a", "b" });
            // The SPT2 path shows that clearing JSON does not reach other sections.
            spt2.AddPaths("c");

            json.ClearPaths();

            Assert.Empty(this.Paths("INSITE JSON File"));
            Assert.Equal(new[] { "c" }, this.Paths("INSITE SPT2 Log File"));
        }

        [Fact]
        public void SetToolInstanceWritesItsSectionOnly()
        {
            new FATSCRLogFileUpdater(new RuleFileDataSource(this._rulesFilePath)).SetToolInstance("T1");

            foreach (var updater in Updaters)
            {
                // GetAttribute returns "" when the attribute is missing, so every other section
                // must lack ToolInstance or leave it empty.
                Assert.Equal(updater.Name == "INSITE FATSCR Log File" ? "T1" : "", this.Section(updater.Name).GetAttribute("ToolInstance"));
            }
        }

        [Fact]
        public void AllRuleFileDataTypeUpdaterAppliesEachActionToEveryRegisteredType()
        {
            RuleFileDataSource source = new RuleFileDataSource(this._rulesFilePath);
            AllRuleFileDataTypeUpdater all = new AllRuleFileDataTypeUpdater();
            foreach (var updater in Updaters)
            {
                all.AddDataType(updater.Create(source));
            }
            // The path added before ClearPaths shows that clearing removes earlier entries.
            all.AddPaths("old");

            all.ClearPaths();
            all.EnableUpload(true);
            all.SetToolInstance("T1");
            all.AddPaths(new[] { "a", "b" });
            all.AddCSVPaths("x.csv,y.csv");

            foreach (var updater in Updaters)
            {
                XmlElement section = this.Section(updater.Name);
                // Work Order stays "false" even after EnableUpload(true), and only the CSV section
                // gets the AddCSVPaths entries.
                Assert.Equal(updater.Name == "INSITE Work Order" ? "false" : "true", section.GetAttribute("Enabled"));
                Assert.Equal("T1", section.GetAttribute("ToolInstance"));
                Assert.Equal(updater.Name == "INSITE CSV File" ? new[] { "a", "b", "x.csv", "y.csv" } : new[] { "a", "b" }, this.Paths(updater.Name));
            }
        }

        [Fact]
        public void AllRuleFileDataTypeUpdaterStopsAtTheFirstUpdaterThatThrows()
        {
            // A copy without the CSV section makes the middle updater's data source throw
            // InvalidOperationException from GetDataType.
            string noCsvPath = this._rulesFilePath + ".nocsv";
            XmlDocument noCsv = new XmlDocument();
            noCsv.Load(this._rulesFilePath);
            noCsv.DocumentElement.RemoveChild(noCsv.SelectSingleNode("//DataType[@Name='INSITE CSV File']"));
            noCsv.Save(noCsvPath);
            RuleFileDataSource source = new RuleFileDataSource(this._rulesFilePath);
            AllRuleFileDataTypeUpdater all = new AllRuleFileDataTypeUpdater();
            all.AddDataType(new ARALogFileUpdater(source));
            all.AddDataType(new CSVFileUpdater(new RuleFileDataSource(noCsvPath)));
            all.AddDataType(new EFCOutputFileUpdater(source));

            Assert.Throws<InvalidOperationException>(() => all.SetToolInstance("T1"));

            // ARA, registered before the failing updater, was written; EFC, registered after it,
            // was not.
            Assert.Equal("T1", this.Section("INSITE ARA Log File").GetAttribute("ToolInstance"));
            Assert.Equal("", this.Section("INSITE EFC Output File").GetAttribute("ToolInstance"));
            File.Delete(noCsvPath);
        }

        [Fact]
        public void UpdaterOverAFileWithoutItsSectionLogsAndThrows()
        {
            // The root holds no DataType section at all.
            File.WriteAllText(this._rulesFilePath, "<RulesFile />");
            // The log files are shared and only appended to, so the current text is recorded and
            // just the new tail is searched.
            string unmanaged = ReadLog(LogCategory.UNMANAGED);
            string managed = ReadLog(LogCategory.MANAGED);

            CSVFileUpdater updater = new CSVFileUpdater(new RuleFileDataSource(this._rulesFilePath));
            // Building the updater over this file already writes the UNMANAGED entry.
            Assert.Contains("Requested data type not found in Rules File.", ReadLog(LogCategory.UNMANAGED).Substring(unmanaged.Length));

            Assert.Throws<InvalidOperationException>(() => updater.EnableUpload(true));
            // The code appears between spaces because Write formats an entry as time, code and
            // text.
            Assert.Contains(" 45000 ", ReadLog(LogCategory.MANAGED).Substring(managed.Length));
            managed = ReadLog(LogCategory.MANAGED);
            Assert.Throws<InvalidOperationException>(() => updater.SetToolInstance("T1"));
            Assert.Contains(" 45001 ", ReadLog(LogCategory.MANAGED).Substring(managed.Length));
        }

        private static string ReadLog(LogCategory logCategory)
        {
            string path = Path.Combine(AppContext.BaseDirectory, "FIRSTRuleFileManager." + logCategory + ".log");
            // OpenOrCreate makes a log with no entries read as "" instead of throwing.
            // FileShare.ReadWrite lets the file be read while the logger's writer still holds it
            // open.
            using (StreamReader log = new StreamReader(new FileStream(path, FileMode.OpenOrCreate, FileAccess.Read, FileShare.ReadWrite)))
            {
                return log.ReadToEnd();
            }
        }
    }
}
