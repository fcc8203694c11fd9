/*
 * Holds the serial link settings for one device, its identifiers and PIN, and the start, stop and
 * pull-data command strings with their expected acknowledgements, and turns them into a flat
 * <port> XML fragment and back. The constructor sets the link defaults. FromXML starts from a
 * fresh instance and overwrites a property only when its child element exists and, for numeric and
 * enum values, also parses, so a missing or malformed element keeps the default. ToXML writes
 * every property as one child element, with enums by name except StopBits, which is written as its
 * number and read back by a cast.
 */
using System;
using System.IO.Ports;
using System.Xml;

namespace BraneRix.ComponentModel
{
	public class SPPTemplate
	{
		/// <summary>
		/// Selects one of two timestamping modes; the constructor picks Aggressive, and the XML
		/// stores the member name.
		/// </summary>
		public enum TimeStamping
		{
			Normal,
			Aggressive
		}

		/// <summary>
		/// Flow control choice, stored in XML by member name and set to Off by the constructor.
		/// </summary>
		public enum FlowControl
		{
			Off,
			Software,
			Hardware
		}

		private string _name;

		private string _deviceId;

		private string _serial;

		private string _bluetoothId;

		/// <summary>
		/// Set to 9 by the constructor; nothing here checks it against the length of _pinNumber.
		/// </summary>
		private int _pinSize;

		private string _pinNumber;

		private int _baudRate;

		/// <summary>
		/// Bits per character; set to 8 by the constructor, with no range check on set or on parse.
		/// </summary>
		private int _dataSize;

		private SPPTemplate.TimeStamping _timestamp;

		private Parity _parity;

		/// <summary>
		/// System.IO.Ports value that is serialized as its integer (One is 1), unlike Parity, which
		/// is serialized by name.
		/// </summary>
		private StopBits _stopbits;

		private SPPTemplate.FlowControl _flowcontrol;

		/// <summary>
		/// Command strings and their acknowledgements are stored verbatim and never checked; a null
		/// one is written as an empty element and read back as an empty string.
		/// </summary>
		private string _startCommand;

		private string _startCommandAck;

		private string _stopCommand;

		private string _stopCommandAck;

		private string _pullDataCommand;

		private string _pullDataCommandAck;

		/// <summary>
		/// Set to -1 by the constructor; any integer from XML is accepted, including negative
		/// values.
		/// </summary>
		private int _pullDataCommandRate;

		public string Name
		{
			get
			{
				return this._name;
			}
			set
			{
				this._name = value;
			}
		}

		public string DeviceID
		{
			get
			{
				return this._deviceId;
			}
			set
			{
				this._deviceId = value;
			}
		}

		public string DeviceSerial
		{
			get
			{
				return this._serial;
			}
			set
			{
				this._serial = value;
			}
		}

		public string BluetoothID
		{
			get
			{
				return this._bluetoothId;
			}
			set
			{
				this._bluetoothId = value;
			}
		}

		public int PinSize
		{
			get
			{
				return this._pinSize;
			}
			set
			{
				this._pinSize = value;
			}
		}

		public string PinNumber
		{
			get
			{
				return this._pinNumber;
			}
			set
			{
				this._pinNumber = value;
			}
		}

		public int BaudRate
		{
			get
			{
				return this._baudRate;
			}
			set
			{
				this._baudRate = value;
			}
		}

		public int DataSize
		{
			get
			{
				return this._dataSize;
			}
			set
			{
				this._dataSize = value;
			}
		}

		public SPPTemplate.TimeStamping TimeStamp
		{
			get
			{
				return this._timestamp;
			}
			set
			{
				this._timestamp = value;
			}
		}

		public Parity Parity
		{
			get
			{
				return this._parity;
			}
			set
			{
				this._parity = value;
			}
		}

		public StopBits StopBits
		{
			get
			{
				return this._stopbits;
			}
			set
			{
				this._stopbits = value;
			}
		}

		public SPPTemplate.FlowControl Flowcontrol
		{
			get
			{
				return this._flowcontrol;
			}
			set
			{
				this._flowcontrol = value;
			}
		}

		public string StartCommand
		{
			get
			{
				return this._startCommand;
			}
			set
			{
				this._startCommand = value;
			}
		}

		public string StartCommandAck
		{
			get
			{
				return this._startCommandAck;
			}
			set
			{
				this._startCommandAck = value;
			}
		}

