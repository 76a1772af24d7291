using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

namespace TorteDex.SensorExplorer.Views.ItemList
{
	/// <summary>
	/// The ItemListItem class contains the data for what the user can see as well as the object data
	/// which is to be stored.
	/// </summary>
	public class ItemListItem : INotifyPropertyChanged
	{
		#region Member Data

		/// <summary>
		/// Object carried by the item; ItemListView casts it to Sensor when commands are present
		/// and puts it into drag data.
		/// </summary>
		private object _tag;
		private Image _displayImage;
		private string _name;
		private Type _preferredDragDropType;
		#endregion

		#region Events

		public event PropertyChangedEventHandler PropertyChanged;


		#endregion

		#region Properties

		/// <summary>
		/// Setters always raise PropertyChanged, even when the new value equals the old.
		/// </summary>
		public object Tag
		{
			get { return _tag; }
			set
			{
				_tag = value;
				OnPropertyChanged("Tag");
			}
		}

		public Image DisplayImage
		{
			get { return _displayImage; }
			set
			{
				_displayImage = value;
				OnPropertyChanged("DisplayImage");
			}
		}


		/// <summary>
		/// Gets or sets the name.
		/// </summary>
		/// <value> The name. </value>
		public string Name
		{
			get { return _name; }
			set
			{
				_name = value;
				OnPropertyChanged("Name");
			}
		}

		public Type PreferredDragDropType
		{
			get { return _preferredDragDropType; }
			set
			{
				_preferredDragDropType = value;
				OnPropertyChanged("PreferredDragDropType");
			}
		}
		/// <summary>
		/// Maps menu text to handler; when null no context menu is built. Unlike the other
		/// properties, setting it raises no notification, and changes after the item is added are
		/// not reflected.
		/// </summary>
		public Dictionary<string, EventHandler> CommonDeviceCommands { get; set; }
		#endregion

		#region Methods

		protected void OnPropertyChanged(string propertyName)
		{
			// Copying the delegate first keeps an unsubscribe on another thread from nulling it
			// between check and call.
			var pPropertyChanged = PropertyChanged;
			if (pPropertyChanged != null)
			{
				pPropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		#endregion
	}
}
