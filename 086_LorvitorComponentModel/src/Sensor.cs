/*
 * Describes one sensor type: text fields, type and unit, sampling-rate limits, auxiliary physical
 * and voltage ranges, external power settings and flags. A Sensor can be built empty with NaN
 * placeholders, filled from a ChannelTemplate, or copied through Clone. For storage, GetSchema
 * declares the columns and WriteTo puts name, category, main type and description in their own
 * columns. WriteTo packs every other setting into a PropertyBag whose XML fills the data column,
 * and ReadFrom reverses this. ToXML separately produces a flat XML element of the same settings.
 */
using System;
using System.IO;
using System.Xml;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.SystemUtilities;
using Lorvitor.SystemUtilities.Extensions;

namespace Lorvitor.ComponentModel
{
    public class Sensor : ISensor, IDbSerializable
    {
        #region Fields
        /// <summary>
        /// Key names for the settings that WriteTo packs into the data PropertyBag and ReadFrom
        /// reads back; the four Aux keys are also looked up in a template's CustomProperties.
        /// Renaming a constant changes the stored key, so rows written before the rename would no
        /// longer supply that setting.
        /// </summary>
        protected static class Schema
        {
            public const string Name = "Name";
            public const string Category = "Category";
            public const string MainType = "MainType";

            public const string Sensor = "Sensor";
            public const string Label = "Label";
            public const string SubType = "SubType";
            public const string Unit = "Unit";
            public const string Function = "Function";

            public const string DefaultSamplingRate = "DefaultSamplingRate";
            public const string MinimumSamplingRate = "MinimumSamplingRate";
            public const string MaximumSamplingRate = "MaximumSamplingRate";
            public const string AuxPhysicalMaximum = "AuxPhysicalMaximum";
            public const string AuxPhysicalMinimum = "AuxPhysicalMinimum";
            public const string AuxVoltageMaximum = "AuxVoltageMaximum";
            public const string AuxVoltageMinimum = "AuxVoltageMinimum";
            public const string IsBipolar = "IsBipolar";
            public const string IsDC = "IsDC";
            public const string IsRespiratory = "IsRespiratory";
            public const string IsAuxilary = "IsAuxilary";
            public const string ExternalPowerValue = "ExternalPowerValue";
            public const string ExternalPowerType = "ExternalPowerType";
            public const string ImpedanceCheck = "ImpedanceCheck";
        }

        private static log4net.ILog _logger = log4net.LogManager.GetLogger(typeof(Sensor));
        #endregion

        #region Instatiation
        /// <summary>
        /// NaN marks the default sampling rate and the four Aux bounds as unset, and
        /// ExternalPowerValue starts at 1 with no external power. The minimum and maximum sampling
        /// rates keep the double default of 0, and every string stays null.
        /// </summary>
        public Sensor()
        {
            ExternalPowerType = SensorPowerSourceType.None;
            ExternalPowerValue = 1;
            DefaultSamplingRate = double.NaN;

            this.AuxPhysicalMaximum = double.NaN;
            this.AuxPhysicalMinimum = double.NaN;
            this.AuxVoltageMaximum = double.NaN;
            this.AuxVoltageMinimum = double.NaN;
        }

        /// <summary>
        /// Field-by-field copy used by Clone; the strings are shared references, which is harmless
        /// because strings are immutable.
        /// </summary>
        private Sensor(Sensor sensor)
        {
            IsGlobal = sensor.IsGlobal;

            Name = sensor.Name;
            Label = sensor.Label;
            Category = sensor.Category;
            Description = sensor.Description;
            
            MainType = sensor.MainType;
            SubType = sensor.SubType;
            Unit = sensor.Unit;
            Function = sensor.Function;

            DefaultSamplingRate = sensor.DefaultSamplingRate;
            MinimumSamplingRate = sensor.MinimumSamplingRate;
            MaximumSamplingRate = sensor.MaximumSamplingRate;
            IsBipolar = sensor.IsBipolar;

            this.ImpedanceCheck = sensor.ImpedanceCheck;


            ExternalPowerValue = sensor.ExternalPowerValue;
            ExternalPowerType = sensor.ExternalPowerType;

            IsDC = sensor.IsDC;
            IsRespiratory = sensor.IsRespiratory;
            IsAuxilary = sensor.IsAuxilary;

            AuxPhysicalMaximum = sensor.AuxPhysicalMaximum;
            AuxPhysicalMinimum = sensor.AuxPhysicalMinimum;
            AuxVoltageMaximum = sensor.AuxVoltageMaximum;
            AuxVoltageMinimum = sensor.AuxVoltageMinimum;
        }

