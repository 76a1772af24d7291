/*
 * Checks that the project tree, the sensor list and the property grid follow the element
 * repository and the selection. Each test starts the program, finds the tree in the project view,
 * and closes the workspace at the end. The tree's top nodes are used by index: 0 holds sensors, 1
 * graphs and 2 data sets.
 */
using System.Linq;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using TorteDex.SensorExplorer.Model;
using TorteDex.SensorExplorer.Model.Data;
using Xunit;
using SmartPropertyGrid = VisualHint.SmartPropertyGrid.PropertyGrid;

namespace TorteDex.SensorExplorer.Tests
{
    public class ProjectTreeTests
    {
        [Fact]
        public void TheTreeFollowsTheRepositoryWhenASensorIsAddedAndRemoved()
        {
            var program = TestPrograms.Start();
            try
            {
                // Node 0 is the sensors folder; its children must appear and vanish as the
                // repository changes.
                var sensorsFolder = TestPrograms.Find<TreeView>(program.ProjectView).Nodes[0];
                // The sensor is built with null as its second argument, so no device stands behind
                // it; only the repository and views handle it.
                var sensor = new Sensor("VN-100 Test", null);

                program.ElementRepository.AddElement(Common.SensorTypeId, sensor);
                Assert.Equal("VN-100 Test", sensorsFolder.Nodes.Cast<TreeNode>().Single().Text);
                // Each sensor node gets a Data Streams child as its first node.
                Assert.Equal("Data Streams", sensorsFolder.Nodes[0].Nodes[0].Text);
                var item = program.SensorList.ItemList.Single();
                Assert.Equal("VN-100 Test", item.Name);

                program.ElementRepository.RemoveElement(Common.SensorTypeId, sensor);
                Assert.Empty(sensorsFolder.Nodes);
                Assert.Empty(program.SensorList.ItemList);

                // The list lets go of a removed or cleared item, and takes it again.
                item.Name = "VN-100 Renamed";
                program.SensorList.ItemList.Add(item);
                // The list box's ShortText shows the new name, so the list reads the item's name
                // at the moment the item is added again.
                Assert.Equal("VN-100 Renamed", TestPrograms.Find<KryptonListBox>(program.SensorList).Items.Cast<KryptonListItem>().Single().ShortText);
                program.SensorList.ItemList.Clear();
                item.Name = "VN-100 Test";
                // Clearing and then adding the same item again must not fail, just as after a
                // removal.
                program.SensorList.ItemList.Add(item);
            }
            finally
            {
                program.Workspace.Close();
            }
        }

        [Fact]
        public void SelectingAllGraphsInTheTreeShowsTheGlobalGraphProperties()
        {
            var program = TestPrograms.Start();
            try
            {
                var tree = TestPrograms.Find<TreeView>(program.ProjectView);
                // Node 1 is the graphs folder; its first child is the entry for all graphs.
                tree.SelectedNode = tree.Nodes[1].Nodes[0];

                Assert.Equal("(all graphs)", tree.SelectedNode.Text);
                // Selecting that node makes the global graph options the primary selection, and
                // the property grid shows the separate global properties object.
                Assert.Same(program.GraphingSystem.GlobalGraphOptions, program.ElementRepository.PrimarySelectedElement);
                Assert.Same(program.GraphingSystem.GlobalGraphProperties, TestPrograms.Find<SmartPropertyGrid>(program.Workspace).SelectedObject);
            }
            finally
            {
                program.Workspace.Close();
            }
        }

        [Fact]
        public void ADataSetsLabelAndPropertiesCannotBeEdited()
        {
            var program = TestPrograms.Start();
            try
            {
                program.ElementRepository.AddElement(Common.DataSetTypeId, new DataSet("DataSet 1"));
                var tree = TestPrograms.Find<TreeView>(program.ProjectView);
                // Node 2 holds data sets; the data set just added is its first child.
                tree.SelectedNode = tree.Nodes[2].Nodes[0];
                var grid = TestPrograms.Find<DataGridView>(TestPrograms.Find<SmartPropertyGrid>(program.Workspace));

                tree.SelectedNode.BeginEdit();
                // BeginEdit is refused, so the label cannot be renamed from the tree.
                Assert.False(tree.SelectedNode.IsEditing);
                // Skip(1) leaves out the grid's first row; the remaining rows, trimmed, must be
                // exactly these four in this order.
                var rows = grid.Rows.Cast<DataGridViewRow>().Skip(1).ToList();
                Assert.Equal(new[] { "Name", "Record Count", "Start Time", "Duration" }, rows.Select(r => ((string)r.Cells[0].Value).Trim()));
                // Every one of those rows must be read-only.
                Assert.All(rows, r => Assert.True(r.ReadOnly));
            }
            finally
            {
                program.Workspace.Close();
            }
        }
    }
}
