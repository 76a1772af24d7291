using System;
using TorteDex.SensorExplorer.Model;

namespace TorteDex.SensorExplorer.Views.Graphing
{
	/// <summary>
	/// Requested to add a new data stream.
	/// </summary>
	/// <seealso cref="System.EventArgs" />
	public class RequestAddDataStream : EventArgs
	{
		/// <summary>
		/// 	Gets or sets the data stream.
		/// </summary>
		/// <value>
		/// 	The data stream.
		/// </value>
		public DataStream DataStream { get; set; }

		/// <summary>
		/// 	Initializes a new instance of the <see cref="RequestAddDataStream" /> class.
		/// </summary>
		public RequestAddDataStream()
		{
		}

		/// <summary>
		/// 	Initializes a new instance of the <see cref="RequestAddDataStream" /> class.
		/// </summary>
		/// <param name="dataStream"> The data stream. </param>
		public RequestAddDataStream(DataStream dataStream)
		{
			// The stream is stored as given; null is not rejected.
			DataStream = dataStream;
		}
	}
}
