using System;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// bitmask used to report various attributes assosciated with device communication
    /// messages.
    /// </summary>
    [Flags]
    public enum DownloadMessages
    {
        /// <summary>
        /// NONE
        /// </summary>
        None = 0,
        /// <summary>
        /// Downloading has commenced
        /// </summary>
        StartingDownload = 1,
        /// <summary>
        /// Downloading Completed
        /// </summary>
        EndingDownload = 2,
        /// <summary>
        /// Inform client of percent complete values 
        /// </summary>
        Progress = 4,
        /// <summary>
        /// an error message 
        /// </summary>
        Error = 8,
        /// <summary>
        /// Downloading data from the device to the clent computer. If this flag
        /// is set the IWorkspace should be initialized to accept data from this
        /// device
        /// </summary>
        DataDownload = 16,
        /// <summary>
        /// the download includes ambient media (video/audio) data. Currently
        /// this support is limited to video data
        /// </summary>
        MediaDownload = 32,
        /// <summary>
        /// a recording should have markers.
        /// </summary>
        MarkerDownload = 64,
        /// <summary>
        /// Set when the holding the study patient information for this study
        /// </summary>
        PatientInfoDownload = 128,
        /// <summary>
        /// Combines the four content bits, 16+32+64+128 = 240, and leaves out the start, end,
        /// progress and error bits.
        /// </summary>
        AllDownload = DataDownload + MediaDownload + MarkerDownload + PatientInfoDownload
    }
}
