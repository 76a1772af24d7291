namespace TorteDex.SensorExplorer.Views.Filtering
{
    using System;
    using Model;
    using Model.Data;

    /// <summary>
    /// A filter simulator for the VN-100 IMU/AHRS filters.
    /// </summary>
    public interface IVn100FilterSimulatorView
    {
        /// <summary>
        /// Event fired when the user request the simulation to start.
        /// </summary>
        event EventHandler RequestStartSimulation;

        /// <summary>
        /// Gets the selected data set used as inputs to the filter.
        /// </summary>
        /// <remarks>
        /// If none selected, this should be <c>null</c>.
        /// </remarks>
        IDataSet SelectedInputDataSet { get; }

        /// <summary>
        /// Gets the selected data stream used for acceleration.
        /// </summary>
        /// <remarks>
        /// If not selected this should be <c>null</c>.
        /// </remarks>
        DataStream SelectedAccelerationDataStream { get; }

        /// <summary>
        /// Gets the selected data stream used for magnetic.
        /// </summary>
        /// <remarks>
        /// If not selected this should be <c>null</c>.
        /// </remarks>
        DataStream SelectedMagneticDataStream { get; }

        /// <summary>
        /// Gets the selected data stream used for angular rate.
        /// </summary>
        /// <remarks>
        /// If not selected this should be <c>null</c>.
        /// </remarks>
        DataStream SelectedAngularRateDataStream { get; }

        /// <summary>
        /// Gets or sets the current progress of the simulation.
        /// </summary>
        /// <remarks>
        /// Value is from 0 to 100 inclusive (returning the percentage complete).
        /// </remarks>
        double CurrentSimulationProgress { get; set; }
    }
}
