namespace BraneRix.DataEngine.DeviceSupport
{
    /// <summary>
    /// When a B&K has a serial device attached, it sends a package telling us which port the device is on
    /// and what device is connected.   
    /// </summary>
    public class SerialPortInfoPackage : DataPackage
    {
        public SerialPortInfoPackage()
    {
    }

        /// <summary>
        /// Payload layout: byte 0 is the channel, byte 1 the data type, and bytes 2 and 3 are the
        /// offsets of the name and the device type text.
        /// </summary>
        public byte ChannelID
        {
            get
            {
                return Payload[0];
            }
        }
        public byte DataType
        {
            get
            {
                return Payload[1];
            }
        }

        /// <summary>
        /// The name ends where the device type begins, so the device type text must come after the
        /// name.
        /// </summary>
        public string Name
        {
            get
            {
                return GetString(NamePayloadStart(), DeviceTypePayloadStart() - NamePayloadStart());
            }
        }        

        public string DeviceType
        {
            get
            {                
                return GetString(DeviceTypePayloadStart(), Size - DeviceTypePayloadStart()); 
            }
        }

        public override string ToString()
        {
            return string.Format("{0}. {1} {2} {3}", ChannelID, DataType, Name, DeviceType);
        }

        public static DataPackage CreatePackage()
        {
            return new SerialPortInfoPackage();
        }       
        
        /// <summary>
        /// Example: with Payload[2] = 4 and Payload[3] = 12, Name covers package bytes 8 to 15 and
        /// DeviceType runs from byte 16 to Size.
        /// </summary>
        private int NamePayloadStart()
        {
            return Payload[2] + 4; // The Name is relative to its offset in the Payload and the Total Base return to start of package
        }
        private int DeviceTypePayloadStart()
        {
            return Payload[3] + 4; // The DeviceType is relative to its offset in the Payload and the Total Base return to start of package

        }
    }
}
