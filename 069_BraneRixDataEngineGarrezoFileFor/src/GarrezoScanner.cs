/*
 * Finds Garrezo recordings in one folder and turns each into scan results. ScanPath lists the
 * folder's .LST files, drops those GarrezoLoader does not accept, and for each looks for a
 * companion with the same base name: the ExtHydra file goes to ScanTextFile, an ExtExacas, Tst or
 * Hrv file to ScanDatabase, a Dat file to ScanMdb, and with none of these a plain
 * GarrezoScanResult stands for the whole .LST. The constructor validates a license that Dispose
 * releases.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using log4net;
using Lorvitor.ComponentModel;
using BraneRix.Licensing;

namespace BraneRix.DataEngine.GarrezoFileFormat
{
    /// <summary>
    /// A Garrezo scanner that will scan for Garrezo recordings.
    /// </summary>
    [PluginComponent(typeof(GarrezoPlugin))]
    [LicenseProvider(typeof(BasicLicenseProvider))]
    public class GarrezoScanner : IScanner, IDisposable
    {
        /// <summary>
        /// Held from construction until Dispose, and null after it.
        /// </summary>
        private License license = null;

        /// <summary>
        /// Initializes a new instance of the GarrezoScanner class.
        /// </summary>
        public GarrezoScanner()
        {
            // LicenseManager.Validate throws a LicenseException when no valid license is granted,
            // so no scanner is created without one.
            license = LicenseManager.Validate(typeof(GarrezoScanner), this);
        }

        /// <summary>
        /// Represents the log.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(GarrezoScanner));

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            // Clearing the field makes a second Dispose call do nothing.
            if (license != null)
            {
                license.Dispose();
                license = null;
            }
        }

        /// <summary>
        /// Performs a search on a directory and queriess the type of recordings.
        /// </summary>
        /// <param name="path">The path where to recursively scan.</param>
        /// <returns>Returns an array of GarrezoScanResult objects.</returns>
        public IScanResult[] ScanPath(string path)
        {
            var results = new List<IScanResult>();
            var files = new List<string>();

            // Only the given folder is listed, not its subfolders.
            files.AddRange(Directory.GetFiles(path, GarrezoConstants.LstFileWildcard));
            if (files.Count > 0)
            {
                foreach (var filename in files)
                {
                    // .LST files that fail this check produce no result at all.
                    if (GarrezoLoader.IsGarrezoFile(filename))
                    {
                        // we first search for the extended lst
                        var extfile = Path.ChangeExtension(filename, GarrezoConstants.ExtHydraFileExtension);
                        // For rec.lst the companion is rec with the ExtHydra extension; when it
                        // exists, it alone decides the results and the database files are not
                        // looked at.
                        if (File.Exists(extfile))
                        {
                            // This call sits outside the try, so an exception from it leaves
                            // ScanPath and ends the scan.
                            results.AddRange(GarrezoLoader.ScanTextFile(extfile, filename));
                        }
                        else
                        {
                            try
                            {
                                // query the different possibilities of the files.
                                var vhsFilename = Path.ChangeExtension(filename, GarrezoConstants.ExtExacasFileExtension);
                                var tstFilename = Path.ChangeExtension(filename, GarrezoConstants.TstFileExtension);
                                var hrvFilename = Path.ChangeExtension(filename, GarrezoConstants.HrvFileExtension);

                                // The first existing companion wins, in the order ExtExacas, Tst,
                                // Hrv and then Dat; continue skips the plain result, so a file
                                // yields either the database results or the plain result, not
                                // both.
                                if (File.Exists(vhsFilename))
                                {
                                    results.AddRange(GarrezoLoader.ScanDatabase(vhsFilename, filename));
                                    continue;
                                }

                                if (File.Exists(tstFilename))
                                {
                                    results.AddRange(GarrezoLoader.ScanDatabase(tstFilename, filename));
                                    continue;
                                }

                                if (File.Exists(hrvFilename))
                                {
                                    results.AddRange(GarrezoLoader.ScanDatabase(hrvFilename, filename));
                                    continue;
                                }

                                var datFilename = Path.ChangeExtension(filename, GarrezoConstants.DatFileExtension);
                                if (File.Exists(datFilename))
                                {
                                    results.AddRange(GarrezoLoader.ScanMdb(datFilename, filename));
                                    continue;
                                }
                            }
                            catch (Exception)
                            {
                                // A parse failure is only logged as a warning; control falls
                                // through to the plain result below.
                                log.Warn("Unable to parse file: " + filename);
                            }

                            // Reached when no companion exists or reading one threw; the result
                            // gets string.Empty as its associated file.
                            results.Add(new GarrezoScanResult(filename, string.Empty));
                        }
                    }
                }
            }

            return results.ToArray();
        }
    }
}
