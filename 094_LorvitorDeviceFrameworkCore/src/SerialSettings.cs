/*
 * Holds a name, a serial port number and a baud rate, set once in the constructor and read-only
 * from outside; the values are stored without any checks.
 */
#region Usings
#endregion

namespace Lorvitor.DeviceFrameworkCore
{
    public class SerialSettings
    {
        private int serialPort;
        private int baudRate;
        private string name;

        public SerialSettings(string name, int serialPort, int baudRate)
        {
            Name = name;
            SerialPort = serialPort;
            BaudRate = baudRate;
        }

        public int SerialPort
        {
            get { return serialPort; }
            private set { serialPort = value; }
        }

        public int BaudRate
        {
            get { return baudRate; }
            private set { baudRate = value; }
        }

        public string Name
        {
            get { return name; }
            private set { name = value; }
        }
    }
}
