namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Recording mode
    /// </summary>
    public enum RenderingMode
    {
        /// <summary>Playback state waiting for file to open.</summary>
        None = 0,

        /// <summary>File has been open and playing back.</summary>
        RealTime = 1,

        /// <summary>Live video is being played back.</summary>
        Online = 2
    }
}
