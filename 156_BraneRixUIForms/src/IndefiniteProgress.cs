namespace BraneRix.UI.Forms
{
    /// <summary>
    /// The name the marker grid gives the busy indicator it shows while loading: LightIndefiniteProgress.
    /// </summary>
    public class IndefiniteProgress : LightIndefiniteProgress
    {
    }
}
