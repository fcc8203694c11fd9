/*
 * Turns a byte stream from a serial monitor into recorded channels, samples and markers.
 * ProcessPackage gathers ASCII text into CRLF-terminated lines and hands each one to DecodeData,
 * which routes it by prefix. Control lines go into a time-keyed list, #Monitor and #Sensor lines
 * into one-time info objects, #Data lines into the column layout, and other tab-separated lines
 * into samples. The first #Data line registers a writer channel for each column that matches the
 * recording template, and only those columns are written later. Data lines are dropped until a
 * monitor line has been decoded, and the settings marker waits until both monitor and sensor info
 * exist.
 */
using log4net;
using Lorvitor.ComponentModel;
using Lorvitor.SystemUtilities;
using BraneRix.DataEngine.DataEntities;
using BraneRix.DataEngine.DeviceSupport;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Lorvitor.CommonStrings;


namespace BraneRix.Devices.SentecDevices
{
    public class SentecSerialDecoder: IQuadeZoerialDeviceDecoder
    {
        //General
        private bool mSystemInfoSet;
        /// <summary>
        /// Device type passed to the recording template lookup when channels are registered.
        /// </summary>
        private readonly string mDeviceTypeID;
        private readonly IRecordingWriter mWriter;

        // Filename handling
        private readonly string mSerial;

        //Decoding
        private readonly Dictionary<string, IWritableSignal> mSignals = new Dictionary<string, IWritableSignal>();
        /// <summary>
        /// Control entries keyed by their decoded time; an entry with a time already present is
        /// skipped, so each time keeps the first one received.
        /// </summary>
        private readonly SortedList<DateTime, MeasurementData> mSentecControlInformation = new SortedList<DateTime, MeasurementData>();
        /// <summary>
        /// Holds text that has been received but not yet ended by CRLF, carried over between
        /// packages.
        /// </summary>
        private readonly StringBuilder mLineDataBuffer = new StringBuilder();
        /// <summary>
        /// Added to every decoded control time; it is readonly and stays TimeSpan.Zero, so
        /// every time code is shifted by that value.
        /// </summary>
        private readonly TimeSpan mOffsetTime = TimeSpan.Zero;
        /// <summary>
        /// Column labels in the order of the first #Data line, with "#Data" and "#Status" kept as
        /// placeholders, so index i names field i of a data line.
        /// </summary>
        private readonly List<string> mHeaders = new List<string>();                //Holds the received headers
        /// <summary>
        /// Maps a column label to the writer channel id it got on the first header line; values of
        /// columns absent here are never written.
        /// </summary>
        private readonly Dictionary<string, int> mAvailableHeaders = new Dictionary<string, int>(); //Holds the data for understanding the data 

        SentecMonitorInfo mMonitorInfo;
        SentecSensorInfo mSensorInfo;
        SentecHeaderInfo mHeaderInfo;

        /// <summary>
        /// Starts false, so lines of a stream without a status column are written; a status column
        /// sets it on each line.
        /// </summary>
        private bool mIsDataStreaming = false;
        /// <summary>
        /// Status flags of the previous status field, compared position by position with the next
        /// one.
        /// </summary>
        private List<string> mStatusFlags = new List<string> ();

        /// <summary>
        /// The serial is passed to the recording template lookup when channels are registered.
        /// </summary>
        public SentecSerialDecoder(IRecordingWriter writer, string serial)
        {
            mWriter = writer;
            mDeviceTypeID = SentecConstants.DEVICE_TYPE_ID;
            mSerial = serial;
        }

        #region IDecoder Members

        public string DeviceID { get { return SentecConstants.DEVICE_TYPE_ID; } }
        public string Name { get { return SentecConstants.DEVICE_NAME; } }

        public SentecMonitorInfo MonitorInfo { get { return mMonitorInfo; } }

        public SentecSensorInfo SensorInfo { get { return mSensorInfo; } }

        public SentecHeaderInfo HeaderInfo { get { return mHeaderInfo; } }

        public Dictionary<string, IWritableSignal> Signals { get { return mSignals; } }
        public List<string> Headers { get { return mHeaders; } }

