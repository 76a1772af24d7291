using System;
using System.Windows.Forms;
using PropertyGrid = VisualHint.SmartPropertyGrid.PropertyGrid;

namespace TorteDex.SensorExplorer.Model.Ui.Properties
{
    /// <summary>
    /// How the Properties page shows an element.
    /// </summary>
    public enum UiPropertyMode
    {
        PropertyGrid,
        SelectedObject,
        UserDefined
    }

    /// <summary>
    /// The properties of an element, as the Properties page shows them.
    /// </summary>
    public interface IUiProperties
    {
        UiPropertyMode Mode { get; }

        Control CustomView { get; }

        event EventHandler RepopulatePropertyGridRequired;

        void PopulatePropertyGrid(PropertyGrid propertyGrid);

        void UnloadPropertyGrid(PropertyGrid propertyGrid);

        void ResyncProperties();
    }
}
