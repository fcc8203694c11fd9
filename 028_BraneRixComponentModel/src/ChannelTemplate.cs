/*
 * Describes one acquisition channel's configuration: its sample format, the Scale and Offset that
 * map raw samples to physical units, its flags, its identifying strings and a bag of custom
 * properties. An instance is built with defaults or copied from an ISignal, which derives Scale
 * from the signal's physical range and the format's largest raw value. BytesPerSample,
 * PhysicalMaximum and PhysicalMinimum are recomputed from Format, Scale and Offset on each read.
 * ToXML writes a "ChannelTemplate" element. FromXML starts from the default constructor and
 * overwrites only the elements present in the XML, so any missing element keeps its default.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;

namespace BraneRix.ComponentModel
{
	public class ChannelTemplate
	{
		/// <summary>
		/// The defaults are Scale 1, Offset 0, Int16 format, bipolar, and ChannelNumber −1; FromXML
		/// also keeps −1 when that element is missing or not an integer.
		/// </summary>
		public ChannelTemplate()
		{
			this.CustomProperties = new PropertyBag();
			this.Scale = 1;
			this.Offset = 0;
			this.ChannelNumber = -1;
			this.IsBipolar = true;
			this.IsDC = false;
			this.IsRespiratory = false;
			Format = DataFormat.Int16;
			this.ExternalPowerValue = 1;
			this.ExternalPowerType = SensorPowerSourceType.None;
            this.SourceType = SourceType.Raw;
		}
		/// <summary>
		/// Scale is chosen so the larger physical magnitude maps onto the format's largest raw
		/// value. For Int16 with PhysicalMaximum 500 and PhysicalMinimum −1000, max is 1000 and
		/// Scale is 1000 / 32767 ≈ 0.0305. ExternalPowerValue is not set here and stays 0.
		/// </summary>
		public ChannelTemplate(ISignal signal)
		{
			this.CustomProperties = new PropertyBag();
			this.CustomProperties.Add(signal.CustomProperties);
			this.Offset = 0;
			this.Format = signal.Format;
			this.Unit = signal.Units;
			this.SamplingRate = signal.SamplingRate;
			this.ChannelNumber = -1;
			this.Label = signal.Label;
			this.Type = signal.Type;
			// Only UniPolarRaw sources are treated as not bipolar.
			this.IsBipolar = signal.SourceType != SourceType.UniPolarRaw;
			this.ExternalPowerType = SensorPowerSourceType.None;
            this.SourceType = signal.SourceType;
			double max = Math.Max(Math.Abs(signal.PhysicalMaximum), Math.Abs(signal.PhysicalMinimum));
			this.Scale = max / getMaxFormat(signal.Format);
		}

		//Properties
		public SourceType SourceType { get; set; }
		public int ChannelNumber { get; set; }
		public bool ImpedanceCheck { get; set; }
		public bool IsBipolar { get; set; }
		public bool IsDC { get; set; }
		public bool IsRespiratory { get; set; }
		public string Name { get; set; }
		public string Label { get; set; }
		public string Unit { get; set; }
		public string HASH { get; set; }
		public string Source { get; set; }
		public string Function { get; set; }
		public double SamplingRate { get; set; }
		public double Scale { get; set; }
		public double Offset { get; set; }
		public PropertyBag CustomProperties { get; private set; }
		public DataFormat Format { get; set; }
		public SignalType Type { get; set; }
		public double ExternalPowerValue { get; set; }
		public SensorPowerSourceType ExternalPowerType { get; set; }
		#region Attributes

		public int BytesPerSample
		{
			get
			{
				// The default of 2 covers Int16, UInt16 and any format the switch does not list.
				int bytesPerSample = 2;
				switch (this.Format)
				{
					case DataFormat.ByteMuLaw:
					case DataFormat.Byte:
						bytesPerSample = 1;
						break;
					case DataFormat.Int24:
					case DataFormat.UInt24:
                        bytesPerSample = 3;
						break;
					case DataFormat.Int32:
					case DataFormat.UInt32:
					case DataFormat.Float:
						bytesPerSample = 4;
						break;
					case DataFormat.Int64:
					case DataFormat.UInt64:
					case DataFormat.Double:
						bytesPerSample = 8;
						break;
				}

				return bytesPerSample;
			}
		}
		/// <summary>
		/// The physical value is Offset + Scale × raw, using the format's largest raw value. For
		/// Int16 with Scale 0.5 and Offset 10, this gives 10 + 0.5 × 32767 = 16393.5. Float ignores
		/// Scale and Offset, and unlisted formats such as Int24 and Double return double.MaxValue.
		/// </summary>
		public double PhysicalMaximum
		{
			get
			{
				double max = double.MaxValue;
				switch (this.Format)
				{
					case DataFormat.Byte:
						max = this.Offset + (this.Scale * byte.MaxValue);
						break;
					// ByteMuLaw shares the Int16 range, as it does in getMaxFormat.
					case DataFormat.ByteMuLaw:
					case DataFormat.Int16:
						max = this.Offset + (this.Scale * Int16.MaxValue);
						break;
					case DataFormat.UInt16:
						max = this.Offset + (this.Scale * UInt16.MaxValue);
						break;
					case DataFormat.Int32:
						max = this.Offset + (this.Scale * Int32.MaxValue);
						break;
					case DataFormat.UInt32:
						max = this.Offset + (this.Scale * UInt32.MaxValue);
						break;
					case DataFormat.Int64:
						max = this.Offset + (this.Scale * Int64.MaxValue);
						break;
					case DataFormat.UInt64:
						max = this.Offset + (this.Scale * UInt64.MaxValue);
						break;
					case DataFormat.Float:
						max = float.MaxValue;
						break;
				}

				return max;
			}
		}
		/// <summary>
		/// The unsigned 16, 32 and 64-bit formats return Offset alone because their raw minimum is
		/// 0. Float returns float.MinValue, and unlisted formats return double.MinValue.
		/// </summary>
		public double PhysicalMinimum
		{
			get
			{
				double min = double.MinValue;
				switch (this.Format)
				{
					case DataFormat.Byte:
						min = this.Offset + (this.Scale * sbyte.MinValue);
						break;
					case DataFormat.ByteMuLaw:
					case DataFormat.Int16:
						min = this.Offset + (this.Scale * Int16.MinValue);
						break;
					case DataFormat.UInt16:
						min = this.Offset;
						break;
					case DataFormat.Int32:
						min = this.Offset + (this.Scale * Int32.MinValue);
						break;
					case DataFormat.UInt32:
						min = this.Offset;
						break;
					case DataFormat.Int64:
						min = this.Offset + (this.Scale * Int64.MinValue);
						break;
					case DataFormat.UInt64:
						min = this.Offset;
						break;
					case DataFormat.Float:
						min = float.MinValue;
						break;
				}

				return min;
			}
		}
		/// <summary>
		/// Returns the largest raw value that the ISignal constructor divides by to get Scale. The
		/// 24-bit cases are 2^23 − 1 and 2^24 − 1. Int64, UInt64 and any unlisted format return 1,
		/// so Scale then equals the physical magnitude itself.
		/// </summary>
		private static long getMaxFormat(DataFormat gain)
		{
			switch (gain)
			{
				case DataFormat.Byte:
					return byte.MaxValue;
				case DataFormat.ByteMuLaw:
				case DataFormat.Int16:
					return Int16.MaxValue;
				case DataFormat.Int24:
					return 8388607;
				case DataFormat.UInt24:
					return 16777215;
				case DataFormat.UInt16:
					return UInt16.MaxValue;
				case DataFormat.Int32:
					return Int32.MaxValue;
				case DataFormat.UInt32:
					return UInt32.MaxValue;
				case DataFormat.Int64:
				case DataFormat.UInt64:
				default:
					return 1;
			}
		}
		#endregion

		#region Persistance
		/// <summary>
		/// Booleans are written as "1"/"0" and doubles go through Utilities.DoubleValueToString,
		/// matching the exact "1" test and DoubleStringToValue in FromXML. The writer never calls
		/// WriteStartDocument, so the result is a bare element with no XML declaration.
		/// </summary>
		public string ToXML()
		{
			using (StringWriter sw = new StringWriter())
			using (XmlTextWriter writer = new XmlTextWriter(sw))
			{
				writer.WriteStartElement("ChannelTemplate");
				writer.WriteElementString("Name", this.Name);
				writer.WriteElementString("Label", this.Label);
				writer.WriteElementString("SourceType", this.SourceType.ToString());
				writer.WriteElementString("Unit", this.Unit);
				writer.WriteElementString("HASH", this.HASH);
				writer.WriteElementString("Source", this.Source);
				writer.WriteElementString("ChannelNumber", this.ChannelNumber.ToString());
				writer.WriteElementString("Format", this.Format.ToString());
				writer.WriteElementString("Function", this.Function);
				writer.WriteElementString("IsBipolar", this.IsBipolar ? "1" : "0");
				writer.WriteElementString("IsDC", this.IsDC ? "1" : "0");
				writer.WriteElementString("IsRespiratory", this.IsRespiratory ? "1" : "0");
				writer.WriteElementString("ImpedanceCheck", this.ImpedanceCheck ? "1" : "0");
				writer.WriteElementString("Scale", Utilities.DoubleValueToString(this.Scale));
				writer.WriteElementString("Offset", Utilities.DoubleValueToString(this.Offset));
				// The power elements are written only when a power type is set; when they are
				// absent, reading keeps the defaults of 1 and None.
				if (this.ExternalPowerType != SensorPowerSourceType.None)
				{
					writer.WriteElementString("ExternalPowerValue", Utilities.DoubleValueToString(this.ExternalPowerValue));
					writer.WriteElementString("ExternalPowerType", this.ExternalPowerType.ToString());
				}
				// When Type is null it is omitted, and FromXML then leaves it null.
				if (this.Type != null)
					writer.WriteElementString("Type", this.Type.ToString());
				writer.WriteElementString("SamplingRate", Utilities.DoubleValueToString(this.SamplingRate));

				// FromXML reads the custom properties back from a child element named
				// "Properties".
				if (!this.CustomProperties.IsEmpty)
					this.CustomProperties.WriteXml(writer);

				writer.WriteEndElement();
				return sw.ToString();
			}
		}
		public static ChannelTemplate FromXML(string xml)
		{
			// Setting XmlResolver to null stops external resources from being resolved during the
			// parse. If the root is not "ChannelTemplate", the element is null and the overload
			// below returns null.
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.LoadXml(xml);

			XmlElement ch = doc["ChannelTemplate"];
			return ChannelTemplate.FromXML(ch);
		}
		/// <summary>
		/// A null node returns null. Enum text that cannot be parsed falls back to Raw, Int16 or
		/// None, and a boolean is true only when its text is exactly "1".
		/// </summary>
		public static ChannelTemplate FromXML(XmlNode channel)
		{
			if (channel != null)
			{
				ChannelTemplate ch = new ChannelTemplate();

				if (channel["Name"] != null)
					ch.Name = channel["Name"].InnerText;
				if (channel["Label"] != null)
					ch.Label = channel["Label"].InnerText;
                if (channel["SourceType"] != null) 
                { 
                    SourceType sourceType;
                    // The parse ignores case, so "raw" and "Raw" both match.
                    if (!Enum.TryParse<SourceType>(channel["SourceType"].InnerText, true, out sourceType)) 
                        sourceType = SourceType.Raw; 
                    ch.SourceType = sourceType; 
                } 
				if (channel["Unit"] != null)
					ch.Unit = channel["Unit"].InnerText;
				if (channel["Source"] != null)
					ch.Source = channel["Source"].InnerText;
				if (channel["ChannelNumber"] != null)
				{
					int val;
					if (int.TryParse(channel["ChannelNumber"].InnerText, out val))
						ch.ChannelNumber = val;
				}
				if (channel["Format"] != null)
				{
					DataFormat val;
					if (!Enum.TryParse<DataFormat>(channel["Format"].InnerText, true, out val))
						val = DataFormat.Int16;
					ch.Format = val;
				}
				if (channel["Function"] != null)
					ch.Function = channel["Function"].InnerText;
				if (channel["IsBipolar"] != null)
					ch.IsBipolar = channel["IsBipolar"].InnerText == "1";
				if (channel["IsDC"] != null)
					ch.IsDC = channel["IsDC"].InnerText == "1";
				if (channel["IsRespiratory"] != null)
					ch.IsRespiratory = channel["IsRespiratory"].InnerText == "1";
				if (channel["ImpedanceCheck"] != null)
					ch.ImpedanceCheck = channel["ImpedanceCheck"].InnerText == "1";
				if (channel["HASH"] != null)
					ch.HASH = channel["HASH"].InnerText;
				if (channel["Type"] != null)
					ch.Type = SignalType.Parse(channel["Type"].InnerText);

				if (channel["SamplingRate"] != null)
					ch.SamplingRate = Utilities.DoubleStringToValue(channel["SamplingRate"].InnerText);
				if (channel["Scale"] != null)
					ch.Scale = Utilities.DoubleStringToValue(channel["Scale"].InnerText);
				if (channel["Offset"] != null)
					ch.Offset = Utilities.DoubleStringToValue(channel["Offset"].InnerText);

				if (channel["ExternalPowerValue"] != null)
					ch.ExternalPowerValue = Utilities.DoubleStringToValue(channel["ExternalPowerValue"].InnerText);
				if (channel["ExternalPowerType"] != null)
				{
					SensorPowerSourceType val;
					if (!Enum.TryParse<SensorPowerSourceType>(channel["ExternalPowerType"].InnerText, true, out val))
						val = SensorPowerSourceType.None;
					ch.ExternalPowerType = val;
				}
				if (channel["Properties"] != null)
					ch.CustomProperties.ReadXml(channel["Properties"]);

				return ch;
			}
			return null;
		}
		#endregion
	}
}