        public bool SystemInfoSet
        {
            get
            {
                return mSystemInfoSet;
            }
            set
            {
                mSystemInfoSet = value;
            }
        }


        public void Initialize()
        {
        }

        /// <summary>
        /// A package stamped DateTime.MinValue is dropped whole, text included. Example: a buffer
        /// of "A\r\nB" after appending gives one DecodeData call for "A" and keeps "B" until a
        /// later package brings its CRLF.
        /// </summary>
        public void ProcessPackage(int packageID, byte[] data, DateTime timeStamp)
        {
            if(timeStamp == DateTime.MinValue)
            {
                return;
            }

            var packageString = Encoding.ASCII.GetString(data);

            // Before appending, a buffer longer than 1000 characters is discarded, which caps the
            // text kept while no CRLF arrives; a partial line of that size is lost.
            if (mLineDataBuffer.Length > 1000) { mLineDataBuffer.Clear(); }
            if (!string.IsNullOrEmpty(packageString))
            {
                mLineDataBuffer.Append(packageString);
            }

            int idx;
            // Loops until no CRLF remains, so a package holding several lines decodes all of them
            // in order.
            do
            {
                var line_data = mLineDataBuffer.ToString();
                idx = line_data.IndexOf("\r\n");
                if (idx >= 0)
                {
                    string line = line_data.Substring(0, idx);
                    DecodeData(line, timeStamp);
                    // Removes the line together with its two-character terminator.
                    mLineDataBuffer.Remove(0, idx + 2); //Remove the too\r\n characters
                }
            }
            while (idx >= 0);
        }
        /// <summary>
        /// Lines with fewer than five tab-separated fields are ignored, header lines included.
        /// </summary>
        private void DecodeData(string line, DateTime timestamp)
        {
            // Control lines are not tab-split; they take their own path.
            if (line.StartsWith("sentec_sdm", StringComparison.OrdinalIgnoreCase))
            {
                DecodeControlInformation(line);
                return;
            }

            var fields = line.Split('\t');

            if (fields.Length < 5)
            {
                return;
            }

            // A repeated #Monitor or #Sensor line still matches its branch, but with the info
            // already set it falls out of the chain and is neither decoded nor treated as data.
            if (fields[0].StartsWith("#Monitor", StringComparison.OrdinalIgnoreCase))
            {
                if (mMonitorInfo == null)
                {
                    DecodeMonitorLine(fields);
                    return;
                }
            }
            else if (fields[0].StartsWith("#Sensor", StringComparison.OrdinalIgnoreCase))
            {
                if (mSensorInfo == null)
                {
                    DecodeSensorLine(fields);
                    return;
                }
            }
            else if (fields[0].StartsWith("#Data", StringComparison.OrdinalIgnoreCase))
            {
                // Every #Data line goes to the header decoder, which only extends or updates the
                // layout after the first one.
                DecodeHeaderLine(fields);
                return;
            }
            else if(mMonitorInfo != null && mMonitorInfo.SMBMajorVersionGreater(6))
            {
                DecodeData(fields, timestamp);
            }
        }

