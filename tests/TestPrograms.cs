using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using TorteDex.SensorExplorer.Model;
using TorteDex.SensorExplorer.Views.Device;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TorteDex.SensorExplorer.Tests
{
    /// <summary>
    /// Starts the program the way Main does, without Application.Run: the main window is shown
    /// and its Load event has run.
    /// </summary>
    internal static class TestPrograms
    {
        public static string NewSettingsFolder()
        {
            return Path.Combine(Path.GetTempPath(), "SensorExplorerTests", Guid.NewGuid().ToString("N"));
        }

        public static SensorExplorerProgram Start(string settingsFolder = null, Action<SensorExplorerProgram> beforeShow = null)
        {
            var program = new SensorExplorerProgram(settingsFolder ?? NewSettingsFolder());
            if (beforeShow != null)
            {
                beforeShow(program);
            }
            program.Workspace.WindowState = FormWindowState.Normal;
            program.Workspace.Show();
            Application.DoEvents();
            return program;
        }

        /// <summary>
        /// Connects through File > Connect to Sensor...: picks the named entry in the connect
        /// dialog and clicks Connect.
        /// </summary>
        public static Sensor Connect(SensorExplorerProgram program, string connectTypeName, bool query = true)
        {
            var before = program.SensorSystem.Sensors.ToList();
            Driving<DeviceConnectView>(() => MenuItem(program, "File", "Connect to Sensor...").PerformClick(), view =>
            {
                var list = Find<KryptonListBox>(view);
                list.SelectedItem = list.Items.Cast<KryptonListItem>().Single(i => i.ShortText == connectTypeName);
                Find<KryptonCheckBox>(view).Checked = query;
                All<KryptonButton>(view).Single(b => b.Text == "Connect").PerformClick();
            });
            return program.SensorSystem.Sensors.Except(before).Single();
        }

        public static ToolStripMenuItem MenuItem(SensorExplorerProgram program, params string[] path)
        {
            var items = program.Menu.MenuStipControl.Items;
            ToolStripMenuItem item = null;
            foreach (var text in path)
            {
                item = items.OfType<ToolStripMenuItem>().Single(i => i.Text == text);
                items = item.DropDownItems;
            }
            return item;
        }

        /// <summary>
        /// Pumps the message loop until the condition holds; fails after five seconds.
        /// </summary>
        public static void WaitFor(Func<bool> condition)
        {
            var until = DateTime.Now.AddSeconds(5);
            while (!condition())
            {
                Assert.True(DateTime.Now < until, "Timed out waiting.");
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }

        public static T Find<T>(Control root) where T : Control
        {
            return All<T>(root).First();
        }

        public static IEnumerable<T> All<T>(Control root) where T : Control
        {
            foreach (Control child in root.Controls)
            {
                if (child is T) yield return (T)child;
                foreach (var inner in All<T>(child)) yield return inner;
            }
        }

        /// <summary>
        /// Runs the action; each window of type T that opens while it runs gets the step, run
        /// from the window's own message loop once it shows. A step that fails closes its window
        /// and fails the call once the action returns.
        /// </summary>
        public static void Driving<T>(Action action, Action<T> step) where T : Form
        {
            var known = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            ExceptionDispatchInfo failure = null;
            var timer = new Timer { Interval = 20 };
            timer.Tick += (s, e) =>
            {
                foreach (var form in Application.OpenForms.OfType<T>().Where(f => known.Add(f)).ToList())
                {
                    form.BeginInvoke(new Action(() =>
                    {
                        try
                        {
                            step(form);
                        }
                        catch (Exception ex)
                        {
                            failure = failure ?? ExceptionDispatchInfo.Capture(ex);
                            form.Close();
                        }
                    }));
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Dispose();
            }
            if (failure != null) failure.Throw();
        }

        /// <summary>
        /// Runs the action and closes every window it opens modally (message boxes, dialogs);
        /// returns the texts those windows showed.
        /// </summary>
        public static List<string> DismissingDialogs(Action action)
        {
            var texts = new List<string>();
            Driving<Form>(action, form =>
            {
                texts.Add(string.Join(" ", DialogTexts(form)));
                form.Close();
            });
            return texts;
        }

        /// <summary>
        /// Calls the target's non-public instance method, as the event it handles would.
        /// </summary>
        public static void Invoke(object target, string method, params object[] arguments)
        {
            target.GetType().GetMethod(method, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(target, arguments);
        }

        /// <summary>
        /// The texts of the window and its controls, and the message a message box draws itself.
        /// </summary>
        private static IEnumerable<string> DialogTexts(Form form)
        {
            var fields = form.GetType().GetFields(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                             .Where(f => f.FieldType == typeof(string)).Select(f => (string)f.GetValue(form));
            return All<Control>(form).Select(c => c.Text).Concat(fields).Where(t => !string.IsNullOrEmpty(t));
        }
    }
}
