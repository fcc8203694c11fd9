using System.Linq;

namespace Lorvitor.ComponentModel
{
	// The rest of DetectorSettings that AnalysisEngine calls.
	public abstract partial class DetectorSettings
	{
		/// <summary>
		/// Resolves ScoringLocation from ScoringLocationGroup: the type of the first signal of the
		/// recording that the named group holds. False (ScoringLocation unchanged) when the group is
		/// unknown or no signal matches.
		/// </summary>
		public bool SetScoringLocation(ISignalGroups groups, ISignals signals)
		{
			var group = groups?.Find(ScoringLocationGroup);
			var signal = group == null || signals == null ? null : signals.FirstOrDefault(s => group.Contains(s.Info.Type));
			if (signal == null)
			{
				return false;
			}
			ScoringLocation = signal.Info.Type;
			return true;
		}
	}
}
