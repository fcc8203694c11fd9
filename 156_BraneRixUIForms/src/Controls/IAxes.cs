/*
 * Declares a parameterless callback that returns an array of double samples.
 */
namespace BraneRix.UI.Forms.Controls
{
	public delegate double[] AcquireSamplesHandler();
}
