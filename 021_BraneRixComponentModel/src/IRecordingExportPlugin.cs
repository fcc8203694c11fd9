/*
 * Describes an export format: capabilities, file filter and extension, a sampling-rate rule, a
 * factory for exports and the exported size as UInt64.
 */
#region Namespaces

using System;


#endregion

namespace BraneRix.ComponentModel
{
	public interface IRecordingExportPlugin : IPlugin
	{
		RecordingExportCaps Caps { get; }
		IRecordingExport CreateExport();
        string Filter { get; }
        string Extension { get; }
        string[] MainTypeFilters { get; }
        bool ForceSameSamplingRates { get; }

        UInt64 GetExportedSize( ISignal[] signals, Period period );
	}
}
