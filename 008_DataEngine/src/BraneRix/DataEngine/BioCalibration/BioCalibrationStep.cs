/*
 * A calibration step with an ID, step text, result text and list of channels, stored as one row
 * with the channels joined by semicolons. When the stored step or result text is blank, ReadFrom
 * fills it from a resource string whose name is built from the ID. IsGlobal is not written to the
 * row; the manager sets it after loading.
 */
using System;
using System.Text;
using BraneRix.ComponentModel;
using BraneRix.CommonStrings;

namespace BraneRix.DataEngine.BioCalibration
{
    public class BioCalibrationStep : IDbSerializable
    {
        public BioCalibrationStep()
        {
            // Each new step gets a fresh GUID as its ID, which ReadFrom overwrites with the stored
            // one.
            ID = Guid.NewGuid().ToString();
            Channels = new string[] { };
        }

        private string _id;
        public string ID { get { return _id; } set { _id = value; } }

        private bool _global;
        public bool IsGlobal { get { return _global; } set { _global = value; } }

        private string _stepName;
        public string Step { get { return _stepName; } set { _stepName = value; } }

        private string _resultName;
        public string Result { get { return _resultName; } set { _resultName = value; } }

        private string[] _channels;
        public string[] Channels { get { return _channels; } set { _channels = value; } }

        #region IDbSerializable Members

        public DbSchema GetSchema()
        {
            DbSchema imports = new DbSchema("BioCalibration", "Step");
            imports.AddField("ID", FieldType.String, true);
            imports.AddField("Step", FieldType.String);
            imports.AddField("Result", FieldType.String);
            imports.AddField("Channels", FieldType.String);
            return imports;
        }

        public void WriteTo(Record record)
        {
            record["ID"] = ID;
            record["Step"] = Step;
            record["Result"] = Result;
            record["Channels"] = SplitChannels();
        }

        public void ReadFrom(Record record)
        {
            ID = record["ID"] as string;
            Step = record["Step"] as string;
            Result = record["Result"] as string;
            // Rows without a Channels column keep the empty array set by the constructor.
            if (record.ContainsColumn("Channels"))
            {
                Channels = SplitChannels(record["Channels"] as string);
            }

            // The resource name is "CH_", then the ID with each dash turned into an underscore,
            // then the step suffix: ID "ab-12" becomes "CH_ab_12" followed by STEP_SUFFIX.
            // ResourceManager.GetString returns null when no resource has that name.
            if (String.IsNullOrEmpty(Step))
            {
                // this is our pre-loaded var name format... stepId with dashes replace underscores for inserting into database (so we can @ them as params)
                string varName = "CH_" + ID.Replace('-', '_') + Constants.STEP_SUFFIX;
                Step = ResourceStrings3.GetResourceManager().GetString(varName);
            }

            // A result made of just a line break counts as blank and is replaced from resources in
            // the same way, using the result suffix.
            if (String.IsNullOrEmpty(Result) || Result == Environment.NewLine)
            {
                // this is our pre-loaded var name format... stepId with dashes replace underscores for inserting into database (so we can @ them as params)
                string varName = "CH_" + ID.Replace('-', '_') + Constants.RESULT_SUFFIX;
                Result = ResourceStrings3.GetResourceManager().GetString(varName);
            }
        }

        /// <summary>
        /// Blank entries are dropped, and a null or empty value gives an empty array.
        /// </summary>
        private string[] SplitChannels(string channels)
        {
            if (!String.IsNullOrEmpty(channels))
            {
                return channels.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            }

            return new string[] { };
        }

        /// <summary>
        /// Unlike the procedure's join, only trailing separators are trimmed: C3 and C4 become
        /// "C3;C4".
        /// </summary>
        private string SplitChannels()
        {
            StringBuilder idsBuilder = new StringBuilder();
            foreach (string stepId in Channels)
            {
                idsBuilder.Append(stepId);
                idsBuilder.Append(';');
            }

            return idsBuilder.ToString().TrimEnd(new char[] { ';' });
        }

        #endregion
    }
}
