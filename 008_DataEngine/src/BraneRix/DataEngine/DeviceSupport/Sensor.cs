/*
 * Holds the descriptive and acquisition settings of one sensor and moves them between in-memory
 * copies, a flat XML string and a database record. Instances come from the default constructor,
 * from a ChannelTemplate, or from Clone, which copies through the private ISensor constructor.
 * WriteTo stores Name, Category, MainType and Description as columns and packs the remaining
 * settings into a PropertyBag serialised into the Properties column. ReadFrom reverses this and
 * keeps current values for anything missing or of the wrong type. IsGlobal is written by none of
 * ToXML, WriteTo or GetSchema.
 */
using System;
using System.Text;

using System.Xml;
using System.IO;
using BraneRix.ComponentModel;

namespace BraneRix.DataEngine.DeviceSupport
{
	public class Sensor : IDbSerializable, ISensor
	{
		private Boolean m_IsGlobal;
		private String m_Name;
		private String m_Label;
		private String m_Category;
		private String m_Description;
		private String m_MainType;
		private String m_SubType;
		private String m_Unit;
		private String m_Function;
		private Double m_DefaultSamplingRate;
		private Double m_MinimumSamplingRate;
		private Double m_MaximumSamplingRate;
		private Boolean m_IsBipolar;
		private Boolean m_ImpedanceCheck;
		private Double m_PowerSourceValue;
		private SensorPowerSourceType m_ExternalPowerType;
		private Boolean m_IsDC;
		private Boolean m_IsRespiratory;
		private Boolean m_IsAuxilary;

		public Sensor()
		{
			// ExternalPowerValue starts at 1.0 and DefaultSamplingRate at NaN. MinimumSamplingRate
			// and MaximumSamplingRate keep their zero default here, unlike in the template
			// constructor, which sets them to NaN.
			this.ExternalPowerType = SensorPowerSourceType.None;
			this.ExternalPowerValue = 1.0;
			this.DefaultSamplingRate = Double.NaN;
		}

		/// <summary>
		/// Copies every ISensor property from source for Clone. Every property is a value type, an
		/// enum or a string, so later changes to the clone never reach the source.
		/// </summary>
		private Sensor(ISensor source)
		{
			this.IsGlobal = source.IsGlobal;
			this.Name = source.Name;
			this.Label = source.Label;
			this.Category = source.Category;
			this.Description = source.Description;
			this.MainType = source.MainType;
			this.SubType = source.SubType;
			this.Unit = source.Unit;
			this.Function = source.Function;
			this.DefaultSamplingRate = source.DefaultSamplingRate;
			this.MinimumSamplingRate = source.MinimumSamplingRate;
			this.MaximumSamplingRate = source.MaximumSamplingRate;
			this.IsBipolar = source.IsBipolar;
			this.ExternalPowerValue = source.ExternalPowerValue;
			this.ExternalPowerType = source.ExternalPowerType;
			this.IsDC = source.IsDC;
			this.IsRespiratory = source.IsRespiratory;
			this.IsAuxilary = source.IsAuxilary;
			this.ImpedanceCheck = source.ImpedanceCheck;
		}

		public Sensor(ChannelTemplate template)
		{
			// IsGlobal, Category, Description and IsAuxilary are not taken from the template and
			// keep their type defaults.
			this.Name = template.Name;
			this.Label = template.Label;
			this.MainType = template.Type.MainType;
			this.SubType = template.Type.SubType;
			this.Unit = template.Unit;
			this.Function = template.Function;
			this.DefaultSamplingRate = template.SamplingRate;
			this.MinimumSamplingRate = Double.NaN;
			this.MaximumSamplingRate = Double.NaN;
			this.IsBipolar = template.IsBipolar;
			this.IsDC = template.IsDC;
			this.IsRespiratory = template.IsRespiratory;
			this.ImpedanceCheck = template.ImpedanceCheck;
			this.ExternalPowerType = template.ExternalPowerType;
			this.ExternalPowerValue = template.ExternalPowerValue;
		}

		public override string ToString()
		{
			// Returns Label, which is null when no label has been set.
			return this.Label;
		}

		#region ISensor Members

		public Boolean IsGlobal {
			get { return m_IsGlobal; }
			set { m_IsGlobal = value; }
		}

		public String Name
		{
			get { return m_Name; }
			set { m_Name = value; }
		}

		public String Label
		{
			get { return m_Label; }
			set { m_Label = value; }
		}

		public String Category
		{
			get { return m_Category; }
			set { m_Category = value; }
		}

