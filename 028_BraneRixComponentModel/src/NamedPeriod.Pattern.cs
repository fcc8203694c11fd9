namespace BraneRix.ComponentModel
{
    public partial class NamedPeriod
    {
        // "Name" or "Name(Value)", the pattern the twin Lorvitor.ComponentModel.NamedPeriod parses with.
        private const string PatterDef = @"(?<name>.+?)(\((?<value>[^\)]+)\))?$";
    }
}
