// Written from its caller: the members MarkerSearchModel calls (the constructor and ISearch).
using System;
using System.Collections.ObjectModel;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.UI;

namespace BraneRix.UI.Core
{
    /// <summary>
    /// Searches for an epoch by its number (counted from 1, as epochs are numbered for the user) and
    /// centres the sheet on it.
    /// </summary>
    public class EpochSearcher : ISearch
    {
        private readonly IRecording _recording;
        private readonly ISignalSheet _sheet;

        public EpochSearcher(IRecording recording, ISignalSheet sheet)
        {
            _recording = recording;
            _sheet = sheet;
        }

        public bool CanSearchOnPartialTerm => true;

        public ISearchNavigator Search(object searchItem)
        {
            return null;
        }

        public ISearchNavigator Search(string searchTerm)
        {
            int number;
            if (_sheet == null || _sheet.Workspace == null || !int.TryParse(searchTerm.Trim(), out number) || number < 1)
                return null;
            DateTime date = _sheet.Workspace.EpochToDate(number - 1);
            var active = _sheet.Workspace.Periods.Active;
            if (active == null || !active.Contains(date))
                return null;
            return new DatesNavigator(_sheet, new Collection<DateTime> { date });
        }
    }
}
