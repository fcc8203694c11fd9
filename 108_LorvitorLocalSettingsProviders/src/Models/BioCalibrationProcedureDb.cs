/*
 * Stores a bio-calibration procedure as one row holding its name, its guid and its step ids packed
 * into a single semicolon-joined text column. The copy constructor clones the step array, so later
 * writes into the source's array do not reach the copy. WriteTo joins the ids with the separator,
 * and ReadFrom splits them back.
 */
using Lorvitor.ComponentModel;

namespace Lorvitor.LocalSettingsProviders.Models
{
    class BioCalibrationProcedureDb : BioCalibrationProcedure, IDbSerializable
    {
        private const string _separator = ";";


        /// <summary>
        /// Constructor
        /// </summary>
        public BioCalibrationProcedureDb()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public BioCalibrationProcedureDb(BioCalibrationProcedure procedure)
        {
            ID = procedure.ID;
            Name = procedure.Name;
            // Clone copies the array but shares the id strings, which is harmless because strings
            // are immutable.
            StepIds = (string[]) procedure.StepIds.Clone();
            IsGlobal = procedure.IsGlobal;
        }


        /// <summary>
        /// Retrieves the database schema representing the procedure
        /// </summary>
        public DbSchema GetSchema()
        {
            var schema = new DbSchema("configuration", "biocalibrationprocedure");
            schema.AddField("name", FieldType.Text, true);
            schema.AddField("steps", FieldType.Text);
            schema.AddField("guid", FieldType.Text);
            return schema;
        }

        /// <summary>
        /// Writes this object to the record.
        /// </summary>
        public void WriteTo(Record record)
        {
            record["name"] = Name;
            record["steps"] = GetSteps();
            record["guid"] = ID;
        }

        /// <summary>
        /// Reads this object from the record.
        /// </summary>
        public void ReadFrom(Record record)
        {
            Name = record["name"] as string;
            // Tables without a guid column still load, with ID set to an empty string.
            ID = record.ContainsColumn("guid") ? record["guid"] as string : string.Empty;
            StepIds = ProcessSteps(record["steps"] as string);
        }


        /// <summary>
        /// Empty entries are dropped, so "a;;b;" yields ["a","b"]; a null or empty column gives an
        /// empty array rather than null.
        /// </summary>
        private string[] ProcessSteps(string stepString)
        {
            if (string.IsNullOrEmpty(stepString))
                return new string[0];

            return stepString.Split(new[] { _separator }, System.StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// An id containing ";" would come back as two ids after ProcessSteps, so ids must not
        /// contain the separator.
        /// </summary>
        private string GetSteps()
        {
            return string.Join(_separator, StepIds);
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
