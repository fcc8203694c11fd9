namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Defines media type
    /// </summary>
    public enum MediaType
    {
        /// <summary>Audio channels.</summary>
        Audio = 1,

        /// <summary>Video channels.</summary>
        Video = 2,

        /// <summary>Audio and video channels.</summary>
        AudioVideo = 3,

        /// <summary>Downloaded media files, metadata not supported.</summary>
        Custom = 4
    }
}
