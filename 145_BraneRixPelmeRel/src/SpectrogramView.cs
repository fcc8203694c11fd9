/*
 * Shows a spectrogram lane for one bipolar EEG signal. The signal is band filtered from 0.3 to 35
 * and, when an ECG channel exists, cleaned with an ECG adaptive filter. The constructor turns an
 * optional descriptor into a starting signal. SetSignal builds the filter chain, then creates or
 * reuses the single 3D result child, refreshes the axis ticks and saves settings. A right-click
 * menu lists usable signals and colour maps, and one click handler branches on each item's Tag.
 * The chosen signal type and colour map label are saved through Info.Control after each change.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.CommonImages;
using Lorvitor.CommonStrings;
using BraneRix.DataEngine;
using BraneRix.UI.Core;
using BraneRix.UI.Forms;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace BraneRix.PelmeRel
{
    internal class SpectrogramView : GroupView
    {
        private Signal3DResultView _signalView;
        private string _eegLabel;
        /// <summary>
        /// Taken from the unwrapped EEG signal before any filter is applied; this is the value
        /// SaveSettings stores.
        /// </summary>
        private string _selectedSignalTypeName;

        private const double EEGFilterLowFrequency = 0.3;
        private const double EEGFilterHighFrequency = 35.0;
        private readonly string _initialSignalDescription;
        private readonly string _initialColorMapLabel;

        public SpectrogramView(SleepPlotInfo info, string initialSignalDescription = null, string initialColorMapLabel = null)
            : base(info)
        {
            AxisImage = Images.Spectrogram_24;
            Visibility = GroupViewVisibility.ActiveAndAnyChildVisible;
            _initialSignalDescription = initialSignalDescription;
            _initialColorMapLabel = initialColorMapLabel;
            // ResolveSignal returns null for a blank or unmatched descriptor, and SetSignal then
            // falls back to the first usable signal.
            var initialSignal = ResolveSignal(_initialSignalDescription);
            SetSignal(initialSignal);
        }

        public override void NewSignalAdded(ISignal signal)
        {
            // Acts only while no signal is shown, such as when the recording had no EEG at
            // construction. In that case it picks the first usable signal and requests a layout
            // update.
            if (_signalView?.Signal == null)
            {
                SetSignal(null);
                Info.RaiseViewLayoutNeedsUpdate(this);
            }
        }

        public IEnumerable<ISignal> UsableSignals => Info.Workspace.Recording.Signals.BipolarEEGSignals();

        public bool UsableSignalsAvailable => UsableSignals.Any();

        private void SetSignal(ISignal eegSignal)
        {
            if (eegSignal == null)
            {
                eegSignal = UsableSignals.FirstOrDefault();
            }

            if (eegSignal != null)
            {
                _selectedSignalTypeName = eegSignal.Info.Type.FullType;
                // The label is read from the filtered signal, not the raw one.
                eegSignal = new SignalDisplayFilter(eegSignal, EEGFilterLowFrequency, EEGFilterHighFrequency);
                _eegLabel = eegSignal.Info.Label;

                // The order sets priority: EKG is tried before EKGLegacy.
                var typeList = new List<SignalType>()
                {
                    SignalTypes.EKG,
                    SignalTypes.EKGLegacy,
                };
                var ecgSignal = FindSignalFromPrioritizedListOfSignalTypes(typeList);

                if (ecgSignal != null)
                {
                    // The ECG reference gets the same band filter as the EEG before the adaptive
                    // filter uses it.
                    ecgSignal = new SignalDisplayFilter(ecgSignal, EEGFilterLowFrequency, EEGFilterHighFrequency);
                    eegSignal = new EcgAdaptiveFilterSignal(eegSignal, ecgSignal);
                }

                // Only the first successful call creates the child and subscribes to its Z axis
                // changes; later calls reuse that child.
                if (_signalView == null)
                {
                    _signalView = new Signal3DResultView(eegSignal, Info, 60, _initialColorMapLabel);
                    _signalView.ZAxis.AxisLowHighChanged += OnSignalViewZAxisLowHighChanged;
                    AxisLabel = Strings.Spectrogram;
                    AddChild(_signalView);
                }
                else
                {
                    // The colour map label is read before SetSignal and applied again afterwards,
                    // so switching signals keeps the chosen map.
                    var cm = _signalView.Cache?.ColorMapLabel;
                    AxisLabel = Strings.Spectrogram;
                    _signalView.SetSignal(eegSignal);
                    _signalView.SetInitialColorMap(cm);
                    Info.RaiseViewNeedsRedraw(this);
                }
            }

            // A hidden view skips ticks here; the Z axis change handler refreshes them later.
            if (Visible)
            {
                SetAxisTicks();
            }

            // Runs even when no EEG signal was found; SaveSettings then returns because no child
            // exists.
            SaveSettings();
        }

        /// <summary>
        /// Returns the signal for the first type in list order that the recording has, or null if
        /// none match or the list is empty.
        /// </summary>
        private ISignal FindSignalFromPrioritizedListOfSignalTypes(List<SignalType> signalTypes)
        {
            ISignal foundSignal = null;

            foreach (var signalType in signalTypes)
            {
                foundSignal = Info.Workspace.Recording.Signals[signalType];

                if (foundSignal != null)
                {
                    break;
                }
            }

            return foundSignal;
        }

        private void SetAxisTicks()
        {
            // Ticks are cleared while the Z axis range is unknown (NaN).
            if (_signalView == null || Double.IsNaN(_signalView.ZAxis.Low) || Double.IsNaN(_signalView.ZAxis.High))
            {
                AxisTicks = null;
                return;
            }

            var low = _signalView.ZAxis.GetValueAsString(_signalView.ZAxis.Low, true) + Strings.Hz;
            var high = _signalView.ZAxis.GetValueAsString(_signalView.ZAxis.High, true) + Strings.Hz;

            // The high frequency sits near the top at 0.2, the low frequency near the bottom at
            // 0.8, and the EEG label in the middle.
            this.AxisTicks = new List<(string label, double y)>()
            {
                (high, 0.2),
                (_eegLabel, 0.5),
                (low, 0.8),
            };
        }

        private void OnSignalViewZAxisLowHighChanged(object sender, EventArgs e)
        {
            SetAxisTicks();
        }

        public override bool MouseDown(System.Drawing.Point pt, MouseButtons whichButton)
        {
            if (whichButton == MouseButtons.Right)
            {
                ContextMenu menu = new ContextMenu();

                foreach (var signal in UsableSignals)
                {
                    var mi = new MenuItem(signal.Info.Label);

                    mi.Tag = signal;
                    menu.MenuItems.Add(mi);

                    // The current signal is marked by comparing signal types with the child's
                    // source signal, so it survives the filter wrapping.
                    if (_signalView.SourceSignal.Info.Type.Equals(signal.Info.Type))
                    {
                        mi.Checked = true;
                    }
                    // Signal items and colour map items share one handler, which tells them apart
                    // by Tag.
                    mi.Click += OnColorMapMenuItemClick;
                }
                menu.MenuItems.Add("-");
                foreach (var colorMap in ColorMap.PeriodogramMaps)
                {
                    var mi = new MenuItem(colorMap.Label);

                    mi.Tag = colorMap;
                    menu.MenuItems.Add(mi);

                    // The current colour map is marked by matching its label with the cache's
                    // label text.
                    if (_signalView.Cache?.ColorMapLabel == mi.Text)
                    {
                        mi.Checked = true;
                    }

                    mi.Click += OnColorMapMenuItemClick;
                }

                menu.Show((Control)Info.Control, pt);
                return true;
            }

            return base.MouseDown(pt, whichButton);
        }

        private void OnColorMapMenuItemClick(object sender, EventArgs e)
        {
            var mi = sender as MenuItem;

            if (mi == null)
            {
                return;
            }

            // This branch saves settings itself; the signal branch saves through SetSignal.
            if (mi.Tag is ColorMap colorMap)
            {
                _signalView.SetColorMap(colorMap);
                Info.RaiseViewNeedsRedraw(this);
                SaveSettings();
                return;
            }

            if (mi.Tag is ISignal signal)
            {
                SetSignal(signal);
                return;
            }
        }

        private void SaveSettings()
        {
            if (_signalView == null)
            {
                return;
            }

            var signalType = _selectedSignalTypeName;
            var colorMap = _signalView.Cache?.ColorMapLabel;

            // Nothing is saved when Info.Control is null.
            Info.Control?.SaveSpectrogramSettings(signalType, colorMap);
        }

        private ISignal ResolveSignal(string signalDescriptor)
        {
            if (string.IsNullOrWhiteSpace(signalDescriptor))
            {
                return null;
            }

            // A usable signal matches if its XML description, full type name or label equals the
            // descriptor; the first match in UsableSignals order wins.
            return UsableSignals.FirstOrDefault(s =>
                s.GetXMLDescription() == signalDescriptor ||
                s.Info.Type.FullType == signalDescriptor ||
                s.Info.Label == signalDescriptor);
        }
    }
}
