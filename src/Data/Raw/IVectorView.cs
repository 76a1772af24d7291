namespace TorteDex.SensorExplorer.Views.Data.Raw
{
    using Maths.LinearAlgebra;

    /// <summary>
    /// Represents a vector as represented in a view.
    /// </summary>
    public interface IVectorView
    {
        /// <summary>
        /// Gets or sets the values of the vector.  Must be the same dimension as defined by the call to <see cref="InitializeView"/>.
        /// </summary>
        Vector Values { get; set; }

        /// <summary>
        /// Gets or sets the conversion used to convert a double to a string.
        /// </summary>
        string DoubleToStringConversion { get; set; }

        /// <summary>
        /// Initializes the view with a vector of the specified dimension.
        /// </summary>
        /// <param name="vectorDiminsion">The number of entries in the vector.</param>
        /// <param name="componentDescriptors">The display names for each component of the vector.</param>
        void InitializeView(int vectorDiminsion, string[] componentDescriptors);
    }
}
