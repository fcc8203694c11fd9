/*
 * Lists the detector plugins this assembly offers. GetAll builds a new list of new plugin
 * instances on each call, so a caller may change its list without affecting later calls.
 */
using System.Collections.Generic;

using Lorvitor.ComponentModel;
using Lorvitor.Detectors.Activity;
using Lorvitor.Detectors.ApneaHypopnea;
using Lorvitor.Detectors.BradyTachiCardia;
using Lorvitor.Detectors.Bruxism;
using Lorvitor.Detectors.Desaturation;
using Lorvitor.Detectors.LimbMovement;
using Lorvitor.Detectors.Position;
using Lorvitor.Detectors.PulseArtifact;
using Lorvitor.Detectors.RIP;
using Lorvitor.Detectors.SingleBodySource;
using Lorvitor.Detectors.Snoring;

namespace Lorvitor.Detectors
{
    public static class DetectorPlugins
    {
        /// <summary>
        /// Thirteen plugins are returned in this fixed order, and a detector appears here only once
        /// an instance of its plugin is added to this list.
        /// </summary>
        public static List<IPlugin> GetAll()
        {
            return new List<IPlugin>()
            {
                new ActivityDetectorPlugin(),
                new XpneaDetectorPlugin(),
                new BradyTachiCardiaDetectorPlugin(),
                new BruxismDetectorPlugin(),
                new DesaturationDetectorPlugin(),
                new LimbMovementDetectorPlugin(),
                new PositionDetectorPlugin(),
                new PulseArtifactDetectorPlugin(),
                new RipDetectorPlugin(),
                new SingleBodySourceDetectorPlugin(),
                new AdvancedSnoringDetectorPlugin(),
                new PWA.PulseWaveDetectorPlugin(),
                new ParadoxicalBreathingDetector.ParadoxicalBreathingDetectorPlugin(),
            };
        }

    }
}
