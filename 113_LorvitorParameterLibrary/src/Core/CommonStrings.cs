// Written from its callers: the definition-syntax texts that the Core files ask of
// CommonStrings (a resources class). CommonStrings.resx beside this file holds each name with
// its name as its text. In namespace Lorvitor.ParameterLibrary.Core the class stands before the namespace
// Lorvitor.CommonStrings, which the files beside it import for Strings.
namespace Lorvitor.ParameterLibrary.Core
{
    /// <summary>
    /// Every property reads one entry, selected by a fixed key string, through the shared
    /// ResourceManager, so the class holds no texts of its own. A changed text needs only a new
    /// resource entry, but a changed key literal needs a matching resx entry.
    /// </summary>
    internal class CommonStrings
    {
        /// <summary>
        /// Stays null until the first read of ResourceManager creates the manager; every later
        /// lookup reuses that one instance.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;

        /// <summary>
        /// The base name must equal the embedded resource's full name, namespace plus
        /// CommonStrings. If the resx is moved or renamed so that the two differ, the first
        /// GetString call throws MissingManifestResourceException instead of returning null.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("Lorvitor.ParameterLibrary.Core.CommonStrings", typeof(CommonStrings).Assembly));

        /// <summary>
        /// Shared by every property. Left null, GetString resolves with the calling thread's
        /// current UI culture. Setting it switches all lookups at once, and a culture that lacks an
        /// entry falls back to the neutral resources.
        /// </summary>
        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        /// <summary>
        /// Each read calls GetString again and this class stores no value, so a Culture change
        /// shows on the very next read. A key missing from the resources yields null, not an
        /// exception.
        /// </summary>
        internal static string AnyEpochRegexPattern => ResourceManager.GetString("AnyEpochRegexPattern", Culture);

        internal static string AttributePattern => ResourceManager.GetString("AttributePattern", Culture);

        internal static string AverageOfMethodBasedAttribute => ResourceManager.GetString("AverageOfMethodBasedAttribute", Culture);

        internal static string BaseFilterMarkerBased => ResourceManager.GetString("BaseFilterMarkerBased", Culture);

        internal static string BaseFilterSignalBased => ResourceManager.GetString("BaseFilterSignalBased", Culture);

        internal static string ByDefiningAttributes => ResourceManager.GetString("ByDefiningAttributes", Culture);

        internal static string ByResidenceTime => ResourceManager.GetString("ByResidenceTime", Culture);

        internal static string ConditionPattern => ResourceManager.GetString("ConditionPattern", Culture);

        internal static string DefinitionEnd => ResourceManager.GetString("DefinitionEnd", Culture);

        /// <summary>
        /// The quoted key, not the property name, selects the entry. Renaming this property keeps
        /// the lookup working, but editing the key without changing the resx breaks it.
        /// </summary>
        internal static string DefinitionSeparator => ResourceManager.GetString("DefinitionSeparator", Culture);

        internal static string DotCharactersRegexPattern => ResourceManager.GetString("DotCharactersRegexPattern", Culture);

        internal static string EndedIn => ResourceManager.GetString("EndedIn", Culture);

        internal static string EpochAttributeGroupName => ResourceManager.GetString("EpochAttributeGroupName", Culture);

        internal static string EpochBaseFilterPattern => ResourceManager.GetString("EpochBaseFilterPattern", Culture);

        internal static string EpochBasedFilter => ResourceManager.GetString("EpochBasedFilter", Culture);

        internal static string EpochBasedFilterPattern => ResourceManager.GetString("EpochBasedFilterPattern", Culture);

        internal static string EpochBasedFilterWithMethodAttributePattern => ResourceManager.GetString("EpochBasedFilterWithMethodAttributePattern", Culture);

        internal static string EpochMethodAttributeGroupName => ResourceManager.GetString("EpochMethodAttributeGroupName", Culture);

        internal static string EpochValueFilterGroupName => ResourceManager.GetString("EpochValueFilterGroupName", Culture);

        internal static string FilterArgumentsGroupName => ResourceManager.GetString("FilterArgumentsGroupName", Culture);

        internal static string HistogramSignalBasedPattern => ResourceManager.GetString("HistogramSignalBasedPattern", Culture);

        internal static string LinkedPeriodDefinition => ResourceManager.GetString("LinkedPeriodDefinition", Culture);

        internal static string LocatedBetween => ResourceManager.GetString("LocatedBetween", Culture);

        internal static string LowerBoundPattern => ResourceManager.GetString("LowerBoundPattern", Culture);

        internal static string MarkerDefinitionPattern => ResourceManager.GetString("MarkerDefinitionPattern", Culture);

        internal static string MaximumOfMethodBasedAttribute => ResourceManager.GetString("MaximumOfMethodBasedAttribute", Culture);

        internal static string MethodBasedAttributeGroup => ResourceManager.GetString("MethodBasedAttributeGroup", Culture);

        internal static string MethodNameGroup => ResourceManager.GetString("MethodNameGroup", Culture);

        internal static string MinimumOfMethodBasedAttribute => ResourceManager.GetString("MinimumOfMethodBasedAttribute", Culture);

        /// <summary>
        /// The text is returned unchecked; nothing in this class checks that it is a valid pattern.
        /// </summary>
        internal static string NumberRegexPattern => ResourceManager.GetString("NumberRegexPattern", Culture);

        internal static string ParameterRegexPattern => ResourceManager.GetString("ParameterRegexPattern", Culture);

        internal static string PeriodDefinitionPattern => ResourceManager.GetString("PeriodDefinitionPattern", Culture);

        internal static string PeriodRegexPattern => ResourceManager.GetString("PeriodRegexPattern", Culture);

        internal static string PlusMarkerBasedDefinition => ResourceManager.GetString("PlusMarkerBasedDefinition", Culture);

        internal static string ResidenceTimePattern => ResourceManager.GetString("ResidenceTimePattern", Culture);

        internal static string SignalDefinitionPattern => ResourceManager.GetString("SignalDefinitionPattern", Culture);

        internal static string StartedIn => ResourceManager.GetString("StartedIn", Culture);

        internal static string UpperBoundPattern => ResourceManager.GetString("UpperBoundPattern", Culture);

        internal static string ValueSeparator => ResourceManager.GetString("ValueSeparator", Culture);

        /// <summary>
        /// Like every property here, this returns the stored text exactly, with no trimming or
        /// formatting, so any spacing around a word must be in the resx entry itself.
        /// </summary>
        internal static string With => ResourceManager.GetString("With", Culture);
    }
}
