/*
 * Factory contract whose only member, CreateCanvas, returns an ISignalCanvas.
 */
namespace BraneRix.ComponentModel
{
    public interface ICanvasCreator
    {
        ISignalCanvas CreateCanvas();
    }
}
