/*
 * Pairs a time period with a single-body-source status and a coherence value, and maps them to and
 * from a database record. The start and end go in as DateTime ticks, the status as text and the
 * coherence in the "value" field. The parameterless constructor lets ReadFrom fill an empty
 * instance.
 */
using Lorvitor.ComponentModel.Status;
using System;

namespace Lorvitor.ComponentModel
{
	public class SingleBodySourcePeriodInfo : IDbSerializable
	{
		public Period Period { get; private set; }

		public SingleBodySourceStatus Status { get; private set; }

		public double Coherence { get; private set; }

		public SingleBodySourcePeriodInfo(Period period, SingleBodySourceStatus status, double coherence)
		{
			Period = period;
			Status = status;
			Coherence = coherence;
		}

		public SingleBodySourcePeriodInfo()
		{

		}

		public override string ToString()
		{
			return Period?.ToString() + "-" + Status.ToText() + "-" + Coherence.ToString();
		}

        public DbSchema GetSchema()
        {
            var result = new DbSchema("recording", "single_body_source");

            result.AddField("starts_at", FieldType.Ticks);
            result.AddField("ends_at", FieldType.Ticks);
            result.AddField("status", FieldType.Text);
            result.AddField("value", FieldType.Double);

            return result;
        }

        public void WriteTo(Record record)
        {
            // Period must be set first: after the parameterless constructor it is null, and this
            // line throws NullReferenceException.
            record["starts_at"] = Period.From.Ticks;
            record["ends_at"] = Period.To.Ticks;
            record["status"] = Status.ToString();
            record["value"] = Coherence;
        }

        public void ReadFrom(Record record)
        {
            var start = new DateTime(record.Long("starts_at"));
            var end = new DateTime(record.Long("ends_at"));
            Period = new Period(start, end);
            // Reads back the ToString form written by WriteTo; the cast throws if the field holds
            // a non-string value.
            Status = ((string)record["status"]).Parse();
            Coherence = record.Double("value");
        }
	}
}
