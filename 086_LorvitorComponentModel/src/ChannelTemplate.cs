using System;
using System.IO;
using System.Linq;
using System.Xml;
using Lorvitor.SystemUtilities;

namespace Lorvitor.ComponentModel
{
  /// <summary>
  /// Class for holding the basic properties of a signal that does not relate to a particular recording.
  /// </summary>
  public class ChannelTemplate : IChannelTemplate
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="ChannelTemplate"/> class.
    /// </summary>
    public ChannelTemplate()
    {
      // Created here and never replaced afterwards, since the setter is private; loading from XML
      // fills this same bag.
      CustomProperties = new PropertyBag();

      // Scale 1 and offset 0 make a raw sample equal to its physical value until a loaded template
      // overrides them.
      Scale = 1;
      Offset = 0;
      // -1 means no channel number was assigned; loading from XML keeps it unless the element
      // parses as an int.
      ChannelNumber = -1;
      IsBipolar = true;
      IsDC = false;
      IsRespiratory = false;
      HideByDefault = false;
      Format = DataFormat.Int16;
      // ExternalPowerValue is only written to XML while ExternalPowerType is not None, so this 1
      // is what a reload gives back in that case.
      ExternalPowerValue = 1;
      ExternalPowerType = SensorPowerSourceType.None;
      SourceType = SourceType.Raw;
    }

    #region Properties

    /// <summary>
    /// Gets or sets the type of the source.
    /// </summary>
    /// <value>
    /// The type of the source.
    /// </value>
    public SourceType SourceType
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets the channel number.
    /// </summary>
    /// <value>The channel number.</value>
    public int ChannelNumber
    {
      get;
      set;
    }

