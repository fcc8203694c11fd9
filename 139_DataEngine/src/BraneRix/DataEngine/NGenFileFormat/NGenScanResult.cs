/*
 * Describes one recording found by the scanner as a native, not folder-based recording of version
 * 1.0.0, and loads its parts on request. Markers are read through an S1XmlScoringReader pointed at
 * the recording's ".ngen" storage, and the recording details are deserialized from the
 * recording.xml kept in that folder. Both loaders re-append the ".ngen" suffix, because the
 * scanner stores recording names with it removed.
 */
namespace BraneRix.DataEngine.NGenFileFormat
{
    using System;
    using System.IO;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Xml;
    using System.Xml.XPath;
    using Lorvitor.ComponentModel;

    public class NGenScanResult : ScanResult
    {
        public NGenScanResult(IRecordingStorage info, string[] fileNames)
            : base(info)
        {
            // The files the scanner matched in the recording folder are registered with the base
            // result.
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

        protected override Task OnLoadMarkers(TemporaryScorings scorings, ISignals signals, CancellationToken cancellationToken)
        {
            string ext;
            
            // Example: a recording name "run1" becomes "run1.ngen", while "run1.ngen" is left
            // unchanged.
            ext = this.Info.Storage.RecordingName;
            if (!ext.EndsWith(".ngen"))
                ext += ".ngen";
            
            var reader = new S1XmlScoringReader(new RecordingStorage(this.Info.Storage.Directory, ext));
            return scorings.Load(reader, cancellationToken);
        }

        protected override RecordingInfo OnLoadRecordingInfo(IRecordingStorage location)
        {
            var directory = location.StoragePath;
            if (!directory.EndsWith(".ngen"))
                directory += ".ngen";

            var file = System.IO.Path.Combine(directory, "recording.xml");
            try
            {
                if (File.Exists(file))
                {
                    using (var fileStream = new FileStream(file, FileMode.Open, FileAccess.Read))
                    {
                        var serializer = new System.Xml.Serialization.XmlSerializer(typeof(RecordingInfo), new[] { typeof(SubjectInfo), typeof(RecordingStorage) });
                        // DTDs are rejected and no external resources are resolved, so a file
                        // containing a DTD raises an error and ends up in the catch below.
                        var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
                        var result = serializer.Deserialize(XmlReader.Create(fileStream, settings)) as RecordingInfo;
                        fileStream.Close();
                        if (result != null)
                            result.Storage = location;
                        return result;
                    }
                }
            }
            catch
            {
                // Any failure to read or deserialize removes the file, so an unreadable
                // recording.xml is dropped and null is returned; a failure to delete it is
                // ignored.
                try
                {
                    File.Delete(file);
                }
                catch
                {
                }
            }
            // Also reached when recording.xml does not exist.
            return null;
        }
    }
}
