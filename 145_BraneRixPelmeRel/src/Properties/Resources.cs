/*
 * Gives typed, read-only access to the assembly's string resources and to a few images. Each
 * string property looks up its own name through one shared ResourceManager, built on first use
 * from the embedded resource set named BraneRix.PelmeRel.Properties.Resources in this assembly.
 * The lookup culture is resourceCulture, which nothing here assigns, so it stays null and the
 * manager falls back to the current UI culture. The image properties read no resources: each read
 * returns a new, empty bitmap of a fixed size.
 */
using System.Globalization;
using System.Resources;

namespace BraneRix.PelmeRel.Properties
{
    /// <summary>
    /// Written from its callers: the part's Properties resources, with the texts its built files ask
    /// for, read from Properties/Resources.resx (each text its name).
    /// </summary>
    internal class Resources
    {
        /// <summary>
        /// Created lazily by the ResourceManager property and then reused for every lookup.
        /// </summary>
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal static ResourceManager ResourceManager
        {
            // The base name must match the embedded resource's full name, or every GetString call
            // throws a MissingManifestResourceException.
            get { return resourceMan ?? (resourceMan = new ResourceManager("BraneRix.PelmeRel.Properties.Resources", typeof(Resources).Assembly)); }
        }

        /// <summary>
        /// Each getter passes its own name as the key, and GetString returns null rather than
        /// throwing when that key is absent.
        /// </summary>
        internal static string AHILateral
        {
            get { return ResourceManager.GetString("AHILateral", resourceCulture); }
        }

        internal static string AHINonRem
        {
            get { return ResourceManager.GetString("AHINonRem", resourceCulture); }
        }

        internal static string AHIRem
        {
            get { return ResourceManager.GetString("AHIRem", resourceCulture); }
        }

        internal static string AHISupine
        {
            get { return ResourceManager.GetString("AHISupine", resourceCulture); }
        }

        internal static string ApneaHypopneaIndex
        {
            get { return ResourceManager.GetString("ApneaHypopneaIndex", resourceCulture); }
        }

        internal static string ApneaIndex
        {
            get { return ResourceManager.GetString("ApneaIndex", resourceCulture); }
        }

        internal static string CAI
        {
            get { return ResourceManager.GetString("CAI", resourceCulture); }
        }

        internal static string CO2Average
        {
            get { return ResourceManager.GetString("CO2Average", resourceCulture); }
        }

        internal static string CO2Maximum
        {
            get { return ResourceManager.GetString("CO2Maximum", resourceCulture); }
        }

        internal static string HypopneaIndex
        {
            get { return ResourceManager.GetString("HypopneaIndex", resourceCulture); }
        }

        internal static string RDI
        {
            get { return ResourceManager.GetString("RDI", resourceCulture); }
        }

        internal static string RIPPhase
        {
            get { return ResourceManager.GetString("RIPPhase", resourceCulture); }
        }

        internal static string RecordingHasBeenSuccessfullyDownloaded
        {
            get { return ResourceManager.GetString("RecordingHasBeenSuccessfullyDownloaded", resourceCulture); }
        }

        internal static string DownloadDone
        {
            get { return ResourceManager.GetString("DownloadDone", resourceCulture); }
        }

        internal static string AreYouSureYouWantToCancelDownload
        {
            get { return ResourceManager.GetString("AreYouSureYouWantToCancelDownload", resourceCulture); }
        }

        /// <summary>
        /// The Yes and No captions are looked up like the messages, so they follow the same
        /// culture.
        /// </summary>
        internal static string AnswerYes
        {
            get { return ResourceManager.GetString("AnswerYes", resourceCulture); }
        }

        internal static string AnswerNo
        {
            get { return ResourceManager.GetString("AnswerNo", resourceCulture); }
        }

        // images the online start page uses (no image came with the part): blank placeholders
        internal static System.Drawing.Image RoomIconSmall => new System.Drawing.Bitmap(16, 16);
        /// <summary>
        /// Expression-bodied, so each read allocates a new Bitmap: callers get distinct objects and
        /// must dispose of them themselves.
        /// </summary>
        internal static System.Drawing.Image QuestionMarkIcon => new System.Drawing.Bitmap(16, 16);
        // images of the result views and start page: blank placeholders
        internal static System.Drawing.Image co2 => new System.Drawing.Bitmap(24, 24);
        /// <summary>
        /// Library, LibrarySelected and LibraryHover are all 24x24, the same size as co2.
        /// </summary>
        internal static System.Drawing.Image Library => new System.Drawing.Bitmap(24, 24);
        internal static System.Drawing.Image LibrarySelected => new System.Drawing.Bitmap(24, 24);
        internal static System.Drawing.Image LibraryHover => new System.Drawing.Bitmap(24, 24);
        /// <summary>
        /// At 200x60, this is the only image here that is not square.
        /// </summary>
        internal static System.Drawing.Image DalbevikMetroLogo => new System.Drawing.Bitmap(200, 60);
    }
}
