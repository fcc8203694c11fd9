/*
 * Holds one decoded S10 apnea event: a counter, a duration and an integer type code. The code is
 * turned first into a type name and then into a MarkerType. The packet is tagged with the data
 * descriptor and the APN subdescriptor.
 */
using System.Collections.Generic;
using Lorvitor.ComponentModel;

namespace BraneRix.Devices.ResMedDevices.S10
{
    public class ApneaPacket : Packet
    {
        public int Counter { get; private set; }
        public string ApneaType { get; private set; }
        public int Duration { get; private set; }
        public MarkerType MarkerType { get; private set; }


        /// <summary>
        /// Known type codes; a code outside 0–4 is not rejected but is stored as APNEA_UNKNOWN.
        /// </summary>
        private Dictionary<int, string> _apneaType = new Dictionary<int, string>()
        {
            {0, "NO_EVENT"},
            {1, "HYPOPNEA"},
            {2, "APNEA_OPEN"},
            {3, "APNEA_CLOSED"},
            {4, "APNEA_UNKNOWN"}
        };

        /// <summary>
        /// Counter and duration are stored as given, with no unit conversion.
        /// </summary>
        public ApneaPacket(int packageId, int counter, int apneaType, int duration) : base(packageId, Constants.DESCRIPTOR_DATA, Packet.ResmedS10Subdescriptor.APN)
        {
            this.Counter = counter;
            this.Duration = duration;
            if (_apneaType.ContainsKey(apneaType))
            {
                this.ApneaType = _apneaType[apneaType];
            }
            else
            {
                this.ApneaType = "APNEA_UNKNOWN";
            }

            MarkerType = GetMarkerType(this.ApneaType);
        }

        /// <summary>
        /// Maps the type name to a marker type; NO_EVENT and any name not listed give
        /// FullTypes.Flowgenerator.None.
        /// </summary>
        private MarkerType GetMarkerType(string apneaType)
        {
            MarkerType evTy;
            switch (apneaType)
            {
                case "APNEA_CLOSED":
                    evTy = Lorvitor.ComponentModel.FullTypes.Flowgenerator.ApneaClosed;
                    break;
                case "APNEA_OPEN":
                    evTy = Lorvitor.ComponentModel.FullTypes.Flowgenerator.ApneaOpen;
                    break;
                case "APNEA_UNKNOWN":
                    evTy = Lorvitor.ComponentModel.FullTypes.Flowgenerator.ApneaUnknown;
                    break;
                case "HYPOPNEA":
                    evTy = Lorvitor.ComponentModel.FullTypes.Flowgenerator.Hypopnea;
                    break;
                case "NO_EVENT":
                    evTy = Lorvitor.ComponentModel.FullTypes.Flowgenerator.None;
                    break;
                default:
                    evTy = Lorvitor.ComponentModel.FullTypes.Flowgenerator.None;
                    break;
            }

            return evTy;
        }

    }
}
