/*
 * Provides a drop-down toolbar button whose menu is rebuilt from TitrationMenuHelper each time it
 * opens. Each item either adds a period marker or scores an event type on the active signal sheet.
 * The button is shown only while the current online device is streaming, a signal sheet is active
 * and the application has events. The OnlineDevice setter keeps a StatusChanged subscription on
 * the current device so this stays current. Item clicks go to per-item handlers, so Execute does
 * nothing. Handlers are attached as items are added, and removed in InternalClearItems on every
 * opening and on Close.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using BraneRix.UI.Core;

namespace Lorvitor.Dalbevik.Commands
{
    public class TitrationCommand : Command
    {
        private IOnlineDevice _onlineDevice;
        private readonly IWorkspace _workspace;
        private readonly ToolStripDropDownButton _button;
        /// <summary>
        /// This is the right margin, in pixels, given to the button.
        /// </summary>
        private const int RightMargin = 15;

        public TitrationCommand(IWorkspace workspace, ToolStripDropDownButton button)
        {
            _workspace = workspace;
            _workspace.CurrentDeviceChanged += OnWorkspaceCurrentDeviceChanged;

            // Padding is a struct, so the margin is copied, its Right value changed, and the copy
            // assigned back.
            var margin = button.Margin;
            margin.Right = RightMargin;

            _button = button;
            _button.Margin = margin;
            _button.DropDownOpening += ButtonOnDropDownOpening;
        }

        /// <summary>
        /// Items are cleared first, so every dropped item loses its click handlers.
        /// </summary>
        public override void Close()
        {
            InternalClearItems();
            _button.DropDownOpening -= ButtonOnDropDownOpening;

            OnlineDevice = null;
            _workspace.CurrentDeviceChanged -= OnWorkspaceCurrentDeviceChanged;

            if (_onlineDevice != null)
            {
                _onlineDevice.StatusChanged -= OnStatusChanged;
            }
        }

        protected override Task Execute(IWorkspace workspace)
        {
            // Events will be handled by items with `PeriodItemOnClick`/`PressureEventItemClick` methods
            return Task.FromResult(true);
        }

        protected override void UpdateUI(IWorkspace workspace)
        {
            // Example: a device that is connected but not streaming hides the button.
            _button.Visible = OnlineDevice?.Status == OnlineStatus.Streaming
                              && workspace.ActiveSignalSheet != null
                              && workspace.Application?.Events != null;

        }

        private void OnWorkspaceCurrentDeviceChanged(object sender, DeviceEventArgs e)
        {
            OnlineDevice = e.Device as IOnlineDevice;
        }

        /// <summary>
        /// Assigning null unhooks the previous device. A non-null value is hooked, and each
        /// assignment ends with UpdateUI.
        /// </summary>
        private IOnlineDevice OnlineDevice
        {
            get => _onlineDevice;

            set
            {
                if (value == null && _onlineDevice != null)
                {
                    _onlineDevice.StatusChanged -= OnStatusChanged;
                }

                _onlineDevice = value;

                if (_onlineDevice != null)
                {
                    _onlineDevice.StatusChanged += OnStatusChanged;
                }

                UpdateUI();
            }
        }

        private void OnStatusChanged(object sender, OnlineStatusChangeEventArgs e) => UpdateUI();

        /// <summary>
        /// The menu is rebuilt on every opening, from a ToArray snapshot of the helper's items.
        /// Null items and items without a Tag are skipped, because both click handlers need the Tag
        /// as an IEventType.
        /// </summary>
        private void ButtonOnDropDownOpening(object sender, EventArgs e)
        {
            InternalClearItems();
            foreach (ToolStripItem item in TitrationMenuHelper.GetItems(Manager?.Workspace).ToArray())
            {
                if (item?.Tag == null) continue;
                Subscribe(item);
                _button.DropDownItems.Add(item);
            }
        }

        private void InternalClearItems()
        {
            foreach (var i in _button.DropDownItems.OfType<ToolStripItem>())
            {
                Unsubscribe(i);
            }

            _button.DropDownItems.Clear();
        }

        /// <summary>
        /// Period items get PeriodItemOnClick, and every other item gets PressureEventItemClick.
        /// </summary>
        private void Subscribe(ToolStripItem item)
        {
            if (TitrationMenuHelper.IsPeriodItem(item))
            {
                item.Click += PeriodItemOnClick;
                return;
            }

            item.Click += PressureEventItemClick;
        }

        /// <summary>
        /// Both handlers are removed without checking which one was attached. Removing a delegate
        /// that is not subscribed has no effect.
        /// </summary>
        private void Unsubscribe(ToolStripItem item)
        {
            item.Click -= PeriodItemOnClick;
            item.Click -= PressureEventItemClick;
        }

        private void PeriodItemOnClick(object sender, EventArgs e)
        {
            if (Workspace.ActiveSignalSheet == null) return;
            // The handler ignores senders that are not menu items or whose Tag is not an
            // IEventType.
            if (!(sender is ToolStripMenuItem item)) return;
            if (!(item.Tag is IEventType eventType)) return;

            // The marker goes at the axis Low plus the TimeMarker offset. Example: Low 120 and
            // TimeMarker 5 give 125.
            Workspace.Periods.AddPeriodMarker(eventType.Type,
                Workspace.ActiveSignalSheet.TimeAxis.Low + Workspace.ActiveSignalSheet.TimeAxis.TimeMarker);
        }

        private void PressureEventItemClick(object sender, EventArgs e)
        {
            if (Workspace?.ActiveSignalSheet == null) return;
            if (!(sender is ToolStripMenuItem item)) return;
            if (!(item.Tag is IEventType eventType)) return;

            Workspace.ActiveSignalSheet.SignalCanvas.ScoreType(eventType);
        }

        private IWorkspace Workspace => Manager?.Workspace;

        public override bool Visible
        {
            get => _button.Visible;
            set => _button.Visible = value;
        }

        public override bool Enabled
        {
            get => _button.Enabled;
            set => _button.Enabled = value;
        }

        /// <summary>
        /// Checked is a plain auto-property and is not tied to the button.
        /// </summary>
        public override bool Checked { get; set; }

        public override string Text
        {
            get => _button.Text;
            set => _button.Text = value;
        }
    }
}