        /// <summary>
        /// Chains to the parameterless constructor first so that anything the template does not
        /// supply keeps those defaults. Category, Description and IsAuxilary are not read from the
        /// template, so they stay null or false.
        /// </summary>
        public Sensor(ChannelTemplate template) : this()
        {
            Name = template.Name;
            Label = template.Label;
            MainType = template.Type.MainType;

            SubType = template.Type.SubType;
            Unit = template.Unit;
            Function = template.Function;

            DefaultSamplingRate = template.SamplingRate;

            // Only the template's single SamplingRate is read, so the limits are marked unset with
            // NaN rather than left at 0.
            MinimumSamplingRate = double.NaN;
            MaximumSamplingRate = double.NaN;

            IsBipolar = template.IsBipolar;

            IsDC = template.IsDC;
            IsRespiratory = template.IsRespiratory;

            ImpedanceCheck = template.ImpedanceCheck;

            ExternalPowerType = template.ExternalPowerType;
            ExternalPowerValue = template.ExternalPowerValue;
                        
            // Aux ranges are taken only when the template carries them as doubles; otherwise they
            // stay NaN, as set by the parameterless constructor this one chains to.
            if (template.CustomProperties.ValueExists(Schema.AuxPhysicalMaximum, typeof(double)))
            {
                AuxPhysicalMaximum = template.CustomProperties.GetDouble(Schema.AuxPhysicalMaximum, double.NaN);
            }
            
            if (template.CustomProperties.ValueExists(Schema.AuxPhysicalMinimum, typeof(double)))
            {
                AuxPhysicalMinimum = template.CustomProperties.GetDouble(Schema.AuxPhysicalMinimum, double.NaN);
            }
            if (template.CustomProperties.ValueExists(Schema.AuxVoltageMaximum, typeof(double)))
            {
                AuxVoltageMaximum = template.CustomProperties.GetDouble(Schema.AuxVoltageMaximum, double.NaN);
            }
            if (template.CustomProperties.ValueExists(Schema.AuxVoltageMinimum, typeof(double)))
            {
                AuxVoltageMinimum = template.CustomProperties.GetDouble(Schema.AuxVoltageMinimum, double.NaN);
            }
            
        }

