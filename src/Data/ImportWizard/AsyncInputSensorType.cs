namespace TorteDex.SensorExplorer.Views.Data.ImportWizard
{
    /// <summary>
    /// The type of sensor expected to be attached and outputting data.
    /// </summary>
    public enum AsyncInputSensorType
    {
#pragma warning disable 1591
        // N.B.: Names are specific and should be used in many ways
        // as plain strings, so ensure that they map correctly.
        Vn100,
        /// <summary>
        /// Vn200 is matched as a plain string elsewhere, so renaming or reordering members breaks
        /// that mapping.
        /// </summary>
        Vn200
#pragma warning restore 1591
    }
}
