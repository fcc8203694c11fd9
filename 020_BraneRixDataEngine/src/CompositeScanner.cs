using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using log4net;
using Lorvitor.ComponentModel;
using Lorvitor.SystemUtilities.Extensions;
using StringExtensions = Lorvitor.SystemUtilities.Extensions.StringExtensions;

namespace BraneRix.DataEngine
{
    /// <summary>
    /// Runs every registered scanner on the same folder in parallel, then merges results that share
    /// a recording name into one CompositeScanResult.
    /// </summary>
    public class CompositeScanner : IScanner
    {
        private static readonly ILog _logger = LogManager.GetLogger(typeof(CompositeScanner));

        private readonly List<IScanner> _scanners;
        /// <summary>
        /// When false, grouping drops any result whose ScanType is "Native", so a native result is
        /// kept only once merged with another format.
        /// </summary>
        private bool _allowStandaloneNatives = true;

        public CompositeScanner()
        {
            _scanners = new List<IScanner>();
        }

        public bool AllowStandaloneNatives
        {
            get { return _allowStandaloneNatives; }
            set { _allowStandaloneNatives = value; }
        }

        /// <summary> Gets whether the CompositeScanner contains no scanners. </summary>
        public bool IsEmpty
        {
            get { return _scanners.Count == 0; }
        }

        public void Add(IScanner scanner)
        {
            // Null scanners are ignored silently, so the list never holds null and ScanPath needs
            // no null check.
            if (scanner != null)
                _scanners.Add(scanner);
        }

        public static CompositeScanner CreateNew()
        {
            return CreateNew(PluginLoader.LoadPlugins(null));
        }

        public static CompositeScanner CreateNew(IPlugin[] plugins)
        {
            var compositeScanner = new CompositeScanner();
            // Plug-ins that do not implement ICreateScanner are skipped; a plug-in that throws or
            // returns null is logged and left out, so one bad plug-in never stops the others from
            // loading.
            foreach (ICreateScanner createScanner in plugins.OfType<ICreateScanner>())
            {
                try
                {
                    IScanner scanner = createScanner.CreateScanner();
                    if (scanner != null)
                        compositeScanner.Add(scanner);
                }
                catch (Exception ex)
                {
                    // Exceptions related to licensing to be logged differently
                    if (ex.InnerException != null && ex.InnerException.GetType() == typeof(LicenseException))
                    {
                        _logger.Error("Licensing issue when trying to create scanner", ex);
                    }
                    else
                    {
                        _logger.Error("Error when creating composite scanner", ex);
                    }
                }
            }
            return compositeScanner;
        }

        /// <summary>
        /// Scans a recording.
        /// </summary>
        /// <param name="path">The folder where the recording is located</param>
        /// <returns>A list of scan results</returns>
        /// <exception cref="AggregateException"/>
        public IScanResult[] ScanPath(string path)
        {
            var scanResults = new List<IScanResult>();
            // Tasks are created cold and started below; they all append to the same list, which is
            // why each task locks it before adding.
            List<Task> tasks = _scanners.Select(scanner => CreateScanTask(path, scanner, scanResults)).ToList();
            foreach (Task t in tasks)
            {
                t.Start();
            }

            try
            {
                // A scanner that throws is caught and logged inside its own task, so this wait
                // throws only for failures outside that handler.
                Task.WaitAll(tasks.ToArray());   // Throw AggregateException
            }
            catch (AggregateException ex)
            {
                throw ex.Flatten();              // Rethrow exception but with one exception tree only
            }

            // Retrieve additional workspace data for the scan results that need it
            var wsDataScanner = _scanners.FirstOrDefault(s => s is IWorkspaceDataScanner) as IWorkspaceDataScanner;
            // Only the first scanner that implements IWorkspaceDataScanner is used; with none,
            // results are grouped and returned without workspace data.
            if (wsDataScanner != null)
            {
                var scanTasksWsData = new List<Task>();
                // Add ws data only to non native formats, which are the only ones that need it
                foreach (var scanResult in GroupScanResults(scanResults).Where(r => !r.IsNativeFormat))
                {
                    var composite = scanResult as CompositeScanResult;
                    if (composite != null)
                    {
                        // No need to additional data if it has a local database
                        if (!composite.ContainsNativeFormat)
                        {
                            // A composite holding a native result already has its data, so it is
                            // skipped; otherwise each member's StoragePath gets its own workspace
                            // data task.
                            scanTasksWsData.AddRange(composite.Select(sr => CreateScanWorkspaceDataTask(sr.StoragePath, wsDataScanner, scanResults)));
                        }
                    }
                    else
                        scanTasksWsData.Add(CreateScanWorkspaceDataTask(scanResult.StoragePath, wsDataScanner, scanResults));
                }

                // If there's any task, we wait for them
                if (scanTasksWsData.Any())
                {
                    foreach (var t in scanTasksWsData)
                    {
                        t.Start();
                    }

                    try
                    {
                        Task.WaitAll(scanTasksWsData.ToArray());   // Throw AggregateException
                    }
                    catch (AggregateException ex)
                    {
                        throw ex.Flatten();              // Rethrow exception but with one exception tree only
                    }
                }
            }

            // Regrouping merges the workspace data results with the scan results of the same
            // recording name, so an empty folder gives an empty array.
            scanResults = GroupScanResults(scanResults);

            return scanResults.ToArray();
        }

