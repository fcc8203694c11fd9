#region

using System;
using System.Collections;
using System.Collections.Generic;

#endregion

// ReSharper disable once CheckNamespace
namespace Lorvitor.ComponentModel {
  /// <summary>
  /// Collection of SPP templates. Add skips duplicates by DeviceID.
  /// </summary>
  public class SPPTemplates : IEnumerable<SPPTemplate> {
    private readonly List<SPPTemplate> _sppTemplates = new List<SPPTemplate>();

    public int Count {
      get { return _sppTemplates.Count; }
    }

    public void Add(SPPTemplate channel) {
      if ( ContainsDeviceId(channel.DeviceID) )
        return;

      _sppTemplates.Add(channel);
    }

    public void AddRange(IEnumerable<SPPTemplate> channels) {
      // The check runs only against the current count and does not skip duplicate DeviceIDs, so
      // the total can go past seven and repeat devices.
      if (_sppTemplates.Count > 6)
        return;

      _sppTemplates.AddRange(channels);
    }

    public bool Remove(SPPTemplate template) {
      return _sppTemplates.Remove(template);
    }

    public bool Remove(string name) {
      var spp = Find(name);
      return spp != null && _sppTemplates.Remove(spp);
    }

    public void Clear() {
      _sppTemplates.Clear();
    }

    public SPPTemplate Find(string name) {
      // Name comparison uses the current culture and ignores case.
      return _sppTemplates.Find(c => String.Compare(name, c.Name, StringComparison.CurrentCultureIgnoreCase) == 0);
    }

    public bool ContainsDeviceId(string deviceId) {
      return _sppTemplates.Find( spp => spp.DeviceID == deviceId) != null;
    }

    public IEnumerator<SPPTemplate> GetEnumerator() {
      return _sppTemplates.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator() {
      return _sppTemplates.GetEnumerator();
    }
  }
}
