using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using IniParser = Lorvitor.ComponentModel.IniFile.IniFile;

/// <summary>
/// Written from its callers (JaegerScanResult, ChannelSession): the description of a Jaeger recording.
/// No part gives the layout of its files; chosen here, in its plainest working form (INI text, CRLF lines, invariant
/// numbers): &lt;name&gt;.hea holds [Recording] with Start (yyyy-MM-ddTHH:mm:ss) and Duration (seconds); &lt;name&gt;.jdf
/// holds one section per channel, in data order, with Label, Unit, Rate, Gain, Offset, BitDepth (16: two bytes a
/// sample, else one), Active, Kind, Threshold, Ceiling and Bias.
/// </summary>
internal static class RecordFormat
{
    internal sealed class ChannelHeader
    {
        public string Label;
        public string Unit;
        public double SamplingRate;
        public double Gain;
        public double Offset;
        public int BitDepth;
        public int IsActive;
        public int ChannelKind;
        public double Threshold;
        public double Ceiling;
        public double Bias;

        /// <summary>Bytes a sample takes in the data file.</summary>
        public int SampleSize => BitDepth == 16 ? 2 : 1;
    }

    internal sealed class RecordFile
    {
        public DateTime StartTime;
        public TimeSpan Duration;
        public readonly List<ChannelHeader> Channels = new List<ChannelHeader>();
    }
}

/// <summary>
/// Written from its callers: reads a recording's header (.jdf) and recording (.hea) files in the layout
/// RecordFormat describes. Null when either file is missing or the start can't be read.
/// </summary>
internal static class RecordingLoader
{
    internal static RecordFormat.RecordFile LoadRecording(string headerName, string recordingName)
    {
        if (!File.Exists(headerName) || !File.Exists(recordingName))
            return null;
        var recording = IniParser.ParseTextContent(File.ReadAllText(recordingName))["Recording"];
        if (recording == null || recording["Start"] == null
            || !DateTime.TryParseExact(recording["Start"].Value, "yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out var start))
            return null;
        var file = new RecordFormat.RecordFile { StartTime = start, Duration = TimeSpan.FromSeconds(Number(recording["Duration"]?.Value)) };
        foreach (var section in IniParser.ParseTextContent(File.ReadAllText(headerName)))
        {
            file.Channels.Add(new RecordFormat.ChannelHeader
            {
                Label = section["Label"]?.Value ?? section.Name,
                Unit = section["Unit"]?.Value ?? string.Empty,
                SamplingRate = Number(section["Rate"]?.Value),
                Gain = Number(section["Gain"]?.Value, 1),
                Offset = Number(section["Offset"]?.Value),
                BitDepth = (int)Number(section["BitDepth"]?.Value, 16),
                IsActive = (int)Number(section["Active"]?.Value, 1),
                ChannelKind = (int)Number(section["Kind"]?.Value),
                Threshold = Number(section["Threshold"]?.Value),
                Ceiling = Number(section["Ceiling"]?.Value),
                Bias = Number(section["Bias"]?.Value)
            });
        }
        return file;
    }

    private static double Number(string text, double empty = 0)
    {
        return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var value) ? value : empty;
    }
}
