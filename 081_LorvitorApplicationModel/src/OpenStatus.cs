/*
 * Open statuses numbered from Open at 0 to License at 9, in declaration order.
 */
namespace Lorvitor.ApplicationModel
{
    public enum OpenStatus
    {
        Open,
        OpenReadOnly,
        OpenRecovered,
        Corrupt,
        Failed,
        InUse,
        AlreadyOpen,
        NotOpen,
        Finalized,
        License
    }
}