        /// <summary> Create workspace data task. </summary>
        /// <param name="path"></param>
        /// <param name="scanner"></param>
        /// <param name="scanResults"></param>
        /// <returns></returns>
        private Task CreateScanWorkspaceDataTask(string path, IWorkspaceDataScanner scanner, List<IScanResult> scanResults)
        {
            // Errors are logged and swallowed, so a failed workspace data lookup only leaves that
            // recording without the extra data.
            return new Task(obj =>
            {
                try
                {
                    // Here we need to generate those in all non native formats to add ws data as native formats already have it from local database
                    var data = scanner.ScanForData(path);
                    // Several tasks append to the shared list at once, and List is not thread
                    // safe.
                    lock (scanResults)
                    {
                        scanResults.AddRange(data);
                    }
                }
                catch (Exception ex)
                {
                    _logger.Error("Error when running scan task", ex);
                }
            }, "");
        }

        /// <summary> Creates a scan task. </summary>
        /// <param name="path"></param>
        /// <param name="scanner"></param>
        /// <param name="scanResults"></param>
        /// <returns></returns>
        private Task CreateScanTask(string path, IScanner scanner, List<IScanResult> scanResults)
        {
            return new Task(obj =>
            {
                try
                {
                    var results = scanner.ScanPath(path);
                    lock (scanResults)
                    {
                        scanResults.AddRange(results);
                    }
                }
                catch (Exception ex)
                {
                    _logger.Error("Error when running scan task", ex);
                }
            }, "");
        }

        /// <summary>
        /// Groups scan results based on file name.
        /// </summary>
        /// <param name="scanResults">List of ScanResult objects</param>
        /// <returns>List of grouped ScanResults</returns>
        /// <remarks>The returned ScanResult list may contain CompositeScanResult objects.</remarks>
        private List<IScanResult> GroupScanResults(IEnumerable<IScanResult> scanResults)
        {
            // Keys are recording names in lower case, so "Rec1" and "rec1" merge into one result;
            // the first result seen for a key stays first in its composite.
            var hash = new Dictionary<string, IScanResult>();

            foreach (var res in scanResults)
            {
                if (res != null)
                {
                    // A result whose Info or Storage is null throws here; only null results
                    // themselves are skipped.
                    var key = res.Info.Storage.RecordingName.ToLower();
                    if (hash.ContainsKey(key))
                    {
                        if (hash[key] is CompositeScanResult)
                        {
                            ((CompositeScanResult)hash[key]).AddResult(res);
                        }
                        else
                        {
                            var otherSr = hash[key];
                            // The second result for a name turns the entry into a composite;
                            // further results with that name are appended to it.
                            var composite = new CompositeScanResult(new List<IScanResult> { otherSr, res });
                            hash[res.Info.Storage.RecordingName.ToLower()] = composite;
                        }
                    }
                    else
                        hash[key] = res;
                }
            }

            // Remove standalone scan results if requested
            if (!_allowStandaloneNatives)
            {
                // Remove nat formats, because if not options don't allow, we don't want them standalone as they won't score
                var natScanKeysToRemove = new List<string>();
                foreach (var natScan in hash)
                {
                    // A CompositeScanResult never matches here, because its ScanType joins only
                    // non-native types, so merged natives survive.
                    if (natScan.Value.ScanType == "Native") natScanKeysToRemove.Add(natScan.Key);
                }

                foreach (var natScanKey in natScanKeysToRemove)
                {
                    hash.Remove(natScanKey);
                }
            }

            // Dictionary value order is not guaranteed, so callers must not rely on the order of
            // results.
            return new List<IScanResult>(hash.Values);
        }
    }
}
