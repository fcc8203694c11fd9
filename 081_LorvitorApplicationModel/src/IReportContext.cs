/*
 * Bundles, read-only, what a report uses: statistics, analysis periods, the recording period, the
 * workspace and a property bag.
 */
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.UI;

namespace Lorvitor.ApplicationModel {
	public interface IReportContext {
		IStatistics Statistics { get; }
		Period[] AnalysisPeriods { get; }
		RecordingPeriod Period { get; }
		IWorkspace Workspace { get; }
		PropertyBag Properties { get; }
	}
}
