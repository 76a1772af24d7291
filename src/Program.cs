using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using ComponentFactory.Krypton.Navigator;
using ComponentFactory.Krypton.Toolkit;
using TorteDex.Devices;
using TorteDex.Maths;
using TorteDex.Maths.LinearAlgebra;
using TorteDex.Maths.Kinematics;
using TorteDex.SensorExplorer.Model;
using TorteDex.SensorExplorer.Model.Data;
using TorteDex.SensorExplorer.Model.Graphics;
using TorteDex.SensorExplorer.Model.Graphing;
using TorteDex.SensorExplorer.Model.Graphs;
using TorteDex.SensorExplorer.Model.DeviceConnect;
using TorteDex.SensorExplorer.Model.IO;
using TorteDex.SensorExplorer.Model.Logging;
using TorteDex.SensorExplorer.Model.Mapping;
using TorteDex.SensorExplorer.Model.Printing;
using TorteDex.SensorExplorer.Model.ProgramSystem;
using TorteDex.SensorExplorer.Model.Projects;
using TorteDex.SensorExplorer.Model.Systems;
using TorteDex.SensorExplorer.Model.Tools.Terminal;
using TorteDex.SensorExplorer.Views;
using TorteDex.SensorExplorer.Views.Data.Raw;
using TorteDex.SensorExplorer.Views.Device;
using TorteDex.SensorExplorer.Views.Graphing;
using TorteDex.SensorExplorer.Views.ItemList;
using TorteDex.SensorExplorer.Views.ItemProperty;
using TorteDex.SensorExplorer.Views.Logging;
using TorteDex.SensorExplorer.Views.Menu;
using TorteDex.SensorExplorer.Views.Projects;
using TorteDex.SensorExplorer.Views.Terminal;
using TorteDex.SensorExplorer.Views.ToolStrips;
using TorteDex.SensorExplorer.Views.Workspace;

