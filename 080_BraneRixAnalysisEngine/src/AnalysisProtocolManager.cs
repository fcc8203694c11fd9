using System.Collections.Generic;
using System.Linq;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Cloud;
using Lorvitor.ComponentModel.SettingsProviders;
using BraneRix.Core;

namespace BraneRix.AnalysisEngine
{
    /// <summary>
    /// Class that handles the creation and management of IAnalysis protocols
    /// </summary>
    public class AnalysisProtocolManager : IAnalysisProtocolManager
    {
        #region Private fields

        private readonly List<IDetectorPlugin> detectors;
        private IAnalysisProtocols protocols;
        #endregion
        #region Class initialization

        /// <summary>
        /// Constructs a new AnalysisProtocolManager object.
        /// </summary>
        public AnalysisProtocolManager(IEnumerable<IPlugin> plugins, IAnalysisProtocolSettingsProvider settingsProvider)
        {
            // Protocols are loaded through the settings provider before the detector list is
            // built.
            SetProtocols(new AnalysisProtocols(settingsProvider));
            this.detectors = new List<IDetectorPlugin>();
            // Non-detector plugins are filtered out here, unlike AnalysisEntries, which stores
            // them as null.
            foreach (IDetectorPlugin plugin in plugins.OfType<IDetectorPlugin>())
            {
                this.detectors.Add(plugin);
            }
        }
        #endregion

        #region Properties and events

        public IAnalysisProtocols Protocols
        {
            get { return this.protocols; }
        }
        #endregion
        #region Public methods

        private void SetProtocols(IAnalysisProtocols protocols)
        {
            this.protocols = protocols;
        }
        /// <summary>
        /// Gets all available detectors.
        /// </summary>
        public IDetectorPlugin[] Detectors
        {
            get
            {
                return this.detectors.ToArray();
            }
        }
        /// <summary>
        /// Constructs a new IAnalysisProtocol with the given name and 
        /// empty description and category.
        /// </summary>
        /// <param name="name">
        /// The name of new IAnalysisProtocol.
        /// </param>
        /// <returns>
        /// The new IAnalysisProtocol.
        /// </returns>
        public IAnalysisProtocol Create(string name)
        {
            return Create(name, string.Empty, string.Empty);
        }
        /// <summary>
        /// Constructs a new IAnalysisProtocol with the given name, description, and
        /// category.
        /// </summary>
        /// <param name="name">
        /// The name of new IAnalysisProtocol.
        /// </param>
        /// <param name="description">
        /// The description of new IAnalysisProtocol.
        /// </param>
        /// <param name="category">
        /// The category of new IAnalysisProtocol.
        /// </param>
        /// <returns>
        /// The new IAnalysisProtocol.
        /// </returns>
        public IAnalysisProtocol Create(string name, string description, string category)
        {
            // Protocols created without the flag allow detector failures by default.
            return Create(name, description, category, true);
        }
        /// <summary>
        /// Constructs a new IAnalysisProtocol with the given name, description, and
        /// category.
        /// </summary>
        /// <param name="name">
        /// The name of new IAnalysisProtocol.
        /// </param>
        /// <param name="description">
        /// The description of new IAnalysisProtocol.
        /// </param>
        /// <param name="category">
        /// The category of new IAnalysisProtocol.
        /// </param>
        /// <param name="allowDetectorFailures">
        /// Whether or not the protocol will continue if a detector fails.
        /// </param>
        /// <returns>
        /// The new IAnalysisProtocol.
        /// </returns>
        public IAnalysisProtocol Create(string name, string description, string category, bool allowDetectorFailures)
        {
            return new Lorvitor.ComponentModel.AnalysisProtocol(name)
            { 
                Description = description,
                Category = category,
                AllowDetectorFailures = allowDetectorFailures,
            };
        }        
        
        /// <summary>
        /// Reflects whether a given <see cref="IAnalysisProtocol"/> is licensed. Entries may or may not be licensed depending on the current license state.
        /// </summary>
        /// <param name="protocol"></param>
        /// <returns></returns>
        public bool IsLicensed(IAnalysisProtocol protocol)
        {
            // The entry Name is matched against the plugin ID; an entry with no matching plugin
            // gives null here and throws NullReferenceException. An empty protocol counts as
            // licensed.
            return protocol.DetectorEntries.Select(Detector).All(d => d.IsLicensed());
        }
        /// <summary>
        /// Retrieves a detector plugin with the specified id.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public IDetectorPlugin FindDetector(string id)
        {
            return this.detectors.Find(detector => detector.ID == id);
        }
        /// <summary>
        /// Retrieves the related detector for an entry.
        /// </summary>
        /// <param name="entry"></param>
        /// <returns></returns>
        private IDetectorPlugin Detector(IAnalysisProtocolEntry entry)
        {
            // Matches on ID, while AnalysisEntries matches plugins by Name and Version.
            return this.detectors.Find(detector => detector.ID == entry.Name);
        }
        #endregion
    }
}
