/*
 * Collects the settings for a new camera and builds it through the map system passed to the
 * constructor. The combo box chooses which navigator page is shown. When OK is pressed on the
 * static page, the entered text is parsed and checked, and the matching CreateStaticCamera
 * overload is called. The result is stored in NewCamera, and the form closes with DialogResult.OK
 * only after a camera has been built.
 */
using System;
using System.Windows.Forms;
using Navigator = ComponentFactory.Krypton.Navigator;
using ComponentFactory.Krypton.Toolkit;
using TorteDex.Gis;
using TorteDex.Maths.Kinematics;
using TorteDex.Maths.Navigation;
using TorteDex.SensorExplorer.Model.Mapping;

namespace TorteDex.SensorExplorer.Views
{
    public partial class CreateNewCamera : KryptonForm
    {
        private readonly IMapSystem _mapSystem;

        /// <summary>
        /// Stays null unless a static camera was built; callers should read it only after an OK
        /// result.
        /// </summary>
        public ICamera NewCamera { get; private set; }

        public CreateNewCamera(IMapSystem mapSystem)
        {
            _mapSystem = mapSystem;

            // The combo's SelectedValueChanged handler is attached inside InitializeComponent, so
            // it must run before the items are added below.
            InitializeComponent();

            // The designer sets DisplayMember to "Item1", so the list shows each tuple's name
            // while Item2 holds the page to show.
            _cmbCameraType.Items.Add(new Tuple<string, Navigator.KryptonPage>("Static", _pageStatic));
            _cmbCameraType.Items.Add(new Tuple<string, Navigator.KryptonPage>("Sensor Bound", _pageSensorBound));
            // Setting the index raises SelectedValueChanged, which brings the static page to the
            // front on open.
            _cmbCameraType.SelectedIndex = 0;
        }

        private void CmbCameraTypeSelectedValueChanged(object sender, EventArgs e)
        {
            var newPage = (_cmbCameraType.SelectedItem as Tuple<string, Navigator.KryptonPage>);
            // SelectedItem can be null while nothing is selected, and then the shown page is left
            // as it is.
            if (newPage == null) return;
            _knavCameraTypes.SelectedPage = newPage.Item2;
        }

        private void BtnCancelClick(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void BtnOkClick(object sender, EventArgs e)
        {
            // The form stays open unless the static page is showing and a camera was built.
            if (_knavCameraTypes.SelectedPage == _pageStatic)
            {
                if (AttemptCreatingStaticCamera())
                {
                    DialogResult = DialogResult.OK;
                    Close();
                }
            }
        }

        private bool AttemptCreatingStaticCamera()
        {
            // If all three location boxes are empty, only the orientation is used. If all six
            // boxes are empty, this branch is still taken and the empty Yaw box fails parsing.
            if (String.IsNullOrEmpty(_txtLatitude.Text) && String.IsNullOrEmpty(_txtLongitude.Text) && String.IsNullOrEmpty(_txtAltitude.Text))
            {
                YawPitchRoll yawPitchRoll;
                if (!AttemptReadingYprValues(out yawPitchRoll))
                    return false;

                NewCamera = _mapSystem.CreateStaticCamera(yawPitchRoll);
            }
            else if (String.IsNullOrEmpty(_txtYaw.Text) && String.IsNullOrEmpty(_txtPitch.Text) && String.IsNullOrEmpty(_txtRoll.Text))
            {
                Location location;
                if (!AttemptReadingLocationValues(out location))
                    return false;

                NewCamera = _mapSystem.CreateStaticCamera(location);
            }
            else
            {
                YawPitchRoll yawPitchRoll;
                if (!AttemptReadingYprValues(out yawPitchRoll))
                    return false;

                Location location;
                if (!AttemptReadingLocationValues(out location))
                    return false;

                NewCamera = _mapSystem.CreateStaticCamera(yawPitchRoll, location);
            }

            return true;
        }

        private bool AttemptReadingLocationValues(out Location location)
        {
            // Set to null first so the out value is defined on every failure return.
            location = null;
            
            double latitude;
            // The fields are checked in order and the first failure stops the check, so the user
            // sees one alert at a time. Latitude, longitude and altitude have no range check.
            if (!Double.TryParse(_txtLatitude.Text, out latitude))
            {
                AlertOfInvalidValue("The provided value for Latitude is not valid.");
                return false;
            }

            double longitude;
            if (!Double.TryParse(_txtLongitude.Text, out longitude))
            {
                AlertOfInvalidValue("The provided value for Longitude is not valid.");
                return false;
            }

            double altitude;
            if (!Double.TryParse(_txtAltitude.Text, out altitude))
            {
                AlertOfInvalidValue("The provided value for Altitude is not valid.");
                return false;
            }

            location = TorteDex.Maths.Navigation.Location.CreateFromLla(latitude, longitude, altitude);

            return true;
        }

        private bool AttemptReadingYprValues(out YawPitchRoll yawPitchRoll)
        {
            yawPitchRoll = null;

            double yaw;
            // The bounds are inclusive and in degrees: yaw 180 passes, yaw 180.5 fails, and pitch
            // must be within -90 to 90.
            if (!Double.TryParse(_txtYaw.Text, out yaw) || yaw < -180d || yaw > 180)
            {
                AlertOfInvalidValue("The provided value for Yaw is not valid.");
                return false;
            }

            double pitch;
            if (!Double.TryParse(_txtPitch.Text, out pitch) || pitch < -90 || pitch > 90) 
            {
                AlertOfInvalidValue("The provided value for Pitch is not valid.");
                return false;
            }


            double roll;
            if (!Double.TryParse(_txtRoll.Text, out roll) || roll < -180 || roll > 180)
            {
                AlertOfInvalidValue("The provided value for Roll is not valid.");
                return false;
            }

            yawPitchRoll = YawPitchRoll.CreateFromDegs(yaw, pitch, roll);

            return true;
        }

        private static void AlertOfInvalidValue(string message)
        {
            // The message box is modal, so the form waits until the user closes it.
            KryptonMessageBox.Show(message, "Invalid Value", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
