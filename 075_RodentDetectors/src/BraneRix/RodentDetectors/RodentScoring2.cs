using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using BraneRix.SignalProcessing;

namespace BraneRix.RodentDetectors
{
    #region [Bridge]

    /// <summary>
    /// This class is used only to pass values out of the detector's DoProcess method
    /// </summary>
    public class RodentScoring2Bridge
    {
        #region [Variables]

        /// <summary>
        /// The four lists are created empty in the constructor, so a reader can iterate them
        /// without checking for null unless a setter replaced one with null.
        /// </summary>
        List<double> deltaValues;
        List<double> thetaValues;
        List<double> emgValues;
        List<double> activityValues;

        DateTime startTime;
        SignalType signalType;
        double deltaModelValue;
        double thetaModelValue;
        double emgModelValue;

        #endregion

        /// <summary>
        /// Only the lists are initialized; StartTime keeps DateTime.MinValue and the model values
        /// stay 0 until the detector sets them.
        /// </summary>
        public RodentScoring2Bridge()
        {
            this.deltaValues = new List<double>();
            this.thetaValues = new List<double>();
            this.emgValues = new List<double>();
            this.activityValues = new List<double>();
        }

        #region [Properties]
        public List<double> DeltaValues
        {
            get { return deltaValues; }
            set { deltaValues = value; }
        }

        public List<double> ThetaValues
        {
            get { return thetaValues; }
            set { thetaValues = value; }
        }

        public List<double> EMGValues
        {
            get { return emgValues; }
            set { emgValues = value; }
        }

        public List<double> ActivityValues
        {
            get { return activityValues; }
            set { activityValues = value; }
        }

        public DateTime StartTime
        {
            get { return startTime; }
            set { startTime = value; }
        }

        public SignalType SignalType
        {
            get { return signalType; }
            set { signalType = value; }
        }
 
        public double DeltaModelValue
        {
            get { return deltaModelValue; }
            set { deltaModelValue = value; }
        }

        public double ThetaModelValue
        {
            get { return thetaModelValue; }
            set { thetaModelValue = value; }
        }

        public double EMGModelValue
        {
            get { return emgModelValue; }
            set { emgModelValue = value; }
        }

        #endregion
    }

    #endregion

    /// <summary>
    /// A plugin to detect events in a signal.
    /// </summary>
    public sealed class RodentScoring2DetectorPlugin : AppDetectorPlugin
    {
        /// <summary>
        /// Constructs an instance of this plugin
        /// </summary>
        public RodentScoring2DetectorPlugin() { }

        public override string Category
        {
            get { return TextResources.LocalizedText05; }
        }

        /// <summary>
        /// The plugin builds a RodentSleepScoringDetector2 but returns SleepDetectorSettings and
        /// RodentScoring2PropertyPage as its settings and UI, so these three must stay compatible
        /// with each other.
        /// </summary>
        public override IDetector CreateDetector()
        {
            return new RodentSleepScoringDetector2();
        }

        public override int HelpID
        {
            get { return 1703; }
        }

        public Image Image
        {
            get { return TextResources.GetBitmap(); }
        }

        public override DetectorSettings CreateSettings()
        {
            return new SleepDetectorSettings();
        }

        public override Control CreateUI()
        {
            return new RodentScoring2PropertyPage();
        }

        /// <summary>
        /// Gets the unique ID for this plugin
        /// </summary>
        public override string ID
        {
            // The load-protocol dialog searches saved protocols for this exact string, so changing
            // it hides every protocol that already uses this plugin.
            get { return PLUGINID; }
        }

        /// <summary>The ID, which the tuning sheet's plugin shares (its callers' name)</summary>
        public const string PLUGINID = "{C60C213B-72E6-46dc-854F-0AD376378BB4}";

        /// <summary>
        /// Gets the name of this plugin
        /// </summary>
        public override string Name
        {
            // The display name lacks the "2" that the type names carry; only ID is used to find
            // the plugin's entries in protocols.
            get { return "RodentScoring"; }
        }

        /// <summary>
        /// Gets the current version of this plugin
        /// </summary>
        public override System.Version Version
        {
            get { return new System.Version(1, 0, 0); }
        }

        /// <summary>
        /// Gets a description for this plugin
        /// </summary>
        public override string Description
        {
            get { return TextResources.LocalizedText12; }
        }
    }
}
