/*
 * Mirrors a data system's stream collection as child nodes under a fixed "User Data Streams"
 * folder, and relays the folder menu's request for a new derived stream to this node's own
 * subscribers. The constructor subscribes to the collection's change notifications. Child nodes
 * are created only as Add notifications arrive, and only for streams that have extra information.
 * Remove notifications drop every node bound to the removed stream.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.Specialized;

using TorteDex.SensorExplorer.Model;
using TorteDex.SensorExplorer.Model.Data;
using TorteDex.SensorExplorer.Model.Systems;

using TorteDex.SensorExplorer.Views.Projects.ContextMenus;

namespace TorteDex.SensorExplorer.Views.Projects.TreeNodes
{
    internal class DataStreamFolderTreeNode : PvTreeNode
    {
        /// <summary>
        /// Source of both the observed stream collection and the per-stream extra information that
        /// decides whether a stream gets a node.
        /// </summary>
        private readonly IDataSystem _dataSystem;
        public event EventHandler RequestNewDerivedDataStream;

        public DataStreamFolderTreeNode(ProjectView associatedProjectView, IDataSystem dataStreamBank)
            : base(associatedProjectView, "User Data Streams", PvUtils.FolderImageIndex)
        {
            this._dataSystem = dataStreamBank;
            // The cast requires DataStreams to implement INotifyCollectionChanged, otherwise it
            // throws InvalidCastException.
            this.AllowModifyingText = false;
            ((INotifyCollectionChanged)this._dataSystem.DataStreams).CollectionChanged += this.DataStreamsCollectionChanged;
        }

        public override void DisplayContextMenu()
        {
            // A fresh menu is built on each call, and this folder subscribes to that instance
            // only.
            TorteDex.SensorExplorer.Views.Projects.ContextMenus.UserDataStreamsFolderContextMenu userDataStreamsFolderContextMenu = new TorteDex.SensorExplorer.Views.Projects.ContextMenus.UserDataStreamsFolderContextMenu();
            userDataStreamsFolderContextMenu.RequestNewDerivedDataStream += this.ContextMenuRequestNewDerivedDataStream;
            userDataStreamsFolderContextMenu.Show(this);
        }

        public DataStreamTreeNode GetDataStreamTreeNode(DataStream dataStream)
        {
            // Cast throws InvalidCastException if any child is not a DataStreamTreeNode. The query
            // is lazy, so Count and Single each run it again.
            IEnumerable<DataStreamTreeNode> dataStreamTreeNodes = (from x in base.Nodes.Cast<DataStreamTreeNode>()
                                                                   where x.ModelObject == dataStream
                                                                   select x);
            // No match returns null, while more than one match makes Single throw.
            if (dataStreamTreeNodes.Count() == 0)
                return null;
            else
                return dataStreamTreeNodes.Single<DataStreamTreeNode>();
        }

        private void ContextMenuRequestNewDerivedDataStream(object sender, EventArgs e)
        {
            // Re-raised with this folder as sender and empty args, so subscribers never see the
            // menu object.
            if (this.RequestNewDerivedDataStream != null)
                this.RequestNewDerivedDataStream(this, EventArgs.Empty);
        }

        private void DataStreamsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only Add and Remove are handled; Replace, Move and Reset throw
            // NotSupportedException.
            switch (e.Action)
            {
            case NotifyCollectionChangedAction.Add:
                foreach (DataStream dataStream in e.NewItems)
                    this.DataStreamAdded(dataStream);
                break;
            case NotifyCollectionChangedAction.Remove:
                foreach (DataStream dataStream in e.OldItems)
                    this.DataStreamRemoved(dataStream);
                break;
            default:
                throw new NotSupportedException();
            }
        }

        private void DataStreamAdded(DataStream ds)
        {
            TorteDex.SensorExplorer.Model.Data.DataStreamExtraInformation extraInformation = this._dataSystem.RetrieveDataStreamExtraInformation(ds);
            // Streams for which the data system returns no extra information are left out of the
            // tree.
            if (extraInformation == null)
                return;

            DataStreamTreeNode dataStreamTreeNode = new DataStreamTreeNode(this.AssociatedProjectView, ds);
            this.Nodes.Add(dataStreamTreeNode);
        }

        private void DataStreamRemoved(DataStream ds)
        {
            // ToList takes a snapshot, so nodes can be removed from Nodes inside the loop without
            // changing the sequence being walked. Every node whose model object is ds is removed,
            // not just the first.
            IEnumerable<DataStreamTreeNode> dataStreamTreeNodes = (from x in base.Nodes.Cast<DataStreamTreeNode>()
                                                                   select x).ToList();
            foreach (DataStreamTreeNode dataStreamTreeNode in dataStreamTreeNodes)
            {
                if (dataStreamTreeNode.ModelObject == ds)
                    this.Nodes.Remove(dataStreamTreeNode);
            }
        }
    }
}
