using System;
using System.Collections.Generic;
using System.Linq;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Cloud;
using BraneRix.Core;

namespace BraneRix.AnalysisEngine
{
    /// <summary>
    /// Represents a process to perform.
    /// </summary>
    public class AnalysisEntries
    {
        #region Private fields
        private List<EngineEntry> instances;
        private List<IDetectorPlugin> detectors;
        private Lorvitor.ComponentModel.AnalysisProtocol protocol;
        #endregion
    
        /// <summary>
        /// Constructs a new AnalysisEntries object.
        /// </summary>
        internal AnalysisEntries(IEnumerable<IPlugin> plugins)
        {
            instances = new List<EngineEntry>();
            detectors = new List<Lorvitor.ComponentModel.IDetectorPlugin>();
            foreach (IPlugin detector in plugins)
            {
                // A plugin that is not a detector plugin is stored here as null.
                detectors.Add(detector as IDetectorPlugin);
            }
            this.protocol = null;
        }
        /// <summary>
        /// Retrieves the last added protocol.
        /// </summary>
        /// <returns>
        /// The last protocol.
        /// </returns>
        internal Lorvitor.ComponentModel.AnalysisProtocol CurrentProtocol()
        {
            return protocol;
        }
        /// <summary>
        /// Replaces the entries of this set with those of the given protocol.
        /// </summary>
        public void Add(Lorvitor.ComponentModel.AnalysisProtocol protocol)
        {
            lock (instances)
            {
                // Entries are replaced rather than merged; the protocol stays null until the new
                // dependencies are set.
                instances.Clear();
                this.protocol = null;
                IDetector instance;
                foreach (Lorvitor.ComponentModel.AnalysisProtocolEntry entry in protocol.Items)
                {
                    try
                    {
                        // An entry whose plugin is missing or throws while being created is
                        // silently skipped.
                        instance = CreateInstance(entry);
                        if (instance != null)
                        {
                            Add(instance);
                        }
                    }
                    catch { }
                }
                // A circular dependency throws from SetDependencies after the instances are
                // cleared and refilled, so the new entries remain but CurrentProtocol stays null.
                SetDependencies();
                this.protocol = protocol;
            }
        }
        private void SetDependencies()
        {
            int i;
            EngineEntry instance;
            string[] dependencies;
            AnalysisPriority priority = new AnalysisPriority();  // make sure there aren't circular dependencies
            foreach (EngineEntry entry in instances)
            {
                dependencies = entry.Info.DependsOn;
                for (i = 0; i < dependencies.Length; ++i)
                {
                    string dep = dependencies[i];
                    // SingleOrDefault throws if two entries match the same dependency name, for
                    // example the same detector added twice with different extensions.
                    instance = instances.SingleOrDefault(inst =>
                    {
                            // If an extension has been appended to the name, ignore that when trying to match a dependency
                        var split = inst.Info.ID.Split(ProtocolConstants.c_Tilde);
                        return split.First() == dep;
                    });
                    if (instance != null)
                    {
                        // Record the edge as dependency-then-dependent; AddDependency refuses an
                        // edge that would close a cycle.
                        if(priority.AddDependency(instance.Info.ID, entry.Info.ID))
                        {
                            entry.DependsOn().Add(instance);
                        }
                        else
                        {
                            throw new Exception(Lorvitor.CommonStrings.Strings.ProtocolContainsCircularlyDependentDetectors);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Constructs a new detector instance for a protocol entry.
        /// </summary>
        /// <param name="process"></param>
        /// <returns></returns>
        private IDetector CreateInstance(Lorvitor.ComponentModel.AnalysisProtocolEntry process)
        {
            IDetectorPlugin detector = GetDetector(process);
            if (detector != null)
            {
                IDetector instance = detector.CreateDetector();
                instance.ID = detector.ID;
                ISettingsContainer container = instance as ISettingsContainer;
                if (container != null)
                {
                    container.Settings = detector.CreateSettings(process.SettingsDescription);
                }
                return instance;
            }
            return null;
        }
        /// <summary>
        /// Retrieves the detector plugin for a protocol entry.
        /// </summary>
        /// <param name="entry"></param>
        /// <returns></returns>
        // An entry's Name holds its plugin's ID (AnalysisProtocol.AddDetector, AnalysisProtocolManager.Detector), so plugins are matched by ID.
        private IDetectorPlugin GetDetector(Lorvitor.ComponentModel.AnalysisProtocolEntry entry)
        {
            return GetDetector(entry.Name, entry.Version);
        }
        private IDetectorPlugin GetDetector(string name, Version version)
        {
            if (version == null)
            {
                return GetLatestDetector(name);
            }
            else
            {
                // An exact version match is required; if there is none, this returns null and the
                // entry is skipped.
                return detectors.Find(info => info.ID == name && info.Version == version);
            }
        }
        private IDetectorPlugin GetLatestDetector(string name)
        {
            // The highest Version wins when no version is requested.
            IDetectorPlugin[] versions = detectors.Where(detector => detector.ID == name).OrderByDescending(detector => detector.Version).ToArray();
            return versions.FirstOrDefault();
        }

        /// <summary>
        /// Adds a pre-constructed detector instance.
        /// </summary>
        /// <param name="detector"></param>
        public void Add(IDetector detector)
        {
            lock(instances)
            {
                // The plugin is looked up by the instance ID as the detector name and may be null
                // if no plugin matches.
                instances.Add(new EngineEntry(detector, GetLatestDetector(detector.ID)));
            }
        }
        /// <summary>
        /// Gets all the IAnalysisEntry within this set. The order is the
        /// order added.
        /// </summary>
        public IAnalysisEntry[] All
        {
            get
            {
                // Returns a snapshot array, so callers can iterate it while entries change.
                return instances.Cast<IAnalysisEntry>().ToArray();
            }
        }
        /// <summary>
        /// Gets all the IAnalysisEntry within this set with the New status.
        /// </summary>
        public IAnalysisEntry[] New
        {
            get
            {
                return GetInstances(DetectorStatus.New);
            }
        }
        /// <summary>
        /// Gets all the entries within this set with the Running status.
        /// </summary>
        public IAnalysisEntry[] Running
        {
            get
            {
                return GetInstances(DetectorStatus.Running);
            }
        }
        /// <summary>
        /// Gets all the entries within this set with the Initialized status.
        /// </summary>
        public IAnalysisEntry[] Idle
        {
            get
            {
                return GetInstances(DetectorStatus.Initialized);
            }
        }
        /// <summary>
        /// Gets all the entries within this set with the Finished status.
        /// </summary>
        public IAnalysisEntry[] Finished
        {
            get
            {
                return GetInstances(DetectorStatus.Finished);
            }
        }
        /// <summary>
        /// Gets all the entries within this set with the Failure status.
        /// </summary>
        public IAnalysisEntry[] Failed
        {
            get
            {
                return GetInstances(DetectorStatus.Failure);
            }
        }
        /// <summary>
        /// Clears all entries within this object.
        /// </summary>
        public void Clear()
        {
            // Unlike Add, Clear does not take the lock.
            instances.Clear();
        }
        /// <summary>
        /// Gets all the entries within this set with the supplied status.
        /// </summary>
        private IAnalysisEntry[] GetInstances(DetectorStatus status)
        {
            List<IAnalysisEntry> returnVector = new List<IAnalysisEntry>();
            lock(instances)
            {
                returnVector.AddRange(instances.Where(inst => inst.Status == status));
            }
            return returnVector.ToArray();
        }
    }
}
