namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Defines options (restrictions) that can be stored in a license.
    /// </summary>
    public enum LicenseOption
    {
        /// <summary>
        /// Marks that there are no restrictions for the license
        /// </summary>
        All = 1,

        /// <summary>
        /// Marks that the license is a demo license and cannot save recordings 
        /// to disk.
        /// </summary>
        Demo = 2,

        /// <summary>Marks that the license is only valid for 3D Derived signals.</summary>
        DerivedSignals3d = 3,

        /// <summary>Marks that the Dalbevik Report Editor can be used with the license.</summary>
        ReportCustomizing = 10,

        /// <summary>Marks that the LORVITOR PSG file format can be used with the license (NOXPSG).</summary>
        FileFormatLorvitorPSG = 16,

        /// <summary>Marks that the BRAROVAN PSG file format can be used with the license (EMBLAPSG).</summary>
        FileFormatBrarovanPSG = 17,

        /// <summary>Marks that the EEG file format can be used with the license (EDF).</summary>
        FileFormatEdf = 18,

        /// <summary>Marks that the NEUROSCORE file format can be used with the license (BRAROVAN).</summary>
        FileFormatBrarovan = 19,

        /// <summary>Marks that the all file formats can be used with the license.</summary>
        FileFormatsAll = 20,

        /// <summary>Marks that the Pediatric Package can be used with the license.</summary>
        PediatricPackage = 30,

        /// <summary>Marks that the PTT Package can be used with the license.</summary>
        PTTPackage = 31,

        /// <summary>Marks that the Pediatric and PTT Packages can be used with the license.</summary>
        PediatricAndPttPackage = 32,

        /// <summary>Marks that the license can handle batch processing functions (saved to file and sent to network)</summary>
        BatcProcessing = 40,

        /// <summary>Marks that the license can handle command line operations</summary>
        CommandLine = 41,

        /// <summary>Marks that the license is valid for video acquisition</summary>
        VideoAcquisition = 50,

        /// <summary>Marks that the license is valid to import video</summary>
        VideoImport = 51,

        /// <summary>Marks that the license is valid for signals acquisition</summary>
        Acquisition = 52,

        /// <summary>Marks that the license is valid for the research variant of the application</summary>
        ApplicationResearchVariant = 53,

        /// <summary>EDF import, EDF export and the basic option</summary>
        EdfImport = 60,
        EdfExport = 61,
        Basic = 62,
        RTPS = 70, SurveillanceVideo = 71, Unlimited = 72
    }
}
