/*
 * Keeps one shared Periods collection per signal name, created empty on first request. A detector
 * phase can fill artifact periods there, and any other code asking for the same name gets the same
 * instance.
 */
using System;
using System.Collections.Generic;
using Lorvitor.ComponentModel;
using System.Linq;

namespace BraneRix.DetectorLibrary.Phases
{
    public class ArtifactManager
    {
        private Dictionary<string, Periods> _ArtifactPeriods;

        public ArtifactManager()
        {
            _ArtifactPeriods = new Dictionary<string, Periods>();
        }
        public Periods ArtifactsIn(string signal)
        {
            if (!_ArtifactPeriods.Keys.Contains(signal))
                _ArtifactPeriods[signal] = new Periods();
            return _ArtifactPeriods[signal];
        }
    }
}
