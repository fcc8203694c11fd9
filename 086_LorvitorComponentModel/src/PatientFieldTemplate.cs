/*
 * Describes a patient field definition and persists it through one shared static schema. WriteTo
 * and ReadFrom map the template to a Record. Type and FieldSize are stored as enum names and read
 * back with fallbacks to Text and Large. Id, IsLocal and IsDeleted are never written to or read
 * from the record, so they live only in memory. Clone copies every property except IsDeleted,
 * which it resets to false.
 */
using System;

namespace Lorvitor.ComponentModel
{
    public class PatientFieldTemplate : IDbSerializable, IPatientFieldTemplate, ICloneable
    {
		/// <summary>
		/// Created once when the type is initialized. GetSchema and DBSchema both return this same
		/// instance, and because the field is public and not readonly, reassigning it changes the
		/// schema for every caller.
		/// </summary>
		public static DbSchema _schema = CreateSchema();

        /// <summary>
        /// New templates start with the large field size and marked as local.
        /// </summary>
        public PatientFieldTemplate()
        {
            FieldSize = FieldSize.Large;
            IsLocal = true;
        }

		/// <summary>
		/// Backs Clone. The copy is shallow, but strings are immutable, so sharing them does not
		/// link the two objects.
		/// </summary>
		private PatientFieldTemplate(IPatientFieldTemplate template)
		{
			Id = template.Id;
			Label = template.Label;
			Description = template.Description;
			TabGroupLabel = template.TabGroupLabel;
			Category = template.Category;
			Choices = template.Choices;
			Type = template.Type;
			PropertyID = template.PropertyID;
			DefaultValue = template.DefaultValue;
			IsSystem = template.IsSystem;
            IsLocal = template.IsLocal;
			FieldSize = template.FieldSize;
            UnitLabel = template.UnitLabel;
			IsDeleted = false;
		}

        public int Id { get; set; }

        public string Description { get; set; }

        public FieldSize FieldSize { get; set; }

        public PatientFieldType Type { get; set; }

        public string Label { get; set; }

        public string Category { get; set; }

        public string TabGroupLabel { get; set; }

        public string UnitLabel { get; set; }

        public string Choices { get; set; }

        public string DefaultValue { get; set; }

        public string PropertyID { get; set; }

        public bool IsSystem { get; set; }

        public bool IsLocal { get; set; }

        public bool IsDeleted { get; set; }

        public static DbSchema DBSchema
        {
            get { return _schema; }
        }

        static private DbSchema CreateSchema()
		{
			// Column names match the property names except TabGroupLabel, which is stored as
			// TabGroup. PropertyID is the only field added with a third argument, true.
			DbSchema schema = new DbSchema("DB", "fieldtemplate");

            schema.AddField("Description", FieldType.Text);
            schema.AddField("Category", FieldType.Text);
            schema.AddField("TabGroup", FieldType.Text);
            schema.AddField("Type", FieldType.Text);
            schema.AddField("Label", FieldType.Text);
            schema.AddField("Choices", FieldType.Text);
            schema.AddField("PropertyID", FieldType.Text, true);
            schema.AddField("IsSystem", FieldType.Bool);
            schema.AddField("DefaultValue", FieldType.Text);
            schema.AddField("FieldSize", FieldType.Text);
            schema.AddField("UnitLabel", FieldType.Text);

            return schema;
        }

        public DbSchema GetSchema()
        {
            return _schema;
        }

        /// <summary>
        /// Enums are stored by name. Renaming an enum member therefore makes rows already stored
        /// fall back to the defaults when read. IsSystem is stored as a bool.
        /// </summary>
        public void WriteTo(Record record)
		{
            record["Description"] = Description;
			record["TabGroup"] = TabGroupLabel;
            record["Category"] = Category;
			record["Choices"] = Choices;
			record["Type"] = Type.ToString();
            record["Label"] = Label;           
            record["PropertyID"] = PropertyID;
            record["DefaultValue"] = DefaultValue;
            record["IsSystem"] = IsSystem;
            record["FieldSize"] = FieldSize.ToString();
            record["UnitLabel"] = UnitLabel;
		}