        /// <summary>
        /// Registers the writer channels and runs only after the first #Data line. For each column
        /// it picks the first template channel whose mapped signal type equals the one mapped from
        /// the column label and whose unit equals the column unit. It needs monitor info, so a
        /// #Data line that arrives before any #Monitor line registers nothing.
        /// </summary>
        private void WriteSystemInfoAsMarker()
        {
            if (mMonitorInfo != null && mHeaderInfo != null)
            {
                var template = SentecUtilities.GetRecordingTemplate(mDeviceTypeID, mSerial, true);

                foreach (var header in mHeaderInfo.Channels.Values)
                {
                    var channelInfo = template.Channels.FirstOrDefault(channelTemp => (SushMapping.GetSpecificSignalTypeFromXmlSignalNumber(SentecConstants.DEVICE_NAME, channelTemp.XmlSignalNumber, SentecConstants.DEVICE_TYPE_ID) == SushMapping.GetSpecificSignalTypeFromString(SentecConstants.DEVICE_NAME, header.Label, SentecConstants.DEVICE_TYPE_ID) && channelTemp.Unit == header.Unit));

                    var samplingArgs = new SampleAndHoldInfo 
                    { 
                        NewSessionInterval = TimeSpan.FromSeconds(30),
                        NewSessionAppendInterval = TimeSpan.FromSeconds(5)
                    };

                    // A column without a template match gets no id, so its values are dropped
                    // later.
                    if (channelInfo != null)
                    {
                        var channelId = mWriter.WriteChannelInfo(channelInfo, true, samplingArgs);
                        mAvailableHeaders.Add(header.Label, channelId);
                    }
                }
            }
        }
        /// <summary>
        /// The package time, not a time field of the line, stamps every sample and marker; field 0
        /// is skipped. Nothing happens until a header layout exists.
        /// </summary>
        private void DecodeData(string[] fields, DateTime userDefinedOffSetDateTime)
        {
            var dateTime = userDefinedOffSetDateTime;
            if (mHeaderInfo == null || dateTime == DateTime.MinValue)
            {
                return;
            }

            // Tries the settings marker on every data line until it has been written once.
            WriteSystemInfoAsMarker(dateTime);

            // The status column is looked up by name on each line, so its position follows the
            // header layout.
            var statusIndex = mHeaders.IndexOf("#Status");
            if (statusIndex > -1 && statusIndex < fields.Length)
            {
                var status = fields[statusIndex];
                WriteStatusAsMarker(status, dateTime);
            }

            // normal lines contain the data in the same amount as the headers
            if (mHeaders.Count == fields.Length)
            {
                //Start with 1 since 0 -> timeStamp
                for (int i = 1; i < fields.Length; i++)
                {
                    // While the latest status holds the streaming flag, every value of the line is
                    // skipped; the status column itself is never decoded as a value.
                    if (!mIsDataStreaming && mHeaders[i] != "#Status")
                    {
                        var slsQualityAndData = fields[i];
                        DecodeDataString(mHeaders[i], slsQualityAndData, dateTime);
                    }
                }
            }
        }

        /// <summary>
        /// Writes one settings marker per decoder, one second long from the given time, carrying
        /// the monitor and sensor properties. If sensor info is still missing, nothing happens and
        /// the next data line tries again. Setting SystemInfoSet to false lets the marker be
        /// written once more.
        /// </summary>
        private void WriteSystemInfoAsMarker(DateTime dateTime)
        {
            if (!mSystemInfoSet)
            {
                if (mSensorInfo != null && mMonitorInfo != null)
                {
                    var marker = new Marker(new Period(dateTime, dateTime.AddSeconds(1))
                        , FullTypes.Device.Settings, SignalTypes.TcCO2, null);
                    marker.Properties.Add(SentecConstants.K_BAROMETRIC_PRESSURE, mMonitorInfo.BarometricPressure);
                    marker.Properties.Add(SentecConstants.K_DSVERSION, mMonitorInfo.DSVersion);
                    marker.Properties.Add(SentecConstants.K_IVC_CORRECTION_OFFSET, mMonitorInfo.IVCCorrectionOffset);
                    marker.Properties.Add(SentecConstants.K_MPB_VERSION, mMonitorInfo.MPBVersion);
                    marker.Properties.Add(SentecConstants.K_SMB_VERSION, mMonitorInfo.SMBVersion);
                    marker.Properties.Add(SentecConstants.K_SPO2_AVERAGE, mMonitorInfo.SpO2Average);
                    marker.Properties.Add(SentecConstants.K_SENSOR_TYPE, mSensorInfo.SensorType);
                    marker.Properties.Add(SentecConstants.K_SERIAL_NO, mSensorInfo.SerialNumber);
                    marker.Properties.Add(SentecConstants.K_TEMPERATURE, mSensorInfo.SetTemperature);
                    marker.Properties.Add(SentecConstants.K_SOFTWAREVERSION, mSensorInfo.SoftwareVersion);

                    mWriter.WriteEvent(marker);
                    mSystemInfoSet = true;
                }
            }
        }

