using System;
using System.Collections.Generic;
using System.Linq;

namespace TorteDex.SensorExplorer.Model.Systems
{
    public class SensorSystem : ISensorSystem
    {
        private readonly ElementRepository _elementRepository;

        public SensorSystem(ElementRepository elementRepository)
        {
            _elementRepository = elementRepository;
        }

        public IEnumerable<Sensor> Sensors
        {
            get { return _elementRepository.RetrieveElementList(Common.SensorTypeId).Cast<Sensor>(); }
        }

        public IDictionary<string, EventHandler> GetCommonCommandsForDevice(Sensor sensor)
        {
            return new Dictionary<string, EventHandler>();
        }

        public Sensor GetAssociatedSensorSource(DataStream dataStream)
        {
            return Sensors.FirstOrDefault(s => s.DataStreams.Contains(dataStream));
        }
    }
}
