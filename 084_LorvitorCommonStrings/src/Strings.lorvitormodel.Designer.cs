namespace Lorvitor.CommonStrings {
    // Names asked for by parts 086/081 and missing from the slices (added for this build).
    public partial class Strings {
    }
}
