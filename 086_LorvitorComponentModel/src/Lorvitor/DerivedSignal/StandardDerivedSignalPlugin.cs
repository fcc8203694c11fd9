namespace Lorvitor.DerivedSignal
{
    /// <summary>
    /// Abstract base class for derived signal plugins that are applied automatically
    /// </summary>
    public abstract class StandardDerivedSignalPlugin : ComponentModel.DerivedSignalPlugin
    {
        /// <summary>
        /// Every plugin derived from this base reports itself as automatic, and subclasses cannot
        /// turn that off without overriding again.
        /// </summary>
        public override bool IsAutomatic
        {
            get { return true; }
        }
    }
}