        public void ReadFrom(Record record)
		{
            Description = (string)record["Description"];
            Category = (string)record["Category"];
			Choices = (string)record["Choices"];
			DefaultValue = (string)record["DefaultValue"];
			TabGroupLabel = (string)record["TabGroup"];
            UnitLabel = (string)record["UnitLabel"];

            // Set first, so a missing or unparsable stored size leaves Large.
            FieldSize = FieldSize.Large;

			try
			{
                // A null value throws ArgumentNullException and an unknown name throws
                // ArgumentException, and both are swallowed below. Enum.Parse also accepts numeric
                // text, so a number that matches no member still parses without error.
                FieldSize = (FieldSize) Enum.Parse(typeof(FieldSize), (string) record["FieldSize"]);
			}
			catch
			{
				// keep the default
			}

            // Same fallback pattern: Text unless the stored name parses.
            PatientFieldType type = PatientFieldType.Text;

			try
			{
                type = (PatientFieldType) Enum.Parse(typeof (PatientFieldType), (string) record["Type"]);
			}
			catch
			{
				// keep the default
			}
            Type = type;
			
			Label = (string)record["Label"];
			PropertyID = (string)record["PropertyID"];
			// Outside any try block. The unboxing cast needs a boxed long, so 1 gives true and 0
			// gives false. Any other boxed type, a bool included, throws InvalidCastException, and
			// null throws NullReferenceException.
			IsSystem = ((long)record["IsSystem"]) != 0;
		}

        public override string ToString()
        {
            // For example, Category "Vitals", Label "Height" and Type Text give "Vitals - Height
            // (Text)".
            return string.Format("{0} - {1} ({2})", Category, Label, Type);
        }
	
		public object Clone()
		{
            return new PatientFieldTemplate(this);
		}

        /// <summary>
        /// Compares all fourteen properties, including those that are never persisted. A null
        /// string property on the other instance throws NullReferenceException.
        /// </summary>
        public override bool Equals(object obj)
        {
            PatientFieldTemplate other = obj as PatientFieldTemplate;
            if (other == null)
            {
                return false;
            }

            bool ret = true;
           
            ret &= other.Id.Equals(Id);
            ret &= other.Description.Equals(Description);
            ret &= other.FieldSize.Equals(FieldSize);
            ret &= other.Type.Equals(Type);
            ret &= other.Label.Equals(Label);
            ret &= other.Category.Equals(Category);
            ret &= other.TabGroupLabel.Equals(TabGroupLabel);
            ret &= other.UnitLabel.Equals(UnitLabel);
            ret &= other.Choices.Equals(Choices);
            ret &= other.DefaultValue.Equals(DefaultValue);
            ret &= other.PropertyID.Equals(PropertyID);
            ret &= other.IsSystem.Equals(IsSystem);
            ret &= other.IsLocal.Equals(IsLocal);
            ret &= other.IsDeleted.Equals(IsDeleted);
            
            return ret;
        }

        public override int GetHashCode()
        {
            // Folds in every property hash in the same order as Equals, starting at 91 and
            // multiplying by 7 at each step. Any null string property throws.
            return (((((((((((((unchecked (13 * 7) + Id.GetHashCode()) * 7
                + Description.GetHashCode()) * 7
                + FieldSize.GetHashCode()) * 7
                + Type.GetHashCode()) * 7
                + Label.GetHashCode()) * 7
                + Category.GetHashCode()) * 7
                + TabGroupLabel.GetHashCode()) * 7
                + UnitLabel.GetHashCode()) * 7
                + Choices.GetHashCode()) * 7
                + DefaultValue.GetHashCode()) * 7
                + PropertyID.GetHashCode()) * 7
                + IsSystem.GetHashCode()) * 7
                + IsLocal.GetHashCode()) * 7
                + IsDeleted.GetHashCode();
        }
	}


}
