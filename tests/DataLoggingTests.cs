/*
 * Drives one recording through the running program as a user would: it connects a simulated
 * sensor, records for about half a second with the toolbar, checks the stored data set against the
 * sensor's streams, plays it back and then deletes it. Toolbar buttons are found by their tool tip
 * text, and the project tree's third top node is taken as the data sets folder. The workspace is
 * closed in finally, so a failed assertion still shuts the program down.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using TorteDex.SensorExplorer.Model;
using TorteDex.SensorExplorer.Model.Data;
using TorteDex.SensorExplorer.Model.ProgramSystem;
using Xunit;

namespace TorteDex.SensorExplorer.Tests
{
    public class DataLoggingTests
    {
        [Fact]
        public void RecordingPlayingBackAndDeletingADataSet()
        {
            var program = TestPrograms.Start();
            try
            {
                var sensor = TestPrograms.Connect(program, "Simulated VN-100");
                // Waits until the sensor reports at least seven streams, so the stream-name
                // comparison after recording has the full set to match.
                TestPrograms.WaitFor(() => sensor.DataStreams.Count >= 7);
                var dataSetsFolder = TestPrograms.Find<TreeView>(program.ProjectView).Nodes[2];

                ToolStripItem("Start Recording Data").PerformClick();
                Assert.Equal("DataSet 1 (Recording...)", dataSetsFolder.Nodes[0].Text);
                // Waits half a second of wall time so each stream gathers enough records for the
                // more-than-three check below.
                var until = DateTime.Now.AddMilliseconds(500);
                TestPrograms.WaitFor(() => DateTime.Now > until);
                ToolStripItem("Stop Data Recording").PerformClick();

                var dataSet = program.ElementRepository.RetrieveElementList(Common.DataSetTypeId).Cast<IDataSet>().Single();
                Assert.Equal(sensor.DataStreams.Select(ds => ds.Name).OrderBy(n => n), dataSet.DataStreams.Select(ds => ds.Name).OrderBy(n => n));
                Assert.All(dataSet.DataStreams, ds => Assert.True(ds.Times.Count > 3));
                Assert.True(dataSet.StartTime > DateTime.Now.AddSeconds(-5));
                Assert.StartsWith("DataSet 1 (", dataSetsFolder.Nodes.Cast<TreeNode>().Single().Text);

                // Calls the project view's handler by name, as the data set menu's playback
                // request would, with the data set wrapped in the event args.
                TestPrograms.Invoke(program.ProjectView, "NodeDataSetsFolderRequestPlaybackDataSet", null, new SingleValueEventArgs<IDataSet>(dataSet));
                Assert.Same(dataSet, program.SimplePlayback.LoadedPlaybackData);
                Assert.Equal(DataMode.Playback, program.DataSystem.DataMode);
                var magnetic = dataSet.DataStreams.Single(ds => ds.Name == "Magnetic");
                var played = new System.Collections.Generic.List<object>();
                // Collects every value playback appends to the Magnetic stream; once play stops it
                // must equal the recorded values in the same order.
                magnetic.TimedDataAppended += (s, e) => played.AddRange(e.YValues);
                ToolStripItem("Start Data Playback").PerformClick();
                Assert.Equal(PlaybackState.Play, program.SimplePlayback.State);
                TestPrograms.WaitFor(() => program.SimplePlayback.State == PlaybackState.Stop);
                Assert.Equal(magnetic.Values, played);

                TestPrograms.Invoke(program.ProjectView, "NodeDataSetsFolderRequestDeleteDataSet", null, new SingleValueEventArgs<IDataSet>(dataSet));
                Assert.Empty(dataSetsFolder.Nodes);
                Assert.Null(program.SimplePlayback.LoadedPlaybackData);
                Assert.False(ToolStripItem("Start Data Playback").Enabled);
            }
            finally
            {
                program.Workspace.Close();
            }

            // Local function that captures program; Single throws if no toolbar item, or more than
            // one, has this tool tip.
            ToolStripItem ToolStripItem(string toolTip)
            {
                return program.ToolStrip.ToolStripControl.Items.Cast<ToolStripItem>().Single(i => i.ToolTipText == toolTip);
            }
        }

    }
}
