/*
 * Builds the right-click menu for one sensor in a project view. The constructor stores the sensor
 * and its collaborators, then builds every item once through CreateMenu, which calls SetupViewMenu
 * for the View submenu. A click takes one of three routes: it calls an IProgram method with the
 * sensor, it passes a RequestAction to the associated project view, or it raises one of this
 * class's events carrying the sensor or a command's tag. The View submenu's items depend on the
 * device flags read from the sensor's LowLevelAccess as a VnDevice.
 */
#region

using System;
using System.Collections.Generic;
using ComponentFactory.Krypton.Toolkit;
using TorteDex.Devices;
using TorteDex.SensorExplorer.Model;
using TorteDex.SensorExplorer.Model.ProgramSystem;
using TorteDex.SensorExplorer.Model.Systems;

#endregion

namespace TorteDex.SensorExplorer.Views.Projects.ContextMenus
{
    /// <summary>
    ///     Specialized context menu created for sensor settings tabs.
    /// </summary>
    internal class SensorContextMenu : BaseContextMenu
    {
        #region Declarations

        /// <summary>
        /// Raised by the Disconnect item with this menu as sender and the menu's Sensor as the
        /// value. With no subscribers, clicking Disconnect does nothing.
        /// </summary>
        public event EventHandler<SingleValueEventArgs<Sensor>> RequestDisconnectSensor;
        /// <summary>
        /// The value is the Tag of the clicked command item, which is the dictionary value from
        /// _commonCommands, not the key shown as text.
        /// </summary>
        public event EventHandler<SingleValueEventArgs<object>> RequestPerformSensorCommand;
        public event EventHandler<SingleValueEventArgs<int>> RequestNewPollingAgent;
        public event EventHandler<SingleValueEventArgs<Sensor>> RequestPlaceAsCameraInNewMap;

        /// <summary>
        /// These hold submenus built in CreateMenu and SetupViewMenu. _miCommands stays null when
        /// there are no common commands.
        /// </summary>
        private KryptonContextMenuItem _miDisconnect;
        private KryptonContextMenuItem _miCommands;
        private KryptonContextMenuItem _miNew;
        private KryptonContextMenuItem _miTasks;
        private KryptonContextMenuItem _miView;

        /// <summary>
        /// Each key becomes an item's text and each value becomes its Tag. A null or empty
        /// dictionary leaves out the Commands submenu entirely.
        /// </summary>
        private readonly IDictionary<string, object> _commonCommands;
        private readonly IHacks _hacks;
        private readonly IProgram _program;
        private readonly ISensorSystem _sensorSystem;

        #endregion

        #region Constructors