		public String Description
		{
			get { return m_Description; }
			set { m_Description = value; }
		}

		public String MainType
		{
			get { return m_MainType; }
			set { m_MainType = value; }
		}

		public String SubType
		{
			get { return m_SubType; }
			set { m_SubType = value; }
		}

		public String Unit
		{
			get { return m_Unit; }
			set { m_Unit = value; }
		}

		public String Function
		{
			get { return m_Function; }
			set { m_Function = value; }
		}

		public Double DefaultSamplingRate
		{
			get { return m_DefaultSamplingRate; }
			set { m_DefaultSamplingRate = value; }
		}

		public Double MinimumSamplingRate
		{
			get { return m_MinimumSamplingRate; }
			set { m_MinimumSamplingRate = value; }
		}

		public Double MaximumSamplingRate
		{
			get { return m_MaximumSamplingRate; }
			set { m_MaximumSamplingRate = value; }
		}

		public Boolean IsBipolar
		{
			get { return m_IsBipolar; }
			set { m_IsBipolar = value; }
		}

		public Boolean ImpedanceCheck
		{
			get { return m_ImpedanceCheck; }
			set { m_ImpedanceCheck = value; }
		}

		public Double ExternalPowerValue
		{
			get { return m_PowerSourceValue; }
			set { m_PowerSourceValue = value; }
		}

		public SensorPowerSourceType ExternalPowerType
		{
			get { return m_ExternalPowerType; }
			set { m_ExternalPowerType = value; }
		}

		public Boolean IsDC
		{
			get { return m_IsDC; }
			set { m_IsDC = value; }
		}

		public Boolean IsRespiratory
		{
			get { return m_IsRespiratory; }
			set { m_IsRespiratory = value; }
		}

		public Boolean IsAuxilary
		{
			get { return m_IsAuxilary; }
			set { m_IsAuxilary = value; }
		}

		public BraneRix.ComponentModel.ISensor Clone()
		{
			Sensor sensor = new Sensor(this);

			return sensor;
		}

		public String ToXML()
		{
			// Writes a single Sensor element with one child per property except IsGlobal and
			// Description. Booleans become the literal strings True and False, and doubles go
			// through Utilities.DoubleValueToString.
			StringWriter writer = new StringWriter();
			XmlTextWriter xmlWriter = new XmlTextWriter(writer);
			xmlWriter.WriteStartElement("Sensor");
				xmlWriter.WriteElementString("Name", this.Name);
				xmlWriter.WriteElementString("Category", this.Category);
				xmlWriter.WriteElementString("MainType", this.MainType);
				xmlWriter.WriteElementString("Label", this.Label);
				xmlWriter.WriteElementString("SubType", this.SubType);
				xmlWriter.WriteElementString("Unit", this.Unit);
				xmlWriter.WriteElementString("Function", this.Function);
				xmlWriter.WriteElementString("DefaultSamplingRate", Utilities.DoubleValueToString(this.DefaultSamplingRate));
				xmlWriter.WriteElementString("MinimumSamplingRate", Utilities.DoubleValueToString(this.MinimumSamplingRate));
				xmlWriter.WriteElementString("MaximumSamplingRate", Utilities.DoubleValueToString(this.MaximumSamplingRate));
				xmlWriter.WriteElementString("IsBipolar", this.IsBipolar ? "True" : "False");
				xmlWriter.WriteElementString("ImpedanceCheck", this.ImpedanceCheck ? "True" : "False");
				xmlWriter.WriteElementString("ExternalPowerValue", Utilities.DoubleValueToString(this.ExternalPowerValue));
				// The enum is written by name, for example None.
				xmlWriter.WriteElementString("ExternalPowerType", this.ExternalPowerType.ToString());
				xmlWriter.WriteElementString("IsDC", this.IsDC ? "True" : "False");
				xmlWriter.WriteElementString("IsRespiratory", this.IsRespiratory ? "True" : "False");
				xmlWriter.WriteElementString("IsAuxilary", this.IsAuxilary ? "True" : "False");
			xmlWriter.WriteEndElement();
			return writer.GetStringBuilder().ToString();
		}

		#endregion

		#region IDbSerializable Members

		public DbSchema GetSchema()
		{
			// Table identifiers come from StringTable. Name and Category are added with an extra
			// true argument that the other three fields omit.
			DbSchema schema = new DbSchema(StringTable.GetString(-1347864674), StringTable.GetString(-1347864690));
			schema.AddField("Name", FieldType.String, true);
			schema.AddField("Category", FieldType.String, true);
			schema.AddField("MainType", FieldType.String);
			schema.AddField("Description", FieldType.String);
			schema.AddField("Properties", FieldType.String);
			return schema;
		}

