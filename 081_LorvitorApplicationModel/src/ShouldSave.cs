/*
 * Three-way answer to a save prompt, with Cancel alongside Yes and No.
 */
namespace Lorvitor.ApplicationModel
{
    public enum ShouldSave
    {
        Yes,
        No,
        Cancel
    }
}
