/*
 * Presents the element repository's sensors as child nodes of a "Sensors" folder and funnels every
 * sensor-level request out through this folder's events. The constructor registers a change
 * listener for the sensor type id, then builds a node for each sensor already in the repository.
 * Add and Remove notifications later add or drop nodes. Each SensorTreeNode is built with an image
 * index, the sensor's common commands and several services held here, and its four request events
 * are relayed with their args unchanged. Lookups assume every child is a SensorTreeNode and that
 * each sensor has exactly one node.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Collections.Specialized;

using TorteDex.SensorExplorer.Model;
using TorteDex.SensorExplorer.Model.Data;
using TorteDex.SensorExplorer.Model.Graphing;
using TorteDex.SensorExplorer.Model.Systems;
using TorteDex.SensorExplorer.Model.ProgramSystem;

using TorteDex.SensorExplorer.Views.Projects.ContextMenus;


namespace TorteDex.SensorExplorer.Views.Projects.TreeNodes
{
    internal class SensorsFolderTreeNode : PvTreeNode
    {
        /// <summary>
        /// Turns a sensor's image into an image index and is also handed on to each sensor node.
        /// </summary>
        private readonly IHostHelper _hostHelper;
        /// <summary>
        /// _hacks, _dataSystem and _program are read here only to pass them into each
        /// SensorTreeNode built in SensorAdded.
        /// </summary>
        private readonly IHacks _hacks;
        /// <summary>
        /// Provides each sensor's common commands and is also passed to the sensor node.
        /// </summary>
        private readonly ISensorSystem _sensorSystem;
        private readonly IDataSystem _dataSystem;
        private readonly IElementRepository _elementRepo;
        private readonly IProgram _program;
        public event EventHandler RequestAddSensor;
        public event EventHandler<SingleValueEventArgs<Sensor>> RequestRemoveSensor;
        /// <summary>
        /// These three events and RequestPlaceAsCameraInNewMap are raised only when the matching
        /// event fires on a child sensor node.
        /// </summary>
        public event EventHandler<DoubleValueEventArgs<Sensor, object>> RequestPerformSensorCommand;
        public event EventHandler<DoubleValueEventArgs<Sensor, int>> RequestNewPollingAgent;
        public event EventHandler<SingleValueEventArgs<Sensor>> RequestPlaceAsCameraInNewMap;

        public SensorsFolderTreeNode(ProjectView associatedProjectView, IHostHelper hostHelper, IHacks hacks, ISensorSystem sensorSystem, IDataSystem dataSystem, IElementRepository elementRepo, IProgram program)
            : base(associatedProjectView, "Sensors", PvUtils.FolderImageIndex)
        {
            this._hostHelper = hostHelper;
            this._hacks = hacks;
            this._sensorSystem = sensorSystem;
            this._dataSystem = dataSystem;
            this._elementRepo = elementRepo;
            this._program = program;
            // Registration happens before the existing sensors are listed and added.
            this._elementRepo.RegisterElementListChangedListener(Common.SensorTypeId, this.SensorsCollectionChanged);

            foreach (Sensor sensor in this._elementRepo.RetrieveElementList(Common.SensorTypeId))
                this.SensorAdded(sensor);

            this.AllowModifyingText = false;
        }

        private void SensorsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
            case NotifyCollectionChangedAction.Add:
                // Each element of e.NewItems is cast to Sensor by the foreach, so an item of
                // another type throws InvalidCastException.
                foreach (Sensor sensor in e.NewItems)
                    this.SensorAdded(sensor);
                break;
            case NotifyCollectionChangedAction.Remove:
                foreach (Sensor sensor in e.OldItems)
                    this.SensorRemoved(sensor);
                break;
            default:
                // Replace, Move and Reset are not supported and throw NotSupportedException.
                throw new NotSupportedException();
            }
        }

        public SensorTreeNode GetSensorTreeNode(Sensor sensor)
        {
            // Throws if the sensor has no node or more than one; Cast also throws if any child is
            // not a SensorTreeNode.
            return (from x in this.Nodes.Cast<SensorTreeNode>()
                    where x.ModelObject == sensor
                    select x).Single<SensorTreeNode>();
        }

        public DataStreamTreeNode GetDataStreamTreeNode(DataStream dataStream)
        {
            // Asks each sensor node in tree order and returns the first data stream node found, or
            // null when no sensor node has one.
            foreach (SensorTreeNode node in Nodes)
            {
                DataStreamTreeNode childDataStreamNode = node.GetDataStreamNode(dataStream);
                if (childDataStreamNode != null)
                    return childDataStreamNode;
            }

            return null;
        }

        public override void DisplayContextMenu()
        {
            SensorsFolderContextMenu sensorsFolderContextMenu = new SensorsFolderContextMenu();
            sensorsFolderContextMenu.RequestAddSensor += this.ContextMenuRequestAddSensor;
            sensorsFolderContextMenu.Show(this);
        }

        private void ContextMenuRequestAddSensor(object sender, EventArgs e)
        {
            // Unlike the data stream folder, this passes the menu's own args through rather than
            // EventArgs.Empty.
            if (this.RequestAddSensor != null)
                this.RequestAddSensor(this, e);
        }

        private void SensorAdded(Sensor sensor)
        {
            int index;
            // A sensor with no image gets the shared placeholder index. Otherwise the index
            // returned by the host helper for that image is used.
            if (sensor.Image == null)
            {
                index = PvUtils.NoSensorImageProvidedImageIndex;
            }
            else
            {
                index = this._hostHelper.RegisterImageOrGetExisting(sensor.Image);
            }

            // The command pairs are copied into a new dictionary with values typed as object;
            // ToDictionary throws ArgumentException if two pairs share a key.
            SensorTreeNode sensorTreeNode = new SensorTreeNode(this.AssociatedProjectView, sensor, index, this._hacks, this._sensorSystem.GetCommonCommandsForDevice(sensor).ToDictionary(kv => kv.Key, kv => (object)kv.Value), this._dataSystem, this._sensorSystem, this._program, this._hostHelper);
            // All four node requests go to the handlers below, each re-raising with this folder as
            // sender and the node's args.
            sensorTreeNode.RequestNewPollingAgent += this.SensorNodeRequestNewPollingAgent;
            sensorTreeNode.RequestPerformSensorCommand += this.SensorNodeRequestPerformSensorCommand;
            sensorTreeNode.RequestRemoveSensor += this.SensorNodeRequestRemoveSensor;
            sensorTreeNode.RequestPlaceAsCameraInNewMap += this.SensorNodeRequestPlaceAsCameraInNewMap;
            this.Nodes.Add(sensorTreeNode);
        }

        private void SensorNodeRequestPlaceAsCameraInNewMap(object sender, SingleValueEventArgs<Sensor> e)
        {
            if (this.RequestPlaceAsCameraInNewMap != null)
                this.RequestPlaceAsCameraInNewMap(this, e);
        }

        private void SensorNodeRequestRemoveSensor(object sender, SingleValueEventArgs<Sensor> e)
        {
            if (this.RequestRemoveSensor != null)
                this.RequestRemoveSensor(this, e);
        }

        private void SensorNodeRequestPerformSensorCommand(object sender, DoubleValueEventArgs<Sensor, object> e)
        {
            if (this.RequestPerformSensorCommand != null)
                this.RequestPerformSensorCommand(this, e);
        }

        private void SensorNodeRequestNewPollingAgent(object sender, DoubleValueEventArgs<Sensor, int> e)
        {
            if (this.RequestNewPollingAgent != null)
                this.RequestNewPollingAgent(this, e);
        }

        private void SensorRemoved(Sensor sensor)
        {
            // Single throws InvalidOperationException if the removed sensor has no node here.
            SensorTreeNode node = (from x in this.Nodes.Cast<SensorTreeNode>()
                                   where x.ModelObject == sensor
                                   select x).Single<SensorTreeNode>();

            this.Nodes.Remove(node);
        }
    }
}
