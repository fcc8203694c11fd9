/*
 * Exposes the cloud settings provider, held since construction, as an analysis protocol settings
 * provider. GetProtocols reads the protocols from the cloud provider and returns them as a list.
 */
using System.Collections.Generic;
using System.Linq;

namespace Lorvitor.ComponentModel.SettingsProviders
{
    public class AnalysisProtocolCloudSettingsProvider : IAnalysisProtocolSettingsProvider
    {
        private readonly ICloudSettingsProvider _cloudSettingsProvider;

        public AnalysisProtocolCloudSettingsProvider(ICloudSettingsProvider cloudSettingsProvider)
        {
            _cloudSettingsProvider = cloudSettingsProvider;
        }

        public void Save(IAnalysisProtocol protocol, IAnalysisProtocol toUpdate)
        {

        }

        public void Remove(IAnalysisProtocol protocol)
        {
        }

        public void Rename(IAnalysisProtocol protocol, string newName)
        {
            
        }

        /// <summary>
        /// ToList enumerates the cloud sequence once and returns a new list on every call, but the
        /// protocol objects inside it are shared rather than copied. A null sequence makes ToList
        /// throw ArgumentNullException.
        /// </summary>
        public List<IAnalysisProtocol> GetProtocols()
        {
            return _cloudSettingsProvider.GetAnalysisProtocols().ToList();
        }
    }
}