        /// <summary>
        /// Label can be null, for example on a sensor built with the parameterless constructor, and
        /// then ToString returns null.
        /// </summary>
        public override string ToString()
        {
            return Label;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Neither WriteTo, ReadFrom, ToXML nor the copy constructor touches Id, so a clone starts
        /// at 0.
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// Copied by Clone but not written by WriteTo or ToXML and not read by ReadFrom, so it
        /// lives only in memory.
        /// </summary>
        public bool IsGlobal { get; set; }

        public string Name { get; set; }
        public string Label { get; set; }
        public string Category { get; set; }
        public string Description { get; set; }
        
        public string MainType { get; set; }
        public string SubType { get; set; }
        public string Unit { get; set; }
        public string Function { get; set; }
        
        /// <summary>
        /// DefaultSamplingRate is NaN when unset. The minimum and maximum are NaN when built from a
        /// template and 0 when built with the parameterless constructor.
        /// </summary>
        public double DefaultSamplingRate { get; set; }
        public double MinimumSamplingRate { get; set; }
        public double MaximumSamplingRate { get; set; }


        /// <summary>
        /// The Aux bounds are NaN until a template, ReadFrom or a caller sets them. Test them with
        /// double.IsNaN, since NaN compares unequal to everything, including itself.
        /// </summary>
        public double AuxPhysicalMaximum { get; set; }

        public double AuxPhysicalMinimum { get; set; }

        public double AuxVoltageMaximum { get; set; }

        public double AuxVoltageMinimum { get; set; }

        public bool IsBipolar { get; set; }
        public bool ImpedanceCheck { get; set; }

        public double ExternalPowerValue { get; set; }
        public SensorPowerSourceType ExternalPowerType { get; set; }
        public bool IsDC { get; set; }
        public bool IsRespiratory { get; set; }
        public bool IsAuxilary { get; set; }



        #endregion

        #region ISensor members
        public ISensor Clone()
        {
            // Note: does not clone ID (no ID for ISensor).
            return new Sensor(this);
        }
        #endregion

        #region ISerializable members
        /// <summary>
        /// Builds a standalone Sensor element with no XML declaration, because WriteStartDocument
        /// is never called. Booleans are written as "1" or "0", doubles are formatted by
        /// DoubleUtils.DoubleValueToString, and the power type is written as its enum name.
        /// Description, Id and IsGlobal are not included.
        /// </summary>
        public string ToXML()
        {
            var stream = new StringWriter();
            var writer = new XmlTextWriter(stream);

            writer.WriteStartElement("Sensor");

            writer.WriteElementString("Name", Name);
            writer.WriteElementString("Category", Category);
            writer.WriteElementString("MainType", MainType);

            writer.WriteElementString("Label", Label);
            writer.WriteElementString("SubType", SubType);
            writer.WriteElementString("Unit", Unit);
            writer.WriteElementString("Function", Function);

            writer.WriteElementString("DefaultSamplingRate", DoubleUtils.DoubleValueToString(DefaultSamplingRate));
            writer.WriteElementString("MinimumSamplingRate", DoubleUtils.DoubleValueToString(MinimumSamplingRate));
            writer.WriteElementString("MaximumSamplingRate", DoubleUtils.DoubleValueToString(MaximumSamplingRate));
            writer.WriteElementString("IsBipolar", IsBipolar ? "1" : "0");
            writer.WriteElementString("ImpedanceCheck", ImpedanceCheck ? "1" : "0");
            writer.WriteElementString("ExternalPowerValue", DoubleUtils.DoubleValueToString(ExternalPowerValue));
            writer.WriteElementString("ExternalPowerType", ExternalPowerType.ToString());
            writer.WriteElementString("IsDC", IsDC ? "1" : "0");
            writer.WriteElementString("IsRespiratory", IsRespiratory ? "1" : "0");
            writer.WriteElementString("IsAuxilary", IsAuxilary ? "1" : "0");

            writer.WriteElementString("AuxPhysicalMaximum", DoubleUtils.DoubleValueToString(AuxPhysicalMaximum));
            writer.WriteElementString("AuxPhysicalMinimum", DoubleUtils.DoubleValueToString(AuxPhysicalMinimum));
            writer.WriteElementString("AuxVoltageMaximum", DoubleUtils.DoubleValueToString(AuxVoltageMaximum));
            writer.WriteElementString("AuxVoltageMinimum", DoubleUtils.DoubleValueToString(AuxVoltageMinimum));

            writer.WriteEndElement();

            return stream.GetStringBuilder().ToString();
        }
        #endregion

        #region IDbSerializable members
        /// <summary>
        /// Declares the five text columns that WriteTo fills and ReadFrom reads. Settings beyond
        /// the four plain columns live inside "data", so adding another packed setting needs no new
        /// column.
        /// </summary>
        public DbSchema GetSchema()
        {
            var schema = new DbSchema("recording", "sensors");

            schema.AddField("name", FieldType.Text, true);
            schema.AddField("category", FieldType.Text, true);
            schema.AddField("main_type", FieldType.Text);
            schema.AddField("description", FieldType.Text);
            schema.AddField("data", FieldType.Text);

            return schema;
        }
        /// <summary>
        /// Only name, category, main type and description get columns of their own. Every other
        /// setting is stored as a typed PropertyBag entry, so ReadFrom can check each entry's type
        /// when reading it back.
        /// </summary>
        public void WriteTo(Record record)
        {
            (record)["name"] = Name;
            (record)["category"] = Category;
            (record)["main_type"] = MainType;
            (record)["description"] = Description;

            var props = new PropertyBag();


            props[Schema.Label] = Label;
            props[Schema.SubType] = SubType;
            props[Schema.Unit] = Unit;
            props[Schema.Function] = Function;
            props[Schema.DefaultSamplingRate] = DefaultSamplingRate;
            props[Schema.MinimumSamplingRate] = MinimumSamplingRate;
            props[Schema.MaximumSamplingRate] = MaximumSamplingRate;
            props[Schema.IsBipolar] = IsBipolar;
            props[Schema.ImpedanceCheck] = ImpedanceCheck;
            props[Schema.ExternalPowerValue] = ExternalPowerValue;
            // Stored as the enum name; ReadFrom parses it with Enum.TryParse, so a row whose name
            // no longer parses leaves the current value in place.
            props[Schema.ExternalPowerType] = ExternalPowerType.ToString();
            props[Schema.IsDC] = IsDC;
            props[Schema.IsRespiratory] = IsRespiratory;
            props[Schema.IsAuxilary] = IsAuxilary;
            props[Schema.AuxPhysicalMaximum] = AuxPhysicalMaximum;
            props[Schema.AuxPhysicalMinimum] = AuxPhysicalMinimum;
            props[Schema.AuxVoltageMaximum] = AuxVoltageMaximum;
            props[Schema.AuxVoltageMinimum] = AuxVoltageMinimum;
            
            record["data"] = props.ToXml();
        }
        /// <summary>
        /// A bag entry overwrites its property only when it exists with the expected type; a
        /// missing or differently typed entry leaves the property as it was. Reading into a new
        /// Sensor therefore keeps the constructor's NaN and power defaults for absent entries. The
        /// four column reads use as-casts, which give null for any value that is not a string.
        /// </summary>
        public void ReadFrom(Record record)
        {
            Name = record["name"] as String;
            Category = record["category"] as String;
            MainType = record["main_type"] as String;
            Description = record["description"] as String;
            
            var xml = record["data"] as String;
            // A null or empty data column skips the whole bag, so every packed setting keeps its
            // current value.
            if (!String.IsNullOrEmpty(xml))
            {
                var props = new PropertyBag();
                props.ReadXml(xml);

                if (props.ValueExists(Schema.Label, typeof(string)))
                {
                    Label = (string)props[Schema.Label];
                }
                if (props.ValueExists(Schema.SubType, typeof(string)))
                {
                    SubType = (string)props[Schema.SubType];
                }
                if (props.ValueExists(Schema.Unit, typeof(string)))
                {
                    Unit = (string)props[Schema.Unit];
                }
                if (props.ValueExists(Schema.Function, typeof(string)))
                {
                    Function = (string)props[Schema.Function];
                }
                if (props.ValueExists(Schema.DefaultSamplingRate, typeof(double)))
                {
                    DefaultSamplingRate = (double)props[Schema.DefaultSamplingRate];
                }
                if (props.ValueExists(Schema.MinimumSamplingRate, typeof(double)))
                {
                    MinimumSamplingRate = (double)props[Schema.MinimumSamplingRate];
                }
                if (props.ValueExists(Schema.MaximumSamplingRate, typeof(double)))
                {
                    MaximumSamplingRate = (double)props[Schema.MaximumSamplingRate];
                }
                if (props.ValueExists(Schema.IsBipolar, typeof(bool)))
                {
                    IsBipolar = (bool)props[Schema.IsBipolar];
                }
                if (props.ValueExists(Schema.ImpedanceCheck, typeof(bool)))
                {
                    ImpedanceCheck = (bool)props[Schema.ImpedanceCheck];
                }
                if (props.ValueExists(Schema.ExternalPowerValue, typeof(double)))
                {
                    ExternalPowerValue = (double)props[Schema.ExternalPowerValue];
                }
                if (props.ValueExists(Schema.ExternalPowerType, typeof(string)))
                {
                    // TryParse assigns its out value even when it fails, so the result is applied
                    // only on success; otherwise the previous ExternalPowerType stays.
                    var typeSet = SensorPowerSourceType.None;
                    if (Enum.TryParse<SensorPowerSourceType>((string)props[Schema.ExternalPowerType], out typeSet))
                    {
                        ExternalPowerType = typeSet;
                    }
                }
                if (props.ValueExists(Schema.IsDC, typeof(bool)))
                {
                    IsDC = (bool)props[Schema.IsDC];
                }
                if (props.ValueExists(Schema.IsRespiratory, typeof(bool)))
                {
                    IsRespiratory = (bool)props[Schema.IsRespiratory];
                }
                if (props.ValueExists(Schema.IsAuxilary, typeof(bool)))
                {
                    IsAuxilary = (bool)props[Schema.IsAuxilary];
                }
                if (props.ValueExists(Schema.AuxPhysicalMaximum, typeof(double)))
                {
                    AuxPhysicalMaximum = (double)props[Schema.AuxPhysicalMaximum];
                }
                if (props.ValueExists(Schema.AuxPhysicalMinimum, typeof(double)))
                {
                    AuxPhysicalMinimum = (double)props[Schema.AuxPhysicalMinimum];
                }
                if (props.ValueExists(Schema.AuxVoltageMaximum, typeof(double)))
                {
                    AuxVoltageMaximum = (double)props[Schema.AuxVoltageMaximum];
                }
                if (props.ValueExists(Schema.AuxVoltageMinimum, typeof(double)))
                {
                    AuxVoltageMinimum = (double)props[Schema.AuxVoltageMinimum];
                }
            }
        }
        #endregion
    }
}
