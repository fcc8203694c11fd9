/*
 * Registers a writeable, folder-based file format plugin with a fixed ID, version 2.0.0 and file
 * type "n2", and creates signals and scanners for it. CreateSignals turns each channel of a
 * recording template into a LorvitorSignal3 through CreateSignal, which picks a base file name
 * that no existing file uses in the target folder. Scanning is handed to
 * LorvitorFileFormatScanner, and the two Supports methods decide by signal name and by signal
 * version.
 */
using System;
using System.Linq;
using BraneRix.ComponentModel;

namespace BraneRix.DataEngine.LorvitorFileFormat
{
    public class JaltaLia : FileFormatPlugin, IWriteableFileFormat
    {
        public JaltaLia()
        {
        }

        public override string ID
        {
            get
            {
                return "e8c270fb-f84c-4f9d-8750-b8cba4313353";
            }
        }

        public override string Name
        {
            get
            {
                return SignalLabels.LocalizedMessage4();
            }
        }

        public override Version Version
        {
            get
            {
                return new Version(2, 0, 0);
            }
        }

        public override IScanner CreateScanner()
        {
            return new LorvitorFileFormatScanner();
        }

        public override string FileType
        {
            get
            {
                return "n2";
            }
        }

        public bool IsFolderBased
        {
            get
            {
                 return true;
            }
        }

        public ISignal CreateSignal(string path, ChannelTemplate template, bool initialize, bool isOnline)
        {
            // The whole combined path, folder part included, is lower-cased before any counter or
            // suffix is added.
            string fullpath = System.IO.Path.Combine(path, template.Label.GetValidFileName("-")).ToLower();
            string fp = fullpath;
            int add = 0;
            // Appends an increasing counter until no file with the lookup suffix exists: if "ecg"
            // plus the suffix is taken, "ecg1" and then "ecg2" are tried.
            while (System.IO.File.Exists(fp + EmbeddedStrings.Lookup(1315342268)))
            {
                add++;
                fp = fullpath + add;
            }

			// Changes the caller's template in place, so both the template and the new signal
			// carry the computed source type for any main type starting with CFR, in any case.
			if (template.Type.MainType.StartsWith ("CFR", StringComparison.OrdinalIgnoreCase)) {
                template.SourceType = SourceType.ComputedSignal;
            }
            LorvitorSignal3 ss = new LorvitorSignal3(fp + EmbeddedStrings.Lookup(1315342268), template, isOnline);
            // Without initialize the signal is only constructed, and calling Initialize is left to
            // the caller.
            if (initialize)
            {
                ss.Initialize();              
            }
            return ss;
        }

        public ISignals CreateSignals(string path, RecordingTemplate template, bool initialize, bool isOnline)
        {
            Signals result = new Signals();
            // Duplicate signal types are disallowed only while the template's channels are added,
            // and allowed again on the returned collection; a null template yields an empty
            // collection.
            result.AllowDuplicateSignalTypes = false;
            if (template != null)
            {
                foreach (ISignal s in template.Channels.Select(p => CreateSignal(path, p, initialize, isOnline)))
                {
                    result.Add(s);
                }
            }
            result.AllowDuplicateSignalTypes = true;
            return result;
        }

        public bool SupportsSignal(ISignal signal)
        {
            if (signal == null)
            {
                return false;
            }
            // Matching is by name alone, ignoring case under the current culture; a null signal is
            // rejected first.
            return String.Compare(signal.Name, "Lorvitor", StringComparison.CurrentCultureIgnoreCase) == 0;
        }

        public override bool SupportsAdditionalChannels(ISignal signal)
        {
            var v = new Version(1, 0, 0);
            // The comparison is strict: a signal of version 1.0.0 gets false, and any higher
            // version gets true.
            return signal.Version > v;
        }
    }
}
