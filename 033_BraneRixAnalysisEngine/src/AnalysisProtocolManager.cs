using System;
using System.Collections.Generic;
using BraneRix.ComponentModel;

namespace BraneRix.AnalysisEngine
{
    /// <summary>
    ///     AnalysisProtocolManager
    /// </summary>
    public class AnalysisProtocolManager : IAnalysisProtocolManager
    {
        /// <summary>
        ///     Protocol Manager CTOR
        /// </summary>
        /// <param name="logger">Logger</param>
        /// <param name="localData">Local user data</param>
        /// <param name="globalData">Shared site data</param>
        /// <param name="plugins">plugins</param>
        public AnalysisProtocolManager(ILogger logger, IData localData, IData globalData, IPlugin[] plugins)
        {
            _localData = localData;
            _globalData = globalData;

            // create the protocol collection
            _protocols = new GlobalAnalysisProtocols(logger, _localData, _globalData);

            // initialize the logger
            _logger = logger;

            // initialize the list of available plugins
            _plugins = new List<IDetectorPlugin>();
            // Only detector plugins are kept; any other plugin kind is ignored.
            foreach (IPlugin item in plugins)
            {
                if (item is IDetectorPlugin)
                {
                    _plugins.Add(item as IDetectorPlugin);
                }
            }
        }

        /// <summary>
        ///     Protocol Collection
        /// </summary>
        public IAnalysisProtocols Protocols
        {
            get { return _protocols; }
        }

        /// <summary>
        ///     Protocol Engine Plugins
        /// </summary>
        public IDetectorPlugin[] Detectors
        {
            get { return _plugins.ToArray(); }
        }

        /// <summary>
        ///     Creates a new Analysis Protocol
        /// </summary>
        /// <param name="name">Protocol Name</param>
        /// <returns>New Analysis Protocol</returns>
        public IAnalysisProtocol Create(string name)
        {
            return Create(name, string.Empty, string.Empty);
        }

        /// <summary>
        ///     Creates a new Analysis Protocol
        /// </summary>
        /// <param name="name">Protocol Name</param>
        /// <param name="description">Protocol Description</param>
        /// <param name="category">Protocol Category</param>
        /// <returns>New Analysis Protocol</returns>
        public IAnalysisProtocol Create(string name, string description, string category)
        {
            return Create(name, description, category, null);
        }

        /// <summary>
        ///     Creates a new Analysis Protocol
        /// </summary>
        /// <param name="name">Protocol Name</param>
        /// <param name="description">Protocol Description</param>
        /// <param name="category">Protocol Category</param>
        /// <param name="detectors">Detector Collection</param>
        public IAnalysisProtocol Create(string name, string description, string category,
                                        IDetectorPlugin[] detectors)
        {
            // Detector failures are allowed by default.
            return Create(name, description, category, detectors, true);
        }

        /// <summary>
        ///     Creates a new Analysis Protocol
        /// </summary>
        /// <param name="name">Protocol Name</param>
        /// <param name="description">Protocol Description</param>
        /// <param name="category">Protocol Category</param>
        /// <param name="detectors">Detector Collection</param>
        /// <param name="allowDetectorFailures">Allow detector to fail</param>
        public IAnalysisProtocol Create(string name, string description, string category,
                                        IDetectorPlugin[] detectors, bool allowDetectorFailures)
        {
            var protocol = new AnalysisProtocol(name);
            protocol.Description = description;
            protocol.Category = category;
            protocol.AllowDetectorFailures = allowDetectorFailures;

            if (detectors != null)
            {
                foreach (IDetectorPlugin detector in detectors)
                {
                    protocol.AddDetector(detector);
                }
            }

            return protocol;
        }

        /// <summary>
        ///     Determines if the given Protocol is licensed.
        /// </summary>
        /// <param name="protocol">Analysis Protocol</param>
        /// <returns>Protocol Licensing Status</returns>
        /// <remarks>
        ///     A protocol is not licensed if any of its known detectors failed licensing.
        /// </remarks>
        public bool IsLicensed(IAnalysisProtocol protocol)
        {
            // Entries with no matching plugin do not count against licensing, and neither does any
            // status other than Failed.
            foreach (IAnalysisProtocolEntry entry in protocol.DetectorEntries)
            {
                // Copied to a local so the delegate captures this iteration's entry.
                IAnalysisProtocolEntry entry1 = entry;
                IDetectorPlugin plugin =
                    _plugins.Find(delegate(IDetectorPlugin item)
                                      {
                                          return string.Compare(item.ID, entry1.ID,
                                                                StringComparison.CurrentCultureIgnoreCase) ==
                                                 0;
                                      });

                if (plugin != null)
                {
                    if (plugin.Licensing == LicensingStatus.Failed)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        ///		Find Detector plugin by ID
        /// </summary>
        /// <param name="id">Detector ID</param>
        /// <returns>Detector Plugin</returns>
        public IDetectorPlugin FindDetector(string id)
        {
            // Returns the first plugin whose ID matches ignoring case, or null.
            return _plugins.Find(delegate(IDetectorPlugin plugin)
                                     {
                                         return string.Compare(id, plugin.ID, StringComparison.CurrentCultureIgnoreCase) ==
                                                0;
                                     });
        }

        private readonly ILogger _logger;
        private readonly List<IDetectorPlugin> _plugins;

        /// <summary>
        ///     Analysis Protocols
        /// </summary>
        private IAnalysisProtocols _protocols;

        private IData _localData;
        private IData _globalData;
    }
}
