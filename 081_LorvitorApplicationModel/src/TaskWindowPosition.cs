/*
 * Two task window positions, Bottom as 0 and Right as 1.
 */
namespace Lorvitor.ApplicationModel
{
    public enum TaskWindowPosition
    {
        Bottom,
        Right
    }
}
