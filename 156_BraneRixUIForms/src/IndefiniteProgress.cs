namespace BraneRix.UI.Forms
{
    /// <summary>
    /// The name 142's marker grid (and 151) give the busy indicator they show while loading: 156's LightIndefiniteProgress
    /// (written for this build).
    /// </summary>
    public class IndefiniteProgress : LightIndefiniteProgress
    {
    }
}
