namespace BraneRix.Devices.SentecDevices
{
    /// <summary>
    /// Sensor metadata kept as the device's raw strings; no field is parsed or validated here.
    /// </summary>
    public class SentecSensorInfo
    {
        public SentecSensorInfo()
        {
            
        }

        private string sensorType;
        public string SensorType
        {
            get => sensorType;
            set => sensorType = value;
        }

        private string serialNumber;
        public string SerialNumber
        {
            get => serialNumber;
            set => serialNumber = value;
        }

        private string softwareVersion;
        public string SoftwareVersion
        {
            get => softwareVersion;
            set => softwareVersion = value;
        }

        private string setTemperature;
        public string SetTemperature
        {
            get => setTemperature;
            set => setTemperature = value;
        }
    }
}
