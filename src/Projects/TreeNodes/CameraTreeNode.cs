/*
 * Shows a 3D camera, or the absence of one, as a project tree node. A null camera gets the
 * no-object image, an italic "No Camera Selected" label and no editing. A real camera's node shows
 * and edits its Name and follows later Name changes.
 */
using System.ComponentModel;
using System.Drawing;
using TorteDex.Gis;

namespace TorteDex.SensorExplorer.Views.Projects.TreeNodes
{
    /// <summary>
    /// A tree node that represents a 3D camera.
    /// </summary>
    internal class CameraTreeNode : ModelObjectTreeNode<ICamera>
    {
        public CameraTreeNode(ProjectView associatedProjectView, ICamera camera) : base (associatedProjectView, camera, (camera == null) ? PvUtils.NoObjectImageIndex : PvUtils.WebCamImageIndex)
        {
            if (ModelObject == null)
            {
                this.AllowModifyingText = false;
            }
            else
            {
                this.AllowModifyingText = true;

                this.ModelObject.PropertyChanged += ModelObjectPropertyChanged;
            }

            SyncCameraName();
        }

        private void ModelObjectPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only Name changes update the node; all other property changes are ignored.
            switch (e.PropertyName)
            {
                case "Name":
                    SyncCameraName();
                    break;
            }
        }

        public override string GetLabelEditValue()
        {
            return this.ModelObject.Name;
        }

        public override void SetLabelEditValue(string userSuppliedValue)
        {
            this.ModelObject.Name = userSuppliedValue;
        }

        private void SyncCameraName()
        {
            if (ModelObject == null)
            {
                this.Text = "No Camera Selected";
                // The italic font marks the placeholder. This branch runs only from the
                // constructor, because a null camera never gets a PropertyChanged subscription.
                NodeFont = new Font("Segoe UI", 9F, FontStyle.Italic);
            }
            else
            {
                this.Text = ModelObject.Name;
            }
        }
    }
}
