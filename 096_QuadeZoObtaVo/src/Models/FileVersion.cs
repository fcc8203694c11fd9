/*
 * File versions, with zero kept for Invalid and the two bit depths after it.
 */
namespace QuadeZo.ObtaVo.Models
{
    public enum FileVersion
    {
        Invalid = 0,
        Bit16 = 1,
        Bit24 = 2
    }
}
