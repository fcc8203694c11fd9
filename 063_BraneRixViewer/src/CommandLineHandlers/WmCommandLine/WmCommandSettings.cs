/*
 * Holds the parsed /wm command-line options; stripe file names are gathered through AddStripeFile
 * and handed out as an array.
 */
using System.Collections.Generic;

namespace BraneRix.Viewer.CommandLineHandlers.WmCommandLine
{
   class WmCommandSettings
   {
      List<string> _stripeFileNames = new List<string>();

      public WmCommandSettings()
      {
         // Default image width, replaced only when /iw parses as an integer.
         ImageWidth = 700;
      }

      public string BasePath { get; set; }

      public string StudyID { get; set; }

      public string AnalysisProtocol { get; set; }

      public string ReportTemplate { get; set; }

      public string[] StripesFileNames
      {
         get
         {
            // Returns a fresh array, so callers cannot change the stored list.
            return _stripeFileNames.ToArray();
         }
      }

      public string OutputFolder { get; set; }

      public string ExportDefinitionFilePath { get; set; }

      public bool IgnoreUpright { get; set; }

      public bool ExportRecording { get; set; }

      public bool Analyze { get; set; }

      public bool ExportStatistics { get; set; }

      public bool ExportImages { get; set; }

      public bool UseOutputFolder { get; set; }

      public int ImageWidth { get; set; }

      public bool IsValid
      {
         // Only a non-empty base path is required. The study ID may be empty and is then read from
         // the recording.
         get { return !string.IsNullOrEmpty(this.BasePath); }
      }

      public void AddStripeFile(string filename)
      {
         _stripeFileNames.Add(filename);
      }
   }
}
