// The conditions' uids and argument ids, which the conditions name as Keys.*, Checks.* and RefMethodNames.*: the
// same uid per condition as BraneRix.ParameterLibrary.Models.Conditions, and the same argument ids ("m1" markers,
// "s1"/"s2" secondary arguments, "v1" value, "p1" named periods).
namespace Lorvitor.ParameterLibrary.Models.Conditions
{
    /// <summary>
    /// Two kinds of value share this class: five short argument ids, then 34 condition uids written
    /// as upper-case Guid text. Each of these 39 strings is distinct, so any one key names exactly
    /// one argument or condition.
    /// </summary>
    internal static class Keys
    {
        /// <summary>
        /// Checks.Markers and Checks.Number are defined as Stages and Value, so editing either
        /// value here also changes the matching Checks member.
        /// </summary>
        public const string Stages = "m1";
        public const string Secondary = "s1";
        public const string Within = "s2";
        public const string Value = "v1";
        public const string Names = "p1";
        /// <summary>
        /// The uids run in name order, Marker first, then Period, then Signal. That order is only
        /// for reading, since each const is reached by its name.
        /// </summary>
        public const string MarkerDropLessThan = "207EF343-C7D0-4621-AACF-A05B4331C6E7";
        public const string MarkerDropUpTo = "6BC74DF4-137F-4F3D-A974-28F75C99133D";
        public const string MarkerEndsIn = "4DB6E3C8-66CC-4B10-B703-4C3A92ED465B";
        public const string MarkerIsFollowedBy = "BCB502B1-6877-46E7-87A3-3F92315349A1";
        public const string MarkerIsNear = "1E8127CB-EC3A-4202-8384-1372464A5C85";
        public const string MarkerIsNotFollowedBy = "49207615-2F2E-4057-8419-AA5D40C3D8E0";
        public const string MarkerIsNotNear = "6C206A68-A54C-4BFD-B1F5-8BD678A066F7";
        public const string MarkerIsNotPrecededBy = "DC87999A-718C-40F3-A2F4-CA7C8D54AECD";
        public const string MarkerIsPrecededBy = "78B61BCA-F9F2-4779-A814-ACCF00E30602";
        public const string MarkerMaxValueAtLeast = "FDA7F802-FE70-4034-A8B9-EBF5F669BC40";
        public const string MarkerMaxValueGreaterThan = "32D1A033-9905-4F2B-8751-6951C2560951";
        public const string MarkerMaxValueLessThan = "E7EBDEF9-5B0C-4F04-83A2-2B606ED92F45";
        public const string MarkerMaxValueUpTo = "394C2146-6FA3-403B-9506-32DF18A5989B";
        public const string MarkerMinValueAtLeast = "4DE4C2D2-68D4-49D5-B107-F0B78A813493";
        public const string MarkerMinValueGreaterThan = "22DCA478-56C2-44EA-B7CA-50FBDA91D0B2";
        public const string MarkerMinValueLessThan = "1CF69EFC-567C-4E54-8B04-D6F017AED5FB";
        public const string MarkerMinValueUpTo = "CC9FAE35-8533-4469-8804-BD5DD9D515A6";
        public const string MarkerOverlaps = "EE4AE230-D9EA-45D6-AA46-FEE31B6BB093";
        public const string MarkerScoredOnSignal = "B2C0C5E4-0EB2-4AA7-95D4-F730948B0FFE";
        public const string MarkerSignalValuesGreaterOrEqual = "199803D3-0EBF-44BA-B7A2-4F20DB884789";
        public const string MarkerSignalValuesGreaterThan = "550AD016-A1CA-473B-942D-7230D8410C4E";
        public const string MarkerSignalValuesLessOrEqual = "50D0C74D-CAA5-487D-BB82-AECB0CDA5A23";
        public const string MarkerSignalValuesLessThan = "56262179-A96B-4A39-940C-44B1A3EF2303";
        public const string MarkerStartsIn = "6D91774D-EE0E-424E-A153-9EDBA99D56B7";
        /// <summary>
        /// Period uids are separate from the marker uids of similar name; for example,
        /// PeriodOverlaps and MarkerOverlaps hold different values.
        /// </summary>
        public const string PeriodDoesNotOverlap = "098EA8FA-2AAC-4912-B5B9-D7AE1952204F";
        public const string PeriodInEvents = "7137309E-4B6B-4E75-AFAD-C4526C52D9E5";
        public const string PeriodInNamed = "02E3C848-D4BA-415E-A068-18EAE9DB1986";
        public const string PeriodOverlaps = "2377CD64-632F-4343-B462-074373D85C73";
        /// <summary>
        /// The SignalValues uids use the same four comparisons as the MarkerSignalValues set above,
        /// but every value differs, so a marker condition and its signal counterpart never share a
        /// key.
        /// </summary>
        public const string SignalOutsideOfEvents = "3ED291C5-841D-4AF8-8AE7-59B2C3B94D56";
        public const string SignalValuesGreaterOrEqual = "33E80520-567A-40F8-9744-62DB4130060B";
        public const string SignalValuesGreaterThan = "1C7B68EB-3810-45A5-ADFC-166385420AEB";
        public const string SignalValuesLessOrEqual = "B61FDEEF-EA41-4B5B-B5B0-4F48132AFDEF";
        public const string SignalValuesLessThan = "B36FEF80-829B-49BE-8919-664246CD543A";
        public const string SignalWithinEvents = "76E48CA6-CE7B-4664-BD14-DB48E3AB106B";
    }

    /// <summary>
    /// Holds no values of its own: through Keys, Markers resolves to "m1" and Number to "v1" at
    /// compile time.
    /// </summary>
    internal static class Checks
    {
        public const string Markers = Keys.Stages;
        public const string Number = Keys.Value;
    }

    /// <summary>
    /// These are method uids, not condition uids. None of these three values occurs in Keys, so
    /// they cannot be mistaken for a condition by value.
    /// </summary>
    internal static class RefMethodNames
    {
        public const string DoesNotOverlap = "B3DEB553-4331-4B78-AA73-275A252519FD";
        public const string DropAtLeast = "FE116EFA-6B66-49D5-A7CF-A4D991E05D9D";
        public const string DropGreaterThan = "02F72AC3-B059-480A-97D3-F2152F99D0D7";
    }
}
