/*
 * Event data for signal sheets: SignalSheetArgs names one sheet, while SignalItemsArgs bundles
 * signals with marker groups and marker keys in three parallel arrays.
 */
using System;
using Lorvitor.ComponentModel;

namespace Lorvitor.ApplicationModel
{
    /// <summary>
    /// Signal sheet event
    /// </summary>
    public class SignalSheetArgs : EventArgs
    {
        private ISignalSheet _signalSheet;

        public SignalSheetArgs(ISignalSheet signalSheet)
        {
            _signalSheet = signalSheet;
        }

        public ISignalSheet SignalSheet { get { return _signalSheet; } }
    }

    public class SignalItemsArgs : EventArgs
    {
        private ISignal[] _signals;
        private IEventGroup[] _markerGroups;
        private MarkerKey[] _markerKeys;

        /// <summary>
        /// The arrays are kept by reference, not copied, so later changes by the caller show
        /// through the properties; no check ties their lengths together.
        /// </summary>
        public SignalItemsArgs(ISignal[] signals, IEventGroup[] markerGroups, MarkerKey[] markerKeys)
        {
            _signals = signals;
            _markerGroups = markerGroups;
            _markerKeys = markerKeys;
        }

        public ISignal[] Signals { get { return _signals; } }
        public IEventGroup[] MarkerGroups { get { return _markerGroups; } }
        public MarkerKey[] MarkerKeys { get { return _markerKeys; } }
    }
}
