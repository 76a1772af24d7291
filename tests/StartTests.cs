/*
 * Checks what Start builds and that the docking layout persists across starts. The first test
 * looks at the window title, the menu order, the form holding the tool strip and the docked cells.
 * The second starts once with a test page, shows it in the item list area and closes, which writes
 * Layout.xml to the settings folder. It then starts again in that folder and checks that the page
 * comes back in the same cell and the graph area keeps its width.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ComponentFactory.Krypton.Docking;
using ComponentFactory.Krypton.Navigator;
using Xunit;

namespace TorteDex.SensorExplorer.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartBuildsTheMainWindowWithMenusToolStripAndDockedCells()
        {
            var program = TestPrograms.Start();
            try
            {
                Assert.Equal("Sensor Explorer", program.Workspace.Text);
                Assert.Equal(new[] { "File", "View", "Tools", "Help" },
                             program.Menu.MenuStipControl.Items.Cast<ToolStripItem>().Select(i => i.Text));
                Assert.Same(program.Menu.MenuStipControl, program.Workspace.MainMenuStrip);
                Assert.Same(program.Workspace, program.ToolStrip.ToolStripControl.FindForm());
                var cells = program.Workspace._kDockManager.Cells.Select(c => c.UniqueName).ToList();
                Assert.Contains("ItemListingCell", cells);
                Assert.Contains("ItemPropertyCell", cells);
                Assert.Contains("DefaultToolCell", cells);
                // The CanSaveLoggedData setter and getter must agree.
                program.Menu.CanSaveLoggedData = false;
                Assert.False(program.Menu.CanSaveLoggedData);
            }
            finally
            {
                program.Workspace.Close();
            }
        }

        [Fact]
        public void TheLayoutSavedOnCloseIsRestoredAtTheNextStart()
        {
            var folder = TestPrograms.NewSettingsFolder();
            // The callback registers the page during Start; the second start does the same so the
            // restored layout can place it.
            var first = TestPrograms.Start(folder, p => p.Workspace.RegisterPage(new KryptonPage("Test") { UniqueName = "TestPage" }));
            first.Workspace.DisplayPageInItemListArea("TestPage");
            // The default organization gives the graph area, hidden while no graph shows, 40% of the width.
            var graphAreaWidth = (int)(first.Workspace.ClientSize.Width * 0.40);
            first.Workspace.Close();
            // Closing must write the layout to Layout.xml in the settings folder.
            Assert.True(File.Exists(Path.Combine(folder, "Layout.xml")));

            // A new page object with the same UniqueName: the restored layout must put it in its
            // cell by that name.
            var page = new KryptonPage("Test") { UniqueName = "TestPage" };
            var second = TestPrograms.Start(folder, p =>
            {
                p.Workspace.RegisterPage(page);
                // The graph page is registered so it can be shown below; the graph area was hidden
                // when the layout was saved.
                p.Workspace.RegisterPage(new KryptonPage("Graph") { UniqueName = "GraphPage" });
            });
            try
            {
                var cell = second.Workspace._kDockManager.Cells.Single(c => c.UniqueName == "ItemListingCell");
                Assert.Contains(page, cell.Pages);
                second.Workspace.DisplayPageInGraphArea("GraphPage");
                // The graph area's restored width must equal 40% of the first window's width,
                // although the area was hidden when saved.
                Assert.Equal(graphAreaWidth, GraphArea(second).Width);
            }
            finally
            {
                second.Workspace.Close();
            }
        }

        private static Control GraphArea(SensorExplorerProgram program)
        {
            // Element 1 of the dock manager, its Right edge, its Docked element, and that
            // element's first dockspace give the graph area's control.
            return ((KryptonDockingDockspace)program.Workspace._kDockManager[1]["Right"]["Docked"][0]).DockspaceControl;
        }
    }
}
