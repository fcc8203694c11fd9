/*
 * Reads and writes analysis protocols kept in two IData stores: a global default store and a user
 * store. GetProtocols lists the global protocols, flagged as global, followed by the user ones,
 * flagged as not global. Both lists are loaded by LoadDbProtocols, which turns stored descriptions
 * into AnalysisProtocol objects and falls back to legacy V1 rows when no current rows exist.
 * Instance edits (save, remove, rename) touch only the user store, while the static External
 * methods read, write or clear descriptions in whatever store is passed in.
 */
using System.Collections.Generic;
using System.Linq;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.ComponentModel.SettingsProviders;
using Lorvitor.LocalSettingsProviders.Models;

namespace Lorvitor.LocalSettingsProviders
{
    public class AnalysisProtocolLocalSettingsProvider : IAnalysisProtocolSettingsProvider
    {
        /// <summary>
        /// The local default data sqlite DB instance.
        /// </summary>
        readonly IData _globalData;
        /// <summary>
        /// The local user data sqlite DB instance.
        /// </summary>
        readonly IData _localData;

        public AnalysisProtocolLocalSettingsProvider(IData localData, IData globalData)
        {
            _globalData = globalData;
            _localData = localData;
        }

        public static IList<IAnalysisProtocol> GetProtocolsFromExternal(IData database)
        {
            // Every protocol read this way is marked as not global, whichever store it came from.
            return LoadDbProtocols(database, false)
                .Select(r => r).ToList();
        }
        
        public static void SaveProtocolsToExternal(IData database, IList<IAnalysisProtocol> protocols)
        {
            database.Write(protocols.Select(p=>new AnalysisProtocolDescription(p)));
        }

        public static void DeleteProtocolsFromExternal(IData database)
        {
            database.DeleteAll<AnalysisProtocolDescription>();
        }

        /// <summary>
        /// A null toUpdate makes this a plain add; otherwise the description built from toUpdate is
        /// deleted before the new one is written, so the old entry is removed before the new one is
        /// stored.
        /// </summary>
        public void Save(IAnalysisProtocol protocol, IAnalysisProtocol toUpdate)
        {
            if (toUpdate != null)
                _localData.Delete(new AnalysisProtocolDescription(toUpdate));
            _localData.Write(new AnalysisProtocolDescription(protocol));
        }

        public void Remove(IAnalysisProtocol protocol)
        {
            _localData.Delete(new AnalysisProtocolDescription(protocol));
        }

        public void Rename(IAnalysisProtocol protocol, string newName)
        {
            // The description to delete is built before the name changes, so it still holds the
            // old name; building it after the rename would describe the renamed protocol instead.
            _localData.Delete<AnalysisProtocolDescription>(new AnalysisProtocolDescription(protocol));
            // The passed protocol object itself is changed, and the new name is trimmed, e.g. "
            // Base " becomes "Base".
            protocol.Name = newName.Trim();
            _localData.Write<AnalysisProtocolDescription>(new AnalysisProtocolDescription(protocol));
        }

        /// <summary>
        /// Returns the protocols of the global data followed by the protocols of the user data.
        /// </summary>
        /// <returns></returns>
        public List<IAnalysisProtocol> GetProtocols()
        {
            // No de-duplication happens here: a name present in both stores appears twice, global
            // copy first. A null store is skipped, so with both stores null the list is empty.
            List<IAnalysisProtocol> protocols = new List<IAnalysisProtocol>();
            //chech global data first
            if (_globalData != null)
                protocols.AddRange(LoadDbProtocols(_globalData, true));

            if (_localData != null)
                protocols.AddRange(LoadDbProtocols(_localData, false));

            return protocols;
        }


        private static List<IAnalysisProtocol> LoadDbProtocols(IData data, bool isGlobal)
        {
            List<IAnalysisProtocol> protocols = new List<IAnalysisProtocol>();
            List<AnalysisProtocolDescription> dbprotocols = LoadDbProtocolDescriptions(data);
            // Null means neither current nor legacy rows exist; an empty list is returned instead,
            // so callers can AddRange without a null check.
            if (dbprotocols == null)
                return protocols;

            foreach (AnalysisProtocolDescription description in dbprotocols)
            {
                AnalysisProtocol protocol =
                    new AnalysisProtocol(description.Name, description.XmlDescription, isGlobal);
                protocols.Add(protocol);
            }

            return protocols;
        }

        /// <summary>
        /// Load the protocol descriptions list. Checks first with the new protocol description version;
        /// if nothing is found, loads the legacy version and converts it to the new version.
        /// </summary>
        /// <returns></returns>
        private static List<AnalysisProtocolDescription> LoadDbProtocolDescriptions(IData data)
        {
            // Each row is copied into a fresh description holding only Name and XmlDescription.
            List<AnalysisProtocolDescription> protocols = data.All<AnalysisProtocolDescription>()
                .ConvertTo<AnalysisProtocolDescription>()
                .Select(a => new AnalysisProtocolDescription(a.Name, a.XmlDescription)).ToList();

            // Any current row wins, and legacy rows are then ignored entirely, even if some exist.
            if (protocols.Count > 0)
                return protocols;

            AnalysisProtocolDescriptionV1[] legacy = data.All<AnalysisProtocolDescriptionV1>().ConvertTo<AnalysisProtocolDescriptionV1>();
            if (legacy.Length == 0)
                return null;

            // Legacy rows are converted by cast in memory only and nothing is written back, so
            // this conversion repeats on every load until current rows exist.
            return legacy.Select(old =>(AnalysisProtocolDescription) old).ToList();
        }
    }
}
