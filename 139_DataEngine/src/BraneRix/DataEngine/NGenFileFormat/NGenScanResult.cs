namespace BraneRix.DataEngine.NGenFileFormat
{
    using System;
    using System.IO;
    using System.Xml;
    using System.Xml.XPath;
    using BraneRix.ComponentModel;

    /// <summary>
    /// Scan result for a session folder found by NGenScanner; the files passed in are the scoring,
    /// temporary, group and recording files found there.
    /// </summary>
    public class NGenScanResult : ScanResult
    {
        public NGenScanResult(RecordingLocation info, string[] fileNames)
            : base(info)
        {
            base.AddFiles(fileNames);
        }

        public override bool IsFolderBased
        {
            get
            { 
                return false;
            }
        }

        protected override string Type
        {
            get
            {
                return "PlaybackBoss Recording";
            }
        }

        public override bool IsNativeFormat
        {
            get
            {
                return true;
            }
        }

        public override Version Version
        {
            get
            {
                return new Version(1, 0, 0);
            }
        }

        protected override void OnLoadMarkers(ref IScorings scorings, ref ISignals signals)
        {
            string ext;
            
            ext = this.Info.Location.RecordingName;
            // The marker reader is pointed at the session folder, so ".ngen" is appended when the
            // recording name lacks it.
            if (!ext.EndsWith(".ngen"))
                ext += ".ngen";
            
            var reader = new S1XmlScoringReader(new RecordingLocation(this.Info.Location.Directory, ext));
            scorings.Load(reader);
        }

        protected override RecordingInfo OnLoadRecordingInfo(RecordingLocation location)
        {
            var directory = location.StoragePath;
            // The recording file lives inside the ".ngen" folder, so the suffix is added when the
            // storage path lacks it.
            if (!directory.EndsWith(".ngen"))
                directory += ".ngen";

            var file = Path.Combine(directory, "recording.xml");
            try
            {
                if (File.Exists(file))
                {
                    using (var fileStream = new FileStream(file, FileMode.Open, FileAccess.Read))
                    {
                        var serializer = new System.Xml.Serialization.XmlSerializer(typeof(RecordingInfo), new[] { typeof(SubjectInfo), typeof(RecordingLocation) });
                        // DTDs are refused and no resolver is set, so the file cannot pull in
                        // external entities while it is read.
                        var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
                        var result = serializer.Deserialize(XmlReader.Create(fileStream, settings)) as RecordingInfo;
                        fileStream.Close();
                        if (result != null)
                            result.Location = location;
                        return result;
                    }
                }
            }
            catch
            {
                try
                {
                    // A recording.xml that cannot be read is deleted so it does not fail again on
                    // the next load; a failure to delete is ignored and null is returned.
                    File.Delete(file);
                }
                catch
                {
                }
            }
            return null;
        }
    }
}
