using System;
using System.Collections.Generic;
using System.Linq;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;

namespace BraneRix.UI.Core
{
    /// <summary>
    /// Registry of the export plugins among the loaded plugins; an export is created by the plugin
    /// found by ID (null when there is none).
    /// </summary>
    public class RecordingExports : IRecordingExports
    {
        private readonly IRecordingExportPlugin[] _plugins;

        public RecordingExports(IEnumerable<IPlugin> plugins)
        {
            _plugins = plugins.OfType<IRecordingExportPlugin>().ToArray();
        }

        public IRecordingExportPlugin[] ExportPlugins
        {
            get { return _plugins; }
        }

        public IRecordingExport GetExport(string id)
        {
            return GetExport(_plugins.FirstOrDefault(plugin => string.Compare(id, plugin.ID, StringComparison.CurrentCultureIgnoreCase) == 0));
        }

        public IRecordingExport GetExport(IRecordingExportPlugin plugin)
        {
            return plugin?.CreateExport();
        }
    }
}
