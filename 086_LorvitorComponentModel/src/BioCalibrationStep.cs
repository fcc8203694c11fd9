/*
 * A calibration step with a step text, a result and channel names; each new instance gets a fresh
 * GUID string as its ID.
 */
using System;

namespace Lorvitor.ComponentModel
{
    public class BioCalibrationStep
    {
        public BioCalibrationStep()
        {
            ID = Guid.NewGuid().ToString();
            Channels = Array.Empty<string>();
        }

        public string ID { get; set; }

        public bool IsGlobal { get; set; }

        public string Step { get; set; }

        public string Result { get; set; }

        public string[] Channels { get; set; }

        /// <summary>
        /// The clone keeps the same ID, so it still refers to the same step, and the channel array
        /// is copied, so it can change independently.
        /// </summary>
        public BioCalibrationStep Clone()
        {
            return new BioCalibrationStep
            {
                ID = ID,
                IsGlobal = IsGlobal,
                Step = Step,
                Result = Result,
                Channels = (string[])Channels.Clone()
            };
        }
    }
}
