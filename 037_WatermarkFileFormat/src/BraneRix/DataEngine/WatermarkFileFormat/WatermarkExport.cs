/*
 * Exports a recording as one folder set per night, holding raw 16-bit sample files, a text header
 * per signal and one XML annotation file per night. ExportData finds the night periods, and
 * _createFolders turns each non-empty one into a ChannelStorage in _destinations. _saveSignals and
 * _saveMarkers then loop over that shared list, so _createFolders must run first and each export
 * replaces the list. Options in _signalsList, found by signal type, decide which signals are
 * skipped and which limits, names and flags go into each header. Samples are scaled so that
 * PhysicalMaximum maps to 32767, and the header records the ranges a reader needs to undo this.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using BraneRix.DataEngine;
using IWorkspaceProvider = BraneRix.ComponentModel.IWorkspaceProvider;
using IWorkspace = BraneRix.ComponentModel.IWorkspace;
using SignalTypes = Lorvitor.ComponentModel.SignalTypes;

namespace BraneRix.DataEngine.WatermarkFileFormat
{
    /// <summary>
    /// Keeps the workspace given through SetWorkspace, the destinations of the current export and a
    /// fixed table of channel options built once by the constructor.
    /// </summary>
    public class WatermarkExport : ExportBase, IWorkspaceProvider
    {
        private IWorkspace _workspace;
        /// <summary>
        /// One entry per non-empty night period. _createFolders clears and refills it on every
        /// export, so it only ever holds the latest run.
        /// </summary>
        private List<ChannelStorage> _destinations = new List<ChannelStorage>();
        /// <summary>
        /// Searched by signal type in _getSignalInfo, which returns the first matching entry, so a
        /// type listed twice would only ever use its first entry.
        /// </summary>
        private List<ChannelOptions> _signalsList = new List<ChannelOptions>();

        public WatermarkExport()
            : base()
        {
            _fillSignalsList();
        }

        
        /// <summary>
        /// Entries built from a type alone take ChannelOptions' defaults. The others set the values
        /// later read back through IsEnabled, IsInverted, GetLowLimit, GetHighLimit, GetOffset and
        /// GetName. Because lookup goes by type, the order of entries does not change the output.
        /// </summary>
        private void _fillSignalsList()
        {
            _signalsList.Add(new ChannelOptions(SignalTypes.Audio));
            _signalsList.Add(new ChannelOptions(SignalTypes.Position));
            _signalsList.Add(new ChannelOptions(SignalTypes.Elevation));
            _signalsList.Add(new ChannelOptions(SignalTypes.SaturationBB));
            _signalsList.Add(new ChannelOptions(SignalTypes.Gravity_X));
            _signalsList.Add(new ChannelOptions(SignalTypes.Gravity_Y));
            _signalsList.Add(new ChannelOptions(SignalTypes.Gravity_Z));
            _signalsList.Add(new ChannelOptions(SignalTypes.CannulaFlow, true, -1, 1, true, StringDecoder.DecodeString(-687189580), 0.1));
            _signalsList.Add(new ChannelOptions(SignalTypes.Saturation, true, 70, 100, true, StringDecoder.DecodeString(-687189580), 5));
            _signalsList.Add(new ChannelOptions(SignalTypes.Pulse, true, 30d, 120, true, StringDecoder.DecodeString(-687189580), 5));
            _signalsList.Add(new ChannelOptions(SignalTypes.Phase, true, 0, 200, true, StringDecoder.DecodeString(-687189580), 10));
            _signalsList.Add(new ChannelOptions(SignalTypes.Activity, true, 0, 2, true, StringDecoder.DecodeString(-687189580), 0.01));
            _signalsList.Add(new ChannelOptions(SignalTypes.EtCO2, true, 20, 60, true, StringDecoder.DecodeString(-687189580), 1));
            _signalsList.Add(new ChannelOptions(SignalTypes.HeartRate, true, 30, 120, true, StringDecoder.DecodeString(-687189580), 1));
            _signalsList.Add(new ChannelOptions(SignalTypes.MaskPressure, true, 0, 20, true, StringDecoder.DecodeString(-687189580), 0.1));
            _signalsList.Add(new ChannelOptions(SignalTypes.PositionDiscrete, true, 0, 6, false, StringDecoder.DecodeString(-687189580), 1));
            _signalsList.Add(new ChannelOptions(SignalTypes.RIPFlow, true, -0.0002d, 0.0002d, true, StringDecoder.DecodeString(-687189580), 0.000001));
            _signalsList.Add(new ChannelOptions(SignalTypes.RIPSum, true, -0.0002d, 0.0002d, true, StringDecoder.DecodeString(-687189580), 0.000001));
            _signalsList.Add(new ChannelOptions(SignalTypes.AbdomenBeltAC, true, -0.0002d, 0.0002d, true, StringDecoder.DecodeString(-687189580), 0.000001));
            _signalsList.Add(new ChannelOptions(SignalTypes.ThoraxBeltAC, true, -0.0002d, 0.0002d, true, StringDecoder.DecodeString(-687189580), 0.000001));
            _signalsList.Add(new ChannelOptions(SignalTypes.Pleth, true, -10000, 20000, true, StringDecoder.DecodeString(-687189580), 1));
            _signalsList.Add(new ChannelOptions(SignalTypes.AudioVolume, true, 0, 0.001, true, StringDecoder.DecodeString(-687189580), 0.000001));
        }

        /// <summary>
        /// GetNightPeriods on the Signals wrapper splits the recording into nights. The steps after
        /// that share _destinations and must keep this order: folders first, then signal files,
        /// then annotations.
        /// </summary>
        protected override void ExportData(string path, IRecordingInfo info, ISignal[] signals, Marker[] markers, Period period, IProgress<double> progress, System.Threading.CancellationToken token)
        {
            Signals xSignals = new Signals();
            xSignals.AddRange(signals);

            Days days = xSignals.GetNightPeriods(null);
            // With no night found the export ends before any folder or file is created.
            if (days.Count == 0)
            {
                return;
            }

            // folders
            _createFolders(days.Periods, path, info);
            // signals
            _saveSignals(signals);
            // events
            _saveMarkers(markers, signals);
        }

        /// <summary>
        /// index starts again at 0 for each destination, so the n-th kept signal has the same
        /// segment and record slot in every night folder. Its header is written before its samples.
        /// </summary>
        private void _saveSignals(ISignal[] signals)
        {
            int index;
            string signalPath;
            string tracktablePath;
            // cut appropriate signals
            ISignal[] signalsToSave = _getRequiredSignals(signals);

            foreach (ChannelStorage destination in _destinations)
            {
                // for each Signal
                index = 0;
                foreach (ISignal signal in signalsToSave)
                {
                    tracktablePath = destination.GetSegmentPath(index);
                    _writeTracktable(signal, tracktablePath, destination);

                    signalPath = destination.GetRecordPath(index);
                    _writeSignal(signal, signalPath, destination);
                    index++;
                }
            }
        }

        /// <summary>
        /// Only signals whose options entry exists and reports disabled are dropped. Types with no
        /// entry are kept, input order is preserved, and an empty input gives an empty array.
        /// </summary>
        private ISignal[] _getRequiredSignals(ISignal[] signals)
        {
            List<ISignal> signalsToSave = new List<ISignal>();
            ChannelOptions signalInfo = default(ChannelOptions);
            bool add = true;

            foreach (ISignal signal in signals)
            {
                signalInfo = _getSignalInfo(signal);
                add = true;

                if (signalInfo != null && !signalInfo.IsEnabled())
                {
                    add = false;
                }

                if (add)
                {
                    signalsToSave.Add(signal);
                }
            }

            return signalsToSave.ToArray();            
        }

        private ChannelOptions _getSignalInfo(ISignal signal)
        {
            // Returns null when no entry's SType compares equal to the signal type. Every caller
            // checks for that null and falls back to defaults.
            return _signalsList.Find(s => s.SType.CompareTo(signal.Info.Type) == 0);
        }

        /// <summary>
        /// Any existing file is deleted first, and errors from that step are ignored because
        /// FileMode.Create truncates the file anyway. The destination period is then read in
        /// 10-second windows from From until start reaches To. The last window is also a full 10 s.
        /// For example, 256 Hz gives windows of about 2560 samples.
        /// </summary>
        private void _writeSignal(ISignal signal, string path, ChannelStorage destination)
        {
            TimeSpan period = TimeSpan.FromSeconds(10);

            try
            {
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
            }
            catch { };

            FileStream fs = null;
            fs = new FileStream(path, FileMode.Create, FileAccess.Write);

            try
            {
                SerialSignalReader reader = new SerialSignalReader(signal, destination.GetPeriod());

                DateTime start = destination.GetPeriod().From;
                while (start < destination.GetPeriod().To)
                {
                    // If the export stops, the method returns and the finally block closes the
                    // partly written file.
                    if (!IsExporting)
                    {
                        return;
                    }

                    long nSampleStart = reader.DateToSampleIndex(start);
                    long nSampleStop = reader.DateToSampleIndex(start + period);
                    // The sample count is the difference between two index lookups, so rounding
                    // inside DateToSampleIndex decides the exact size of each window. Invalid data
                    // comes back as zeros.
                    double[] data = reader.ReadSamples(nSampleStart, (int)(nSampleStop - nSampleStart), ReadOptions.ZeroFillInvalidData);
                    
                    _saveSignalData(fs, data, signal);
                    
                    start += period;
                }

                if (!IsExporting)
                {
                    return;
                }
            }
            catch { throw; }
            finally
            {
                if (fs != null)
                {
                    fs.Close();
                }
            }
        }

        /// <summary>
        /// writes signal buffer to the file
        /// </summary>
        private void _saveSignalData(FileStream fs, double[] buffer, ISignal signal)
        {
            // The divisor maps PhysicalMaximum to 32767, and the cast truncates toward zero. For
            // example, PhysicalMaximum 100 gives a divisor of about 0.0030519, so the value 50
            // becomes 16383.5 and is stored as 16383.
            short[] shortBuffer = new short[buffer.Length];

            double signalCoeff = signal.Info.PhysicalMaximum / 32767;

            int i;
            for (i = 0; i < buffer.Length; i++)
            {
                shortBuffer[i] = (short)(buffer[i] / signalCoeff);
            }

            byte[] newBuffer = new byte[shortBuffer.Length * 2];
            // Two bytes per sample in the platform's native byte order, which is the layout
            // WatermarkSession reads back.
            Buffer.BlockCopy(shortBuffer, 0, newBuffer, 0, newBuffer.Length);

            fs.Write(newBuffer, 0, newBuffer.Length);
        }

        /// <summary>
        /// Builds a plain key=value header, where each Append and the AppendLine after it form one
        /// line. v0 and v1 give the physical range, v2 and v3 the scaled limits from
        /// _getMinForLabel and _getMaxForLabel, and start and t0 give the period start in two
        /// formats. The file is written as ASCII, which turns any non-ASCII character into '?'.
        /// That is why the degree sign in the unit is replaced first.
        /// </summary>
        private void _writeTracktable(ISignal signal, string path, ChannelStorage destination)
        {
            StringBuilder sb = new StringBuilder("XTemp5d coeff=0d label=");
            sb.AppendLine(signal.Info.Type.ToString());
            sb.Append(StringDecoder.DecodeString(-687189611));
            sb.AppendLine(_getCorrectLabel(signal.Info.Label));
            sb.Append("units=");
            sb.AppendLine(signal.Info.Unit.Replace("°", "deg"));
            sb.Append("rate=");
            sb.AppendLine(BraneRix.ComponentModel.Utilities.DoubleValueToString(signal.Info.SamplingRate));
            sb.Append("length=");
            sb.AppendLine(_getLength(signal, destination.GetPeriod()).ToString());
            sb.AppendLine();
            // min and max give the raw int16 range, -32768 to 32767, that the samples were scaled
            // into.
            sb.Append("int16=1 scalesize=1 min=");

            sb.AppendLine(short.MinValue.ToString());
            sb.Append(" max=");
            sb.AppendLine(short.MaxValue.ToString());
            sb.Append(" v0=");
            sb.AppendLine(BraneRix.ComponentModel.Utilities.DoubleValueToString(signal.Info.PhysicalMinimum));
            sb.Append("v1=");
            sb.AppendLine(BraneRix.ComponentModel.Utilities.DoubleValueToString(signal.Info.PhysicalMaximum));
            sb.Append("v2=");
            sb.AppendLine(BraneRix.ComponentModel.Utilities.DoubleValueToString(_getMinForLabel(signal)));
            sb.Append("v3=");
            sb.AppendLine(BraneRix.ComponentModel.Utilities.DoubleValueToString(_getMaxForLabel(signal)));
            sb.Append("filter=");
            sb.AppendLine(_getFilterForLabel(signal));
            sb.Append("smooth=");
            sb.AppendLine(_getDiscreteLabel(signal));
            sb.Append("doc=");
            sb.AppendLine(string.Empty);
            sb.Append("discrete=");
            sb.AppendLine(_getFilterLabel(signal));
            sb.Append("ismontage=");
            sb.AppendLine(_getFilterLabel(signal));
            sb.Append("start=");
            // start uses seven fractional-second digits, while t0 is a compact form with six.
            sb.AppendLine(destination.GetPeriod().From.ToString(@"yyyy-MM-dd\THH:mm:ss.fffffff"));
            sb.Append("t0=");
            sb.AppendLine(destination.GetPeriod().From.ToString(@"yyyyMMddHHmmss.ffffff"));
            // Only PositionDiscrete gets these fixed tables. They are paired by position:
            // levelCodes, levelDesc and levelValue have 12 entries each, and scoreCodes and
            // scoreValue have 18 each.
            if (signal.Info.Type.IsMatch(SignalTypes.PositionDiscrete))
            {
                sb.AppendLine("levelCodes=1,0,1,2,3,4,5,28,39,40,41,51");
                sb.AppendLine("levelDesc=started,wake,n1,n2,n3,rem,supine,lside,lback,rside,rback,prone");
                sb.AppendLine("levelValue=0.5,-1,-4,-3,-2,-0.5,0,1,3,2,4,5");
                sb.AppendLine("scoreCodes=1,0,1,2,3,4,5,28,39,40,41,51,2000,2100,2101,2102,2103,2104");
                sb.AppendLine("scoreValue=0.5,-1,-4,-3,-2,-0.5,0,1,3,2,4,5,0.5,1,2,3,4,5");
                sb.AppendLine("seconds=150");
                sb.AppendLine("thresholds=-2,-1,-0.5,0,0.5,1,2,3,4,5");
            }
            
            File.WriteAllText(path, sb.ToString(), Encoding.ASCII);
        }

        private string _getCorrectLabel(string origLabel)
        {
            // Only a label equal to "%" is changed, to "percent". Every other label passes through
            // unchanged.
            if (string.Compare(origLabel, "%", StringComparison.CurrentCultureIgnoreCase) == 0)
            {
                return "percent";
            }

            return origLabel;
        }

        

        /// <summary>
        /// Returns "0d" only when an options entry exists and is not inverted. A missing entry or
        /// an inverted one gives "0.2". The header uses this value for both discrete= and
        /// ismontage=.
        /// </summary>
        private string _getFilterLabel(ISignal signal)
        {
            ChannelOptions signalInfo = _getSignalInfo(signal);
            if (signalInfo != null)
            {
                if (!signalInfo.IsInverted())
                {
                    return "0d";
                }

                return "0.2";
            }

            return "0.2";
        }

        private string _getDiscreteLabel(ISignal signal)
        {
            ChannelOptions signalInfo = _getSignalInfo(signal);
            if (signalInfo != null)
            {
                // Scales the low limit into the raw range. For example, a low limit of 70 with
                // PhysicalMaximum 100 gives 70 / 100 * 32767 = 22936.9, which is rounded to 22937.
                // The header writes this under smooth=, and a type with no options gets "1".
                double dRet = signalInfo.GetLowLimit() / signal.Info.PhysicalMaximum * 32767;
                return BraneRix.ComponentModel.Utilities.DoubleValueToString(Math.Round(dRet));
            }

            return BraneRix.ComponentModel.Utilities.DoubleValueToString(1);
        }

        /// <summary>
        /// Falls back to the same StringDecoder value that _fillSignalsList passes to every
        /// configured entry.
        /// </summary>
        private string _getFilterForLabel(ISignal signal)
        {
            ChannelOptions signalInfo = _getSignalInfo(signal);
            if (signalInfo != null)
            {
                return signalInfo.GetName();
            }
            return StringDecoder.DecodeString(-687189580);
        }

        private double _getMaxForLabel(ISignal signal)
        {
            ChannelOptions signalInfo = _getSignalInfo(signal);
            double dRet = 0;
            if (signalInfo != null)
            {
                // Same scaling as the low limit. For example, a high limit of 20 with
                // PhysicalMaximum 20 gives 32767. Without options, rates above 80 Hz use a tenth
                // of full scale: 3276.7, which Math.Round turns into 3277.
                dRet = signalInfo.GetHighLimit() / signal.Info.PhysicalMaximum * 32767;
            }
            else
            {
                if (signal.Info.SamplingRate > 80)
                {
                    dRet = 3276.7;
                }
                else
                {
                    dRet = 32767;
                }
            }            

            return Math.Round(dRet);
        }

        private double _getMinForLabel(ISignal signal)
        {
            ChannelOptions signalInfo = _getSignalInfo(signal);
            double dRet;
            if (signalInfo != null)
            {
                // The offset is scaled against PhysicalMinimum and the negative full scale. For
                // example, offset -10 with PhysicalMinimum -100 gives 0.1 * -32768 = -3276.8,
                // which is rounded to -3277. The fallback for rates above 80 Hz is also -3277, and
                // -32768 otherwise.
                dRet = signalInfo.GetOffset() / signal.Info.PhysicalMinimum * -32768;
            }
            else
            {
                if (signal.Info.SamplingRate > 80)
                {
                    dRet = -3276.8;
                }
                else
                {
                    dRet = -32768;
                }
            }

            return Math.Round(dRet);
        }

        /// <summary>
        /// Truncated product of duration and rate. For example, an 8-hour night at 10 Hz gives
        /// 28800 * 10 = 288000 samples.
        /// </summary>
        private long _getLength(ISignal signal, Period period)
        {
            return (long)(period.Duration.TotalSeconds * signal.Info.SamplingRate);
        }

        /// <summary>
        /// Writes one XML file per destination. The root holds GeneralData with the assembly
        /// version, then ScoringPath with the Epoch entries for gaps, markers and analysis bounds,
        /// followed by Montage. Gaps are found by merging all signal periods, clipping them to the
        /// night and inverting them within their enclosing span. Each non-empty gap becomes an
        /// Artifact epoch. Errors while computing gaps are swallowed, so the markers are still
        /// written.
        /// </summary>
        private void _saveMarkers(Marker[] result, ISignal[] signals)
        {
            foreach (ChannelStorage destination in _destinations)
            {
                XmlTextWriter writer = null;
                bool addAnalysisStart = true;
                bool addAnalysisStop = true;
                try
                {
                    writer = new XmlTextWriter(destination.GetStatePath(), Encoding.UTF8);
                    writer.WriteStartDocument();

                    // root
                    writer.WriteStartElement("PSGAnnotationDefinition");

                    // general
                    writer.WriteStartElement("GeneralData");
                    writer.WriteElementString("WexVersion", _concatAssemblyVersion());
                    writer.WriteEndElement();

                    // scoring path
                    writer.WriteStartElement("ScoringPath");

                    // gaps between signals
                    try
                    {
                        Signals tempSignals = new Signals();
                        tempSignals.AddRange(signals);
                        Periods allPeriods = tempSignals.ToPeriods();
                        allPeriods &= destination.GetPeriod();
                        Periods allPeriodsInvert = allPeriods.Inverted(allPeriods.Enclosing);

                        foreach (Period period in allPeriodsInvert)
                        {
                            if (period.IsEmpty)
                            {
                                continue;
                            }
                            _writeEvent(destination, writer, new Marker(period, new MarkerType("Artifact", "")));
                        }
                    }
                    catch { }

                    // Only markers that overlap the night are written. If any of them is
                    // AnalysisStart or AnalysisStop, the 1-second marker of that kind at the
                    // night's first or last second is not added.
                    foreach (Marker marker in result)
                    {
                        if (!destination.GetPeriod().Overlaps(marker.Period))
                        {
                            continue;
                        }                        
                        
                        _writeEvent(destination, writer, marker);

                        if (marker.Key.Type.IsTheSameTypeAs(FullTypes.Period.AnalysisStart))
                        {
                            addAnalysisStart = false;
                        }
                        if (marker.Key.Type.IsTheSameTypeAs(FullTypes.Period.AnalysisStop))
                        {
                            addAnalysisStop = false;
                        }
                    }

                    // add analysis markers
                    if (addAnalysisStart)
                    {
                        Marker analysisStart = new Marker(
                            new Period(destination.GetPeriod().From, destination.GetPeriod().From.AddSeconds(1)),
                            FullTypes.Period.AnalysisStart);
                        _writeEvent(destination, writer, analysisStart);
                    }

                    if (addAnalysisStop)
                    {
                        Marker analysisStop = new Marker(
                            new Period(destination.GetPeriod().To.AddSeconds(-1), destination.GetPeriod().To),
                            FullTypes.Period.AnalysisStop);
                        _writeEvent(destination, writer, analysisStop);
                    }
                    
                    // montage
                    writer.WriteStartElement("Montage");

                    // montage MontageChannelNames
                    _writeEvent(100003, "EEG F C", writer);
                    // These montage epochs use the overload with a fixed location and label and
                    // carry no times.
                    _writeEvent(100004, "EEG C A", writer);
                    _writeEvent(100005, "EEG C A", writer);
                    _writeEvent(100006, "EEG C A", writer);

                    // close montage
                    writer.WriteEndElement();

                    // close ScoringPath
                    writer.WriteEndElement();

                    // close root
                    writer.WriteEndElement();
                    writer.WriteEndDocument();
                }
                catch { throw; }
                finally
                {
                    // The writer is closed in every case, but a rethrown error still ends the loop
                    // over the remaining destinations.
                    if (writer != null)
                    {
                        writer.Close();
                    }
                }
            }            
        }

        private void _writeEvent(int location, string label, XmlTextWriter writer)
        {
            writer.WriteStartElement("Epoch");
            writer.WriteElementString("EpochLocation", location.ToString());
            writer.WriteElementString("EpochLabel", label);
            writer.WriteEndElement();
        }

        /// <summary>
        /// From and To are milliseconds from the night start. EpochUnit is filled only when the
        /// mapped type code is "Event": the location is then parsed as a SignalType and mapped to
        /// an attribute. Every epoch gets an empty comment and quality "Poor".
        /// </summary>
        private void _writeEvent(ChannelStorage destination, XmlTextWriter writer, Marker marker)
        {
            writer.WriteStartElement("Epoch");
            writer.WriteElementString("EpochLocation", marker.Key.Location.ToString());
            string type = BraneRix.ComponentModel.Constants.MarkerTypesToCode.TypeToCode(marker.Key.Type.ToString());
            writer.WriteElementString("EpochLabel", type);
            writer.WriteElementString("EpochFrom", _toMS(marker.Period.From, destination.GetPeriod().From).ToString());
            writer.WriteElementString("EpochTo", _toMS(marker.Period.To, destination.GetPeriod().From).ToString());
            string unit = "";
            if (type == "Event")
            {
                unit = BraneRix.ComponentModel.Constants.AttributeToType.TypeToAttribute(BraneRix.ComponentModel.SignalType.Parse(marker.Key.Location.ToString()));
            }
            writer.WriteElementString("EpochUnit", unit);
            writer.WriteElementString("EpochComment", "");
            writer.WriteElementString("EpochQuality", "Poor");
            writer.WriteEndElement();
        }

        private long _toMS(DateTime current, DateTime destination)
        {
            TimeSpan ms = (current - destination);
            // Clamped at zero. For example, a marker 90 s after the night start gives 90000, and
            // one 5 s before it gives 0.
            return Math.Max(0, (long)ms.TotalMilliseconds);
        }

        /// <summary>
        /// Returns the version of the executing assembly, or an empty string if anything in that
        /// chain fails.
        /// </summary>
        private string _concatAssemblyVersion()
        {
            try
            {
                return Assembly.GetExecutingAssembly().GetName().Version.ToString();
            }
            catch { }

            return string.Empty;
        }

        /// <summary>
        /// Folder IDs count from 1 over non-empty periods only, so skipped periods leave no gap in
        /// the numbering. A destination is added whether or not its folders were created. Only the
        /// locked flag records the result.
        /// </summary>
        private void _createFolders(System.Collections.Generic.IEnumerable<Period> periods, string path, IRecordingInfo info)
        {
            int folderID = 1;
            ChannelStorage destination;
            _destinations.Clear();
            foreach (Period period in periods)
            {
                if (period.IsEmpty)
                {
                    continue;
                }

                // create folders
                destination = new ChannelStorage(folderID, period, path, info.RecID);
                if (!_applyFoldersAndFilesStructure(destination))
                {
                    destination.SetLocked(false);
                }
                else
                {
                    destination.SetLocked(true);
                }

                _destinations.Add(destination);
                folderID++;                
            }
        }

        /// <summary>
        /// Returns true only when both directory paths are non-empty and both were newly created.
        /// An empty path, an existing directory or any exception gives false. The two checks run
        /// independently, so the data directory is still created when the channel directory already
        /// existed.
        /// </summary>
        private bool _applyFoldersAndFilesStructure(ChannelStorage destination)
        {
            bool bRetVal = true;
            try
            {
                if (!string.IsNullOrEmpty(destination.GetChannelDirectory()) && !Directory.Exists(destination.GetChannelDirectory()))
                {
                    Directory.CreateDirectory(destination.GetChannelDirectory());
                }
                else
                {
                    bRetVal = false;
                }

                if (!string.IsNullOrEmpty(destination.GetDataDirectory()) && !Directory.Exists(destination.GetDataDirectory()))
                {
                    Directory.CreateDirectory(destination.GetDataDirectory());
                }
                else
                {
                    bRetVal = false;
                }
            }
            catch 
            {
                bRetVal = false;
            }

            return bRetVal;
        }

        /// <summary>
        /// Only stores the reference. Nothing shown here reads it.
        /// </summary>
        public void SetWorkspace(IWorkspace workspace)
        {
            _workspace = workspace;
        }
    }
}
