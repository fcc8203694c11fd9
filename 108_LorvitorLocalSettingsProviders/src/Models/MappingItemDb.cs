/*
 * Maps a MappingItem to and from a row of the configuration aliasing table, and upgrades older
 * copies of that table by adding a unit column. The column names live in the nested Schema
 * constants, so GetSchema, WriteTo, ReadFrom and UpdateDatabase refer to the same names. The
 * mapping type is stored as its enum member name and parsed back on reading. The static
 * UpdateDatabase handles the local and global stores independently.
 */
using System;
using Lorvitor.ComponentModel;

namespace Lorvitor.LocalSettingsProviders.Models
{
    public class MappingItemDb : MappingItem, IDbSerializable
    {
        public MappingItemDb()
        {
        }

        public MappingItemDb(MappingItem mapping)
        {
            Id = mapping.Id;
            Category = mapping.Category;
            MappingType = mapping.MappingType;
            SourceType = mapping.SourceType;
            DestinationType = mapping.DestinationType;
            Label = mapping.Label;
            Location = mapping.Location;
            Unit = mapping.Unit;
        }

        #region IDbSerializable Interface

        /// <summary>
        /// The id column is not declared here, yet WriteTo and ReadFrom use it.
        /// </summary>
        public DbSchema GetSchema()
        {
            var schema = new DbSchema(Schema.DbGroup, Schema.DbTableName);
            schema.AddField(Schema.DbCategoryFieldName, FieldType.Text, true);
            schema.AddField(Schema.DbSourceTypeFieldName, FieldType.Text, true);
            schema.AddField(Schema.DbLabelFieldName, FieldType.Text, false);
            schema.AddField(Schema.DbTargetTypeFieldName, FieldType.Text, false);
            schema.AddField(Schema.DbTargetLocationFieldName, FieldType.Text, false);
            schema.AddField(Schema.DbAliasTypeFieldName, FieldType.Text, false);
            schema.AddField(Schema.DbUnitFieldName, FieldType.Text, false);
            return schema;
        }

        void IDbSerializable.WriteTo(Record record)
        {
            // Zero is what ReadFrom produces for a missing id, so a zero Id is left out of the
            // record rather than written as 0.
            if (Id != 0)
            {
                record[Schema.DbIdFieldName] = Id;
            }

            record[Schema.DbCategoryFieldName] = Category;
            record[Schema.DbSourceTypeFieldName] = SourceType;
            record[Schema.DbLabelFieldName] = Label;
            record[Schema.DbTargetTypeFieldName] = DestinationType;
            record[Schema.DbTargetLocationFieldName] = Location;
            // Stored as the enum member name, for example "Signal", which ReadFrom turns back into
            // a value with Enum.Parse.
            record[Schema.DbAliasTypeFieldName] = MappingType.ToString();
            record[Schema.DbUnitFieldName] = Unit;
        }

        void IDbSerializable.ReadFrom(Record record)
        {
            // The id is taken as a string and then parsed. Non-numeric text makes int.Parse throw,
            // and a null or non-string value ends up as 0.
            var id = record[Schema.DbIdFieldName] as string;
            // in case of broken db, 'id' can be null. 
            Id = int.Parse(id ?? "0");

            Category = record[Schema.DbCategoryFieldName] as string;
            SourceType = record[Schema.DbSourceTypeFieldName] as string;
            Label = record[Schema.DbLabelFieldName] as string;
            DestinationType = record[Schema.DbTargetTypeFieldName] as string;
            Location = record[Schema.DbTargetLocationFieldName] as string;
            // A missing alias type defaults to Signal; a name that matches no MappingType member
            // makes Enum.Parse throw ArgumentException.
            MappingType = (MappingType) Enum.Parse(typeof(MappingType), record[Schema.DbAliasTypeFieldName] as string ?? "Signal");
            Unit = record[Schema.DbUnitFieldName] as string;
        }

        /// <summary>
        /// Each store is handled separately. It is skipped if it is null, if it lacks the aliasing
        /// table, or if the unit column already exists, so repeated calls change nothing once the
        /// column is present.
        /// </summary>
        public static void UpdateDatabase(IData localData, IData globalData)
        {
            // A throwaway instance supplies the schema, so the table name comes from the same
            // source GetSchema uses.
            var m = new MappingItemDb();
            var schema = m.GetSchema();

            if (localData != null && localData.TableExists(schema.TableName) && !localData.ColumnExists(schema.TableName, Schema.DbUnitFieldName))
            {
                localData.RunNonQuery($"ALTER TABLE {schema.TableName} ADD COLUMN {Schema.DbUnitFieldName} " + "COLNEW TEXT", new object[0]);
            }

            if (globalData != null && globalData.TableExists(schema.TableName) && !globalData.ColumnExists(schema.TableName, Schema.DbUnitFieldName))
            {
                globalData.RunNonQuery($"ALTER TABLE {schema.TableName} ADD COLUMN {Schema.DbUnitFieldName} " + "COLNEW TEXT", new object[0]);
            }
        }

        #endregion

        /// <summary>
        /// Every database name this class uses comes from these constants, so a column can be
        /// renamed in one place.
        /// </summary>
        private static class Schema
        {
            internal const string DbGroup = "configuration";
            internal const string DbTableName = "aliasing";
            internal const string DbIdFieldName = "id";
            internal const string DbCategoryFieldName = "category";
            internal const string DbSourceTypeFieldName = "source_type";
            internal const string DbLabelFieldName = "label";
            internal const string DbTargetTypeFieldName = "type";
            internal const string DbTargetLocationFieldName = "location";
            internal const string DbAliasTypeFieldName = "alias_type";
            internal const string DbUnitFieldName = "unit";
        }
    }
}
