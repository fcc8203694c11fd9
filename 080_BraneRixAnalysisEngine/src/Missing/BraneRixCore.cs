// Namespace BraneRix.Core, which 080 imports and no part holds: only the members 080 calls.
namespace BraneRix.Core
{
    internal static class ProtocolConstants
    {
        /// <summary>Separates a detector ID from its suffix ("id~extension").</summary>
        internal const char c_Tilde = '~';
    }

    internal static class Constants
    {
        internal static class Application
        {
            internal const string BareApplicationName = Lorvitor.ComponentModel.Constants.Application.BareApplicationName;
        }
    }
}

