/*
 * Stores the main window's size, position, state and selected tab, and works out where the window
 * should open so that it lands on a connected screen.
 */
using System.Drawing;
using System.Windows.Forms;
using Lorvitor.SystemUtilities.Extensions;

namespace Lorvitor.ApplicationModel.Settings
{
    public class MainWindow
    {
        public int Width { get; set; }
        public int Height { get; set; }
        public int Top { get; set; }
        public int Left { get; set; }
        public FormWindowState WindowState { get; set; }
        public string SelectedTab { get; set; }

        public MainWindow()
        {
            WindowState = FormWindowState.Normal;
        }

        /// <summary>
        /// Builds the rectangle from LocalAppSettings.MainWindow, not from this instance, passing
        /// each value through Default with 1266, 828, 20 and 20. The first screen that wholly
        /// contains the rectangle keeps it unchanged. The first screen that only overlaps it but is
        /// at least as large shifts it left and up to fit. If no screen qualifies, the window moves
        /// to 10,10.
        /// </summary>
        public Rectangle StartingBounds
        {
            get
            {
                var targetAppLocationAndSize = Rectangle.Empty;
                targetAppLocationAndSize.Width = LocalAppSettings.MainWindow.Width.Default(1266);
                targetAppLocationAndSize.Height = LocalAppSettings.MainWindow.Height.Default(828);
                var y = LocalAppSettings.MainWindow.Top.Default(20);
                var x = LocalAppSettings.MainWindow.Left.Default(20);
                targetAppLocationAndSize.Location = new Point(x, y);

                var foundContainingScreenOfLocation = false;
                var oversizedForScreensButStarts = false;
                Screen lastPossibleScreen = null;
                // Screens are checked in AllScreens order, and containment is tested before
                // overlap on each screen, so an earlier overlapping screen wins over a later
                // screen that would contain the window.
                foreach (Screen screen in Screen.AllScreens)
                {
                    lastPossibleScreen = screen;
                    if (screen.Bounds.Contains(targetAppLocationAndSize))
                    {
                        foundContainingScreenOfLocation = true;
                        break;
                    }

                    if (screen.Bounds.IntersectsWith(targetAppLocationAndSize) &&
                        targetAppLocationAndSize.Width <= screen.Bounds.Width &&
                        targetAppLocationAndSize.Height <= screen.Bounds.Height)
                    {
                        oversizedForScreensButStarts = true;
                        break;
                    }
                }

                if (oversizedForScreensButStarts)
                {
                    // Only overflow past the right or bottom edge is corrected. For example, on a
                    // 1920×1080 screen at 0,0, a 1266×828 window at 1000,400 gives diffRight -346
                    // and diffBottom -148, which moves it to 654,252.
                    var diffRight = lastPossibleScreen.Bounds.Right - targetAppLocationAndSize.Right;
                    var diffBottom = lastPossibleScreen.Bounds.Bottom - targetAppLocationAndSize.Bottom;
                    if (diffRight < 0)
                    {
                        targetAppLocationAndSize.X += diffRight;
                    }

                    if (diffBottom < 0)
                    {
                        targetAppLocationAndSize.Y += diffBottom;
                    }
                }
                else if (!foundContainingScreenOfLocation)
                {
                    //just default the gui position of the app
                    //don't want the user to not be able to see the app and they have to restart with an odd window handle
                    targetAppLocationAndSize.Location = new Point(10, 10);
                    targetAppLocationAndSize.Width = LocalAppSettings.MainWindow.Width.Default(1266);
                    targetAppLocationAndSize.Height =
                        LocalAppSettings.MainWindow.Height.Default(828);
                }

                return targetAppLocationAndSize;
            }
        }
    }
}
