/*
 * Adapts a ParameterDescription for storage as a row in the parameter table of the parameters
 * group. The method id is kept as guid text in the uid column. WriteTo fills the six schema
 * columns. ReadFrom also reads the numeric id column and converts each value with Convert, the
 * Guid constructor or ToString.
 */
using Lorvitor.ComponentModel;
using System.Xml.Serialization;
using System;

namespace Lorvitor.LocalSettingsProviders.Models
{
    /// <summary>
    /// Class ParameterDescriptionDb inherits ParameterDescription and implements
    /// methods for reading/writing to the database.
    /// </summary>
    class ParameterDescriptionDb : ParameterDescription, IDbSerializable
    {
        public ParameterDescriptionDb()
        { }

        /// <summary>
        /// Passes the source's id, method id, name, category, description, alias, arguments and
        /// read-only flag to the base constructor.
        /// </summary>
        public ParameterDescriptionDb(ParameterDescription parameter)
            : base(parameter.Id, parameter.MethodId, parameter.Name, parameter.Category, parameter.Description,
                parameter.Alias, parameter.Arguments, parameter.IsReadOnly)
        {
        }

        #region IDbSerializable
        /// <summary>
        /// Returns a schema definition of the object for database serialization
        /// </summary>
        DbSchema IDbSerializable.GetSchema()
        {
            var schema = new DbSchema(
                ParametersSchema.DbGroup, 
                ParametersSchema.DbParameterDefName);

            schema.AddField(ParametersSchema.Name, FieldType.Text, true);
            schema.AddField(ParametersSchema.Category, FieldType.Text, false);
            schema.AddField(ParametersSchema.Description, FieldType.Text, false);
            schema.AddField(ParametersSchema.Alias, FieldType.Text, false);
            schema.AddField(ParametersSchema.Uid, FieldType.Text, false);
            schema.AddField(ParametersSchema.Arguments, FieldType.Text, false);
            return schema;
        }

        /// <summary>
        /// Writes the object to a record
        /// </summary>
        void IDbSerializable.WriteTo(Record record)
        {
            // MethodId is written as guid text so ReadFrom can rebuild it with new Guid; Id is not
            // written here.
            record[ParametersSchema.Uid] = MethodId.ToString();
            record[ParametersSchema.Arguments] = Arguments;
            record[ParametersSchema.Name] = Name;
            record[ParametersSchema.Category] = Category;
            record[ParametersSchema.Description] = Description;
            record[ParametersSchema.Alias] = Alias;
        }

        /// <summary>
        /// Reads the parameter description from the record.
        /// </summary>
        void IDbSerializable.ReadFrom(Record record)
        {
            // Convert.ToInt32 accepts integer or numeric-text values and returns 0 for a null
            // reference, but throws on DBNull.
            Id = Convert.ToInt32(record[ParametersSchema.Id]);
            // The uid text must be in a valid guid format, or the Guid constructor throws
            // FormatException.
            MethodId = new Guid(record[ParametersSchema.Uid].ToString());
            // Because ToString is called directly, a DBNull column reads as empty text, while a
            // null reference throws.
            Name = record[ParametersSchema.Name].ToString();
            Category = record[ParametersSchema.Category].ToString();
            // Only Description is trimmed, so surrounding whitespace is dropped from it on reading
            // while the other text fields keep theirs.
            Description = record[ParametersSchema.Description].ToString().Trim();
            Alias = record[ParametersSchema.Alias].ToString();
            Arguments = record[ParametersSchema.Arguments].ToString();
        }

        #endregion

        #region Constants
        /// <summary>
        /// Holds the names that GetSchema, WriteTo and ReadFrom share; Id is read by ReadFrom but
        /// is not declared in GetSchema.
        /// </summary>
        private static class ParametersSchema
        {
            public const string DbGroup = "parameters";
            public const string DbParameterDefName = "parameter";
            public const string DbMethodModelName = "method";
            public const string Id = "id";
            public const string Uid = "uid";
            public const string Name = "name";
            public const string Category = "category";
            public const string Version = "version";
            public const string Description = "description";
            public const string Arguments = "arguments";
            public const string Alias = "alias";
        }
        #endregion
    }
}
