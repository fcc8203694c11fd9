/*
 * Header parts in order, Header zero through All eleven; None shares Header's value, so the two
 * compare equal.
 */
namespace QuadeZo.ObtaVo.Models
{
    public enum HeaderSection
    {
        Header,
        Label,
        TransducerType,
        Dimension,
        PhyMin,
        PhyMax,
        DigMin,
        DigMax,
        Prefilter,
        SamplesPerSec,
        Reserved2,
        All,
        None = Header
    }
}
