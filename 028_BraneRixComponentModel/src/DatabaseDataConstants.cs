/*
 * Names shared by the data layer: the command-set keys that Data registers, plus column and table
 * names for entity type, markers, a timestamp and settings records. They are static readonly
 * fields rather than const, so other assemblies read the current values at run time instead of
 * copying them at compile time.
 */
using System;

namespace BraneRix.ComponentModel
{
    /// <include path='Docs/DatabaseDataConstants.xmldoc' file='Type[@name="DatabaseDataConstants"]/*'/>
    public class DatabaseDataConstants
    {
        /// <include path='Docs/DatabaseDataConstants.xmldoc' file='Field[@name="EntityTypeSchemaFieldName"]/*'/>
        public readonly static string EntityTypeFieldName = "EntityType";

        /// <include path='Docs/DatabaseDataConstants.xmldoc' file='Field[@name="OleDbCommandSetTypeName"]/*'/>
        public readonly static string OleDbCommandSet = "OleDbCommandSet";

        /// <include path='Docs/DatabaseDataConstants.xmldoc' file='Field[@name="SqlCommandSetTypeName"]/*'/>
        public readonly static string SqlCommandSet = "SqlCommandSet";

        /// <include path='Docs/DatabaseDataConstants.xmldoc' file='Field[@name="ThisIdField"]/*'/>
        public readonly static string ThisIdField = "_THIS_ID_";
		/// <summary>
		/// Unlike the other fields here, this name is lower case and matches its value exactly.
		/// </summary>
		public readonly static string tstamp = "tstamp";

		/// <include path='Docs/DatabaseDataConstants.xmldoc' file='Field[@name="MarkerDefinition"]/*'/>
		public readonly static string MarkerDefinition = "DefinitionString";

		/// <include path='Docs/DatabaseDataConstants.xmldoc' file='Field[@name="MarkerValue"]/*'/>
		public readonly static string MarkerValue = "MarkerValue";

		/// <include path='Docs/DatabaseDataConstants.xmldoc' file='Field[@name="MarkerMask"]/*'/>
		public readonly static string MarkerMask = "MarkerMask";

		/// <include path='Docs/DatabaseDataConstants.xmldoc' file='Field[@name="MarkerColor"]/*'/>
		public readonly static string MarkerColor = "MarkerColor";

		/// <include path='Docs/DatabaseDataConstants.xmldoc' file='Field[@name="SettingsSchemaTableName"]/*'/>
		public readonly static string SettingsSchemaTableName = "DBSetting";

		/// <include path='Docs/DatabaseDataConstants.xmldoc' file='Field[@name="SettingsSchemaValueField"]/*'/>
		public readonly static string SettingsSchemaValueField = "Value";

		/// <include path='Docs/DatabaseDataConstants.xmldoc' file='Field[@name="SettingsSchemaNameField"]/*'/>
		public readonly static string SettingsSchemaNameField = "Name";

    }
}
