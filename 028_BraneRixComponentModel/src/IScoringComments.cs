/*
 * Read-only comment strings looked up by key, with all keys listed.
 */
namespace BraneRix.ComponentModel
{
    public interface IScoringComments
    {
        string this[string key] { get; }

        string [] Keys { get; }
    }
}
