using System;

namespace Lorvitor.ComponentModel
{
	/// <summary>
	/// Flags that an exporter combines to state what it can do; for example, Signals | Markers is
	/// 5.
	/// </summary>
	[Flags]
	[FlagsBaseEnum(0, null)]
	public enum RecordingExportCaps
	{
		Signals = 1 << 0,
		Parameters = 1 << 1,
		Markers = 1 << 2,
		AsyncExport = 1 << 3,
		SingleFile = 1 << 4,
		Progress = 1 << 5,
		AllMarkers = 1 << 6,
		NoDerivedSignals = 1 << 7,
		// named by ExportProgressDialog: the exporter takes the active scoring's markers / markers filtered by type
		ScoringMarkers = 1 << 8,
		FilterTypes = 1 << 9,
		// named by the LorvitorExportPlugin (".lorvitor" export): it can be exported, signals carry labels, several
		// periods / several signals may be chosen for one export
		Exportable = 1 << 10,
		SignalLabeling = 1 << 11,
		AllowsMultiplePeriods = 1 << 12,
		AllowsMultipleSignals = 1 << 13,
		DerivedSignalsOnly = 1 << 14,
		Period = 1 << 15,
		Subject = 1 << 16,
		ExportScale = 1 << 17, ExportResponse = 1 << 18,
		// named by EBMExportPlugin: only a dated backup may change the date, the format is continuous, the period may be restricted
		ChangeDateBackupOnly = 1 << 19,
		ContinuousFormat = 1 << 20,
		RestrictedPeriod = 1 << 21,
		// named by the WatermarkExportPlugin (the older names of Markers, Signals, Exportable; ReadOnly: it writes no recording back)
		ExportEvents = Markers, ExportSignals = Signals, IsChoosableForExport = Exportable, ReadOnly = 1 << 22
	}
}
