using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using BraneRix.DataEngine;
using BraneRix.UI.Forms;
using BraneRix.UI.Forms.Dialogs;
using Lorvitor.ComponentModel;
using Lorvitor.PriraRa;
using Lorvitor.SystemUtilities.Extensions;
using Xunit;

namespace Tests
{
    // 156's VirtualFileFormatWizard (070's descriptor), through its work method.
    public class VirtualRecordingTests
    {
        static readonly DateTime Start = new DateTime(2024, 3, 1, 22, 0, 0);

        static IScanResult MakeRecording(string dir, DateTime start)
        {
            Directory.CreateDirectory(dir);
            var template = new ChannelTemplate { Type = SignalTypes.ThoraxBeltAC, Label = "Thorax", SamplingRate = 10, Format = DataFormat.Int16, Scale = 1, HASH = Path.GetFileName(dir) };
            var signal = (LorvitorSignal3)new LorvitorFileFormat().CreateSignal(dir, template, true, false);
            signal.CreateSession(start);
            Assert.True(signal.ActiveSession.Write(new double[20]));
            signal.ActiveSession.Close();
            signal.Dispose();
            var scan = new LorvitorScanResult();
            scan.Init(Directory.GetFiles(dir, "*.bin"), new RecordingStorage(dir, "Data"));
            return scan;
        }

        [Fact]
        public void WizardWritesTheDescriptorTheVirtualScannerReads()
        {
            var parent = Path.Combine(Path.GetTempPath(), "virtual-" + Guid.NewGuid().ToString("N"));
            var first = MakeRecording(Path.Combine(parent, "rec-a"), Start.AddHours(1));
            var second = MakeRecording(Path.Combine(parent, "rec-b"), Start);
            var path = Path.Combine(parent, "combined.xml");

            VirtualFileFormatWizard.WriteDescriptor(path, new[] { first, second });

            // read as 070's VirtualFileFormatScanResult reads it (LoadSubjectInfo, LoadXml)
            var doc = new XmlDocument { XmlResolver = null };
            doc.Load(path);
            Assert.False(string.IsNullOrEmpty(doc.DocumentElement["recid"].InnerText));
            Assert.Equal(Start, doc.DocumentElement["started"].InnerText.CompactISOAsDateTime());
            Assert.Null(doc.DocumentElement.SelectSingleNode("information"));
            var sources = doc.DocumentElement.SelectNodes("recordingsource").Cast<XmlNode>().ToList();
            Assert.Equal(new[] { "rec-a", "rec-b" }, sources.Select(n => n["folder"].InnerText));
            Assert.All(sources, n => Assert.EndsWith(".bin", n["filename"].InnerText));
            Directory.Delete(parent, true);
        }
    }
}
