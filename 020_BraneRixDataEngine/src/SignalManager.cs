using System;
using System.Collections.Generic;
using Lorvitor.ComponentModel;
using BraneRix.DataEngine.DerivedSignals;
using BraneRix.SignalProcessing;

namespace BraneRix.DataEngine
{
    /// <summary>
    /// Holds the plugin list and lazily builds the automatic derived signals. When a cached derived
    /// signal finishes processing, it is saved through the writable format and path set by
    /// SetWritableFileFormat.
    /// </summary>
    public class SignalManager : IDerivedSignalsFactory, IDisposable
    {
        private List<IDerivedSignal> _derivedSignals;
        private IWriteableFileFormat _fileFormat;
        private string _path;

        public bool _calculateAfterDownload = false;
        private List<IDerivedSignalPlugin> _plugins;

        public SignalManager()
        {
            _plugins = new List<IDerivedSignalPlugin>();
        }

        public SignalManager(bool calculateDerivedAfterDownload)
        {
            _plugins = new List<IDerivedSignalPlugin>();
            _calculateAfterDownload = calculateDerivedAfterDownload;
        }

        public bool CalculateAfterDownload
        {
            get { return _calculateAfterDownload; }
            set { _calculateAfterDownload = value; }
        }

        public IWriteableFileFormat WritableFileFormat
        {
            get { return _fileFormat; }
        }

        /// <summary>
        ///     This event is raised upon changes in the set of derived signals available
        /// </summary>
        public event EventHandler FactoryUpdated;

        /// <summary>
        ///     This collection is lazy initialized and will be created the first time it is accessed.
        ///     From that point in time it is a readonly collection and during the run time of the application
        ///     it will NOT be updated when a new derived signal is loaded via a plugin.
        /// </summary>
        /// <returns>
        ///     The enumeration may be empty if no derived signal plugins were installed/loaded at the time
        ///     that creation of the collection happened for the first time.
        /// </returns>
        public IDerivedSignal[] ListAutomaticallyDerivedSignals()
        {
            // An empty list counts as not built, so the plugins are scanned again on every call
            // until at least one automatic signal exists.
            if (_derivedSignals != null && _derivedSignals.Count > 0)
                return _derivedSignals.ToArray();

            _derivedSignals = new List<IDerivedSignal>();
            // go through the plugins and check if they are to be automatically displayed
            lock (_plugins)
            foreach (var plugin in _plugins)
            {
                if (!plugin.IsAutomatic)
                {
                    continue;
                }

                // A plugin that throws while creating its signal is skipped, so one failing plugin
                // does not stop the others from being listed.
                try
                {
                    var signal = plugin.CreateSignal() as IDerivedSignal;
                    if (signal != null)
                    {
                        // Only cached signals are subscribed, so only those are saved when
                        // processing completes. Dispose unsubscribes the same set.
                        var caching = signal as ICachedDerivedSignal;
                        if (caching != null)
                        {
                            caching.ProcessingDone += ProcessingDone;
                        }
                        _derivedSignals.Add(signal);
                    }
                }
                catch (Exception)
                {
                }
            }
            return _derivedSignals.ToArray();
        }

        private void ProcessingDone(object sender, SignalEventArgs e)
        {
            // Nothing is saved until both a format and a non-empty path have been set. Results
            // finished before that are not saved later.
            if (string.IsNullOrEmpty(_path) || _fileFormat == null)
                return;

            // if a caching or other derived signal needs the signal to be saved (e.g. CachingDerivedSignal)
            if (e.Signal is ICachedDerivedSignal)
            {
                ((ICachedDerivedSignal) e.Signal).SaveSignal(_fileFormat, _path);
            }
        }

        /// <summary>
        ///     Sets the IPlugins to be used by this SignalManager instance
        /// </summary>
        /// <param name="plugins">Null not allowed. Should have length of zero if no plugins should be effective</param>
        public void SetDerivedSignalPlugins(IPlugin[] plugins)
        {
            // A null array is ignored and does not raise FactoryUpdated. Plugins are appended to
            // the existing list, so calling this twice with the same plugin adds it twice. A list
            // made meanwhile (an update pass) sees all of them or none.
            if (plugins != null)
            {
                lock (_plugins)
                foreach (var plugin in plugins)
                {
                    if (plugin is IDerivedSignalPlugin)
                    {
                        _plugins.Add(plugin as IDerivedSignalPlugin);
                    }
                }

                // notify listeners that the set of available derived signals have changed
                if (FactoryUpdated != null)
                {
                    FactoryUpdated(this, new EventArgs());
                }
            }
        }

        public void SetWritableFileFormat(IWriteableFileFormat format, string path)
        {
            _fileFormat = format;
            _path = path;
        }

        /// <summary>
        ///     Creates a new derived signal given its identifier
        /// </summary>
        /// <param name="id">The identifier of the derived signal to create. Use DerivedSignalInfo.ID</param>
        /// <returns>The derived signal or null if it is not implemented</returns>
        public IDerivedSignal GetDerivedSignal(string id)
        {
            IDerivedSignal newSignal = null;
            // These two ids are built in and are matched exactly and case-sensitively before any
            // plugin is tried.
            if (id == "BraneRix.RereferenceSignal")
                return new RereferenceSignal(string.Empty);
            if (id == "BraneRix.BaselineSignal")
                return new BaselineSignal();
            foreach (var plugin in _plugins)
            {
                // The first plugin whose ID matches, ignoring case, wins. Null is returned when no
                // plugin matches or the created object is not an IDerivedSignal.
                if (String.Compare(plugin.ID, id, StringComparison.CurrentCultureIgnoreCase) == 0)
                {
                    newSignal = plugin.CreateSignal() as IDerivedSignal;
                    break;
                }
            }
            return newSignal;
        }

        public void Dispose()
        {
            if (_derivedSignals == null || _derivedSignals.Count == 0)
                return;

            foreach (var signal in _derivedSignals)
            {
                if (signal is ICachedDerivedSignal)
                {
                    ((ICachedDerivedSignal) signal).ProcessingDone -= ProcessingDone;
                }
            }
        }
    }
}
