/*
 * Keeps the in-memory set of analysis protocols and moves it to and from two IData stores, a
 * shared global one and a per-user local one. Load reads the global store first and the local one
 * second. Because Add refuses to replace a protocol flagged IsGlobal, a global protocol wins over
 * a local one with equal Info. Save writes back only non-global protocols, replacing the whole
 * local table, then raises SaveComplete. List hands out copies, so callers cannot add or remove
 * detectors on the stored instances, though the copies share their Info objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BraneRix.AnalysisEngine.Resources;
using BraneRix.ComponentModel;

namespace BraneRix.AnalysisEngine
{
    internal class GlobalAnalysisProtocols : IAnalysisProtocols
    {
        private List<IAnalysisProtocol> _protocols;
        private ILogger _logger;
        private IData _localData;
        private IData _globalData;

        public GlobalAnalysisProtocols(ILogger logger, IData localData, IData globalData)
        {
            _localData = localData;
            _globalData = globalData;

            _logger = logger;
            _protocols = new List<IAnalysisProtocol>();
        }

        #region IAnalysisProtocols Members

        public event EventHandler SaveComplete;

        /// <summary>
        /// Matches on Info.CompareTo rather than on name, so a protocol equal to an existing
        /// non-global one replaces it; a null protocol is ignored.
        /// </summary>
        public void Add(IAnalysisProtocol protocol)
        {
            if (protocol != null)
            {
                // see if protocol already exists; if so, remove it.
                IAnalysisProtocol oldProtocol =
                    _protocols.Find(delegate(IAnalysisProtocol item) { return item.Info.CompareTo(protocol.Info) == 0; });

                if (oldProtocol != null)
                {
                    // do not overwrite read-only protocols!
                    if (oldProtocol.IsGlobal)
                    {
                        return;
                    }
                    _protocols.Remove(oldProtocol);
                }

                // The list is expected to hold only AnalysisProtocol instances; List relies on
                // this when it casts each item for copying.
                _protocols.Add((AnalysisProtocol) protocol);
            }
        }

        public void Remove(IAnalysisProtocol protocol)
        {
            IAnalysisProtocol oldProtocol =
                _protocols.Find(delegate(IAnalysisProtocol x) { return x.Info.CompareTo(protocol.Info) == 0; });

            if (oldProtocol != null)
            {
                _protocols.Remove(oldProtocol);
            }
        }

        /// <summary>
        /// Returns the first protocol whose Info.Name matches ignoring case, or null. It returns
        /// the stored instance, not a copy as List does.
        /// </summary>
        public IAnalysisProtocol Find(string name)
        {
            return _protocols.Find(
                delegate(IAnalysisProtocol protocol)
                    {
                        return string.Compare(name, protocol.Info.Name, StringComparison.CurrentCultureIgnoreCase) == 0;
                    });
        }

        public IAnalysisProtocol[] List()
        {
            var results = new List<IAnalysisProtocol>();
            foreach (IAnalysisProtocol item in _protocols)
            {
                results.Add(new AnalysisProtocol((AnalysisProtocol) item));
            }
            return results.ToArray();
        }

        public void Clear()
        {
            _protocols.Clear();
        }

        public void Load()
        {
            if (_globalData != null)
            {
                LoadProtocols(_globalData, true);
            }

            if (_localData != null)
            {
                LoadProtocols(_localData, false);
            }
        }

        private void LoadProtocols(IData data, bool isGlobal)
        {
            IEnumerable<AnalysisProtocolDescription> descriptions = null;

            // Rows from the current table are used when any exist. Only an empty result falls back
            // to the V1 table, converted through its implicit operator, so rows from both tables
            // are never mixed.
            AnalysisProtocolDescription[] currentDescriptions = data.All<AnalysisProtocolDescription>().ConvertTo
                <AnalysisProtocolDescription>();

            if (currentDescriptions.Length > 0)
            {
                descriptions = currentDescriptions;
            }
            else
            {
                AnalysisProtocolDescriptionV1[] v1Descriptions = data.All<AnalysisProtocolDescriptionV1>().ConvertTo
                    <AnalysisProtocolDescriptionV1>();

                if (v1Descriptions.Length > 0)
                {
                    descriptions = new List<AnalysisProtocolDescription>();

                    foreach (AnalysisProtocolDescriptionV1 v1Description in v1Descriptions)
                    {
                        (descriptions as List<AnalysisProtocolDescription>).Add(v1Description);
                    }
                }
            }

            if (descriptions != null)
            {
                foreach (AnalysisProtocolDescription protocolDescription in descriptions)
                {
                    // Each description is parsed on its own; one that fails to load is logged and
                    // skipped, so the rest still load.
                    try
                    {
                        var protocol = new AnalysisProtocol(protocolDescription);

                        if (isGlobal || Constants.Settings.AdminMode)
                        {
                            // Global protocols, and any protocol in admin mode, may take a display
                            // name from the AnalysisNames resources. The key is Info.Label passed
                            // through ReplaceAll with a space and both parentheses and an empty
                            // replacement, then lower-cased. When no resource string exists for
                            // that key, the stored record name is used.
                            string resourceName = protocol.Info.Label.ReplaceAll(new[] {" ", "(", ")"}, string.Empty)
                                .ToLower();

                            string overrideName = AnalysisNames.ResourceManager.GetString(resourceName);

                            if (!string.IsNullOrEmpty(overrideName))
                            {
                                protocol.Info.Name = overrideName;
                            }
                            else
                            {
                                protocol.Info.Name = protocolDescription.Name;
                            }
                        }
                        else
                        {
                            // The record's Name overrides the Name element parsed from the XML.
                            protocol.Info.Name = protocolDescription.Name;
                        }

                        // Set after parsing so the flag reflects which store the protocol came
                        // from; Add checks it on the existing protocol to decide whether a later
                        // duplicate may replace it.
                        protocol.IsGlobal = isGlobal;
                        Add(protocol);
                    }
                    catch (Exception exc)
                    {
                        Utilities.LogException(exc, _logger, "application");
                    }
                }
            }
        }

        public void Save()
        {
            if (_localData != null)
            {
                var descriptions = new List<AnalysisProtocolDescription>();

                // Global protocols are never written to the local store.
                foreach (IAnalysisProtocol protocol in _protocols.Where(profile => !profile.IsGlobal))
                {
                    try
                    {
                        var description = new AnalysisProtocolDescription(protocol);
                        descriptions.Add(description);
                    }
                    catch (Exception exc)
                    {
                        Utilities.LogException(exc, _logger, "application");
                        return;
                    }
                }

                // The local table is cleared before writing, so protocols removed from the list
                // disappear from storage. If a protocol failed to serialize above, storage is
                // left untouched.
                _localData.DeleteAll<AnalysisProtocolDescription>();
                _localData.Write(descriptions);

                // Raised only after the write, so an early return on a serialization failure skips
                // it.
                if (SaveComplete != null)
                {
                    SaveComplete(this, EventArgs.Empty);
                }
            }
        }

        #endregion
        public delegate bool ValidatorDelegate(IAnalysisProtocol protocol);
    }
}
