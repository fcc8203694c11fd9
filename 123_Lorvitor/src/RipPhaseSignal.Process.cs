// Written from its callers: RipPhaseSignal's ProcessSignal (the class is partial, the method
// is called by its ProcessSession). Worked out from its caller and fields: over one thorax-based period, the
// phase angle between the abdomen (Sources[0]) and thorax (Sources[1]) belts from their correlation
// (0 degrees in phase, 180 paradoxical), written once a second; a period with no movement repeats the last angle.
using System;
using System.Linq;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;

internal sealed partial class RipPhaseSignal
{
    private int ProcessSignal(Period period, ISession session)
    {
        var abdomen = this.Sources[0].ReadSamples(period);
        var thorax = this.Sources[1].ReadSamples(period);
        int n = Math.Min(abdomen.Length, thorax.Length);
        int seconds = (int)Math.Round(period.Duration.TotalSeconds);
        if (n == 0 || seconds == 0)
        {
            return 0;
        }

        double ma = abdomen.Take(n).Average(), mt = thorax.Take(n).Average();
        double sat = 0, saa = 0, stt = 0;
        for (int i = 0; i < n; i++)
        {
            sat += (abdomen[i] - ma) * (thorax[i] - mt);
            saa += (abdomen[i] - ma) * (abdomen[i] - ma);
            stt += (thorax[i] - mt) * (thorax[i] - mt);
        }

        if (saa > 0 && stt > 0)
        {
            _previousEbm = Math.Acos(Math.Max(-1, Math.Min(1, sat / Math.Sqrt(saa * stt)))) * 180.0 / Math.PI;
        }

        return this.WriteSamplesIfNoneOverlapActive(period.From, Enumerable.Repeat(_previousEbm, seconds).ToArray(), session) ? seconds : 0;
    }
}
