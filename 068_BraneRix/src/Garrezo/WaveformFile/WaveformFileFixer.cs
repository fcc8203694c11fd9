using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Garrezo.WaveformFile
{
  public class WaveformFileFixer : IDisposable
  {
    public DateTime LatestTime { get; private set; }

    private readonly List<WaveformFileReader> _readers = new List<WaveformFileReader>();
    private readonly List<String> _brokenFilenames = new List<String>();

    private static readonly log4net.ILog _logger = log4net.LogManager.GetLogger(typeof(WaveformFileFixer));

    public WaveformFileFixer()
    {
    }

    public DateTime TimeZero { get; private set; }

    /// <param name="directory"></param>
    public void OpenWaveformFiles(String directory)
    {
      // Go through all the files in the directory and log any issues reading
      // them. Set the time zero to the earliest valid subject file encountered.
      this.LatestTime = DateTime.MinValue;
      // Starts at MaxValue so the first readable file always sets TimeZero; if none can be read it
      // stays MaxValue.
      this.TimeZero = DateTime.MaxValue;
      foreach (var curFile in Directory.GetFiles(directory, ResourceStrings.ScoringGlobbingPattern))
      {
        try
        {
          var newReader = new WaveformFileReader();
          // A file that fails to open is logged and skipped, so it is neither in the readers list
          // nor later treated as broken.
          newReader.OpenWaveformFile(curFile);
          this._readers.Add(newReader);
          // Keeps the smallest EarliestFileTime seen; a file with an equal time leaves TimeZero
          // unchanged.
          if (this.TimeZero <= newReader.EarliestFileTime)
            continue;
          this.TimeZero = newReader.EarliestFileTime;
        }
        catch (System.Exception e)
        {
          _logger.ErrorFormat("Error trying to read waveform file: {0}! Error info: {1}.", curFile, e);
        }
      }

    }

    public bool IsAnyBroken()
    {
      var fileIsBroken = false;
      // A file counts as broken when it holds any number of acquisitions other than exactly one,
      // including zero.
      foreach (var reader in this._readers.Where(r => r.GetAcquisitionCount() != 1))
      {
        fileIsBroken = true;
        // Names are appended on every call, so calling this twice lists each broken file twice and
        // Fix processes it twice.
        this._brokenFilenames.Add(reader.FilePath);
        // The reader is closed so the writer in Fix can open the same file.
        reader.CloseFile();
      }
      return fileIsBroken;
    }

    public string GetBrokenFileNames()
    {
      // Keeps only the part after the last separator; for "a\b\c.x" and "d.x" this gives
      // "c.x;d.x;" before trimming.
      var files = this._brokenFilenames
        .Aggregate(string.Empty, (current, brokenFilename) => current + brokenFilename.Substring(brokenFilename.LastIndexOf(ResourceStrings.DirectorySeparator, StringComparison.Ordinal) + 1) + ";");
      // Drops the trailing ";" so the result is "c.x;d.x"; with no broken files it returns an
      // empty string.
      return files.Length >0 ? files.Substring(0,files.Length-1) : string.Empty;
    }

    /// <summary>
    /// Fix the broken files.
    /// </summary>
    /// <returns></returns>
    public bool Fix()
    {
      foreach (var fileName in this._brokenFilenames)
      {
        // Swaps the last occurrence of the waveform extension for the temporary one; a name
        // without that extension makes LastIndexOf return -1 and Substring throw.
        var tempFileName = fileName.Substring(0,fileName.LastIndexOf(ResourceStrings.WaveformFileExtension, StringComparison.Ordinal)) + ResourceStrings.TempWaveformFileExtension;

        using (var writer = new WaveformFileWriter(TimeZoneInfo.Local.Id))
        {
          try
          {
            // If the file cannot even be opened it is deleted and the loop moves to the next file.
            writer.OpenWaveformFile(fileName, false);
          }
          catch (Exception)
          {
            // in this case, we couldn't even open the file; delete it.
            try
            {
              if (File.Exists(fileName))
              {
                File.Delete(fileName); // no copies made, no more broken files!
              }
            }
            catch (Exception)
            {
              // The file could not be deleted; give up.
              return false;
            }
            continue;
          }

          // Make a backup file
          if (File.Exists(tempFileName))
          {
            // An earlier copy is removed first because File.Copy without overwrite throws when the
            // target exists.
            File.Delete(tempFileName);
          }
          // The copy is taken before writer.Fix changes the file.
          File.Copy(fileName, tempFileName);

          // Fix the file. Returns the last good time.
          var lastTimeInFile = writer.Fix();

          // failed to fix it, toss it
          if (lastTimeInFile == DateTime.MinValue)
          {
            // The file is closed before deleting it, since an open handle could block File.Delete.
            writer.CloseFile(false);
            try
            {
              if (File.Exists(fileName))
              {
                File.Delete(fileName); // never mind
              }

              if (File.Exists(tempFileName))
              {
                File.Delete(tempFileName);
              }
            }
            catch (Exception)
            {
              // The files could not be deleted; give up.
              return false;
            }

            continue;
          }

          // Check to see if we have a more current broken file
          if (lastTimeInFile > this.LatestTime)
          {
            this.LatestTime = lastTimeInFile;
          }
        }
      }// end file for loop
        
      return true;
    }

    /// <summary>
    /// No Finalizer - disposable must clean up
    /// </summary>
    public void Dispose()
    {
      this.Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Disposes and releases the readers.
    /// </summary>
    /// <param name="isDisposing">Whether the method is being called directly or indirectly from the absence of GC.Dispose.</param>
    private void Dispose(Boolean isDisposing)
    {
      if (false == isDisposing) { return; }

      foreach (var reader in this._readers)
      {
        reader.Dispose();
      }
      this._readers.Clear();
    }
  }
}
