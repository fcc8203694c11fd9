namespace Lorvitor.ApplicationModel
{
    /// <summary>
    /// Trivial interface used to create a canvase.  Necessary because Lorvitor.Native cannot implement this
    /// interface directly due to a cyclical namespace dependency
    /// </summary>
	public interface ICanvasCreator
    {
        /// <summary>
        /// Creates an new canvas
        /// </summary>
        ISignalCanvas CreateCanvas();
    }
}