		public string StopCommand
		{
			get
			{
				return this._stopCommand;
			}
			set
			{
				this._stopCommand = value;
			}
		}

		public string StopCommandAck
		{
			get
			{
				return this._stopCommandAck;
			}
			set
			{
				this._stopCommandAck = value;
			}
		}

		public string PullDataCommand
		{
			get
			{
				return this._pullDataCommand;
			}
			set
			{
				this._pullDataCommand = value;
			}
		}

		public string PullDataCommandAck
		{
			get
			{
				return this._pullDataCommandAck;
			}
			set
			{
				this._pullDataCommandAck = value;
			}
		}

		public int PullDataCommandRate
		{
			get
			{
				return this._pullDataCommandRate;
			}
			set
			{
				this._pullDataCommandRate = value;
			}
		}

		/// <summary>
		/// Defaults are 9600 baud, 8 data bits, one stop bit, no parity, flow control off, pin size
		/// 9, aggressive timestamping and a pull-data rate of -1; FromXML relies on these for any
		/// element it cannot read.
		/// </summary>
		public SPPTemplate()
		{
			this.BaudRate = 9600;
			this.DataSize = 8;
			this.StopBits = StopBits.One;
			this.Parity = Parity.None;
			this.Flowcontrol = SPPTemplate.FlowControl.Off;
			this.PullDataCommandRate = -1;
			this.PinSize = 9;
			this.TimeStamp = SPPTemplate.TimeStamping.Aggressive;
		}

		/// <summary>
		/// Serializes to a single &lt;port&gt; element with no XML declaration and one child per
		/// property in a fixed order; for example, the defaults give
		/// &lt;baudRate&gt;9600&lt;/baudRate&gt; and &lt;stopBits&gt;1&lt;/stopBits&gt;.
		/// </summary>
		public string ToXML()
		{
			string result;
			using (System.IO.StringWriter stringWriter = new System.IO.StringWriter())
			{
				using (XmlTextWriter xmlTextWriter = new XmlTextWriter(stringWriter))
				{
					xmlTextWriter.WriteStartElement("port");
					xmlTextWriter.WriteElementString("name", this.Name);
					xmlTextWriter.WriteElementString("deviceID", this.DeviceID);
					xmlTextWriter.WriteElementString("serial", this.DeviceSerial);
					xmlTextWriter.WriteElementString("bluetoothID", this.BluetoothID);
					xmlTextWriter.WriteElementString("pinSize", PinSize.ToString());
					xmlTextWriter.WriteElementString("pinNumber", this.PinNumber);
					xmlTextWriter.WriteElementString("timestamp", this.TimeStamp.ToString());
					xmlTextWriter.WriteElementString("baudRate", this.BaudRate.ToString());
					xmlTextWriter.WriteElementString("dataSize", this.DataSize.ToString());
					xmlTextWriter.WriteElementString("parity", this.Parity.ToString());
					// The cast makes StopBits.Two come out as "2". FromXML reads it with
					// int.TryParse and casts it back, so writing names such as "Two" here would
					// not round-trip.
					xmlTextWriter.WriteElementString("stopBits", ((int)this.StopBits).ToString());
					xmlTextWriter.WriteElementString("flowcontrol", this.Flowcontrol.ToString());
					xmlTextWriter.WriteElementString("startCommand", this.StartCommand);
					xmlTextWriter.WriteElementString("startCommandAck", this.StartCommandAck);
					xmlTextWriter.WriteElementString("stopCommand", this.StopCommand);
					xmlTextWriter.WriteElementString("stopCommandAck", this.StopCommandAck);
					xmlTextWriter.WriteElementString("pullDataCommand", this.PullDataCommand);
					xmlTextWriter.WriteElementString("pullDataCommandAck", this.PullDataCommandAck);
					xmlTextWriter.WriteElementString("pullDataCommandRate", this.PullDataCommandRate.ToString());
					xmlTextWriter.WriteEndElement();
					result = stringWriter.ToString();
				}
			}
			return result;
		}

		/// <summary>
		/// Parses a whole document whose root is &lt;port&gt;. Malformed XML makes LoadXml throw
		/// XmlException, and a root with another name yields a null node and so a null result.
		/// </summary>
		public static SPPTemplate FromXML(string xml)
		{
			XmlDocument xmlDocument = new XmlDocument();
			xmlDocument.LoadXml(xml);
			XmlNode channel = xmlDocument["port"];
			return SPPTemplate.FromXML(channel);
		}

