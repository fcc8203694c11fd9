/// <summary>
/// Maps lead-type codes to signal types for FileHeaderReader's channel helpers, which fall back to
/// EKG for any code not present. The static constructor fills the map once, before first use, with
/// codes 0 through 19. Every entry is parsed from the same main type string. Codes 0 and 1 are
/// parsed from that string alone, while codes 2 through 19 each also pass a second resolved string.
/// </summary>
internal static class SignalTypeRegistry
{
    /// <summary>
    /// Mutable and shared, so entries added or removed elsewhere change every later lookup in
    /// FileHeaderReader.
    /// </summary>
    internal static System.Collections.Generic.Dictionary<int, Lorvitor.ComponentModel.SignalType> SignalTypes;
    /// <summary>
    /// Add throws on a duplicate key. An exception thrown here leaves the type unusable for the
    /// rest of the process, and every later access throws TypeInitializationException.
    /// </summary>
    static SignalTypeRegistry()
    {
        SignalTypes = new System.Collections.Generic.Dictionary<int, Lorvitor.ComponentModel.SignalType>();
        // Codes 0 and 1 use the single-argument Parse with the same main type string.
        SignalTypes.Add(0, Lorvitor.ComponentModel.SignalType.Parse(StringResolver.GetString(1924112362)));
        SignalTypes.Add(1, Lorvitor.ComponentModel.SignalType.Parse(StringResolver.GetString(1924112362)));
        // From here on, each code pairs the shared main string with its own second string.
        SignalTypes.Add(2, Lorvitor.ComponentModel.SignalType.Parse(StringResolver.GetString(1924112362), StringResolver.GetString(1924112352)));
        SignalTypes.Add(3, Lorvitor.ComponentModel.SignalType.Parse(StringResolver.GetString(1924112362), StringResolver.GetString(1924112376)));
        SignalTypes.Add(4, Lorvitor.ComponentModel.SignalType.Parse(StringResolver.GetString(1924112362), StringResolver.GetString(1924112368)));
        SignalTypes.Add(5, Lorvitor.ComponentModel.SignalType.Parse(StringResolver.GetString(1924112362), StringResolver.GetString(1924112328)));
        SignalTypes.Add(6, Lorvitor.ComponentModel.SignalType.Parse(StringResolver.GetString(1924112362), StringResolver.GetString(1924112320)));
        SignalTypes.Add(7, Lorvitor.ComponentModel.SignalType.Parse(StringResolver.GetString(1924112362), StringResolver.GetString(1924112345)));
        SignalTypes.Add(8, Lorvitor.ComponentModel.SignalType.Parse(StringResolver.GetString(1924112362), StringResolver.GetString(1924112303)));
        SignalTypes.Add(9, Lorvitor.ComponentModel.SignalType.Parse(StringResolver.GetString(1924112362), StringResolver.GetString(1924112293)));
        SignalTypes.Add(10, Lorvitor.ComponentModel.SignalType.Parse(StringResolver.GetString(1924112362), StringResolver.GetString(1924112315)));
        SignalTypes.Add(11, Lorvitor.ComponentModel.SignalType.Parse(StringResolver.GetString(1924112362), StringResolver.GetString(1924112305)));
        SignalTypes.Add(12, Lorvitor.ComponentModel.SignalType.Parse(StringResolver.GetString(1924112362), StringResolver.GetString(1924112262)));
        SignalTypes.Add(13, Lorvitor.ComponentModel.SignalType.Parse(StringResolver.GetString(1924112362), StringResolver.GetString(1924112287)));
        SignalTypes.Add(14, Lorvitor.ComponentModel.SignalType.Parse(StringResolver.GetString(1924112362), StringResolver.GetString(1924112276)));
        SignalTypes.Add(15, Lorvitor.ComponentModel.SignalType.Parse(StringResolver.GetString(1924112362), StringResolver.GetString(1924112237)));
        SignalTypes.Add(16, Lorvitor.ComponentModel.SignalType.Parse(StringResolver.GetString(1924112362), StringResolver.GetString(1924112226)));
        SignalTypes.Add(17, Lorvitor.ComponentModel.SignalType.Parse(StringResolver.GetString(1924112362), StringResolver.GetString(1924112251)));
        SignalTypes.Add(18, Lorvitor.ComponentModel.SignalType.Parse(StringResolver.GetString(1924112362), StringResolver.GetString(1924112240)));
        // 19 is the highest code; negative lead types, or any above 19, take the EKG fallback.
        SignalTypes.Add(19, Lorvitor.ComponentModel.SignalType.Parse(StringResolver.GetString(1924112362), StringResolver.GetString(1924112201)));
    }
}
