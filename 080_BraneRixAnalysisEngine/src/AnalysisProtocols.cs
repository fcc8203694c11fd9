/*
 * Keeps an in-memory list of analysis protocols mirrored from a settings provider. Save, Remove
 * and Rename each write through the provider and then reload the whole list in a finally block, so
 * the list is reread even when a call fails. Lookups use exact name matches against the cached
 * list, and every reload raises LoadComplete.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using log4net;

namespace BraneRix.AnalysisEngine
{
    using Lorvitor.ComponentModel;
    using Lorvitor.ComponentModel.SettingsProviders;


    public class AnalysisProtocols : IAnalysisProtocols
    {

        #region LOGGING
        private static readonly ILog Logger = LogManager.GetLogger(typeof(AnalysisProtocols));
        #endregion

        #region CONSTRUCTORS
        /// <summary>
        /// The cache is filled at construction, so Find works at once; LoadComplete fires here
        /// before any subscriber can attach.
        /// </summary>
        public AnalysisProtocols(IAnalysisProtocolSettingsProvider settingsProvider)
        {
            SettingsProvider = settingsProvider;
            RefreshCache();
        }
        #endregion


        public delegate bool ValidatorDelegate(IAnalysisProtocol protocol);

        #region FIELDS
        private readonly IAnalysisProtocolSettingsProvider SettingsProvider;
        private readonly List<IAnalysisProtocol> CachedProtocols = new List<IAnalysisProtocol>();
        #endregion

        #region EVENTS
        /// <summary> Event Raised when loading from Settings has completed.</summary>
        public event EventHandler LoadComplete;
        #endregion

        #region PUBLIC
        public bool Save(IAnalysisProtocol protocol)
        {
            return Save(new List<IAnalysisProtocol>() {protocol});
        }

        /// <summary>
        /// Stops at the first null protocol, or at a name held by a global cached protocol, and
        /// returns false; protocols earlier in the list have already gone to the provider. Names
        /// are trimmed in place on the caller's objects before matching, so " A " matches a cached
        /// "A". The provider receives the cached match, or null for a new name.
        /// </summary>
        public bool Save(List<IAnalysisProtocol> protocols)
        {
            try
            {
                foreach (var protocol in protocols)
                {
                    if (protocol == null) return false;
                    protocol.Name = protocol.Name.Trim();
                    var cachedProtocol = CachedProtocols.Find(x => x.Name == protocol.Name);
                    if (cachedProtocol != null && cachedProtocol.IsGlobal) return false;

                    SettingsProvider.Save(protocol, cachedProtocol);
                }

                return true;
            }
            catch (Exception ex)
            {
                Logger.Error("Error saving protocol. " + String.Join(", ", protocols.ToList()), ex);
                return false;
            }
            finally
            {
                RefreshCache();
            }
        }

        public bool Remove(IAnalysisProtocol protocol)
        {
            if (protocol == null) return false;
            try
            {
                // Matches by name, so a different object with the same name removes the cached
                // entry; an unknown name returns false without calling the provider.
                var protocolInCache = CachedProtocols.Find(x => x.Name == protocol.Name);
                if (protocolInCache == null)
                    return false;

                this.SettingsProvider.Remove(protocolInCache);
                return true;
            }
            catch (Exception ex)
            {
                Logger.Error("Error removing protocol: "+ protocol.Name, ex);
                return false;
            }
            finally
            {
                RefreshCache();
            }
        }

        public bool Rename(IAnalysisProtocol protocol, string newName)
        {
            if (protocol == null) return false;
            try
            {
                var protocolInCache = CachedProtocols.Find(x => x.Name == protocol.Name);
                if (protocolInCache == null)
                    return false;

                // The cached entry is renamed, not the caller's object, and the new name is
                // trimmed first.
                this.SettingsProvider.Rename(protocolInCache, newName.Trim());
                return true;
            }
            catch (Exception ex)
            {
                Logger.Error("Error renaming protocol: " + protocol.Name, ex);
                return false;
            }
            finally
            {
                RefreshCache();
            }
        }

        public IAnalysisProtocol Find(string name)
        {
            return CachedProtocols.Find(e => e.Name == name);
        }

        /// <summary>
        /// An empty cache gets one reload attempt, and the caller receives a copied array that
        /// later refreshes leave unchanged.
        /// </summary>
        public IAnalysisProtocol[] List()
        {
            if (!CachedProtocols.Any())
                RefreshCache();
            return CachedProtocols.ToArray();
        }


        #endregion

        #region PRIVATE
        /// <summary>
        /// The list is cleared before loading, so if the provider throws the cache stays empty;
        /// LoadComplete is raised in either case.
        /// </summary>
        private void RefreshCache()
        {
            try
            {
                CachedProtocols.Clear();
                CachedProtocols.AddRange(SettingsProvider.GetProtocols());
            }
            catch (Exception ex)
            {
                Logger.Error("Error updating Protocol cache.", ex);
            }

            var handler = LoadComplete;
            handler?.Invoke(this, EventArgs.Empty);
        }
        #endregion

    }
}
