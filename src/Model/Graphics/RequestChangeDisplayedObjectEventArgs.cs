/*
 * Event data for requests to change what the 3D views draw and how they project it; each class
 * carries one enum value, set in its constructor and read-only afterwards.
 */
using System;

namespace TorteDex.SensorExplorer.Model.Graphics
{
    public class RequestChangeDisplayedObjectEventArgs : EventArgs
    {
        public RequestChangeDisplayedObjectEventArgs(DisplayedObject displayedObject)
        {
            DisplayedObject = displayedObject;
        }

        public DisplayedObject DisplayedObject { get; private set; }
    }

    public class RequestChangeProjectionEventArgs : EventArgs
    {
        public RequestChangeProjectionEventArgs(ProjectionType projection)
        {
            Projection = projection;
        }

        public ProjectionType Projection { get; private set; }
    }
}
