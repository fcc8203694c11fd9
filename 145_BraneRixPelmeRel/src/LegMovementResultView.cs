/*
 * Builds the leg-movement row of the sleep plot. It holds up to three hidden 32-pixel signal
 * traces: left leg, right leg, or a combined any-leg trace that is used only when neither side
 * exists. A periodic limb-movement marker row sits over the traces, and the axis labels match
 * whichever traces exist. The constructor and NewSignalAdded both run SetSignals, which creates
 * only the views that are still missing, so repeated calls never duplicate a trace. After views
 * are created, SetPeriodView and SetAxisTicks work out the marker margin and the tick labels from
 * which view fields are set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.UI;
using Lorvitor.CommonImages;
using Lorvitor.CommonStrings;
using Lorvitor.CommonStyles;
using Lorvitor.ParameterLibrary;
using BraneRix.DataEngine;

namespace BraneRix.PelmeRel
{
    internal class LegMovementResultView : GroupView
    {
        private SignalView _leftLegSignalView;
        private SignalView _rightLegSignalView;
        private SignalView _anyLegSignalView;
        private PeriodView _periodView;
        /// <summary>
        /// Signal types from the LimbMovement, LimbMovementLeft and LimbMovementRight groups. The
        /// list is empty when the workspace has no signal type groups, and then NewSignalAdded
        /// never rebuilds.
        /// </summary>
        private readonly List<SignalType> _knownLegSignalTypes;

        private const int LegSignalViewHeight = 32;
        private const int MarkerViewHeight = 10;
        /// <summary>
        /// Tick positions are fractions of the row height: a single trace uses the center, and two
        /// traces use the low and high positions.
        /// </summary>
        private const double AxisTickHigh = 0.75;
        private const double AxisTickCenter = 0.5;
        private const double AxisTickLow = 0.25;
        #region Initialization

        public LegMovementResultView(SleepPlotInfo info)
            : base(info)
        {
            AxisLabel = Strings.LegMovements;
            AxisImage = Images.LegMovements_24;
            Visibility = GroupViewVisibility.ActiveAndAnySignalViewVisible;

            _knownLegSignalTypes = GetKnownLegSignalTypes();

            SetSignals();
        }

        public override void NewSignalAdded(ISignal signal)
        {
            // The null-conditional checks let a signal without info or type be ignored instead of
            // throwing.
            if (signal?.Info?.Type != null && _knownLegSignalTypes.Contains(signal.Info.Type))
            {
                SetSignals();
            }
        }

        private void SetSignals()
        {
            ISignal leftLegSignal = SignalUtility.GetLeftLegSignal(Info.Workspace);
            if (_leftLegSignalView == null && leftLegSignal != null)
            {
                _leftLegSignalView = new SignalView(Info, LegSignalViewHeight);
                // The lambda captures the local variable, not its current value. When
                // InitializeSignal replaces that variable through ref with the display filter, the
                // view's getter returns the filtered signal.
                InitializeSignal(ref leftLegSignal, _leftLegSignalView, () => leftLegSignal);
            }

            ISignal rightLegSignal = SignalUtility.GetRightLegSignal(Info.Workspace);
            if (_rightLegSignalView == null && rightLegSignal != null)
            {
                _rightLegSignalView = new SignalView(Info, LegSignalViewHeight);
                InitializeSignal(ref rightLegSignal, _rightLegSignalView, () => rightLegSignal);
            }

            // With no left or right signal, the any-leg trace is tried. If it already has a view,
            // or none is found, the method returns before touching the marker view and the ticks.
            if (leftLegSignal == null && rightLegSignal == null)
            {
                var anyLegSignal = SignalUtility.GetAnyLegSignal(Info.Workspace);
                if (_anyLegSignalView == null && anyLegSignal != null)
                {
                    _anyLegSignalView = new SignalView(Info, LegSignalViewHeight);
                    InitializeSignal(ref anyLegSignal, _anyLegSignalView, () => anyLegSignal);
                }
                else
                {
                    return;
                }
            }

            // The margin and the ticks depend on which view fields are now set, so these calls run
            // only after all views have been created.
            SetPeriodView();
            SetAxisTicks();
        }

        private void InitializeSignal(ref ISignal signal, SignalView signalView, GetSignal getSignalMethod)
        {
            // Each trace gets a fixed range of -0.002 to 0.002 and starts hidden.
            signalView.ValueAxis.SetLowHigh(-0.002d, 0.002d);
            signalView.Visible = false;
            signal = new SignalDisplayFilter(signal, 10, 70, true, false, false, false);

            AddChild(signalView);
            signalView.Initialize(getSignalMethod);
        }

        private void SetPeriodView()
        {
            if (_periodView != null)
            {
                // Recomputes the margin, because a second leg trace doubles the total height, then
                // raises a visibility change so the layout picks it up.
                _periodView.YMargin = GetMarkerViewMargin;
                Info.RaiseVisibleChanged(_periodView);
            }
            else
            {
                // Created once with AutoArrange off, so it overlays the traces and is centered by
                // its margin instead of being stacked under them.
                _periodView = new PeriodView(
                    Info,
                    MarkerViewHeight,
                    Colors.Navy.SixtyPercent,
                    FullTypes.LimbMovements.Periodic,
                    true)
                    { YMargin = GetMarkerViewMargin, AutoArrange = false };

                AddChild(_periodView);
            }
        }

        private void SetAxisTicks()
        {
            AxisTicks?.Clear();
            AxisTicks = new List<(string label, double yPosition)>();

            // With both legs there are two ticks. Otherwise the one existing trace gets a single
            // centered tick labelled left, right or both.
            if (_leftLegSignalView != null && _rightLegSignalView != null)
            {
                SetLeftAndRightLegAxisTicks();
            }
            else if (_leftLegSignalView != null)
            {
                AxisTicks.Add((Strings.LeftAbbreviation, AxisTickCenter));
            }
            else if (_rightLegSignalView != null)
            {
                AxisTicks.Add((Strings.RightAbbreviation, AxisTickCenter));
            }
            else if (_anyLegSignalView != null)
            {
                AxisTicks.Add((Strings.BothAbbreviation, AxisTickCenter));
            }
        }

        private void SetLeftAndRightLegAxisTicks()
        {
            if (!AnySignalViewSet)
            {
                AxisTicks.Add((Strings.LeftAbbreviation, AxisTickLow));
                AxisTicks.Add((Strings.RightAbbreviation, AxisTickHigh));
            }
            else
            {
                // If the left and right leg signals have the same default order used by SignalView
                // then we need to swap the axis ticks around for the left and right legs
                var firstSignalView = Children.OfType<SignalView>().First();
                // The first SignalView child gets the low tick and the other leg gets the high
                // tick. If the first child is neither leg view, no ticks are added.
                if (firstSignalView == _leftLegSignalView)
                {
                    AxisTicks.Add((Strings.LeftAbbreviation, AxisTickLow));
                    AxisTicks.Add((Strings.RightAbbreviation, AxisTickHigh));
                }
                else if (firstSignalView == _rightLegSignalView)
                {
                    AxisTicks.Add((Strings.RightAbbreviation, AxisTickLow));
                    AxisTicks.Add((Strings.LeftAbbreviation, AxisTickHigh));
                }
            }
        }

        /// <summary>
        /// Concatenates the members of the three limb-movement groups into one list, which
        /// NewSignalAdded uses for lookup.
        /// </summary>
        private List<SignalType> GetKnownLegSignalTypes()
        {
            var signalTypeGroups = Info?.Workspace?.Application?.SignalTypes?.Groups;
            if (signalTypeGroups is null)
            {
                return new List<SignalType>();
            }

            var legMovementSignalGroup = signalTypeGroups.Find("LimbMovement");
            var leftLegMovementSignalGroup = signalTypeGroups.Find("LimbMovementLeft");
            var rightLegMovementSignalGroup = signalTypeGroups.Find("LimbMovementRight");

            return legMovementSignalGroup.Concat(leftLegMovementSignalGroup).Concat(rightLegMovementSignalGroup).ToList();
        }
        #endregion

        private int GetTotalSignalViewHeight => _leftLegSignalView != null && _rightLegSignalView != null ? (LegSignalViewHeight * 2) : LegSignalViewHeight;

        /// <summary>
        /// Centers the 10-pixel marker within the traces: with both legs (64 - 10) / 2 = 27, and
        /// with one trace (32 - 10) / 2 = 11.
        /// </summary>
        private int GetMarkerViewMargin => (GetTotalSignalViewHeight - MarkerViewHeight) / 2;

        private bool AnySignalViewSet => _leftLegSignalView != null || _rightLegSignalView != null || _anyLegSignalView != null;
    }
}
