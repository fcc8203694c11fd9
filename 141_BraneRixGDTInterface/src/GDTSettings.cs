using Lorvitor.ComponentModel;
using BraneRix.DataEngine;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace BraneRix.GDTInterface
{
   /// <summary>
   /// Class to contain GDT configuration settings.
   /// </summary>
   internal class GDTSettings
   {
      /// <summary>
      /// Gets or sets the folder where the GDT client will read GDT files from.
      /// </summary>
      public string InputFolder { get; set; }

      /// <summary>
      /// Gets or sets the folder where the GDT client will write GDT files to.
      /// </summary>
      public string OutputFolder { get; set; }

      /// <summary>
      /// Gets or sets the folder where the GDT client will write GDT files to after having handled them.
      /// </summary>
      public string ArchiveFolder { get; set; }

      /// <summary>
      /// Gets or sets the filename where the GDT client will read GDT files from.
      /// </summary>
      public string InputFilename { get; set; }

      /// <summary>
      /// Gets or sets the filename where the GDT client will write GDT files to.
      /// </summary>
      public string OutputFilename { get; set; }

      /// <summary>
      /// Gets or sets GDT device method.
      /// </summary>
      public string DeviceMethod { get; set; }

      /// <summary>
      /// Gets or sets the GDT ID for this client.
      /// </summary>
      public string LorvitorGDTID { get; set; }

      /// <summary>
      /// Gets or sets the GDT ID of the PMS system.
      /// </summary>
      public string PmsGDTID { get; set; }

      /// <summary>
      /// Gets or sets the version number of GDT to use.
      /// </summary>
      public int GDTVersion { get; set; }

      /// <summary>
      /// Gets or sets the character set to use
      /// </summary>
      public int CharacterSet { get; set; }

      /// <summary>
      /// Gets or sets whether to use strict data exchange
      /// </summary>
      public bool StrictDataExchange { get; set; }

      /// <summary>
      /// Gets or sets whether editing of PatientID is allowed
      /// </summary>
      public bool AllowEditingOfPatientID { get; set; }

      /// <summary>
      /// Gets or sets whether to use GDT-extensions or not
      /// </summary>
      public bool ContinuousExtensions { get; set; }

      /// <summary>
      /// Gets or sets whether to publish GDT file when closing recording
      /// </summary>
      public bool PublishWhenRecordingCloses { get; set; }

      /// <summary>
      /// Gets or sets whether to allow for the end-user to review before publishing
      /// </summary>
      public bool AllowReviewForAllMessages { get; set; }

      /// <summary>
      /// Gets or sets whether to send sender and receiver ID in file
      /// </summary>
      public bool EnableSenderAndReceiverID { get; set; }

      /// <summary>
      /// Gets or sets whether to export technician comments or not
      /// </summary>
      public bool ExportTechnicianComments { get; set; }

      /// <summary>
      /// Gets or sets whether to export interpretation comments or not
      /// </summary>
      public bool ExportInterpretationNotes { get; set; }

      /// <summary>
      /// Gets or sets whether to enable export of parameters
      /// </summary>
      public bool EnableExportParameters { get; set; }

      /// <summary>
      /// Gets or sets whether to match GDT-field only one 
      /// </summary>
      public bool MappingsMadeOnFieldNamesOnly { get; set; }

      /// <summary>
      /// Gets or sets whether to remove the GDT-file after conversion on import
      /// </summary>
      public bool RemoveGDTFileAfterImport { get; set; }

      /// <summary>
      /// Gets or sets which parameters to export to GDT file
      /// </summary>
      public string ExportParameters { get; set; }

      /// <summary>
      /// Gets or sets whether to enable export of tables
      /// </summary>
      public bool EnableExportTables { get; set; }

      /// <summary>
      /// Gets or sets which tables to export to GDT file
      /// </summary>
      public string ExportTables { get; set; }

      /// <summary>
      /// Gets or sets the report content description parameter
      /// </summary>
      public string ReportContentDescription { get; set; }

      /// <summary>
      /// Gets GDT Field mappings.
      /// </summary>
      public GDTFieldMapping[] Mappings
      {
         get
         {
            // A copy is returned, so callers cannot add or remove entries behind AddMapping; the
            // mapping objects themselves are shared.
            return _mappings.ToArray();
         }
      }

      /// <summary>
      /// Adds a mapping to the collection of mappings.
      /// </summary>
      /// <param name="mapping">Mapping to add.</param>
      public void AddMapping(GDTFieldMapping mapping)
      {
         // Replaces any mapping with the same ID so each ID appears at most once. When none
         // exists, found is null and List.Remove(null) returns false without throwing, so the new
         // mapping is simply appended.
         GDTFieldMapping found = FindMapping(mapping.ID);
         _mappings.Remove(found);
         // The replacement goes to the end of the list rather than taking the old position, so the
         // order of Mappings can change after an update.
         _mappings.Add(mapping);
      }

      /// <summary>
      /// Removes a mapping from the collection of mappings.
      /// </summary>
      /// <param name="mapping">Mapping to remove.</param>
      public void RemoveMapping(GDTFieldMapping mapping)
      {
         if (mapping != null)
         {
            _mappings.Remove(mapping);
         }
      }

      /// <summary>
      /// Finds a mapping.
      /// </summary>
      /// <param name="fieldName">Field name to find mapping for.</param>
      /// <returns>First mapping that matches <paramref name="fieldName"/>, or <c>null</c> if no mapping exists for the field.</returns>
      public GDTFieldMapping FindMapping(string fieldName)
      {
         // Matching is case-insensitive under the current culture, and when several mappings share
         // a field name the first one in list order wins.
         return _mappings.Find(m => string.Compare(m.FieldName, fieldName, StringComparison.CurrentCultureIgnoreCase) == 0);
      }

      /// <summary>
      /// Finds a mapping by ID.
      /// </summary>
      /// <param name="id">ID to find mapping for.</param>
      /// <returns>A mapping that have <paramref name="id"/>, or <c>null</c> if no mapping exists for the specified ID.</returns>
      public GDTFieldMapping FindMapping(int id)
      {
         return _mappings.Find(m => m.ID == id);
      }

      /// <summary>
      /// Clears all mappings.
      /// </summary>
      public void ClearMappings()
      {
         _mappings.Clear();
      }

      /// <summary>
      /// Loads settings from component settings.
      /// </summary>
      /// <param name="properties">Component settings to restore config from.</param>
      public void Load(SettingsProperties properties)
      {
         // Default folders sit under the root of drive C and apply only when the stored settings
         // have no value for the key. For example, the default input folder becomes C:\GDT\Input.
         string dir = @"C:\";
         string defInput = Path.Combine(dir, "GDT\\Input");
         string defOutput = Path.Combine(dir, "GDT\\Output");
         string defArchive = Path.Combine(dir, "GDT\\Archive");

         // Load, Save and the settings both read and write the same settings group, so this name
         // must match on both sides or saved values will not be found again.
         properties.Name = "ApplicationSettings";

         InputFolder = properties.GetStringValue("GDT.InputFolder", defInput);
         OutputFolder = properties.GetStringValue("GDT.OutputFolder", defOutput);
         ArchiveFolder = properties.GetStringValue("GDT.ArchiveFolder", defArchive);
         StrictDataExchange = properties.GetBoolValue("StrictDataExchange", true);
         AllowEditingOfPatientID = properties.GetBoolValue("AllowEditingOfPatientID", false);
         ContinuousExtensions = properties.GetBoolValue("GDT.ContinuousExtensions", false);
         PublishWhenRecordingCloses = properties.GetBoolValue("GDT.AutoPublish", true);
         InputFilename = properties.GetStringValue("GDT.InputFileName", "gdt2nox");
         OutputFilename = properties.GetStringValue("GDT.OutputFilename", "lorvitor2gdt");
         GDTVersion = properties.GetIntValue("GDT.Version", 1);
         CharacterSet = properties.GetIntValue("GDT.CharacterSet", 2);
         DeviceMethod = properties.GetStringValue("GDT.DeviceMethod", "APNO01");
         // LorvitorGDTID is always set to this constant on load and never read from stored settings,
         // even though Save and ExportTo write it. ImportFrom can still overwrite it until the
         // next Load.
         LorvitorGDTID = "LORVITOR_T3";
         PmsGDTID = properties.GetStringValue("GDT.PmsGDTID", "");
         AllowReviewForAllMessages = properties.GetBoolValue("GDT.AllowReviewForAllMessages", false);
         EnableSenderAndReceiverID = properties.GetBoolValue("GDT.EnableSenderAndReceiverID", false);
         ExportTechnicianComments = properties.GetBoolValue("GDT.ExportTechnicianComments", true);
         ExportInterpretationNotes = properties.GetBoolValue("GDT.ExportInterpretationNotes", false);
         // The key spelling "RemoveGDTFilesAfterimport" is shared with Save, ImportFrom and
         // ExportTo; renaming it in one place alone would silently fall back to the default.
         RemoveGDTFileAfterImport = properties.GetBoolValue("GDT.RemoveGDTFilesAfterimport", true);
         // Existing mappings are dropped first so that loading twice does not duplicate them.
         _mappings.Clear();
         // An empty or malformed stored string yields no mappings rather than an exception,
         // because MappingsFromXML returns an empty array on any failure.
         _mappings.AddRange(MappingsFromXML(properties.GetStringValue("GDT.FieldMappings", string.Empty)));
         ExportParameters = properties.GetStringValue("GDT.ExportParameters", string.Empty);
         ExportTables = properties.GetStringValue("GDT.ExportTables", string.Empty);
         ReportContentDescription = properties.GetStringValue("GDT.ReportContentDescription", string.Empty);
         EnableExportTables = properties.GetBoolValue("GDT.EnableExportTables", false);
         EnableExportParameters = properties.GetBoolValue("GDT.EnableExportParameters", false);
         MappingsMadeOnFieldNamesOnly = properties.GetBoolValue("GDT.MappingsMadeOnFieldNamesOnly", false);
      }

      /// <summary>
      /// Saves settings to component settings.
      /// </summary>
      /// <param name="properties">Component settings to save config to.</param>
      public void Save(SettingsProperties properties)
      {
         properties.Name = "ApplicationSettings";
         properties.SetValue("GDT.InputFolder", InputFolder);
         properties.SetValue("GDT.OutputFolder", OutputFolder);
         properties.SetValue("GDT.ArchiveFolder", ArchiveFolder);
         properties.SetValue("StrictDataExchange", StrictDataExchange);
         properties.SetValue("AllowEditingOfPatientID", AllowEditingOfPatientID);
         properties.SetValue("GDT.ContinuousExtensions", ContinuousExtensions);
         properties.SetValue("GDT.AutoPublish", PublishWhenRecordingCloses);
         properties.SetValue("GDT.InputFileName", InputFilename);
         properties.SetValue("GDT.OutputFilename", OutputFilename);
         properties.SetValue("GDT.Version", GDTVersion);
         properties.SetValue("GDT.CharacterSet", CharacterSet);
         properties.SetValue("GDT.DeviceMethod", DeviceMethod);
         properties.SetValue("GDT.LorvitorGDTID", LorvitorGDTID);
         properties.SetValue("GDT.PmsGDTID", PmsGDTID);
         properties.SetValue("GDT.AllowReviewForAllMessages", AllowReviewForAllMessages);
         properties.SetValue("GDT.EnableSenderAndReceiverID", EnableSenderAndReceiverID);
         properties.SetValue("GDT.ExportTechnicianComments", ExportTechnicianComments);
         properties.SetValue("GDT.ExportInterpretationNotes", ExportInterpretationNotes);
         properties.SetValue("GDT.EnableExportParameters", EnableExportParameters);
         properties.SetValue("GDT.ExportParameters", ExportParameters);
         properties.SetValue("GDT.EnableExportTables", EnableExportTables);
         properties.SetValue("GDT.ExportTables", ExportTables);
         properties.SetValue("GDT.ReportContentDescription", ReportContentDescription);
         // Mappings are stored as one XML string under a single key and read back by
         // MappingsFromXML in Load.
         properties.SetValue("GDT.FieldMappings", MappingsToXml(_mappings.ToArray()));
         properties.SetValue("GDT.MappingsMadeOnFieldNamesOnly", MappingsMadeOnFieldNamesOnly);
         properties.SetValue("GDT.RemoveGDTFilesAfterimport", RemoveGDTFileAfterImport);
      }

      /// <summary>
      /// Builds a "mappings" element holding each mapping's own XML. WriteRaw inserts that text
      /// unchecked, so the output is only well formed if every ToXML result is.
      /// </summary>
      private static string MappingsToXml(GDTFieldMapping[] mappings)
      {
         StringWriter writer = new StringWriter();
         System.Xml.XmlTextWriter xml = new System.Xml.XmlTextWriter(writer);
         xml.WriteStartElement("mappings");
         foreach (GDTFieldMapping m in mappings) xml.WriteRaw(m.ToXML());
         xml.WriteEndElement();
         xml.Close();
         return writer.ToString();
      }

      private List<GDTFieldMapping> _mappings = new List<GDTFieldMapping>();

      /// <summary>
      /// Any parse error, including empty input, produces an empty array, so a corrupt mappings
      /// string clears all mappings instead of failing the load. Mapping nodes for which FromXML
      /// returns null are skipped.
      /// </summary>
      private static GDTFieldMapping[] MappingsFromXML(string xml)
      {
         try
         {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            // The ".//" search finds "mapping" elements at any depth under the root, not only
            // direct children.
            XmlNodeList list = doc.DocumentElement.SelectNodes(".//" + "mapping");
            var result = new List<GDTFieldMapping>(list.Count);
            foreach (XmlNode node in list)
            {
               GDTFieldMapping mapping = GDTFieldMapping.FromXML(node);
               if (mapping != null) result.Add(mapping);
            }
            return result.ToArray();
         }
         catch
         {
            return new GDTFieldMapping[0];
         }
      }

      /// <summary>
      /// Replaces all mappings with those in the file. Properties overwrite current values only for
      /// keys present in the file, so keys that are absent leave the current values unchanged.
      /// Custom field templates are added to the fields passed in.
      /// </summary>
      internal void ImportFrom(string fileName, ICustomPatientFields fields)
      {
         XmlDocument doc = new XmlDocument();
         // With no resolver set, external entities and DTDs referenced by the file are not fetched
         // while loading.
         doc.XmlResolver = null;
         doc.Load(fileName);

         // A file whose root is not "gdt_configuration" is rejected before anything is changed.
         if (doc.DocumentElement.Name != "gdt_configuration")
            throw new Exception();

         // Mappings are cleared even when the file has no "mappings" element, so importing such a
         // file leaves no mappings at all.
         ClearMappings();
         if (doc.DocumentElement["mappings"] != null)
            _mappings.AddRange(MappingsFromXML(doc.DocumentElement["mappings"].OuterXml));

         if (doc.DocumentElement["Properties"] != null)
         {
            PropertyBag properties = new PropertyBag();
            properties.ReadXml(doc.DocumentElement["Properties"]);

            // Each cast assumes the bag returns the same type that ExportTo stored. A value of
            // another type throws InvalidCastException after earlier settings and the mappings
            // have already been replaced.
            if (properties.ValueExists("GDT.InputFolder"))
               InputFolder = (string)properties["GDT.InputFolder"];
            if (properties.ValueExists("GDT.OutputFolder"))
               OutputFolder = (string)properties["GDT.OutputFolder"];
            if (properties.ValueExists("GDT.ArchiveFolder"))
               ArchiveFolder = (string)properties["GDT.ArchiveFolder"];
            if (properties.ValueExists("StrictDataExchange"))
               StrictDataExchange = (bool)properties["StrictDataExchange"];
            if (properties.ValueExists("AllowEditingOfPatientID"))
               AllowEditingOfPatientID = (bool)properties["AllowEditingOfPatientID"];
            if (properties.ValueExists("GDT.ContinuousExtensions"))
               ContinuousExtensions = (bool)properties["GDT.ContinuousExtensions"];
            if (properties.ValueExists("GDT.AutoPublish"))
               PublishWhenRecordingCloses = (bool)properties["GDT.AutoPublish"];
            if (properties.ValueExists("GDT.InputFileName"))
               InputFilename = (string)properties["GDT.InputFileName"];
            if (properties.ValueExists("GDT.OutputFilename"))
               OutputFilename = (string)properties["GDT.OutputFilename"];
            if (properties.ValueExists("GDT.Version"))
               GDTVersion = (int)properties["GDT.Version"];
            if (properties.ValueExists("GDT.CharacterSet"))
               CharacterSet = (int)properties["GDT.CharacterSet"];
            if (properties.ValueExists("GDT.DeviceMethod"))
               DeviceMethod = (string)properties["GDT.DeviceMethod"];
            if (properties.ValueExists("GDT.LorvitorGDTID"))
               LorvitorGDTID = (string)properties["GDT.LorvitorGDTID"];
            if (properties.ValueExists("GDT.PmsGDTID"))
               PmsGDTID = (string)properties["GDT.PmsGDTID"];
            if (properties.ValueExists("GDT.AllowReviewForAllMessages"))
               AllowReviewForAllMessages = (bool)properties["GDT.AllowReviewForAllMessages"];
            if (properties.ValueExists("GDT.EnableSenderAndReceiverID"))
               EnableSenderAndReceiverID = (bool)properties["GDT.EnableSenderAndReceiverID"];
            if (properties.ValueExists("GDT.ExportTechnicianComments"))
               ExportTechnicianComments = (bool)properties["GDT.ExportTechnicianComments"];
            if (properties.ValueExists("GDT.ExportInterpretationNotes"))
               ExportInterpretationNotes = (bool)properties["GDT.ExportInterpretationNotes"];
            if (properties.ValueExists("GDT.ExportParameters"))
               ExportParameters = (string)properties["GDT.ExportParameters"];
            if (properties.ValueExists("GDT.ExportTables"))
               ExportTables = (string)properties["GDT.ExportTables"];
            if (properties.ValueExists("GDT.ReportContentDescription"))
               ReportContentDescription = (string)properties["GDT.ReportContentDescription"];
            if (properties.ValueExists("GDT.EnableExportTables"))
               EnableExportTables = (bool)properties["GDT.EnableExportTables"];
            if (properties.ValueExists("GDT.EnableExportParameters"))
               EnableExportParameters = (bool)properties["GDT.EnableExportParameters"];
            if (properties.ValueExists("GDT.MappingsMadeOnFieldNamesOnly"))
               MappingsMadeOnFieldNamesOnly = (bool)properties["GDT.MappingsMadeOnFieldNamesOnly"];
            if (properties.ValueExists("GDT.RemoveGDTFilesAfterimport"))
               RemoveGDTFileAfterImport = (bool)properties["GDT.RemoveGDTFilesAfterimport"];
         }

         if (doc.DocumentElement["CustomFields"] != null)
         {
            MemoryCustomSubjectFields templates = new MemoryCustomSubjectFields(string.Empty);
            templates.Load(doc.DocumentElement["CustomFields"].OuterXml);
            // Templates are added through AddFieldTemplate; what happens to a template that
            // already exists in the fields is decided by that implementation.
            foreach (IPatientFieldTemplate template in templates.AllFieldTemplates())
               fields.AddFieldTemplate(template);
         }
      }

      /// <summary>
      /// Writes a "gdt_configuration" document with the mappings, the property bag, and the custom
      /// field templates referenced by the mappings, in the layout that ImportFrom reads.
      /// </summary>
      internal void ExportTo(string fileName, ICustomPatientFields fields)
      {
         XmlWriter xml = new XmlTextWriter(fileName, System.Text.Encoding.UTF8);
         xml.WriteStartDocument();
         xml.WriteStartElement("gdt_configuration");
         // The mappings XML is written raw as the first child, so ImportFrom finds it through
         // DocumentElement["mappings"].
         xml.WriteRaw(MappingsToXml(Mappings));

         PropertyBag properties = new PropertyBag();
         properties["GDT.InputFolder"] = InputFolder;
         properties["GDT.OutputFolder"] = OutputFolder;
         properties["GDT.ArchiveFolder"] = ArchiveFolder;
         properties["StrictDataExchange"] = StrictDataExchange;
         properties["AllowEditingOfPatientID"] = AllowEditingOfPatientID;
         properties["GDT.ContinuousExtensions"] = ContinuousExtensions;
         properties["GDT.AutoPublish"] = PublishWhenRecordingCloses;
         properties["GDT.InputFileName"] = InputFilename;
         properties["GDT.OutputFilename"] = OutputFilename;
         properties["GDT.Version"] = GDTVersion;
         properties["GDT.CharacterSet"] = CharacterSet;
         properties["GDT.DeviceMethod"] = DeviceMethod;
         properties["GDT.LorvitorGDTID"] = LorvitorGDTID;
         properties["GDT.PmsGDTID"] = PmsGDTID;
         properties["GDT.AllowReviewForAllMessages"] = AllowReviewForAllMessages;
         properties["GDT.EnableSenderAndReceiverID"] = EnableSenderAndReceiverID;
         properties["GDT.ExportTechnicianComments"] = ExportTechnicianComments;
         properties["GDT.ExportInterpretationNotes"] = ExportInterpretationNotes;
         properties["GDT.EnableExportParameters"] = EnableExportParameters;
         properties["GDT.ExportParameters"] = ExportParameters;
         properties["GDT.EnableExportTables"] = EnableExportTables;
         properties["GDT.ExportTables"] = ExportTables;
         properties["GDT.ReportContentDescription"] = ReportContentDescription;
         properties["GDT.MappingsMadeOnFieldNamesOnly"] = MappingsMadeOnFieldNamesOnly;
         properties["GDT.RemoveGDTFilesAfterimport"] = RemoveGDTFileAfterImport;

         xml.WriteRaw(properties.ToXml());

         MemoryCustomSubjectFields templates = new MemoryCustomSubjectFields(string.Empty);
         // Only templates that some mapping targets are exported. A mapping whose MapsTo has no
         // template is left out without warning.
         foreach (GDTFieldMapping m in _mappings)
         { 
            IPatientFieldTemplate t = fields.FindTemplate(m.MapsTo);
            if (t != null) templates.AddFieldTemplate(t);
         }
         templates.Save(xml);
         xml.WriteEndElement();
         xml.WriteEndDocument();
         xml.Close();
      }
   }
}
