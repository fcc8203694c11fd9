/*
 * Runs a set of scanners over a path in parallel and groups their results, so that results naming
 * the same recording become one CompositeScanResult. CreateNew builds the set from FileParsers
 * plugins, skipping any plugin that cannot create a scanner and logging its exception. ScanPath
 * starts one task per scanner and waits for all of them, then bundles the results by lower-cased
 * recording name and can drop results that are only native.
 */
using System;
using System.Collections.Generic;
using BraneRix.ComponentModel;
using System.Threading.Tasks;

namespace BraneRix.DataEngine
{
	public class CompositeScanner : IScanner
	{
		private readonly List<IScanner> List;
		private readonly ILogger Log;
		/// <summary>
		/// When false, BundleScanTypes removes entries whose ScanType is exactly "BraneRix.Native".
		/// </summary>
		private bool m_AllowStandaloneNatives = true;

		public CompositeScanner()
		{
			List = new List<IScanner>();
		}

		public CompositeScanner(ILogger logger) : this()
		{
			Log = logger;
		}

		public bool AllowStandaloneNatives
		{
			get { return m_AllowStandaloneNatives; }
			set { m_AllowStandaloneNatives = value; }
		}

		public void Add(IScanner scanner)
		{
			if(scanner != null)
				List.Add(scanner);
		}

		public static CompositeScanner CreateNew()
		{
			return CompositeScanner.CreateNew(null);
		}

		public static CompositeScanner CreateNew(ILogger logger)
		{
			IPlugin[] plugins = AppUtilities.LoadPlugins(logger, PluginType.FileParsers);
			return CreateNew(plugins, logger);
		}

		public static CompositeScanner CreateNew(IPlugin[] plugins, ILogger logger)
		{
			CompositeScanner scanner = new CompositeScanner(logger);

			foreach(IPlugin plugin in plugins)
			{
				ICreateScanner pluginAsScanner = plugin as ICreateScanner;
				if(pluginAsScanner != null)
				{
					try
					{
						// A failing plugin is logged and skipped, so the remaining plugins still
						// load; an inner LicenseException selects the solution-key message key
						// instead of the general one.
						IScanner parserScanner = pluginAsScanner.CreateScanner();

						if (parserScanner != null)
							scanner.Add(parserScanner);
					}
					catch (Exception ex)
					{
						bool isSolutionCenterException = ( ex.InnerException != null
														   &&
														   ex.InnerException.GetType() == typeof(System.ComponentModel.LicenseException) 
														  );

						if (isSolutionCenterException)
						{
							Utilities.LogException(ex, logger, "SOLUTION_KEY_LOAD_ERROR");
						}
						else
						{
							Utilities.LogException(ex, logger, "SCANNER_LOAD_ERROR");
						}
					}
				}
			}
			return scanner;
		}

        private Task CreateScanTask(string path, IScanner scanner, List<IScanResult> results)
        {
            Action<object> action = (state) =>
            {
                // This runs on a pool thread; the shared list is locked because several scanner
                // tasks add to it at once, and null results are dropped.
                foreach (IScanResult result in scanner.ScanPath(path))
                {
                    if (result != null)
                    {
                        lock (results)
                        {
                            results.Add(result);
                        }
                    }
                }
            };

            Task task = new Task(action, string.Empty);

            return task;
        }

		public IScanResult[] ScanPath(string path)
		{
			List<IScanResult> results = new List<IScanResult>();

            List<Task> TaskList = new List<Task>();
            foreach (IScanner scanner in List)
            {
                TaskList.Add(CreateScanTask(path, scanner, results));
            }

            // All tasks are created before any of them starts; an exception thrown by a scanner
            // surfaces from Task.WaitAll as an AggregateException.
            foreach (Task task in TaskList)
            {
                task.Start();
            }
            // wait for tasks to finish
            Task.WaitAll(TaskList.ToArray());

			// Results arrive in task completion order, so the order of children inside a composite
			// can differ between runs.
			results = BundleScanTypes(results);
			return results.ToArray();
		}

		private List<IScanResult> BundleScanTypes(List<IScanResult> results)
		{
			Dictionary<string, IScanResult> dictionary = new Dictionary<string, IScanResult>();
	
			foreach (IScanResult res in results)
			{
				if(res == null)
					continue;
		
				// The grouping key is the recording name ignoring case, so "Night1" and "NIGHT1"
				// share the key "night1"; the first result is kept as it is, the second turns the
				// entry into a composite of both, and any further ones are appended to that
				// composite.
				string hash = res.Info.Location.RecordingName.ToLower();
				if (dictionary.ContainsKey(hash) == true)
				{
					if (dictionary[hash] is CompositeScanResult)
					{
						((CompositeScanResult)dictionary[hash]).AddResult(res);
					}
					else
					{
						IScanResult temp = dictionary[hash];
                        List<IScanResult> newList = new List<IScanResult>();
                        newList.Add(temp);
                        newList.Add(res);
						CompositeScanResult tempResult = new CompositeScanResult(newList);
						tempResult.Logger = this.Log;

						dictionary[res.Info.Location.RecordingName.ToLower()] = tempResult;
					}
				}
				else
				{
					dictionary[hash] = res;
				}
			}

			if (m_AllowStandaloneNatives == false)
			{
				// Keys are collected first, because a Dictionary cannot be changed while it is
				// being enumerated.
				List<string> keysToRemove = new List<string>();
				foreach (KeyValuePair<string, IScanResult> kp in dictionary)
				{
					if (kp.Value.ScanType == "BraneRix.Native")
						keysToRemove.Add(kp.Key);
				}
				foreach (string key in keysToRemove)
				{
					dictionary.Remove(key);
				}
			}
			// The order of the returned list follows the dictionary and is not tied to the scan
			// order.
			return new List<IScanResult>(dictionary.Values);
		}

		public bool IsEmpty
		{
			get { return List.Count == 0; }
		}
	}
}
