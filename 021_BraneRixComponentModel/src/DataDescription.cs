/*
 * Describes a named frequency band (lower and upper bounds in hertz plus a display colour) that
 * can be saved to and loaded from XML, compared, formatted and built from preset bands, and turns
 * arrays of bands into a "Powerbands" XML string and back. Band arrays go out through ToXml, which
 * calls each band's Save, and come back through FromXml, which calls Load on a fresh band for each
 * "PowerBand" child. The same file declares abstract plugin bases for data exchange and derived
 * signals, which share a Status field and fixed supplier strings, and an event argument type that
 * carries a device and a Cancel flag.
 */
using System;
using System.Xml;
using System.Drawing;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Globalization;
using System.IO;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// allows user to freely describe a frequency band, by specifying a name and lower and upper bounds in hertz, allowing for fractions of a hertz. 
    /// </summary>
    [Serializable]
    public class DataDescription : IPersistsXML, IComparable<DataDescription>, IFormattable
    {
        #region FIELDS

        /// <summary>
        /// Starts as an empty string from the constructor and is overwritten by Load only when a
        /// "Name" element is present.
        /// </summary>
        string _name;
        /// <summary>
        /// These defaults (0.5 to 1.0) are what a band built by the parameterless constructor keeps
        /// when Load finds no bound elements.
        /// </summary>
        double _upperBounds = 1.0;
        double _lowerBounds = 0.5;
        System.Drawing.Color _foreColor = Color.Black;
        #endregion

        #region CONSTRUCTOR / DESTRUCTOR

        /// <summary>
        /// FromXml builds each band here first and then lets Load overwrite only the elements
        /// found, so these values fill any gaps.
        /// </summary>
        public DataDescription()
        {
            _name = string.Empty;
            _foreColor = Color.Black;
        }

        #endregion

        #region IPersistsXML Members

        /// <summary>
        /// Writes one "PowerBand" element with Name, LowerBounds, UpperBounds and ForeColor
        /// children, the same names Load looks for, so a saved band reads back. The colour goes
        /// through ColorTranslator.ToHtml, which gives a known colour name or a #RRGGBB string.
        /// </summary>
        void IPersistsXML.Save(XmlWriter writer)
        {
            writer.WriteStartElement("PowerBand");

            writer.WriteElementString("Name", _name);
            writer.WriteElementString("LowerBounds", Utilities.DoubleValueToString(_lowerBounds));
            writer.WriteElementString("UpperBounds", Utilities.DoubleValueToString(_upperBounds));
            writer.WriteElementString("ForeColor", System.Drawing.ColorTranslator.ToHtml(_foreColor));

            writer.WriteEndElement();
        }

        /// <summary>
        /// Each child element is optional: a missing one leaves the current field as it was. A
        /// number or colour that cannot be parsed throws out of this method, and FromXml then stops
        /// reading.
        /// </summary>
        void IPersistsXML.Load(XmlNode node)
        {
            if (node["Name"] != null) { this._name = node["Name"].InnerText; }
            if (node["LowerBounds"] != null) { this._lowerBounds = Utilities.DoubleStringToValue(node["LowerBounds"].InnerText); }
            if (node["UpperBounds"] != null) { this._upperBounds = Utilities.DoubleStringToValue(node["UpperBounds"].InnerText); }
            if (node["ForeColor"] != null) { this._foreColor = System.Drawing.ColorTranslator.FromHtml(node["ForeColor"].InnerText); }
        }

        /// <summary>
        /// Always reports changes, so callers that check this flag save the band every time.
        /// </summary>
        bool IPersistsXML.IsDirty
        {
            get { return true; }
        }

        #endregion

        /// <summary>
        /// Goes through ToString(unit) and then ToString(format, provider) with an empty unit, so
        /// Alpha comes out as "Alpha (8-12)".
        /// </summary>
        public override string ToString()
        {
            return this.ToString(string.Empty);
        }

        /// <summary>
        /// The unit is passed on as the format string and is placed after the upper bound, so Alpha
        /// with "Hz" gives "Alpha (8-12Hz)".
        /// </summary>
        public string ToString(string unit)
        {
            return this.ToString(unit, CultureInfo.CurrentCulture);
        }

        public string Name
        {
            get { return this._name; }
            set { this._name = value; }
        }

        public double UpperBounds
        {
            get { return this._upperBounds; }
            set { this._upperBounds = value; }
        }

        public double LowerBounds
        {
            get { return this._lowerBounds; }
            set { this._lowerBounds = value; }
        }

        public System.Drawing.Color ForeColor
        {
            get { return this._foreColor; }
            set { this._foreColor = value; }
        }

        /// <summary>
        /// Each preset property returns a new instance on every read, so a caller can change the
        /// band it got without changing the preset.
        /// </summary>
        public static DataDescription Delta
        {
            get
            {
              return new DataDescription { Name = "Delta", LowerBounds = 0.5, UpperBounds = 4.0, ForeColor = Color.Red };
            }
        }

        public static DataDescription Delta1
        {
            get
            {
                return new DataDescription { Name = "Delta1", LowerBounds = 0.5, UpperBounds = 2.0, ForeColor = Color.Maroon };
            }
        }

        public static DataDescription Delta2
        {
            get
            {
                return new DataDescription { Name = "Delta2", LowerBounds = 2.0, UpperBounds = 4.0, ForeColor = Color.LightCoral };
            }
        }

        public static DataDescription Theta
        {
            get
            {
                return new DataDescription { Name = "Theta", LowerBounds = 4, UpperBounds = 8, ForeColor = Color.Blue };
            }
        }

        public static DataDescription Alpha
        {
            get
            {
                return new DataDescription { Name = "Alpha", LowerBounds = 8, UpperBounds = 12, ForeColor = Color.Green };
            }
        }

        public static DataDescription Sigma
        {
            get
            {
                return new DataDescription { Name = "Sigma", LowerBounds = 12, UpperBounds = 16, ForeColor = Color.Purple };
            }
        }

        public static DataDescription Beta
        {
            get
            {
                return new DataDescription { Name = "Beta", LowerBounds = 16, UpperBounds = 24, ForeColor = Color.Orange };
            }
        }

        /// <summary>
        /// The AASM2013 presets reuse the plain names; Delta and Theta match the plain bounds,
        /// while Alpha runs 8 to 13 and Beta 13 to 35 instead of 8 to 12 and 16 to 24.
        /// </summary>
        public static DataDescription DeltaAASM2013
        {
            get
            {
                return new DataDescription { Name = "Delta", LowerBounds = 0.5, UpperBounds = 4.0, ForeColor = Color.Red };
            }
        }

        public static DataDescription ThetaAASM2013
        {
            get
            {
                return new DataDescription { Name = "Theta", LowerBounds = 4, UpperBounds = 8, ForeColor = Color.Blue };
            }
        }

        public static DataDescription AlphaAASM2013
        {
            get
            {
                return new DataDescription { Name = "Alpha", LowerBounds = 8, UpperBounds = 13, ForeColor = Color.Green };
            }
        }

        public static DataDescription BetaAASM2013
        {
            get
            {
                return new DataDescription { Name = "Beta", LowerBounds = 13, UpperBounds = 35, ForeColor = Color.Orange };
            }
        }
        
        /// <summary>
        /// Five bands in ascending frequency order, from Delta (0.5 to 4) to Beta (16 to 24), each
        /// one newly created.
        /// </summary>
        public static DataDescription[] StandardBands
        {
            get
            {
                return new DataDescription[] { DataDescription.Delta, DataDescription.Theta, DataDescription.Alpha, DataDescription.Sigma, DataDescription.Beta };
            }
        }

        /// <summary>
        /// Four bands with no Sigma entry: Delta, Theta, Alpha and Beta by the 2013 bounds.
        /// </summary>
        public static DataDescription[] StandardBandsAASM2013
        {
            get
            {
                return new DataDescription[] { DataDescription.DeltaAASM2013, DataDescription.ThetaAASM2013, DataDescription.AlphaAASM2013, DataDescription.BetaAASM2013 };
            }
        }
        

        /// <summary>
        /// Matches by CompareTo only against StandardBands, so AlphaAASM2013 (8 to 13) is not a
        /// standard band: its upper bound is 1 Hz away from Alpha's 12. desc must not be null,
        /// because CompareTo is called on it.
        /// </summary>
        public static bool IsStandardBand(DataDescription desc)
        {
            foreach (DataDescription d in DataDescription.StandardBands)
            {
                if (desc.CompareTo(d) == 0) return true;
            }
            return false;
        }


        #region IComparable<DataDescription> Members

        /// <summary>
        /// Orders first by name, ignoring case under the current culture, then by lower bound, then
        /// by upper bound. Bound differences of 0.001 Hz or less count as equal.
        /// </summary>
        public int CompareTo(DataDescription other)
        {
            // The name comparison runs with other first and this second, so its sign is taken from
            // the other band's name.
            int result = string.Compare(other.Name, Name, StringComparison.CurrentCultureIgnoreCase);
            if (result != 0) return result;

            // Gain some precision in the frequency comparison
            double weight = (other.LowerBounds - this.LowerBounds);
            // Example: this lower 4 and other lower 8 give a weight of 4, so the result is -1 and
            // this band sorts first.
            if (weight > 0.001) return -1;
            if (weight < -0.001) return 1;

            // Example: equal lower bounds, this upper 8 and other upper 12 give a weight of 4, and
            // the result is 1.
            weight = (other.UpperBounds - this.UpperBounds);
            if (weight > 0.001) return 1;
            if (weight < -0.001) return -1;

            return 0;
        }

        #endregion

        /// <summary>
        /// Writes a "Powerbands" root with one "PowerBand" child per band into an in-memory string.
        /// An empty array gives a root with no children.
        /// </summary>
        public static string ToXml(DataDescription[] descriptions)
        {
            XmlWriter writer = null;
            
            StringWriter str = new StringWriter();
            writer = new XmlTextWriter(str);

            try
            {
                writer.WriteStartElement("Powerbands");

                foreach (DataDescription description in descriptions)
                {
                    // Null entries are skipped, so the XML can hold fewer bands than the array.
                    if (description != null)
                        ((IPersistsXML)description).Save(writer);
                }

                writer.WriteEndElement();

                // The text is taken from the StringWriter inside the try, before the finally block
                // closes the writer.
                return str.GetStringBuilder().ToString();
            }
            finally
            {
                if (writer != null)
                    writer.Close();
            }
        }


        /// <summary>
        /// Reads the direct "PowerBand" children of whatever the root element is, and its name is
        /// not checked. Bands are returned in document order.
        /// </summary>
        public static DataDescription[] FromXml(string xml)
        {
            List<DataDescription> descriptions = new List<DataDescription>();

            // A null or empty string gives an empty array, not null.
            if (!string.IsNullOrEmpty(xml))
            {
                try
                {
                    XmlDocument document = new XmlDocument();
                    // With no resolver, external resources referenced by the XML are not fetched
                    // while it loads.
                    document.XmlResolver = null;
                    document.LoadXml(xml);

                    // The "./" path selects only direct children of the root, so PowerBand
                    // elements nested deeper are ignored.
                    XmlNodeList nodes = document.DocumentElement.SelectNodes("./PowerBand");
                    foreach (XmlNode node in nodes)
                    {
                        DataDescription description = new DataDescription();
                        ((IPersistsXML)description).Load(node);
                        descriptions.Add(description);
                    }
                }
                catch { }
            }

            // Any exception is swallowed by the empty catch, so malformed XML gives an empty
            // array. A band whose values fail to parse is dropped, along with all that follow it,
            // while earlier bands are kept.
            return descriptions.ToArray();
        }

        #region IFormattable Members

        /// <summary>
        /// The provider argument is not used; the bounds are formatted with the current culture by
        /// their own ToString().
        /// </summary>
        public string ToString(string format, IFormatProvider formatProvider)
        {
            // Only the exact string "s" selects the name-only form; any other value, including
            // null, is used as a unit suffix.
            if (format == "s")
            {
                // s is a special format that only returns the name
                return _name;
            }
            else
            {
                // Example: Delta with format " Hz" gives "Delta (0.5-4 Hz)" under a culture that
                // uses a dot as its decimal separator.
                return _name + " (" + _lowerBounds.ToString() + "-" + _upperBounds.ToString() + format + ")";
            }
        }

        #endregion
    }


    /// <summary>
    /// Abstract class to be overridden in the addin.
    /// </summary>
    public abstract class DataExchangePlugin : IPlugin
    {
        #region FIELDS

        /// <summary>
        /// Holds the value assigned through Status; the base class never sets it itself.
        /// </summary>
        private PluginStatus _status;

        #endregion

        #region abstract methods and properties

        public abstract string ID { get; }
        public abstract string Name { get; }

        /// <summary>
        /// Licensing calls this with null for both arguments, so an override must cope with null
        /// application and settings while it checks its license.
        /// </summary>
        public abstract IDataExchange CreateExchangeInterface(IApplication application, object settings);
        public abstract System.Windows.Forms.Control CreateExchangeProperties(IApplication application, object settings);
        #endregion

        #region virtual methods
        public override string ToString()
        {
            return this.Name;
        }
        #endregion

        #region IPlugin Members

        public virtual string Description
        {
            get { return string.Empty; }
        }
        public string Supplier
        {
            get { return CommonStrings.Strings.telmeTec; }
        }

        public string SupplierURL
        {
            get { return CommonStrings.Strings.telmeTecURI; }
        }

        /// <summary>
        /// Finds the license state by trying to build an exchange interface and throwing the result
        /// away. Only a LicenseException maps to LicenseIsInvalid; any other exception propagates
        /// to the caller.
        /// </summary>
        public LicensingStatus Licensing
        {
            get
            {
                try
                {
                    this.CreateExchangeInterface(null, null);
                    return LicensingStatus.HasValidLicense;
                }
                catch (System.ComponentModel.LicenseException)
                {
                    return LicensingStatus.LicenseIsInvalid;
                }
            }
        }

        public PluginType Type
        {
            get { return PluginType.DataExchange; }
        }

        public PluginStatus Status
        {
            get { return _status; }
            set { _status = value; }
        }

        /// <summary>
        /// Every data exchange plugin reports 1.0.0, whatever the subclass.
        /// </summary>
        public Version Version
        {
            get { return new Version(1, 0, 0); }
        }

        #endregion

    }

    /// <summary>
    /// Abstract class intended to be overridden to create DeriveSignal plugins to plug into SignalManager.
    /// </summary>
    public abstract class DerivedSignalPlugin : IDerivedSignalPlugin
    {
        #region FIELDS

        /// <summary>
        /// Holds the value assigned through Status; the base class never sets it itself.
        /// </summary>
        private PluginStatus _status;

        #endregion

        #region IPlugin abstract methods

        public abstract string Category { get; }
        public abstract string ID { get; }
        public abstract string Name { get; }

        public virtual string Description
        {
            get { return string.Empty; }
        }

        #endregion

        public abstract DeriveType DerivedType { get; }

        public override string ToString()
        {
            return this.Name;
        }


        #region IPlugin Members

        public LicensingStatus Licensing
        {
            // Derived signal plugins never go through a license check; this is constant.
            get { return LicensingStatus.NoneRequired; }
        }


        public string Supplier
        {
            get { return CommonStrings.Strings.telmeTec; }
        }

        public string SupplierURL
        {
            get { return CommonStrings.Strings.telmeTecURI; }
        }

        public PluginStatus Status
        {
            get { return _status; }
            set { _status = value; }
        }

        #endregion

        #region IDerivedSignalPlugin Members



        /// <summary>
        /// Each read calls CreateSignal for a new signal and returns that signal's property bag.
        /// The cast requires CreateSignal to return an IDerivedSignal; otherwise an
        /// InvalidCastException is thrown.
        /// </summary>
        public PropertyBag Properties
        {
            get 
            {
                // create a signal object for it self. This is for special propupose.
                IDerivedSignal n = (IDerivedSignal)this.CreateSignal();
                return n.Properties;
            }
        }
        /// <summary>
        /// A null result means the signal offers no editor; subclasses with editable properties
        /// override this to return one.
        /// </summary>
        public virtual System.Windows.Forms.Control CreateEditControl(IWorkspace workspace)
        {
            // overrid ethis if the signal has editable properties
            return null;
        }

        public virtual bool HasAdvancedProperties
        {
            get { return false; }
        }

        public virtual bool IsAutomatic
        {
            get { return false; }
        }

        #endregion

        #region IPlugin Members

        public PluginType Type
        {
            get { return PluginType.DerivedSignal; }
        }

        public abstract Version Version { get; }

        #endregion

        #region IDerivedSignalPlugin Members


        public abstract ISignal CreateSignal();


        #endregion
    }

    /// <summary>
    /// DeviceEventArgs is for passnig a IDevice class on an event. 
    /// </summary>
    public class DeviceEventArgs : EventArgs
    {
        #region FIELDS

        IDevice _device;
        /// <summary>
        /// Starts as false; a handler sets it to true to ask the code that raised the event to
        /// cancel.
        /// </summary>
        bool _cancel;

        #endregion

        #region CONSTRUCTOR / DESTRUCTOR

        /// <summary>
        /// DeviceEventArgs is for passnig a IDevice class on an event. 
        /// </summary>
        /// <param name="device">specifies the device.</param>
        public DeviceEventArgs(IDevice device)
        {
            // The device is fixed at construction; Device has no setter.
            _device = device;
        }
        #endregion

        /// <summary>
        /// Gets or sets Cancel
        /// </summary>
        public bool Cancel
        {
            get { return _cancel; }
            set { this._cancel = value; }
        }

        /// <summary>
        /// Gets  device
        /// </summary>
        public IDevice Device
        {
            get { return _device; }
        } 
    }
}
