/*
 * Recording kinds numbered 0 to 3 in declaration order, SAS first.
 */
namespace Lorvitor.ApplicationModel
{
    public enum RecordingVariant
    {
        SAS,
        Other,
        Byte, Lorvitor
    }
}
