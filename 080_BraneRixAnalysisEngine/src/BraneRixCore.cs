// Namespace BraneRix.Core, written from its callers: only the members they call.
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

