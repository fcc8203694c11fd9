namespace BraneRix.ComponentModel
{
    public sealed partial class Utilities
    {
        // The index mask for "name (n).ext", as the twin Lorvitor.ApplicationModel.AppUtilities has it.
        private const string NextAvailableFilenameMaskString = " ({0})";
    }
}
