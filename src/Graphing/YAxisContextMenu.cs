/*
 * Builds a right-click menu with a single "Mode" submenu offering Fixed and Auto-Scaled for one
 * axis. Each entry carries its AxisMode in Tag. The entry matching the axis's mode at construction
 * starts checked, and clicking either entry writes its Tag to the axis's Mode.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using ComponentFactory.Krypton.Toolkit;
using TorteDex.SensorExplorer.Model.Graphing;

#endregion

namespace TorteDex.SensorExplorer.Views.Graphing
{
	internal class YAxisContextMenu : KryptonContextMenu
	{
		#region Member Data

		private readonly Axis _axis;
		private KryptonContextMenuItem _miMode;

		#endregion

		#region Construction

		public YAxisContextMenu(Axis axis)
		{
			_axis = axis;
			CreateMenu();
		}

		#endregion

		#region Event Handlers

		private void CreateMenu()
		{
			// Now the mode
			_miMode = new KryptonContextMenuItem("Mode");
			var mi = new List<KryptonContextMenuItemBase>();

			var miFixed = new KryptonContextMenuItem("Fixed") { Tag = AxisMode.Fixed };
			mi.Add(miFixed);

			var miAutoScaled = new KryptonContextMenuItem("Auto-Scaled") { Tag = AxisMode.AutoScaled };
			mi.Add(miAutoScaled);

			foreach (KryptonContextMenuItem item in mi)
			{
				// The cast holds because both entries were given an AxisMode Tag just above.
				if ((AxisMode)item.Tag == _axis.Mode)
				{
					item.Checked = true;
				}
				item.Click += AxisModeTypeClick;
			}
			_miMode.Items.Add(new KryptonContextMenuItems(new KryptonContextMenuItemBase[] { miFixed, miAutoScaled }));

			Items.Add(new KryptonContextMenuItems(new KryptonContextMenuItemBase[] { _miMode }));
		}

		private void AxisModeTypeClick(object sender, EventArgs e)
		{
			var mi = sender as KryptonContextMenuItem;
			// Tag holds the AxisMode set in CreateMenu. This maps the clicked entry back to its
			// mode.
			_axis.Mode = (AxisMode)mi.Tag;
		}
		#endregion
	}
}
