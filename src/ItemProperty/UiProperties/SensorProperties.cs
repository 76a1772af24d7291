/*
 * Shows a connected sensor in the property grid as one read-only "Sensor" category. Five entries
 * bind to the device's own properties by name. Two bind to this object, whose getters read the
 * asynchronous output type and rate registers each time they are evaluated. Mode tells the host to
 * fill the grid through PopulatePropertyGrid rather than use a custom view.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using TorteDex.Devices;
using TorteDex.SensorExplorer.Model.Ui.Properties;
using VisualHint.SmartPropertyGrid;
using PropertyGrid = VisualHint.SmartPropertyGrid.PropertyGrid;

namespace TorteDex.SensorExplorer.Views.ItemProperty.UiProperties
{
    /// <summary>
    /// Shows read-only details of a connected sensor; the output type and rate are read from the
    /// sensor's registers each time the grid shows them.
    /// </summary>
    public class SensorProperties : IUiProperties
    {
        /// <summary>
        /// These are the register numbers that OutputType and OutputRate read.
        /// </summary>
        private const int AsyncOutputTypeRegister = 6;
        private const int AsyncOutputRateRegister = 7;

        public VnDevice Device { get; private set; }

        public SensorProperties(VnDevice device)
        {
            Device = device;
        }

        public string OutputType
        {
            // Joins the register's values with commas, so each evaluation is a fresh read from the
            // device.
            get { return string.Join(",", Device.ReadRegister(AsyncOutputTypeRegister)); }
        }

        public string OutputRate
        {
            get { return string.Join(",", Device.ReadRegister(AsyncOutputRateRegister)); }
        }

        public UiPropertyMode Mode
        {
            get { return UiPropertyMode.PropertyGrid; }
        }

        public Control CustomView
        {
            get { throw new NotImplementedException(); }
        }

        public event EventHandler RepopulatePropertyGridRequired;

        public void PopulatePropertyGrid(PropertyGrid propertyGrid)
        {
            // Ids must be unique within the grid: the category takes 1 and the seven entries take
            // 2 to 8, in order.
            int id = 1;
            PropertyEnumerator rootInformation = propertyGrid.AppendRootCategory(id++, "Sensor");
            // Each entry binds to a target object and one of its properties by name, so the name
            // must match a public property of that target. ReadOnlyAttribute keeps the grid from
            // editing the value.
            propertyGrid.AppendProperty(rootInformation, id++, "Port", Device, "PortName", "The port the sensor is connected to.", new ReadOnlyAttribute(true));
            propertyGrid.AppendProperty(rootInformation, id++, "Model", Device, "ModelNumber", "The sensor's model number.", new ReadOnlyAttribute(true));
            propertyGrid.AppendProperty(rootInformation, id++, "Serial Number", Device, "SerialNumber", "The sensor's serial number.", new ReadOnlyAttribute(true));
            propertyGrid.AppendProperty(rootInformation, id++, "Firmware", Device, "FirmwareVersion", "The sensor's firmware version.", new ReadOnlyAttribute(true));
            propertyGrid.AppendProperty(rootInformation, id++, "Device Type", Device, "DeviceType", "The kind of sensor.", new ReadOnlyAttribute(true));
            propertyGrid.AppendProperty(rootInformation, id++, "Output Type", this, "OutputType", "The asynchronous output type register.", new ReadOnlyAttribute(true));
            propertyGrid.AppendProperty(rootInformation, id++, "Output Rate (Hz)", this, "OutputRate", "The asynchronous output frequency register.", new ReadOnlyAttribute(true));
        }

        /// <summary>
        /// Nothing is held between populations, so there is nothing to release here or to resync
        /// below.
        /// </summary>
        public void UnloadPropertyGrid(PropertyGrid propertyGrid)
        {
        }

        public void ResyncProperties()
        {
        }
    }
}
