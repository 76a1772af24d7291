/*
 * Checks that the three Help menu items pass their targets to the desktop opener. A shell script
 * named xdg-open is placed first on PATH and appends each argument it gets to a record file. The
 * test clicks the items, waits for three lines, and checks for a local help page, the settings
 * folder's Supplement Files directory and the website address.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace TorteDex.SensorExplorer.Tests
{
    public class HelpTests
    {
        [Fact]
        public void ContentsSupplementFilesAndWebsiteAskTheDesktopToOpenTheirTargets()
        {
            // A stand-in for the desktop's opener that records what it was asked to open.
            var bin = Path.Combine(TestPrograms.NewSettingsFolder(), "bin");
            Directory.CreateDirectory(bin);
            var record = Path.Combine(bin, "opened.txt");
            var opener = Path.Combine(bin, "xdg-open");
            // The script appends its first argument as a line, so each of the three clicks adds
            // one line that the wait below can count.
            File.WriteAllText(opener, "#!/bin/sh\necho \"$1\" >> \"" + record + "\"\n");
            System.Diagnostics.Process.Start("chmod", "+x \"" + opener + "\"").WaitForExit();
            // Putting the folder first on PATH means a lookup of xdg-open by name finds this
            // script before any other program with that name.
            Environment.SetEnvironmentVariable("PATH", bin + ":" + Environment.GetEnvironmentVariable("PATH"));

            var settings = TestPrograms.NewSettingsFolder();
            var program = TestPrograms.Start(settings);
            try
            {
                TestPrograms.MenuItem(program, "Help", "Contents...").PerformClick();
                TestPrograms.MenuItem(program, "Help", "Supplement Files...").PerformClick();
                TestPrograms.MenuItem(program, "Help", "Website...").PerformClick();
                // The record is read only once it holds three lines, one per menu item; reading it
                // earlier could find it missing or short.
                TestPrograms.WaitFor(() => File.Exists(record) && File.ReadAllLines(record).Length == 3);

                var opened = File.ReadAllLines(record);
                Assert.True(File.Exists(opened.Single(l => l.EndsWith("SensorExplorerHelp.html"))));
                Assert.True(Directory.Exists(opened.Single(l => l == Path.Combine(settings, "Supplement Files"))));
                Assert.Contains("https://tortedex.example/sensor-explorer", opened);
            }
            finally
            {
                program.Workspace.Close();
            }
        }
    }
}
