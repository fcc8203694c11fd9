/*
 * Holds one channel's device identity, pairing PIN, serial line settings and its start, stop and
 * pull commands. ToXML writes these settings as one XML element, and FromXML reads that element
 * back into a fresh instance whose constructor defaults remain wherever an element is missing or
 * unparseable. GetSetupIniLine flattens the same data into one setup line whose layout depends on
 * the parser version, padding command lists to fixed slot counts. The Schema constants are the
 * element names, and both directions of the XML mapping depend on them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using log4net;

namespace Lorvitor.ComponentModel {
  public class SPPTemplate {
    private static ILog _logger = LogManager.GetLogger(typeof (SPPTemplate));

    public enum TimeStamping {
      Normal,
      Aggressive
    }

    public enum FlowControl {
      Off,
      Software,
      Hardware,
      /// <summary>
      /// Alias with the same value as Hardware, so parsing the text "Rtscts" yields Hardware.
      /// </summary>
      Rtscts = Hardware
    }

    /// <summary>
    /// Fixed slot counts for the setup line: 3 start commands and 5 pull commands, each slot
    /// written as command and delay fields.
    /// </summary>
    private const int MaxNumberOfStartCommands = 3;
    private const int MaxNumberOfPullCommands = 5;
    /// <summary>
    /// GetDataTimeout compares against this value and leaves the field empty when DataTimeout still
    /// equals it.
    /// </summary>
    private const int DataTimeoutDefaultValue = 10000;

    /// <summary>
    /// FromXML starts from these values, so any element absent from the XML keeps the default shown
    /// here.
    /// </summary>
    public SPPTemplate() {
      BaudRate        = 9600;
      DataSize        = 8;
      Flowcontrol     = FlowControl.Off;
      PinSize         = 9;
      TimeStamp       = TimeStamping.Aggressive;
      StartCommands   = new List<StartCommand>();
      PullCommands    = new List<PullCommand>();
      DataTimeout     = DataTimeoutDefaultValue;
    }

    private int _channelNumber;

    public int ChannelNumber {
      get { return _channelNumber; }
      // Setting the channel overwrites Name, so channel 2 gives "SPP2"; a custom Name survives
      // only if it is set after ChannelNumber. FromXML never sets ChannelNumber, so Name keeps the
      // value read from the XML.
      set {
        _channelNumber = value;
        Name           = $"SPP{ChannelNumber}";
      }
    }

    public string Name { get; set; }
    public string DeviceID { get; set; }
    public string DeviceSerial { get; set; }
    public string BluetoothID { get; set; }
    public int PinSize { get; set; }
    public string PinNumber { get; set; }
    public int BaudRate { get; set; }
    public int DataSize { get; set; }
    public TimeStamping TimeStamp { get; set; }
    public FlowControl Flowcontrol { get; set; }
    public List<StartCommand> StartCommands { get; set; }
    public string StopCommand { get; set; }
    public List<PullCommand> PullCommands { get; set; }
    public int DataTimeout { get; set; }

    public string ToXML() {
      using (var stringWriter = new StringWriter()) {
        using (var xmlTextWriter = new XmlTextWriter(stringWriter)) {
          xmlTextWriter.WriteStartElement("SPPTemplate");
          // WriteElementString writes an empty element for a null string, so a null property reads
          // back as an empty string.
          xmlTextWriter.WriteElementString(Schema.Name, Name);
          xmlTextWriter.WriteElementString(Schema.DeviceID, DeviceID);
          xmlTextWriter.WriteElementString(Schema.DeviceSerial, DeviceSerial);
          xmlTextWriter.WriteElementString(Schema.BluetoothID, BluetoothID);
          xmlTextWriter.WriteElementString(Schema.PinSize, PinSize.ToString());
          xmlTextWriter.WriteElementString(Schema.PinNumber, PinNumber);
          xmlTextWriter.WriteElementString(Schema.TimeStamping, TimeStamp.ToString());
          xmlTextWriter.WriteElementString(Schema.BaudRate, BaudRate.ToString());
          xmlTextWriter.WriteElementString(Schema.DataSize, DataSize.ToString());
          xmlTextWriter.WriteElementString(Schema.Flowcontrol, Flowcontrol.ToString());
          
          // Mapping the empty prefix to the empty namespace stops XmlSerializer from adding its
          // default xsi and xsd namespace declarations to the list elements.
          var xmlns = new XmlSerializerNamespaces();
          xmlns.Add("", "");
          // The root attribute names the list element StartCommands so that FromXML can find it;
          // the item element names come from how StartCommand serializes.
          var serializerStart = new XmlSerializer(typeof (List<StartCommand>), new XmlRootAttribute(Schema.StartCommands));
          serializerStart.Serialize(xmlTextWriter, StartCommands, xmlns);
          
          xmlTextWriter.WriteElementString(Schema.StopCommand, StopCommand);

          var serializerPull = new XmlSerializer(typeof (List<PullCommand>), new XmlRootAttribute(Schema.PullCommands));
          serializerPull.Serialize(xmlTextWriter, PullCommands, xmlns);
          xmlTextWriter.WriteElementString(Schema.DataTimeout, DataTimeout.ToString());
          xmlTextWriter.WriteEndElement();
          return stringWriter.ToString();
        }
      }
    }

    public static SPPTemplate FromXML(string xml) {
      // Loads with no resolver, so external DTDs and entities are not fetched. If the root element
      // is not named SPPTemplate, the indexer returns null and the overload below returns null.
      var doc = new XmlDocument { XmlResolver = null };
      doc.LoadXml(xml);
      return FromXML(doc[Schema.SPPTemplate]);
    }

    /// <summary>
    /// A null node gives null. Each value is copied only when its element exists and parses, so a
    /// BaudRate of "fast" leaves the default 9600.
    /// </summary>
    public static SPPTemplate FromXML(XmlNode channel) {
      if ( channel != null ) {
        var newTemplate = new SPPTemplate();

        if ( channel[Schema.Name] != null ) {
          newTemplate.Name = channel[Schema.Name].InnerText;
        }

        if ( channel[Schema.DeviceID] != null ) {
          newTemplate.DeviceID = channel[Schema.DeviceID].InnerText;
        }

        if ( channel[Schema.DeviceSerial] != null ) {
          newTemplate.DeviceSerial = channel[Schema.DeviceSerial].InnerText;
        }

        if ( channel[Schema.BluetoothID] != null ) {
          newTemplate.BluetoothID = channel[Schema.BluetoothID].InnerText;
        }

        int outInt;
        if ( channel[Schema.PinSize] != null && int.TryParse(channel[Schema.PinSize].InnerText, out outInt) ) {
          newTemplate.PinSize = outInt;
        }

        if ( channel[Schema.PinNumber] != null ) {
          newTemplate.PinNumber = channel[Schema.PinNumber].InnerText;
        }

        TimeStamping outTimeStamping;
        // Enum.TryParse matches names case-sensitively and also accepts numeric text, so "1"
        // yields Aggressive.
        if ( channel[Schema.TimeStamping] != null &&
             Enum.TryParse(channel[Schema.TimeStamping].InnerText, out outTimeStamping) ) {
          newTemplate.TimeStamp = outTimeStamping;
        }

        if ( channel[Schema.BaudRate] != null && int.TryParse(channel[Schema.BaudRate].InnerText, out outInt) ) {
          newTemplate.BaudRate = outInt;
        }

        if ( channel[Schema.DataSize] != null && int.TryParse(channel[Schema.DataSize].InnerText, out outInt) ) {
          newTemplate.DataSize = outInt;
        }

        FlowControl outFlowcontrol;
        if ( channel[Schema.Flowcontrol] != null &&
             Enum.TryParse(channel[Schema.Flowcontrol].InnerText, out outFlowcontrol) ) {
          newTemplate.Flowcontrol = outFlowcontrol;
        }

        // Re-parses the element as LINQ to XML to walk the command lists; First() cannot throw
        // here because the indexer check before each loop has already found a matching child.
        var channelOuterXml = XDocument.Parse(channel.OuterXml);

        if ( channel[Schema.StartCommands] != null ) {
          // Every child node of the list must be an element, because a comment or text node makes
          // the XElement cast throw.
          foreach ( var commandXml in channelOuterXml.Descendants(Schema.StartCommands).First().Nodes().Select(a => (XElement) a) ) {
            // Children named "string" hold plain command text and get a delay of 1000; any other
            // child is deserialized as a full command.
            if ( commandXml.Name == "string" ) {
              newTemplate.StartCommands.Add(new StartCommand(commandXml.Value, 1000));
            }
            else {
              newTemplate.StartCommands.Add(Deserialize<StartCommand>(commandXml));
            }
          }
        }

        if ( channel[Schema.StopCommand] != null ) {
          newTemplate.StopCommand = channel[Schema.StopCommand].InnerText;
        }

        if ( channel[Schema.PullCommands] != null ) {
          foreach ( var commandXml in channelOuterXml.Descendants(Schema.PullCommands).First().Nodes().Select(a => (XElement) a) ) {
            if ( commandXml.Name == "string" ) {
              newTemplate.PullCommands.Add(new PullCommand(commandXml.Value, 1000));
            }
            else {
              newTemplate.PullCommands.Add(Deserialize<PullCommand>(commandXml));
            }
          }
        }

        if ( channel[Schema.DataTimeout] != null && int.TryParse(channel[Schema.DataTimeout].InnerText, out outInt) ) {
          newTemplate.DataTimeout = outInt;
        }
        
        return newTemplate;
      }

      return null;
    }

    /// <summary>
    /// Legacy versions give "SPP{n}=DeviceID;SPPDevice;1;;PIN;;" followed by the six start fields
    /// and the ten pull fields.
    /// </summary>
    public string GetSetupIniLine(SetupParserVersion setupParserVersion) {
      switch ( setupParserVersion ) {
        case SetupParserVersion.OldLegacy:
        case SetupParserVersion.NewLegacy:
          return string.Format("SPP{0}={1};{2};{3};{4};{5};{6};{7};{8}",
                               ChannelNumber, DeviceID, "SPPDevice", 1, string.Empty, PinNumber, string.Empty, 
                               GetStartCommandString(), GetPullCommandString(true));
          
        case SetupParserVersion.FirstGen:
          // This layout always writes "Aggressive" whatever TimeStamp holds, and leaves the pull
          // commands with their escape text unchanged.
          return string.Format("SPP{0}={1};{2};{3};{4};{5};{6};{7};{8}", ChannelNumber, DeviceID, BluetoothID, PinNumber, "Aggressive",
                               GetStartCommandString(), 
                               GetPullCommandString(false),
                               StopCommand, GetDataTimeout());
          
        case SetupParserVersion.SecondGen:
          // Only the two listed device IDs produce a line for this version; a blank PIN is
          // replaced by a fixed fallback PIN.
          switch ( DeviceID ) {
            case "TelmeTec.Elratro3150Oximeter":
            case "TelmeTec.Elratro3150BLEOximeter":
              return string.Format("BLE_Sensor=Elratro3150;Oximeter;{0};{1};{2};OximetryMeasurement;PPG",
                                   BluetoothID, string.IsNullOrWhiteSpace(PinNumber) ? "012345" : PinNumber, 4);
          }
          break;
      }
      // Unlisted parser versions and unmatched devices fall through to an empty line.
      return string.Empty;
    }

    /// <summary>
    /// A timeout of 10000 gives "" and 5000 gives "5000", so the default never appears in the
    /// FirstGen line.
    /// </summary>
    private string GetDataTimeout() {
      //return empty if the value is the same as the default value, 
      return DataTimeout == DataTimeoutDefaultValue ? "" : DataTimeout.ToString();
    }

    /// <summary>
    /// Always yields 6 fields: with one command ("AT", 500) the result is "AT;500;;;;", with none
    /// it is ";;;;;", and commands past the third are dropped.
    /// </summary>
    private string GetStartCommandString() {
      var startCommand = "";
      for ( var i = 0; i < MaxNumberOfStartCommands; i++ ) {
        if ( i > 0 ) {
          startCommand += ";";
        }

        startCommand += i < StartCommands.Count ? ( StartCommands[i].Command + ";" + StartCommands[i].Delay ) : ";";
      }

      return startCommand;
    }

    /// <summary>
    /// Same padding as the start list but with 10 fields. When asked, it replaces the literal text
    /// \23 with "#", which only the legacy layouts request.
    /// </summary>
    private string GetPullCommandString(bool replaceEscapeHash) {
      var pullCommandString = "";
      for ( var i = 0; i < MaxNumberOfPullCommands; i++ ) {
        if ( i > 0 ) {
          pullCommandString += ";";
        }

        pullCommandString += i < PullCommands.Count ? (PullCommands[i].Command + ";" + PullCommands[i].Delay) : ";";
      }

      if ( replaceEscapeHash ) {
        pullCommandString = pullCommandString.Replace(@"\23", "#");
      }

      return pullCommandString;
    }

    /// <summary>
    /// Builds a serializer for T and reads from the node's reader; the element name must match what
    /// T serializes as, or XmlSerializer throws InvalidOperationException.
    /// </summary>
    private static T Deserialize<T>(XNode data) where T : class, new() {
      if ( data == null ) {
        return default(T);
      }
      var serializer = new XmlSerializer(typeof(T));
      return (T) serializer.Deserialize(data.CreateReader());
    }

    /// <summary>
    /// Element names shared by ToXML and FromXML. Changing one changes the XML format, and XML
    /// already written with the old name can no longer be read. The flow control element is spelled
    /// "FlowControl" while its property is Flowcontrol.
    /// </summary>
    internal static class Schema {
      internal const string SPPTemplate = "SPPTemplate";
      internal const string Name = "Name";
      internal const string DeviceID = "DeviceID";
      internal const string DeviceSerial = "DeviceSerial";
      internal const string BluetoothID = "BluetoothID";
      internal const string PinSize = "PinSize";
      internal const string PinNumber = "PinNumber";
      internal const string TimeStamping = "TimeStamping";
      internal const string BaudRate = "BaudRate";
      internal const string DataSize = "DataSize";
      internal const string Parity = "Parity";
      internal const string StopBits = "StopBits";
      internal const string Flowcontrol = "FlowControl";
      internal const string StartCommands = "StartCommands";
      internal const string StopCommand = "StopCommand";
      internal const string PullCommands = "PullCommands";
      internal const string DataTimeout = "DataTimeout";
    }
  }
}
