/*
 * Holds the six numbers used by the brady/tachycardia detector: a minimum duration, a minimum
 * interval and a threshold for each condition. It persists them under fixed keys. Load and Save
 * pass the same key and the same default for each field, matching the field initializers, so a key
 * renamed in one method must be renamed in the other. It also declares the two markers the
 * detector can emit, one pulse-signal input and a one-line summary.
 */
using System;
using System.Drawing;
using BraneRix.ComponentModel;
using BraneRix.ComponentModel.FullTypes;
using BraneRix.ComponentModel.ViewModels;
using BraneRix.SignalProcessing;
using BraneRix.DetectorLibrary;
using BraneRix.CommonStrings;

namespace BraneRix.PSGDetectors
{
    public class BradyTachyCardiaSettings : AppDetectorSettings
    {
        #region Variables

        /// <summary>
        /// Field names do not match property names: m_TachyMaxdur backs MinimumTachyCardiaDuration,
        /// and m_TachyDur backs MinimumTachyCardiaInterval; the Brady pair follows the same
        /// pattern.
        /// </summary>
        private double m_TachyMaxdur = 20;
        private double m_TachyDur = 10;
        private double m_BradyMaxdur = 20;
        private double m_BradyDur = 10;
        private double m_TachyThreshold = 100;
        private double m_BradyThreshold = 40;



        #endregion

        #region Public properties

        /// <summary>
        /// Setters take any value with no range check, and the property page stores whatever
        /// parses.
        /// </summary>
        public double MinimumTachyCardiaDuration
        {
            get { return m_TachyMaxdur; }
            set { m_TachyMaxdur = value; }
        }
        public double MinimumTachyCardiaInterval
        {
            get { return m_TachyDur; }
            set { m_TachyDur = value; }
        }
        public double MinimumBradyCardiaDuration
        {
            get { return m_BradyMaxdur; }
            set { m_BradyMaxdur = value; }
        }
        public double MinimumBradyCardiaInterval
        {
            get { return m_BradyDur; }
            set { m_BradyDur = value; }
        }
        public double TachyCardiaThreshold
        {
            get { return m_TachyThreshold; }
            set { m_TachyThreshold = value; }
        }

        public double BradyCardiaThreshold
        {
            get { return m_BradyThreshold; }
            set { m_BradyThreshold = value; }
        }
        #endregion

        #region Load
        protected override void Load()
        {
            // General
            m_TachyMaxdur = LoadIfExists("Tachycardia_MinMaxarousalint", 20);//20
            m_TachyDur = LoadIfExists("Tachycardia_Minarousalint", 10);        //10
            m_BradyMaxdur = LoadIfExists("Bradycardia_MinMaxarousalint", 20);
            m_BradyDur = LoadIfExists("Bradycardia_Minarousalint", 10);
            m_TachyThreshold = LoadIfExists("setting_tachycardiatreshold", 100);//100
            m_BradyThreshold = LoadIfExists("setting_Bradycardiatreshold", 40);//40
        }
        #endregion
        #region Save
        protected override void Save()
        {

            SaveIfDirty("Tachycardia_MinMaxarousalint", m_TachyMaxdur, 20);//20
            SaveIfDirty("Tachycardia_Minarousalint", m_TachyDur, 10);//10
            SaveIfDirty("Bradycardia_MinMaxarousalint", m_BradyMaxdur, 20);
            SaveIfDirty("Bradycardia_Minarousalint", m_BradyDur, 10);
            SaveIfDirty("setting_tachycardiatreshold", m_TachyThreshold, 100);//100
            SaveIfDirty("setting_Bradycardiatreshold", m_BradyThreshold, 40);//40
        }


        #endregion
        protected override void CreateMarkerDescriptions()
        {
            // Both markers use 10 seconds and the same two flags; they differ only in kind, name
            // and color, green for bradycardia and red for tachycardia.
            this.AddMarkerDescription(Arrhythmia.Bradycardia, Strings.BradycardiaName, Color.Green, TimeSpan.FromSeconds(10), true, false);
            this.AddMarkerDescription(Arrhythmia.Tachycardia, Strings.TachycardiaName, Color.Red, TimeSpan.FromSeconds(10), true, false);
        }

        protected override void CreateInputSources()
        {
            AddInputSource(KnownInputs.Describe(KnownInputs.PulseSignal, true));

        }

        protected override string GetSettingsSummary()
        {
            // Argument order fixes the placeholders: {0} is the tachycardia threshold, {1} the
            // tachycardia minimum duration, {2} the bradycardia threshold and {3} the bradycardia
            // minimum duration. With defaults these are 100, 20, 40 and 20.
            return string.Format(Strings.CardiaDescription, this.TachyCardiaThreshold, this.MinimumTachyCardiaDuration, this.BradyCardiaThreshold, this.MinimumBradyCardiaDuration);
        }
    }
}
