/*
 * Shows a data stream in the shared grid as an "Information" category with four read-only rows
 * bound to the stream's Name, Type, Units and SourceId properties. No handlers are attached, so
 * there is nothing to undo when the grid is unloaded.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using TorteDex.SensorExplorer.Model;
using TorteDex.SensorExplorer.Model.Ui.Properties;
using VisualHint.SmartPropertyGrid;
using PropertyGrid = VisualHint.SmartPropertyGrid.PropertyGrid;

namespace TorteDex.SensorExplorer.Views.ItemProperty.UiProperties
{
    public class DataStreamProperties : IUiProperties
    {
        public DataStream DataStream { get; private set; }

        public DataStreamProperties(DataStream dataStream)
        {
            DataStream = dataStream;
        }

        #region IUiProperties
        
        public UiPropertyMode Mode
        {
            get { return UiPropertyMode.PropertyGrid; }
        }

        public Control CustomView
        {
            get { throw new NotImplementedException(); }
        }

        public event EventHandler RepopulatePropertyGridRequired;

        public void PopulatePropertyGrid(PropertyGrid propertyGrid)
        {
            // The category takes id 1 and the four rows take ids 2 to 5.
            int id = 1;

            PropertyEnumerator rootInformation = propertyGrid.AppendRootCategory(id++, "Information");
            propertyGrid.AppendProperty(rootInformation, id++, "Name", DataStream, "Name", "The DataStream name.", new ReadOnlyAttribute(true));
            propertyGrid.AppendProperty(rootInformation, id++, "Data Type", DataStream, "Type", "The underlying data type.", new ReadOnlyAttribute(true));
            propertyGrid.AppendProperty(rootInformation, id++, "Units", DataStream, "Units", "The DataStream units.", new ReadOnlyAttribute(true));
            propertyGrid.AppendProperty(rootInformation, id++, "Source ID", DataStream, "SourceId", "The DataStream's source ID.", new ReadOnlyAttribute(true));
        }

        /// <summary>
        /// Left empty because PopulatePropertyGrid subscribes to nothing.
        /// </summary>
        public void UnloadPropertyGrid(PropertyGrid propertyGrid)
        {
        }

        public void ResyncProperties()
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
