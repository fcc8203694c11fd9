/*
 * Groups errors reported together at one time stamp and compares such groups. It also converts a
 * group into an online error notice or a one-second warning marker on the EtCO2 waveform signal.
 */
using System.Collections.Generic;
using System.Linq;
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;

namespace QuadeZo.ZentevikDevices.Models {
    public class LoFloErrors {
        private readonly List<LoFloError> errors;
        private readonly System.DateTime timeStamp;

        public LoFloErrors(List<LoFloError> errors, System.DateTime timeStamp) {
            this.errors = errors;
            this.timeStamp = timeStamp;
        }

        public List<LoFloError> Errors => errors;

        public System.DateTime TimeStamp => timeStamp;

        /// <summary>
        /// The comparison ignores order. Counts must be equal and each own error must have a match
        /// in other. The check runs in one direction only, so [A, A] and [A, B] count as the same.
        /// </summary>
        public bool SameAs(LoFloErrors other) {
            if (other == null) {
                return false;
            }

            if (other.Errors.Count != Errors.Count) {
                return false;
            }

            var allIdentical = true;

            foreach (var error in Errors) {
                allIdentical &= other.Errors.Any(e => e.Matches(error));
            }

            return allIdentical;
        }

        public override string ToString() {
            // Each error renders through LoFloError.ToString as Title: Message.
            return string.Join(" - ", Errors);
        }

        public OnlineErrorDeviceArgs ToOnlineErrorDeviceArgs() => new OnlineErrorDeviceArgs($"LoFloCO2 {Strings.Error}", ToString());

        public Marker ToEvent() {
            // Each error becomes one marker property holding its type name, title and message.
            var properties = new MarkerProperties(Errors.Select(error => new MarkerProperty(error.ErrorType.ToString(), error.Title, error.Message)));
            var period = new Period(TimeStamp, System.TimeSpan.FromSeconds(1));
            return new Marker(period, FullTypes.Device.Warning, SignalTypes.EtCO2_Waveform, properties);
        }
    }
}
