using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Lorvitor.DataManagement.DeviceSupport
{
  /// <summary>
  /// One known IP camera of the list IPCameras.csv (video profile folder): its manufacturer, model and
  /// connection URL, in which [IPADDRESS] stands for the camera's address (DeviceUtilities.UpdateURL).
  /// Lines are "Manufacturer,Model,ConnectionURL"; the first line is the header; an empty model matches
  /// every model of the manufacturer.
  /// </summary>
  public class IPCameraEntry
  {
    public string Manufacturer { get; set; }

    public string Model { get; set; }

    public string ConnectionURL { get; set; }

    /// <summary>
    /// Reads the list; null when the file is missing.
    /// </summary>
    public static IEnumerable<IPCameraEntry> LoadFromCSV(string path)
    {
      if (!File.Exists(path))
        return null;

      var result = new List<IPCameraEntry>();
      foreach (var line in File.ReadAllLines(path).Skip(1))
      {
        var fields = line.Split(new[] { ',' }, 3);
        if (fields.Length == 3)
          result.Add(new IPCameraEntry { Manufacturer = fields[0].Trim(), Model = fields[1].Trim(), ConnectionURL = fields[2].Trim() });
      }
      return result;
    }

    /// <summary>
    /// The entries of the manufacturer (case-insensitive) whose model is the camera's or empty.
    /// </summary>
    public static IEnumerable<IPCameraEntry> FindForCamera(string manufacturer, string model, IEnumerable<IPCameraEntry> cameras)
    {
      return cameras.Where(c => string.Equals(c.Manufacturer, manufacturer, StringComparison.OrdinalIgnoreCase)
                                && (string.IsNullOrEmpty(c.Model) || string.Equals(c.Model, model, StringComparison.OrdinalIgnoreCase)))
                    .ToList();
    }
  }
}
