/*
 * Summary values of one epoch, namely count, average, maximum, minimum and peak-to-peak, with a
 * settable Period.
 */
namespace BraneRix.ComponentModel
{
    public interface IEpoch
    {
        int Count { get; }

        double Average { get; }

        double Max { get; }

        double Min { get; }

        double PeakToPeak { get; }

        Period Period { get; set; }
    }
}
