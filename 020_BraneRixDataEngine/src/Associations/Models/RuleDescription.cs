/*
 * Persistent settings for one association rule: plain fields plus a MethodArguments set that
 * carries the rule's typed parameters. GetSchema, WriteTo and ReadFrom map these fields to
 * database records in the associations group. Arguments is stored as one JSON string and rebuilt
 * with the UID. Each Set method stores one argument under the rule's UID and a short key, and
 * AssociatedRule.Initialize reads the same keys back. CompareTo orders by name, type, UID, order
 * number and finally arguments.
 */
using BraneRix.Cryptography;
using Lorvitor.ComponentModel;
using static Lorvitor.ComponentModel.Period;
using Lorvitor.ParameterLibrary.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BraneRix.DataEngine.Associations.Models
{
    public class RuleDescription : IDbSerializable, IComparable<RuleDescription>, IComparable
    {
        #region Properties

        public int Id { get; set; }
        public string UID { get; set; }
        public string Name { get; set; }
        public bool Enabled { get; set; }
        public string Type { get; set; }
        public int OrderNumber { get; set; }
        public string DescriptionTemplate { get; set; }
        public MethodArguments Arguments { get; set; }

        #endregion

        #region Public Methods

        public RuleDescription()
        {
        }

        /// <summary>
        /// Gives the rule an empty argument set tied to its UID and an empty name. The
        /// parameterless constructor leaves Arguments null until ReadFrom runs, and WriteTo and the
        /// Set methods need it.
        /// </summary>
        public RuleDescription(string uid)
        {
            UID = uid;
            Arguments = new MethodArguments(uid);
            Name = "";
        }

        public DbSchema GetSchema()
        {
            DbSchema schema = new DbSchema(RuleDescriptionSchema.DbGroup, RuleDescriptionSchema.DbParameterDefName);
            
            schema.AddField(RuleDescriptionSchema.UID, FieldType.String);
            schema.AddField(RuleDescriptionSchema.Name, FieldType.String);
            schema.AddField(RuleDescriptionSchema.Enabled, FieldType.Bool);
            schema.AddField(RuleDescriptionSchema.Type, FieldType.String);
            schema.AddField(RuleDescriptionSchema.DescriptionTemplate, FieldType.String);
            schema.AddField(RuleDescriptionSchema.OrderNumber, FieldType.Int32);
            schema.AddField(RuleDescriptionSchema.Arguments, FieldType.String);

            return schema;
        }

        public void WriteTo(Record record)
        {
            record[RuleDescriptionSchema.UID] = UID;
            record[RuleDescriptionSchema.Name] = Name;
            record[RuleDescriptionSchema.Enabled] = Enabled;
            record[RuleDescriptionSchema.Type] = Type;
            record[RuleDescriptionSchema.DescriptionTemplate] = DescriptionTemplate;
            record[RuleDescriptionSchema.OrderNumber] = OrderNumber;
            // Arguments is flattened to JSON to fit the single string field that GetSchema
            // declares for it.
            record[RuleDescriptionSchema.Arguments] = Arguments.ToJson();
        }

        public void ReadFrom(Record record)
        {
            // Id comes from the record's id field, which GetSchema does not declare and WriteTo
            // does not write.
            Id = Convert.ToInt32(record["id"]);
            UID = record[RuleDescriptionSchema.UID].ToString();
            Name = record[RuleDescriptionSchema.Name].ToString();
            Enabled = Convert.ToBoolean(record[RuleDescriptionSchema.Enabled]);
            Type = record[RuleDescriptionSchema.Type].ToString();
            DescriptionTemplate = record[RuleDescriptionSchema.DescriptionTemplate].ToString();
            OrderNumber = Convert.ToInt32(record[RuleDescriptionSchema.OrderNumber]);
            // The JSON is parsed with the UID read a few lines above, so UID must be assigned
            // before this line.
            Arguments = MethodArguments.FromJson(record[RuleDescriptionSchema.Arguments].ToString(), UID);
        }

        /// <summary>
        /// Compares the fields in turn, using ordinal string comparison, and returns at the first
        /// difference. Order numbers are reduced to -1 or 1. For example, equal names, types and
        /// UIDs with order numbers 3 and 7 give 3 - 7 = -4, which is returned as -1. Remaining ties
        /// go to Arguments.CompareTo.
        /// </summary>
        public int CompareTo(RuleDescription other)
        {
            var result = string.Compare(Name, other.Name, StringComparison.Ordinal);
            if (result != 0)
                return result;

            result = string.Compare(Type, other.Type, StringComparison.Ordinal);
            if (result != 0)
                return result;

            result = string.Compare(UID, other.UID, StringComparison.Ordinal);
            if (result != 0)
                return result;

            result = OrderNumber - other.OrderNumber;
            if (result != 0)
                return result > 0 ? 1 : -1;

            return Arguments.CompareTo(other.Arguments);
        }

        /// <summary>
        /// Non-generic form: a null argument or any other type raises ArgumentException instead of
        /// sorting first.
        /// </summary>
        public int CompareTo(object obj)
        {
            var other = obj as RuleDescription;

            if (other == null)
                throw new ArgumentException("Object must be of type RuleDescription.");

            return CompareTo(other);
        }

        /// <summary>
        /// The argument keys are m1 for targets, m2 for triggers, m3 for the output type, m4 for
        /// the fallback type, m5 for the period filter, s1 for the duration, r1 for the comparison
        /// relation and r2 for the period relation. Filter lists are stored as arrays of filter
        /// definitions.
        /// </summary>
        public void SetTriggers(List<IFilterDef> triggers)
        {
            Arguments.Set(new MethodArgument(UID, "m2", MethodArgument.ArgType.Filter, triggers.Select(a => a.AsFilterDefinition()).ToArray()));
        }

        public void SetTarget(IFilterDef target)
        {
            Arguments.Set(new MethodArgument(UID, "m1", MethodArgument.ArgType.Filter, target.AsFilterDefinition()));
        }

        /// <summary>
        /// SetTarget and SetTargets write the same m1 key, one with a single definition and one
        /// with an array.
        /// </summary>
        public void SetTargets(List<IFilterDef> targets)
        {
            Arguments.Set(new MethodArgument(UID, "m1", MethodArgument.ArgType.Filter, targets.Select(a => a.AsFilterDefinition()).ToArray()));
        }

        public void SetOutputType(IFilterDef output)
        {
            Arguments.Set(new MethodArgument(UID, "m3", MethodArgument.ArgType.Filter, output.AsFilterDefinition()));
        }

        /// <summary>
        /// Stored as TimeSpan.ToString text, so 15 seconds becomes 00:00:15.
        /// </summary>
        public void SetDuration(TimeSpan duration)
        {
            Arguments.Set(new MethodArgument(UID, "s1", MethodArgument.ArgType.TimeSpan, duration.ToString()));
        }

        /// <summary>
        /// Stores the enum member name, which AssociatedRule.Initialize turns back into a value
        /// with Enum.Parse.
        /// </summary>
        public void SetRelation(ComparisonRelation relation)
        {
            Arguments.Set(new MethodArgument(UID, "r1", MethodArgument.ArgType.String, relation.ToString()));
        }

        public void SetPeriodRelation(Lorvitor.ComponentModel.Period.Relation periodRelation)
        {
            Arguments.Set(new MethodArgument(UID, "r2", MethodArgument.ArgType.String, periodRelation.ToString()));
        }

        public void SetFallbackType(IFilterDef fallback)
        {
            Arguments.Set(new MethodArgument(UID, "m4", MethodArgument.ArgType.Filter, fallback.AsFilterDefinition()));
        }

        public void SetPeriodFilter(List<IFilterDef> periodFilter)
        {
            Arguments.Set(new MethodArgument(UID, "m5", MethodArgument.ArgType.Filter, periodFilter.Select(a => a.AsFilterDefinition()).ToArray()));
        }
        #endregion
    }
}
