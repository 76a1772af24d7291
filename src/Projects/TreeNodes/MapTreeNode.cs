/*
 * A tree node for a map that keeps its label equal to the map's Name and holds one child node for
 * the map's main camera. The map's PropertyChanged notifications drive SyncName and
 * SyncMainCamera. Label edits are written back to the map's Name.
 */
using System;
using System.ComponentModel;
using TorteDex.Gis;
using TorteDex.SensorExplorer.Model.ProgramSystem;

namespace TorteDex.SensorExplorer.Views.Projects.TreeNodes
{
    class MapTreeNode : ModelObjectTreeNode<IMap>
    {
        #region Fields (1) 

        private CameraTreeNode _mainCameraTreeNode;

        #endregion Fields 

        #region Constructors (1) 

        public MapTreeNode(ProjectView associatedProjectView, IMap map)
            : base(associatedProjectView, map, PvUtils.EarthImageIndex)
        {
            ModelObject.PropertyChanged += ModelObjectPropertyChanged;

            SyncName();
            SyncMainCamera();
        }

        #endregion Constructors 

        #region Methods (5) 

        // Private Methods (3) 

        private void ModelObjectPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch(e.PropertyName)
            {
                case "Name":
                    SyncName();
                    break;

                case "MainCamera":
                    SyncMainCamera();
                    break;
            }
        }

        private void SyncMainCamera()
        {
            // The old camera node is replaced rather than updated: it is removed, and a new node
            // is built for the current MainCamera.
            if(_mainCameraTreeNode != null)
            {
                Nodes.Remove(_mainCameraTreeNode);
            }

            _mainCameraTreeNode = new CameraTreeNode(AssociatedProjectView, ModelObject.MainCamera);
            Nodes.Add(_mainCameraTreeNode);
        }

        public override string GetLabelEditValue()
        {
            return ModelObject.Name;
        }

        public override void SetLabelEditValue(string userSuppliedValue)
        {
            // Exceptions from setting Name are caught and discarded. The visible text changes only
            // through the Name notification, which SyncName handles.
            try
            {
                ModelObject.Name = userSuppliedValue;
            }
            catch(Exception)
            {
            }
        }

        private void SyncName()
        {
            Text = ModelObject.Name;
        }
        #endregion Methods 
    }
}