		public void WriteTo(Record record)
		{
			// Only these four values get their own columns, matching GetSchema; every other
			// setting goes into the Properties XML below.
			record["Name"] = this.Name;
			record["Category"] = this.Category;
			record["MainType"] = this.MainType;
			record["Description"] = this.Description;

			PropertyBag bag = new PropertyBag();
			bag["Label"] = this.Label;
			bag["SubType"] = this.SubType;
			bag["Unit"] = this.Unit;
			bag["Function"] = this.Function;
			bag["DefaultSamplingRate"] = this.DefaultSamplingRate;
			bag["MinimumSamplingRate"] = this.MinimumSamplingRate;
			bag["MaximumSamplingRate"] = this.MaximumSamplingRate;
			bag["IsBipolar"] = this.IsBipolar;
			bag["ImpedanceCheck"] = this.ImpedanceCheck;
			bag["ExternalPowerValue"] = this.ExternalPowerValue;
			// The enum is stored as its name so that ReadFrom can restore it with Enum.TryParse.
			bag["ExternalPowerType"] = this.ExternalPowerType.ToString();
			bag["IsDC"] = this.IsDC;
			bag["IsRespiratory"] = this.IsRespiratory;
			bag["IsAuxilary"] = this.IsAuxilary;
			record["Properties"] = bag.ToXml();
		}

		public void ReadFrom(Record record)
		{
			// The as casts set a property to null whenever the column value is not a string.
			this.Name = record["Name"] as String;
			this.Category = record["Category"] as String;
			this.MainType = record["MainType"] as String;
			this.Description = record["Description"] as String;
			String propertyStr = record["Properties"] as String;
			// A null or empty Properties value leaves every bag-held setting as it was.
			if (!String.IsNullOrEmpty(propertyStr)) {
				// Any exception while parsing or reading the bag is swallowed, so settings
				// assigned before the failure stay and the rest keep their previous values.
				try {
					PropertyBag bag = new PropertyBag();
					bag.ReadXml(propertyStr);
					// Each setting is copied only when the bag holds it with the expected type, so
					// a record lacking a key keeps the current value for that setting.
					if (bag.ValueExists("Label", typeof(String)))
						this.Label = (String)bag["Label"];
					if (bag.ValueExists("SubType", typeof(String)))
						this.SubType = (String)bag["SubType"];
					if (bag.ValueExists("Unit", typeof(String)))
						this.Unit = (String)bag["Unit"];
					if (bag.ValueExists("Function", typeof(String)))
						this.Function = (String)bag["Function"];
					if (bag.ValueExists("DefaultSamplingRate", typeof(Double)))
						this.DefaultSamplingRate = (Double)bag["DefaultSamplingRate"];
					if (bag.ValueExists("MinimumSamplingRate", typeof(Double)))
						this.MinimumSamplingRate = (Double)bag["MinimumSamplingRate"];
					if (bag.ValueExists("MaximumSamplingRate", typeof(Double)))
						this.MaximumSamplingRate = (Double)bag["MaximumSamplingRate"];
					if (bag.ValueExists("IsBipolar", typeof(Boolean)))
						this.IsBipolar = (Boolean)bag["IsBipolar"];
					if (bag.ValueExists("ImpedanceCheck", typeof(Boolean)))
						this.ImpedanceCheck = (Boolean)bag["ImpedanceCheck"];
					if (bag.ValueExists("ExternalPowerValue", typeof(Double)))
						this.ExternalPowerValue = (Double)bag["ExternalPowerValue"];
					if (bag.ValueExists("ExternalPowerType", typeof(String))) {
						SensorPowerSourceType type = SensorPowerSourceType.None;
						// An unrecognised name leaves ExternalPowerType unchanged rather than
						// resetting it to None.
						if (Enum.TryParse<SensorPowerSourceType>((String)bag["ExternalPowerType"], out type))
							this.ExternalPowerType = type;
					}
					if (bag.ValueExists("IsDC", typeof(Boolean)))
						this.IsDC = (Boolean)bag["IsDC"];
					if (bag.ValueExists("IsRespiratory", typeof(Boolean)))
						this.IsRespiratory = (Boolean)bag["IsRespiratory"];
					if (bag.ValueExists("IsAuxilary", typeof(Boolean)))
						this.IsAuxilary = (Boolean)bag["IsAuxilary"];
				} catch {
				}
			}
		}
		#endregion
	}
}
