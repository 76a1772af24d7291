/*
 * Builds a context menu with a single Add Sensor item and turns its click into the
 * RequestAddSensor event, raised with this menu as sender and empty arguments, for whichever code
 * handles adding sensors.
 */
using System;
using ComponentFactory.Krypton.Toolkit;

namespace TorteDex.SensorExplorer.Views.Projects.ContextMenus
{
	class SensorsFolderContextMenu : KryptonContextMenu
	{
		public event EventHandler RequestAddSensor;

		public SensorsFolderContextMenu()
		{
			KryptonContextMenuItem mnuAddSensor = new KryptonContextMenuItem("Add Sensor");
			mnuAddSensor.Click += AddSensorClick;
			
			KryptonContextMenuItems mnuBase = new KryptonContextMenuItems(
				new KryptonContextMenuItem[]
					{
						mnuAddSensor
					}
			);

			Items.Add(mnuBase);
			
		}

		private void AddSensorClick(object sender, EventArgs e)
		{
			if (RequestAddSensor != null)
			{
				RequestAddSensor(this, EventArgs.Empty);
			}
		}
	}
}
