/*
 * Registers a bookmarks task window docked at the bottom, with task window order 1, that is not
 * shown by default. Each call to CreateControl builds a new BookmarkSelectionControl for the given
 * workspace.
 */
using Lorvitor.ApplicationModel;
using BraneRix.SignalSheets.Controls;
using System.Windows.Forms;
using Lorvitor.CommonStrings;
using Images = Lorvitor.CommonImages.Images;
using System.Drawing;

namespace BraneRix.SignalSheets.Core {
    public class BookmarksConsolePlugin : TaskWindowPlugin {
        public override Control CreateControl(IWorkspace workspace) {
            return new BookmarkSelectionControl(workspace);
        }

        public override Image Image {
            get {
                return Images.Book_Open_Bookmark;
            }
        }
        public override TaskWindowPosition Position
        {
            get
            {
                return TaskWindowPosition.Bottom;
            }
        }
        public override bool Default
        {
            get
            {
                // Not opened by default, so the user has to open it.
                return false;
            }
        }
        public override string ID
        {
            get
            {
                // A fixed identifier for this task window, kept separate from the localized Name.
                return "BraneRix.BookmarksConsole";
            }
        }
        public override string Name
        {
            get
            {
                return Strings.Bookmarks;
            }
        }
        public override int TaskWindowOrder
        {
            get
            {
                return 1;
            }
        }
    }
}
