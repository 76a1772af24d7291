using System;

namespace TorteDex.SensorExplorer.Views.Projects
{
    /// <summary>
    /// Specifies arguments provided with a request to modify the project.
    /// </summary>
    public class RequestActionEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the type of action that is requested.
        /// </summary>
        public RequestAction ActionType { get; private set; }


        /// <summary>
        /// Gets any arguments that may be needed to perform this action.
        /// </summary>
        public object ActionArguments { get; private set; }
        
        
        /// <summary>
        /// Sets the values of properties in this class.
        /// </summary>
        public RequestActionEventArgs(RequestAction actionType, object actionArguments)
        {
            // Both values are set only here and cannot change afterwards. ActionArguments may be
            // null when the action needs no arguments.
            ActionType = actionType;
            ActionArguments = actionArguments;
        }
    }
}
