/*
 * Shows a plot in the shared grid as a "General" category with Name and Color rows bound to the
 * plot's properties. No ReadOnlyAttribute is given, so both rows can be edited, and the Color row
 * edits through an AlphaColorPicker drop-down. No handlers are attached, so unloading has nothing
 * to undo.
 */
using System;
using System.Windows.Forms;
using TorteDex.SensorExplorer.Model.Graphing;
using TorteDex.SensorExplorer.Model.Ui.Properties;
using VisualHint.SmartPropertyGrid;
using PropertyGrid = VisualHint.SmartPropertyGrid.PropertyGrid;

namespace TorteDex.SensorExplorer.Views.ItemProperty.UiProperties
{
    public class PlotProperties : IUiProperties
    {
        public Plot Plot { get; private set; }

        public PlotProperties(Plot plot)
        {
            Plot = plot;
        }

        #region IUiProperties

        public UiPropertyMode Mode
        {
            get { throw new NotImplementedException(); }
        }

        public Control CustomView
        {
            get { throw new NotImplementedException(); }
        }

        public event EventHandler RepopulatePropertyGridRequired;

        public void PopulatePropertyGrid(PropertyGrid propertyGrid)
        {
            // The category takes id 1, Name takes id 2 and Color takes id 3.
            int id = 1;

            PropertyEnumerator rootGeneral = propertyGrid.AppendRootCategory(id++, "General");
            propertyGrid.AppendProperty(rootGeneral, id++, "Name", Plot, "Name", "The plot's name.");
            // The drop-down content attribute makes the grid use AlphaColorPicker as the editor
            // for this row.
            propertyGrid.AppendProperty(rootGeneral, id++, "Color", Plot, "Color", "The displayed color for the plot.", new PropertyDropDownContentAttribute(typeof(AlphaColorPicker)));

        }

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
