using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;

using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.UI;

namespace BraneRix.UI.Core
{
  /// <summary>
  /// Searches a signal recording or sheet for a specific time.
  /// </summary>
  public class TimeSearcher : ISearch
  {
    private IRecording _recording;
    private ISignalSheet _sheet;


    /// <summary>
    /// Initializes a new instance of the <see cref="TimeSearcher"/> class.
    /// </summary>
    /// <param name="recording">The recording.</param>
    /// <param name="sheet">The current sheet.</param>
    public TimeSearcher(IRecording recording, ISignalSheet sheet)
    {
      _recording = recording;
      _sheet = sheet;
    }

    #region ISearch Members

    /// <summary>
    /// Gets some value indicating whether or not searchTerm can be a partial term, or must be an exact
    /// match.  Of course this has no meaning when searching programmatically for entire items rather
    /// than entering in text.
    /// </summary>
    public bool CanSearchOnPartialTerm
    {
      get { return true; }
    }

    /// <summary>
    /// Searches the recording or sheet for a specified item.
    /// </summary>
    /// <param name="searchItem">The search term.</param>
    /// <returns>An object that can be used to navigate the search results.</returns>
    public ISearchNavigator Search(object searchItem)
    {
      return null;      
    }

    /// <summary>
    /// Searches the specified search term.
    /// </summary>
    /// <param name="searchTerm">The search term.</param>
    /// <returns></returns>
    public ISearchNavigator Search(string searchTerm)
    {
      ISearchNavigator searchNav = null;

      DateTime? dt = DateFromSearchTerm(searchTerm);
      // No navigator, and so a null result, is returned when the term does not parse or falls
      // outside the active period.
      if (dt.HasValue && WithinRange(dt.Value))
      {
        // If we found an exact match
        Collection<DateTime> dates = new Collection<DateTime>();
        dates.Add(dt.Value);

        // Next go through the dates (starting with date) and add the same time on each following day
        for (DateTime next = IncrementBy24Hours(dt.Value); WithinRange(next); next = IncrementBy24Hours(next))
        {
          dates.Add(next);
        }

        searchNav = new DatesNavigator(_sheet, dates);
      }

      return searchNav;
    }

    /// <summary>
    /// Gets the date from search term.
    /// </summary>
    /// <param name="searchTerm">The search term.</param>
    /// <returns></returns>
    private DateTime? DateFromSearchTerm(string searchTerm)
    {
      DateTime? retValue = null;

      // Accepts an hour of one or two digits, optional minutes and seconds split by ':' or '.',
      // and an optional AM/PM. A single minute or second digit is widened later, so "9.3" means
      // 9:30.
      Match match = Regex.Match(searchTerm, @"(?<hours>^[0-9]{1,2})((:|\.)(?<minutes>([0-5][0-9]?))?)?((:|\.)(?<seconds>([0-5][0-9]?))?)?\s*((?<ap>A|P)M)?$", RegexOptions.IgnoreCase);
      if (match.Success)
      {
        // HH:MM:SS AM/PM
        int hours = Convert.ToInt32(match.Groups["hours"].Value);

        // Without AM/PM, 0 to 23 is accepted. With AM/PM, 0 to 12 is accepted, and 12 is
        // taken as the start of that half day.
        bool shouldAssign = hours < 24 && !match.Groups["ap"].Success;
        bool shouldAssign2 = hours <= 12 && match.Groups["ap"].Success;
        
        if (shouldAssign || shouldAssign2)
        {
          // 12 with AM/PM is first taken as 0, so "12 AM" is midnight and "12 PM" is noon.
          if (shouldAssign2 && hours == 12)
            hours = 0;

          // Only PM adds 12 hours. "3 PM" becomes 15, and AM keeps the hour otherwise.
          if (shouldAssign2 && match.Groups["ap"].Value.ToLower() == "p")
          {
            // User typed PM - advance hours
            hours += 12;
          }

          int min = 0;
          int sec = 0;
                    
          Group minGroup = match.Groups["minutes"];
          // Seconds are read only when minutes are present.
          if (minGroup.Value != String.Empty)
          {
            min = ExtractMinuteOrSecond(minGroup.Value);

            Group secGroup = match.Groups["seconds"];
            if (secGroup.Value != String.Empty)
              sec = ExtractMinuteOrSecond(secGroup.Value);
          }

          // The typed time is anchored to the recording's start day.
          DateTime start = _recording.StartTime;
          retValue = new DateTime(start.Year, start.Month, start.Day, hours, min, sec);

          // If the time on the start day is outside the range, try the following day
          if (!WithinRange(retValue.Value))
            retValue = retValue + TimeSpan.FromHours(24);
        }
      }

      return retValue;
    }

    /// <summary>
    /// Extracts the minute or second.  If the input is "5," the result will be 50
    /// </summary>
    /// <param name="numberExpression">The input expression.</param>
    /// <returns></returns>
    private static int ExtractMinuteOrSecond(string numberExpression)
    {
      int currentVal = Convert.ToInt32(numberExpression);
      // A lone nonzero digit counts as tens: "5" gives 50, while "05" stays 5.
      if (currentVal < 10 && numberExpression[0] != '0')
      {
        currentVal *= 10;
      }

      return currentVal;
    }

    /// <summary>
    /// Withins the range.
    /// </summary>
    /// <returns></returns>
    private bool WithinRange(DateTime dateTime)
    {
      // With no active period nothing is in range, so every search finds nothing.
      if (_sheet != null && _sheet.Workspace != null && _sheet.Workspace.Periods.Active != null)
        return _sheet.Workspace.Periods.Active.Contains(dateTime);
      return false;
    }        

    /// <summary>
    /// Increments the by24 hours.
    /// </summary>
    /// <param name="date">The date.</param>
    /// <returns></returns>
    private static DateTime IncrementBy24Hours(DateTime date)
    {
      try
      {
        // Adding a day past DateTime.MaxValue throws. The catch returns MaxValue, which is
        // expected to fall outside the period and end the loop.
        return date + TimeSpan.FromHours(24);
      }
      catch (Exception)
      {
        // Probable overflow
        return DateTime.MaxValue;
      }
    }      
    #endregion
  }
}
