/*
 * Describes an export plugin to its host: its capability flags, fixed ID, display name, file
 * filter and version, plus a size estimate before export, and CreateExport hands out a new
 * MITBIHFormat16Export for each call.
 */
using System;

using BraneRix.CommonStrings;
using BraneRix.ComponentModel;

namespace BraneRix.DataEngine.MIT_BIH_Format16Plugin
{
	public class MITBIHFormat16ExportPlugin : RecordingExportPlugin
	{
		#region Construction

		/// <summary>
		/// Constructor
		/// </summary>
		public MITBIHFormat16ExportPlugin ( ) : base ( ) { }
		#endregion

		public override RecordingExportCaps Caps 
		{
			get { return RecordingExportCaps.ExportRange | RecordingExportCaps.SupportMultipleSignals | RecordingExportCaps.ExportWithAnnotations | RecordingExportCaps.SupportMultipleSignalSources; }
		}

		public override IRecordingExport CreateExport ( )
		{
			return new MITBIHFormat16Export ( );
		}

		public override string ID 
		{
			get { return "23296560-4a81-4213-b1f0-8001f448b0e7" ; }
		}

		public override string Name
		{
			get { return Strings.MITExportName; }
		}

		public override string Filter
		{
			get { return Strings.FileFormat_MITFilter ; }
		}

		public override Version Version
		{
			get { return new Version ( 2, 0, 0 ); }
		}

		public override string[] MainTypeFilters
		{
			get { return new string[2] { "ECG", "RESP" }; }
		}

		public override bool ForceSameSamplingRates
		{
			get { return true; }
		}

		#region Methods

		/// <summary>
		/// A null or empty signal array yields 0; otherwise each signal adds its own byte count to
		/// the total.
		/// </summary>
		public override ulong GetExportedSize ( ISignal[] signals, Period period )
		{
			ulong size = 0;

			if ( signals != null && signals.Length > 0 )
			{
				foreach ( ISignal signal in signals )
				{
					// Signals without sessions add nothing, and only the first session's sampling
					// rate is used.
					if ( signal.Sessions.Count > 0 )
					{
						// For example, a 10 s period at 250 Hz gives 10 × 250 × 2 = 5000 bytes;
						// the cast to ulong drops any fractional part.
						size += ( ulong ) ( period.Duration.TotalSeconds * signal.Sessions [ 0 ].SamplingRate * 2 ); // 2 byte per sample
					}
				}
			}

			return size;
		}

		#endregion
	}
}
