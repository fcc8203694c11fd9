using System;

namespace Sentinel.SuperPro
{
    /// <summary>
    /// A SuperPro dongle as a licence names it or a scan finds it: owner, serial (word 0, in hex)
    /// and label serial (words 62 and 63, the number printed on the dongle). Empty stands for "no
    /// dongle"; dongles compare by owner, serial and label serial.
    /// </summary>
    public class SuperProDongle : IComparable<SuperProDongle>
    {
        public static readonly SuperProDongle Empty = new SuperProDongle(SuperProOwner.None, string.Empty, string.Empty);

        public SuperProDongle(SuperProOwner owner, string serial, string labelSerial)
        {
            Owner = owner;
            Serial = serial ?? string.Empty;
            LabelSerial = labelSerial ?? string.Empty;
        }

        public SuperProDongle(SuperProDongle other) : this(other.Owner, other.Serial, other.LabelSerial)
        {
        }

        public SuperProOwner Owner { get; }

        public string Serial { get; internal set; }

        public string LabelSerial { get; private set; }

        /// <summary>The label serial is the two label words written out as eight hex digits, word 62 first.</summary>
        internal void SetLabelSerial(ushort word62, ushort word63)
        {
            LabelSerial = word62.ToString("x4") + word63.ToString("x4");
        }

        public int CompareTo(SuperProDongle other)
        {
            if (other == null) return 1;
            int cmp = Owner.CompareTo(other.Owner);
            if (cmp == 0) cmp = string.CompareOrdinal(Serial, other.Serial);
            if (cmp == 0) cmp = string.CompareOrdinal(LabelSerial, other.LabelSerial);
            return cmp;
        }
    }
}
