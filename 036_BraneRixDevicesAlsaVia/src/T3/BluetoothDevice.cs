/*
 * Holds a device's name, serial and ID as strings and converts them to and from an XML fragment or
 * a semicolon-separated entry. ToXml writes the three values as children of one BluetoothDevice
 * element, and FromXml reads them back by element name, so ToXml output parses again when its
 * serial has at least two characters. Devices from FromString or the string constructor keep
 * CanBeSaved false, while the other two constructors set it true.
 */
namespace BraneRix.Devices.AlsaVia.T3
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Xml;

    using DT = BraneRix.DataEngine.LorvitorUtilities;

    public sealed class BluetoothDevice
    {
        private static class Schema
        {
            internal const string BluetoothDevice = "BluetoothDevice";
            internal const string Name = "Name";
            internal const string ID = "ID";
            internal const string Serial = "Serial";
        }

        #region Member Variables

        string _name;
        string _serial;
        string _id;

        #endregion

        #region Constructors

        public BluetoothDevice()
        {
            this._name = string.Empty;
            this._serial = string.Empty;
            this._id = string.Empty;
            this.CanBeSaved = true;
        }

        /// <summary>
        /// The ID is stored as the string returned by DT.GetHexString, and IdArray converts it back
        /// on each read.
        /// </summary>
        public BluetoothDevice(string name, string serial, byte[] id)
        {
            this._name = name;
            this._serial = serial;
            this._id = DT.GetHexString(id);
            this.CanBeSaved = true;

        }

        /// <summary>
        /// CanBeSaved is not assigned here, so it keeps the bool default false; FromString builds
        /// its devices through this constructor.
        /// </summary>
        public BluetoothDevice(string name, string serial, string id)
        {
            this._name = name;
            this._id = id;
            this._serial = serial;
        }
        #endregion

        #region Public properties

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string Serial
        {
            get { return _serial; }
            set { _serial = value; }
        }

        public string ID
        {
            get { return _id; }
            set { _id = value; }
        }

        public bool CanBeSaved { get; set; }

        public byte[] IdArray
        {
            // A new array is built from the stored string on every get, so changing its contents
            // does not change ID.
            get { return DT.GetByteArray(_id); }
        }
        #endregion

        #region Public Methods

        public override string ToString()
        {
            return string.Concat(_serial, ", ", _name);
        }

        public string ToXml()
        {
            // WriteStartDocument is never called, so the result is a bare element with no XML
            // declaration.
            StringWriter sWriter = new StringWriter();
            XmlTextWriter xmlWriter = new XmlTextWriter(sWriter);

            xmlWriter.WriteStartElement(Schema.BluetoothDevice);
            xmlWriter.WriteElementString(Schema.Name, _name);
            xmlWriter.WriteElementString(Schema.ID, _id);
            xmlWriter.WriteElementString(Schema.Serial, _serial);
            xmlWriter.WriteEndElement();

            return sWriter.ToString();
        }

        public static BluetoothDevice FromXml(XmlNode node)
        {
            if (node.Name == Schema.BluetoothDevice)
            {
                BluetoothDevice device = new BluetoothDevice();
                // A missing child leaves that field at the empty string from the default
                // constructor; children are found by name, so their order does not matter.
                if (node[Schema.Name] != null)
                {
                    device.Name = node[Schema.Name].InnerText;
                }
                if (node[Schema.ID] != null)
                {
                    device.ID = node[Schema.ID].InnerText;
                }
                if (node[Schema.Serial] != null)
                {
                    device.Serial = node[Schema.Serial].InnerText;
                }

                // A device whose serial is empty or one character long is dropped: Serial "7"
                // returns null, "AB" returns the device.
                if ((!string.IsNullOrEmpty(device.Serial)) && (device.Serial.Length > 1))
                {
                    return device;
                }
            }

            return null;
        }

        public static BluetoothDevice FromString(string item, string name)
        {
            // The entry must split into exactly two pieces: a serial of at least six characters
            // and an ID of exactly twelve. "ABC123;0011AABBCCDD" gives serial "ABC123", while
            // "AB12;0011AABBCCDD" or an entry with a second ';' returns null.
            string[] pieces = item.Split(';');
            if (pieces.Length == 2)
            {
                if ((pieces[0].Length >= 6)
                    && (pieces[1].Length == 12))
                {
                    // Valid device entry.
                    BluetoothDevice device = new BluetoothDevice(name, pieces[0], pieces[1]);

                    return device;
                }
            }

            return null;
        }
        #endregion
    }
}
