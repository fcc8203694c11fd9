/*
 * Contract for managing analysis protocols and the detector plugins they use, covering listing,
 * creation, licence checks and detector lookup by ID.
 */
namespace BraneRix.ComponentModel
{
    public interface IAnalysisProtocolManager
    {
        IAnalysisProtocols Protocols { get; }
        IDetectorPlugin[] Detectors { get; }

        /// <summary>
        /// Each Create overload adds parameters, ending with the detectors and whether detector
        /// failures are allowed.
        /// </summary>
        IAnalysisProtocol Create(string name);
        IAnalysisProtocol Create(string name, string description, string category);
        IAnalysisProtocol Create(string name, string description, string category, IDetectorPlugin[] detectors);
        IAnalysisProtocol Create(string name, string description, string category, IDetectorPlugin[] detectors, bool allowDetectorFailures);

        bool IsLicensed(IAnalysisProtocol protocol);

        IDetectorPlugin FindDetector(string id);
    }
}
