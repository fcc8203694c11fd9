/*
 * Loads scorings from the signals labelled POS in a set of EDF files into one result set, all
 * under a single manual scoring key. Each file is opened and its header read, and every POS signal
 * has its markers loaded, their keys remapped and the markers added to one shared container. An
 * error in one file is logged, and the loop still reads the next file. A revision naming the key
 * is added only when at least one marker key was collected. The returned task is already complete,
 * because all the work runs synchronously.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.ScoringEngine.Core;
using Lorvitor.ScoringEngine.Groups;
using Lorvitor.SystemUtilities;
using BraneRix.DataEngine.Mapping;
using System.Xml.Serialization;
using BraneRix.DataEngine.EDFFileFormat;
using BraneRix.DataEngine.EDFFileFormat.Properties;
using log4net;

internal sealed class EdfScoringReader : IScoringReader
{
    #region Instance Fields
    private readonly string[] fileNames;
    #endregion

    #region Static Fields

    private static readonly ILog log = LogManager.GetLogger(typeof(EdfScoringReader));
    #endregion

    #region Constructors
    public EdfScoringReader(string[] fileNames)
    {
        this.fileNames = fileNames;
    }
    #endregion

    #region Public Methods
    public Task<ScoringLoadResults> Load(CancellationToken cancellationToken)
    {
        // One key and one container serve every file, so markers from several files merge into a
        // single scoring.
        var key = new ScoringKey(
            ScoringKeyProvider.GetPluginId(),
            "POS",
            ScoringType.Manual);

        var container = new MarkerContainer();
        var results = new ScoringLoadResults();
        results.Add(key, container);

        foreach (var fileName in fileNames)
        {
            var reader = FileReader.GetFileReader(fileName, false);

            // The try covers one file at a time. An exception skips the rest of that file only,
            // and markers already added from it stay in the container.
            try
            {
                var header = EDFLoader.LoadHeader(reader);
                var signalReader = new EDFSessionReader(reader, header);

                // signalCount follows the position in header.Signals and goes up for every signal,
                // matched or not, so LoadMarkers receives the index of the POS signal itself.
                var signalCount = 0;
                foreach (EDFSignalInfo info in header.Signals)
                {
                    if (string.Equals(info.Label, "POS", System.StringComparison.OrdinalIgnoreCase))
                    {
                        // The label is looked up again for each POS signal from the header's other
                        // signals, and is an empty string when none match.
                        var locationLabel = getChannelEnergy(header.Signals);
                        var markers = EDFLoader.LoadMarkers(header, signalReader, signalCount, locationLabel);

                        if (markers.Count > 0)
                        {
                            foreach (var marker in markers)
                            {
                                // Keys are translated through the mapper's read path for the POS
                                // group before the markers are stored.
                                marker.Key = SignalMarkerMapper.Instance.MapMarkerKey(marker.Key, "Scoring/EDF/ExportKeys/Groups/POS/Read");
                                container.Add(marker);
                            }
                        }

                    }
                    signalCount++;
                }
            }
            catch (Exception e)
            {
                log.Error(EDFFileFormatPlugin.ScoringLoadError, e);
            }
        }

        // When no marker survived from any file, the results still hold the empty container under
        // the key, but no revision is added.
        if (container.MarkerKeys.Length == 0)
        {
            //Nothing parsed out of the file. Can't create a Revision.
            return Task.FromResult(results);
        }
        else
        {
            var rev = new Revision(
                "POS",
                0,
                string.Empty,
                null,
                key.DateCreated,
                new[] { key },
                false);

            results.Revisions.Add(rev);                

            return Task.FromResult(results);
        }
    }
    /// <summary>
    /// Returns the label of the first signal, in header order, whose label starts with any of the
    /// five prefixes, ignoring case. Header order wins over prefix order, so a header listing f3a2
    /// before EXP-DEL1 yields f3a2. Returns an empty string when nothing matches.
    /// </summary>
    private static string getChannelEnergy(EDFSignalInfos channels)
    {
        foreach (var channel in channels.Cast<EDFSignalInfo>().Where(x => x.Label.StartsWith("EXP-RMS0", System.StringComparison.OrdinalIgnoreCase) ||
                                                                          x.Label.StartsWith("EXP-RMS3", System.StringComparison.OrdinalIgnoreCase) ||
                                                                          x.Label.StartsWith("EXP-DEL", System.StringComparison.OrdinalIgnoreCase) ||
                                                                          x.Label.StartsWith("EXP-LAP", System.StringComparison.OrdinalIgnoreCase) ||
                                                                          x.Label.StartsWith("f3a2", System.StringComparison.OrdinalIgnoreCase)))
        {
            return channel.Label;
        }
        return string.Empty;
    }

    #endregion
}
