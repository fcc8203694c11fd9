// Stand-in for the Sentinel SuperPro vendor wrapper class `Superpro` (RNBOspro* calls of the
// SuperPro driver). No dongle driver or dongle is here: the API initialises, but finding a unit
// always answers "unit not found", and reads fail. Only the members SuperProScanner calls.
using System;

namespace Sentinel.SuperPro
{
    public sealed class Superpro : IDisposable
    {
        /// <summary>SP_SUCCESS of the SuperPro API.</summary>
        private const ushort Success = 0;

        /// <summary>SP_UNIT_NOT_FOUND of the SuperPro API.</summary>
        private const ushort UnitNotFound = 3;

        public ushort RNBOsproInitialize() => Success;

        public ushort RNBOsproSetContactServer(string serverName) => Success;

        public ushort RNBOsproFindFirstUnit(ushort developerId) => UnitNotFound;

        public ushort RNBOsproFindNextUnit() => UnitNotFound;

        public ushort RNBOsproRead(ushort address, ref ushort data)
        {
            data = 0;
            return UnitNotFound;
        }

        public void Dispose()
        {
        }
    }
}
