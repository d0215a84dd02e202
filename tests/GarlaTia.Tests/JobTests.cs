/*
 * Runs the program's breadcrumb conversions end to end against real files and the current user's
 * registry, checking the exported CSV, GPX and split files line by line. Each test first stores
 * the program's defaults through Set, which remembers every registry value as it was before the
 * test touched it, and Dispose writes those values back and deletes the temp folder. Breadcrumbs
 * turns CSV rows into a breadcrumb file with the program's own import, so the export tests depend
 * on that import working. The autorun tests invoke the program's entry point directly with the
 * keyword and file name.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Xml.Serialization;
using MelriLix.Generics;
using Microsoft.Win32;
using Xunit;

// The tests share the registry values under HKCU\Software\WAD\MelriLix, so they run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MelriLix.GarlaTia.Tests
{
    /// <summary>
    /// Each test gets a fresh temp folder and the program's default settings; the registry values
    /// it finds are put back afterwards.
    /// </summary>
    public class JobTests : IDisposable
    {
        /// <summary>
        /// Registry key under HKEY_CURRENT_USER that holds the settings named in Settings.
        /// </summary>
        private const string GarlaTiaKey = @"Software\WAD\MelriLix\GarlaTia";
        /// <summary>
        /// Column header the import expects and the CSV export writes back; the exports are
        /// compared against it line for line.
        /// </summary>
        private const string Header = "time               ,lat     ,lon      ,altf,vkt,tck,mvar,sep ,ehpe,evpe,espe,fix";
        /// <summary>
        /// Namespace of the standard GPX elements read by PointsPerSegment and the GPX tests.
        /// </summary>
        private static readonly XNamespace G = "http://www.topografix.com/GPX/1/1";
        private static readonly XNamespace M = "http://www.melrilix.com/gpx";
        /// <summary>
        /// SetSettings depends on this order: index i of its arguments is stored under Settings[i].
        /// </summary>
        private static readonly string[] Settings =
        {
            "RecentBreadcrumb", "RecentCsv", "DropNoneFixBreadcrumbs", "PbcSplitFlights", "PbcSplitFlightsMinutes",
            "CsvSplitFlights", "CsvSplitFlightsMinutes",
        };

        // Two fixed points, two without a fix (codes 1 and 0), then a fixed point after a 27-minute gap.
        private static readonly string[] Rows =
        {
            "2020.03.01 14:00:00,48.10000,011.50000,1000,090,180,0002,0150,1.10,1.20,1.30,3",
            "2020.03.01 14:01:00,48.20000,011.60000,2000,095,181,0002,0150,1.10,1.20,1.30,3",
            "2020.03.01 14:02:00,48.30000,011.70000,0000,000,000,0000,0000,0.00,0.00,0.00,1",
            "2020.03.01 14:03:00,48.30000,011.70000,0000,000,000,0000,0000,0.00,0.00,0.00,0",
            "2020.03.01 14:30:00,48.40000,011.80000,3000,099,182,0002,0150,1.10,1.20,1.30,2",
        };

        /// <summary>
        /// A random folder name under the temp path, so tests never share files; xUnit builds a new
        /// instance for each test.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        /// <summary>
        /// Key name, value name and the value found before the first change, or null if there was
        /// none; Dispose stores each one back.
        /// </summary>
        private readonly List<Tuple<string, string, object>> found = new List<Tuple<string, string, object>>();

        public JobTests()
        {
            Directory.CreateDirectory(dir);
            // Defaults: no recent files, dropping and both splits off, and 10 split minutes for
            // breadcrumbs and for CSV.
            SetSettings("", "", false, false, 10m, false, 10m);
        }

        public void Dispose()
        {
            // Storing a remembered null deletes the value again, so a value the test created does
            // not outlive it.
            foreach (Tuple<string, string, object> value in found)
                Store(value.Item1, value.Item2, value.Item3);
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Stores a value as the program does, remembering the one found first.
        /// </summary>
        private void Set(string keyName, string valueName, object value)
        {
            // Only the first change to a key/value pair records the old value; a later Set in the
            // same test must not overwrite it with the test's own value.
            if (!found.Any(f => f.Item1 == keyName && f.Item2 == valueName))
                found.Add(Tuple.Create(keyName, valueName, Registry.GetValue(@"HKEY_CURRENT_USER\" + keyName, valueName, null)));
            Store(keyName, valueName, value);
        }

        /// <summary>
        /// Stores a value; null deletes it.
        /// </summary>
        private static void Store(string keyName, string valueName, object value)
        {
            // CreateSubKey opens the key or creates it if missing; DeleteValue with false does not
            // throw when the value is absent.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(keyName))
            {
                if (value == null)
                    key.DeleteValue(valueName, false);
                else
                    key.SetValue(valueName, value);
            }
        }

        /// <summary>
        /// Stores the GarlaTia settings in the order of Settings.
        /// </summary>
        private void SetSettings(params object[] values)
        {
            // values needs at least Settings.Length entries, or the indexer throws.
            for (int i = 0; i < Settings.Length; i++)
                Set(GarlaTiaKey, Settings[i], values[i]);
        }

        private static void WriteCsv(string csv, IEnumerable<string> rows)
        {
            // Rows end in "\n" with a trailing newline; File.ReadAllLines gives back no empty last
            // line for it.
            File.WriteAllText(csv, Header + "\n" + string.Join("\n", rows) + "\n");
        }

        /// <summary>
        /// Imports the rows with the program's own Csv2Breadcrumbs and returns the breadcrumb file,
        /// named "flight" without an extension so that its exports don't meet the imported CSV.
        /// </summary>
        private string Breadcrumbs(params string[] rows)
        {
            // Csv2Breadcrumbs writes import.pbc beside the CSV, which the Move below picks up by
            // changing the extension.
            string csv = Path.Combine(dir, "import.csv");
            WriteCsv(csv, rows);
            using (MainForm form = new MainForm())
                Assert.True(form.Csv2Breadcrumbs(csv));
            string fileName = Path.Combine(dir, "flight");
            // File.Move throws if "flight" already exists, so each test builds its breadcrumb file
            // only once.
            File.Move(Path.ChangeExtension(csv, ".pbc"), fileName);
            return fileName;
        }

        private static T Find<T>(Form form, string name) where T : Control
        {
            // Single throws unless exactly one control with that name exists anywhere in the
            // form's control tree.
            return (T)form.Controls.Find(name, true).Single();
        }

        private static void Run(params string[] args)
        {
            // Passes args as the single argument of the entry point, the way the command line
            // would.
            typeof(MainForm).Assembly.EntryPoint.Invoke(null, new object[] { args });
        }

        /// <summary>
        /// Checks that the GPX track is named after the file, and gives the points in each segment.
        /// </summary>
        private static IEnumerable<int> PointsPerSegment(string fileName)
        {
            // The GPX export is expected at the breadcrumb file name plus ".gpx".
            XElement trk = XDocument.Load(fileName + ".gpx").Root.Element(G + "trk");
            Assert.Equal("flight", (string)trk.Element(G + "name"));
            return trk.Elements(G + "trkseg").Select(s => s.Elements(G + "trkpt").Count());
        }

        // Jobs 1 and 2: the window shows the saved settings, and each change is read back by the next one.
        [Fact]
        public void MainFormRestoresTheSettingsThatItsControlsSave()
        {
            string[] texts = { "tbFileNamePbc", "tbFileNameCsv" };
            string[] checks = { "cbDropNoneFixPbc", "cbSplitFlightsPbc", "cbSplitFlightsCsv" };
            string[] minutes = { "nudSplitMinutesPbc", "nudSplitMinutesCsv" };
            // Values that differ from the constructor's defaults, so the first form shows they
            // were read, not just left at their defaults.
            SetSettings("flight", "flight.csv", true, true, 25m, true, 35m);
            using (MainForm form = new MainForm())
            {
                Assert.Equal(new[] { "flight", "flight.csv" }, texts.Select(n => Find<TextBox>(form, n).Text));
                Assert.All(checks, n => Assert.True(Find<CheckBox>(form, n).Checked));
                Assert.Equal(new[] { 25m, 35m }, minutes.Select(n => Find<NumericUpDown>(form, n).Value));
                // Each text box gets its own control name as text, which the second form checks.
                foreach (string n in texts)
                    Find<TextBox>(form, n).Text = n;
                foreach (string n in checks)
                    Find<CheckBox>(form, n).Checked = false;
                foreach (string n in minutes)
                    Find<NumericUpDown>(form, n).Value = 5;
            }
            // A new form must show the changes made in the first one, so they were stored by the
            // time the first form was disposed.
            using (MainForm form = new MainForm())
            {
                Assert.Equal(texts, texts.Select(n => Find<TextBox>(form, n).Text));
                Assert.All(checks, n => Assert.False(Find<CheckBox>(form, n).Checked));
                Assert.All(minutes, n => Assert.Equal(5m, Find<NumericUpDown>(form, n).Value));
            }
        }

        // Jobs 3 and 5: a CSV imported into a breadcrumb file exports back to the same rows.
        [Fact]
        public void ExportCsvWritesTheHeaderAndEveryImportedRow()
        {
            string fileName = Breadcrumbs(Rows);
            using (MainForm form = new MainForm())
                Assert.True(form.ReadBreadcrumbs2Csv(fileName));
            // With dropping and splitting off, all five rows come back, in order and unchanged.
            Assert.Equal(new[] { Header }.Concat(Rows), File.ReadAllLines(fileName + ".csv"));
        }

        [Fact]
        public void ExportCsvDropsFixCodesZeroAndOneWhenChecked()
        {
            Set(GarlaTiaKey, "DropNoneFixBreadcrumbs", true);
            string fileName = Breadcrumbs(Rows);
            using (MainForm form = new MainForm())
                form.ReadBreadcrumbs2Csv(fileName);
            // Rows[2] and Rows[3] carry fix codes 1 and 0 and are left out.
            Assert.Equal(new[] { Header, Rows[0], Rows[1], Rows[4] }, File.ReadAllLines(fileName + ".csv"));
        }

        [Fact]
        public void ExportCsvStartsAFileAfterAGapOfMoreThanTheWholeMinutes()
        {
            Set(GarlaTiaKey, "PbcSplitFlights", true);
            // 10 minutes 59 seconds after the first point: cut to 10 minutes, which does not split.
            string late = "2020.03.01 14:10:59,48.20000,011.60000,2000,095,181,0002,0150,1.10,1.20,1.30,3";
            string fileName = Breadcrumbs(Rows[0], late, Rows[4]);
            using (MainForm form = new MainForm())
                form.ReadBreadcrumbs2Csv(fileName);
            Assert.Equal(new[] { Header, Rows[0], late }, File.ReadAllLines(fileName + ".csv"));
            // The split file is named after the first record after the gap, 2020-03-01 14:30:00,
            // and holds no header.
            Assert.Equal(new[] { Rows[4] }, File.ReadAllLines(fileName + "_20200301T143000.csv"));
        }

        [Fact]
        public void ExportsKeepTheRecordsBeforeACutOffRecord()
        {
            string fileName = Breadcrumbs(Rows[0], Rows[1]);
            // Appends ten bytes after the two whole records, which the exports must ignore.
            using (FileStream stream = new FileStream(fileName, FileMode.Append))
                stream.Write(new byte[] { (byte)'B', (byte)'R', (byte)'C', 0, 1, 0, 0, 0, 1, 2 }, 0, 10);
            using (MainForm form = new MainForm())
            {
                Assert.True(form.ReadBreadcrumbs2Csv(fileName));
                form.ReadBreadcrumbs2Gpx(fileName);
            }
            Assert.Equal(new[] { Header, Rows[0], Rows[1] }, File.ReadAllLines(fileName + ".csv"));
            // One track segment holding only the two whole records.
            Assert.Equal(new[] { 2 }, PointsPerSegment(fileName));
        }

        // Job 5: with "split flights" the records after the gap go to <name>_yyyyMMddTHHmmss.brc.
        [Fact]
        public void ImportCsvStartsABrcFileAfterAGap()
        {
            // With the default 10 minutes, the 27-minute gap between Rows[3] and Rows[4] starts a
            // new file.
            Set(GarlaTiaKey, "CsvSplitFlights", true);
            string csv = Path.Combine(dir, "flight.csv");
            WriteCsv(csv, Rows);
            string split = Path.Combine(dir, "flight_20200301T143000.brc");
            using (MainForm form = new MainForm())
            {
                Assert.True(form.Csv2Breadcrumbs(csv));
                Assert.True(form.ReadBreadcrumbs2Csv(split));
            }
            // Four records of 64 bytes each, Rows[0] to Rows[3]; Rows[4] went to the split file
            // instead.
            Assert.Equal(4 * 64, new FileInfo(Path.Combine(dir, "flight.pbc")).Length);
            Assert.Equal(new[] { Header, Rows[4] }, File.ReadAllLines(Path.ChangeExtension(split, ".csv")));
        }

        // Job 4: the track is named after the file converted, not the one the window last held.
        [Fact]
        public void ExportGpxWritesMetersAndExtensionsAndSegmentsOnALostFix()
        {
            // A different recent file, so a track named "flight" shows the name comes from the
            // converted file.
            Set(GarlaTiaKey, "RecentBreadcrumb", Path.Combine(dir, "other"));
            string fileName = Breadcrumbs(Rows);
            using (MainForm form = new MainForm())
                form.ReadBreadcrumbs2Gpx(fileName);
            // Rows[0] and Rows[1] have a fix; the lost fix at Rows[2] starts a second segment of
            // Rows[2], Rows[3] and Rows[4].
            Assert.Equal(new[] { 2, 3 }, PointsPerSegment(fileName));
            XElement first = XDocument.Load(fileName + ".gpx").Descendants(G + "trkpt").First();
            // altf 1000 feet times 0.3048 gives 304.8 meters.
            Assert.Equal(304.8, (double)first.Element(G + "ele"), 3);
            // sep 0150 is 150 feet, times 0.3048 gives 45.72 meters.
            Assert.Equal(45.72, (double)first.Element(G + "geoidheight"), 3);
            // Speed and course come out as plain numbers, "090" as "90" and "180" as "180".
            Assert.Equal("90", (string)first.Element(G + "extensions").Element(M + "speed"));
            Assert.Equal("180", (string)first.Element(G + "extensions").Element(M + "course"));
        }

        // Job 4's GPX classes: number comes before type as GPX 1.1 orders them, and the dot
        // decimals read back on a machine whose culture writes a comma.
        [Fact]
        public void GpxWritesNumberBeforeTypeAndReadsDotDecimalsInAnyCulture()
        {
            GPX gpx = new GPX();
            // Values with fractions, so reading "2.5" with a comma culture would not give these
            // numbers back.
            WayPoint point = new WayPoint { fMagvar = 2.5f };
            point.extensions.fSpeed = 90.5f;
            gpx.routes.Add(new Route { sName = "r", sType = "t", nNumber = 7, routePoints = { point } });
            gpx.tracks.Add(new Track { sName = "t", sType = "t", nNumber = 8, trackSegments = { new TrackSegment() } });
            string fileName = Path.Combine(dir, "order.gpx");
            gpx.Serialize(fileName);
            XElement root = XDocument.Load(fileName).Root;
            // Element names in document order, checked for a route and for a track.
            Assert.Equal(new[] { "name", "number", "type", "rtept" }, root.Element(G + "rte").Elements().Select(e => e.Name.LocalName));
            Assert.Equal(new[] { "name", "number", "type", "trkseg" }, root.Element(G + "trk").Elements().Select(e => e.Name.LocalName));

            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // German culture writes the decimal separator as a comma.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                using (StreamReader reader = new StreamReader(fileName))
                    point = ((GPX)new XmlSerializer(typeof(GPX)).Deserialize(reader)).routes[0].routePoints[0];
            }
            finally
            {
                // Restored in finally so a failed read does not leave the thread's culture changed
                // for later tests.
                Thread.CurrentThread.CurrentCulture = culture;
            }
            Assert.Equal(new[] { 2.5f, 90.5f }, new[] { point.fMagvar, point.extensions.fSpeed });
        }

        // Job 6, with no saved RecentBreadcrumb.
        [Theory]
        [InlineData("AUTORUNGPX")]
        [InlineData("AUTORUN")]
        public void AutorunGpxConvertsTheFileGivenAndDropsNoFixPoints(string keyword)
        {
            Set(GarlaTiaKey, "DropNoneFixBreadcrumbs", true);
            string fileName = Breadcrumbs(Rows);
            Run(keyword, fileName);
            // Dropping Rows[2] and Rows[3] leaves Rows[0] and Rows[1] in one segment and Rows[4]
            // in another.
            Assert.Equal(new[] { 2, 1 }, PointsPerSegment(fileName));
        }

        // Job 7.
        [Fact]
        public void AutorunVsvWritesTheCsv()
        {
            string fileName = Breadcrumbs(Rows);
            Run("AUTORUNVSV", fileName);
            // No dropping by default, so all five rows are written.
            Assert.Equal(new[] { Header }.Concat(Rows), File.ReadAllLines(fileName + ".csv"));
        }

        // Job 8.
        [Fact]
        public void MivivoRegistryFallsBackToDefaultsAndFollowsTheStorageRoot()
        {
            MivivoRegistry registry = new MivivoRegistry();
            // With both values deleted, ExepathRoot must fall back to its default path.
            Set(@"Software\MelriLix", "MelriLixUserStorageRoot", null);
            Set(@"Software\WAD\MelriLix\Settings", "DatapathRoot", null);
            Assert.Equal(@"C:\Program Files\MelriLix\", registry.ExepathRoot);
            // The stored value has doubled backslashes; ExepathRoot is expected to read it back
            // with single ones.
            Set(@"Software\WAD\MelriLix\Settings", "DatapathRoot", @"D:\\Data\\");
            Assert.Equal(@"D:\Data\", registry.ExepathRoot);

            Set(@"Software\WADMEMSTICK\MelriLix\GarlaTia", "RecentBreadcrumb", "stick");
            // With a storage root set, GetRegistryKey must open the key under
            // Software\WADMEMSTICK, where "stick" was stored.
            Set(@"Software\MelriLix", "MelriLixUserStorageRoot", @"E:\MelriLixOnU3");
            using (RegistryKey key = registry.GetRegistryKey(@"\GarlaTia"))
                Assert.Equal("stick", key.GetValue("RecentBreadcrumb"));
        }
    }
}
