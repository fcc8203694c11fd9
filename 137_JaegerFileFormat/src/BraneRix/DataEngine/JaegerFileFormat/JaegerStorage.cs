/*
 * Detects folders that hold one .jdf recording and loads them. JaegerScanner.ScanPath accepts a
 * folder only when it contains exactly one .jdf file, and then returns a JaegerScanResult that
 * lists every file in that folder. OnLoadRecordingInfo reads the header through RecordingLoader
 * and keeps it in _jaegerInfo. OnLoadSignals reuses that header and reloads it only when the cache
 * is still null. OnLoadSignals wraps each active channel in filters chosen from its header, and
 * OnLoadSubjectInfo parses an optional .ofr text file into subject details.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using log4net;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.SystemUtilities;
using BraneRix.DataEngine;

#pragma warning disable SA1649 // File name should match first type name
namespace BraneRix.DataEngine.JaegerFileFormat
{
	#pragma warning restore SA1403 // File may only contain a single namespace

	public class JaegerScanner : IScanner, IDisposable
	{
		public JaegerScanner()
		{

		}

		/// <summary>
		/// Returns at most one result, and an empty array unless the folder holds exactly one .jdf
		/// file with a non-empty base name. For example, a folder with night.jdf and other files
		/// yields one result named night that lists all of them, while a folder with two .jdf files
		/// yields none.
		/// </summary>
		public IScanResult[] ScanPath(string path)
		{
			List<IScanResult> scanResult = new List<IScanResult>();

			List<string> header = new List<string>();
			List<string> rest = new List<string>();

			rest.AddRange(Directory.GetFiles(path, "*.jdf"));
			if( rest.Count != 1 )
			{
			    return scanResult.ToArray();
			}
			string headerName = Path.GetFileNameWithoutExtension(rest[0]);

			if( String.IsNullOrEmpty(headerName) )
			{
			    return scanResult.ToArray();
			}

			// A second lookup by the derived name must also find exactly one file, and its base
			// name must match the first one case-insensitively; otherwise no result is returned.
			header.AddRange(Directory.GetFiles(path, headerName + ".jdf"));

			if (header.Count != 1 || rest.Count != 1)
			{
			    return scanResult.ToArray();
			}

			var headerFileName = Path.GetFileNameWithoutExtension(header[0]);
			var restFileName = Path.GetFileNameWithoutExtension(rest[0]);

			if (String.Compare(headerFileName, restFileName, StringComparison.CurrentCultureIgnoreCase) != 0)
			{
			    // file names are not the same .. weid ..
			    return scanResult.ToArray();
			}

			// not really a "scan result" because we are interested in a folder here, not in these specific matched files (just a possible preview)
			JaegerScanResult result = new JaegerScanResult(path, headerFileName, Directory.GetFiles(path, "*.*"));
			scanResult.Add(result);

		    return scanResult.ToArray();
		}

		public void Dispose()
		{
			throw new Exception();
		}
	}
}

internal sealed class JaegerScanResult : ScanResult
{
	/// <summary>
	/// Header parsed by RecordingLoader, filled by OnLoadRecordingInfo and reused by OnLoadSignals;
	/// it stays null until a load succeeds.
	/// </summary>
	private RecordFormat.RecordFile _jaegerInfo;

	public JaegerScanResult(string path, string name, string[] files)
		: base(new RecordingStorage(path, name))
	{
		AddFiles(files);
	}

	private static readonly ILog Log = LogManager.GetLogger(typeof (JaegerScanResult) );

	protected override string Type => "Jaeger";
	public override bool IsNativeFormat => false;
	public override Version Version => new Version(1, 0, 0);

	public override Boolean IsFolderBased
	{
		get
		{
			return true;
		}
	}

	protected override void OnLoadSignals(ref TemporaryScorings scorings, ref ISignals signals)
	{
		ISignal signal;
		BinaryReader fileReader;

		// The sample data file has no extension, and RecordingLoader needs both the .jdf and the
		// .hea file. Only the data path and the .jdf path are passed to AddFile later.
		var dataName = System.IO.Path.Combine(_recordingInfo.Storage.Directory, Info.Storage.RecordingName);
		var headerName = System.IO.Path.Combine(_recordingInfo.Storage.Directory, Info.Storage.RecordingName + ".jdf");
		var recordingName = System.IO.Path.Combine(_recordingInfo.Storage.Directory, Info.Storage.RecordingName + ".hea");

		fileReader = null;
		try
		{
			fileReader = FileReader.GetFileReader(dataName, false);

			if (_jaegerInfo == null)
			{
				_jaegerInfo = RecordingLoader.LoadRecording(headerName, recordingName);
			}

			// Without a header nothing can be decoded, so no signals are added.
			if (_jaegerInfo == null) return;

			var reader = new SampleReader(fileReader, _jaegerInfo);
			DateTime start = _jaegerInfo.StartTime;

			foreach (RecordFormat.ChannelHeader ch in _jaegerInfo.Channels)
			{
				// Only channels flagged exactly 1 are loaded; any other value skips the channel.
				if (ch.IsActive == 1)
				{
					try
					{
						signal = new ChannelSession2(new ChannelDescriptor(ch), start, reader);

						// The filter comes from the header. With both limits set it is a band-pass
						// whose lower edge is raised to at least 0.5, so Threshold 0.3 and Ceiling
						// 35 give 0.5 to 35 with length 512. With one limit it is a high-pass or
						// low-pass with length 256. With neither, kinds 4 and 10 get a default
						// low-pass and other kinds stay unfiltered.
						if( ch.Threshold > 0 && ch.Ceiling > 0 )
						    signal = new SignalFilter(signal, SignalFilter.FilterType.BandPass, Math.Max(0.5, ch.Threshold), ch.Ceiling, 512);
						else if( ch.Threshold > 0 && ch.Ceiling == 0 )
						    signal = new SignalFilter(signal, SignalFilter.FilterType.HighPass, ch.Threshold, ch.Threshold, 256);
						else if( ch.Threshold == 0 && ch.Ceiling > 0 )
						    signal = new SignalFilter(signal, SignalFilter.FilterType.LowPass, ch.Ceiling, ch.Ceiling, 256);
						else
						{
						    // make an attempt (or two) on the standard fror the lowpass
						    switch( ch.ChannelKind )
						    {
						        case 4:
						            signal = new SignalFilter(signal, SignalFilter.FilterType.LowPass, 2.0, 2.0, 256);
						            break;
						        case 10:
						            signal = new SignalFilter(signal, SignalFilter.FilterType.LowPass, 1.5, 1.5, 256);
						            break;
						    }
						}

					    // A powerline filter is stacked on top only when Bias is exactly 50 or 60,
					    // with Bias used as its frequency; any other value adds nothing.
					    if (ch.Bias == 50.0 || ch.Bias == 60.0)
						    signal = new SignalFilter(signal, SignalFilter.FilterType.Powerline, ch.Bias, 0.92 );

					    signals.Add(signal);
					}
					catch (Exception e)
					{
						  // A failing channel is logged and skipped, so the remaining channels
						  // still load.
						  Log.Error("SignalMapping", e);
					}
				}
			}

			// Reached only after the loop completes; the .hea file is not passed to AddFile here.
			AddFile(dataName);
			AddFile(headerName);
		}
		catch
		{
			// Exceptions from opening the file, loading the header or AddFile are swallowed here.
			// The reader is closed, and signals already added stay in the collection.
			if (fileReader != null)
			{
				fileReader.Close();
			}
		}
	}

	/// <summary>
	/// The format supplies no markers, so the task completes at once.
	/// </summary>
	protected override Task OnLoadMarkers(TemporaryScorings scorings, ISignals signals, CancellationToken cancelToken)
	{
		return Task.CompletedTask;
	}

	protected override async Task<SubjectInfo> OnLoadSubjectInfo()
	{
		// The .ofr file is optional; without it, or with too few fields, the result is null.
		var ofr = System.IO.Path.Combine(_recordingInfo.Storage.Directory, Info.Storage.RecordingName + ".ofr");

		SubjectInfo subjectInfo = null;

		if (File.Exists(ofr))
		{
			string text = File.ReadAllText(ofr, Encoding.UTF7);

			// Fields are separated by '^'. If that gives fewer than 13 parts, the text is split on
			// the backspace character instead.
			string[] fields = text.Split(new string[] { "^" }, StringSplitOptions.None);
			if (fields.Length < 13)
			{
				fields = text.Split(new string[] { "\x08" }, StringSplitOptions.None);
			}

			// At least 14 fields are needed. Only indices 0 to 4 and 6 to 8 are read, so field 5
			// is ignored.
			if (fields.Length > 13)
			{
				subjectInfo = new SubjectInfo()
				{
					LastName = fields[0].Trim(),
					FirstName = fields[1].Trim(),
					MiddleName = fields[2].Trim(),
					ID = fields[4].Trim(),
					Height = getHeight(fields[6].Trim()),
					Weight = getWeight(fields[7].Trim()),
					DateOfBirth = getDOB(fields[3].Trim()),
					Gender = getGender(fields[8].Trim())
				};

				// The .ofr file is recorded only when subject details were parsed from it.
				AddFile(ofr);
			}
		}

		return await Task.FromResult(subjectInfo).ConfigureAwait(false);
	}

	/// <summary>
	/// The test ignores case: any text starting with m is Male, and everything else, including an
	/// empty field, becomes Female.
	/// </summary>
	GenderType getGender(string text)
	{
		if (text.ToLower().StartsWith("m"))
			return GenderType.Male;

		return GenderType.Female;
	}

	/// <summary>
	/// Tries the three layouts in turn; the dd MMMM yyyy form depends on the current culture's
	/// month names. Text that matches none of them yields null rather than a default date.
	/// </summary>
	static DateTime? getDOB(string text)
	{
		DateTime dob;
		if (DateTime.TryParseExact(text.Trim(),
			new string[] { "yyyyMMdd", "dd MMMM yyyy", "yyyy-MM-dd" },
			CultureInfo.CurrentCulture,
			DateTimeStyles.None,
			out dob))
		{
			return dob;
		}

		return null;
	}

	/// <summary>
	/// Converts "value unit" to metres, so "180 cm" gives 1.8. Any other unit is taken as inches,
	/// so "70 in" gives 1.778. Text that is not exactly two parts, or has a non-integer number such
	/// as "1.80 m", gives 0.
	/// </summary>
	static double getHeight(string text)
	{
		string[] parts = text.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (parts.Length != 2)
			return 0.0;

		int value;
		if (!Int32.TryParse(parts[0], out value))
			return 0.0;

		if (parts[1].ToLower() == "cm")
			return value / 100.0;

		return value * 0.0254;
	}

	/// <summary>
	/// Converts "value unit" to kilograms, so "70 kg" stays 70. Any other unit counts as pounds, so
	/// "154 lb" gives about 69.85. Malformed text gives 0.
	/// </summary>
	static double getWeight(string text)
	{
		string[] parts = text.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (parts.Length != 2)
			return 0.0;

		int value;
		if (!Int32.TryParse(parts[0], out value))
			return 0.0;

		if (parts[1].ToLower() == "kg")
			return value;

		return value * 0.45359237;
	}

	protected override RecordingInfo OnLoadRecordingInfo(IRecordingStorage folder)
	{
		var headerName = System.IO.Path.Combine(folder.Directory, folder.RecordingName + ".jdf");
		var recordingName = System.IO.Path.Combine(folder.Directory, folder.RecordingName + ".hea");

		// Caches the header in _jaegerInfo so that OnLoadSignals can skip reloading it.
		_jaegerInfo = RecordingLoader.LoadRecording(headerName, recordingName);
		if (_jaegerInfo == null) return null;

	    // The ID joins the header's base name, a fixed tag and the start time as a compact ISO
	    // string.
	    var recordingInfo = new RecordingInfo(folder)
	    {
            RecID = System.IO.Path.GetFileNameWithoutExtension(headerName) + "_NeuroVirtual_" + _jaegerInfo.StartTime.ToCompactISOString(false),
			RecordingStart = _jaegerInfo.StartTime
		};

		// The stop time is set only for recordings longer than 10 seconds; shorter or zero
		// durations leave it unset.
		if (_jaegerInfo.Duration.TotalSeconds > 10)
		{
			recordingInfo.RecordingStop = _jaegerInfo.StartTime.Add(_jaegerInfo.Duration);
		}

		recordingInfo.Type = this.Type; 

		return recordingInfo;
	}
}
