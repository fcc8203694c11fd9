/*
 * Immutable pairing of an identifier with a display label. Both are set once by the constructor.
 */
namespace BraneRix.PelmeRel.ParameterManagers
{
    public class ParameterSelectVm
    {
        public string Id { get; }
        public string Label { get; }

        public ParameterSelectVm(string id, string label)
        {
            Id = id;
            Label = label;
        }
    }
}
