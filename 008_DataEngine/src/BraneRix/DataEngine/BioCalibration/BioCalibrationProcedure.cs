/*
 * A named procedure that refers to its steps by ID and is stored as one row, with the IDs joined
 * by semicolons. IsGlobal is not written to the row; the manager sets it after loading.
 */
using System;
using System.Text;
using Lorvitor.ComponentModel;

namespace BraneRix.DataEngine.BioCalibration
{
    public class BioCalibrationProcedure : IDbSerializable
    {
        public BioCalibrationProcedure()
        {
            // Starting with an empty array lets a new procedure write an empty Steps value.
            StepIds = new string[] {};
        }

        private string _name;
        public string Name { get { return _name; } set { _name = value; } }

        private string[] _stepIds;
        public string[] StepIds 
        { 
            get { return _stepIds; } 
            set { _stepIds = value; } 
        }

        private bool _global;
        public bool IsGlobal { get { return _global; } set { _global = value; } }

        #region IDbSerializable Members

        public DbSchema GetSchema()
        {
            DbSchema imports = new DbSchema("BioCalibration", "Procedure");
            imports.AddField("Name", FieldType.String, true);
            imports.AddField("Steps", FieldType.String);
            return imports;
        }

        public void WriteTo(Record record)
        {
            record["Name"] = Name;
            record["Steps"] = SplitStepIds();
        }

        public void ReadFrom(Record record)
        {
            Name = record["Name"] as string;
            StepIds = SplitStepIds(record["Steps"] as string);
        }

        /// <summary>
        /// A null or empty value gives an empty array, and blank entries are dropped, so "a;;b;"
        /// gives a and b.
        /// </summary>
        private string[] SplitStepIds(string stepIds)
        {
            if (String.IsNullOrEmpty(stepIds))
            {
                return new string[] { };
            }

            return stepIds.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// Each ID is followed by a semicolon and the extras are trimmed from both ends: a and b
        /// become "a;b;" and then "a;b". An ID that itself contains a semicolon comes back split
        /// into parts.
        /// </summary>
        private string SplitStepIds()
        {
            StringBuilder idsBuilder = new StringBuilder();
            foreach ( string stepId in StepIds )
            {
                idsBuilder.Append(stepId);
                idsBuilder.Append(';');
            }

            return idsBuilder.ToString().Trim(new char[] { ';' });
        }

        #endregion
    }
}
