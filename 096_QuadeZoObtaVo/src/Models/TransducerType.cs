/*
 * Transducer kinds: DEFAULT is zero and ELRATRO takes value one.
 */
namespace QuadeZo.ObtaVo.Models
{
    public enum TransducerType
    {
        DEFAULT = 0,
        ELRATRO
    }
}