        /// <summary>
        /// Parts are split on both '=' and ','; any exception while parsing drops the line
        /// silently. Parts 2, 4, 5, 6, 8 and 11 become the minimum, maximum, average, deviation,
        /// duration in seconds and target; the other parts are not read.
        /// </summary>
        private void DecodeControlInformation(string line)
        {
            //Decode the control information if possible (since version 7 existent)
            try
            {
                var splittedLine = line.Split('=',',');

                //Need at least 11 values for a valid Control information line
                if (splittedLine.Length < 11)
                {
                    return;
                }

                // The first two characters of part 1 are skipped and the rest is read as
                // hexadecimal, so 0x1A gives 26; a failed parse leaves 0, which the next check
                // rejects.
                uint.TryParse(splittedLine[1].Substring(2), NumberStyles.HexNumber, CultureInfo.CurrentCulture, out uint timeCode);

                //Special case for those legacy-versions 
                if (timeCode == 0)
                {
                    return;
                }

                var dateTime = SentecUtilities.GetTimeFromSentecTimeCode(timeCode) + mOffsetTime;

                //Info already saved
                if (mSentecControlInformation.ContainsKey(dateTime))
                {
                    return;
                }

                var line_controlInformation = new MeasurementData();
                line_controlInformation.SetTimestamp(dateTime);

                // Only the minimum accepts the literal nan, in any letter case.
                if ((splittedLine[2]).ToLower() == "nan")
                {
                    line_controlInformation.SetMinimum(double.NaN);
                }
                else
                {
                    line_controlInformation.SetMinimum(DoubleUtils.DoubleStringToValue(splittedLine[2]));
                }
                line_controlInformation.SetMaximum(DoubleUtils.DoubleStringToValue(splittedLine[4]));
                line_controlInformation.SetAverage(DoubleUtils.DoubleStringToValue(splittedLine[5]));
                line_controlInformation.SetDeviation(DoubleUtils.DoubleStringToValue(splittedLine[6]));
                line_controlInformation.SetDuration(TimeSpan.FromSeconds(DoubleUtils.DoubleStringToValue(splittedLine[8])));
                line_controlInformation.SetTarget((MeasurementData.MeasurementTarget)int.Parse(splittedLine[11]));

                //save the control information
                mSentecControlInformation.Add(dateTime, line_controlInformation);
            }
            catch
            {   }
        }

        /// <summary>
        /// Flags are separated by spaces. A change in flag count writes a marker with the whole
        /// status; this includes the first status line, since the stored list starts empty. With
        /// equal counts, only the flags that differ position by position go into the marker.
        /// Example: previous A B and now A C gives a marker with C; A B again gives none.
        /// </summary>
        private void WriteStatusAsMarker(string status, DateTime dateTime)
        {
            var allStatusFlags = status.Split(' ').ToList();
            // This runs before the value loop, so it also decides whether DecodeData writes the
            // values of this same line.
            mIsDataStreaming = allStatusFlags.Contains(SentecConstants.C_COL_STREAMING);

            if (mStatusFlags.Count != allStatusFlags.Count)
            {
                CreateStatusMarker(dateTime, status);
            }
            else if(allStatusFlags.Count > 0)
            {
                var statusDelta = string.Empty;
                for (int i = 0; i < allStatusFlags.Count; i++)
                {
                    if (allStatusFlags[i] != mStatusFlags[i])
                    {
                        statusDelta +=(allStatusFlags[i] + " ");
                    }
                }
                statusDelta = statusDelta.Trim();
                if(!string.IsNullOrEmpty(statusDelta))
                {
                    CreateStatusMarker(dateTime, statusDelta);
                }
            }
            // Stored even when no marker was written, so the next line is compared with this one.
            mStatusFlags = allStatusFlags;
        }

        /// <summary>
        /// Writes a one-second notification marker carrying the status text under #Status.
        /// </summary>
        private void CreateStatusMarker(DateTime rDateTime, string status)
        {
            var marker = new Marker(new Period(rDateTime, TimeSpan.FromSeconds(1))
                , FullTypes.Device.Notification, SignalTypes.TcCO2, null);
            marker.Properties.Add("#Status", Strings.Status, status);
            mWriter.WriteEvent(marker);
        }
        
