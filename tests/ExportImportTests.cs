/*
 * Round-trips recorded and hand-written files through the program's export and import wizards and
 * checks the data sets they leave in the element repository. Each test starts the program and
 * builds its input, either as a recorded-style data set added to the repository or as a file
 * written to a fresh settings folder. It then drives the wizard form through TestPrograms.Driving
 * with a step that clicks the form's buttons by caption. Results are compared through Describe,
 * which flattens each stream's name, type, units, source, tick times and values into one string.
 * Every test closes the workspace in finally.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using ComponentFactory.Krypton.Toolkit;
using TorteDex.Devices;
using TorteDex.Maths.Kinematics;
using TorteDex.Maths.LinearAlgebra;
using TorteDex.Maths.Navigation;
using TorteDex.SensorExplorer.Model;
using TorteDex.SensorExplorer.Model.Data;
using TorteDex.SensorExplorer.Views.Data.Export;
using TorteDex.SensorExplorer.Views.Data.Import;
using TorteDex.SensorExplorer.Views.Data.ImportWizard;
using TorteDex.Windows.Controls;
using Xunit;

namespace TorteDex.SensorExplorer.Tests
{
    public class ExportImportTests
    {
        /// <summary>
        /// Source id given to every stream of the recorded data set and to the sensor mapping
        /// loaded during import.
        /// </summary>
        private const string Sensor = "VN-200 0200000201";

        [Fact]
        public void AnIndividualExportImportsBackAsADataSetWithTheSameStreamsAndValues()
        {
            var program = TestPrograms.Start();
            try
            {
                var dataSet = RecordedDataSet(program, 5);
                var file = Path.Combine(NewFolder(), "run.txt");
                Export(program, dataSet, wizard =>
                {
                    TestPrograms.Find<FileLocation>(wizard).SelectedFileLocation = file;
                    Button(wizard, "Export").PerformClick();
                });

                // Filled by the RequestAssignSensors handler; if the wizard never raises it, this
                // stays null and the Assert.Single check fails.
                Tuple<string, string>[] assigned = null;
                TestPrograms.Driving<DataImportWizardForm>(() => program.DataImportSystem.PerformDataImport(file), wizard =>
                {
                    // A host that asks the user to map the file's sensors loads them during the import.
                    var import = wizard.RequestStartDataImport;
                    // Wraps the wizard's own start handler so the sensor assignments are loaded
                    // first and the call is then handed on to the original.
                    wizard.RequestStartDataImport = v => { v.LoadSensorAssignments(new[] { Tuple.Create(Sensor, "YawPitchRoll") }, new[] { Sensor }); return import(v); };
                    wizard.RequestAssignSensors += (s, e) => assigned = wizard.GetSensorAssignments();
                    Button(wizard, "Next >>").PerformClick();
                    // After the first Next, the Back button is expected to be disabled.
                    Assert.False(Button(wizard, "<< Back").Enabled);
                    Button(wizard, "Next >>").PerformClick();
                    Button(wizard, "Finish").PerformClick();
                });

                Assert.Equal(Tuple.Create(Sensor, "YawPitchRoll"), Assert.Single(assigned));
                // The import adds a second data set; the one that is not the original is the
                // import, and it is named after the file without its extension.
                var imported = DataSets(program).Single(ds => ds != dataSet);
                Assert.Equal("run", imported.Name);
                Assert.Equal(dataSet.StartTime, imported.StartTime);
                Assert.Equal(Describe(dataSet), Describe(imported));
            }
            finally
            {
                program.Workspace.Close();
            }
        }

        [Fact]
        public void ACaptureFileAt50HzImportsWith20MsBetweenRecords()
        {
            var program = TestPrograms.Start();
            try
            {
                // The first line is a cut-off sentence with no checksum; the expected five records
                // per stream show that it yields none.
                var lines = new List<string> { "$VNYMR,+010.00" };
                for (var i = 0; i < 5; i++)
                {
                    // Each pass writes one VNYMR and one VNIMU line, and the first rate field of
                    // pass i reads +0.i00000, for example +0.300000 when i = 3.
                    lines.Add(AsyncLine("VNYMR,+010.000,+001.000,-002.000,+0.5000,+0.1000,+0.3000,+00.100,-00.200,-09.800,+0." + i + "00000,+0.000000,+0.000000"));
                    lines.Add(AsyncLine("VNIMU,+0.5000,+0.1000,+0.3000,+00.100,-00.200,-09.800,+0.000000,+0.000000,+0.000000,+25.0,+101.325"));
                }
                var file = Path.Combine(NewFolder(), "capture.txt");
                File.WriteAllLines(file, lines);

                TestPrograms.Driving<DataImportWizardForm>(() => program.DataImportSystem.PerformDataImport(file), wizard =>
                {
                    TestPrograms.All<KryptonRadioButton>(wizard).Single(r => r.Text == "Asynchronous Capture File").Checked = true;
                    Button(wizard, "Next >>").PerformClick();
                    // A rate of 50 Hz sets the step to 1000 / 50 = 20 ms, so the five records land
                    // at 0, 20, 40, 60 and 80 ms from the start.
                    TestPrograms.Find<KryptonComboBox>(wizard).SelectedItem = 50;
                    Button(wizard, "Next >>").PerformClick();
                    Button(wizard, "Finish").PerformClick();
                });

                var dataSet = DataSets(program).Single();
                Assert.Equal(new[] { "YawPitchRoll", "Magnetic", "Acceleration", "AngularRate", "UncompensatedAngularRate", "Temperature", "Pressure" },
                             dataSet.DataStreams.Select(ds => ds.Name));
                Assert.All(dataSet.DataStreams, ds => Assert.Equal(new[] { 0, 20, 40, 60, 80 }, ds.Times.Select(t => (int)(t - dataSet.StartTime).TotalMilliseconds)));
                var angularRate = dataSet.DataStreams.Single(ds => ds.Name == "AngularRate");
                // The fourth record (i = 3) carries 0.3 in that rate field; converted from radians
                // it is 0.3 × 180 / π ≈ 17.19 deg/s.
                Assert.Equal(0.3 * 180 / Math.PI, ((Vector3)angularRate.Values[3]).X, 9);
                // The VNIMU temperature of +25.0 is stored in kelvin: 25 + 273.15 = 298.15.
                Assert.Equal(298.15, (double)dataSet.DataStreams.Single(ds => ds.Name == "Temperature").Values[0], 9);
            }
            finally
            {
                program.Workspace.Close();
            }
        }

        [Fact]
        public void TheKmlHoldsACoordinatePerExportedRecordWithTheOffsetApplied()
        {
            var program = TestPrograms.Start();
            try
            {
                // Ten records whose altitudes run from 500 to 509 m, one metre higher per record.
                var dataSet = RecordedDataSet(program, 10);
                var file = Path.Combine(NewFolder(), "path.kml");
                List<string> messages = null;
                var existedBeforeLocation = true;
                Export(program, dataSet, wizard =>
                {
                    TestPrograms.Find<KryptonListBox>(wizard).SelectedIndex = 1;
                    // The first Export runs before a location is chosen; the dialog texts it
                    // raises are kept, and no file may exist yet.
                    messages = TestPrograms.DismissingDialogs(() => Button(wizard, "Export").PerformClick());
                    existedBeforeLocation = File.Exists(file);
                    TestPrograms.Find<FileLocation>(wizard).SelectedFileLocation = file;
                    TestPrograms.All<KryptonRadioButton>(wizard).Single(r => r.Text == "Absolute").Checked = true;
                    // A drop span of 2 keeps every third record, at indices 0, 3, 6 and 9, or
                    // altitudes 500, 503, 506 and 509; the expected 600 to 609 are these altitudes
                    // raised by 100 m.
                    TestPrograms.All<KryptonNumericUpDown>(wizard).Single(u => u.Name == "_udDropPacketSpan").Value = 2;
                    Button(wizard, "Export").PerformClick();
                });

                Assert.Contains("Choose where to save the export first.", messages.Single());
                Assert.False(existedBeforeLocation);
                var kml = new XmlDocument();
                kml.Load(file);
                // KML coordinates are space-separated lon,lat,alt triples, so the third part of
                // each is the altitude.
                var coordinates = kml.GetElementsByTagName("coordinates").Cast<XmlNode>().Single().InnerText.Split(' ');
                Assert.Equal(new[] { "600", "603", "606", "609" }, coordinates.Select(c => c.Split(',')[2]));
            }
            finally
            {
                program.Workspace.Close();
            }
        }

        [Fact]
        public void ADelimitedLogImportsTheColumnsAssignedToItsResults()
        {
            var program = TestPrograms.Start();
            try
            {
                var file = Path.Combine(NewFolder(), "drive.csv");
                // A time column and three angle columns, with two rows 0.05 s apart.
                File.WriteAllText(file, "Time,Yaw,Pitch,Roll\r\n0.00,10.5,1.0,2.0\r\n0.05,11.0,1.1,2.1\r\n");
                object[] offered = null, assignedAfterRenames = null;
                List<string> messages = null;
                TestPrograms.Driving<DataLogImportForm>(() => program.DataImportSystem.PerformDataLogImport(file), form =>
                {
                    var grids = TestPrograms.All<DataGridView>(form.ImportView).ToList();
                    var results = grids.Single(g => g.Name == "_dgvImportResults");
                    var assignments = grids.Single(g => g.Name == "_dgvColumnAssignments").Rows[0].Cells;
                    // Adds three result columns; in the results grid, row 0 gets each result's
                    // type and row 1 its name.
                    for (var i = 0; i < 3; i++) Button(form, "Add New Column").PerformClick();
                    results.Rows[0].Cells[0].Value = "Timestamp";
                    results.Rows[0].Cells[1].Value = "Acceleration";
                    results.Rows[1].Cells[1].Value = "Car";
                    // The type is changed after the name is set; the part choices offered next
                    // must follow the new type, so Car.Yaw is among them.
                    results.Rows[0].Cells[1].Value = "YawPitchRoll";
                    offered = ((DataGridViewComboBoxCell)assignments[1]).Items.Cast<object>().ToArray();
                    var parts = new[] { "Timestamp A", "Car.Yaw", "Car.Pitch", "Car.Roll" };
                    for (var i = 0; i < 4; i++) assignments[i].Value = parts[i];
                    // A third result is given the same name, Car; the assignments already made
                    // must stay as they were, and the result is then renamed to Compass before
                    // importing.
                    results.Rows[0].Cells[2].Value = "Magnetic";
                    results.Rows[1].Cells[2].Value = "Car";
                    assignedAfterRenames = assignments.Cast<DataGridViewCell>().Select(c => c.Value).ToArray();
                    results.Rows[1].Cells[2].Value = "Compass";
                    // Dialogs raised by Import are collected; none may appear.
                    messages = TestPrograms.DismissingDialogs(() => Button(form, "Import").PerformClick());
                    form.Close();
                });

                Assert.Empty(messages);
                Assert.Contains("Car.Yaw", offered);
                Assert.Equal(new object[] { "Timestamp A", "Car.Yaw", "Car.Pitch", "Car.Roll" }, assignedAfterRenames);
                var yaw = DataSets(program).Single(ds => ds.Name == "drive").DataStreams.Single(ds => ds.Name == "YawPitchRoll");
                // The Yaw column's 10.5 and 11.0 come through as the two yaw values of the stream.
                Assert.Equal(new[] { 10.5, 11.0 }, yaw.Values.Cast<YawPitchRoll>().Select(v => v.Yaw));
            }
            finally
            {
                program.Workspace.Close();
            }
        }

        [Fact]
        public void AFileThatIsNotOfTheChosenTypeMakesNoDataSet()
        {
            var program = TestPrograms.Start();
            try
            {
                var file = Path.Combine(NewFolder(), "notes.txt");
                File.WriteAllText(file, "Notes of the test drive\r\n12:00 start\r\n");
                var messages = new List<string>();
                // Each pass reopens the import wizard on the same notes file with a different file
                // type; each is expected to raise exactly one message and make no data set.
                foreach (var type in new[] { "Sensor Explorer Data Log File", "Asynchronous Capture File" })
                {
                    TestPrograms.Driving<DataImportWizardForm>(() => program.DataImportSystem.PerformDataImport(file), wizard =>
                    {
                        TestPrograms.All<KryptonRadioButton>(wizard).Single(r => r.Text == type).Checked = true;
                        // The capture type has one more page before the file is read, so it needs
                        // an extra Next.
                        if (wizard.SelectedImportFileType == ImportFileType.AsynchronousCapture) Button(wizard, "Next >>").PerformClick();
                        messages.AddRange(TestPrograms.DismissingDialogs(() => Button(wizard, "Next >>").PerformClick()));
                    });
                }

                Assert.Equal(2, messages.Count);
                Assert.Contains(file + " is not a Sensor Explorer data log.", messages[0]);
                Assert.Contains(file + " holds no asynchronous sensor output.", messages[1]);
                Assert.Empty(DataSets(program));
            }
            finally
            {
                program.Workspace.Close();
            }
        }

        /// <summary>
        /// A data set as recording makes it, added to the program: a record every 50 ms of a
        /// stream of each value type.
        /// </summary>
        private static DataSet RecordedDataSet(SensorExplorerProgram program, int records)
        {
            // Starts at 10:00 today, and record i lands 50 × i ms later, so with 5 records the
            // last one is at 200 ms.
            var dataSet = new DataSet("DataSet 1") { StartTime = DateTime.Today.AddHours(10) };
            var streams = new[]
            {
                new DataStream("YawPitchRoll", typeof(YawPitchRoll), "deg", Sensor, true),
                new DataStream("AngularRate", typeof(Vector3), "deg/s", Sensor, true),
                new DataStream("Temperature", typeof(double), "K", Sensor, true),
                new DataStream("Position", typeof(Location), "deg, deg, m", Sensor, true),
                new DataStream("GpsStatus", typeof(Vector), string.Empty, Sensor, true)
            };
            for (var i = 0; i < records; i++)
            {
                var time = dataSet.StartTime.AddMilliseconds(50 * i);
                streams[0].Append(time, YawPitchRoll.CreateFromDegs(80.5 + i, -45.125, 0.1 * i));
                streams[1].Append(time, new Vector3(25.011154743507287, -2.5, i / 3.0));
                streams[2].Append(time, 298.15 + i);
                streams[3].Append(time, Location.CreateFromLla(48 + i * 1e-5, 11.5, 500 + i));
                streams[4].Append(time, new Vector(3, 9, 76262.022, 2449 + i));
            }
            foreach (var dataStream in streams)
            {
                dataSet.AddDataStream(dataStream);
            }
            // Registered in the element repository under the data set type id, where DataSets
            // reads it back.
            program.ElementRepository.AddElement(Common.DataSetTypeId, dataSet);
            return dataSet;
        }

        /// <summary>
        /// The data set menu's Export Data... for the data set, with the step on its wizard.
        /// </summary>
        private static void Export(SensorExplorerProgram program, IDataSet dataSet, Action<DataExportWizardForm> step)
        {
            // Raises the project view's export handler by name and runs step on the wizard form it
            // opens.
            TestPrograms.Driving(() => TestPrograms.Invoke(program.ProjectView, "NodeDataSetsFolderRequestExportDataSet", null, new SingleValueEventArgs<IDataSet>(dataSet)), step);
        }

        private static KryptonButton Button(Form form, string text)
        {
            return TestPrograms.All<KryptonButton>(form).Single(b => b.Text == text);
        }

        private static IEnumerable<IDataSet> DataSets(SensorExplorerProgram program)
        {
            return program.ElementRepository.RetrieveElementList(Common.DataSetTypeId).Cast<IDataSet>().ToList();
        }

        private static IEnumerable<string> Describe(IDataSet dataSet)
        {
            // One string per stream; equal sequences mean the same streams in the same order, with
            // times equal to the tick and the same value texts.
            return dataSet.DataStreams.Select(ds => string.Join(" ", ds.Name, ds.Type, ds.Units, ds.SourceId, string.Join(";", ds.Times.Select(t => t.Ticks)), string.Join(";", ds.Values)));
        }

        private static string AsyncLine(string body)
        {
            // Builds a checksummed line as $body*checksum, with the checksum from the device
            // class's own routine.
            return "$" + body + "*" + VnDevice.ComputeChecksum(body);
        }

        private static string NewFolder()
        {
            // A fresh folder from the settings-folder helper, created on disk before files are
            // written into it.
            var folder = TestPrograms.NewSettingsFolder();
            Directory.CreateDirectory(folder);
            return folder;
        }
    }
}