namespace TorteDex.SensorExplorer
{
    public static class Program
    {
        /// <summary>
        /// Windows Forms dialogs and the clipboard need a single-threaded apartment.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            // This must run before the first window is created, so it comes before the program
            // builds its views.
            Application.SetCompatibleTextRenderingDefault(false);
            var program = new SensorExplorerProgram(SensorExplorerProgram.DefaultSettingsFolder);
            Application.Run(program.Workspace);
        }
    }

    /// <summary>
    /// The start of the program: creates the systems and the views and joins their events.
    /// </summary>
    public class SensorExplorerProgram : IProgram
    {
        private const string LayoutFileName = "Layout.xml";
        private const string CustomCommandsFileName = "CustomCommands.xml";
        private const string ProjectPageName = "Project";
        private const string SensorsPageName = "Sensors";
        private const string PropertiesPageName = "Properties";
        private const string LogPageName = "Log";
        private const string ConfigurationFileFilter = "Sensor configuration (*.txt)|*.txt|All files (*.*)|*.*";
        private const string HsiTitle = "Hard/Soft Iron Calibration";
        /// <summary>
        /// The sensor register with the hard/soft iron compensation: nine matrix values row by row,
        /// then three offsets.
        /// </summary>
        private const int HsiRegister = 23;

        // The simulated sensor turns through enough directions for a calibration within a minute.
        private static readonly TimeSpan HsiCollectionTime = TimeSpan.FromSeconds(60);

        /// <summary>
        /// The stream each dynamic graph type shows; a type missing here throws
        /// KeyNotFoundException in RequestDisplayAssignedDynamicGraph.
        /// </summary>
        private static readonly Dictionary<DynamicGraphType, string> DynamicGraphStreams = new Dictionary<DynamicGraphType, string>
        {
            { DynamicGraphType.Attitude, "YawPitchRoll" }, { DynamicGraphType.Position, "Position" },
            { DynamicGraphType.Acceleration, "Acceleration" }, { DynamicGraphType.AngularRate, "AngularRate" },
            { DynamicGraphType.Magnetic, "Magnetic" }
        };

        /// <summary>
        /// The status pages' streams: the title of each and the names of its components.
        /// </summary>
        private static readonly Dictionary<string, string[]> StatusStreams = new Dictionary<string, string[]>
        {
            { "GpsStatus", new[] { "GPS", "Fix", "Satellites", "Time of Week (s)", "Week" } },
            { "InsStatus", new[] { "INS", "Status" } },
            { "Position", new[] { "Position", "Latitude (deg)", "Longitude (deg)", "Altitude (m)" } },
            { "Velocity", new[] { "Velocity", "North (m/s)", "East (m/s)", "Down (m/s)" } },
            { "AttitudeUncertainty", new[] { "Attitude Uncertainty", "deg" } },
            { "PositionUncertainty", new[] { "Position Uncertainty", "m" } },
            { "VelocityUncertainty", new[] { "Velocity Uncertainty", "m/s" } },
            { "GpsCompassBaseline", new[] { "Estimated Baseline", "X (m)", "Y (m)", "Z (m)", "Uncertainty X (m)", "Uncertainty Y (m)", "Uncertainty Z (m)" } }
        };

        /// <summary>
        /// The fields of a VNGPS line in the order they arrive, so the raw page matches them by
        /// position.
        /// </summary>
        private static readonly string[] GpsLineFields =
        {
            "Time of Week (s)", "Week", "Fix", "Satellites", "Latitude (deg)", "Longitude (deg)", "Altitude (m)", "Velocity N (m/s)",
            "Velocity E (m/s)", "Velocity D (m/s)", "North Accuracy (m)", "East Accuracy (m)", "Vertical Accuracy (m)",
            "Speed Accuracy (m/s)", "Time Accuracy (s)"
        };

        private readonly string _settingsFolder;
        private readonly SynchronizationContext _uiContext;
        private readonly Hacks _hacks;
        /// <summary>
        /// The open 3D views, kept so that menu changes of object and projection reach each one.
        /// </summary>
        private readonly List<MultiSensorGraphicsView> _graphicsViews = new List<MultiSensorGraphicsView>();
        /// <summary>
        /// Close actions by page unique name; only pages listed here close when the user asks.
        /// </summary>
        private readonly Dictionary<string, Action> _closablePages = new Dictionary<string, Action>();
        /// <summary>
        /// Each graph's page, so removing a graph can close its page.
        /// </summary>
        private readonly Dictionary<Graph, KryptonPage> _graphPages = new Dictionary<Graph, KryptonPage>();
        /// <summary>
        /// The last computed compensation of each sensor, held only in memory until it is written.
        /// </summary>
        private readonly Dictionary<Sensor, HardSoftIron> _hsiResults = new Dictionary<Sensor, HardSoftIron>();
        private DisplayedObject _displayedObject = DisplayedObject.Vn100Rugged;
        private ProjectionType _projection = ProjectionType.Perspective;

        public SensorExplorerProgram(string settingsFolder)
        {
            _settingsFolder = settingsFolder;

            Workspace = new WorkspaceView { MainTitle = "Sensor Explorer" };
            // Read after the workspace is created, since creating a Windows Forms control installs
            // its context on this thread. Device data and terminal lines are posted to this
            // context.
            _uiContext = SynchronizationContext.Current ?? new WindowsFormsSynchronizationContext();
            LogView = new LogView();
            LogSystem = new LogSystem(LogView);
            DataSystem = new DataSystem();
            SimplePlayback = new SimplePlayback();
            GraphingSystem = new GraphingSystem();
            PrintSystem = new PrintSystem();
            // Sensors and data sets share the data system's element repository.
            ElementRepository = DataSystem.ElementRepository;
            DataImportSystem = new DataImportSystem(ElementRepository, Workspace, LogSystem);
            SensorSystem = new SensorSystem(ElementRepository, DataSystem, LogSystem, _uiContext);
            CustomTerminalCommands = new CustomTerminalCommands(Path.Combine(settingsFolder, CustomCommandsFileName));
            DataLogger = new DataLogger(DataSystem, SensorSystem);
            _hacks = new Hacks();

            Menu = new MenuView(PrintSystem, DataImportSystem, this, GraphingSystem);
            ToolStrip = new ToolStripView(DataSystem, DataLogger, SimplePlayback);
            Workspace.AddMainMenuStrip(Menu.MenuStipControl);
            Workspace.AddToolStrip(ToolStrip.ToolStripControl);

            Menu.SelectedDisplayObject = _displayedObject;
            Menu.SelectedProjection = _projection;
            // The menu's check mark follows the choice, and every open 3D view takes it at once.
            Menu.ChangeDisplayedObject += (s, e) =>
            {
                Menu.SelectedDisplayObject = _displayedObject = e.DisplayedObject;
                _graphicsViews.ForEach(v => v.DisplayedObject = _displayedObject);
            };
            Menu.ChangeProjection += (s, e) =>
            {
                Menu.SelectedProjection = _projection = e.Projection;
                _graphicsViews.ForEach(v => v.Projection = _projection);
            };
            Menu.Exit += (s, e) => Workspace.Close();
            Menu.HelpContents += (s, e) => OpenThroughDesktop(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SensorExplorerHelp.html"));
            Menu.Website += (s, e) => OpenThroughDesktop(ConfigurationManager.AppSettings["Website"]);
            Menu.About += (s, e) => KryptonMessageBox.Show("Sensor Explorer" + Environment.NewLine + "Version " + typeof(SensorExplorerProgram).Assembly.GetName().Version,
                                                           "About Sensor Explorer", MessageBoxButtons.OK, MessageBoxIcon.Information);
            ToolStrip.RequestChangeDataMode += (s, e) =>
            {
                DataSystem.DataMode = e.Item;
                // Going live stops any playback; choosing playback does not start it, the play
                // request does.
                if (e.Item == DataMode.Live) SimplePlayback.Stop();
            };
            ToolStrip.RequestStartDataLogging += (s, e) => DataLogger.StartRecording();
            ToolStrip.RequestStopDataLogging += (s, e) =>
            {
                var dataSet = DataLogger.StopRecording();
                // A null data set logs nothing.
                if (dataSet != null) LogSystem.Log(LogLevel.Info, "Data", "Recorded " + dataSet.Name + ": " + dataSet.RecordCount + " records.");
            };
            ToolStrip.RequestStartDataPlayback += (s, e) =>
            {
                DataSystem.DataMode = DataMode.Playback;
                SimplePlayback.Play();
            };
            ToolStrip.RequestStopDataPlayback += (s, e) => SimplePlayback.Stop();
            SimplePlayback.PlaybackStarting += (s, e) =>
            {
                var dataStreams = SimplePlayback.LoadedPlaybackData.DataStreams.ToList();
                // Before playback starts, graphs that plot any of the played streams drop their
                // points, so the played values start on empty graphs.
                foreach (var view in _graphPages.Values.Select(p => (NiSimpleGraphView)p.Controls[0]).Where(v => v.TheGraph.Plots.Any(p => dataStreams.Contains(p.DataStream))))
                {
                    view.PurgeData();
                }
            };

            ProjectView = new ProjectView(GraphingSystem, DataSystem, new ProjectSystem(), this, DataLogger, SimplePlayback,
                                          SensorSystem, _hacks, new MapSystem(), ElementRepository);
            // Both the project tree and the sensor list set the primary selection that Disconnect
            // and Tare act on.
            ProjectView.UserChangedSelectedDomainObject += (s, e) => ElementRepository.PrimarySelectedElement = e.SelectedDomainObject;
            SensorList = new ItemListView { IsViewOptionsEnabled = false };
            SensorList.SelectedItems.CollectionChanged += (s, e) =>
            {
                // Only the first selected item becomes primary; clearing the selection keeps the
                // previous one.
                if (SensorList.SelectedItems.Count > 0) ElementRepository.PrimarySelectedElement = SensorList.SelectedItems[0].Tag;
            };
            // Registered before any sensor can connect, so the Sensors list sees every one.
            ElementRepository.RegisterElementListChangedListener(Common.SensorTypeId, SensorsCollectionChanged);
            // These four pages get no close action, so the user cannot close them.
            RegisterPage(ProjectPageName, ProjectView);
            RegisterPage(SensorsPageName, SensorList);
            RegisterPage(PropertiesPageName, new ItemPropertyView(GraphingSystem, SensorSystem, ElementRepository));
            RegisterPage(LogPageName, LogView);

            Menu.ConnectToSensor += (s, e) => ShowConnectDialog();
            ProjectView.RequestAddSensor += (s, e) => ShowConnectDialog();
            SensorList.RequestAddItem += (s, e) => ShowConnectDialog();
            // The menu item is enabled only while the primary selection is a Sensor; see below.
            Menu.DisconnectFromSensor += (s, e) => SensorSystem.Disconnect((Sensor)ElementRepository.PrimarySelectedElement);
            ProjectView.RequestDisconnectSensor += (s, e) => SensorSystem.Disconnect(e.Item);
            SensorList.RequestRemoveItem += (s, e) =>
            {
                // The selection is copied first, because each disconnect removes its item from the
                // list.
                foreach (var item in SensorList.SelectedItems.ToList()) SensorSystem.Disconnect((Sensor)item.Tag);
            };
            ProjectView.RequestPlaybackDataSet += (s, e) =>
            {
                SimplePlayback.LoadedPlaybackData = e.Item;
                DataSystem.DataMode = DataMode.Playback;
            };
            ProjectView.RequestDeleteDataSet += (s, e) =>
            {
                // A data set that is loaded for playback is unloaded before it is deleted.
                if (SimplePlayback.LoadedPlaybackData == e.Item) SimplePlayback.LoadedPlaybackData = null;
                ElementRepository.RemoveElement(Common.DataSetTypeId, e.Item);
            };
            // Item2 is the command handler; Item1 is passed to it as the sender.
            ProjectView.RequestPerformSensorCommand += (s, e) => e.Item2(e.Item1, EventArgs.Empty);
            var dataExportSystem = new DataExportSystem(Workspace, LogSystem);
            ProjectView.RequestExportDataSet += (s, e) => dataExportSystem.PerformDataExport(e.Item);
            ProjectView.RequestImportDataLog += (s, e) => DataImportSystem.PerformDataLogImport();
            ProjectView.RequestAction += ProjectViewRequestAction;
            ToolStrip.RequestTareCurrentSensor += (s, e) =>
            {
                var sensor = ElementRepository.PrimarySelectedElement as Sensor;
                if (sensor == null)
                {
                    KryptonMessageBox.Show("Select the sensor to tare first.", "Tare", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                SensorSystem.Tare(sensor);
            };
            ToolStrip.RequestTareAllSensors += (s, e) =>
            {
                foreach (var sensor in SensorSystem.Sensors) SensorSystem.Tare(sensor);
            };
            ToolStrip.RequestPauseLiveData += (s, e) => DataSystem.IsLiveDataPaused = true;
            ToolStrip.RequestResumeLiveData += (s, e) => DataSystem.IsLiveDataPaused = false;
            GraphingSystem.Graphs.CollectionChanged += GraphsCollectionChanged;
            // The new graph has no name; GraphsCollectionChanged opens its page.
            ProjectView.RequestAddGraph += (s, e) => GraphingSystem.AddGraph(null, string.Empty);
            ProjectView.RequestRemoveGraph += (s, e) => GraphingSystem.RemoveGraph(e.Item);
            Workspace.RequestClosePage += (s, e) =>
            {
                Action close;
                // Pages without a close action ignore the request.
                if (_closablePages.TryGetValue(e.UniqueName, out close)) close();
            };
            // Only a graph page can be printed; any other page clears the selection.
            Workspace.SelectedPageChanged += (s, e) => PrintSystem.SelectedPrintableObject = e.Item.Controls.Count > 0 ? e.Item.Controls[0] as NiSimpleGraphView : null;
            Menu.CanDisconnectFromSelectedSensor = false;
            ElementRepository.PrimarySelectedElementChanged += (s, e) => Menu.CanDisconnectFromSelectedSensor = e.Item is Sensor;

            Workspace.Load += WorkspaceLoad;
            Workspace.FormClosing += (s, e) =>
            {
                // The layout is saved while all pages are still open. The sensor list is copied
                // because each disconnect removes a sensor.
                SaveLayout();
                foreach (var sensor in SensorSystem.Sensors.ToList()) SensorSystem.Disconnect(sensor);
            };
        }

        public static string DefaultSettingsFolder
        {
            get
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                                    "TorteDex", "Sensor Explorer");
            }
        }

        public WorkspaceView Workspace { get; private set; }

        public MenuView Menu { get; private set; }

        public ToolStripView ToolStrip { get; private set; }

        public DataSystem DataSystem { get; private set; }

        public DataLogger DataLogger { get; private set; }

        public SimplePlayback SimplePlayback { get; private set; }

        public GraphingSystem GraphingSystem { get; private set; }

        public PrintSystem PrintSystem { get; private set; }

        public DataImportSystem DataImportSystem { get; private set; }

        public ElementRepository ElementRepository { get; private set; }

        public SensorSystem SensorSystem { get; private set; }

        public ProjectView ProjectView { get; private set; }

        public ItemListView SensorList { get; private set; }

        public LogView LogView { get; private set; }

        public LogSystem LogSystem { get; private set; }

        public CustomTerminalCommands CustomTerminalCommands { get; private set; }

        private string LayoutFile
        {
            get { return Path.Combine(_settingsFolder, LayoutFileName); }
        }

        /// <summary>
        /// Runs after the workspace's own Load handler has set up docking: restores the saved
        /// layout, or sets up the default organization at the first start.
        /// </summary>
        private void WorkspaceLoad(object sender, EventArgs e)
        {
            if (File.Exists(LayoutFile))
            {
                using (var reader = XmlReader.Create(LayoutFile))
                {
                    // MoveToContent puts the reader on the root element, past any declaration,
                    // before the workspace reads it.
                    reader.MoveToContent();
                    Workspace.LoadConfigFromXml(reader);
                }
                // A saved layout takes the place of the default organization entirely.
                return;
            }
            Workspace.LoadDefaultOrganization();
            Workspace.DisplayPageInItemListArea(ProjectPageName);
            Workspace.DisplayPageInItemListArea(SensorsPageName);
            Workspace.DisplayPageInPropertyArea(PropertiesPageName);
            Workspace.DisplayPageInToolArea(LogPageName);
        }

        /// <summary>
        /// The connect dialog: Connect adds the chosen sensor, or says why it could not.
        /// </summary>
        public void ShowConnectDialog()
        {
            using (var view = new DeviceConnectView())
            {
                view.LoadAvailableDeviceTypes(DeviceConnectType.GetAvailable());
                view.RequestToCancel += (s, e) => view.DialogResult = DialogResult.Cancel;
                view.RequestToConnect += (s, e) =>
                {
                    var connectType = view.SelectedDeviceConnectType;
                    // With no device type chosen, Connect does nothing and the dialog stays open.
                    if (connectType == null) return;
                    try
                    {
                        SensorSystem.Connect(connectType, view.ShouldQuerySensorAfterConnecting);
                        // Only a successful connect closes the dialog; after a failure it stays
                        // open for another try.
                        view.DialogResult = DialogResult.OK;
                    }
                    catch (Exception ex) when (ex is TimeoutException || ex is IOException || ex is UnauthorizedAccessException || ex is VnDeviceException)
                    {
                        var message = "No sensor could be connected on " + connectType.Name + ": " + ex.Message;
                        LogSystem.Log(LogLevel.Error, "Sensors", message);
                        KryptonMessageBox.Show(message, "Connect to Sensor", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                };
                view.ShowDialog(Workspace);
            }
        }

        /// <summary>
        /// Registers a page that shows the view; a page with a close action closes when the user
        /// asks, and the others stay.
        /// </summary>
        private KryptonPage RegisterPage(string name, Control view, Action close = null)
        {
            // The name is also the unique name. Closable names must not repeat, since
            // Dictionary.Add throws on a duplicate; graph and tool pages add a GUID for that.
            var page = new KryptonPage(name) { UniqueName = name };
            view.Dock = DockStyle.Fill;
            page.Controls.Add(view);
            Workspace.RegisterPage(page);
            if (close != null)
            {
                _closablePages.Add(name, close);
            }
            return page;
        }

        /// <summary>
        /// The Sensors list follows the connected sensors.
        /// </summary>
        private void SensorsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (Sensor sensor in e.NewItems)
                {
                    SensorList.ItemList.Add(new ItemListItem
                    {
                        Name = sensor.Name,
                        DisplayImage = sensor.Image,
                        Tag = sensor,
                        CommonDeviceCommands = new Dictionary<string, EventHandler>(SensorSystem.GetCommonCommandsForDevice(sensor))
                    });
                }
            }
            if (e.OldItems != null)
            {
                foreach (Sensor sensor in e.OldItems)
                {
                    // Single throws unless exactly one item has the sensor as its tag.
                    SensorList.ItemList.Remove(SensorList.ItemList.Single(i => i.Tag == sensor));
                }
            }
        }

        private void SaveLayout()
        {
            // The settings folder may not exist at the first exit.
            Directory.CreateDirectory(_settingsFolder);
            using (var writer = XmlWriter.Create(LayoutFile, new XmlWriterSettings { Indent = true }))
            {
                Workspace.SaveConfigToXml(writer);
            }
        }

        /// <summary>
        /// Opens a graph of one of the sensor's streams; a sensor without that stream gets a
        /// message instead.
        /// </summary>
        private Graph ShowSensorGraph(Sensor sensor, string streamName)
        {
            var dataStream = sensor.DataStreams.FirstOrDefault(ds => ds.Name == streamName);
            if (dataStream == null)
            {
                // The message names the quantity with the first entry GraphingSystem.StreamGraphs
                // holds for the stream name.
                var quantity = GraphingSystem.StreamGraphs[streamName][0];
                KryptonMessageBox.Show(sensor.Name + " gives no " + quantity + " data.", quantity, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return null;
            }
            return GraphingSystem.AddStreamGraph(dataStream, sensor.Name);
        }

        /// <summary>
        /// Each graph gets a page of its own in the graph area; closing the page removes the graph.
        /// </summary>
        private void GraphsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (Graph graph in e.NewItems)
                {
                    var view = new NiSimpleGraphView(graph);
                    view.RequestAddDataStream += (s, a) => GraphingSystem.AddPlots(graph, a.DataStream);
                    view.RequestAddDataStreamProperty += (s, a) => GraphingSystem.AddPlot(graph, a.Item);
                    // A GUID keeps page names unique, since graphs may share a name. Closing the
                    // page removes the graph, and that removal closes the page below.
                    var page = RegisterPage("Graph " + Guid.NewGuid().ToString("N"), view, () => GraphingSystem.RemoveGraph(graph));
                    page.Text = graph.Name;
                    // The page title follows the graph's name after any property change.
                    graph.PropertyChanged += (s, a) => page.Text = graph.Name;
                    _graphPages.Add(graph, page);
                    Workspace.DisplayPageInGraphArea(page.UniqueName);
                }
            }
            if (e.OldItems != null)
            {
                foreach (Graph graph in e.OldItems)
                {
                    // The page is looked up before the graph's entry is removed.
                    ClosePage(_graphPages[graph]);
                    _graphPages.Remove(graph);
                }
            }
        }

        /// <summary>
        /// Shows the view on a page of its own in the graph area, where pages can be closed (the
        /// centre area hides its close button); closing the page runs the close action and
        /// disposes the view.
        /// </summary>
        private void ShowToolPage(string title, Control view, Action close)
        {
            // Declared first so the close action can refer to the page it closes.
            KryptonPage page = null;
            page = RegisterPage(title + " " + Guid.NewGuid().ToString("N"), view, () =>
            {
                close();
                ClosePage(page);
            });
            page.Text = title;
            Workspace.DisplayPageInGraphArea(page.UniqueName);
        }

        /// <summary>
        /// Opens a page of the sensor's streams of those names; a sensor with none of them gets a
        /// message instead.
        /// </summary>
        private void ShowStatusPage(Sensor sensor, string title, params string[] streamNames)
        {
            // Streams follow the order of the names given, not the sensor's order.
            var dataStreams = sensor.DataStreams.Where(ds => streamNames.Contains(ds.Name)).OrderBy(ds => Array.IndexOf(streamNames, ds.Name)).ToList();
            if (dataStreams.Count == 0)
            {
                ShowNoDataMessage(sensor, title);
                return;
            }
            var view = new SensorStatusView();
            foreach (var dataStream in dataStreams)
            {
                // The first entry of StatusStreams is the stream's title; the rest are its
                // component names.
                view.AddStream(dataStream, StatusStreams[dataStream.Name][0], StatusStreams[dataStream.Name].Skip(1).ToArray());
            }
            // Status pages have nothing to undo when they close.
            ShowToolPage(title + " - " + sensor.Name, view, () => { });
        }

        private static void ShowNoDataMessage(Sensor sensor, string title)
        {
            KryptonMessageBox.Show(sensor.Name + " gives no " + title + " data.", title, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void ClosePage(KryptonPage page)
        {
            // A closed graph stops being the print selection before its view is disposed.
            if (PrintSystem.SelectedPrintableObject == page.Controls[0])
            {
                PrintSystem.SelectedPrintableObject = null;
            }
            // Removed from the close actions first, so a later close request for this name does
            // nothing.
            _closablePages.Remove(page.UniqueName);
            Workspace.ClosePage(page.UniqueName);
            // The workspace closes the page, but the view is disposed here.
            page.Controls[0].Dispose();
        }

        private void ProjectViewRequestAction(object sender, RequestActionEventArgs e)
        {
            // Perform3dHsiNew gives the 3D fit and Perform2dHsi the 2D one; other actions are
            // ignored.
            if (e.ActionType == RequestAction.Perform3dHsiNew || e.ActionType == RequestAction.Perform2dHsi)
            {
                PerformHsi((Sensor)e.ActionArguments, e.ActionType == RequestAction.Perform3dHsiNew);
            }
            else if (e.ActionType == RequestAction.WriteLastComputedHsiParameters)
            {
                WriteHsi((Sensor)e.ActionArguments);
            }
        }

        /// <summary>
        /// Collects the sensor's magnetic values while the user turns it, fits the hard/soft iron
        /// compensation to them and logs it; too few or too flat samples give a message instead.
        /// </summary>
        private void PerformHsi(Sensor sensor, bool threeD)
        {
            var magnetic = sensor.DataStreams.FirstOrDefault(ds => ds.Name == "Magnetic");
            if (magnetic == null)
            {
                KryptonMessageBox.Show(sensor.Name + " gives no magnetic data.", HsiTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            var kind = threeD ? "3D" : "2D";
            // RunSensorTask shows failures to read or parse the register; a failed fit is handled
            // inside.
            RunSensorTask(HsiTitle, () =>
            {
                // The values are compensated with the register already: the fit takes them without it.
                var r = ((VnDevice)sensor.LowLevelAccess).ReadRegister(HsiRegister).Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray();
                // Indices 0 to 8 fill the matrix row by row, and 9 to 11 the offset.
                var current = new HardSoftIron(new[,] { { r[0], r[1], r[2] }, { r[3], r[4], r[5] }, { r[6], r[7], r[8] } }, new Vector3(r[9], r[10], r[11]));
                using (var view = new HsiCollectionView(magnetic, HsiCollectionTime))
                {
                    view.Text = kind + " " + HsiTitle + " - " + sensor.Name;
                    // A cancelled collection computes nothing and keeps the previous result.
                    if (view.ShowDialog(Workspace) != DialogResult.OK) return;
                    try
                    {
                        var measured = current.Undo(view.Samples);
                        var result = threeD ? HardSoftIron.Fit3d(measured) : HardSoftIron.Fit2d(measured);
                        // Only a successful fit replaces the stored result; a failed one leaves
                        // the last result for WriteHsi.
                        _hsiResults[sensor] = result;
                        LogSystem.Log(LogLevel.Info, HsiTitle, kind + " calibration of " + sensor.Name + " from " + view.Samples.Count + " samples: " + result + ".");
                    }
                    catch (ArgumentException ex)
                    {
                        LogSystem.Log(LogLevel.Warning, HsiTitle, kind + " calibration of " + sensor.Name + ": " + ex.Message);
                        KryptonMessageBox.Show(ex.Message, HsiTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            });
        }

        /// <summary>
        /// Writes the sensor's last computed hard/soft iron compensation into its register.
        /// </summary>
        private void WriteHsi(Sensor sensor)
        {
            HardSoftIron result;
            if (!_hsiResults.TryGetValue(sensor, out result))
            {
                KryptonMessageBox.Show("No hard/soft iron calibration of " + sensor.Name + " has been computed yet.", HsiTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // The same layout as the register is read in: the row-major matrix, then the offset,
            // each with six decimals in the invariant culture, so 1 becomes "1.000000".
            var values = Enumerable.Range(0, 9).Select(i => result.SoftIron[i / 3, i % 3])
                                   .Concat(new[] { result.HardIron.X, result.HardIron.Y, result.HardIron.Z })
                                   .Select(v => v.ToString("F6", CultureInfo.InvariantCulture)).ToArray();
            RunSensorTask(HsiTitle, () =>
            {
                ((VnDevice)sensor.LowLevelAccess).WriteRegister(HsiRegister, values);
                LogSystem.Log(LogLevel.Info, HsiTitle, "Wrote " + result + " to " + sensor.Name + ".");
            });
        }

        #region IProgram

        public void RequestSaveSensorConfiguration(Sensor sensor)
        {
            using (var dialog = new SaveFileDialog { Filter = ConfigurationFileFilter, FileName = sensor.Name + ".txt" })
            {
                if (dialog.ShowDialog(Workspace) != DialogResult.OK) return;
                // The task runs inside the dialog's using block, while its FileName can still be
                // read.
                RunSensorTask("Save Configuration", () => SensorSystem.SaveConfiguration(sensor, dialog.FileName));
            }
        }

        public void RequestWriteSensorConfiguration(Sensor sensor)
        {
            using (var dialog = new OpenFileDialog { Filter = ConfigurationFileFilter })
            {
                if (dialog.ShowDialog(Workspace) != DialogResult.OK) return;
                RunSensorTask("Load Configuration", () => SensorSystem.LoadConfiguration(sensor, dialog.FileName));
            }
        }

        /// <summary>
        /// Runs a task that talks to a sensor or a file; a failure is logged and shown.
        /// </summary>
        private void RunSensorTask(string title, Action task)
        {
            try
            {
                task();
            }
            catch (Exception ex) when (ex is FormatException || ex is IOException || ex is TimeoutException || ex is VnDeviceException)
            {
                LogSystem.Log(LogLevel.Error, "Sensors", title + ": " + ex.Message);
                KryptonMessageBox.Show(ex.Message, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        public void Show3DView(Sensor sensor)
        {
            // This 3D view follows this one sensor only.
            Show3DView("3D View (" + sensor.Name + ")", () => new[] { sensor });
        }

        public void ShowAttitudeGraph(Sensor sensor)
        {
            ShowSensorGraph(sensor, "YawPitchRoll");
        }

        public void ShowAccelerationGraph(Sensor sensor)
        {
            ShowSensorGraph(sensor, "Acceleration");
        }

        public void ShowAccelerationLinearNedGraph(Sensor sensor)
        {
            ShowSensorGraph(sensor, "AccelerationLinearNed");
        }

        public void ShowMagneticGraph(Sensor sensor)
        {
            ShowSensorGraph(sensor, "Magnetic");
        }

        public void ShowAngularRateGraph(Sensor sensor)
        {
            ShowSensorGraph(sensor, "AngularRate");
        }

        public void ShowUncompensatedAngularRateGraph(Sensor sensor)
        {
            ShowSensorGraph(sensor, "UncompensatedAngularRate");
        }

        public void ShowTemperatureGraph(Sensor sensor)
        {
            ShowSensorGraph(sensor, "Temperature");
        }

        public void ShowPressureGraph(Sensor sensor)
        {
            ShowSensorGraph(sensor, "Pressure");
        }

        public void ShowLocationGraph(Sensor sensor)
        {
            ShowSensorGraph(sensor, "Position");
        }

        public void ShowAttitudeUncertaintyGraph(Sensor sensor)
        {
            ShowSensorGraph(sensor, "AttitudeUncertainty");
        }

        public void ShowVelocityGraph(Sensor sensor)
        {
            ShowSensorGraph(sensor, "Velocity");
        }

        public void ShowGpsStatus(Sensor sensor)
        {
            ShowStatusPage(sensor, "GPS Status", "GpsStatus");
        }

        /// <summary>
        /// A page of the fields of the sensor's VNGPS lines as they arrive; a sensor that gives
        /// no GPS status gets a message instead.
        /// </summary>
        public void ShowGpsStatusRaw(Sensor sensor)
        {
            // The raw page opens only when the sensor gives a GpsStatus stream.
            if (sensor.DataStreams.All(ds => ds.Name != "GpsStatus"))
            {
                ShowNoDataMessage(sensor, "GPS Status (Raw)");
                return;
            }
            var device = (VnDevice)sensor.LowLevelAccess;
            var view = new SensorStatusView();
            var fields = view.AddVector("VNGPS", GpsLineFields);
            EventHandler<VnLineEventArgs> lineReceived = (s, e) =>
            {
                IDictionary<string, double[]> values;
                // Only VNGPS lines that TryParseAsyncLine accepts are shown; other lines are
                // dropped.
                if (!e.Line.StartsWith("$VNGPS,", StringComparison.Ordinal) || !VnDevice.TryParseAsyncLine(e.Line, out values)) return;
                // Drops the 7-character "$VNGPS," prefix and the last 3 characters: a 13-character
                // line keeps the 3 characters in between.
                var vector = new Vector(e.Line.Substring(7, e.Line.Length - 10).Split(',').Select(f => double.Parse(f, CultureInfo.InvariantCulture)).ToArray());
                // The values are set on the UI context and skipped once the page is closed and its
                // view disposed.
                _uiContext.Post(_ =>
                {
                    if (!view.IsDisposed) fields.Values = vector;
                }, null);
            };
            device.LineReceived += lineReceived;
            // Closing the page unsubscribes, so the device stops feeding the view.
            ShowToolPage("GPS Status (Raw) - " + sensor.Name, view, () => device.LineReceived -= lineReceived);
        }

        public void ShowInsStatus(Sensor sensor)
        {
            ShowStatusPage(sensor, "INS Status", "InsStatus", "Position", "Velocity", "AttitudeUncertainty", "PositionUncertainty", "VelocityUncertainty");
        }

        public void ShowGpsCompassEstimatedBaseline(Sensor sensor)
        {
            ShowStatusPage(sensor, "GPS Compass Estimated Baseline", "GpsCompassBaseline");
        }

        public void ShowAccuracyGraph(string dataSetName, DataStream[] streams)
        {
            var graph = GraphingSystem.AddGraph("Accuracy (" + dataSetName + ")", string.Empty);
            graph.LayoutMode = Graph.GraphLayoutMode.IndependentlyScaled;
            foreach (var dataStream in streams)
            {
                GraphingSystem.AddPlots(graph, dataStream);
            }
            // Recorded graphs show all stored values at once, not as they arrive.
            ShowRecordedValues(graph);
        }

        public void ShowDataSetGraph(DataStream dataStream, string dataSetName)
        {
            ShowRecordedValues(GraphingSystem.AddStreamGraph(dataStream, dataSetName));
        }

        private static void ShowRecordedValues(Graph graph)
        {
            foreach (var plot in graph.Plots)
            {
                plot.Show(plot.DataStream.Times.ToArray(), plot.DataStream.Values.ToArray());
            }
        }

        /// <summary>
        /// A terminal page for the sensor: Send writes the input to the sensor, and every line the
        /// sensor sends is shown.
        /// </summary>
        public void DisplayTerminalTool(Sensor sensor)
        {
            var device = (VnDevice)sensor.LowLevelAccess;
            var view = new TerminalView(CustomTerminalCommands);
            // Lines are posted to the UI context and dropped once the view is disposed.
            EventHandler<VnLineEventArgs> lineReceived = (s, e) => _uiContext.Post(_ =>
            {
                if (!view.IsDisposed) view.AppendReceived(e.Line);
            }, null);
            view.RequestSend += (s, e) =>
            {
                // The input is shown as sent even when the send then fails.
                view.AppendSent(e.Item);
                try
                {
                    device.SendRaw(e.Item);
                }
                catch (Exception ex) when (ex is IOException || ex is ObjectDisposedException)
                {
                    KryptonMessageBox.Show("Nothing was sent to " + sensor.Name + ": " + ex.Message, "Terminal", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            };
            device.LineReceived += lineReceived;
            ShowToolPage("Terminal - " + sensor.Name, view, () => device.LineReceived -= lineReceived);
        }

        /// <summary>
        /// The terminal of a connected sensor the user picks.
        /// </summary>
        public void DisplayTerminalTool()
        {
            if (!SensorSystem.Sensors.Any())
            {
                KryptonMessageBox.Show("No sensor is connected.", "Terminal", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            using (var view = new SelectSensorView(SensorSystem.Sensors))
            {
                if (view.ShowDialog(Workspace) == DialogResult.OK)
                {
                    DisplayTerminalTool(view.SelectedSensor);
                }
            }
        }

        public void DisplayDualSensorAlignmentTool()
        {
            // The sensor list is read again on every tick, so sensors connected later appear.
            Show3DView("Sensor Alignment", () => SensorSystem.Sensors);
        }

        /// <summary>
        /// A 3D page in the graph area that follows the attitude of the sensors, live or played
        /// back, until it closes.
        /// </summary>
        private void Show3DView(string name, Func<IEnumerable<Sensor>> sensors)
        {
            var view = new MultiSensorGraphicsView(_hacks) { PageName = name, Projection = _projection, DisplayedObject = _displayedObject };
            // The view is redrawn about every 30 ms, roughly 33 times a second.
            var timer = new System.Windows.Forms.Timer { Interval = 30 };
            // Sensors with no attitude yet are left out.
            timer.Tick += (s, e) => view.SetDisplayedAttitudes(sensors().Select(CurrentAttitude).Where(a => a != null).Select(a => new Attitude(a)));
            _graphicsViews.Add(view);
            ShowToolPage(name, view, () =>
            {
                // The timer stops before ClosePage disposes the view, so no tick reaches a
                // disposed view.
                timer.Dispose();
                _graphicsViews.Remove(view);
            });
            timer.Start();
        }

        /// <summary>
        /// The sensor's latest attitude; while a data set plays back, the attitude it recorded
        /// of the sensor.
        /// </summary>
        private YawPitchRoll CurrentAttitude(Sensor sensor)
        {
            // Played-back streams are matched by source id, the name the sensor had when the data
            // was recorded.
            var dataStreams = DataSystem.DataMode == DataMode.Playback && SimplePlayback.LoadedPlaybackData != null
                ? SimplePlayback.LoadedPlaybackData.DataStreams.Where(ds => ds.SourceId == sensor.Name)
                : sensor.DataStreams;
            var attitude = dataStreams.FirstOrDefault(ds => ds.Name == "YawPitchRoll");
            // Null when there is no attitude stream or its last value is not a YawPitchRoll.
            return attitude == null ? null : attitude.LastValue as YawPitchRoll;
        }

        public void DisplayCrcCalculator()
        {
            using (var view = new CrcCalculatorView())
            {
                view.ShowDialog(Workspace);
            }
        }

        /// <summary>
        /// Opens the folder of the help's supplement files, made when missing.
        /// </summary>
        public void BrowseHelpSupplementFiles()
        {
            var folder = Path.Combine(_settingsFolder, "Supplement Files");
            Directory.CreateDirectory(folder);
            OpenThroughDesktop(folder);
        }

        /// <summary>
        /// Opens a file, folder or address with the desktop's program for it. Mono hands no
        /// document to the desktop on Linux, so there the desktop's opener is asked directly.
        /// </summary>
        private static void OpenThroughDesktop(string target)
        {
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                // The target is quoted so that a path with spaces reaches xdg-open as one
                // argument.
                Process.Start("xdg-open", "\"" + target + "\"");
                return;
            }
            Process.Start(target);
        }

        public void DisplayNewUnassignedDynamicGraph()
        {
            GraphingSystem.AddGraph(null, string.Empty);
        }

        public void RequestCloseAssignedDynamicGraph(DynamicGraphType graphType)
        {
            GraphingSystem.RemoveGraph(GraphingSystem.GetDynamicGraph(graphType));
        }

        /// <summary>
        /// Opens a graph of the selected sensor's stream of that type and keeps it as that type's
        /// graph until it is closed.
        /// </summary>
        public void RequestDisplayAssignedDynamicGraph(DynamicGraphType graphType)
        {
            var sensor = ElementRepository.PrimarySelectedElement as Sensor;
            if (sensor == null)
            {
                KryptonMessageBox.Show("Select the sensor to graph first.", "Dynamic Graphs", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // The graph is assigned to the type only when one opened.
            var graph = ShowSensorGraph(sensor, DynamicGraphStreams[graphType]);
            if (graph != null)
            {
                GraphingSystem.AssignDynamicGraph(graphType, graph);
            }
        }

        #endregion
    }
}
