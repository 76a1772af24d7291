/*
 * Keeps a "Views" folder node in the project tree with one MapTreeNode child per map in the map
 * system. The constructor subscribes to the maps collection and then adds nodes for the maps
 * already present. Maps added later arrive through MapsCollectionChanged. The folder's context
 * menu offers a new-map request, which is raised again as this node's RequestNewMap event.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using TorteDex.Gis;
using TorteDex.SensorExplorer.Model.Mapping;
using TorteDex.SensorExplorer.Views.Projects.ContextMenus;

namespace TorteDex.SensorExplorer.Views.Projects.TreeNodes
{
    class ViewsFolderTreeNode : PvTreeNode
    {
        #region Fields 

        readonly IMapSystem _mapSystem;

        #endregion Fields 

        #region Constructors (1) 

        public ViewsFolderTreeNode(ProjectView associatedProjectView, IMapSystem mapSystem)
            : base(associatedProjectView, "Views", PvUtils.FolderImageIndex)
        {
            _mapSystem = mapSystem;

            AllowModifyingText = false;

            _mapSystem.Maps.CollectionChanged += MapsCollectionChanged;

            foreach(var map in _mapSystem.Maps)
            {
                ProcessMapAdded(map);
            }
        }

        #endregion Constructors 

        #region Events (1) 

        public event EventHandler RequestNewMap;

        #endregion Events 

        #region Methods 
        private void MapsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only Add is handled; Remove and every other action throw NotSupportedException.
            switch(e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    {
                        foreach(IMap map in e.NewItems)
                        {
                            ProcessMapAdded(map);
                        }
                    }
                    break;

                default:
                    throw new NotSupportedException();
            }
        }

        private void ProcessMapAdded(IMap map)
        {
            var mapTn = new MapTreeNode(AssociatedProjectView, map);
            // Nodes are appended rather than inserted at the front, so the children follow the
            // collection's order.
            Nodes.Add(mapTn);
        }

        public MapTreeNode GetMapTreeNode(IMap map)
        {
            // Single throws if no child holds this map or if more than one does, and every child
            // must be a MapTreeNode for the Cast to succeed.
            return Nodes.Cast<MapTreeNode>().Where(x => x.ModelObject == map).Single();
        }

        public override void DisplayContextMenu()
        {
            // A new menu is built on each call, and its new-map request is forwarded through
            // ContextMenuRequestNewMap.
            var cm = new ViewsFolderContextMenu();
            cm.RequestNewMap += ContextMenuRequestNewMap;
            cm.Show(this);
        }

        private void ContextMenuRequestNewMap(object sender, EventArgs e)
        {
            if(RequestNewMap != null)
                RequestNewMap(this, EventArgs.Empty);
        }

        #endregion Methods 
    }
}
