/*
 * Describes an item that exposes a Period and can try to combine with another one, returning a
 * bool.
 */
using BraneRix.ComponentModel;
namespace BraneRix.Statistics.PAP
{
    public interface IPapPeriod
    {
        Period Period { get; }

        bool CombineWith(IPapPeriod other);
    }
}
