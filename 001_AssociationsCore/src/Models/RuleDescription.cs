/*
 * Persisted description of one association rule: its name, type, order and enabled flag, plus a
 * MethodArguments bag that holds filters, durations and relations under short ids. It maps to and
 * from a database record through a fixed schema, storing the arguments as JSON, and orders
 * descriptions field by field. Typed setters write each argument under its id. Static factories
 * build the three association rules and the spontaneous-arousal change rule, each with a fresh
 * GUID as its UID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Associations.Core.Rules;
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;
using Lorvitor.ParameterLibrary.Models;
using Strings = Lorvitor.CommonStrings.Strings;

namespace Associations.Core.Models
{
    public class RuleDescription : IDbSerializable, IComparable<RuleDescription>, IComparable
    {
        public int Id { get; set; }
        public string UID { get; set; }
        public string Name { get; set; }
        public bool Enabled { get; set; }
        public string Type { get; set; }
        public int OrderNumber { get; set; }
        public string DescriptionTemplate { get; set; }

        /// <summary>
        /// Stays null after the parameterless constructor until ReadFrom or a caller sets it, so
        /// the Set methods and WriteTo need one of those first.
        /// </summary>
        public MethodArguments Arguments { get; set; } = null;

        public RuleDescription()
        {
            //Empty constructor for serialization
        }

        /// <summary>
        /// Arguments are keyed to this UID, so every argument added by the setters carries the same
        /// owner.
        /// </summary>
        public RuleDescription(string uid)
        {
            UID = uid;
            Arguments = new MethodArguments(uid);
            Name = "";
        }

        /// <summary>
        /// Field names come from RuleDescriptionSchema; Arguments is a text field because it holds
        /// the JSON form.
        /// </summary>
        public DbSchema GetSchema()
        {
            var schema = new DbSchema(RuleDescriptionSchema.DbGroup, RuleDescriptionSchema.DbParameterDefName);
            schema.AddField(RuleDescriptionSchema.UID, FieldType.Text);
            schema.AddField(RuleDescriptionSchema.Name, FieldType.Text);
            schema.AddField(RuleDescriptionSchema.Enabled, FieldType.Boolean);
            schema.AddField(RuleDescriptionSchema.Type, FieldType.Text);
            schema.AddField(RuleDescriptionSchema.DescriptionTemplate, FieldType.Text);
            schema.AddField(RuleDescriptionSchema.OrderNumber, FieldType.Integer);
            schema.AddField(RuleDescriptionSchema.Arguments, FieldType.Text);

            return schema;
        }
        /// <summary>
        /// Id is not written; ReadFrom takes it from the record's id column instead.
        /// </summary>
        public void WriteTo(Record record)
        {
            record[RuleDescriptionSchema.UID] = UID;
            record[RuleDescriptionSchema.Name] = Name;
            record[RuleDescriptionSchema.Enabled] = Enabled;
            record[RuleDescriptionSchema.Type] = Type;
            record[RuleDescriptionSchema.DescriptionTemplate] = DescriptionTemplate;
            record[RuleDescriptionSchema.OrderNumber] = OrderNumber;
            record[RuleDescriptionSchema.Arguments] = Arguments.ToJson();
        }

        /// <summary>
        /// Reads Id from an id column outside the declared schema, and rebuilds Arguments from JSON
        /// against the UID read just before it, so UID must be assigned first.
        /// </summary>
        public void ReadFrom(Record record)
        {
            Id = Convert.ToInt32(record["id"]);
            UID = record[RuleDescriptionSchema.UID].ToString();
            Name = record[RuleDescriptionSchema.Name].ToString();
            Enabled = Convert.ToBoolean(record[RuleDescriptionSchema.Enabled]);
            Type = record[RuleDescriptionSchema.Type].ToString();
            DescriptionTemplate = record[RuleDescriptionSchema.DescriptionTemplate].ToString();
            OrderNumber = Convert.ToInt32(record[RuleDescriptionSchema.OrderNumber]);
            Arguments = MethodArguments.FromJson(record[RuleDescriptionSchema.Arguments].ToString(), UID);
        }

        /// <summary>
        /// Orders by name, type and UID with ordinal comparison, then by order number, then by the
        /// arguments; order number 1 against 3 gives -1, whatever the size of the gap.
        /// </summary>
        public int CompareTo(RuleDescription other)
        {
            var comp = string.Compare(Name, other.Name, StringComparison.Ordinal);
            if (comp != 0) return comp;

            comp = string.Compare(Type, other.Type, StringComparison.Ordinal);
            if (comp != 0) return comp;

            comp = string.Compare(UID, other.UID, StringComparison.Ordinal);
            if (comp != 0) return comp;

            comp = OrderNumber - other.OrderNumber;
            if (comp > 0) return 1;
            if (comp < 0) return -1;

            return Arguments.CompareTo(other.Arguments);
        }

        /// <summary>
        /// Non-generic form used for sorting untyped collections; anything that is not a
        /// RuleDescription, null included, throws ArgumentException.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (!(obj is RuleDescription a))
                throw new ArgumentException("Object must be of type RuleDescription.");

            return CompareTo(a);
        }

        /// <summary>
        /// Trigger filters go under m2, one filter definition per entry, and AssociatedRule reads
        /// them as its trigger expression.
        /// </summary>
        public void SetTriggers(List<IFilterDef> triggers)
        {
            Arguments.Set(new MethodArgument(UID, "m2", MethodArgument.ArgType.Type,
                triggers.Select(a => a.AsFilterDefinition()).ToArray()));
        }

        /// <summary>
        /// Target filters go under m1; this overload stores one definition, while SetTargets stores
        /// several.
        /// </summary>
        public void SetTarget(IFilterDef target)
        {
            Arguments.Set(new MethodArgument(UID, "m1", MethodArgument.ArgType.Type,
                new[] { target.AsFilterDefinition() }));
        }

        public void SetTargets(List<IFilterDef> targets)
        {
            Arguments.Set(new MethodArgument(UID, "m1", MethodArgument.ArgType.Type,
                targets.Select(a => a.AsFilterDefinition()).ToArray()));
        }

        /// <summary>
        /// The output type goes under m3 and is read back as a MarkerType from its single value.
        /// </summary>
        public void SetOutputType(IFilterDef output)
        {
            Arguments.Set(new MethodArgument(UID, "m3", MethodArgument.ArgType.Type,
                new[] { output.AsFilterDefinition() }));
        }

        /// <summary>
        /// The duration goes under s1 in TimeSpan's default text form, which GetTimeSpan parses
        /// back; 5 seconds is written as 00:00:05.
        /// </summary>
        public void SetDuration(TimeSpan duration)
        {
            Arguments.Set(new MethodArgument(UID, "s1", MethodArgument.ArgType.TimeSpan,
                new[] { duration.ToString() }));
        }

        public void SetRelation(Period.ComparisonRelation relation)
        {
            Arguments.Set(new MethodArgument(UID, "r1", MethodArgument.ArgType.Enum,
                new[] { relation.ToString() }));
        }

        /// <summary>
        /// Stored under r2 as the enum name; AssociatedRule parses it back with Enum.Parse, and
        /// Containing selects its extend-right branch.
        /// </summary>
        public void SetPeriodRelation(Period.Relation periodRelation)
        {
            Arguments.Set(new MethodArgument(UID, "r2", MethodArgument.ArgType.Enum,
                new[] { periodRelation.ToString() }));
        }

        /// <summary>
        /// The fallback type goes under m4, which AssociatedRule requires to be present when it
        /// initializes.
        /// </summary>
        public void SetFallbackType(IFilterDef fallback)
        {
            Arguments.Set(new MethodArgument(UID, "m4", MethodArgument.ArgType.Type,
                new[] { fallback.AsFilterDefinition() }));
        }

        /// <summary>
        /// The period filter goes under m5; only the PLM factory sets it, so the other association
        /// rules read a null filter and skip the extra Near step.
        /// </summary>
        public void SetPeriodFilter(List<IFilterDef> periodFilter)
        {
            Arguments.Set(new MethodArgument(UID, "m5", MethodArgument.ArgType.Type,
                periodFilter.Select(a => a.AsFilterDefinition()).ToArray()));
        }

        /// <summary>
        /// Apnea and hypopnea are the triggers, the default arousal types are the targets, and the
        /// output is a respiratory arousal; Containing makes the rule extend each apnea or hypopnea
        /// to the right by the duration in seconds.
        /// </summary>
        public static RuleDescription RespiratoryArousalAssociationRule(double duration)
        {
            var description = new RuleDescription(Guid.NewGuid().ToString())
            {
                Name = Strings.RespiratoryArousal,
                OrderNumber = 1,
                Enabled = true,
                Type = nameof(AssociatedRule),
                DescriptionTemplate = Strings.RespiratoryArousalDescription,
            };

            description.SetTriggers(new List<IFilterDef>() { Types.Apnea, Types.Hypopnea });
            description.SetTargets(AssociationsConstants.DefaultArousalsToAssociate);
            description.SetOutputType(FullTypes.Arousal.Respiratory);
            description.SetDuration(TimeSpan.FromSeconds(duration));
            description.SetRelation(Period.ComparisonRelation.FirstOnsetsCloserThan);
            description.SetPeriodRelation(Period.Relation.Containing);
            description.SetFallbackType(FullTypes.Arousal.Default);

            return description;
        }

        /// <summary>
        /// Limb movements are the triggers; CoveringLeft sends the rule through its Near matching,
        /// and m5 adds a second Near check against periodic limb twitches using the same duration
        /// as margin.
        /// </summary>
        public static RuleDescription PLMArousalAssociationRule(double duration)
        {
            var description = new RuleDescription(Guid.NewGuid().ToString())
            {
                Name = Strings.PLMArousal,
                OrderNumber = 2,
                Enabled = true,
                Type = nameof(AssociatedRule),
                DescriptionTemplate = Strings.PLMArousalDescription,
            };

            description.SetTriggers(new List<IFilterDef>() { Types.LimbMovement });
            description.SetTargets(AssociationsConstants.DefaultArousalsToAssociate);
            description.SetOutputType(FullTypes.Arousal.PLM);
            description.SetDuration(TimeSpan.FromSeconds(duration));
            description.SetRelation(Period.ComparisonRelation.AnyOnset);
            description.SetPeriodRelation(Period.Relation.CoveringLeft);
            description.SetFallbackType(FullTypes.Arousal.Default);
            description.SetPeriodFilter(new List<IFilterDef>() {FullTypes.LimbMovement.PeriodicTwitch});

            return description;
        }

        /// <summary>
        /// Built like the PLM rule, but with default and twitch limb movements as triggers, a
        /// limb-movement arousal as output and no period filter.
        /// </summary>
        public static RuleDescription LMArousalAssociationRule(double duration)
        {
            var description = new RuleDescription(Guid.NewGuid().ToString())
            {
                Name = Strings.LMArousal,
                OrderNumber = 3,
                Enabled = true,
                Type = nameof(AssociatedRule),
                DescriptionTemplate = Strings.LMArousalDescription,
            };

            description.SetTriggers(new List<IFilterDef>() { FullTypes.LimbMovement.Default, FullTypes.LimbMovement.Twitch });
            description.SetTargets(AssociationsConstants.DefaultArousalsToAssociate);
            description.SetOutputType(FullTypes.Arousal.LimbMovement);
            description.SetDuration(TimeSpan.FromSeconds(duration));
            description.SetRelation(Period.ComparisonRelation.AnyOnset);
            description.SetPeriodRelation(Period.Relation.CoveringLeft);
            description.SetFallbackType(FullTypes.Arousal.Default);

            return description;
        }

        /// <summary>
        /// Uses the input and output event ids instead of m1 and m2, and takes the largest order
        /// number, so its changes rank after those of the numbered association rules.
        /// </summary>
        public static RuleDescription SpontaneousArousalChangeEventRule()
        {
            var description = new RuleDescription(Guid.NewGuid().ToString())
            {
                Name = Strings.ArousalToSpontaneous,
                OrderNumber = Int32.MaxValue,
                Enabled = true,
                Type = nameof(ChangeEventRule),
                DescriptionTemplate = Strings.SpontaneousArousalsDescription,
            };

            // Every default arousal type, spontaneous included, becomes an input type.
            var triggerTypes = AssociationsConstants.DefaultArousalsToAssociate.Select(i => i.AsFilterDefinition()).ToArray();

            description.Arguments.Set(new MethodArgument(description.UID, AssociationsConstants.OUTPUT_EVENTS, MethodArgument.ArgType.Type,
                new []{FullTypes.Arousal.Spontaneous.AsFilterDefinition()}));
            description.Arguments.Set(new MethodArgument(description.UID, AssociationsConstants.INPUT_EVENTS, MethodArgument.ArgType.Type,
                triggerTypes));

            return description;
        }
    }
}
