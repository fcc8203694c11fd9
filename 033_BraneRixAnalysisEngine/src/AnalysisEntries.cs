using System;
using System.Collections.Generic;
using System.Linq;
using BraneRix.ComponentModel;


namespace BraneRix.AnalysisEngine
{
    /// <summary>
    /// This is a collection of detectors usend for processing.
    /// </summary>
    public class AnalysisEntries
    {
        private List<AnalysisEntry> _analysisItems;
        private List<IDetectorPlugin> _plugins;
        private AnalysisProtocol _currentProtocol;
        private ILogger _logger;

        internal AnalysisEntries(ILogger logger, IPlugin[] plugins)
        {
            _logger = logger;
            _analysisItems = new List<AnalysisEntry>();
            _plugins = new List<IDetectorPlugin>();
            foreach (var plugin in plugins)
            {
                // Plugins that are not IDetectorPlugin are added as null entries. FindPlugin's
                // predicate would then dereference null, so only detector plugins should be passed
                // in.
                _plugins.Add(plugin as IDetectorPlugin);
            }
            _currentProtocol = null;
        }

        internal AnalysisProtocol CurrentProtocol
        {
            get
            {
                return _currentProtocol;
            }
        }

        /// <summary>
        /// Adding entries from protocol
        /// </summary>
        /// <param name="protocol">Analysis protocol</param>
        public void Add(AnalysisProtocol protocol)
        {
            // Loading a protocol replaces every existing entry. CurrentProtocol is null while
            // loading and is set only after every item has been tried.
            lock (_analysisItems)
            {
                _analysisItems.Clear();
                _currentProtocol = null;

                foreach (AnalysisProtocolEntry item in protocol.Items)
                {
                    try
                    {
                        var detector = DetectorFromProtocol(item);
                        if (detector != null)
                        {
                            Add(detector, item.ID);
                        }
                    }
                    catch
                    {
                    }
                }

                _currentProtocol = protocol;
            }
        }

        private IDetector DetectorFromProtocol(AnalysisProtocolEntry plugin)
        {
            IDetectorPlugin p = FindPlugin(plugin);

            if (p != null)
            {
                IDetector detector = (IDetector)p.CreateDetector();
                // Without stored settings, the detector keeps its own defaults.
                if (!string.IsNullOrEmpty(plugin.Settings))
                {
                    ISettingsContainer requestedSettings = detector as ISettingsContainer;
                    if (requestedSettings != null)
                    {
                        requestedSettings.Settings = p.CreateSettings(plugin.Settings);
                    }
                }

                return detector;
            }

            return null;
        }

        private IDetectorPlugin FindPlugin(AnalysisProtocolEntry item)
        {
            return FindPlugin(item.ID);
        }

        private IDetectorPlugin FindPlugin(string id)
        {
            return _plugins.Find((plugin) =>
            {
                // Plugin IDs are matched ignoring case. The first match wins when IDs repeat.
                return string.Compare(id, plugin.ID, true) == 0;
            });
        }

        /// <summary>
        /// Add detector for processing
        /// </summary>
        /// <param name="detector">The new detector </param>
        public void Add(IDetector detector, string id)
        {
            lock (_analysisItems)
            {
                // The plugin is looked up by ID, and the entry's Info is null when no plugin
                // matches.
                _analysisItems.Add(new AnalysisEntry(detector, FindPlugin(id)));
            }
        }

        /// <summary>
        /// Returns an array containing all the detectors in the collection.
        /// </summary>        
        public IAnalysisEntry[] All
        {
            // Unlike the status views, this copy is taken without the lock.
            get
            {
                AnalysisEntry[] itemArray = new AnalysisEntry[_analysisItems.Count];
                _analysisItems.CopyTo(itemArray);
                return itemArray;                
            }
        }

        /// <summary>
        /// Returns an array containing new detectors in the collection.
        /// </summary>        
        public IAnalysisEntry[] New
        {
            get
            {
                return ItemsWithStatus(DetectorStatus.New);
            }
        }

        /// <summary>
        /// Returns an array containing running detectors in the collection.
        /// </summary>        
        public IAnalysisEntry[] Running
        {
            get
            {
                return ItemsWithStatus(DetectorStatus.Running);
            }
        }

        /// <summary>
        /// Returns an array containing idle detectors in the collection.
        /// </summary>        
        public IAnalysisEntry[] Idle
        {
            get
            {
                return ItemsWithStatus(DetectorStatus.Idle);
            }
        }

        /// <summary>
        /// Returns an array containing finished detectors in the collection.
        /// </summary>        
        public IAnalysisEntry[] Finished
        {
            get
            {
                return ItemsWithStatus(DetectorStatus.Finished);
            }
        }

        /// <summary>
        /// Returns an array containing failed detectors in the collection.
        /// </summary>        
        public IAnalysisEntry[] Failed
        {
            get
            {
                return ItemsWithStatus(DetectorStatus.Failed);
            }

        }

        /// <summary>
        /// Clears the analysis items
        /// </summary>
        public void Clear()
        {
            // Clears without taking the lock and leaves CurrentProtocol unchanged.
            _analysisItems.Clear();
        }

        /// <summary>
        /// Returns an array of analysis entries with the desired status
        /// </summary>
        /// <param name="status">The desired detector status</param>
        /// <returns>array</returns>
        private IAnalysisEntry[] ItemsWithStatus(DetectorStatus status)
        {
            
            List<IAnalysisEntry> resultItems;
            resultItems = new List<IAnalysisEntry>();

            lock (_analysisItems)
            {
                foreach (AnalysisEntry item in _analysisItems)
                {
                    if (item.Status == status)
                    {
                        resultItems.Add(item);
                    }
                }
            }

            IAnalysisEntry[] itemArray = new IAnalysisEntry[resultItems.Count];
            resultItems.CopyTo(itemArray);
            return itemArray;
        }
    }
}
