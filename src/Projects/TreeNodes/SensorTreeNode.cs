/*
 * Shows a connected sensor as a tree node with a Data Streams folder, plus a Polling Agents folder
 * when the hacks service says the sensor supports them. It listens to the data system's whole
 * stream collection. It keeps in its folder only the streams that the sensor system maps back to
 * this sensor, adding and removing child nodes as the collection changes. The label and icon
 * follow the sensor's Name and Image properties. Context-menu requests are re-raised as node
 * events, with the sensor attached wherever the menu sent only a value.
 */
using System;
using System.Collections.Generic;
using TorteDex.SensorExplorer.Model;
using System.ComponentModel;
using System.Collections.Specialized;
using TorteDex.SensorExplorer.Model.Systems;
using System.Linq;
using TorteDex.SensorExplorer.Views.Projects.ContextMenus;
using TorteDex.SensorExplorer.Model.ProgramSystem;
using TorteDex.SensorExplorer.Model.Data;

namespace TorteDex.SensorExplorer.Views.Projects.TreeNodes
{
	class SensorTreeNode : ModelObjectTreeNode<Sensor>
	{
		private readonly IHacks _hacks;
		private readonly IDictionary<string, object> _commonCommands;
		private readonly IDataSystem _dataSystem;
		private readonly ISensorSystem _sensorSystem;
		private readonly IProgram _program;

		/// <summary>
		/// Null when the sensor does not support polling agents.
		/// </summary>
		private PvTreeNode _nodePollingAgents;
		private PvTreeNode _nodeDataStreams;
		private PvTreeNode _nodeDerivedDataStreams;
		private readonly IHostHelper _hostHelper;

		public event EventHandler<SingleValueEventArgs<Sensor>> RequestRemoveSensor;
		public event EventHandler<DoubleValueEventArgs<Sensor, int>> RequestNewPollingAgent;
		public event EventHandler<DoubleValueEventArgs<Sensor, object>> RequestPerformSensorCommand;
		public event EventHandler<SingleValueEventArgs<Sensor>> RequestPlaceAsCameraInNewMap;

		public SensorTreeNode(ProjectView associatedProjectView, Sensor sensor, int imageIndex, IHacks hacks, 
			IDictionary<string, object> commonCommands, IDataSystem dataSystem, ISensorSystem sensorSystem, IProgram program, IHostHelper hostHelper)
			: base(associatedProjectView, sensor, imageIndex)
		{
			_hacks = hacks;
			_commonCommands = commonCommands;
			_dataSystem = dataSystem;
			_sensorSystem = sensorSystem;
			_program = program;
			_hostHelper = hostHelper;
			AllowModifyingText = false;

			ModelObject.PropertyChanged += SensorPropertyChanged;
			// The folders are created before subscribing, so DataStreamAdded always finds the Data
			// Streams folder. The stream collection is shared by every sensor, so each sensor node
			// receives every change and filters by owner.
			CreateTopLevelFolders();
			((INotifyCollectionChanged)_dataSystem.DataStreams).CollectionChanged += DataStreamsCollectionChanged;

			// Only the label is synced here; SyncSensorImage runs only when the sensor later
			// raises a change for Image.
			SyncSensorName();
		}

		/// <summary>
		/// Matches by reference and returns the first child for that stream, or null if the folder
		/// holds none.
		/// </summary>
		public DataStreamTreeNode GetDataStreamNode(DataStream dataStream)
		{
			foreach (DataStreamTreeNode node in this._nodeDataStreams.Nodes)
			{
				if (node.ModelObject == dataStream)
					return node;
			}

			return null;
		}

		void DataStreamsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// Only Add and Remove are handled; any other action, such as Reset, throws
			// NotSupportedException.
			switch (e.Action)
			{
				case NotifyCollectionChangedAction.Add:
					foreach (DataStream ds in e.NewItems)
						this.DataStreamAdded(ds);
					break;
				case NotifyCollectionChangedAction.Remove:
					foreach (DataStream ds in e.OldItems)
						this.DataStreamRemoved(ds);
					break;
				default:
					throw new NotSupportedException();
			}
		}

		void DataStreamAdded(DataStream ds)
		{
			Sensor sensor = _sensorSystem.GetAssociatedSensorSource(ds);

			// is the data stream owned by our sensor?  if not, bail out
			if (sensor == null || sensor != this.ModelObject)
				return;

			DataStreamTreeNode node = new DataStreamTreeNode(AssociatedProjectView, ds);
			_nodeDataStreams.Nodes.Add(node);
		}

