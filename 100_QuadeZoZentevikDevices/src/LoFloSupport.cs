using System.Collections.Generic;
using System.Linq;
using Lorvitor.ComponentModel;
using QuadeZo.ZentevikDevices.Extensions;
using QuadeZo.ZentevikDevices.Models;
using QuadeZo.ZentevikDevices.Models.Responses;

// Written from their callers: the logger name the processors ask Main for, the
// byte bit test LoFloConstants' errors call, the errors a response shows, the device's property names, and the
// namespace LoFloDevice's logger name names (nameof(Devices)). Chosen: the property names are the names themselves.
namespace QuadeZo.Devices { }

namespace QuadeZo.ZentevikDevices
{
    internal static class Main
    {
        internal const string LoggerName = "QuadeZo.ZentevikDevices";
    }

    internal static class ByteExtensions
    {
        /// <summary>Bit 0 is the least significant.</summary>
        internal static bool IsBitSet(this byte value, int bitPosition) => ByteUtilities.IsBitSet(value, bitPosition);
    }

    public static partial class LoFloDeviceHelper
    {
        /// <summary>The supported errors the response shows (LoFloConstants.SupportedLoFloErrors, in their order).</summary>
        public static List<LoFloError> GetLoFloErrors(ILoFloWaveformResponse response) =>
            LoFloConstants.SupportedLoFloErrors.Where(e => response.HasError(e)).ToList();
    }

    public static partial class LoFloConstants
    {
        public static class PropertyNames
        {
            public const string Port = "Port";
            public const string BaudRate = "BaudRate";
            public const string Timeout = "Timeout";
        }
    }
}
