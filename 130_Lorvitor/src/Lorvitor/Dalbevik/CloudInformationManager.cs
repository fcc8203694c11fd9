/*
 * Turns cloud notifications into CloudInformationControl popups and stacks them upward from the
 * bottom-right corner of a parent control. Notify picks a handler by the concrete event-args type.
 * Most handlers first remove any active control equal to the new one, then AddControl positions
 * the new control, records it and raises OnAddControl. Lost connections, failed retries and failed
 * settings connections set an error flag that a later resume clears. Removing a control, whether
 * it is replaced or raises Dismissed, disposes it and restacks the rest with no gaps.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Lorvitor.ComponentModel.Cloud;
using BraneRix.UI.Forms.Controls;

namespace Lorvitor.Dalbevik
{
    public class CloudInformationManager
    {
        private readonly Control _parent;
        /// <summary>
        /// Holds the shown controls in stacking order: index 0 sits lowest, and each later one sits
        /// one control height above it.
        /// </summary>
        private readonly List<CloudInformationControl> _activeControls;
        /// <summary>
        /// Distance in pixels kept between the stack and the parent's right and bottom edges.
        /// </summary>
        private const int Padding = 45;
        /// <summary>
        /// True after a lost connection, failed retry or failed settings connection; a Resumed
        /// notice is shown only while it is true.
        /// </summary>
        private volatile bool _inError;

        public CloudInformationManager(Control parent)
        {
            _parent = parent;
            _activeControls = new List<CloudInformationControl>();
        }

        /// <summary>
        /// Raised after the control is positioned and recorded; the manager itself never adds the
        /// control to the parent's control collection.
        /// </summary>
        public event AddControlDelegate OnAddControl;

        public IEnumerable<CloudInformationControl> ActiveControls => _activeControls.AsReadOnly();

        private Rectangle ParentRectangle => _parent.ClientRectangle;

        public void Notify(ICloudInformationEventArgs cloudInformationEventArgs)
        {
            switch (cloudInformationEventArgs)
            {
                case ConnectionChangedEventArgs connectionChangedEventArgs:
                {
                    NotifyConnectionStatus(connectionChangedEventArgs.Status);
                    return;   
                }
                case UserClearedScoringEventArgs userClearedScoringEventArgs:
                    NotifyUserClearedScoring(userClearedScoringEventArgs);
                    return;
                case SettingsConnectionEventArgs settingsConnectionEventArgs:
                    NotifySettingsConnectionFailed(settingsConnectionEventArgs);
                    return;
                case UserJoinedEventArgs userJoinedEventArgs:
                    NotifyUserJoinedScoring(userJoinedEventArgs);
                    return;
                case VideoDownloadEventArgs videoDownloadEventArgs:
                    NotifyVideoDownload(videoDownloadEventArgs);
                    return;
                // Any other args type adds a fresh control without removing anything, so repeated
                // notices of such types stack up.
                default:
                    var control = new CloudInformationControl(cloudInformationEventArgs);
                    AddControl(control);
                    return;
            }
        }

        private void NotifyConnectionStatus(ConnectionStatus status)
        {
            switch (status)
            {
                case ConnectionStatus.RetryingFailed:
                    NotifyRetryFailed();
                    break;
                case ConnectionStatus.Resumed:
                    NotifyConnectionResumed();
                    break;
                case ConnectionStatus.Lost:
                    NotifyConnectionLost();
                    break;
            }
        }

        private void NotifyUserJoinedScoring(UserJoinedEventArgs args)
        {
            var informationalControl = new CloudInformationControl(args);
            RemoveControlIfExists(informationalControl);
            AddControl(informationalControl);
        }

        private void NotifySettingsConnectionFailed(SettingsConnectionEventArgs args)
        {
            var informationalControl = new CloudInformationControl(args);
            RemoveControlIfExists(informationalControl);
            AddControl(informationalControl);
            _inError = true;
        }

        private void NotifyUserClearedScoring(UserClearedScoringEventArgs args)
        {
            var informationalControl = new CloudInformationControl(args);
            RemoveControlIfExists(informationalControl);
            AddControl(informationalControl); 
        }

        private void NotifyConnectionResumed()
        {
            // Without an earlier failure there is nothing to announce, so a Resumed status while
            // connected shows no control.
            if (!_inError)
            {
                return;
            }
            var informationalControl = new CloudInformationControl(ConnectionChangedEventArgs.Resumed);
            // Removes every connection-change control, including an older resume notice, and every
            // settings failure before the new resume notice is added.
            RemoveControlsOfType<ConnectionChangedEventArgs>();
            RemoveControlsOfType<SettingsConnectionEventArgs>();
            AddControl(informationalControl);
            _inError = false;
        }

        private void NotifyRetryFailed()
        {
            var informationalControl = new CloudInformationControl(ConnectionChangedEventArgs.RetryingFailed);
            // The first resume notice goes first so a failure never sits beside a stale resumed
            // message; then an equal retry-failed control is replaced.
            RemoveConnectionResumedControlIfExists();
            RemoveControlIfExists(informationalControl);
            AddControl(informationalControl);
            _inError = true;
        }

        private void NotifyConnectionLost() 
        {
            var informationalControl = new CloudInformationControl(ConnectionChangedEventArgs.Lost);
            RemoveConnectionResumedControlIfExists();
            RemoveControlIfExists(informationalControl);
            AddControl(informationalControl);
            _inError = true;
        }

        private void NotifyVideoDownload(VideoDownloadEventArgs videoDownloadEventArgs)
        {
            var informationalControl = new CloudInformationControl(videoDownloadEventArgs);
            // Only one download notice is kept: every earlier one is removed whatever its
            // contents.
            RemoveControlsOfType<VideoDownloadEventArgs>();
            AddControl(informationalControl);
        }

        private void AddControl(CloudInformationControl control)
        {
            // Positioning happens before the control joins the list, so SetControlLocation counts
            // only the existing controls and places the new one one slot above the current top.
            SetControlProperties(control);
            _activeControls.Add(control);
            OnAddControl?.Invoke(control);
        }

        private void RemoveControlIfExists<T>(T control) where T : CloudInformationControl
        {
            var controlsToClose = _activeControls.Where(ac => ac.Equals(control)).ToList();
            RemoveControls(controlsToClose);
        }

        private void RemoveControlsOfType<T>() where T : ICloudInformationEventArgs
        {
            var controlsToClose = _activeControls.Where(ac => ac.InformationEventArgs is T).ToList();
            RemoveControls(controlsToClose);
        }

        private void RemoveConnectionResumedControlIfExists()
        {
            var conResumedControl = _activeControls.FirstOrDefault(c => c.InformationEventArgs is ConnectionChangedEventArgs args  && args.Status == ConnectionStatus.Resumed);
            if (conResumedControl != null)
            {
                RemoveControl(conResumedControl);
            }
        }

        private void RemoveControl(CloudInformationControl control)
        {
            _activeControls.Remove(control);
            // Unsubscribing before Dispose keeps a disposed control from calling back into the
            // manager.
            control.Dismissed -= ControlOnDismissed;
            control.Dispose();
            // Every remaining control is moved down to close the gap.
            ReOrderActiveControls();
        }

        private void RemoveControls(IEnumerable<CloudInformationControl> controls)
        {
            controls.ToList().ForEach(RemoveControl);
        }

        private void ControlOnDismissed(object sender, EventArgs e)
        {
            if (!(sender is CloudInformationControl control))
            {
                return;
            }
            RemoveControl(control);
        }

        private void ReOrderActiveControls()
        {
            for (var i = 0; i < _activeControls.Count; i++)
            {
                var control = _activeControls[i];
                // Index i gets slot i + 1, so the first control sits directly above the padding.
                SetControlLocation(control, i + 1);
            }
        }

        private void SetControlProperties(CloudInformationControl control)
        {
            SetControlLocation(control);
            // Anchoring bottom-right keeps the stack against that corner when the parent is
            // resized.
            control.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            control.Dismissed += ControlOnDismissed; 
        }

        private void SetControlLocation(Control control, int? yFactor = null)
        {
            var bottomRight = new Point(ParentRectangle.Left + ParentRectangle.Width, ParentRectangle.Top + ParentRectangle.Height);
            int yPosition;
            if (yFactor.HasValue)
            {
                yPosition = yFactor.Value;
            }
            else
            {
                // Both branches give Count + 1 for a new control: with two active controls the new
                // one takes slot 3.
                yPosition = _activeControls.Any() ? _activeControls.Count + 1 : 1;
            }
            // Slot n puts the control's top n control heights above the bottom padding: for an 800
            // by 600 client area, a 300 by 60 control and slot 3, X = 800 - 300 - 45 = 455 and Y =
            // 600 - 180 - 45 = 375.
            var controlLocation = new Point(bottomRight.X - control.Width - Padding, bottomRight.Y - control.Height * yPosition - Padding);
            control.Location = controlLocation;
        }

        public delegate void AddControlDelegate(CloudInformationControl control);
    }
}
