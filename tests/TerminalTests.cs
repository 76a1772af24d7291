/*
 * Tests the terminal tool and related tools against simulated sensors. Terminal tests put text
 * into the ToSendTextBox, send it, and read the output box. The box keeps a backing text in which
 * a control character shows as a tag such as <CR>; the test calls its key handlers directly. Other
 * tests cover the messages shown when no sensor is present, custom commands saved in the settings
 * folder, the CRC calculator and the GPS status pages. Dialogs are either driven through their
 * controls or dismissed, and their texts are checked.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ComponentFactory.Krypton.Docking;
using ComponentFactory.Krypton.Navigator;
using ComponentFactory.Krypton.Toolkit;
using TorteDex.Devices;
using TorteDex.SensorExplorer.Model.Tools.Terminal;
using TorteDex.SensorExplorer.Views.Data.Raw;
using TorteDex.SensorExplorer.Views.Terminal;
using Xunit;

namespace TorteDex.SensorExplorer.Tests
{
    public class TerminalTests
    {
        [Fact]
        public void ACommandSentFromTheTerminalReachesTheSensorAndItsAnswerIsShownUntilThePageCloses()
        {
            var program = TestPrograms.Start();
            try
            {
                var sensor = TestPrograms.Connect(program, "Simulated VN-200");
                // The sensor choice dialog is answered by clicking OK, which takes the single
                // connected sensor.
                TestPrograms.Driving<SelectSensorView>(() => TestPrograms.MenuItem(program, "Tools", "Terminal").PerformClick(),
                    view => TestPrograms.All<KryptonButton>(view).Single(b => b.Text == "OK").PerformClick());
                var terminal = TestPrograms.All<TerminalView>(program.Workspace).Single();
                // InsertBackingText sets the text that is actually sent, not only the text shown.
                TestPrograms.Find<ToSendTextBox>(terminal).InsertBackingText("VNRRG,1");
                TestPrograms.All<KryptonButton>(terminal).Single(b => b.Text == "Send").PerformClick();

                var output = TestPrograms.Find<RichTextBoxExtended>(terminal);
                // The output must hold the echoed command and the sensor's answer; the answer is
                // matched only up to the asterisk.
                TestPrograms.WaitFor(() => output.Text.Contains("VNRRG,1\n") && output.Text.Contains("$VNRRG,1,VN-200*"));
                // The echo must come before the answer.
                Assert.True(output.Text.IndexOf("VNRRG,1\n") < output.Text.IndexOf("$VNRRG,1,VN-200*"));

                // Raises the dock manager's close request for the page holding the terminal.
                TestPrograms.Invoke(program.Workspace, "KDockManagerPageCloseRequest", null, new CloseRequestEventArgs(((KryptonPage)terminal.Parent).UniqueName));
                Assert.True(terminal.IsDisposed);
                // Reads the backing field of the LineReceived event by reflection; null means no
                // handler is left on the device after the page closed.
                Assert.Null(typeof(VnDevice).GetField("LineReceived", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(sensor.LowLevelAccess));
            }
            finally
            {
                program.Workspace.Close();
            }
        }

        [Fact]
        public void EditingTheInputKeepsTheTextToSendInStep()
        {
            using (var form = new Form())
            {
                var input = new ToSendTextBox();
                form.Controls.Add(input);
                form.Show();
                input.InsertBackingText("VN\r");
                // The carriage return shows as <CR>, while the backing text keeps \r.
                Assert.Equal("VN<CR>", input.Text);

                // As the box sees a Backspace: PreviewKeyDown, then KeyPress before the box acts.
                TestPrograms.Invoke(input, "OnPreviewKeyDown", new PreviewKeyDownEventArgs(Keys.Back));
                TestPrograms.Invoke(input, "OnKeyPress", new KeyPressEventArgs('\b'));
                // A single Backspace removes the whole <CR> tag from the shown text and the \r
                // from the backing text.
                Assert.Equal("VN", input.Text);
                Assert.Equal("VN", input.GetBackingText());

                input.Select(0, 2);
                // A selection over shown text maps back to the matching backing text.
                Assert.Equal("VN", input.GetSelectedBackingText());

                // A Backspace over a selection from the first char.
                input.Select(0, 1);
                TestPrograms.Invoke(input, "OnPreviewKeyDown", new PreviewKeyDownEventArgs(Keys.Back));
                TestPrograms.Invoke(input, "OnKeyPress", new KeyPressEventArgs('\b'));
                // Deleting the selected V leaves N as the backing text.
                Assert.Equal("N", input.GetBackingText());

                // Paste, enabled while the clipboard held text, does nothing once it holds none.
                Clipboard.SetText("VN");
                // The menu is built while the clipboard holds text, and the clipboard is cleared
                // before the click.
                var menu = new ToSendTextBoxContextMenu(input);
                Clipboard.Clear();
                TestPrograms.Invoke(menu, "MiPasteClick", null, EventArgs.Empty);
                Assert.Equal("N", input.GetBackingText());
            }
        }

        [Fact]
        public void SendingAfterTheSensorIsDisconnectedSaysNothingWasSent()
        {
            var program = TestPrograms.Start();
            try
            {
                var sensor = TestPrograms.Connect(program, "Simulated VN-100");
                // The terminal is opened for the sensor before the sensor is disconnected, so the
                // later send meets a sensor that is gone.
                program.DisplayTerminalTool(sensor);
                program.SensorSystem.Disconnect(sensor);
                var terminal = TestPrograms.All<TerminalView>(program.Workspace).Single();
                TestPrograms.Find<ToSendTextBox>(terminal).InsertBackingText("VNTAR");
                var texts = TestPrograms.DismissingDialogs(() => TestPrograms.All<KryptonButton>(terminal).Single(b => b.Text == "Send").PerformClick());
                Assert.Contains("Nothing was sent to VN-100 0100000101", Assert.Single(texts));
            }
            finally
            {
                program.Workspace.Close();
            }
        }

        [Fact]
        public void ToolsTerminalWithoutASensorSaysThereIsNone()
        {
            var program = TestPrograms.Start();
            try
            {
                var texts = TestPrograms.DismissingDialogs(() => TestPrograms.MenuItem(program, "Tools", "Terminal").PerformClick());
                Assert.Contains("No sensor is connected.", Assert.Single(texts));
                // No terminal page may be added.
                Assert.Empty(TestPrograms.All<TerminalView>(program.Workspace));
            }
            finally
            {
                program.Workspace.Close();
            }
        }

        [Fact]
        public void CustomCommandsKeepTheirOrderAfterAMoveAndSurviveASaveAndLoad()
        {
            var folder = TestPrograms.NewSettingsFolder();
            var program = TestPrograms.Start(folder);
            var commands = program.CustomTerminalCommands;
            // Each command is added with Guid.Empty as its id; the check at the end compares the
            // ids the list held before closing with those loaded.
            commands.AddCustomCommand(new CustomCommand(Guid.Empty, "Model", "VNRRG,1"));
            commands.AddCustomCommand(new CustomCommand(Guid.Empty, "Pause", "VNASY,0\r\n"));
            commands.AddCustomCommand(new CustomCommand(Guid.Empty, "Serial", "VNRRG,3"));
            // The list starts as Model, Pause, Serial; moving index 1 up gives Pause, Model,
            // Serial.
            commands.MoveCustomCommandUpInList(commands.GetCustomCommands()[1]);
            // Pause is already first, so moving it up must change nothing.
            commands.MoveCustomCommandUpInList(commands.GetCustomCommands()[0]);
            // Serial is already last, so moving it down must change nothing; the order stays
            // Pause, Model, Serial.
            commands.MoveCustomCommandDownInList(commands.GetCustomCommands()[2]);
            // Closing saves the commands to the settings folder for the next start.
            program.Workspace.Close();

            var again = TestPrograms.Start(folder);
            try
            {
                var loaded = again.CustomTerminalCommands.GetCustomCommands();
                Assert.Equal(new[] { "Pause", "Model", "Serial" }, loaded.Select(c => c.Name));
                // The \r\n inside the command must survive the save and load.
                Assert.Equal("VNASY,0\r\n", loaded[0].CommandToSend);
                Assert.Equal(commands.GetCustomCommands().Select(c => c.Id), loaded.Select(c => c.Id));
            }
            finally
            {
                again.Workspace.Close();
            }
        }

        [Fact]
        public void TheCrcCalculatorGivesTheChecksumTheSensorSendsWithACommand()
        {
            var program = TestPrograms.Start();
            try
            {
                string checksum = null, crc = null;
                TestPrograms.Driving<CrcCalculatorView>(() => TestPrograms.MenuItem(program, "Tools", "CRC Calculator").PerformClick(), view =>
                {
                    // The three text boxes are used by position: input, checksum, CRC.
                    var boxes = TestPrograms.All<KryptonTextBox>(view).ToList();
                    boxes[0].Text = "VNASY,0";
                    // Both results are read right after setting the input, so the view must
                    // compute them when the text changes.
                    checksum = boxes[1].Text;
                    crc = boxes[2].Text;
                    view.Close();
                });
                Assert.Equal("4F", checksum);
                Assert.Equal("4158", crc);
            }
            finally
            {
                program.Workspace.Close();
            }
        }

        [Fact]
        public void TheGpsStatusPagesOfAVn200ShowMovingValues()
        {
            var program = TestPrograms.Start();
            try
            {
                var sensor = TestPrograms.Connect(program, "Simulated VN-200");
                TestPrograms.WaitFor(() => sensor.DataStreams.Any(ds => ds.Name == "GpsStatus"));
                program.ShowGpsStatus(sensor);
                program.ShowGpsStatusRaw(sensor);
                // Each page adds one VectorViewOld; the two are told apart by their dimensions, 4
                // for status and 15 for raw.
                var views = TestPrograms.All<VectorViewOld>(program.Workspace).ToList();
                Assert.Equal(2, views.Count);
                // Values stays null until the first value arrives.
                TestPrograms.WaitFor(() => views.All(v => v.Values != null));
                var status = views.Single(v => v.Values.Dimensions == 4);
                var raw = views.Single(v => v.Values.Dimensions == 15);
                var timeOfWeek = status.Values[2];
                // Index 2 of status and index 0 of raw must both pass the first reading, so both
                // pages keep updating.
                TestPrograms.WaitFor(() => status.Values[2] > timeOfWeek && raw.Values[0] > timeOfWeek);
                // Index 3 of status and index 1 of raw must hold the same value.
                Assert.Equal(status.Values[3], raw.Values[1]);
            }
            finally
            {
                program.Workspace.Close();
            }
        }

        [Fact]
        public void GpsStatusRawOfASensorWithoutGpsGivesAMessageAndNoPage()
        {
            var program = TestPrograms.Start();
            try
            {
                var sensor = TestPrograms.Connect(program, "Simulated VN-100");
                TestPrograms.WaitFor(() => sensor.DataStreams.Any(ds => ds.Name == "YawPitchRoll"));
                // A sensor with no GPS stream must give exactly one message and add no page.
                var dialogs = TestPrograms.DismissingDialogs(() => program.ShowGpsStatusRaw(sensor));
                Assert.Contains("gives no GPS Status (Raw) data.", dialogs.Single());
                Assert.Empty(TestPrograms.All<VectorViewOld>(program.Workspace));
            }
            finally
            {
                program.Workspace.Close();
            }
        }
    }
}