        /// <summary>
        /// Trailing '-', '+' and '?' characters are cut before parsing, so 45.2+? reads as 45.2.
        /// Columns whose unit equals U_MMHG are multiplied by the fixed factor before writing. The
        /// label must be a key of the header channels, which holds for every column except #Data
        /// and #Status.
        /// </summary>
        private void DecodeDataString(string label, string slsQualityAndData, DateTime recordingTimestamp)
        {
            // There are are corner cases in this devive where it erronously delivers two unit indicators [-+?] 
            // some labels have special cases
            slsQualityAndData = slsQualityAndData.TrimEnd(new char[] { '-', '+', '?' });
            DoubleUtils.TryParseInvariant(slsQualityAndData, out double value);
            // Values delivered in this unit are scaled before writing
            if (mHeaderInfo.Channels[label].Unit == SentecConstants.U_MMHG)
            {
                value *= 7.50061561303;
            }

            DecodeDataString(label, value, recordingTimestamp);
        }

        /// <summary>
        /// Writes only when the column has a channel id and the value is not NaN. If the writer
        /// reports that a session is needed, one is opened at the sample time first.
        /// </summary>
        private void DecodeDataString(string column, double value, DateTime recordingTimestamp)
        {
            if (mAvailableHeaders.TryGetValue(column, out int channelId) &&
                !double.IsNaN(value))
            {
                //Create a new session if needed
                if (mWriter.NeedsNewSession(channelId))
                {
                    mWriter.CreateNewSession(channelId, recordingTimestamp, false);
                }
                mWriter.WriteSampleAndHoldData(channelId, value, recordingTimestamp);
            }
        }

        /// <summary>
        /// Runs once; each field is matched by prefix and the prefix length is cut off. MPBVersion
        /// and BarometricPressure each have several prefixes, so the last matching field in the
        /// line wins. The text of the first field after #Monitor becomes the serial number.
        /// </summary>
        private void DecodeMonitorLine(string[] fields)
        {
            if (mMonitorInfo != null)
            {
                return;
            }
            mMonitorInfo = new SentecMonitorInfo();

            foreach (var item in fields)
            {
                if (item.StartsWith("#Monitor"))
                {
                    mMonitorInfo.SerialNumber = (item.Substring(8));
                }
                else if (item.StartsWith(SentecConstants.C_COL_10))
                {
                    mMonitorInfo.MPBVersion = (item.Substring(7));

                }
                else if (item.StartsWith(SentecConstants.C_COL_11))
                {
                    mMonitorInfo.SMBVersion = (item.Substring(7));
                }
                else if (item.StartsWith(SentecConstants.C_COL_12))
                {
                    mMonitorInfo.MPBVersion = (item.Substring(3));

                }
                else if (item.StartsWith(SentecConstants.C_COL_13))
                {
                    mMonitorInfo.BarometricPressure = (DecodeMeasurementUnit(item.Substring(4)));
                }
                else if (item.StartsWith(SentecConstants.C_COL_14))
                {
                    mMonitorInfo.BarometricPressure = (DecodeMeasurementUnit(item.Substring(8)));
                }
                else if (item.StartsWith(SentecConstants.C_COL_15))
                {
                    mMonitorInfo.BarometricPressure = (DecodeMeasurementUnit(item.Substring(3)));
                }
            }
        }

