/*
 * Owns a top and a bottom ViewDockArea for one signal sheet, relays their DockStateChanged events
 * as ToolDockStatusChanged, and places tool views. AddControl wraps a tool's control in a
 * ViewBarHolder and either docks it into its preferred area or floats it over the main form.
 * GetClosestArea hit-tests a screen point against the two areas, and RemoveView detaches every
 * holder of a plugin, which in turn can close its strip.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using BraneRix.UI.Core;
using Rectangle = System.Drawing.Rectangle;

namespace BraneRix.SignalSheets.Controls
{
    public class ViewDockManager
    {
        /// <summary>
        /// Carries the area's event args unchanged, so receivers learn which dock style opened or
        /// closed; the sender is this manager.
        /// </summary>
        public event EventHandler<DockStatusChangedEventArgs> ToolDockStatusChanged;

        public ViewDockManager(ISignalSheet signalSheet, IWorkspace workspace)
        {
            Workspace = workspace;
            // A null sheet fails at construction with InvalidOperationException.
            SignalSheet = signalSheet ?? throw new InvalidOperationException();

            Top = new ViewDockArea(this, DockStyle.Top);
            Bottom = new ViewDockArea(this, DockStyle.Bottom);

            Top.DockStateChanged += OnTopDockStateChanged;
            Bottom.DockStateChanged += OnBottomDockStateChanged;
        }

        void OnBottomDockStateChanged(object sender, DockStatusChangedEventArgs e)
        {
            ToolDockStatusChanged?.Invoke(this, e);
        }

        void OnTopDockStateChanged(object sender, DockStatusChangedEventArgs e)
        {
            ToolDockStatusChanged?.Invoke(this, e);
        }

        public IWorkspace Workspace { get; }
        public ISignalSheet SignalSheet { get; }

        public ViewDockArea Bottom { get; }
        public ViewDockArea Top { get; }
        public void Dispose()
        {
            Top.Dispose();
            Bottom.Dispose();
        }

        /// <summary>
        /// Returns the area whose screen rectangle, grown by 8 pixels on every side, contains the
        /// point, testing Top first; returns null if neither does. A hidden area still offers a
        /// target 100 pixels high. Example: a hidden top strip at screen Y 200 accepts points from
        /// Y 192 through Y 307.
        /// </summary>
        internal ViewDockArea GetClosestArea(Point ptScreen)
        {
            Rectangle topArea = Top.RectangleToScreen(Top.ClientRectangle);
            if (!Top.Visible)
                topArea.Height = 100;

            topArea.Inflate(8, 8);

            Rectangle botArea = Bottom.RectangleToScreen(Bottom.ClientRectangle);

            // A bottom area of zero size has no usable screen rectangle, so a band 100 pixels high
            // along the bottom of its parent's client area is used instead.
            if (botArea.Size == new Size(0, 0))
            {
                botArea = Bottom.Parent.ClientRectangle;
                botArea.Y = botArea.Bottom - 100;
                botArea.Height = 100;
                botArea = Bottom.RectangleToScreen(botArea);
            }
            else if (!Bottom.Visible)
                botArea.Height = 100;

            botArea.Inflate(8, 8);

            if (topArea.Contains(ptScreen))
                return Top;

            if (botArea.Contains(ptScreen))
                return Bottom;

            return null;
        }

        System.Collections.Generic.List<ViewBarHolder> GetHolders()
        {
            // Top holders come before bottom ones.
            System.Collections.Generic.List<ViewBarHolder> holders = new System.Collections.Generic.List<ViewBarHolder>();
            foreach (Control c in Top.Controls)
            {
                if (c is ViewBarHolder)
                    holders.Add((ViewBarHolder)c);
            }

            foreach (Control control in Bottom.Controls)
            {
                if (control is ViewBarHolder)
                    holders.Add((ViewBarHolder)control);
            }

            return holders;
        }

        public ViewBarHolder AddControl(IToolViewPlugin toolView, Control controlToDock, bool isNew)
        {
            var holder = new ViewBarHolder(toolView, Workspace, this, controlToDock);

            // Docks when the tool has a dock location and is either not meant to start floating or
            // is being restored rather than created; otherwise the tool floats.
            if (toolView.DockLocation != DockStyle.None &&
                (!toolView.StartFloating || !isNew))
            {

                holder.DockStyle = toolView.DockLocation;
                // Size captured before the holder is added; it is used below to restore the area's
                // height.
                var oldSize = toolView.ParentBounds.Size;
                if (holder.Parent != holder.PreferredDockedArea)
                {
                    holder.PreferredDockArea.Controls.Add(holder);
                    // A maximized tool fills the area and is brought to the front; other holders
                    // go to the back of the z-order.
                    if (toolView.IsMaximized && holder.Dock != DockStyle.Fill)
                    {
                        holder.Dock = DockStyle.Fill;
                        holder.BringToFront();
                    }
                    else
                    {
                        holder.SendToBack();
                    }
                }

                if (toolView.ParentBounds.Size != Size.Empty)
                {
                    // With a saved size, the holder goes after the area's current holders at the
                    // saved Y and size, and a restored tool with a positive saved height also sets
                    // the area's height.
                    holder.Bounds = new Rectangle(holder.PreferredDockArea.NextControlOffset, toolView.ParentBounds.Y, toolView.ParentBounds.Size.Width, toolView.ParentBounds.Size.Height);
                    if (!isNew && oldSize.Height > 0)
                    {
                        holder.PreferredDockArea.Height = oldSize.Height;
                    }
                }
                else
                {
                    // Without a saved size, only Left is set here; OnLayout repositions visible
                    // holders on its next pass.
                    holder.Left = 100000;

                }
            }
            else
            {
                IAppService appService = Workspace.GetService(typeof(IAppService)) as IAppService;
                Form mainForm = appService.MainForm;

                holder.DockStyle = DockStyle.None;

                holder.Bounds = toolView.ParentBounds;

                if (holder.Bounds == Rectangle.Empty)
                {
                    // With no saved bounds, the holder becomes a 300 by 300 window centered in the
                    // working area of the main form's screen. Example: a 1920 by 1040 working area
                    // gives (810, 370), which is then offset by the screen's bounds origin before
                    // floating.
                    var newBounds = new Rectangle(0, 0, 300, 300);
                    System.Windows.Forms.Screen screen = System.Windows.Forms.Screen.FromControl(mainForm);

                    newBounds.Location = new Point((screen.WorkingArea.Width - newBounds.Width) / 2,
                                            (screen.WorkingArea.Height - newBounds.Height) / 2);

                    holder.Bounds = newBounds;

                    holder.FloatToolView(mainForm, new Point(screen.Bounds.Left + newBounds.Location.X,
                        screen.Bounds.Top + newBounds.Location.Y));
                }
                else
                {
                    holder.FloatToolView(mainForm, toolView.ParentBounds.Location);
                }
            }

            return holder;
        }

        public void RemoveView(IToolViewPlugin plugin)
        {
            foreach (ViewBarHolder holder in GetHolders())
            {
                // Matching is by reference; clearing Parent takes the holder out of its area,
                // which can close that strip through ViewDockArea.OnControlRemoved.
                if (holder.Plugin == plugin)
                    holder.Parent = null;
            }
        }
    }
}
