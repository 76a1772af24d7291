using System.Linq;
using System.Windows.Forms;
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
                var sensorsFolder = TestPrograms.Find<TreeView>(program.ProjectView).Nodes[0];
                var sensor = new Sensor("VN-100 Test", null);

                program.ElementRepository.AddElement(Common.SensorTypeId, sensor);
                Assert.Equal("VN-100 Test", sensorsFolder.Nodes.Cast<TreeNode>().Single().Text);
                Assert.Equal("Data Streams", sensorsFolder.Nodes[0].Nodes[0].Text);
                Assert.Equal("VN-100 Test", program.SensorList.ItemList.Single().Name);

                program.ElementRepository.RemoveElement(Common.SensorTypeId, sensor);
                Assert.Empty(sensorsFolder.Nodes);
                Assert.Empty(program.SensorList.ItemList);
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
                tree.SelectedNode = tree.Nodes[1].Nodes[0];

                Assert.Equal("(all graphs)", tree.SelectedNode.Text);
                Assert.Same(program.GraphingSystem.GlobalGraphOptions, program.ElementRepository.PrimarySelectedElement);
                Assert.Same(program.GraphingSystem.GlobalGraphProperties, TestPrograms.Find<SmartPropertyGrid>(program.Workspace).SelectedObject);
            }
            finally
            {
                program.Workspace.Close();
            }
        }

        [Fact]
        public void ADataSetRenameInThePropertiesPageAcceptsAValidNameAndRefusesADuplicate()
        {
            var program = TestPrograms.Start();
            try
            {
                var first = new DataSet("DataSet 1");
                program.ElementRepository.AddElement(Common.DataSetTypeId, first);
                program.ElementRepository.AddElement(Common.DataSetTypeId, new DataSet("DataSet 2"));
                var tree = TestPrograms.Find<TreeView>(program.ProjectView);
                tree.SelectedNode = tree.Nodes[2].Nodes.Cast<TreeNode>().Single(n => n.Text == "DataSet 1");
                var grid = TestPrograms.Find<DataGridView>(TestPrograms.Find<SmartPropertyGrid>(program.Workspace));

                EditValue(grid, "Name", "Renamed");
                Assert.Equal("Renamed", first.Name);

                var dialogs = TestPrograms.DismissingDialogs(() => EditValue(grid, "Name", "DataSet 2"));
                Assert.Equal("Renamed", first.Name);
                Assert.Contains("The provided value is invalid.", dialogs.Single());
            }
            finally
            {
                program.Workspace.Close();
            }
        }

        /// <summary>
        /// Types a value into the grid row of that name, as the user does.
        /// </summary>
        private static void EditValue(DataGridView grid, string rowName, string text)
        {
            var row = grid.Rows.Cast<DataGridViewRow>().Single(r => ((string)r.Cells[0].Value).Trim() == rowName);
            grid.CurrentCell = row.Cells[1];
            grid.BeginEdit(true);
            grid.EditingControl.Text = text;
            grid.EndEdit();
        }
    }
}
