/*
 * Shows a modal dialog where the user picks a command string, raises RequestInsertText with that
 * string and then closes with OK. The constructor chooses one of two modes. Given an
 * ICustomTerminalCommands store, the dialog lists that store's custom commands and shows Add,
 * Edit, Delete and Move buttons; each of these changes the store, then rebuilds the list and the
 * button states. Given a DisplayType, it fills the list from built-in tables of register names and
 * IDs, and each item's Tag holds a ready-made read or write command string.
 * GetSelectedCommandString relies on which constructor ran: a null store means the Tag is a
 * string, otherwise the Tag is a CustomCommand.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text;
using TorteDex.SensorExplorer.Model.Tools.Terminal;

namespace TorteDex.SensorExplorer.Views.Terminal
{
    /// <summary>
    /// The Select Command window.
    /// </summary>
    public class SelectCommand : ComponentFactory.Krypton.Toolkit.KryptonForm
    {
         #region Public Members

        /// <summary>
        /// Occurs when the Manual/Custom Send Dialog wants to insert a string into the user terminal.
        /// </summary>
        public event EventHandler<RequestInsertTextEventArgs> RequestInsertText;

        #endregion

        #region Private Members

        /// <summary>
        /// Only the custom-command constructor sets this; it stays null in DisplayType mode, and
        /// GetSelectedCommandString uses that null to decide how to read the selected item's Tag.
        /// </summary>
        private readonly ICustomTerminalCommands _customTerminalCommands;

        /// <summary>
        /// Container for the designer components, such as kryptonManager; Dispose releases it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private ComponentFactory.Krypton.Toolkit.KryptonManager kryptonManager;
        private ComponentFactory.Krypton.Toolkit.KryptonPanel _mainPanel;
        private ComponentFactory.Krypton.Toolkit.KryptonWrapLabel _lblInfo;
        /// <summary>
        /// Each item is a KryptonListItem with the name in ShortText and detail text in LongText.
        /// Its Tag is the payload: a command string in DisplayType mode or a CustomCommand in
        /// custom mode.
        /// </summary>
        private ComponentFactory.Krypton.Toolkit.KryptonListBox _listCommands;
        /// <summary>
        /// InitializeComponent hides the Delete, Edit, Add and Move buttons; only the
        /// custom-command constructor makes them visible.
        /// </summary>
        private ComponentFactory.Krypton.Toolkit.KryptonButton _btnDelete;
        private ComponentFactory.Krypton.Toolkit.KryptonButton _btnEdit;
        private ComponentFactory.Krypton.Toolkit.KryptonButton _btnAdd;
        /// <summary>
        /// OK and Cancel are always visible; only RefreshButtonStates changes OK's Enabled state.
        /// </summary>
        private ComponentFactory.Krypton.Toolkit.KryptonButton _btnOk;
        private ComponentFactory.Krypton.Toolkit.KryptonButton _btnCancel;
        private ComponentFactory.Krypton.Toolkit.KryptonButton _btnMoveDown;
        private ComponentFactory.Krypton.Toolkit.KryptonButton _btnMoveUp;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructs the Select Command Dialog for handling custom commands.
        /// </summary>
        /// <param name="customTerminalCommands">The custom terminal command interface.</param>
        public SelectCommand(ICustomTerminalCommands customTerminalCommands)
        {
            // The store is assigned before the list is built, because RefreshCustomCommandListing
            // below reads from it.
            _customTerminalCommands = customTerminalCommands;
            // Creates every control, so it must run before any of the control settings that
            // follow.
            InitializeComponent();

            // Only this mode has a store to change, so the editing buttons are shown here and
            // nowhere else.
            _btnAdd.Visible = true;
            _btnDelete.Visible = true;
            _btnEdit.Visible = true;
            _btnMoveUp.Visible = true;
            _btnMoveDown.Visible = true;

            //Fix: make the list of commands use a smaller font.
            _listCommands.StateCommon.Item.Content.LongText.Font = new System.Drawing.Font("Consolas", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));

            // The handler is attached to the inner WinForms ListBox, so a double-click inserts the
            // selected command and closes, the same as OK.
            _listCommands.ListBox.MouseDoubleClick += ListReadCommandsDoubleClick;

            // Replaces the designer's read-command prompt and title with custom-command wording.
            _lblInfo.Text = "Please select a custom command from the list below.";
            Text = "Select Custom Command";

            // The listing runs first because RefreshButtonStates reads the item count and
            // SelectedIndex that the listing leaves behind.
            RefreshCustomCommandListing();
            RefreshButtonStates();
        }

        /// <summary>
        /// Initializes the Select Command dialog using the provided source command.
        /// </summary>
        /// <param name="displayType">The type of commands to display.</param>
        public SelectCommand(DisplayType displayType)
        {
            // This mode leaves _customTerminalCommands null, and the editing buttons stay hidden
            // as InitializeComponent left them.
            InitializeComponent();

            // Only the two write modes change the prompt and title; the read modes keep the
            // designer text "Select Read Command".
            if ((displayType == DisplayType.Vn100WriteCommands) || (displayType == DisplayType.Vn200WriteCommands))
            {
                _lblInfo.Text = "Please select a write command from the list below.";
                Text = "Select Write Command";
            }

            // Double-clicking an item inserts it and closes, as in custom mode.
            _listCommands.ListBox.MouseDoubleClick += ListReadCommandsDoubleClick;

            // Each case fills the list and selects its first item.
            switch (displayType)
            {
                case DisplayType.Vn100ReadCommands:
                    {
                        PopulateListBoxWithVn100ReadCommands();
                    }
                    break;
                case DisplayType.Vn200ReadCommands:
                    {
                        PopulateListBoxWithVn200ReadCommands();
                    }
                    break;
                case DisplayType.Vn100WriteCommands:
                    {
                        PopulateListBoxWithVn100WriteCommands();
                    }
                    break;
                case DisplayType.Vn200WriteCommands:
                    {
                        PopulateListBoxWithVn200WriteCommands();
                    }
                    break;
                default:
                    // Reached for any value outside the four DisplayType members, such as an int
                    // cast to the enum; by this point the controls already exist.
                    throw new NotSupportedException();
            }
        }

        #endregion

        #region Populate Display List

        /// <summary>
        /// Builds the VN-100 read list from a table of names and register IDs. Each row becomes one
        /// item whose Tag is "VNRRG," followed by that row's ID.
        /// </summary>
        private void PopulateListBoxWithVn100ReadCommands()
        {
            // Must equal the number of rows filled below, because the loop reads rows 0 through
            // numCommands - 1.
            const int numCommands = 54;

            // Column 0 holds the display name and column 1 holds the register ID as text.
            string[,] availCommands = new string[numCommands, 2];

            availCommands[0, 0] = "User Tag";
            availCommands[0, 1] = "0";
            availCommands[1, 0] = "Model Number";
            availCommands[1, 1] = "1";
            availCommands[2, 0] = "Hardware Revision";
            availCommands[2, 1] = "2";
            availCommands[3, 0] = "Serial Number";
            availCommands[3, 1] = "3";
            availCommands[4, 0] = "Firmware Version";
            availCommands[4, 1] = "4";
            availCommands[5, 0] = "Serial Baud Rate";
            availCommands[5, 1] = "5";
            availCommands[6, 0] = "Async Data Output Type";
            availCommands[6, 1] = "6";
            availCommands[7, 0] = "Async Data Output Frequency";
            availCommands[7, 1] = "7";
            availCommands[8, 0] = "Attitude (Yaw, Pitch, Roll Format)";
            availCommands[8, 1] = "8";
            availCommands[9, 0] = "Attitude Quaternion";
            availCommands[9, 1] = "9";
            availCommands[10, 0] = "Quaternion and Magnetic";
            availCommands[10, 1] = "10";
            availCommands[11, 0] = "Quaternion and Acceleration";
            availCommands[11, 1] = "11";
            availCommands[12, 0] = "Quaternion and Angular Rates";
            availCommands[12, 1] = "12";
            availCommands[13, 0] = "Quaternion, Magnetic and Acceleration";
            availCommands[13, 1] = "13";
            availCommands[14, 0] = "Quaternion, Acceleation and Angular Rates";
            availCommands[14, 1] = "14";
            availCommands[15, 0] = "Quaternion, Magnetic, Acceleration and Angular Rates";
            availCommands[15, 1] = "15";
            availCommands[16, 0] = "Attitude (Directional Cosine Orientation Matrix)";
            availCommands[16, 1] = "16";
            availCommands[17, 0] = "Magnetic Measurements";
            availCommands[17, 1] = "17";
            availCommands[18, 0] = "Acceleration Measurements";
            availCommands[18, 1] = "18";
            availCommands[19, 0] = "Angular Rate Measurements";
            availCommands[19, 1] = "19";
            availCommands[20, 0] = "Magnetic, Acceleration and Angular Rates";
            availCommands[20, 1] = "20";
            availCommands[21, 0] = "Magnetic and Gravity Reference Vectors";
            availCommands[21, 1] = "21";
            availCommands[22, 0] = "Filter Measurements Variance Parameters";
            availCommands[22, 1] = "22";
            availCommands[23, 0] = "Magnetic Hard/Soft Iron Compensation Parameters";
            availCommands[23, 1] = "23";
            availCommands[24, 0] = "Filter Active Tuning Parameters";
            availCommands[24, 1] = "24";
            availCommands[25, 0] = "Accelerometer Compensation";
            availCommands[25, 1] = "25";
            availCommands[26, 0] = "Reference Frame Rotation";
            availCommands[26, 1] = "26";
            availCommands[27, 0] = "Yaw, Pitch, Roll, Magnetic, Acceleration, and Angular Rates";
            availCommands[27, 1] = "27";
            availCommands[28, 0] = "Accelerometer Gain";
            availCommands[28, 1] = "28";
            availCommands[29, 0] = "Yaw, Pitch, Roll, & Calibrated Measurements";
            availCommands[29, 1] = "29";
            availCommands[30, 0] = "Communication Protocol Control";
            availCommands[30, 1] = "30";
            availCommands[31, 0] = "Communication Protocol Status";
            availCommands[31, 1] = "31";
            availCommands[32, 0] = "Synchronization Control";
            availCommands[32, 1] = "32";
            availCommands[33, 0] = "Synchronization Status";
            availCommands[33, 1] = "33";
            availCommands[34, 0] = "Filter Basic Control";
            availCommands[34, 1] = "34";
            availCommands[35, 0] = "VPE Basic Control";
            availCommands[35, 1] = "35";
            availCommands[36, 0] = "VPE Magnetometer Basic Tuning";
            availCommands[36, 1] = "36";
            availCommands[37, 0] = "VPE Magnetometer Advanced Tuning";
            availCommands[37, 1] = "37";
            availCommands[38, 0] = "VPE Accelerometer Basic Tuning";
            availCommands[38, 1] = "38";
            availCommands[39, 0] = "VPE Accelerometer Advanced Tuning";
            availCommands[39, 1] = "39";
            availCommands[40, 0] = "VPE Gyro Basic Tuning";
            availCommands[40, 1] = "40";
            // From this row onward, the row index and the ID differ: row 41 carries ID "42", so
            // the ID column, not the index, decides the command.
            availCommands[41, 0] = "Filter Status";
            availCommands[41, 1] = "42";
            availCommands[42, 0] = "Filter Startup Gyro Bias";
            availCommands[42, 1] = "43";
            availCommands[43, 0] = "Magnetometer Basic Calibration Control";
            availCommands[43, 1] = "44";
            availCommands[44, 0] = "Magnetometer Calibration Status";
            availCommands[44, 1] = "46";
            availCommands[45, 0] = "Calculated Magnetometer Calibration";
            availCommands[45, 1] = "47";
            availCommands[46, 0] = "Indoor Heading Mode Control";
            availCommands[46, 1] = "48";
            availCommands[47, 0] = "Yaw, Pitch, Roll, True Body Acceleration, and Angular Rates";
            availCommands[47, 1] = "239";
            availCommands[48, 0] = "Yaw, Pitch, Roll, True Inertial Acceleration, and Angular Rates";
            availCommands[48, 1] = "240";
            availCommands[49, 0] = "Yaw, Pitch, Roll, & Inertial Calibrated Measurements";
            availCommands[49, 1] = "241";
            availCommands[50, 0] = "Raw Voltage Measurements";
            availCommands[50, 1] = "251";
            availCommands[51, 0] = "Calibrated IMU Measurements";
            availCommands[51, 1] = "252";
            availCommands[52, 0] = "Kalman Filter State Vector";
            availCommands[52, 1] = "253";
            availCommands[53, 0] = "Kalman Filter Covariance Matrix Diagonal";
            availCommands[53, 1] = "254";

            // Turns each table row into a list item, keeping the table's order.
            for (int i = 0; i < numCommands; i++)
            {
                string sn = availCommands[i, 0];
                string id = availCommands[i, 1];

                ComponentFactory.Krypton.Toolkit.KryptonListItem item = new ComponentFactory.Krypton.Toolkit.KryptonListItem();
                // The name goes in ShortText and the ID goes in LongText; for example, "Model
                // Number" shows "(Reg. ID: 1)".
                item.ShortText = sn;
                item.LongText = ("(Reg. ID: " + id + ")");
                // This Tag is exactly what GetSelectedCommandString returns in this mode; for
                // example, Model Number gives "VNRRG,1".
                item.Tag = "VNRRG," + id;

                _listCommands.Items.Add(item);
            }

            // Having a selection from the start means OK or a double-click always has an item to
            // read.
            _listCommands.SelectedIndex = 0; /* The first item in the list is the default. */
        }

        /// <summary>
        /// Builds the shorter VN-200 read list. It uses the same layout and item format as the
        /// VN-100 read list, and its IDs are not contiguous: row 8 carries "21".
        /// </summary>
        private void PopulateListBoxWithVn200ReadCommands()
        {
            const int numCommands = 17;

            string[,] availCommands = new string[numCommands, 2];
            
            // Rows go in display order; only the ID column affects the Tag.
            availCommands[0, 0] = "User Tag";
            availCommands[0, 1] = "0";
            availCommands[1, 0] = "Model Number";
            availCommands[1, 1] = "1";
            availCommands[2, 0] = "Hardware Revision";
            availCommands[2, 1] = "2";
            availCommands[3, 0] = "Serial Number";
            availCommands[3, 1] = "3";
            availCommands[4, 0] = "Firmware Version";
            availCommands[4, 1] = "4";
            availCommands[5, 0] = "Serial Baud Rate";
            availCommands[5, 1] = "5";
            availCommands[6, 0] = "Async Data Output Type";
            availCommands[6, 1] = "6";
            availCommands[7, 0] = "Async Data Output Frequency";
            availCommands[7, 1] = "7";
            availCommands[8, 0] = "Magnetic and Gravity Reference Vectors";
            availCommands[8, 1] = "21";
            availCommands[9, 0] = "Reference Frame Rotation";
            availCommands[9, 1] = "26";
            availCommands[10, 0] = "Communication Protocol Control";
            availCommands[10, 1] = "30";
            availCommands[11, 0] = "Synchronization Control";
            availCommands[11, 1] = "32";
            availCommands[12, 0] = "Calibrated Sensor Measurements";
            availCommands[12, 1] = "54";
            availCommands[13, 0] = "GPS Configuration";
            availCommands[13, 1] = "55";
            availCommands[14, 0] = "GPS Antenna Offset";
            availCommands[14, 1] = "57";
            availCommands[15, 0] = "GPS Solution";
            availCommands[15, 1] = "58";
            availCommands[16, 0] = "INS Solution";
            availCommands[16, 1] = "63";

            // Same conversion as the VN-100 read list: ShortText is the name, LongText is "(Reg.
            // ID: n)" and Tag is "VNRRG,n".
            for (int i = 0; i < numCommands; i++)
            {
                string sn = availCommands[i, 0];
                string id = availCommands[i, 1];

                ComponentFactory.Krypton.Toolkit.KryptonListItem item = new ComponentFactory.Krypton.Toolkit.KryptonListItem();
                item.ShortText = sn;
                item.LongText = ("(Reg. ID: " + id + ")");
                item.Tag = "VNRRG," + id;

                _listCommands.Items.Add(item);
            }

            // Makes the first read command the default selection.
            _listCommands.SelectedIndex = 0; /* The first item in the list is the default. */
        }

        /// <summary>
        /// Builds the VN-100 write list. A third column holds a bracketed placeholder parameter
        /// list, which is copied unchanged into the Tag so the inserted text shows which values to
        /// fill in.
        /// </summary>
        private void PopulateListBoxWithVn100WriteCommands()
        {
            const int numCommands = 25;
            // Columns: 0 is the display name, 1 is the register ID and 2 is the comma-separated
            // placeholder list.
            string[,] availCommands = new string[numCommands, 3];

            // For example, this row gives the Tag "VNWRG,0,[TAG]".
            availCommands[0, 0] = "User Tag";
            availCommands[0, 1] = "0";
            availCommands[0, 2] = "[TAG]";

            // This row gives "VNWRG,5,[BAUD_RATE],[SERIAL_PORT]": the ID, then each placeholder in
            // order.
            availCommands[1, 0] = "Serial Baud Rate";
            availCommands[1, 1] = "5";
            availCommands[1, 2] = "[BAUD_RATE],[SERIAL_PORT]";

            availCommands[2, 0] = "Async Data Output Type";
            availCommands[2, 1] = "6";
            availCommands[2, 2] = "[ADOR],[SERIAL_PORT]";

            availCommands[3, 0] = "Async Data Output Frequency";
            availCommands[3, 1] = "7";
            availCommands[3, 2] = "[ADOF],[SERIAL_PORT]";

            availCommands[4, 0] = "Magnetic and Gravity Reference Vectors";
            availCommands[4, 1] = "21";
            availCommands[4, 2] = "[MAG_REF_X],[MAG_REF_Y],[MAG_REF_Z],[ACC_REF_X],[ACC_REF_Y],[ACC_REF_Z]";

            availCommands[5, 0] = "Filter Measurements Variance Parameters";
            availCommands[5, 1] = "22";
            availCommands[5, 2] = "[RRW],[ARWX],[ARWY],[ARWZ],[VMAGX],[VMAGY],[VMAGZ],[VACCX],[VACCY],[VACCZ]";

            availCommands[6, 0] = "Magnetic Hard/Soft Iron Compensation Parameters";
            availCommands[6, 1] = "23";
            availCommands[6, 2] = "[C00],[C01],[C02],[C10],[C11],[C12],[C20],[C21],[C22],[B0],[B1],[B2]";

            availCommands[7, 0] = "Filter Active Tuning Parameters";
            availCommands[7, 1] = "24";
            availCommands[7, 2] = "[MAG_GAIN],[ACC_GAIN],[MAG_MEMORY],[ACC_MEMORY]";

            availCommands[8, 0] = "Accelerometer Compensation";
            availCommands[8, 1] = "25";
            availCommands[8, 2] = "[C00],[C01],[C02],[C10],[C11],[C12],[C20],[C21],[C22],[B0],[B1],[B2]";

            availCommands[9, 0] = "Reference Frame Rotation";
            availCommands[9, 1] = "26";
            availCommands[9, 2] = "[C00],[C01],[C02],[C10],[C11],[C12],[C20],[C21],[C22]";

            availCommands[10, 0] = "Accelerometer Gain";
            availCommands[10, 1] = "28";
            availCommands[10, 2] = "[ACCEL_GAIN]";

            availCommands[11, 0] = "Communication Protocol Control";
            availCommands[11, 1] = "30";
            availCommands[11, 2] = "[SERIAL_COUNT],[SERIAL_STATUS],[SPI_COUNT],[SPI_STATUS],[SERIAL_CHECKSUM],[SPI_CHECKSUM],[ERROR_MODE]";

            availCommands[12, 0] = "Communication Protocol Status";
            availCommands[12, 1] = "31";
            availCommands[12, 2] = "[NUM_PARSED_SERIAL_MESSAGES],[NUM_PARSED_SPI_MESSAGES],[MAX_USAGE_SERIAL_RX_BUFFER],[MAX_USAGE_SERIAL_TX_BUFFER],[MAX_USAGE_SPI_RX_BUFFER],[MAX_USAGE_SPI_TX_BUFFER],[SYS_ERRORS]";

            availCommands[13, 0] = "Synchronization Control";
            availCommands[13, 1] = "32";
            availCommands[13, 2] = "[SYNC_IN_MODE],[SYNC_IN_EDGE],[SYNC_IN_SKIP_FACTOR],[RESERVED],[SYNC_OUT_MODE],[SYNC_OUT_POLARITY],[SYNC_OUT_SKIP_FACTOR],[SYNC_OUT_PULSE_WIDTH],[RESERVED]";

            availCommands[14, 0] = "Synchronization Status";
            availCommands[14, 1] = "33";
            availCommands[14, 2] = "[SYNC_IN_COUNT],[SYNC_IN_TIME],[SYNC_OUT_COUNT]";

            availCommands[15, 0] = "Filter Basic Control";
            availCommands[15, 1] = "34";
            availCommands[15, 2] = "[MAG_MODE],[EXT_MAG_MODE],[EXT_ACC_MODE],[EXT_GYRO_MODE],[GYRO_LIMIT_X],[GYRO_LIMIT_Y],[GYRO_LIMIT_Z]";

            availCommands[16, 0] = "VPE Basic Control";
            availCommands[16, 1] = "35";
            availCommands[16, 2] = "[ENABLE],[HEADING_MODE],[FILTERING_MODE],[TUNING_MODE]";

            availCommands[17, 0] = "VPE Magnetometer Basic Tuning";
            availCommands[17, 1] = "36";
            availCommands[17, 2] = "[BASE_TUNING_X],[BASE_TUNING_Y],[BASE_TUNING_Z],[ADAPTIVE_TUNING_X],[ADAPTIVE_TUNING_Y],[ADAPTIVE_TUNING_Z],[ADAPTIVE_FILTERING_X],[ADAPTIVE_FILTERING_Y],[ADAPTIVE_FILTERING_Z]";

            availCommands[18, 0] = "VPE Magnetometer Advanced Tuning";
            availCommands[18, 1] = "37";
            availCommands[18, 2] = "[MIN_FILTERING_X],[MIN_FILTERING_Y],[MIN_FILTERING_Z],[MAX_FILTERING_X],[MAX_FILTERING_Y],[MAX_FILTERING_Z],[MAX_ADAPT_RATE],[DISTURBANCE_WINDOW],[MAX_TUNING]";
            
            availCommands[19, 0] = "VPE Accelerometer Basic Tuning";
            availCommands[19, 1] = "38";
            availCommands[19, 2] = "[BASE_TUNING_X],[BASE_TUNING_Y],[BASE_TUNING_Z],[ADAPTIVE_TUNING_X],[ADAPTIVE_TUNING_Y],[ADAPTIVE_TUNING_Z],[ADAPTIVE_FILTERING_X],[ADAPTIVE_FILTERING_Y],[ADAPTIVE_FILTERING_Z]";
            
            availCommands[20, 0] = "VPE Accelerometer Advanced Tuning";
            availCommands[20, 1] = "39";
            availCommands[20, 2] = "[BASE_TUNING_X],[BASE_TUNING_Y],[BASE_TUNING_Z],[ADAPTIVE_TUNING_X],[ADAPTIVE_TUNING_Y],[ADAPTIVE_TUNING_Z],[ADAPTIVE_FILTERING_X],[ADAPTIVE_FILTERING_Y],[ADAPTIVE_FILTERING_Z]";

            availCommands[21, 0] = "VPE Gyro Basic Tuning";
            availCommands[21, 1] = "40";
            availCommands[21, 2] = "[V_ANGULAR_WALK_X],[V_ANGULAR_WALK_Y],[V_ANGULAR_WALK_Z],[BASE_TUNING_X],[BASE_TUNING_Y],[BASE_TUNING_Z],[ADAPTIVE_TUNING_X],[ADAPTIVE_TUNING_Y],[ADAPTIVE_TUNING_Z]";

            availCommands[22, 0] = "Filter Startup Gyro Bias";
            availCommands[22, 1] = "43";
            availCommands[22, 2] = "[X_AXIS_GYRO_BIAS_ESTIMATE],[Y_AXIS_GYRO_BIAS_ESTIMATE],[Z_AXIS_GYRO_BIAS_ESTIMATE]";

            availCommands[23, 0] = "Magnetometer Basic Calibration Control";
            availCommands[23, 1] = "44";
            availCommands[23, 2] = "[HSI_MODE],[HSI_OUTPUT],[CONVERGE_RATE]";

            availCommands[24, 0] = "Indoor Heading Mode Control";
            availCommands[24, 1] = "48";
            availCommands[24, 2] = "[MAX_RATE_ERROR],[RESERVED]";

            // Turns each row into an item, the same way as the read lists but with the parameters
            // appended.
            for (int i = 0; i < numCommands; i++)
            {
                string sn = availCommands[i, 0];
                string id = availCommands[i, 1];
                string para = availCommands[i, 2];

                ComponentFactory.Krypton.Toolkit.KryptonListItem item = new ComponentFactory.Krypton.Toolkit.KryptonListItem();
                item.ShortText = sn;
                // LongText shows only the ID; the placeholders appear only in the Tag, so they are
                // seen only after insertion.
                item.LongText = ("(Reg. ID: " + id + ")");
                // The format puts the ID and the parameter string after "VNWRG," with commas
                // between them.
                item.Tag = string.Format("VNWRG,{0},{1}", id, para);

                _listCommands.Items.Add(item);
            }

            // Makes the first write command the default selection.
            _listCommands.SelectedIndex = 0; /* The first item in the list is the default. */
        }

        /// <summary>
        /// Builds the VN-200 write list with the same three-column layout and VNWRG Tag format. For
        /// example, the GPS Configuration row gives
        /// "VNWRG,55,[MODE],[NMEA_SERIAL1],[NMEA_SERIAL2],[NMEA_RATE],[GPS_DELAY]".
        /// </summary>
        private void PopulateListBoxWithVn200WriteCommands()
        {
            const int numCommands = 10;
            string[,] availCommands = new string[numCommands + 1, 3];

            availCommands[0, 0] = "User Tag";
            availCommands[0, 1] = "0";
            availCommands[0, 2] = "[TAG]";

            availCommands[1, 0] = "Serial Baud Rate";
            availCommands[1, 1] = "5";
            availCommands[1, 2] = "[BAUD_RATE],[SERIAL_PORT]";

            availCommands[2, 0] = "Async Data Output Type";
            availCommands[2, 1] = "6";
            availCommands[2, 2] = "[ADOR],[SERIAL_PORT]";

            availCommands[3, 0] = "Async Data Output Frequency";
            availCommands[3, 1] = "7";
            availCommands[3, 2] = "[ADOF],[SERIAL_PORT]";

            availCommands[4, 0] = "Magnetic and Gravity Reference Vectors";
            availCommands[4, 1] = "21";
            availCommands[4, 2] = "[MAG_REF_X],[MAG_REF_Y],[MAG_REF_Z],[ACC_REF_X],[ACC_REF_Y],[ACC_REF_Z]";

            availCommands[5, 0] = "Reference Frame Rotation";
            availCommands[5, 1] = "26";
            availCommands[5, 2] = "[C00],[C01],[C02],[C10],[C11],[C12],[C20],[C21],[C22]";

            availCommands[6, 0] = "Communication Protocol Control";
            availCommands[6, 1] = "30";
            availCommands[6, 2] = "[SERIAL_COUNT],[SERIAL_STATUS],[SPI_COUNT],[SPI_STATUS],[SERIAL_CHECKSUM],[SPI_CHECKSUM],[ERROR_MODE]";

            availCommands[7, 0] = "Synchronization Control";
            availCommands[7, 1] = "32";
            availCommands[7, 2] = "[SYNC_IN_MODE],[SYNC_IN_EDGE],[SYNC_IN_SKIP_FACTOR],[RESERVED],[SYNC_OUT_MODE],[SYNC_OUT_POLARITY],[SYNC_OUT_SKIP_FACTOR],[SYNC_OUT_PULSE_WIDTH],[RESERVED]";

            availCommands[8, 0] = "GPS Configuration";
            availCommands[8, 1] = "55";
            availCommands[8, 2] = "[MODE],[NMEA_SERIAL1],[NMEA_SERIAL2],[NMEA_RATE],[GPS_DELAY]";

            availCommands[9, 0] = "GPS Antenna Offset";
            availCommands[9, 1] = "57";
            availCommands[9, 2] = "[POS_X],[POS_Y],[POS_Z]";

            availCommands[10, 0] = "GPS Solution";
            availCommands[10, 1] = "58";
            availCommands[10, 2] = "[TIME],[WEEK],[GPS_FIX],[NUM_SATS],[LATITUDE],[LONGITUDE],[ALTITUDE],[NED_VEL_X],[NED_VEL_Y],[NED_VEL_Z],[NORTH_ACC],[EAST_ACC],[VERT_ACC],[SPEED_ACC],[TIME_ACC]";
            
            // Reads rows 0 through numCommands - 1 of the table and adds them in order.
            for (int i = 0; i < numCommands; i++)
            {
                string sn = availCommands[i, 0];
                string id = availCommands[i, 1];
                string para = availCommands[i, 2];

                ComponentFactory.Krypton.Toolkit.KryptonListItem item = new ComponentFactory.Krypton.Toolkit.KryptonListItem();
                item.ShortText = sn;
                item.LongText = ("(Reg. ID: " + id + ")");
                // Builds the Tag in the same form as the VN-100 write list.
                item.Tag = string.Format("VNWRG,{0},{1}", id, para);

                _listCommands.Items.Add(item);
            }

            // Makes the first VN-200 write command the default selection.
            _listCommands.SelectedIndex = 0; /* The first item in the list is the default. */
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Raises RequestInsertText with the chosen command text; if there are no subscribers,
        /// nothing happens and the caller still closes the dialog.
        /// </summary>
        private void OnRequestInsertText(string cmd)
        {
            // The null check and the call use this local copy of the delegate, so they see the
            // same subscriber list even if a handler detaches in between.
            EventHandler<RequestInsertTextEventArgs> handle = RequestInsertText;
            if (handle != null)
            {
                handle(this, new RequestInsertTextEventArgs(cmd));
            }
        }

        /// <summary>
        /// Returns the raw command payload of the selected item, not its LongText display form: the
        /// prebuilt VNRRG/VNWRG string in DisplayType mode, or CommandToSend in custom mode.
        /// </summary>
        private string GetSelectedCommandString()
        {
            // The Manual/Custom Send Dialog was created in Read/Write Command mode.
            if (_customTerminalCommands == null)
                return (_listCommands.SelectedItem as ComponentFactory.Krypton.Toolkit.KryptonListItem).Tag as String;

            // The Manual/Custom Send Dialog was created in Custom Command mode.
            return ((_listCommands.SelectedItem as ComponentFactory.Krypton.Toolkit.KryptonListItem).Tag as CustomCommand).CommandToSend;
        }

        /// <summary>
        /// Rebuilds the list from the store and keeps the selection on the same command by matching
        /// Ids. If that command is gone, it falls back to the first item, and if the store is empty
        /// nothing is selected.
        /// </summary>
        private void RefreshCustomCommandListing()
        {
            // Guid.Empty means there is no earlier selection to restore; the match below ignores
            // it.
            Guid cachedId = Guid.Empty;

            if (_listCommands.SelectedItem != null)
            {
                // The Id is read before Clear, which discards the old items and their selection.
                cachedId = ((_listCommands.SelectedItem as ComponentFactory.Krypton.Toolkit.KryptonListItem).Tag as CustomCommand).Id;
            }

            // The store's order becomes the display order, so a Move or Delete shows up only
            // through this rebuild.
            CustomCommand[] allCommands = _customTerminalCommands.GetCustomCommands();

            _listCommands.Items.Clear();

            object toRestore = null;

            foreach (CustomCommand tmp in allCommands)
            {
                ComponentFactory.Krypton.Toolkit.KryptonListItem listItem = new ComponentFactory.Krypton.Toolkit.KryptonListItem();
                listItem.ShortText = tmp.Name;
                // The display text passes CommandToSend through ConvertToDisplayableString, while
                // the Tag keeps the CustomCommand itself, so the unconverted text is what gets
                // inserted.
                listItem.LongText = ConvertToDisplayableString(tmp.CommandToSend);
                listItem.Tag = tmp;

                // For example, if the selected command was moved from index 1 to index 0, the new
                // item with the same Id is remembered here and reselected below.
                if ((cachedId != Guid.Empty) && (tmp.Id == cachedId))
                {
                    toRestore = listItem;
                }

                _listCommands.Items.Add(listItem);
            }

            // Restoring by item object puts the selection back on the moved or edited command.
            if (toRestore != null)
            {
                _listCommands.SelectedItem = toRestore;
            }
            else if (_listCommands.Items.Count > 0)
            {
                // Used after a deletion or when nothing was selected before; it is skipped when
                // the list is empty, which leaves SelectedIndex unset.
                _listCommands.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Maps each character of rawText through TerminalSystem.GetDisplayableRepresentation and
        /// joins the results in order. An empty input gives an empty string.
        /// </summary>
        private static string ConvertToDisplayableString(string rawText)
        {
            StringBuilder displayableOnlyResult = new StringBuilder();

            foreach (char tempChar in rawText)
            {
                // A single character may map to a string of any length, so the display text can be
                // longer than the command.
                string tempRepresentationString = TerminalSystem.GetDisplayableRepresentation(tempChar);

                displayableOnlyResult.Append(tempRepresentationString);
            }

            return displayableOnlyResult.ToString();
        }

        /// <summary>
        /// Enables the item actions when the list has entries, then turns off Move Down on the last
        /// item and Move Up on the first. For example, with three items and SelectedIndex 2, only
        /// Move Down is disabled; with a single item, both Move buttons are disabled.
        /// </summary>
        private void RefreshButtonStates()
        {
            if (_listCommands.Items.Count > 0)
            {
                _btnDelete.Enabled = true;
                _btnEdit.Enabled = true;
                _btnMoveUp.Enabled = true;
                _btnMoveDown.Enabled = true;
                _btnOk.Enabled = true;

                // The last item cannot move lower in the list.
                if (_listCommands.SelectedIndex == (_listCommands.Items.Count - 1))
                {
                    _btnMoveDown.Enabled = false;
                }

                // The first item cannot move higher in the list.
                if (_listCommands.SelectedIndex == 0)
                {
                    _btnMoveUp.Enabled = false;
                }
            }
            else
            {
                // An empty list leaves nothing to edit, delete, move or insert, so OK is disabled
                // as well.
                _btnDelete.Enabled = false;
                _btnEdit.Enabled = false;
                _btnMoveUp.Enabled = false;
                _btnMoveDown.Enabled = false;
                _btnOk.Enabled = false;
            }
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// Raises the event first so subscribers get the text while the dialog is still open, then
        /// closes with an OK result.
        /// </summary>
        private void BtnOkClick(object sender, EventArgs e)
        {
            // The inserted text is the item's payload, not its on-screen text.
            OnRequestInsertText(GetSelectedCommandString());
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Acts the same as OK, except that it first returns early when the list is empty.
        /// </summary>
        private void ListReadCommandsDoubleClick(object sender, MouseEventArgs e)
        {
            // With no items there is nothing to insert, so the dialog stays open.
            if (_listCommands.Items.Count == 0)
                return;

            OnRequestInsertText(GetSelectedCommandString());
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Closes without raising RequestInsertText, so nothing is inserted.
        /// </summary>
        private void BtnCancelClick(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Opens AddEditCustomCommand modally and adds a new command to the store unless the user
        /// cancels. The list is rebuilt only after a successful add.
        /// </summary>
        private void BtnAddClick(object sender, EventArgs e)
        {
            // The using block disposes the nested form once its values have been read.
            using (AddEditCustomCommand newForm = new AddEditCustomCommand())
            {
                DialogResult newFormResult = newForm.ShowDialog();

                // A Cancel result leaves the store and the list untouched.
                if (newFormResult == DialogResult.Cancel)
                    return;

                // The new command is built with Guid.Empty as its Id, and its name and text are
                // taken from the dialog's properties.
                CustomCommand toAdd = new CustomCommand(Guid.Empty, newForm.CommandName, newForm.CommandToSend);
                _customTerminalCommands.AddCustomCommand(toAdd);
            }

            // The list and button states are refreshed only after the store has changed, so the
            // new command appears at the place the store gives it.
            RefreshCustomCommandListing();
            RefreshButtonStates();
        }

        /// <summary>
        /// Pre-fills AddEditCustomCommand with the selected command. If the user accepts, it writes
        /// the edited values back into the same CustomCommand object and passes it to
        /// UpdateCustomCommand.
        /// </summary>
        private void BtnEditClick(object sender, EventArgs e)
        {
            using (AddEditCustomCommand editForm = new AddEditCustomCommand())
            {
                // This is the object held in the item's Tag, so the changes below are made to it
                // directly.
                CustomCommand tempCommand = (_listCommands.SelectedItem as ComponentFactory.Krypton.Toolkit.KryptonListItem).Tag as CustomCommand;

                // Pre-filling the dialog lets the user edit the current name and text instead of
                // retyping them.
                editForm.CommandName = tempCommand.Name;
                editForm.CommandToSend = tempCommand.CommandToSend;

                DialogResult editFormResult = editForm.ShowDialog();

                // The object's properties are assigned only after this check, so a cancelled edit
                // leaves the command unchanged.
                if (editFormResult == DialogResult.Cancel)
                    return;

                // Name and CommandToSend are written in place, and the object is then handed to
                // the store.
                tempCommand.Name = editForm.CommandName;
                tempCommand.CommandToSend = editForm.CommandToSend;
                _customTerminalCommands.UpdateCustomCommand(tempCommand);
            }

            // The rebuild reselects the edited command through its Id, which the edit leaves
            // unchanged.
            RefreshCustomCommandListing();
            RefreshButtonStates();
        }

        /// <summary>
        /// Removes the selected command from the store without asking for confirmation.
        /// </summary>
        private void BtnDeleteClick(object sender, EventArgs e)
        {
            CustomCommand tempCommand = (_listCommands.SelectedItem as ComponentFactory.Krypton.Toolkit.KryptonListItem).Tag as CustomCommand;
            // After the delete, the rebuild finds no item with the cached Id, so the selection
            // falls back to the first item.
            _customTerminalCommands.DeleteCustomCommand(tempCommand);

            RefreshCustomCommandListing();
            RefreshButtonStates();
        }

        /// <summary>
        /// Asks the store to move the selected command one place up. The rebuild keeps it selected
        /// by Id, so repeated clicks keep moving the same command.
        /// </summary>
        private void BtnMoveUpClick(object sender, EventArgs e)
        {
            CustomCommand toMove = (_listCommands.SelectedItem as ComponentFactory.Krypton.Toolkit.KryptonListItem).Tag as CustomCommand;
            _customTerminalCommands.MoveCustomCommandUpInList(toMove);

            RefreshCustomCommandListing();
            // When the command reaches the top, this call disables Move Up.
            RefreshButtonStates();
        }

        /// <summary>
        /// Keeps the Move, Edit, Delete and OK buttons in step with the current selection.
        /// </summary>
        private void ListCommandsSelectedIndexChanged(object sender, EventArgs e)
        {
            RefreshButtonStates();
        }

        /// <summary>
        /// Mirror of BtnMoveUpClick: the store moves the command down, and the rebuild keeps it
        /// selected.
        /// </summary>
        private void BtnMoveDownClick(object sender, EventArgs e)
        {
            CustomCommand toMove = (_listCommands.SelectedItem as ComponentFactory.Krypton.Toolkit.KryptonListItem).Tag as CustomCommand;
            _customTerminalCommands.MoveCustomCommandDownInList(toMove);

            RefreshCustomCommandListing();
            // When the command reaches the bottom, this call disables Move Down.
            RefreshButtonStates();
        }
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only when disposing is true; base.Dispose always
            // runs to release the form itself.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// InitializeComponent.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectCommand));
            this.kryptonManager = new ComponentFactory.Krypton.Toolkit.KryptonManager(this.components);
            this._mainPanel = new ComponentFactory.Krypton.Toolkit.KryptonPanel();
            this._btnMoveDown = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this._btnMoveUp = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this._btnCancel = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this._btnDelete = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this._btnEdit = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this._btnAdd = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this._btnOk = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this._listCommands = new ComponentFactory.Krypton.Toolkit.KryptonListBox();
            this._lblInfo = new ComponentFactory.Krypton.Toolkit.KryptonWrapLabel();
            ((System.ComponentModel.ISupportInitialize)(this._mainPanel)).BeginInit();
            this._mainPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _mainPanel
            // 
            this._mainPanel.Controls.Add(this._btnMoveDown);
            this._mainPanel.Controls.Add(this._btnMoveUp);
            this._mainPanel.Controls.Add(this._btnCancel);
            this._mainPanel.Controls.Add(this._btnDelete);
            this._mainPanel.Controls.Add(this._btnEdit);
            this._mainPanel.Controls.Add(this._btnAdd);
            this._mainPanel.Controls.Add(this._btnOk);
            this._mainPanel.Controls.Add(this._listCommands);
            this._mainPanel.Controls.Add(this._lblInfo);
            this._mainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._mainPanel.Location = new System.Drawing.Point(0, 0);
            this._mainPanel.Name = "_mainPanel";
            this._mainPanel.Size = new System.Drawing.Size(534, 426);
            this._mainPanel.TabIndex = 0;
            // 
            // _btnMoveDown
            // 
            this._btnMoveDown.Location = new System.Drawing.Point(318, 399);
            this._btnMoveDown.Name = "_btnMoveDown";
            this._btnMoveDown.Size = new System.Drawing.Size(21, 24);
            this._btnMoveDown.TabIndex = 12;
            this._btnMoveDown.Values.Text = "↓";
            this._btnMoveDown.Visible = false;
            this._btnMoveDown.Click += new System.EventHandler(this.BtnMoveDownClick);
            // 
            // _btnMoveUp
            // 
            this._btnMoveUp.Location = new System.Drawing.Point(291, 399);
            this._btnMoveUp.Name = "_btnMoveUp";
            this._btnMoveUp.Size = new System.Drawing.Size(21, 24);
            this._btnMoveUp.TabIndex = 11;
            this._btnMoveUp.Values.Text = "↑";
            this._btnMoveUp.Visible = false;
            this._btnMoveUp.Click += new System.EventHandler(this.BtnMoveUpClick);
            // 
            // _btnCancel
            // 
            this._btnCancel.Location = new System.Drawing.Point(441, 399);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(90, 24);
            this._btnCancel.TabIndex = 9;
            this._btnCancel.Values.Text = "Cancel";
            this._btnCancel.Click += new System.EventHandler(this.BtnCancelClick);
            // 
            // _btnDelete
            // 
            this._btnDelete.Location = new System.Drawing.Point(195, 399);
            this._btnDelete.Name = "_btnDelete";
            this._btnDelete.Size = new System.Drawing.Size(90, 24);
            this._btnDelete.TabIndex = 7;
            this._btnDelete.Values.Text = "Delete";
            this._btnDelete.Visible = false;
            this._btnDelete.Click += new System.EventHandler(this.BtnDeleteClick);
            // 
            // _btnEdit
            // 
            this._btnEdit.Location = new System.Drawing.Point(99, 399);
            this._btnEdit.Name = "_btnEdit";
            this._btnEdit.Size = new System.Drawing.Size(90, 24);
            this._btnEdit.TabIndex = 6;
            this._btnEdit.Values.Text = "Edit...";
            this._btnEdit.Visible = false;
            this._btnEdit.Click += new System.EventHandler(this.BtnEditClick);
            // 
            // _btnAdd
            // 
            this._btnAdd.Location = new System.Drawing.Point(3, 399);
            this._btnAdd.Name = "_btnAdd";
            this._btnAdd.Size = new System.Drawing.Size(90, 24);
            this._btnAdd.TabIndex = 5;
            this._btnAdd.Values.Text = "Add...";
            this._btnAdd.Visible = false;
            this._btnAdd.Click += new System.EventHandler(this.BtnAddClick);
            // 
            // _btnOk
            // 
            this._btnOk.Location = new System.Drawing.Point(345, 399);
            this._btnOk.Name = "_btnOk";
            this._btnOk.Size = new System.Drawing.Size(90, 24);
            this._btnOk.TabIndex = 4;
            this._btnOk.Values.Text = "OK";
            this._btnOk.Click += new System.EventHandler(this.BtnOkClick);
            // 
            // _listCommands
            // 
            this._listCommands.Location = new System.Drawing.Point(3, 24);
            this._listCommands.Name = "_listCommands";
            this._listCommands.Size = new System.Drawing.Size(528, 372);
            this._listCommands.TabIndex = 1;
            this._listCommands.SelectedIndexChanged += new System.EventHandler(this.ListCommandsSelectedIndexChanged);
            // 
            // _lblInfo
            // 
            this._lblInfo.AutoSize = false;
            this._lblInfo.Font = new System.Drawing.Font("Segoe UI", 9F);
            this._lblInfo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(57)))), ((int)(((byte)(91)))));
            this._lblInfo.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.BoldControl;
            this._lblInfo.Location = new System.Drawing.Point(3, 5);
            this._lblInfo.Name = "_lblInfo";
            this._lblInfo.Size = new System.Drawing.Size(286, 17);
            this._lblInfo.Text = "Please select a read command from the list below.";
            // 
            // SelectCommand
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(534, 426);
            this.Controls.Add(this._mainPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectCommand";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Select Read Command";
            ((System.ComponentModel.ISupportInitialize)(this._mainPanel)).EndInit();
            this._mainPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #region Enums

        /// <summary>
        /// Values that represent DisplayType.
        /// </summary>
        public enum DisplayType
        {
            /// <summary>
            /// The Select Read Command dialog box should display VN-100 read commands.
            /// </summary>
            Vn100ReadCommands,
            /// <summary>
            /// The Select Write Command dialog box should display VN-100 write commands.
            /// </summary>
            Vn100WriteCommands,
            /// <summary>
            /// The Select Read Command dialog box should display VN-200 read commands.
            /// </summary>
            Vn200ReadCommands,
            /// <summary>
            /// The Select Write Command dialog box should display VN-200 write commands.
            /// </summary>
            Vn200WriteCommands
        }
        #endregion
    }
}
