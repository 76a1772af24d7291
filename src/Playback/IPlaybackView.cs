namespace TorteDex.SensorExplorer.Views.Playback
{
    using System;
    using Model;

    /// <summary>
    /// Represents a view for displaying the playback state and allowing the user to change attributes about playing back data.
    /// </summary>
    public interface IPlaybackView
    {
        /// <summary>
        /// Fired when the user has requested to either play or stop the playback.
        /// </summary>
        event EventHandler MasterPlayStopButtonClicked;

        /// <summary>
        /// Fired when the user wants to change the current playback position.
        /// </summary>
        event EventHandler<SingleValueEventArgs<double>> RequestChangePlaybackPosition;

        /// <summary>
        /// Fired when the user wishes to change the playback speed.
        /// </summary>
        event EventHandler<SingleValueEventArgs<double>> RequestChangePlaybackSpeed;
    }
}