		/// <summary>
		/// Returns null for a null node. Otherwise each child is looked up by element name, and the
		/// first match wins. String properties take the InnerText as it is, even when empty, while
		/// numeric and enum values are set only when parsing succeeds.
		/// </summary>
		public static SPPTemplate FromXML(XmlNode channel)
		{
			SPPTemplate result;
			if (channel == null)
			{
				result = null;
			}
			else
			{
				SPPTemplate sPPTemplate = new SPPTemplate();
				if (channel["name"] != null)
				{
					sPPTemplate.Name = channel["name"].InnerText;
				}
				if (channel["deviceID"] != null)
				{
					sPPTemplate.DeviceID = channel["deviceID"].InnerText;
				}
				if (channel["serial"] != null)
				{
					sPPTemplate.DeviceSerial = channel["serial"].InnerText;
				}
				if (channel["bluetoothID"] != null)
				{
					sPPTemplate.BluetoothID = channel["bluetoothID"].InnerText;
				}
				int pinSize;
				if (channel["pinSize"] != null && int.TryParse(channel["pinSize"].InnerText, out pinSize))
				{
					sPPTemplate.PinSize = pinSize;
				}
				if (channel["pinNumber"] != null)
				{
					sPPTemplate.PinNumber = channel["pinNumber"].InnerText;
				}
				SPPTemplate.TimeStamping timeStamp;
				// Enum.TryParse here is case-sensitive and also accepts numeric text, so
				// "aggressive" is ignored but "1" maps to Aggressive.
				if (channel["timestamp"] != null && Enum.TryParse<SPPTemplate.TimeStamping>(channel["timestamp"].InnerText, out timeStamp))
				{
					sPPTemplate.TimeStamp = timeStamp;
				}
				int baudRate;
				if (channel["baudRate"] != null && int.TryParse(channel["baudRate"].InnerText, out baudRate))
				{
					sPPTemplate.BaudRate = baudRate;
				}
				int dataSize;
				if (channel["dataSize"] != null && int.TryParse(channel["dataSize"].InnerText, out dataSize))
				{
					sPPTemplate.DataSize = dataSize;
				}
				Parity parity;
				if (channel["parity"] != null && Enum.TryParse<Parity>(channel["parity"].InnerText, out parity))
				{
					sPPTemplate.Parity = parity;
				}
				int stopBits;
				if (channel["stopBits"] != null && int.TryParse(channel["stopBits"].InnerText, out stopBits))
				{
					// The cast does no range check, so any integer, such as 7, is stored even
					// though StopBits defines no member for it.
					sPPTemplate.StopBits = (StopBits)stopBits;
				}
				SPPTemplate.FlowControl flowcontrol;
				if (channel["flowcontrol"] != null && Enum.TryParse<SPPTemplate.FlowControl>(channel["flowcontrol"].InnerText, out flowcontrol))
				{
					sPPTemplate.Flowcontrol = flowcontrol;
				}
				if (channel["startCommand"] != null)
				{
					sPPTemplate.StartCommand = channel["startCommand"].InnerText;
				}
				if (channel["startCommandAck"] != null)
				{
					sPPTemplate.StartCommandAck = channel["startCommandAck"].InnerText;
				}
				if (channel["stopCommand"] != null)
				{
					sPPTemplate.StopCommand = channel["stopCommand"].InnerText;
				}
				if (channel["stopCommandAck"] != null)
				{
					sPPTemplate.StopCommandAck = channel["stopCommandAck"].InnerText;
				}
				if (channel["pullDataCommand"] != null)
				{
					sPPTemplate.PullDataCommand = channel["pullDataCommand"].InnerText;
				}
				if (channel["pullDataCommandAck"] != null)
				{
					sPPTemplate.PullDataCommandAck = channel["pullDataCommandAck"].InnerText;
				}
				int pullDataCommandRate;
				if (channel["pullDataCommandRate"] != null && int.TryParse(channel["pullDataCommandRate"].InnerText, out pullDataCommandRate))
				{
					sPPTemplate.PullDataCommandRate = pullDataCommandRate;
				}
				result = sPPTemplate;
			}
			return result;
		}
	}
}