    /// <summary>The signal's number in a device's template.</summary>
    public int XmlSignalNumber { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether The signal has impedance check channel.
    /// </summary>
    /// <value><c>true</c> if the signal has impedance check channel; otherwise, <c>false</c>.</value>
    public bool ImpedanceCheck
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets the impedance short connection.
    /// </summary>
    /// <value>The impedance short connection.</value>
    public string ImpedanceShortConnection
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets a value indicating whether The signal is bipolar.
    /// </summary>
    /// <value><c>true</c> if the signal is bipolar; otherwise, <c>false</c>.</value>
    public bool IsBipolar
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets a value indicating whether this instance is DC.
    /// </summary>
    /// <value><c>true</c> if this signal has a special path for the DC components; otherwise, <c>false</c>.</value>
    public bool IsDC
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets a value indicating whether this instance is respiratory.
    /// </summary>
    /// <value><c>true</c> if this signal has a special path for respiratory; otherwise, <c>false</c>.</value>
    public bool IsRespiratory
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets a value indicating whether signal provided by default is not recommended for the view.
    /// </summary>
    /// <value><c>true</c> if this instance is opt-out; otherwise, <c>false</c>.</value>
    public bool HideByDefault
    {
      get;
      set;
    }    

    /// <summary>
    /// Gets or sets the name.
    /// </summary>
    /// <value>The name.</value>
    public string Name
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets the label.
    /// </summary>
    /// <value>The label.</value>
    public string Label
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets the unit as string.
    /// </summary>
    /// <value>The unit.</value>
    public string Unit
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets the hash.
    /// </summary>
    /// <value>The hash.</value>
    public string HASH
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets the source of the signal.
    /// </summary>
    /// <value>The source.</value>
    public string Source
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets the function of the channel.
    /// </summary>
    /// <value>The function.</value>
    public string Function
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets the device ID.
    /// </summary>
    /// <value>The device ID.</value>
    public string DeviceID
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets the device firmware version.
    /// </summary>
    /// <value>The device firmware version.</value>
    public string DeviceFirmwareVersion
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets the device serial.
    /// </summary>
    /// <value>The device serial.</value>
    public string DeviceSerial
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets the sampling rate.
    /// </summary>
    /// <value>The sampling rate.</value>
    public double SamplingRate
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets the scale.
    /// </summary>
    /// <value>The scale.</value>
    public double Scale
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets the offset.
    /// </summary>
    /// <value>The offset.</value>
    public double Offset
    {
      get;
      set;
    }

    /// <summary>
    ///   Gets the custom properties collection for the signal.
    /// </summary>
    /// <value>The custom properties.</value>
    public PropertyBag CustomProperties
    {
      get;
      private set;
    }

    /// <summary>
    /// Gets or sets the format of the signal.
    /// </summary>
    /// <value>The format.</value>
    public DataFormat Format
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets the type of this signal.
    /// </summary>
    /// <value>The type.</value>
    public SignalType Type
    {
      get;
      set;
    }

    /// <summary>
    /// Determines whether the signal is of the given signal type or the signal type progeny.
    /// </summary>
    /// <param name="signalType">Type of the signal.</param>
    /// <returns>
    /// 	<c>true</c> if the signal type is the subtype of the SignalType; otherwise, <c>false</c>.
    /// </returns>
    public bool TypeIs(SignalType signalType)
    {
      // Only an exact comparison result of zero counts as a match here; ChannelTemplates.Find uses
      // IsMatch instead.
      return (Type.CompareTo(signalType) == 0);
    }

    /// <summary>
    /// Gets or sets the supporting power/supply value for the channel.
    /// </summary>
    /// <value>
    /// The supporting power value.
    /// </value>
    public double ExternalPowerValue
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets the supporting power/supply type for the channel.
    /// </summary>
    /// <value>
    /// The supporting power type.
    /// </value>
    public SensorPowerSourceType ExternalPowerType
    {
      get;
      set;
    }


    #endregion

    #region Sample representation

    /// <summary>
    /// Gets the bytes per sample.
    /// </summary>
    /// <value>The bytes per sample.</value>
    public int BytesPerSample
    {
      get
      {
        // Formats not listed below, Int16 and UInt16 among them, fall through to 2 bytes.
        int bytes = 2;
        switch (Format)
        {
          case DataFormat.ByteMuLaw:
          case DataFormat.Byte:
          case DataFormat.UByte:
            bytes = 1;
            break;

          case DataFormat.Int24:
          case DataFormat.UInt24:
            bytes = 3;
            break;

          case DataFormat.Int32:
          case DataFormat.UInt32:
          case DataFormat.Float:
            bytes = 4;
            break;

          case DataFormat.Int64:
          case DataFormat.UInt64:
          case DataFormat.Double:
            bytes = 8;
            break;
        }
        return bytes;
      }
    }

    /// <summary>
    /// Gets the physical maximum.
    /// </summary>
    /// <value>The physical maximum.</value>
    public double PhysicalMaximum
    {
      get
      {
        // Double keeps MaxValue here because it has no case below, as does any format not listed.
        double max = double.MaxValue;
        switch (Format)
        {
          case DataFormat.Byte:
            // Byte is signed and scales by 127, so with Scale 0.5 and Offset 10 the maximum is 10
            // + 0.5 * 127 = 73.5.
            max = Offset + (Scale * SByte.MaxValue);
            break;
          case DataFormat.UByte:
            max = Offset + (Scale * Byte.MaxValue);
            break;
          case DataFormat.ByteMuLaw:
          // ByteMuLaw takes the Int16 range, so with Scale 0.001 and Offset 0 the maximum is
          // 32.767.
          case DataFormat.Int16:
            max = Offset + (Scale * Int16.MaxValue);
            break;
          case DataFormat.UInt16:
            max = Offset + (Scale * UInt16.MaxValue);
            break;

          case DataFormat.Int32:
            max = Offset + (Scale * Int32.MaxValue);
            break;

          case DataFormat.UInt32:
            max = Offset + (Scale * UInt32.MaxValue);
            break;

          case DataFormat.Int64:
            max = Offset + (Scale * Int64.MaxValue);
            break;

          case DataFormat.UInt64:
            max = Offset + (Scale * UInt64.MaxValue);
            break;

          case DataFormat.Float:
            // Float ignores Scale and Offset and reports the raw single-precision limit.
            max = Single.MaxValue;
            break;          
        }
        return max;
      }
    }

    /// <summary>
    /// Gets the physical minimum.
    /// </summary>
    /// <value>The physical minimum.</value>
    public double PhysicalMinimum
    {
      get
      {
        // Double keeps MinValue here because it has no case below, as does any format not listed.
        double min = double.MinValue;
        switch (Format)
        {
          case DataFormat.Byte:
            // SByte.MinValue is -128, so this lies below Offset, unlike UByte.
            min = Offset + (Scale * (SByte.MinValue));
            break;
          case DataFormat.UByte:
            // Unsigned formats bottom out at raw zero, so the minimum is the offset alone.
            min = Offset;
            break;
          case DataFormat.ByteMuLaw:
          case DataFormat.Int16:
            // With Scale 0.001 the Int16 minimum is -32.768, one step further from zero than the
            // maximum.
            min = Offset + (Scale * Int16.MinValue);
            break;
          case DataFormat.UInt16:
            min = Offset;
            break;

          case DataFormat.Int32:
            min = Offset + (Scale * (Int32.MinValue));
            break; 

          case DataFormat.UInt32:
            min = Offset;
            break;

          case DataFormat.Int64:
            min = Offset + (Scale * (Int64.MinValue));
            break;

          case DataFormat.UInt64:
            min = Offset;
            break;

          case DataFormat.Float:
            // Like the maximum, Float ignores Scale and Offset.
            min = Single.MinValue;
            break;
        }
        return min;
      }
    }

    #endregion

    #region Schema

    /// <summary>
    /// These element names are the stored XML format; renaming one stops older files from loading
    /// that field.
    /// </summary>
    private static class Schema
    {
      internal const string Channel = "Channel";
      internal const string Label = "Label";
      internal const string Name = "Name";
      internal const string Unit = "Unit";
      internal const string SourceType = "SourceType";
      internal const string Type = "Type";
      internal const string SamplingRate = "SamplingRate";
      internal const string Properties = "Properties";
      internal const string Scale = "Scale";
      internal const string Offset = "Offset";
      internal const string HASH = "HASH";
      internal const string ChannelNumber = "ChannelNumber";
      internal const string Format = "Format";
      internal const string Function = "Function";
      internal const string IsBipolar = "IsBipolar";
      internal const string IsDC = "IsDC";
      internal const string IsRespiratory = "IsRespiratory";
      internal const string ImpedanceCheck = "ImpedanceCheck";
      internal const string ImpedanceShortConnection = "ImpedanceShortConnection";
      internal const string Source = "Source";
      internal const string ExternalPowerValue = "ExternalPowerValue";
      internal const string ExternalPowerType = "ExternalPowerType";
      internal const string DeviceID = "DeviceID";
      internal const string DeviceSerial = "DeviceSerial";
    }

    #endregion

    #region Serialisation

    /// <summary>
    /// XMLs representation of the template.
    /// </summary>
    /// <returns>A string</returns>
    public string ToXML()
    {
      using (StringWriter sw = new StringWriter())
      {
        using (XmlTextWriter writer = new XmlTextWriter(sw))
        {
          // Writing goes through XmlTextWriter with no XML declaration, so the result is a bare
          // Channel element.
          writer.WriteStartElement(Schema.Channel);
          writer.WriteElementString(Schema.Name, Name);
          writer.WriteElementString(Schema.Label, Label);
          writer.WriteElementString(Schema.SourceType, SourceType.ToString());
          writer.WriteElementString(Schema.Unit, Unit);
          writer.WriteElementString(Schema.HASH, HASH);
          writer.WriteElementString(Schema.Source, Source);
          writer.WriteElementString(Schema.DeviceID, DeviceID);
          writer.WriteElementString(Schema.DeviceSerial, DeviceSerial);
          writer.WriteElementString(Schema.ChannelNumber, ChannelNumber.ToString());
          writer.WriteElementString(Schema.Format, Format.ToString());
          writer.WriteElementString(Schema.Function, Function);
          // Flags are written as "1" or "0", and FromXML treats any text other than "1" as false.
          writer.WriteElementString(Schema.IsBipolar, IsBipolar ? "1" : "0");
          writer.WriteElementString(Schema.IsDC, IsDC ? "1" : "0");
          writer.WriteElementString(Schema.IsRespiratory, IsRespiratory ? "1" : "0");
          writer.WriteElementString(Schema.ImpedanceCheck, ImpedanceCheck ? "1" : "0");
          // The element is left out when the value is null, so a reload also keeps it null.
          if (ImpedanceShortConnection != null)
          {
            writer.WriteElementString(Schema.ImpedanceShortConnection, ImpedanceShortConnection);
          }

          // Doubles go through DoubleUtils on both write and read, so both sides must keep the
          // same text format.
          writer.WriteElementString(Schema.Scale, DoubleUtils.DoubleValueToString(Scale));
          writer.WriteElementString(Schema.Offset, DoubleUtils.DoubleValueToString(Offset));

          // Power fields are only written for a real power source; a reload of a None channel
          // keeps the constructor's default value of 1.
          if (ExternalPowerType != SensorPowerSourceType.None)
          {
            writer.WriteElementString(Schema.ExternalPowerValue, DoubleUtils.DoubleValueToString(ExternalPowerValue));
            writer.WriteElementString(Schema.ExternalPowerType, ExternalPowerType.ToString());
          }

          if (Type != null)
          {
            writer.WriteElementString(Schema.Type, Type.ToString());
          }
          writer.WriteElementString(Schema.SamplingRate, DoubleUtils.DoubleValueToString(SamplingRate));

          if (!CustomProperties.IsEmpty)
          {
            // The bag writes its own element; FromXML reads it back from the Properties element.
            CustomProperties.WriteXml(writer);
          }

          writer.WriteEndElement();

          // This runs inside both using blocks, so the text is read before the writer is disposed.
          return sw.ToString();
        }
      }
    }

    /// <summary>
    /// Initializes object from XML.
    /// </summary>
    /// <param name="xml">The XML.</param>
    /// <returns></returns>
    public static ChannelTemplate FromXML(string xml)
    {
      XmlDocument doc = new XmlDocument();
      doc.LoadXml(xml);

      // The indexer returns null when the root is not Channel, and the XmlNode overload then
      // returns null.
      return FromXML(doc[Schema.Channel]);
    }

    /// <summary>
    /// Initializes object from XmlNode.
    /// </summary>
    /// <param name="channel">The channel.</param>
    /// <returns></returns>
    public static ChannelTemplate FromXML(XmlNode channel)
    {
      // A null node gives null instead of an empty template.
      if (channel != null)
      {
        // Starts from the constructor defaults, so any element that is missing keeps its default
        // value.
        ChannelTemplate template = new ChannelTemplate();
        if (channel[Schema.Name] != null)
        {
          template.Name = channel[Schema.Name].InnerText;
        }
        if (channel[Schema.Label] != null)
        {
          template.Label = channel[Schema.Label].InnerText;
        }

        if (channel[Schema.SourceType] != null)
        {
          if (!Enum.TryParse(channel[Schema.SourceType].InnerText, true, out SourceType sourceType))
          {
            // An unknown SourceType falls back to Raw, the same as the constructor default, and no
            // exception is thrown.
            sourceType = SourceType.Raw;
          }
          template.SourceType = sourceType;
        }

        if (channel[Schema.Unit] != null)
        {
          template.Unit = channel[Schema.Unit].InnerText;
        }
        if (channel[Schema.Source] != null)
        {
          template.Source = channel[Schema.Source].InnerText;
        }
        if (channel[Schema.DeviceID] != null)
        {
          template.DeviceID = channel[Schema.DeviceID].InnerText;
        }
        if (channel[Schema.DeviceSerial] != null)
        {
          template.DeviceSerial = channel[Schema.DeviceSerial].InnerText;
        }

        if (channel[Schema.ChannelNumber] != null)
        {
          int channelNumber;
          if (int.TryParse(channel[Schema.ChannelNumber].InnerText, out channelNumber))
          {
            template.ChannelNumber = channelNumber;
          }
        }
        if (channel[Schema.Format] != null)
        {
          DataFormat format;
          if (!Enum.TryParse(channel[Schema.Format].InnerText, true, out format))
          {
            // An unrecognised format becomes Int16; this changes both BytesPerSample and the
            // physical range.
            format = DataFormat.Int16;
          }
          template.Format = format;
        }
        if (channel[Schema.Function] != null)
        {
          template.Function = channel[Schema.Function].InnerText;
        }

        if (channel[Schema.IsBipolar] != null)
        {
          template.IsBipolar = channel[Schema.IsBipolar].InnerText == "1";
        }
        if (channel[Schema.IsDC] != null)
        {
          template.IsDC = channel[Schema.IsDC].InnerText == "1";
        }
        if (channel[Schema.IsRespiratory] != null)
        {
          template.IsRespiratory = channel[Schema.IsRespiratory].InnerText == "1";
        }

        if (channel[Schema.ImpedanceCheck] != null)
        {
          template.ImpedanceCheck = channel[Schema.ImpedanceCheck].InnerText == "1";
        }
        if (channel[Schema.ImpedanceShortConnection] != null)
        {
          template.ImpedanceShortConnection = channel[Schema.ImpedanceShortConnection].InnerText;
        }

        if (channel[Schema.HASH] != null)
        {
          template.HASH = channel[Schema.HASH].InnerText;
        }
        if (channel[Schema.Type] != null)
        {
          // SignalType.Parse is the only parse here that is not wrapped in a fallback.
          template.Type = SignalType.Parse(channel[Schema.Type].InnerText);
        }

        if (channel[Schema.SamplingRate] != null)
        {
          template.SamplingRate = DoubleUtils.DoubleStringToValue(channel[Schema.SamplingRate].InnerText);
        }

        if (channel[Schema.Scale] != null)
        {
          template.Scale = DoubleUtils.DoubleStringToValue(channel[Schema.Scale].InnerText);
        }

        if (channel[Schema.Offset] != null)
        {
          template.Offset = DoubleUtils.DoubleStringToValue(channel[Schema.Offset].InnerText);
        }

        if (channel[Schema.ExternalPowerValue] != null)
        {
          template.ExternalPowerValue = DoubleUtils.DoubleStringToValue(channel[Schema.ExternalPowerValue].InnerText);
        }

        if (channel[Schema.ExternalPowerType] != null)
        {
          if (!Enum.TryParse(channel[Schema.ExternalPowerType].InnerText, true, out SensorPowerSourceType sourceType))
          {
            // An unknown power type becomes None, and ToXML then leaves the power fields out.
            sourceType = SensorPowerSourceType.None;
          }
          template.ExternalPowerType = sourceType;
        }

        if (channel[Schema.Properties] != null)
        {
          template.CustomProperties.ReadXml(channel[Schema.Properties]);
        }

        return template;
      }
      return null;
    }

    /// <summary>
    /// Creates the template instance from the signal.
    /// </summary>
    /// <param name="signal">The signal.</param>
    /// <returns></returns>
    public static ChannelTemplate FromSignal(ISignal signal)
    {
      // Only ChannelTemplate instances can be cloned; any other Info type gives null.
      ChannelTemplate template = signal.Info as ChannelTemplate;
      if (template == null)
      {
        return null;
      }

      // The clone is a full XML round trip, so it keeps only what ToXML writes.
      ChannelTemplate clone = ChannelTemplate.FromXML(template.ToXML());
      // Zero is taken as "not set", and the rate of the first session fills it in.
      if (clone.SamplingRate == 0 && signal.Sessions.Any())
      {
        clone.SamplingRate = signal.Sessions.First().SamplingRate;
      }
      return clone;
    }

    /// <summary>
    /// Clones the current instance to an identical one.
    /// </summary>
    /// <returns></returns>
    public ChannelTemplate Clone()
    {
      // Deep copy by XML round trip; fields that ToXML does not write are copied afterwards.
      ChannelTemplate clone = FromXML(ToXML());
      clone.HideByDefault = HideByDefault;
      clone.DeviceFirmwareVersion = DeviceFirmwareVersion;
      return clone;
    }

    #endregion

    #region overrides

    /// <summary>
    /// Returns a <see cref="System.string"/> that represents this instance.
    /// </summary>
    /// <returns>
    /// A <see cref="System.string"/> that represents this instance.
    /// </returns>
    public override string ToString()
    {
      if (Type == null)
      {
        // Returns Label unchanged when no type is set, which may be null.
        return Label;
      }
      return $"{Label} ({Type})";
    }

    #endregion
  }
}