		void DataStreamRemoved(DataStream ds)
		{
			Sensor sensor = _sensorSystem.GetAssociatedSensorSource(ds);

			// is the data stream owned by our sensor?  if not, bail out
			if (sensor == null || sensor != this.ModelObject)
				return;

			// Children are copied into a list first because removing from Nodes while enumerating
			// it would break the enumeration. Every child bound to the stream is removed, not only
			// the first.
			List<DataStreamTreeNode> childNodesToRemove = new List<DataStreamTreeNode>(this._nodeDataStreams.Nodes.Cast<DataStreamTreeNode>());

			foreach (DataStreamTreeNode childNode in childNodesToRemove)
			{
				if (childNode.ModelObject == ds)
					this._nodeDataStreams.Nodes.Remove(childNode);
			}
		}

		public override void DisplayContextMenu()
		{
			// A new menu is built each time it is shown, so its handlers are wired here each time.
			SensorContextMenu ctxMenu = new SensorContextMenu(AssociatedProjectView, this.ModelObject, _commonCommands, _hacks, _program, _sensorSystem);
			ctxMenu.RequestDisconnectSensor += ContextMenuRequestDisconnectSensor;
			ctxMenu.RequestNewPollingAgent += ContextMenuRequestNewPollingAgent;
			ctxMenu.RequestPerformSensorCommand += ContextMenuRequestPerformSensorCommand;
			ctxMenu.RequestPlaceAsCameraInNewMap += ContextMenuRequestPlaceAsCameraInNewMap;
			ctxMenu.Show(this);
		}

		private void ContextMenuRequestPlaceAsCameraInNewMap(object sender, SingleValueEventArgs<Sensor> e)
		{
			if (RequestPlaceAsCameraInNewMap != null)
			{
				// The menu's arguments pass through unchanged; only the sender becomes this node.
				RequestPlaceAsCameraInNewMap(this, e);
			}
		}

		void ContextMenuRequestPerformSensorCommand(object sender, SingleValueEventArgs<object> e)
		{
			if (RequestPerformSensorCommand != null)
			{
				// The menu reports only the chosen command object, so the sensor is paired with it
				// here. The polling interval int below is paired the same way.
				RequestPerformSensorCommand(
					this,
					new DoubleValueEventArgs<Sensor, object>(this.ModelObject, e.Item)
				);
			}
		}

		void ContextMenuRequestNewPollingAgent(object sender, SingleValueEventArgs<int> e)
		{
			if (RequestNewPollingAgent != null)
			{
				RequestNewPollingAgent(
					this,
					new DoubleValueEventArgs<Sensor, int>(this.ModelObject, e.Item)
				);
			}
		}

		void ContextMenuRequestDisconnectSensor(object sender, SingleValueEventArgs<Sensor> e)
		{
			if (RequestRemoveSensor != null)
			{
				RequestRemoveSensor(this, e);
			}
		}

		private void CreateTopLevelFolders()
		{
			this._nodeDataStreams = new PvTreeNode(AssociatedProjectView, "Data Streams", PvUtils.FolderImageIndex);
			this._nodeDataStreams.AllowModifyingText = false;

			// For example, if SupportsPollingAgents returns false, the node has one child folder,
			// Data Streams, and _nodePollingAgents stays null.
			if (_hacks.SupportsPollingAgents(this.ModelObject))
			{
				this._nodePollingAgents = new PvTreeNode(AssociatedProjectView, "Polling Agents", PvUtils.FolderImageIndex);
				this._nodePollingAgents.AllowModifyingText = false;
			}

			Nodes.Add(_nodeDataStreams);
			if (_nodePollingAgents != null)
				Nodes.Add(_nodePollingAgents);
		}

		private void SensorPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			switch (e.PropertyName)
			{
				case "Name":
					SyncSensorName();
					break;

				case "Image":
					SyncSensorImage();
					break;
			}
		}

		private void SyncSensorImage()
		{
			int imageIndex;

			// A sensor with no image falls back to the shared placeholder icon; otherwise the
			// index comes from the host helper.
			if (ModelObject.Image == null)
				imageIndex = PvUtils.NoSensorImageProvidedImageIndex;
			else
				imageIndex = _hostHelper.RegisterImageOrGetExisting(ModelObject.Image);

			this.ImageIndex = this.SelectedImageIndex = imageIndex;
		}

		private void PollingAgentsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// Only additions are handled; any other change throws NotImplementedException.
			switch(e.Action)
			{
				case NotifyCollectionChangedAction.Add:
					foreach (IPollingAgent agent in e.NewItems)
						this.ProcessNewPollingAgent(agent);
					break;

				default:
					throw new NotImplementedException();
			}
		}

		private void ProcessNewPollingAgent(IPollingAgent pollingAgent)
		{
			// if the polling agent doesn't reference our sensor, then we must abort
			if (_hacks.GetAssociatedSensorForPollingAgent(pollingAgent) != this.ModelObject)
				return;

			PollingAgentTreeNode node = new PollingAgentTreeNode(pollingAgent);
			_nodePollingAgents.Nodes.Add(node);
		}

		private void SyncSensorName()
		{
			this.Text = this.ModelObject.Name;
		}
	}
}
