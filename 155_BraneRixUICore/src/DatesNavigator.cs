using System;
using System.Collections.ObjectModel;

using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel.UI;

namespace BraneRix.UI.Core
{
  /// <summary>
  /// Navigates through a collection of dates
  /// </summary>
  internal class DatesNavigator : ISearchNavigator
  {
    private ISignalSheet _sheet;
    private Collection<DateTime> _dates;
    private DateTime _currentDate;

    /// <summary>
    /// Initializes a new instance of the <see cref="DatesNavigator"/> class.
    /// </summary>
    /// <param name="sheet">The sheet.</param>
    /// <param name="dates">The dates.</param>
    public DatesNavigator(ISignalSheet sheet, Collection<DateTime> dates)
    {      
      _sheet = sheet;
      // MinValue comes before every date, so the first JumpToNext lands on the earliest entry.
      _currentDate = DateTime.MinValue;

      // The dates are copied, so later changes to the caller's collection do not affect
      // navigation.
      _dates = new Collection<DateTime>(dates);
    }

    #region ISearchNavigator Members

    /// <summary>
    /// Gets the count.
    /// </summary>
    /// <value>The count.</value>
    public int Count
    {
      get 
      {
        if (_dates != null)
          return _dates.Count;
        return 0;
      }
    }

    /// <summary>
    /// Jumps to the first date in the list.
    /// </summary>
    public void JumpToFirst()
    {
      if (Count > 0)
      {
        // Resetting to MinValue lets JumpToNext pick the first date even after earlier moves.
        _currentDate = DateTime.MinValue;

        JumpToNext();
      }
    }

    /// <summary>
    /// This has no meaning in a date navigator.
    /// </summary>
    /// <value></value>
    public object FoundItem
    {
      get { return null; }
      set {}
    }

    /// <summary>
    /// Jumps to last.
    /// </summary>
    public void JumpToLast()
    {
      if (Count > 0)
      {
        // MaxValue comes after every date, so JumpToPrevious picks the last one.
        _currentDate = DateTime.MaxValue;

        JumpToPrevious();
      }
    }

    /// <summary>
    /// Jumps to next.
    /// </summary>
    public void JumpToNext()
    {
      DateTime? nextDate = GetNextDate();
      if (nextDate.HasValue)
      {
        _currentDate = nextDate.Value;

        JumpToCurrent();
      }
    }

    /// <summary>
    /// Jumps to previous.
    /// </summary>
    public void JumpToPrevious()
    {
      DateTime? prevDate = GetPreviousDate();
      if (prevDate.HasValue)
      {
        _currentDate = prevDate.Value;

        JumpToCurrent();
      }
    }

    /// <summary>
    /// Jumps to current.
    /// </summary>
    private void JumpToCurrent()
    {
      // Centers the sheet's time axis on the date. Nothing is selected.
      _sheet.TimeAxis.Center = _currentDate;
    }

    /// <summary>
    /// Gets the previous date.
    /// </summary>
    /// <returns></returns>
    private DateTime? GetPreviousDate()
    {
      DateTime? nextDate = null;
      // Scans from the end and takes the first date before the current one. This gives the nearest
      // earlier date only because the list is in rising order.
      for (int i = _dates.Count - 1; i >= 0; i--)
      {
        if (_dates[i] < _currentDate)
        {
          nextDate = _dates[i];
          break;
        }
      }

      return nextDate;
    }

    /// <summary>
    /// Sets the current location.
    /// </summary>
    /// <value>The current location.</value>
    public DateTime CurrentLocation
    {
      // A location set from outside need not be one of the dates. The next and previous steps find
      // the nearest entries on either side of it.
      set { _currentDate = value; }
    }

    /// <summary>
    /// Checks if the navigator can go forward.
    /// </summary>
    /// <value></value>
    public bool CanJumpForward
    {
      get { return GetNextDate().HasValue; }
    }

    /// <summary>
    /// Checks if the navigator can go back.
    /// </summary>
    /// <value></value>
    public bool CanJumpBackwards
    {
      get { return GetPreviousDate().HasValue; }
    }

    /// <summary>
    /// Gets the type of search performed.
    /// </summary>
    /// <value>The type of the search.</value>
    public SearchType SearchType
    {
      get { return Count > 0 ? SearchType.Time : SearchType.NotSet; }
    }

    /// <summary>
    /// Matcheses the item.
    /// </summary>
    /// <param name="item">The item.</param>
    /// <returns></returns>
    public bool MatchesItem(object item)
    {
      return false;
    }
    #endregion
    /// <summary>
    /// Gets the next date.
    /// </summary>
    /// <returns></returns>
    private DateTime? GetNextDate()
    {
      DateTime? nextDate = null;
      foreach (DateTime dt in _dates)
      {
        // Takes the first date after the current one, which is the nearest later date since the
        // list is in rising order.
        if (dt > _currentDate)
        {
          nextDate = dt;
          break;
        }
      }

      return nextDate;
    }
  }
}
