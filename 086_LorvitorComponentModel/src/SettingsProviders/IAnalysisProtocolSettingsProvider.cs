/*
 * Declares storage for analysis protocols, which can be listed, saved, removed and renamed.
 */
using System.Collections.Generic;

namespace Lorvitor.ComponentModel.SettingsProviders
{
    public interface IAnalysisProtocolSettingsProvider
    {
        /// <summary>
        /// Save receives the protocol plus a separate toUpdate protocol.
        /// </summary>
        void Save(IAnalysisProtocol protocol, IAnalysisProtocol toUpdate);
        void Remove(IAnalysisProtocol protocol);
        void Rename(IAnalysisProtocol protocol, string newName);

        List<IAnalysisProtocol> GetProtocols();
    }
}
