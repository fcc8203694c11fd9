using System;
using Lorvitor.ComponentModel;
using Lorvitor.ParameterLibrary.Core;
using Newtonsoft.Json;

namespace Lorvitor.ParameterLibrary.Core
{
    /// <summary>
    /// Represents a value that can be calculated by the calculation engine.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Parameters represent an abstract definition of how a value can be calculated.
    /// </para>
    /// <para>
    /// Generally, the method definition is the most important property. It defines how exactly
    /// the parameter is calculated and what data it uses. See the library documentation
    /// for an <a href="../Documentation/MethodDefinitionReference.html">exhaustive description of method definitions</a>.
    /// </para>
    /// </remarks>
    [JsonObject(MemberSerialization.OptIn)]
    public class Parameter: IComparable<Parameter>, IDbSerializable
    {
        private string definition;
        private string name;
        private string units;
        private string category;
        private string description;
        
        /// <summary>
        /// Instantiates a new parameter object.
        /// </summary>
        public Parameter()
        {
            // Units and description start as empty strings, while name, definition and category
            // start as null. JSON output leaves out null and default values, so an empty units or
            // comment is still written.
            units = string.Empty;
            description = string.Empty;
        }

        /// <summary>
        /// Gets or sets a friendly name for the parameter.
        /// </summary>
        [JsonProperty("name", Order = 2, DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
        public string Label
        {
            get { return this.name; }
            set { this.name = value; }
        }

        /// <summary>
        /// Gets or sets the method definition that defines the algorithm used to calculate the parameter.
        /// </summary>
        [JsonProperty("method", Order = 1, DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
        public string Definition
        {
            get { return this.definition; }
            set { this.definition = value; }
        }

        /// <summary>
        /// Gets or sets the parameter's units. This allows for correct naming of calculate parameter values acc. to their units.
        /// </summary>
        /// <remarks>
        /// The unit is not evaluated by the calculation engine.
        /// </remarks>
        [JsonProperty("units", Order = 3, DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
        public string Unit
        {
            get { return this.units; }
            set { this.units = value; }
        }

        /// <summary>
        /// Gets or sets an arbitrary category. Parameters can be categorized at will.
        /// </summary>
        /// <remarks>
        /// The category is not evaluated by the calculation engine in any way.
        /// </remarks>
        public string Category
        {
            // Category has no JsonProperty attribute, so under OptIn serialization it is stored
            // only in the database record and not in JSON.
            get { return this.category; }
            set { this.category = value; }
        }
        
        /// <summary>
        /// Gets or sets arbitrary descriptive text.
        /// </summary>
        /// <remarks>
        /// The description is not evaluated by the calculation engine in any way.
        /// </remarks>
        [JsonProperty("comment", Order = 4, DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
        public string Description
        {
            get { return this.description; }
            set { this.description = value; }
        }

        /// <summary>
        /// Orders parameters by their definition text only. It throws if this definition is null,
        /// and it throws if other is null.
        /// </summary>
        public int CompareTo(Parameter other)
        {
            return this.definition.CompareTo(other.Definition);
        }

        DbSchema IDbSerializable.GetSchema()
        {
            // The table is keyed by Definition, so two parameters with the same definition map to
            // the same record.
            var schema = new DbSchema("parameters", "Definition");
            schema.AddField("Definition", FieldType.Text);
            schema.AddField("Name", FieldType.Text);
            schema.AddField("Unit", FieldType.Text);
            schema.AddField("Comment", FieldType.Text);
            schema.AddField("Category", FieldType.Text);
            return schema;
        }

        void IDbSerializable.WriteTo(Record record)
        {
            record["Definition"] = this.definition;
            record["Name"] = this.name;
            record["Unit"] = this.units;
            record["Comment"] = this.description;
            record["Category"] = this.category;
        }

        void IDbSerializable.ReadFrom(Record record)
        {
            // The "as string" casts turn any non-string or missing field value into null rather
            // than throwing.
            this.definition = record["Definition"] as string;
            this.name = record["Name"] as string;
            this.units = record["Unit"] as string;
            this.description = record["Comment"] as string;
            this.category = record["Category"] as string;
        }
    }
}