        /// <summary>
        /// All fields are assigned before CreateMenu runs, because the click handlers and
        /// SetupViewMenu read Sensor and _program. A null sensor throws during construction, since
        /// SetupViewMenu reads Sensor.LowLevelAccess at once.
        /// </summary>
        public SensorContextMenu(ProjectView associatedProjectView, Sensor sensor, IDictionary<string, object> commonCommands, IHacks hacks, IProgram program, ISensorSystem sensorSystem)
            : base(associatedProjectView)
        {
            _commonCommands = commonCommands;
            _hacks = hacks;
            _program = program;
            // Must be set before CreateMenu, because SetupViewMenu reads it while deciding which
            // view items to build.
            Sensor = sensor;
            _sensorSystem = sensorSystem;
            CreateMenu();
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Only the constructor sets this. The click handlers read the property when clicked, not
        /// when the menu is built.
        /// </summary>
        public Sensor Sensor { get; private set; }

        #endregion

        #region ContextSensorMenu methods

        /// <summary>
        ///     Creates the menu items for this particular context menu.
        /// </summary>
        private void CreateMenu()
        {
            // All items go into this one group, which is added to Items at the end. The order of
            // the adds below is the order shown on screen.
            var sensorSection = new KryptonContextMenuItems();

            // (Maybe) display the list of available commands
            if (_commonCommands != null && _commonCommands.Count > 0)
            {
                _miCommands = new KryptonContextMenuItem("Commands");

                var commandItems = new KryptonContextMenuItems();
                // Items appear in the dictionary's enumeration order, and one shared handler
                // serves them all. The handler tells them apart only by Tag.
                foreach (var command in _commonCommands)
                {
                    var individualCommandMi = new KryptonContextMenuItem(command.Key)
                    {
                        Tag = command.Value
                    };
                    individualCommandMi.Click += SpecificCommandMiClick;
                    commandItems.Items.Add(individualCommandMi);
                }

                // Putting the items into a KryptonContextMenuItems group under "Commands" is what
                // makes them show as its submenu.
                _miCommands.Items.Add(commandItems);

                // Added before Tasks and View, so when Commands exists it is the first entry in
                // the menu.
                sensorSection.Items.Add(_miCommands);
            }

            _miTasks = new KryptonContextMenuItem("Tasks");

            // Place this sensor as a camera in a new map.
            var miTaskPlaceAsCameraInMap = new KryptonContextMenuItem("Place as Camera in New Map");
            miTaskPlaceAsCameraInMap.Click += MiTaskPlaceAsCameraInNewMapClick;

            var miTaskPlaceAsObjectInMap = new KryptonContextMenuItem("Place as Object in New Map");
            miTaskPlaceAsObjectInMap.Click += delegate
            {
                AssociatedProjectView.SignalRequestAction(RequestAction.PlaceSensorAsObjectInNewMap, Sensor);
            };

            var miTaskPlaceAsCameraInPanoramic = new KryptonContextMenuItem("Place as Camera in new Panoramic View");
            miTaskPlaceAsCameraInPanoramic.Click += delegate
            {
                AssociatedProjectView.SignalRequestAction(RequestAction.PlaceSensorAsCameraInNewPanoramicView, Sensor);
            };

            // Enable functionality for hard/soft iron computations
            var miPerform3dHardSoftIron = new KryptonContextMenuItem("Perform 3D Hard/Soft Iron Calibration...");
            // The project view decides how to carry out the request. This menu only passes the
            // action kind and the sensor.
            miPerform3dHardSoftIron.Click += delegate
            {
                AssociatedProjectView.SignalRequestAction(RequestAction.Perform3dHsiNew, Sensor);
            };

            var miPerform2dHardSoftIron = new KryptonContextMenuItem("Perform 2D Hard/Soft Iron Calibration...");
            // Same route as the 3D item, with the 2D action kind.
            miPerform2dHardSoftIron.Click += delegate
            {
                AssociatedProjectView.SignalRequestAction(RequestAction.Perform2dHsi, Sensor);
            };

            var miPerformHardSoftIron = new KryptonContextMenuItem("Perform Hard/Soft Iron Calibration...");
            miPerformHardSoftIron.Click += delegate
            {
                AssociatedProjectView.SignalRequestAction(RequestAction.PerformHsi, Sensor);
            };

            var miWriteLastComputedHsi = new KryptonContextMenuItem("Write Last Computed HSI Parameters...");
            // Passes the sensor so the project view can write the parameters it last computed to
            // that device.
            miWriteLastComputedHsi.Click += delegate
            {
                AssociatedProjectView.SignalRequestAction(RequestAction.WriteLastComputedHsiParameters, Sensor);
            };

            // The Tasks submenu lists the 3D calibration, the 2D calibration and the
            // write-parameters item, in that order.
            _miTasks.Items.Add(
                new KryptonContextMenuItems(new KryptonContextMenuItemBase[] {
                    miPerform3dHardSoftIron,
                    miPerform2dHardSoftIron,
                    miWriteLastComputedHsi
                }));

            var miSaveConfig = new KryptonContextMenuItem("Save Configuration...");
            // Saving goes straight to the program with the current Sensor and does not go through
            // the project view.
            miSaveConfig.Click += delegate(object s, EventArgs e) { _program.RequestSaveSensorConfiguration(Sensor); };

            var loadConfig = new KryptonContextMenuItem("Load Configuration...");
            // Despite its text, this item calls RequestWriteSensorConfiguration, so the program is
            // asked to write a configuration to the sensor.
            loadConfig.Click += delegate(object s, EventArgs e) { _program.RequestWriteSensorConfiguration(Sensor); };

            _miDisconnect = new KryptonContextMenuItem("Disconnect");
            _miDisconnect.Click += DisconnectSensorClick;

            // This must run before the AddRange below, because _miView is null until SetupViewMenu
            // assigns it.
            SetupViewMenu();

            // The final order is Commands (if any), Tasks, View, separator, Save, Load, separator,
            // Disconnect. The separators keep the configuration items apart from Disconnect.
            sensorSection.Items.AddRange(new KryptonContextMenuItemBase[] {
                _miTasks,
                _miView,
                new KryptonContextMenuSeparator(),
                miSaveConfig,
                loadConfig,
                new KryptonContextMenuSeparator(),
                _miDisconnect
            });

            Items.Add(sensorSection);
        }

        private void SetupViewMenu()
        {
            // The result is read through its IsVn100, IsVn200, IsVn300 and DeviceType members to
            // choose which graphs to offer.
            var vnSensor = Sensor.LowLevelAccess as VnDevice;

            _miView = new KryptonContextMenuItem("View");

            // Create common menu items for all supported sensors
            var miView3d = new KryptonContextMenuItem("3D View");
            // Each view item calls one IProgram method with the Sensor. Items built here but not
            // added to the list below never appear.
            miView3d.Click += delegate { _program.Show3DView(Sensor); };

            var miViewAttitude = new KryptonContextMenuItem("Attitude Graph");
            miViewAttitude.Click += delegate { _program.ShowAttitudeGraph(Sensor); };

            var miViewAcceleration = new KryptonContextMenuItem("Acceleration Graph");
            miViewAcceleration.Click += delegate { _program.ShowAccelerationGraph(Sensor); };

            var miViewAccelerationLinearNed = new KryptonContextMenuItem("Accleration (Linear NED) Graph");
            miViewAccelerationLinearNed.Click += delegate { _program.ShowAccelerationLinearNedGraph(Sensor); };

            var miViewMagnetic = new KryptonContextMenuItem("Magnetic Graph");
            miViewMagnetic.Click += delegate { _program.ShowMagneticGraph(Sensor); };

            var miViewAngularRate = new KryptonContextMenuItem("Angular Rate Graph");
            miViewAngularRate.Click += delegate { _program.ShowAngularRateGraph(Sensor); };

            var miViewUncompensatedAngularRate = new KryptonContextMenuItem("Uncompensated Angular Rate Graph");
            miViewUncompensatedAngularRate.Click += delegate { _program.ShowUncompensatedAngularRateGraph(Sensor); };

            var miViewTemperature = new KryptonContextMenuItem("Temperature Graph");
            miViewTemperature.Click += delegate { _program.ShowTemperatureGraph(Sensor); };

            // Create MIs for VN-200 and VN-300
            var miViewPressure = new KryptonContextMenuItem("Pressure Graph");
            miViewPressure.Click += delegate { _program.ShowPressureGraph(Sensor); };

            var miViewPosition = new KryptonContextMenuItem("Position Graph");
            miViewPosition.Click += delegate { _program.ShowLocationGraph(Sensor); };

            var miViewErrorAtt = new KryptonContextMenuItem("Attitude Uncertainty Graph");
            miViewErrorAtt.Click += delegate { _program.ShowAttitudeUncertaintyGraph(Sensor); };

            var miViewVelocity = new KryptonContextMenuItem("Velocity Graph");
            miViewVelocity.Click += delegate { _program.ShowVelocityGraph(Sensor); };

            // The list is built step by step so that each optional group lands at a fixed place
            // between the fixed groups.
            var commonSensorGraphs = new List<KryptonContextMenuItemBase>();
            commonSensorGraphs.AddRange(new KryptonContextMenuItemBase[] { miView3d, new KryptonContextMenuSeparator(), miViewAttitude, miViewAcceleration });

            // The linear NED acceleration item is added only for IsVn100, IsVn200 or an Unknown
            // device type. For example, a known device with only IsVn300 true gets no such item,
            // but it does get the position group below.
            if (vnSensor.IsVn100 || vnSensor.IsVn200 || vnSensor.DeviceType == VnDeviceType.Unknown)
            {
                commonSensorGraphs.AddRange(new KryptonContextMenuItemBase[] { miViewAccelerationLinearNed });
            }

            // Magnetic, angular rate, uncompensated angular rate and temperature are added for
            // every device type.
            commonSensorGraphs.AddRange(new KryptonContextMenuItemBase[] { miViewMagnetic, miViewAngularRate, miViewUncompensatedAngularRate, miViewTemperature });

            // Pressure, position, attitude uncertainty and velocity use the same test as the
            // status group below. An Unknown device type passes both tests, so it gets every
            // optional group except the baseline item.
            if (vnSensor.IsVn200 || vnSensor.IsVn300 || vnSensor.DeviceType == VnDeviceType.Unknown)
            {
                commonSensorGraphs.AddRange(new KryptonContextMenuItemBase[] { miViewPressure, miViewPosition, miViewErrorAtt, miViewVelocity });
            }

            // Create GPS Status menu item
            if (vnSensor.IsVn200 || vnSensor.IsVn300 || vnSensor.DeviceType == VnDeviceType.Unknown)
            {
                var gpsStatusText = new KryptonContextMenuItem("GPS Status");
                gpsStatusText.Click += (x, y) => _program.ShowGpsStatus(Sensor);

                var gpsRawStatusText = new KryptonContextMenuItem("GPS Status (Raw)");
                gpsRawStatusText.Click += (x, y) => _program.ShowGpsStatusRaw(Sensor);

                var insStatusText = new KryptonContextMenuItem("INS Status");
                insStatusText.Click += (x, y) => _program.ShowInsStatus(Sensor);

                commonSensorGraphs.AddRange(new KryptonContextMenuItemBase[] { new KryptonContextMenuSeparator(), gpsStatusText, gpsRawStatusText, insStatusText });
            }

            // Create item for VN-300's GPS compass status (if applicable)
            if (vnSensor.IsVn300)
            {
                var miViewEstimatedBaseline = new KryptonContextMenuItem("GPS Compass Estimated Baseline");
                miViewEstimatedBaseline.Click += delegate { _program.ShowGpsCompassEstimatedBaseline(Sensor); };

                commonSensorGraphs.AddRange(new KryptonContextMenuItemBase[] { miViewEstimatedBaseline });
            }

            var terminal = new KryptonContextMenuItem("Terminal");
            terminal.Click += delegate { _program.DisplayTerminalTool(Sensor); };

            // Terminal always ends the View submenu, behind a separator, whatever the device type.
            commonSensorGraphs.AddRange(new KryptonContextMenuItemBase[] { new KryptonContextMenuSeparator(), terminal });

            // The whole list becomes one group under "View", which makes it that item's submenu.
            _miView.Items.Add(new KryptonContextMenuItems(commonSensorGraphs.ToArray()));
        }

        #endregion

        #region Event Handling

        /// <summary>
        /// Processes when the user elects to place this sensor as a camera in a new map.
        /// </summary>
        /// <param name="sender">The object that triggered this action.</param>
        /// <param name="e">The event arguments associated with this action.</param>
        private void MiTaskPlaceAsCameraInNewMapClick(object sender, EventArgs e)
        {
            if (RequestPlaceAsCameraInNewMap != null)
            {
                RequestPlaceAsCameraInNewMap.Invoke(this, new SingleValueEventArgs<Sensor>(Sensor));
            }
        }

        /// <summary>
        ///     Creates the polling agent sub-menu.
        /// </summary>
        /// <returns>Get the polling agent menu item.</returns>
        private KryptonContextMenuItem CreatePollingAgentsMenu()
        {
            var task = new KryptonContextMenuItem("Polling Agent");

            var pollingAgents = new KryptonContextMenuItems();

            IDictionary<string, int> availablePollingAgents = _hacks.GetAvailablePollingAgents(Sensor);
            foreach (var pollingAgent in availablePollingAgents)
            {
                var item = new KryptonContextMenuItem(pollingAgent.Key)
                {
                    Tag = pollingAgent.Value
                };
                item.Click += PollingAgentOptionClick;
                pollingAgents.Items.Add(item);
            }

            task.Items.Add(pollingAgents);
            return task;
        }


        /// <summary>
        ///     Fired when the user clicks a polling agent option from the tasks menu.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The triggered arguments.</param>
        private void PollingAgentOptionClick(object sender, EventArgs e)
        {
            var selectedIndex = (int)((KryptonContextMenuItem)sender).Tag;

            if (RequestNewPollingAgent != null)
            {
                RequestNewPollingAgent.Invoke(this, new SingleValueEventArgs<int>(selectedIndex));
            }
        }

        /// <summary>
        ///     Fired when the user clicks a sensor specific command.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The triggered arguments.</param>
        private void SpecificCommandMiClick(object sender, EventArgs e)
        {
            // The cast assumes the sender is one of the command items built in CreateMenu, which
            // are the only items wired to this handler. Subscribers get the Tag, not the item's
            // text.
            if (RequestPerformSensorCommand != null)
            {
                RequestPerformSensorCommand.Invoke(this, new SingleValueEventArgs<object>(((KryptonContextMenuItem)sender).Tag));
            }
        }


        /// <summary>
        ///     If the disconnect sensor menu item was clicked.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The triggered arguments.</param>
        private void DisconnectSensorClick(object sender, EventArgs e)
        {
            // Invoke the event requesting the project close this sensor
            if (RequestDisconnectSensor != null)
            {
                // Subscribers get this menu as sender and the Sensor it was built for. The menu
                // itself does not disconnect anything.
                RequestDisconnectSensor.Invoke(this, new SingleValueEventArgs<Sensor>(Sensor));
            }
        }

        #endregion
    }
}
