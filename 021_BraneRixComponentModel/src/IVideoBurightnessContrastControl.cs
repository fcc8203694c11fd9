namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Brightness and contrast of a video. Values out of range may be rejected by the
    /// implementation.
    /// </summary>
    public interface IVideoBurightnessContrastControl
    {
        /// <summary>
        /// Must be between -1 and 1
        /// </summary>
        double Brightness { get; set; }

        /// <summary>
        /// Must be between 0 and pos. infinity
        /// </summary>
        double Contrast { get; set; }
    }
}
