/*
 * Names a list of calibration step ids. Clone copies the array, so the copy's steps can be edited
 * or reordered without changing the source.
 */
using System;

namespace Lorvitor.ComponentModel
{
    public class BioCalibrationProcedure
    {
        public BioCalibrationProcedure()
        {
            // Starts empty, so StepIds is not null unless a caller sets it so.
            StepIds = Array.Empty<string>();
        }

        public string ID { get; set; }

        public string Name { get; set; }

        public string[] StepIds { get; set; }

        public bool IsGlobal { get; set; }

        public BioCalibrationProcedure Clone()
        {
            return new BioCalibrationProcedure
            {
                ID = ID,
                Name = Name,
                StepIds = (string[])StepIds.Clone(),
                IsGlobal = IsGlobal
            };
        }
    }
}
