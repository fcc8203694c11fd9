/*
 * Holds the settings of one patient field (label, category, tab, type, size, choices, default
 * value and unit) and copies them to and from a database Record. A single static DbSchema, built
 * when the type is first used, lists the stored columns. WriteTo and ReadFrom map each property to
 * its column through the same Names keys, storing Type and FieldSize as enum names. IsLocal is not
 * among the columns, so it is never written or read.
 */
using System;
using BraneRix.ComponentModel;

namespace BraneRix.DataEngine
{
    public class PatientFieldTemplate: IDbSerializable, IPatientFieldTemplate
    {
        private string _fieldDescription;
        private FieldSize _fieldSize;
        private PatientFieldType _fieldType;
        private string _fieldLabel;
        private string _fieldCategory;
        private string _fieldTabGroup;
        private string _unitLabel;
        private string _choices;
        private string _defaultValue;
        private string _propertyID;
        private bool _isSystem;
        private bool _isLocal;

        /// <summary>
        /// Built once by _initializeDBSchema; DBSchema and GetSchema both return this same
        /// instance.
        /// </summary>
        public static DbSchema _schema = _initializeDBSchema();
        #region Constructors

        /// <summary>
        /// New templates start as Large and local. ReadFrom later resets FieldSize but leaves
        /// IsLocal as it is.
        /// </summary>
        public PatientFieldTemplate()
        {
            FieldSize = FieldSize.Large;
			IsLocal = true;
        }

        #endregion

        #region Properties

        public string Description
        {
            get { return _fieldDescription; }
            set { _fieldDescription = value; }
        }

        public FieldSize FieldSize
        {
            get { return _fieldSize; }
            set { _fieldSize = value; }
        }

        public PatientFieldType Type
        {
            get { return _fieldType; }
            set { _fieldType = value; }
        }

        public string Label
        {
            get
            {
                return _fieldLabel;
            }
            set
            {
                _fieldLabel = value;
            }
        }

        public string Category
        {
            get
            {
                return _fieldCategory;
            }
            set
            {
                _fieldCategory = value;
            }
        }

        public string TabGroupLabel
        {
            get
            {
                return _fieldTabGroup;
            }
            set
            {
                _fieldTabGroup = value;
            }
        }

        public string UnitLabel
        {
            get
            {
                return _unitLabel;
            }
            set
            {
                _unitLabel = value;
            }
        }

        public string Choices
        {
            get
            {
                return _choices;
            }
            set
            {
                _choices = value;
            }
        }

        public string DefaultValue
        {
            get
            {
                return _defaultValue;
            }
            set
            {
                _defaultValue = value;
            }
        }

        public string PropertyID
        {
            get
            {
                return _propertyID;
            }
            set
            {
                _propertyID = value;
            }
        }

        public bool IsSystem
        {
            get { return _isSystem; }
            set { _isSystem = value; }
        }

		public bool IsLocal
		{
			get
			{
				return _isLocal;
			}
			set
			{
				_isLocal = value;
			}
		}

        #endregion

        #region Serialization methods
        public static DbSchema DBSchema
        {
            get
            {
                return _schema;
            }
        }

        /// <summary>
        /// Creates the table named by Names.Pn_PatientFieldTemplate, with Names.Pn_Template as the
        /// second argument. Every column that WriteTo and ReadFrom use must be added here.
        /// </summary>
        private static DbSchema _initializeDBSchema()
        {
            DbSchema schema = new DbSchema(Names.Pn_PatientFieldTemplate, Names.Pn_Template);

            schema.AddField(Names.Pn_Description, FieldType.String);
            schema.AddField(Names.Pn_Category, FieldType.String);
            schema.AddField(Names.Pn_Tab, FieldType.String);
            schema.AddField(Names.Pn_Type, FieldType.String);
            schema.AddField(Names.Pn_Label, FieldType.String);
            schema.AddField(Names.Pn_Choices, FieldType.String);
            // The property-id column is the only one added with the extra true argument.
            schema.AddField(Names.PatientPropertyIDs.Pn_PropertyID, FieldType.String, true);
            schema.AddField(Names.Pn_IsSystem, FieldType.Boolean);
            schema.AddField(Names.Pn_DefaultValue, FieldType.String);
            schema.AddField(Names.Pn_FieldSize, FieldType.String);
            schema.AddField(Names.Pn_UnitLabel, FieldType.String);

            return schema;
        }

        public DbSchema GetSchema()
        {
            return _schema;
        }

        public void WriteTo(Record record)
        {
            record[Names.Pn_Description] = Description;
            record[Names.Pn_Tab] = TabGroupLabel;
            record[Names.Pn_Category] = Category;
            record[Names.Pn_Choices] = Choices;
            // Enums are stored by name, for example PatientFieldType.String becomes "String", so
            // that ReadFrom can parse them back.
            record[Names.Pn_Type] = Type.ToString();
            record[Names.Pn_Label] = Label;
            // PropertyID must be set before writing, because calling ToString on a null string
            // throws.
            record[Names.PatientPropertyIDs.Pn_PropertyID] = PropertyID.ToString();
            record[Names.Pn_DefaultValue] = DefaultValue;
            record[Names.Pn_IsSystem] = IsSystem;
            record[Names.Pn_FieldSize] = FieldSize.ToString();
            record[Names.Pn_UnitLabel] = UnitLabel;
        }

        /// <summary>
        /// String columns are cast directly, so a stored null becomes a null property.
        /// </summary>
        public void ReadFrom(Record record)
        {
            Description = (string)record[Names.Pn_Description];
            Category = (string)record[Names.Pn_Category];
            Choices = (string)record[Names.Pn_Choices];
            DefaultValue = (string)record[Names.Pn_DefaultValue];
            TabGroupLabel = (string)record[Names.Pn_Tab];
            UnitLabel = (string)record[Names.Pn_UnitLabel];
            // Large is set first so that it remains when the stored size is missing or not a valid
            // name. Enum.Parse throws in those cases, and the empty catch keeps the default.
            FieldSize = FieldSize.Large;

            try
            {
                FieldSize = (FieldSize)Enum.Parse(typeof(FieldSize),(string)record[Names.Pn_FieldSize]);
            }
            catch { }

            // Type falls back to String in the same way when the stored name cannot be parsed.
            PatientFieldType type = PatientFieldType.String;
            try
            {
                type = (PatientFieldType)Enum.Parse(typeof(PatientFieldType), (string)record[Names.Pn_Type]);
            }
            catch { }

            Type = type;
            Label = (string)record[Names.Pn_Label];
            PropertyID = (string)record[Names.PatientPropertyIDs.Pn_PropertyID];
            // This cast is not guarded like the enum columns, so a value that is not a bool throws
            // out of ReadFrom after all the other properties have been set.
            IsSystem = (bool)record[Names.Pn_IsSystem];
        }

        #endregion
    }
}
