/*
 * Compares a cached list of settings entries with a changed list by Id and sorts the differences
 * into new, modified and deleted entries. A changed entry whose Id is absent from the cache is
 * new. One whose Id is present but whose ValueEquals fails is modified. A cached entry with no
 * Equal counterpart in the changed list, judged by Id, category, name and key, is deleted.
 */
using System.Collections.Generic;
using System.Linq;

namespace Lorvitor.ComponentModel
{
  public static class SettingsValueExtensions
  {
    public static IList<SettingsValue> GetNewSettingsValues( this IEnumerable<SettingsValue> cachedSettingsValues, IEnumerable<SettingsValue> changedSettingsValues )
    {
      return changedSettingsValues.Where( changed => !cachedSettingsValues.Any( cached => cached.Id == changed.Id ) ).ToList();
    }

    public static IList<SettingsValue> GetModifiedSettingsValues( this IEnumerable<SettingsValue> cachedSettingsValues, IEnumerable<SettingsValue> changedSettingsValues )
    {
      return changedSettingsValues.Where( changed => cachedSettingsValues.Any( cached => cached.Id == changed.Id && !cached.ValueEquals(changed) ) ).ToList();
    }

    public static IList<SettingsValue> GetDeletedSettingsValues( this IEnumerable<SettingsValue> cachedSettingsValues, IEnumerable<SettingsValue> changedSettingsValues )
    {
      return cachedSettingsValues.Except( changedSettingsValues ).ToList();
    }
  }
}