        /// <summary>
        /// Skips the first character and moves the text before the first C_COL_01 behind the rest,
        /// joined by a space. Returns empty when the text does not start with C_COL_0 or holds no
        /// C_COL_01.
        /// </summary>
        private string DecodeMeasurementUnit(string value_unit)
        {

            // E.g. '[-8.7 mmHg]'
            if (value_unit.StartsWith(SentecConstants.C_COL_0))
            {
                int space_idx = value_unit.IndexOf(SentecConstants.C_COL_01);
                if (space_idx > 0)
                {
                    string unit = value_unit.Substring(1, space_idx - 1);
                    return value_unit.Substring(space_idx + 1) + " " + unit;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// The first call builds the layout and registers channels. Later calls pass only the
        /// column fields to the single-field overload, which adds new labels or updates units but
        /// registers no channels.
        /// </summary>
        private void DecodeHeaderLine(string[] fields)
        {
            if(mHeaderInfo != null)
            {
                fields.Where(p => !p.Equals("#Data") && !p.Equals("#Status")).ToList().ForEach(DecodeHeaderLine);
                return;
            }

            mHeaderInfo = new SentecHeaderInfo();

            foreach (var item in fields)
            {
                if (item.StartsWith("#Data"))
                {
                    // The text from index 9 on is read as the time format.
                    mHeaderInfo.DateTimeFormat = DecodeTimeHeader(item.Substring(9));
                    // Kept as column 0 so that header indexes line up with data fields.
                    mHeaders.Add("#Data");
                }
                else if (item.StartsWith("#Status"))
                {
                    mHeaderInfo.StatusIsUsed = true;
                    mHeaders.Add("#Status");
                }
                else
                {
                    DecodeHeaderLine(item);
                }
            }
            // Writer channels are registered only on this first header line.
            WriteSystemInfoAsMarker();

            return;
        }

        /// <summary>
        /// Runs once; the text of the first field after #Sensor becomes the sensor type. The
        /// temperature text drops its first character before the unit is decoded, and every '?'
        /// becomes a degree sign.
        /// </summary>
        private void DecodeSensorLine(string[] fields)
        {
            if (mSensorInfo != null)
            {
                return;
            }

            mSensorInfo = new SentecSensorInfo();
                
            foreach (var item in fields)
            {
                if (item.StartsWith("#Sensor"))
                {
                    mSensorInfo.SensorType = (item.Substring(7));
                }
                else if (item.StartsWith(SentecConstants.C_COL_31))
                {
                    mSensorInfo.SerialNumber = (item.Substring(3));

                }
                else if (item.StartsWith(SentecConstants.C_COL_32))
                {
                    mSensorInfo.SoftwareVersion = (item.Substring(3));

                }
                else if (item.StartsWith(SentecConstants.C_COL_33))
                {
                    mSensorInfo.SetTemperature = (DecodeMeasurementUnit(item.Substring(1)).Replace('?', '°'));

                }
            }
        }        
        
        /// <summary>
        /// Returns the text between the first character and the first C_COL_01, or empty when the
        /// header does not start with C_COL_0 or holds no C_COL_01.
        /// </summary>
        private string DecodeTimeHeader(string timeheader)
        {
            if (timeheader.StartsWith(SentecConstants.C_COL_0))
            {
                var space_idx = timeheader.IndexOf(SentecConstants.C_COL_01);
                if (space_idx > 0)
                {
                    return timeheader.Substring(1, space_idx - 1);
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// The label is the text before C_COL_0, and the unit is the text between C_COL_0 and
        /// C_COL_01. A field lacking either marker is ignored and so is not added to mHeaders,
        /// which changes the column count that data lines must match. A known label keeps its place
        /// and only takes the new unit.
        /// </summary>
        private void DecodeHeaderLine (string item)
        {
            var brIdx = item.IndexOf(SentecConstants.C_COL_0);
            var brcIdx = item.IndexOf(SentecConstants.C_COL_01);

            if (brIdx >= 0 && brcIdx >= 0)
            {
                var generalModelChanneldName = item.Substring(0, brIdx);
                var unit = item.Substring(brIdx + 1, brcIdx - brIdx - 1);
                var channelInfo = new SentecHeaderInfo.ChannelInfo { Label = generalModelChanneldName, Unit = unit };


                if (!mHeaders.Contains(generalModelChanneldName))
                {
                    mHeaders.Add(generalModelChanneldName);
                    mHeaderInfo.Channels.Add(generalModelChanneldName, channelInfo);
                }
                else
                {
                    var existingChannelInfo = mHeaderInfo.Channels[generalModelChanneldName];
                    if(existingChannelInfo.Unit != unit)
                    {
                        existingChannelInfo.Unit = unit;
                    }
                }
            }
        }
        public void Connected() { }
        public void Disconnected() { }
        #endregion

        /// <summary>
        /// Returns the ids registered on the first header line, in dictionary order.
        /// </summary>
        public List<int> GetChannelIds()
        {
            return mAvailableHeaders.Values.ToList();
        }
    }
}
