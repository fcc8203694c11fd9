/*
 * A sheet that tracks unsaved changes, raises events on save and dirty change, asks the user about
 * saving, and can open, save and save-as.
 */
#region Namespace references

using System;

#endregion

namespace BraneRix.ComponentModel
{
    public interface ISavableSheet
    {
        event EventHandler SheetSaved;
        event EventHandler DirtyChanged;

        bool IsDirty { get; }

        void MarkDirty();

        bool ShouldAlwaysSave { get; }
        ShouldSave AskUserIfHeWantsToSaveSheet();

        bool Open();

        void Save();
        void SaveAs();

        bool IsSaveable { get;}
    }
}
