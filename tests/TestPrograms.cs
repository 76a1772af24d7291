using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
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
        /// Runs the action and closes every window it opens modally (message boxes, dialogs);
        /// returns the texts those windows showed.
        /// </summary>
        public static List<string> DismissingDialogs(Action action)
        {
            var known = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            var texts = new List<string>();
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (var form in Application.OpenForms.Cast<Form>().Where(f => !known.Contains(f)).ToList())
                {
                    known.Add(form);
                    texts.Add(string.Join(" ", DialogTexts(form)));
                    form.Close();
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
            return texts;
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
