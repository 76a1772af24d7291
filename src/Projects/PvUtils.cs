/*
 * Names fixed positions in the tree's image list so that nodes can set icons by constant. Each
 * value is assigned to a TreeNode ImageIndex, so it must point at the matching image in that list.
 */
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;

namespace TorteDex.SensorExplorer.Views.Projects
{
	class PvUtils
	{
		public const int ProjectImageIndex = 0;
		public const int FolderImageIndex = 1;
		public const int GraphImageIndex = 2;
		public const int NoSensorImageProvidedImageIndex = 3;
		public const int DataStreamImageIndex = 4;
		/// <summary>
		/// Shares slot 4 with DataStreamImageIndex, so plots and data streams show the same icon.
		/// </summary>
		public const int PlotImageIndex = 4;
		public const int DataRecordingImageIndex = 5;
		public const int DataRecordingCurrentlyRecordingImageIndex = 6;
		public const int DataRecordingPlayingImageIndex = 7;
		public const int PollingAgentStoppedImageIndex = 8;
		public const int PollingAgentRunningImageIndex = 9;
		public const int AxisImageIndex = 10;
		public const int PropertyImageIndex = 11;
		public const int EarthImageIndex = 12;
		public const int ThreeDImageIndex = 13;
		public const int WebCamImageIndex = 14;
		public const int NoObjectImageIndex = 15;
	}
}
