/*
 * Serves analysis protocols from the injected ICloudSettingsProvider through the
 * IAnalysisProtocolSettingsProvider contract, with reading handled by GetProtocols.
 */
using System.Collections.Generic;
using System.Linq;
using Lorvitor.ComponentModel.SettingsProviders;

namespace Lorvitor.ComponentModel.Cloud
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
            // Do nothing for now.
        }

        public void Remove(IAnalysisProtocol protocol)
        {
            // Do nothing for now.
        }

        public void Rename(IAnalysisProtocol protocol, string newName)
        {
            // Do nothing for now.
        }

        public List<IAnalysisProtocol> GetProtocols()
        {
            // ToList builds a new list on every call, so adding or removing items changes only the
            // caller's copy.
            return _cloudSettingsProvider.GetAnalysisProtocols().ToList();
        }
    }
}
