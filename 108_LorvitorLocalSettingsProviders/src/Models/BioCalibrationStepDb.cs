/*
 * Persists one bio-calibration step as a row holding its guid, step, result and channel list. The
 * channels are joined with semicolons into a single text column and split apart again on reading.
 * The copy constructor clones the channel array. ReadFrom accepts tables that lack a channels
 * column.
 */
using Lorvitor.ComponentModel;

namespace Lorvitor.LocalSettingsProviders.Models
{
    class BioCalibrationStepDb : BioCalibrationStep, IDbSerializable
    {
        private const string _separator = ";";

        /// <summary>
        /// Constructor
        /// </summary>
        public BioCalibrationStepDb()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public BioCalibrationStepDb(BioCalibrationStep step)
        {
            ID = step.ID;
            Step = step.Step;
            Result = step.Result;
            // Cloning keeps the new object's channel array separate from the source step's array.
            Channels = (string[]) step.Channels.Clone();
            IsGlobal = step.IsGlobal;
        }


        /// <summary>
        /// Retrieves the fields of this model
        /// </summary>
        public DbSchema GetSchema()
        {
            var schema = new DbSchema("configuration", "biocalibrationsteps");
            schema.AddField("guid", FieldType.Text, true);
            schema.AddField("step", FieldType.Text);
            schema.AddField("result", FieldType.Text);
            schema.AddField("channels", FieldType.Text);
            return schema;
        }

        /// <summary>
        /// Writes this object to the record.
        /// </summary>
        public void WriteTo(Record record)
        {
            record["guid"] = ID;
            record["step"] = Step;
            record["result"] = Result;
            record["channels"] = GetChannelsAsString();
        }

        /// <summary>
        /// Reads this object from the record.
        /// </summary>
        public void ReadFrom(Record record)
        {
            ID = record["guid"] as string;
            Step = record["step"] as string;
            Result = record["result"] as string;
            // When the column is absent, Channels keeps whatever value it held before ReadFrom
            // ran.
            if(record.ContainsColumn("channels"))
                Channels = GetChannelsFromString(record["channels"] as string);
        }

        /// <summary>
        /// For "ch1;ch2;" this returns ["ch1","ch2"]; null or empty input gives an empty array
        /// rather than null.
        /// </summary>
        private string[] GetChannelsFromString(string channels)
        {
            if (!string.IsNullOrEmpty(channels))
            {
                return channels.Split(new[] {_separator}, System.StringSplitOptions.RemoveEmptyEntries);
            }

            return new string[0];
        }

        /// <summary>
        /// This round-trips through GetChannelsFromString only if no channel name contains ";" and
        /// none is empty, since empty entries are removed on reading.
        /// </summary>
        private string GetChannelsAsString()
        {
            return string.Join(_separator, Channels);
        }

        /// <summary>
        /// Used as display text; a null Step or Result is treated as empty in the concatenation.
        /// </summary>
        public override string ToString()
        {
            return Step + " - " + Result;
        }
    }
}
