namespace TorteDex.SensorExplorer.Views.ItemList
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;

    /// <summary>
    /// A view containing a list of items that the user can select.
    /// </summary>
    public interface IItemListView
    {
        /// <summary>
        /// Fired when the user wishes to add a new item.
        /// </summary>
        event EventHandler RequestAddItem;

        /// <summary>
        /// Fired when the user wishes to remove an item.
        /// </summary>
        event EventHandler RequestRemoveItem;

        /// <summary>
        /// Gets the list of all entries in the list.
        /// </summary>
        ICollection<ItemListItem> ItemList { get; }

        /// <summary>
        /// Gets the currently selected items in the list.
        /// </summary>
        ObservableCollection<ItemListItem> SelectedItems { get; }

        /// <summary>
        /// Gets or sets whether or not drag/drop of items in the list is enabled.
        /// </summary>
        bool CanDragDrop { get; set; }

        /// <summary>
        /// Gets or sets whether the view options should be enabled.
        /// </summary>
        bool IsViewOptionsEnabled { get; set; }
    }
}
