/*
 * Manages snippets stored as RTF files on disk, where a snippet's category is the subfolder
 * holding it. SetApplication must be called first: it stores the application and runs a one-time
 * import of older phrase records into snippet files. GetAllSnippets scans the user and all-users
 * folders, with admin mode deciding which are read and which count as global; AddSnippet, Rename
 * and Remove change files directly, and adding or removing raises CollectionChanged.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using log4net;

using BraneRix.CommonStrings;
using BraneRix.ComponentModel;
using BraneRix.ReportEngine;
using BraneRix.UI.Core;
using BraneRix.UI.Forms;

namespace BraneRix.TXReportingSheets
{

  class Snippets
  {
    #region data and events
    private static ILog _logger = LogManager.GetLogger("Snippets");
    private IApplication _application;


    public EventHandler CollectionChanged;
    #endregion


    #region constructor
    public Snippets()
    {
        
    }
    public void SetApplication(IApplication application)
    {
      _application = application;
      ImportOldSnippets(application);
    }

    private void ImportOldSnippets(IApplication application)
    {
      _logger.Debug("Importing old snippets");
      try
      {

        // The settings flag makes the import run once; it is set only after every phrase is
        // written, so any exception lands in the empty catch, leaves the flag false, and the
        // import runs again on the next call.
        if (!application.Settings.GetBoolValue("SnippetsImported", false))
        {
          var allOldSnippets = new List<Phrase>();
          if (application.GlobalData != null)
          {
            allOldSnippets.AddRange(_application.GlobalData.All<BraneRix.UI.Forms.Phrase>()
                        .ConvertTo<Phrase>());
          }
          allOldSnippets.AddRange(_application.LocalData.All<BraneRix.UI.Forms.Phrase>()
                    .ConvertTo<Phrase>());

          foreach (var phrase in allOldSnippets)
          {
            var content = BraneRix.UI.Core.Utility.ReplaceFieldsWithValues(phrase.RtfText, null);
            // The file name comes from at most the first 30 characters of the phrase text, so
            // phrases sharing that prefix map to the same name.
            var file = Utilities.GetValidFileName(phrase.Text.Substring(0, Math.Min(30, phrase.Text.Length)), "");
            AddSnippet(file, content, BraneRix.CommonStrings.Strings.InterpertationNotes);
          }
          application.Settings.SetBoolValue("SnippetsImported", true);
          application.Settings.SaveSettings();

        }
      }
      catch
      {

      }
    }
    #endregion

    #region Public methods

    public Snippet[] GetAllSnippets()
    {
      var list = new List<Snippet>();
      // Admin mode reads only the all-users folder and marks none of it global; otherwise user
      // snippets come first, then all-users snippets flagged global.
      if (!BraneRix.ComponentModel.Constants.Settings.AdminMode)
      {
        list.AddRange(GetSnippets(PathInfo.UserReportsSnippetsPath, false));
      }

      list.AddRange(GetSnippets(PathInfo.AllUsersReportsSnippetPath, !Constants.Settings.AdminMode));

      _logger.DebugFormat("{0} snippets loaded. ", list.Count);
      return list.OrderBy(a => a.CategoryLabel).ThenBy(a => a.Label).ToArray();
    }

    IEnumerable<Snippet> GetSnippets(string path, bool isGlobal)
    {
      var snippets = new List<Snippet>();

      var pathList = new List<string>();

      // Make sure the path is in our search area
      _logger.DebugFormat("UserReportsSnippetsPath {0}", path);
      if (Directory.Exists(path))
      {
        pathList.Add(path);
        // Only the root and its direct subfolders are scanned; deeper folders are ignored.
        pathList.AddRange(Directory.GetDirectories(path));
        pathList = pathList.Distinct().ToList();
      }
      else
      {
        // Nothing in this path, we are done
        return snippets;
      }

      // Now load all the files in all the areas to look for snippets
      foreach (var p in pathList)
      {
        foreach (var file in Directory.EnumerateFiles(p))
        {
          var snippetLabel = Path.GetFileNameWithoutExtension(file);
          var category = string.Empty;
          // A file in a subfolder takes that folder's name as its category, e.g.
          // root/Headers/Intro.rtf gives label "Intro" and category "Headers"; files in the root,
          // or in a subfolder named Snippets, get an empty category.
          if (!string.Equals(p, path, StringComparison.OrdinalIgnoreCase))
          {
            category = Path.GetFileNameWithoutExtension(p);
          }
          if (string.Equals(category, "Snippets", StringComparison.OrdinalIgnoreCase))
          {
            category = string.Empty;
          }
          var snippet = new Snippet(snippetLabel, file, category)
          {
            IsGlobal = isGlobal
          };
          snippets.Add(snippet);
        }
      }
      return snippets.ToArray();
    }

    public List<String> Categories
    {
      get
      {
        // Rescans the disk on every read.
        return GetAllSnippets().Select(o => o.CategoryLabel).Distinct().OrderBy(x => x).ToList();
      }
    }

    public void AddSnippet(string label, string rtf, string category)
    {
      string path = PathInfo.UserReportsSnippetsPath;
      if (Constants.Settings.AdminMode)  // if in admin mode, use the system snippet path.
        path = PathInfo.AllUsersReportsSnippetPath;

      // The General category and an empty category both write straight into the root folder; other
      // categories get a subfolder, created when missing.
      if (category != Strings.CategoryGeneral && category.Length > 0)
      {
        path += "/" + category;
        if (!Directory.Exists(path))
        {
          Directory.CreateDirectory(path);
        }
      }
      path += "/" + label;
      // Snippets are saved as rtf. This format is used to bring snippets into documents, it also save time when loading
      // the snippet because rtf reading is a lot faster then docx reading.
      TXUtil.WriteRtfFile(path, rtf);
      if (CollectionChanged != null)
        CollectionChanged(this, EventArgs.Empty);
    }
    #endregion

    #region RenameSnippet
    public bool Rename(Snippet snippet, string newLabel)
    {
      try
      {
        string directory = Path.GetDirectoryName(snippet.Path);
        // Keeps the folder and extension and swaps only the file name; Path and Label change only
        // after the move succeeds, so a failed rename returns false with the snippet untouched. No
        // CollectionChanged is raised here.
        string newPath = Path.Combine(directory, newLabel + Path.GetExtension(snippet.Path));
        File.Move(snippet.Path, newPath);
        snippet.Path = newPath;
        snippet.Label = newLabel;
        return true;
      }
      catch
      {
        return false;
      }
    }

    public void Remove(Snippet snippet)
    {
      try
      {
        // On failure the error is logged and CollectionChanged is not raised.
        File.Delete(snippet.Path);
        if (CollectionChanged != null)
          CollectionChanged(this, EventArgs.Empty);
      }
      catch (Exception ex)
      {
        _logger.Error("Failed to remove snipped from hard drive.", ex);
      }
    }

    #endregion

  }
}
