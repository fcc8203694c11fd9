/*
 * Debounces error reports from waveform responses. Process, under a lock, reports a new or changed
 * error set at once (DeviceInError, Error status, a recording marker) and starts a ten-second
 * one-shot timer, while repeats of the same set only restart the timer. When the timer fires with
 * no further repeats, a resolved marker is written, the errors are cleared and the status returns
 * to OK.
 */
using log4net;
using Lorvitor.ComponentModel;
using QuadeZo.ZentevikDevices.Models;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Timers;
using Lorvitor.CommonStrings;

namespace QuadeZo.ZentevikDevices
{
    public class LoFloErrorHandler : IDisposable
    {
        private static readonly TimeSpan ErrorTimeout = TimeSpan.FromSeconds(10);

        /// <summary>
        /// Repeats of the same set within this span of the stored report only restart the timer;
        /// later repeats are reported again.
        /// </summary>
        private static readonly TimeSpan PersistErrorTimeout = TimeSpan.FromMinutes(5);

        private readonly IRecordingWriter _recordingWriter;

        private readonly Action<OnlineErrorDeviceArgs> _invokeDeviceInError;

        private readonly Action<OnlineStatus, string> _setStatus;

        private readonly Timer _timer;
        private readonly object _sync = new object();
        private LoFloErrors _errors;

        [SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1310:FieldNamesMustNotContainUnderscore", Justification = "Reviewed. Suppression is OK here.")]
        private static readonly ILog _log = LogManager.GetLogger($"{nameof(Lorvitor)}.{nameof(Devices)}.{nameof(ZentevikDevices)}.{nameof(LoFloErrorHandler)}");

        public LoFloErrorHandler(IRecordingWriter recordingWriter, Action<OnlineErrorDeviceArgs> invokeDeviceInError, Action<OnlineStatus, string> setStatus)
        {
            _recordingWriter = recordingWriter;
            _invokeDeviceInError = invokeDeviceInError;
            _setStatus = setStatus;
            // AutoReset is off, so the timer fires once per start.
            _timer = new Timer
            {
                Enabled = false,
                Interval = ErrorTimeout.TotalMilliseconds,
                AutoReset = false
            };
            _timer.Elapsed += (sender, args) => ResetErrors();
        }

        public void Process(LoFloErrors errors)
        {
            lock (_sync)
            {
                // With no stored errors or a different set, the new set is reported at once.
                if (_errors == null || !_errors.SameAs(errors))
                {
                    HandleError(errors);
                    return;
                }

                // Measured from the stored set's time stamp, which only HandleError updates: the
                // same error seen at 0 and at 6 minutes is reported twice, even if it repeated in
                // between.
                var timeSinceError = errors.TimeStamp - _errors.TimeStamp;

                if (timeSinceError <= PersistErrorTimeout)
                {
                    HandleContinueError();
                    return;
                }

                HandleError(errors);
            }
        }

        /// <summary>
        /// True from a report until the quiet-time timer clears it.
        /// </summary>
        public bool InError => _errors != null;

        private void HandleError(LoFloErrors errors)
        {
            _log.Debug($"Device encountered errors {errors}");

            _timer.Stop();
            _invokeDeviceInError(errors.ToOnlineErrorDeviceArgs());
            _setStatus(OnlineStatus.Error, errors.ToString());
            HandleContinueError(errors.ToEvent());

            _timer.Start();

            // Assigned after the timer starts; the timer's reset takes the same lock, so it runs
            // only after this is set.
            _errors = errors;
        }

        private void HandleContinueError()
        {
            _timer.Stop();
            _timer.Start();
        }

        private void HandleContinueError(Marker marker)
        {
            _recordingWriter.WriteEvent(marker);
        }

        private void ResetErrors()
        {
            lock (_sync)
            {
                // Runs on a timer thread; the lock keeps it from interleaving with Process.
                _recordingWriter.WriteEvent(CreateErrorResolvedMarker());
                _timer.Stop();
                _errors = null;
                _setStatus(OnlineStatus.OK, string.Empty);
            }
        }

        private static Marker CreateErrorResolvedMarker()
        {
            // The marker spans one second from the local time of resolution.
            var period = new Period(DateTime.Now, TimeSpan.FromSeconds(1));
            var type = FullTypes.Device.Notification;
            var signalType = SignalTypes.EtCO2_Waveform;
            var properties = new MarkerProperties(
                new[] { new MarkerProperty(Strings.Error, Strings.Resolved) }
            );

            return new Marker(period, type, signalType, properties);
        }

        public void Dispose()
        {
            _timer?.Dispose();
        }
    }
}
