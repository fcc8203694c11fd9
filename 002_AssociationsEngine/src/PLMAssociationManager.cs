// Written from its callers (the PLM wizard pages and tool): the tool's settings, the leg signals offered, and a run
// that scores periodic limb movements on each chosen signal through PLMLocator.
using System;
using System.Collections.Generic;
using System.Linq;
using BraneRix.DetectorLibrary.Components;
using Lorvitor.ComponentModel;

namespace Associations.Engine
{
    public class PLMAssociationManager
    {
        private readonly IMarkers _scoring;

        public PLMAssociationManager(IMarkers scoring, IEnumerable<ISignal> signals, PLMToolSettings settings)
        {
            _scoring = scoring;
            Signals = signals.ToList();
            Settings = settings;
        }

        public PLMToolSettings Settings { get; set; }

        public List<ISignal> Signals { get; }

        public void Run(List<ISignal> signals, IProgress<double> progress)
        {
            foreach (var signal in signals)
            {
                var type = signal.Info.Type;
                var lms = _scoring.Find(Period.Any, Period.Relation.Overlaps, FullTypes.LimbMovement.Default & type).ToMarkers().Select(m => m.Period).ToList();
                new PLMLocator(Settings).ProcessAndScoreAll(lms, type, _scoring, m => _scoring.Add(m), progress);
            }
        }
    }
}
