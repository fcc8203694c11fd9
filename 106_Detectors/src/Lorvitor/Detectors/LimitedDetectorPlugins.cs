/*
 * Returns a new list on each call, holding one new plugin instance for each of four detectors:
 * Cheyne-Stokes, flow limitation, manual position and PTT drops.
 */
using Lorvitor.ComponentModel;
using Lorvitor.Detectors.CheyneStokes;
using Lorvitor.Detectors.FlowLimitation;
using Lorvitor.Detectors.Position;
using Lorvitor.Detectors.PTT;
using System.Collections.Generic;

namespace Lorvitor.Detectors
{
    public static class LimitedDetectorPlugins
    {
        public static List<IPlugin> GetAll()
        {
            return new List<IPlugin>
            {
                new CheyneStokesDetectorPlugin(),
                new FlowLimitationDetectorPlugin(),
                new ManualPositionDetectorPlugin(),
                new PTTDropsDetectorPlugin()
            };
        }
    }
}
