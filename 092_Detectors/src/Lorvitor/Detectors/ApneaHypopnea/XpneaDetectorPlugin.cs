/*
 * Registers the apnea/hypopnea detector under the respiratory category. It declares a dependency
 * on the SpO2 and effort detectors by their plugin IDs, and creates a new detector and default
 * settings on each call.
 */
using System;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;

namespace Lorvitor.Detectors.ApneaHypopnea
{
    /// <summary>
    /// The Apnea Hypopnea Detector plugin class.
    /// </summary>
    public class XpneaDetectorPlugin : DetectorPlugin
    {
        public override string[] DependsOn
        {
            // A new array is built on every read; these strings must match the ID properties of
            // the plugins they name.
            get { return new [] { "Lorvitor.Detectors.Spo2", "Lorvitor.Detectors.Effort" }; }
        }

        public override string Category
        {
            get { return Strings.Respiratory; }
        }

        public override IDetector CreateDetector()
        {
            return new XpneaDetector();
        }

        public override DetectorSettings CreateSettings()
        {
            return new XpneaDetectorSettings();
        }

        public override string ID
        {
            get { return "Lorvitor.Detectors.ApneaHypopnea"; }
        }

        public override string Name
        {
            get { return Strings.DetectorApneaHypopnea; }
        }

        public override Version Version
        {
            get { return new Version(2,0,0); }
        }
    }
}
