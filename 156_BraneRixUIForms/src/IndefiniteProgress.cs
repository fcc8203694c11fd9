namespace BraneRix.UI.Forms
{
    /// <summary>
    /// The name the marker grid give the busy indicator they show while loading: LightIndefiniteProgress
    ///.
    /// </summary>
    public class IndefiniteProgress : LightIndefiniteProgress
    {
    }
}
