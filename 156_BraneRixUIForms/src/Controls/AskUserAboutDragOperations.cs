/*
 * Shows a task dialog asking how dropped paths should be added to a library and maps the button
 * the user picks to one of three outcomes. Which buttons appear depends on the active set's drop
 * handler and on whether the drops include existing folders.
 */
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonImages;
using System.Collections.Generic;
using Lorvitor.CommonStrings;

namespace BraneRix.UI.Forms.Controls
{
    [DesignTimeVisible(false)]
    public class AskUserAboutDragOperations : UserControl
    {
        public enum HowToHandleDraggedRecordgs
        {
            DoNothing,
            AddLocation,
            AddReference
        }

        public static HowToHandleDraggedRecordgs AskUserAboutDragggingRecordingsToLibrary(string[] drops, ILibrarySetDragAndDropHandler activeSetDrophandler, IWin32Window owner)
        {
            TaskButton addLocation = new TaskButton(Images.LibraryGroup, Strings.AddLocation, Strings.AddsNewLocationFolder);
            TaskButton addRecordings = new TaskButton(Images.Folder_Import, Strings.AddRecordings, Strings.AddReferenceToRecordings);
            TaskButton cancelButton = TaskButton.Cancel;
            cancelButton.ExplanationText = Strings.DoNothing;
            var buttons = new List<TaskButton>();
            // Adding references is offered when there is no handler or the handler would not add
            // these paths as new; a handler that would add them as new leaves this option out.
            if (activeSetDrophandler == null || activeSetDrophandler.AcceptItemsFromLocation(drops) != AddItemsEffect.ShouldAddAsNew)
            {
                buttons.Add(addRecordings);
            }
            bool direcotryContent = drops.Count(Directory.Exists) > 0;
            // A new location is offered only for fewer than eight drops with at least one existing
            // directory, e.g. three folders but not ten.
            if (drops.Length < 8 && direcotryContent)
            {
                buttons.Add(addLocation);
            }

            // If both checks excluded their options, references are offered anyway, so the dialog
            // never shows Cancel alone.
            if (buttons.Count == 0)
            {
                buttons.Add(addRecordings);
            }
            buttons.Add(cancelButton);
            TaskButton result = TaskDialog.Show(owner,
                               null,
                               Strings.AddRecordings,
                               null,
                               Strings.DoYouWantToAddLocationOrReference,
                               buttons.ToArray(),
                               cancelButton,
                               cancelButton);

            // A null result is treated like Cancel; any other result that is not the location
            // button maps to adding references.
            if (result == cancelButton || result == null) { return HowToHandleDraggedRecordgs.DoNothing; }
            if (result == addLocation) { return HowToHandleDraggedRecordgs.AddLocation; }
            return HowToHandleDraggedRecordgs.AddReference;
        }
    }
}
