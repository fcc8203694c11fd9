/*
 * Holds the settings for the VLink interface: a handful of scalar options plus lists of fields,
 * parameters, columns, field mappings and report paths. Load reads every persisted value from a
 * SettingsProperties store, using a default for any key that is missing, and Save writes them back
 * under the same keys. List values are stored as small XML fragments built by ArrayToXML and
 * MappingsToXml and read back by ArrayFromXML and MappingsFromXML. ExportTo and ImportFrom move
 * the same data through a standalone vlink_configuration XML file, together with the custom field
 * templates that the mappings point to.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using BraneRix.DataEngine;

namespace BraneRix.VLINKInterface
{
    #region VLinkSettings

    /// <summary>
    /// Mutable settings object; the list-returning properties hand out array copies, so editing a
    /// returned array does not change the settings.
    /// </summary>
    internal class VLinkSettings
    {
		#region Constants and Types

        /// <summary>
        /// Saved by member name through ToString and read back with Enum.Parse, so renaming a
        /// member makes stored values fail to parse, and Load then falls back to dBase_Connection.
        /// </summary>
        internal enum ConnectionType
        {
            dBase_Connection,
            ODBC_Connection
        }
        #endregion

        #region Fields
        /// <summary>
        /// The Add methods keep these lists free of duplicates using the default case-sensitive
        /// string equality, but Load and ImportFrom append with AddRange and do no such check.
        /// </summary>
        List<string> _parameters = new List<string>();
        List<string> _fields = new List<string>();
		List<string> _columns = new List<string>();
        /// <summary>
        /// Kept unique by Field, compared case-insensitively with the current culture; see
        /// AddMapping.
        /// </summary>
        List<VLinkMapping> _mappings = new List<VLinkMapping>();
		/// <summary>
		/// Unlike the other lists, this one accepts duplicates, and it is never written by Save or
		/// ExportTo.
		/// </summary>
		List<string> _reportPaths = new List<string>();

        #endregion

        #region Properties

		public int InputDialogHeight { get; set; }
		public int InputDialogWidth { get; set; }
		public string ColumnFilter1 { get; set; }
		public string ColumnFilter2 { get; set; }

        public string DatabaseLocation { get; set; }
        public string DatabaseName { get; set; }
        public string OutputFolder { get; set; }

        public string ParametersFileName { get; set; }
        public string ReportsFileName { get; set; }
        public string ReportLocation { get; set; }
		public bool StrictDataExchange { get; set; }
		public bool CheckAtStartup { get; set; }
		public bool PublishWhenClosing { get; set; }

        public ConnectionType Connection { get; set; }

        public string[] Fields
        {
            get
            {
                return _fields.ToArray();
            }
        }
        public VLinkMapping[] Mappings
        {
            get
            {
                return _mappings.ToArray();
            }
        }
        public string[] Parameters
        {
            get
            {
                return _parameters.ToArray();
            }
        }

		public string[] Columns
		{
			get
			{
				return _columns.ToArray();
			}
		}
        #endregion

        #region Parameters

        /// <summary>
        /// Exact, case-sensitive match, so "Age" and "age" are both kept as separate parameters.
        /// </summary>
        public void AddParameter(string parameter)
        {
            if (!_parameters.Contains(parameter))
            {
                _parameters.Add(parameter);
            }
        }
		public bool HasParameter(string parameter)
		{
			return _parameters.Contains(parameter);
		}
        
		/// <summary>
		/// Remove deletes only the first match, which is enough while AddParameter keeps entries
		/// unique.
		/// </summary>
		public void RemoveParameter(string parameter)
        {
            if (_parameters.Contains(parameter))
            {
                _parameters.Remove(parameter);
            }
        }

        public void ClearParameters()
        {
            _parameters.Clear();
        }

		public void AddColumn(string column)
		{
			if (!_columns.Contains(column))
			{
				_columns.Add(column);
			}
		}
		public void RemoveColumn(string column)
		{
			if (_columns.Contains(column))
			{
				_columns.Remove(column);
			}
		}

		public void ClearColumns()
		{
			_columns.Clear();
		}

		#endregion

        #region Fields

        public void AddField(string fieldName)
        {
            if (!_fields.Contains(fieldName))
            {
                _fields.Add(fieldName);
            }
        }

        public void RemoveField(string fieldName)
        {
            if (_fields.Contains(fieldName))
            {
                _fields.Remove(fieldName);
            }
        }

        public void ClearFields()
        {
            _fields.Clear();
        }
        #endregion

        #region Mappings

        /// <summary>
        /// Replaces any mapping with the same Field, ignoring case, and appends the new one at the
        /// end, so order changes: with [A-&gt;x, B-&gt;y], AddMapping(a-&gt;z) leaves [B-&gt;y,
        /// a-&gt;z].
        /// </summary>
        public void AddMapping(VLinkMapping mapping)
        {
            RemoveMapping(mapping);
            _mappings.Add(mapping);
        }

        /// <summary>
        /// Matches by Field, not by reference, so any mapping with an equal Field removes the
        /// stored one; a null argument throws when Field is read.
        /// </summary>
        public void RemoveMapping(VLinkMapping mapping)
        {
            VLinkMapping m = FindMapping(mapping.Field);

            if (m != null)
            {
                _mappings.Remove(m);
            }
        }

        public void ClearMappings()
        {
            _mappings.Clear();
        }

        /// <summary>
        /// Returns the first mapping whose Field equals fieldName, ignoring case under the current
        /// culture, or null if none matches.
        /// </summary>
        private VLinkMapping FindMapping(string fieldName)
        {
            return _mappings.Find(delegate(VLinkMapping m)
            {
                return String.Compare(fieldName, m.Field, StringComparison.CurrentCultureIgnoreCase) == 0;
            });
        }

		public void AddReportPath(string path)
		{
			_reportPaths.Add(path);
        }

		public string[] ReportPaths
		{
			get
			{
				return _reportPaths.ToArray(); 
			}
		}
		#endregion

        #region Persist

        /// <summary>
        /// Load sets the same Name, so the two methods read and write the same set of keys.
        /// </summary>
        internal void Save(SettingsProperties properties)
        {
            properties.Name = "ApplicationSettings";

			properties.SetValue("VLink.InputDialogHeight", InputDialogHeight);
			properties.SetValue("VLink.InputDialogWidth", InputDialogWidth);
			properties.SetValue("VLink.ColumnFilter1", ColumnFilter1);
			properties.SetValue("VLink.ColumnFilter2", ColumnFilter2);

            // Stored as the enum member name, which is what Enum.Parse in Load expects.
            properties.SetValue("VLink.ConnectionType", Connection.ToString());
            properties.SetValue("VLink.DatabaseFolder", DatabaseLocation);
            properties.SetValue("VLink.DatabaseName", DatabaseName);
            // This key has no "VLink." prefix; Load, ExportTo and ImportFrom use the same bare
            // key, so all four must change together.
            properties.SetValue("StrictDataExchange", StrictDataExchange);
			properties.SetValue("VLink.CheckAtStartup", CheckAtStartup);
			properties.SetValue("VLink.PublishWhenClosing", PublishWhenClosing);
			properties.SetValue("VLink.OutputFolder", OutputFolder);
            // Fields ["A","B"] are stored as "<fields><field>A</field><field>B</field></fields>".
            properties.SetValue("VLink.Fields", ArrayToXML(Fields, "fields", "field"));
            properties.SetValue("VLink.Parameters", ArrayToXML(Parameters, "parameters", "parameter"));
			properties.SetValue("VLink.Columns", ArrayToXML(Columns, "columns", "column"));
            properties.SetValue("VLink.Mappings", MappingsToXml(Mappings));

			properties.SetValue("VLink.ReportsFileName", ReportsFileName);
            properties.SetValue("VLink.ParametersFileName", ParametersFileName);
            properties.SetValue("VLink.ReportLocation", ReportLocation);
		}
        /// <summary>
        /// Lists are appended to, not cleared, so calling Load twice on one instance duplicates
        /// every field, parameter, column and mapping.
        /// </summary>
        internal void Load(SettingsProperties properties)
        {
            properties.Name = "ApplicationSettings";

            try
            {
                // Enum.Parse is case-sensitive here and throws on an unknown or empty name; the
                // catch below turns any such failure into the dBase default.
                Connection = (ConnectionType)Enum.Parse(typeof(ConnectionType), properties.GetStringValue("VLink.ConnectionType", ConnectionType.dBase_Connection.ToString()));
            }
            catch
            {
                Connection = ConnectionType.dBase_Connection;
            }
            
			InputDialogHeight = properties.GetIntValue("VLink.InputDialogHeight", 541);
			InputDialogWidth = properties.GetIntValue("VLink.InputDialogWidth", 790);
			ColumnFilter1 = properties.GetStringValue("VLink.ColumnFilter1", String.Empty);	
			ColumnFilter2 = properties.GetStringValue("VLink.ColumnFilter2", String.Empty);

            DatabaseLocation = properties.GetStringValue("VLink.DatabaseFolder", String.Empty);
            DatabaseName = properties.GetStringValue("VLink.DatabaseName", "T3");
            StrictDataExchange = properties.GetBoolValue("StrictDataExchange", true);
			CheckAtStartup = properties.GetBoolValue("VLink.CheckAtStartup", true);
			PublishWhenClosing = properties.GetBoolValue("VLink.PublishWhenClosing", true);
			OutputFolder = properties.GetStringValue("VLink.OutputFolder", String.Empty);
			// A missing key yields an empty string, which fails to parse in ArrayFromXML and so
			// adds nothing.
			_fields.AddRange(ArrayFromXML(properties.GetStringValue("VLink.Fields", String.Empty), "field"));
			_parameters.AddRange(ArrayFromXML(properties.GetStringValue("VLink.Parameters", String.Empty), "parameter"));
			_columns.AddRange(ArrayFromXML(properties.GetStringValue("VLink.Columns", String.Empty), "column"));
			_mappings.AddRange(MappingsFromXML(properties.GetStringValue("VLink.Mappings", String.Empty)));

			ReportsFileName = properties.GetStringValue("VLink.ReportsFileName", "[StudyNumber]_[ReportTitle]");
			ParametersFileName = properties.GetStringValue("VLink.ParametersFileName", "[StudyNumber]_Parameters");
            ReportLocation = properties.GetStringValue("VLink.ReportLocation", String.Empty);
        }
        /// <summary>
        /// No WriteStartDocument call, so the output has no XML declaration and can be embedded
        /// with WriteRaw. The writer escapes element text. Close flushes into the StringWriter;
        /// reading sw before that could return incomplete XML.
        /// </summary>
        static string ArrayToXML(string[] array, String baseTag, String valueTag)
        {
            StringWriter sw = new StringWriter();

            XmlTextWriter xml = new XmlTextWriter(sw);
            xml.WriteStartElement(baseTag);
            foreach (string str in array)
            {
                xml.WriteElementString(valueTag, str);
            }
            xml.WriteEndElement();
            xml.Close();

            return sw.ToString();
        }

        /// <summary>
        /// ".//" + valueTag matches elements of that name at any depth below the root, but not the
        /// root itself. Any failure, such as an empty or malformed string, is swallowed and gives
        /// an empty array, so a corrupt stored value silently becomes an empty list.
        /// </summary>
        static string[] ArrayFromXML(String xml, String valueTag)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(xml);
                XmlNodeList nodes = doc.DocumentElement.SelectNodes(".//" + valueTag);

                List<string> list = new List<string>(nodes.Count);

                foreach (XmlNode node in nodes)
                {
                    list.Add(node.InnerText);
                }

                return list.ToArray();
            }
            catch
            { }

            return new string[0];
        }
        /// <summary>
        /// WriteRaw inserts each mapping's ToXML text unescaped, so whether the result is
        /// well-formed depends entirely on that output.
        /// </summary>
        static string MappingsToXml(VLinkMapping[] mappings)
        {
            StringWriter sw = new StringWriter();

            XmlTextWriter xml = new XmlTextWriter(sw);

            xml.WriteStartElement("mappings");

            foreach (VLinkMapping mapping in mappings)
            {
                xml.WriteRaw(mapping.ToXML());
            }

            xml.WriteEndElement();

            xml.Close();

            return sw.ToString();
        }

        /// <summary>
        /// Entries for which FromXml returns null are skipped, but an exception anywhere discards
        /// the whole list and returns an empty array.
        /// </summary>
        static VLinkMapping[] MappingsFromXML(String xml)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(xml);

                XmlNodeList nodes = doc.DocumentElement.SelectNodes(".//mapping");

                List<VLinkMapping> list = new List<VLinkMapping>(nodes.Count);

                foreach (XmlNode node in nodes)
                {
                    VLinkMapping mapping = VLinkMapping.FromXml(node);

                    if (mapping != null)
                    {
                        list.Add(mapping);
                    }
                }

                return list.ToArray();
            }
            catch
            { }

            return new VLinkMapping[0];
        }

        #endregion

        #region Import/Export

        /// <summary>
        /// Writes a UTF-8 file with a declaration and a vlink_configuration root holding fields,
        /// parameters, mappings, a property bag of options and the custom field templates. Columns,
        /// connection type, dialog size, column filters and report paths are not part of the
        /// export.
        /// </summary>
        internal void ExportTo(String filename, ICustomPatientFields fields)
        {
            XmlWriter xml = new XmlTextWriter(filename, Encoding.UTF8);
            xml.WriteStartDocument();

            xml.WriteStartElement("vlink_configuration");

            xml.WriteRaw(ArrayToXML(Fields, "fields", "field"));
            xml.WriteRaw(ArrayToXML(Parameters, "parameters", "parameter"));
            xml.WriteRaw(MappingsToXml(Mappings));

            PropertyBag bag = new PropertyBag();

            bag["VLink.DatabaseFolder"] = DatabaseLocation;
            bag["VLink.DatabaseName"] = DatabaseName;
            bag["VLink.OutputFolder"] = OutputFolder;
            bag["StrictDataExchange"] = StrictDataExchange;
            bag["VLink.CheckAtStartup"] = CheckAtStartup;
            bag["VLink.PublishWhenClosing"] = PublishWhenClosing;
            bag["VLink.ParametersFileName"] = ParametersFileName;
            bag["VLink.ReportsFileName"] = ReportsFileName;
            bag["VLink.ReportLocation"] = ReportLocation;

            // ImportFrom later reads the options back from a child element named Properties.
            xml.WriteRaw(bag.ToXml());

            
            // Only templates named by some mapping's MapsTo and found by fields.FindTemplate are
            // written; mappings without a matching template add nothing.
            MemoryCustomSubjectFields mcsf = new MemoryCustomSubjectFields(String.Empty);
            foreach (VLinkMapping aMapping in _mappings)
            {
                IPatientFieldTemplate aTemp = fields.FindTemplate(aMapping.MapsTo);
                if (aTemp!=null)
                {
                    mcsf.AddFieldTemplate(aTemp);
                }
            }
            mcsf.Save(xml);

            xml.WriteEndElement();
            xml.WriteEndDocument();

            xml.Close();
        }

        /// <summary>
        /// Replaces fields, parameters, mappings and the scalar options with the contents of a file
        /// written by ExportTo, and adds its custom field templates to fields. Columns, connection
        /// type, dialog size and column filters keep their current values.
        /// </summary>
        internal void ImportFrom(String filename, ICustomPatientFields fields)
        {
            XmlDocument doc = new XmlDocument();
            // With no resolver, Load does not fetch external resources such as DTDs or entities
            // referenced by the file.
            doc.XmlResolver = null;
            doc.Load(filename);

            // The check runs before any state is cleared, so a file with the wrong root leaves the
            // current settings untouched.
            if (doc.DocumentElement.Name != "vlink_configuration")
            {
                throw new System.Exception();
            }
             
            ClearFields();
            ClearParameters();
            ClearMappings();
            
            DatabaseLocation = String.Empty;
            DatabaseName = String.Empty;
            OutputFolder = String.Empty;
            // These reset values are used wherever the file has no Properties section or lacks a
            // key. CheckAtStartup and PublishWhenClosing reset to false here, while Load defaults
            // them to true.
            StrictDataExchange = true;
            ReportsFileName = "[StudyNumber]_[ReportTitle]";
            ParametersFileName = "[StudyNumber]_Parameters";
            CheckAtStartup = false;
            PublishWhenClosing = false;
            ReportLocation = String.Empty;

            if (doc.DocumentElement["fields"] != null)
            {
                // OuterXml includes the <fields> element itself, so it becomes the root in
                // ArrayFromXML and ".//field" finds its children.
                _fields.AddRange(ArrayFromXML(doc.DocumentElement["fields"].OuterXml, "field"));
            }

            if (doc.DocumentElement["parameters"] != null)
            {
                _parameters.AddRange(ArrayFromXML(doc.DocumentElement["parameters"].OuterXml, "parameter"));
            }

            if (doc.DocumentElement["mappings"] != null)
            {
                _mappings.AddRange(MappingsFromXML(doc.DocumentElement["mappings"].OuterXml));
            }

            if (doc.DocumentElement["Properties"] != null)
            {
                PropertyBag bag = new PropertyBag();
                bag.ReadXml(doc.DocumentElement["Properties"]);

                // A value is applied only when it exists with the expected type; otherwise the
                // reset value from above stays.
                if (bag.ValueExists("VLink.DatabaseFolder", typeof(String)))
                {
                    DatabaseLocation = (String)bag["VLink.DatabaseFolder"];
                }

                if (bag.ValueExists("VLink.DatabaseName", typeof(String)))
                {
                    DatabaseName = (String)bag["VLink.DatabaseName"];
                }

                if (bag.ValueExists("VLink.OutputFolder", typeof(String)))
                {
                    OutputFolder = (String)bag["VLink.OutputFolder"];
                }

                if (bag.ValueExists("StrictDataExchange", typeof(bool)))
                {
                    StrictDataExchange = (bool)bag["StrictDataExchange"];
                }

                if (bag.ValueExists("VLink.CheckAtStartup", typeof(bool)))
                {
                    CheckAtStartup = (bool)bag["VLink.CheckAtStartup"];
                }

                if (bag.ValueExists("VLink.PublishWhenClosing", typeof(bool)))
                {
                    PublishWhenClosing = (bool)bag["VLink.PublishWhenClosing"];
                }

                if (bag.ValueExists("VLink.ParametersFileName", typeof(String)))
                {
                    ParametersFileName = (String)bag["VLink.ParametersFileName"];
                }

                if (bag.ValueExists("VLink.ReportsFileName", typeof(String)))
                {
                    ReportsFileName = (String)bag["VLink.ReportsFileName"];
                }

                if (bag.ValueExists("VLink.ReportLocation", typeof(String)))
                {
                    ReportLocation = (String)bag["VLink.ReportLocation"];
                }
            }
         
            if (doc.DocumentElement["CustomFields"] != null)
            {
                MemoryCustomSubjectFields mcsf = new MemoryCustomSubjectFields(String.Empty);
                mcsf.Load(doc.DocumentElement["CustomFields"].OuterXml);

                // Templates are added to the caller's collection; what happens with templates
                // already present there is up to its AddFieldTemplate.
                foreach (IPatientFieldTemplate aTemp in mcsf.AllFieldTemplates())
                {
                    fields.AddFieldTemplate(aTemp);
                }
            }
        }

        #endregion

        /// <summary>
        /// Forward lookup by source field name, ignoring case; returns null when the field has no
        /// mapping.
        /// </summary>
        internal VLinkMapping MapsTo(string fieldName)
        {
            return FindMapping(fieldName);
        }

        /// <summary>
        /// Reverse lookup by target name; if several mappings share a MapsTo, the first in list
        /// order wins.
        /// </summary>
        internal VLinkMapping MapsFrom(string mappingName)
        {
            return _mappings.Find(delegate(VLinkMapping m)
            {
                return String.Compare(m.MapsTo, mappingName, StringComparison.CurrentCultureIgnoreCase) == 0;
            });
        }

		/// <summary>
		/// Exact, case-sensitive match, unlike the case-insensitive mapping lookups.
		/// </summary>
		internal bool HasColumn(String colums)
		{
			return _columns.Contains(colums);
		}
    }

    #endregion
}
