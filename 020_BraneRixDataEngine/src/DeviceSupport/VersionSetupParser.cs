using Lorvitor.ComponentModel;
using System.Collections.Generic;

namespace BraneRix.DataEngine.DeviceSupport
{
    /// <summary>
    /// Base for versioned setup parsers; subclasses register keyed line processors and handle every
    /// other line themselves.
    /// </summary>
    public abstract class VersionSetupParser
    {
        public delegate void LineProcessor(string[] entries, RecordingTemplate template);

        public abstract SetupParserVersion Version { get; }

        public abstract RecordingTemplate ToTemplate(string configuration);

        /// <summary>
        /// Returns the setup string in the correct version format.
        /// </summary>
        public abstract string FromTemplate(RecordingTemplate template);

        /// <summary>
        /// Processes any unhandled line in the setup configuration. This should include ALL channel setups, as this has varied between Setup Parser versions.
        /// </summary>
        public abstract void OnProcessUnhandledLine(string[] entries, RecordingTemplate template);

        /// <summary>
        /// Dictionary.Add throws on a duplicate key, so each key can be registered only once per
        /// parser.
        /// </summary>
        public void AddLineProcessor(string key, LineProcessor processor)
        {
            _lineProcessors.Add(key, processor);
        }

        /// <summary>
        /// Dispatch goes by the first entry, matched exactly and case-sensitively; empty lines are
        /// ignored.
        /// </summary>
        public void ProcessLine(string[] entries, RecordingTemplate template)
        {
            if (entries.Length == 0) return;

            if (_lineProcessors.ContainsKey(entries[0]))
            {
                _lineProcessors[entries[0]](entries, template);
            }
            else
            {
                OnProcessUnhandledLine(entries, template);
            }
        }

        #region Protected Properties

        protected int VersionNumber => (int)Version;

        #endregion Protected Properties

        #region Private Fields

        private Dictionary<string, LineProcessor> _lineProcessors = new Dictionary<string, LineProcessor>();

        #endregion Private Fields
    }
}
