/*
 * Converts binary breadcrumb files of 64-byte records into CSV or GPX, and CSV back into the
 * binary format, from a WinForms window. The file name boxes, checkboxes and minute counters are
 * saved to a registry subkey whenever they change, and the constructor restores them. Each button
 * handler shows a progress bar and calls one conversion method. All three conversion methods read
 * or write records through the nested Breadcrumb class. The GPX path maps each record to a
 * WayPoint through ReadBreadcrumb and GetGpxFixType. The optional split settings start a new
 * output file whenever the time between two records is larger than the chosen number of minutes.
 */
using System;
using Microsoft.Win32;
using System.Data;
using System.Windows.Forms;
using System.IO;
using MelriLix.Generics;
using System.Globalization;

namespace MelriLix.GarlaTia
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Each access asks mivivoRegistry for the GarlaTia subkey again, and every settings read
        /// and write in this form goes through it, so no key object is cached here.
        /// </summary>
        private RegistryKey garlaTiaRegistryKey
        {
            get
            {
                return mivivoRegistry.GetRegistryKey(@"\GarlaTia");
            }
        }

        /// <summary>
        /// Created when the field initializer runs, so it exists before the constructor body first
        /// reads garlaTiaRegistryKey.
        /// </summary>
        private MivivoRegistry mivivoRegistry = new MivivoRegistry();

        public MainForm()
        {
            InitializeComponent();

            // GetValue returns the given default when a name is missing, so a first run gets empty
            // paths, unchecked boxes and 10 minutes. Each assignment below fires its Changed
            // handler, which writes the value straight back to the registry.
            object recentBreadcrumb = garlaTiaRegistryKey.GetValue("RecentBreadcrumb", "");
            if (recentBreadcrumb != null)
                this.tbFileNamePbc.Text = recentBreadcrumb.ToString();

            object recentCsv = garlaTiaRegistryKey.GetValue("RecentCsv", "");
            if (recentCsv != null)
                this.tbFileNameCsv.Text = recentCsv.ToString();

            // SetValue stores bool and decimal values as strings, such as "True" or "10", and
            // Convert.ToBoolean and Convert.ToDecimal parse those strings back.
            object dropNoFix = garlaTiaRegistryKey.GetValue("DropNoneFixBreadcrumbs", false);
            if (dropNoFix != null)
                this.cbDropNoneFixPbc.Checked = Convert.ToBoolean(dropNoFix);

            object splitFlightPbc = garlaTiaRegistryKey.GetValue("PbcSplitFlights", false);
            if (splitFlightPbc != null)
                this.cbSplitFlightsPbc.Checked = Convert.ToBoolean(splitFlightPbc);

            object splitFlightMinutesPbc = garlaTiaRegistryKey.GetValue("PbcSplitFlightsMinutes", 10);
            // The value must lie within the designer range of 0 to 1440, because
            // NumericUpDown.Value rejects anything outside Minimum and Maximum.
            if (splitFlightMinutesPbc != null)
                this.nudSplitMinutesPbc.Value = Convert.ToDecimal(splitFlightMinutesPbc);

            object splitFlightCsv = garlaTiaRegistryKey.GetValue("CsvSplitFlights", false);
            if (splitFlightCsv != null)
                this.cbSplitFlightsCsv.Checked = Convert.ToBoolean(splitFlightCsv);

            object splitFlightMinutesCsv = garlaTiaRegistryKey.GetValue("CsvSplitFlightsMinutes", 10);
            if (splitFlightMinutesCsv != null)
                this.nudSplitMinutesCsv.Value = Convert.ToDecimal(splitFlightMinutesCsv);
        }

        private void btFileSelectPbc_Click(object sender, EventArgs e)
        {
            string initialFilePbc = "";
            // The default folder is used only while the text box is empty. Otherwise the dialog
            // opens on the folder and name of the current entry.
            string initialDirPbc = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\MelriLix\Breadcrumbs\";

            if (this.tbFileNamePbc.Text != "")
            {
                initialFilePbc = Path.GetFileName(this.tbFileNamePbc.Text);
                initialDirPbc = Path.GetDirectoryName(this.tbFileNamePbc.Text);
            }

            openFileDialog1.FileName = initialFilePbc;
            openFileDialog1.InitialDirectory = initialDirPbc;
            // In the first filter, the pattern "*." matches names that have no extension.
            openFileDialog1.Filter = "MelriLix breadcrumb files (*.)|*.|All files (*.*)|*.*";
            openFileDialog1.Title = "Select MelriLix breadcrumb file";
            if (DialogResult.OK == openFileDialog1.ShowDialog(this))
            {
                this.tbFileNamePbc.Text = openFileDialog1.FileName;
                // Setting the text above already stores this value through
                // tbFileNamePbc_TextChanged, so the registry gets the same path twice.
                garlaTiaRegistryKey.SetValue("RecentBreadcrumb", openFileDialog1.FileName);
            }
        }

        private void btFileSelectCsv_Click(object sender, EventArgs e)
        {
            string initialFileCsv = "";
            // Same default folder as the breadcrumb picker, so both pickers start in one place
            // until a file is chosen.
            string initialDirCsv = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\MelriLix\Breadcrumbs\";

            if (this.tbFileNameCsv.Text != "")
            {
                initialFileCsv = Path.GetFileName(tbFileNameCsv.Text);
                initialDirCsv = Path.GetDirectoryName(tbFileNameCsv.Text);
            }

            openFileDialog1.FileName = initialFileCsv;
            openFileDialog1.InitialDirectory = initialDirCsv;
            openFileDialog1.Filter = "CSV files (*.csv)|*.csv|All files (*.*)|*.*";
            openFileDialog1.Title = "Select CSV file";
            if (DialogResult.OK == openFileDialog1.ShowDialog(this))
            {
                this.tbFileNameCsv.Text = openFileDialog1.FileName;
                garlaTiaRegistryKey.SetValue("RecentCsv", openFileDialog1.FileName);
            }
        }

        /// <summary>
        /// Also read live by both export methods while they run, so a change takes effect on the
        /// next conversion.
        /// </summary>
        private void cbDropNoneFixPbc_CheckedChanged(object sender, EventArgs e)
        {
            garlaTiaRegistryKey.SetValue("DropNoneFixBreadcrumbs", cbDropNoneFixPbc.Checked);
        }

        /// <summary>
        /// Writes the GPX next to the input, with the same name and a .gpx extension, as a single
        /// track. A missing input file does nothing and throws nothing.
        /// </summary>
        public void ReadBreadcrumbs2Gpx(string fileName)
        {
            if (File.Exists(fileName))
            {
                var fileInfo = new FileInfo(fileName);
                long fileSize = fileInfo.Length;
                // Each record is 64 bytes: 8 bytes of header, ten 4-byte floats and eight 2-byte
                // fields. A 6400-byte file therefore gives a maximum of 100 steps, one per record.
                this.progressBarPbc.Maximum = (int)fileSize / 64;

                BinaryReader br = new BinaryReader(File.Open(fileName, FileMode.Open));
                GPX gpx = new GPX();
                try
                {
                    Track track = new Track();
                    // The track is named after the converted file.
                    track.sName = Path.GetFileNameWithoutExtension(fileName);
                    track.sComment = "MelriLix Breadcrumbs";
                    track.sSource = "GarlaTia";
                    gpx.tracks.Add(track);
                    track.trackSegments.Add(new TrackSegment());

                    // start is true while the current segment has had a point with a fix. A no-fix
                    // point that follows fixed points closes that segment, so the fixes F F N F
                    // become two segments, [F F] and [N F].
                    bool start = false;
                    while (true)
                    {
                        WayPoint wayPoint = ReadBreadcrumb(br);
                        if (wayPoint == null)
                        {
                            // The GPX is written when a record cannot be read cleanly. A record cut
                            // off after its header throws EndOfStreamException instead, and the
                            // catch below writes the points read before it.
                            gpx.Serialize(Path.ChangeExtension(fileName, ".gpx"));
                            break;
                        }    

                        // GetGpxFixType returns null for fix codes above 5, and null is not
                        // "none", so those points take the fixed branch.
                        if (wayPoint.sFixType == "none")
                        {
                            if (start)
                            {
                                start = false;
                                track.trackSegments.Add(new TrackSegment());
                            }

                            // Even when no-fix points are dropped, the segment break above still
                            // happens, so gaps in the fix still split the track.
                            if (!cbDropNoneFixPbc.Checked)
                            {
                                track.trackSegments[track.trackSegments.Count - 1].trackPoints.Add(wayPoint);
                            }
                        }
                        else
                        {
                            start = true;
                            track.trackSegments[track.trackSegments.Count - 1].trackPoints.Add(wayPoint);
                        }

                        this.progressBarPbc.Increment(1);
                    }
                }
                catch (EndOfStreamException)
                {
                    gpx.Serialize(Path.ChangeExtension(fileName, ".gpx"));
                }
                finally
                {
                    br.Close();
                }
            }
        }

        /// <summary>
        /// Holds one binary record. Write and Read use the same field order: a 4-byte magic,
        /// version, reserved word, ten floats, fix type, six date and time parts and a reserved
        /// word.
        /// </summary>
        private class Breadcrumb
        {
            public float fLat;
            public float fLon;
            public float fAltitude;
            public float fSpeed;
            public float fCourse;
            public float fMagvar;
            public float fSeparation;
            public float fEHPE;
            public float fEVPE;
            public float fESPE;
            public int iFixType;
            public int iYear;
            public int iMonth;
            public int iDay;
            public int iHour;
            public int iMinute;
            public int iSecond;

            /// <summary>
            /// Invalid parts, such as a month of 0, make the DateTime constructor throw, and the
            /// getter then returns DateTime.MinValue instead. The setter keeps only whole seconds.
            /// </summary>
            public DateTime dtTimestamp
            {
                get
                {
                    try
                    {
                        return new DateTime(iYear, iMonth, iDay, iHour, iMinute, iSecond);
                    }
                    catch (Exception)
                    {
                        return DateTime.MinValue;
                    }
                }

                set
                {
                    iYear = value.Year;
                    iMonth = value.Month;
                    iDay = value.Day;
                    iHour = value.Hour;
                    iMinute = value.Minute;
                    iSecond = value.Second;
                }
            }

            public bool Write(BinaryWriter bw)
            {
                bw.Write(new byte[] { (byte)'B', (byte)'R', (byte)'C', 0 });
                // Readers accept only version 1, and ReadHeader rejects any other value.
                bw.Write((UInt16)1); // version
                bw.Write((UInt16)0); // reserved
                bw.Write(fLat);
                bw.Write(fLon);
                bw.Write(fAltitude);
                bw.Write(fSpeed);
                bw.Write(fCourse);
                bw.Write(fMagvar);
                bw.Write(fSeparation);
                bw.Write(fEHPE);
                bw.Write(fEVPE);
                bw.Write(fESPE);
                // Every int is narrowed to UInt16, so values outside 0 to 65535 wrap. Read takes
                // the date parts back as Int16.
                bw.Write((UInt16)iFixType);
                bw.Write((UInt16)iYear);
                bw.Write((UInt16)iMonth);
                bw.Write((UInt16)iDay);
                bw.Write((UInt16)iHour);
                bw.Write((UInt16)iMinute);
                bw.Write((UInt16)iSecond);
                bw.Write((UInt16)0); // reserved

                return true;
            }

            /// <summary>
            /// Returns false when the header is incomplete or does not match, and then reads no
            /// payload. A clean end of file ends here, because Read gets 0 bytes. A file that ends
            /// inside the payload throws EndOfStreamException from ReadSingle or ReadUInt16.
            /// </summary>
            public bool Read(BinaryReader br)
            {
                bool ret = ReadHeader(br);

                if (ret == true)
                {
                    fLat = br.ReadSingle();
                    fLon = br.ReadSingle();
                    fAltitude = br.ReadSingle();
                    fSpeed = br.ReadSingle();
                    fCourse = br.ReadSingle();
                    fMagvar = br.ReadSingle();
                    fSeparation = br.ReadSingle();
                    fEHPE = br.ReadSingle();
                    fEVPE = br.ReadSingle();
                    fESPE = br.ReadSingle();
                    iFixType = br.ReadUInt16();
                    iYear = br.ReadInt16();
                    iMonth = br.ReadInt16();
                    iDay = br.ReadInt16();
                    iHour = br.ReadInt16();
                    iMinute = br.ReadInt16();
                    iSecond = br.ReadInt16();
                    br.ReadUInt16(); // reserved
                }

                return ret;
            }

            private bool ReadHeader(BinaryReader br)
            {
                byte[] cmpHeader = { (byte)'B', (byte)'R', (byte)'C', 0 };
                byte[] newHeader = new byte[4];
                // A partial read of 1 to 3 bytes at the end of the file counts as a failed header,
                // the same as a wrong magic.
                int n = br.Read(newHeader, 0, 4);
                if (n == 4)
                {
                    for (int i = 0; i < 4; i++)
                    {
                        if (newHeader[i] != cmpHeader[i])
                            return false;
                    }
                }
                else
                    return false;

                // This is reached only after the magic matches, and a file that ends right here
                // throws EndOfStreamException rather than returning false.
                UInt16 version = br.ReadUInt16();
                if (version != 1)
                    return false;

                br.ReadUInt16();
                return true;
            }
        }

        /// <summary>
        /// Writes a .csv next to the input and, when splitting is on, extra timestamped CSV files.
        /// The result is File.Exists of the input, so it is false only for a missing input or a
        /// refused or cancelled prompt.
        /// </summary>
        public bool ReadBreadcrumbs2Csv(string fileName)
        {
            if (File.Exists(fileName))
            {
                var fileInfo = new FileInfo(fileName);
                long fileSize = fileInfo.Length;
                this.progressBarPbc.Maximum = (int)fileSize / 64;

                string csvFileName = Path.ChangeExtension(fileName, ".csv");
                if (File.Exists(csvFileName))
                {
                    if (MessageBox.Show("File " + csvFileName + " exists. Overwrite?", "Confirmation", MessageBoxButtons.YesNo) == DialogResult.No)
                        return false;
                }

                FileStream fs = File.Open(fileName, FileMode.Open);
                BinaryReader br = new BinaryReader(fs);
                StreamWriter sw = new StreamWriter(csvFileName);
                try
                {
                    // Only the first output file gets this header line. Split files start straight
                    // with data rows.
                    sw.Write("time               ,lat     ,lon      ,altf,vkt,tck,mvar,sep ,ehpe,evpe,espe,fix\n");

                    // MaxValue marks that no time is known yet. The first counted record replaces
                    // it with its own time, so its gap is 0 and it never splits.
                    DateTime prevTime = DateTime.MaxValue;
                    while (true)
                    {
                        Breadcrumb wayPoint = new Breadcrumb();
                        if (!wayPoint.Read(br))
                            break;

                        if (cbSplitFlightsPbc.Checked)
                        {
                            // With no-fix dropping on, only records with a fix code above 1 move
                            // prevTime or trigger a split, so no-fix stretches do not count as
                            // gaps.
                            if (!cbDropNoneFixPbc.Checked || wayPoint.iFixType > 1)
                            {
                                if (prevTime == DateTime.MaxValue)
                                    prevTime = wayPoint.dtTimestamp;

                                // The gap is truncated to whole minutes before the comparison.
                                // With 10 minutes set and prevTime 12:00:00, a record at 12:10:59
                                // gives 10 and stays in the file, while 12:11:00 gives 11 and
                                // starts a new file.
                                if ((int)Math.Abs((wayPoint.dtTimestamp - prevTime).TotalMinutes) > nudSplitMinutesPbc.Value)
                                {
                                    string PathName = Path.GetDirectoryName(csvFileName);
                                    if (Path.GetDirectoryName(csvFileName) != "")
                                        PathName += Path.DirectorySeparatorChar;
                                    string csvFileSplitName = PathName + Path.GetFileNameWithoutExtension(csvFileName) +
                                        "_" + wayPoint.dtTimestamp.ToString("yyyyMMddTHHmmss") + ".csv";
                                    // Appending is the default, and a new split file is simply
                                    // created by it. Answering No overwrites an existing file.
                                    // Cancel returns, and the finally block still closes the
                                    // reader and the current writer.
                                    bool bAppend = true;
                                    if (File.Exists(csvFileSplitName))
                                    {
                                        DialogResult dlgResult = MessageBox.Show("File " + csvFileSplitName + " exists. Append?",
                                            "Confirmation", MessageBoxButtons.YesNoCancel);
                                        if (dlgResult == DialogResult.Cancel)
                                            return false;
                                        if (dlgResult == DialogResult.No)
                                            bAppend = false;
                                    }

                                    // The record that caused the split is written as the first row
                                    // of the new file, because the write happens after this block.
                                    sw.Flush();
                                    sw.Close();
                                    sw = new StreamWriter(csvFileSplitName, bAppend);
                                }
                                prevTime = wayPoint.dtTimestamp;
                            }
                        }

                        // All numbers use the invariant culture, so the decimal point is always
                        // '.', as Csv2Breadcrumbs expects when it parses with en-US. For example,
                        // a latitude of 7.5 becomes "07.50000" and an altitude of 123.6 becomes
                        // "0124".
                        string lat = wayPoint.fLat.ToString("00.00000", CultureInfo.InvariantCulture);
                        string lon = wayPoint.fLon.ToString("000.00000", CultureInfo.InvariantCulture);
                        string altFeet = wayPoint.fAltitude.ToString("0000", CultureInfo.InvariantCulture);
                        string vkt = wayPoint.fSpeed.ToString("000", CultureInfo.InvariantCulture);
                        string tck = wayPoint.fCourse.ToString("000", CultureInfo.InvariantCulture);
                        string magvar = wayPoint.fMagvar.ToString("0000", CultureInfo.InvariantCulture);
                        string separation = wayPoint.fSeparation.ToString("0000", CultureInfo.InvariantCulture);
                        string ehpe = wayPoint.fEHPE.ToString("0.00", CultureInfo.InvariantCulture);
                        string evpe = wayPoint.fEVPE.ToString("0.00", CultureInfo.InvariantCulture);
                        string espe = wayPoint.fESPE.ToString("0.00", CultureInfo.InvariantCulture);
                        // The timestamp is formatted with the current culture, and Csv2Breadcrumbs
                        // reads it back with DateTime.Parse.
                        string dt = wayPoint.dtTimestamp.ToString("yyyy.MM.dd HH:mm:ss");
                        string iFix_type = wayPoint.iFixType.ToString();

                        if (!cbDropNoneFixPbc.Checked || wayPoint.iFixType > 1)
                            sw.Write(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}\n", dt,
                                lat, lon, altFeet, vkt, tck, magvar, separation, ehpe, evpe, espe, iFix_type));
                        // Dropped records also advance the bar, so it tracks records read, not
                        // rows written.
                        this.progressBarPbc.Increment(1);
                    }
                }
                catch (EndOfStreamException)
                {
                }
                finally
                {
                    br.Close();
                    fs.Close();
                    sw.Flush();
                    sw.Close();
                }
            }

            return File.Exists(fileName);
        }

        /// <summary>
        /// Builds a .pbc next to the CSV, or timestamped .brc files when splitting is on. The
        /// result is File.Exists of the CSV, so it is false only for a missing input or a refused
        /// or cancelled prompt.
        /// </summary>
        public bool Csv2Breadcrumbs(string csvFileName)
        {
            string fileName = Path.ChangeExtension(csvFileName, ".pbc");
            if (File.Exists(csvFileName))
            {
                var fileInfo = new FileInfo(csvFileName);
                long fileSize = fileInfo.Length;
                // The maximum is set in bytes and each step adds a line's length in characters, so
                // the bar roughly follows how far through the file the reader is.
                this.progressBarCsv.Maximum = (int)fileSize;

                if (File.Exists(fileName))
                {
                    if (MessageBox.Show("File " + fileName + " exists. Overwrite?", "Confirmation", MessageBoxButtons.YesNo) == DialogResult.No)
                        return false;
                }

                // Numbers are parsed with en-US so that '.' is the decimal separator, which
                // matches the invariant-culture output of the CSV export.
                CultureInfo Provider = new CultureInfo("en-US");
                StreamReader sr = new StreamReader(csvFileName);
                FileStream fs = new FileStream(fileName, FileMode.Create);
                BinaryWriter br = new BinaryWriter(fs);

                DateTime prevTime = DateTime.MaxValue;
                // Reads until Peek reports the end of the stream. Lines starting with "time" are
                // taken as header lines and skipped.
                while (sr.Peek() > 0)
                {
                    string csvLine = sr.ReadLine();
                    if (!csvLine.StartsWith("time"))
                    {
                        string[] strLine = csvLine.Split(',');
                        // Lines that do not have exactly 12 fields, including blank lines, are
                        // skipped without an error. A field that fails to parse throws out of this
                        // method.
                        if (strLine.Length == 12)
                        {
                            Breadcrumb wayPoint = new Breadcrumb();
                            wayPoint.dtTimestamp = DateTime.Parse(strLine[0]);
                            wayPoint.fLat = float.Parse(strLine[1], Provider);
                            wayPoint.fLon = float.Parse(strLine[2], Provider);
                            wayPoint.fAltitude = float.Parse(strLine[3], Provider);
                            wayPoint.fSpeed = float.Parse(strLine[4], Provider);
                            wayPoint.fCourse = float.Parse(strLine[5], Provider);
                            wayPoint.fMagvar = float.Parse(strLine[6], Provider);
                            wayPoint.fSeparation = float.Parse(strLine[7], Provider);
                            wayPoint.fEHPE = float.Parse(strLine[8], Provider);
                            wayPoint.fEVPE = float.Parse(strLine[9], Provider);
                            wayPoint.fESPE = float.Parse(strLine[10], Provider);
                            wayPoint.iFixType = Int32.Parse(strLine[11]);

                            if (cbSplitFlightsCsv.Checked)
                            {
                                // Uses the same MaxValue sentinel and whole-minute gap test as the
                                // CSV export, but every row counts, whatever its fix type.
                                if (prevTime == DateTime.MaxValue)
                                    prevTime = wayPoint.dtTimestamp;

                                if ((int)Math.Abs((wayPoint.dtTimestamp - prevTime).TotalMinutes) > nudSplitMinutesCsv.Value)
                                {
                                    string PathName = Path.GetDirectoryName(fileName);
                                    if (Path.GetDirectoryName(fileName) != "")
                                        PathName += Path.DirectorySeparatorChar;
                                    string fileSplitName = PathName + Path.GetFileNameWithoutExtension(fileName) +
                                        "_" + wayPoint.dtTimestamp.ToString("yyyyMMddTHHmmss") + ".brc";
                                    // Append is the default, which also creates a missing file. No
                                    // recreates the file empty, and Cancel closes the open streams
                                    // and stops.
                                    FileMode fileMode = FileMode.Append;
                                    if (File.Exists(fileSplitName))
                                    {
                                        DialogResult dlgResult = MessageBox.Show("File " + fileSplitName + " exists. Append?",
                                            "Confirmation", MessageBoxButtons.YesNoCancel);
                                        if (dlgResult == DialogResult.Cancel)
                                        {
                                            br.Close();
                                            sr.Close();
                                            return false;
                                        }
                                        if (dlgResult == DialogResult.No)
                                            fileMode = FileMode.Create;
                                    }
                                    br.Flush();
                                    // Closing the BinaryWriter also closes its FileStream, so the
                                    // earlier file is finished before fs and br point to the split
                                    // file.
                                    br.Close();
                                    fs = new FileStream(fileSplitName, fileMode);
                                    br = new BinaryWriter(fs);
                                }
                                prevTime = wayPoint.dtTimestamp;
                            }

                            wayPoint.Write(br);
                        }
                        this.progressBarCsv.Increment(csvLine.Length);
                    }
                }
                br.Flush();
                br.Close();
                fs.Close();
                sr.Close();
            }

            return File.Exists(csvFileName);
        }

        private void cbSplitFlightsPbc_CheckedChanged(object sender, EventArgs e)
        {
            garlaTiaRegistryKey.SetValue("PbcSplitFlights", cbSplitFlightsPbc.Checked);
        }

        private void cbSplitFlightsCsv_CheckedChanged(object sender, EventArgs e)
        {
            garlaTiaRegistryKey.SetValue("CsvSplitFlights", this.cbSplitFlightsCsv.Checked);
        }

        /// <summary>
        /// Codes 0 and 1 both mean no fix, and any other unlisted code gives null.
        /// </summary>
        private string GetGpxFixType(int mivivoFixType)
        {
            switch (mivivoFixType)
            {
                case 0:
                case 1:
                    return "none";
                case 2:
                    return "2d";
                case 3:
                    return "3d";
                case 4:
                    return "dgps";
                case 5:
                    return "pps";
            }

            return null;
        }

        /// <summary>
        /// Returns null when Breadcrumb.Read rejects the header, and ReadBreadcrumbs2Gpx takes that
        /// as the end of the input.
        /// </summary>
        private WayPoint ReadBreadcrumb(BinaryReader br)
        {
            Breadcrumb mivivoWayPoint = new Breadcrumb();
            if (!mivivoWayPoint.Read(br))
                return null;

            WayPoint gpxWayPoint = new WayPoint();
            gpxWayPoint.fLat = mivivoWayPoint.fLat;
            gpxWayPoint.fLon = mivivoWayPoint.fLon;
            // Altitude and separation are multiplied by METER_PER_FEET. Speed and course go into
            // the extensions, and the error estimates and magnetic variation are copied unchanged.
            gpxWayPoint.fAltitude = mivivoWayPoint.fAltitude * NavigationalValues.METER_PER_FEET;
            gpxWayPoint.extensions.fSpeed = mivivoWayPoint.fSpeed;
            gpxWayPoint.extensions.fCourse = mivivoWayPoint.fCourse;
            gpxWayPoint.fMagvar = mivivoWayPoint.fMagvar;
            gpxWayPoint.fSeparation = mivivoWayPoint.fSeparation * NavigationalValues.METER_PER_FEET;
            gpxWayPoint.fEHPE = mivivoWayPoint.fEHPE;
            gpxWayPoint.fEVPE = mivivoWayPoint.fEVPE;
            gpxWayPoint.fESPE = mivivoWayPoint.fESPE;
            gpxWayPoint.sFixType = GetGpxFixType(mivivoWayPoint.iFixType);
            gpxWayPoint.dtTimestamp = mivivoWayPoint.dtTimestamp;

            return gpxWayPoint;
        }

        /// <summary>
        /// The progress bar is hidden in finally, so it disappears even when the export throws. The
        /// message appears only when the export reports success.
        /// </summary>
        private void btPbcToCsv_Click(object sender, EventArgs e)
        {
            bool done = false;
            this.progressBarPbc.Visible = true;
            try
            {
                done = ReadBreadcrumbs2Csv(this.tbFileNamePbc.Text);
            }
            finally
            {
                this.progressBarPbc.Visible = false;
                if (done)
                    MessageBox.Show("CSV export successful");
            }
        }

        private void btPbcToGpx_Click(object sender, EventArgs e)
        {
            bool done = false;
            this.progressBarPbc.Visible = true;
            try
            {
                ReadBreadcrumbs2Gpx(this.tbFileNamePbc.Text);
                // Success here means only that the input file exists, because ReadBreadcrumbs2Gpx
                // returns nothing.
                done = File.Exists(this.tbFileNamePbc.Text);
            }
            finally
            {
                this.progressBarPbc.Visible = false;
                if (done)
                    MessageBox.Show("GPX export successful");
            }
        }

        /// <summary>
        /// Same pattern as the export buttons, using the CSV section's progress bar and result.
        /// </summary>
        private void btCsvToPbc_Click(object sender, EventArgs e)
        {
            bool done = false;
            this.progressBarCsv.Visible = true;
            try
            {
                done = Csv2Breadcrumbs(this.tbFileNameCsv.Text);
            }
            finally
            {
                this.progressBarCsv.Visible = false;
                if (done)
                    MessageBox.Show("CSV import successful");
            }
        }

        /// <summary>
        /// Fires on every keystroke as well as on dialog picks and the constructor restore, so the
        /// registry always holds the current text.
        /// </summary>
        private void tbFileNamePbc_TextChanged(object sender, EventArgs e)
        {
            garlaTiaRegistryKey.SetValue("RecentBreadcrumb", this.tbFileNamePbc.Text);
        }

        private void tbFileNameCsv_TextChanged(object sender, EventArgs e)
        {
            garlaTiaRegistryKey.SetValue("RecentCsv", this.tbFileNameCsv.Text);
        }

        /// <summary>
        /// Stored as a decimal, which SetValue writes as its string form and the constructor parses
        /// back with Convert.ToDecimal.
        /// </summary>
        private void nudSplitMinutesPbc_ValueChanged(object sender, EventArgs e)
        {
            garlaTiaRegistryKey.SetValue("PbcSplitFlightsMinutes", this.nudSplitMinutesPbc.Value);
        }

        private void nudSplitMinutesCsv_ValueChanged(object sender, EventArgs e)
        {
            garlaTiaRegistryKey.SetValue("CsvSplitFlightsMinutes", this.nudSplitMinutesCsv.Value);
        }
    }
}
