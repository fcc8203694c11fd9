/*
 * Picks the sheet plugins out of the loaded plugins once, at construction, and finds one by ID
 * ignoring case under the current culture; plugins added to the sequence later are not seen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;

namespace BraneRix.UI.Core
{
    /// <summary>
    /// Registry of the sheet plugins among the loaded plugins (Application.SheetPlugins), found by ID.
    /// </summary>
    public class Plugins : ISheetPlugins
    {
        private readonly ISheetPlugin[] _sheets;

        public Plugins(IEnumerable<IPlugin> plugins)
        {
            _sheets = plugins.OfType<ISheetPlugin>().ToArray();
        }

        public ISheetPlugin[] Sheets
        {
            get { return _sheets; }
        }

        public ISheetPlugin FindSheet(string id)
        {
            // When IDs repeat the first match wins, and no match gives null.
            return _sheets.FirstOrDefault(sheet => string.Compare(id, sheet.ID, StringComparison.CurrentCultureIgnoreCase) == 0);
        }
    }
}
