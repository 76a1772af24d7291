/*
 * Shows one recorded data set as a tree node with a fixed Data Streams folder, holding one child
 * node for each stream the set had when the node was built. The icon and label follow the
 * RecordingState and the data set's Name and StartTime. They are refreshed whenever State is set,
 * or when the model raises PropertyChanged for those names. The context menu is suppressed during
 * recording; its delete, playback and export requests are re-raised as node events with this node
 * as sender. Renames must pass the data system's validity check first.
 */
using System;
using TorteDex.SensorExplorer.Model.Data;
using ComponentFactory.Krypton.Toolkit;
using TorteDex.SensorExplorer.Views.Projects.ContextMenus;
using TorteDex.SensorExplorer.Model;
using TorteDex.SensorExplorer.Model.ProgramSystem;
using System.ComponentModel;
using System.Windows.Forms;

namespace TorteDex.SensorExplorer.Views.Projects.TreeNodes
{
	class DataSetTreeNode : ModelObjectTreeNode<IDataSet>
	{
		public enum RecordingState
		{
			Idle,
			Recording,
			Playback
		}

		private PvTreeNode _nodeDataStreams;
		private readonly IDataSystem _dataSystem;
		private readonly IProgram _program;

		/// <summary>
		/// Starts Idle, which matches the recording image passed to the base constructor.
		/// </summary>
		private RecordingState _state = RecordingState.Idle;
		public RecordingState State
		{
			get { return _state; }
			// Setting the state refreshes both icon and label, because while recording the label
			// shows a Recording marker in place of the start time.
			set 
			{
				_state = value;
				SyncImageIndex();
				SyncName();
			}
		}

		public DataSetTreeNode(ProjectView associatedProjectView, IDataSet dataSet, IDataSystem dataSystem, IProgram program)
			: base(associatedProjectView, dataSet, PvUtils.DataRecordingImageIndex)
		{
			_dataSystem = dataSystem;
			_program = program;
			ModelObject.PropertyChanged += DataSetPropertyChanged;
			AllowModifyingText = false;
			// The folder must exist before the loop below, since DataStreamAdded adds into it.
			CreateTopLevelFolders();
			foreach (var ds in ModelObject.DataStreams)
				DataStreamAdded(ds);
			SyncName();
		}

		public override void DisplayContextMenu()
		{
			// No menu is offered while recording, so none of its requests can be raised
			// mid-recording.
			if (State == RecordingState.Recording)
				return;

			DataSetContextMenu mnu = new DataSetContextMenu(
				AssociatedProjectView,
				ModelObject,
				_program
			);

			mnu.RequestDeleteDataSet += ContextMenuRequestDeleteDataSet;
			mnu.RequestPlaybackDataSet += ContextMenuRequestPlaybackDataSet;
			mnu.RequestExportDataSet += ContextMenuRequestExportDataSet;

			mnu.Show(this);
		}

		public event EventHandler RequestDeleteRecording;
		public event EventHandler RequestPlaybackRecording;
		public event EventHandler RequestExportRecording;

		void ContextMenuRequestExportDataSet(object sender, SingleValueEventArgs<IDataSet> e)
		{
			// The data set from the menu's arguments is dropped, so handlers must use the sender
			// node to know which data set is meant.
			if (RequestExportRecording != null)
			{
				RequestExportRecording(this, EventArgs.Empty);
			}
		}

		void ContextMenuRequestPlaybackDataSet(object sender, SingleValueEventArgs<IDataSet> e)
		{
			if (RequestPlaybackRecording != null)
			{
				RequestPlaybackRecording(this, EventArgs.Empty);
			}
		}

		void ContextMenuRequestDeleteDataSet(object sender, SingleValueEventArgs<IDataSet> e)
		{
			if (RequestDeleteRecording != null)
			{
				RequestDeleteRecording(this, EventArgs.Empty);
			}
		}

		void DataStreamAdded(TorteDex.SensorExplorer.Model.DataStream ds)
		{
			DataStreamTreeNode node = new DataStreamTreeNode(AssociatedProjectView, ds);
			_nodeDataStreams.Nodes.Add(node);
		}

		private void SyncImageIndex()
		{
			int imageIndex;
			// A value outside the three enum members, which is possible through an integer cast,
			// throws NotImplementedException.
			if (State == RecordingState.Idle)
				imageIndex = PvUtils.DataRecordingImageIndex;
			else if (State == RecordingState.Recording)
				imageIndex = PvUtils.DataRecordingCurrentlyRecordingImageIndex;
			else if (State == RecordingState.Playback)
				imageIndex = PvUtils.DataRecordingPlayingImageIndex;
			else
				throw new NotImplementedException();

			this.ImageIndex = this.SelectedImageIndex = imageIndex;
		}

		private void CreateTopLevelFolders()
		{
			_nodeDataStreams = new PvTreeNode(AssociatedProjectView, "Data Streams", PvUtils.FolderImageIndex);
			_nodeDataStreams.AllowModifyingText = false;

			Nodes.Add(_nodeDataStreams);
		}

		void DataSetPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			switch (e.PropertyName)
			{
				case "Name":
				case "StartTime":
					SyncName();
					break;
			}
		}

		private void SyncName()
		{
			if (State == RecordingState.Recording)
			{
				Text = string.Format(
				   "{0} (Recording...)",
				   ModelObject.Name
			   );	

				return;
			}

			// DateTime.MinValue marks an unset start time, so a set that never started shows its
			// bare name. Otherwise the label reads Name (long time short date) in the current
			// culture's formats.
			if (ModelObject.StartTime > DateTime.MinValue)
			{
				Text = string.Format(
					"{0} ({1} {2})",
					ModelObject.Name,
					ModelObject.StartTime.ToLongTimeString(),
					ModelObject.StartTime.ToShortDateString()
				);
			}
			else
			{
				Text = ModelObject.Name;
			}
		}

		public override string GetLabelEditValue()
		{
			return ModelObject.Name;
		}

		public override void SetLabelEditValue(string userSuppliedValue)
		{
			// A rejected name is silently ignored, leaving both the model and the label unchanged.
			if (_dataSystem.IsDataSetRenameValid(ModelObject, userSuppliedValue) == false)
				return;

			ModelObject.Name = userSuppliedValue;
		}
	}
}
