/*
 * Exposes localized strings from one embedded resource table through static accessors, each
 * passing a key from StringTable to a shared ResourceManager. GetResourceManager builds that
 * manager on first use from a base name also taken from StringTable and this class's assembly,
 * then reuses it for every later lookup. SetCulture stores a culture that every accessor passes
 * on, so one call changes the language of all later results. Until it is called, the stored
 * culture is null and ResourceManager uses the current UI culture. No setup call is needed,
 * because each accessor triggers the lazy load itself.
 */
using System.Globalization;
using System.Resources;
using System.Reflection;

/// <summary>
/// All members are static, and the internal constructor creates instances that hold no state of
/// their own. The debugger attribute makes the debugger step over this code.
/// </summary>
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
internal sealed class ResourceStrings2 {
    /// <summary>
    /// Built lazily by GetResourceManager and shared by all accessors for the life of the process.
    /// </summary>
    private static global::System.Resources.ResourceManager resourceMan;
    
    /// <summary>
    /// Null until SetCulture runs. It is read on every accessor call rather than captured, so a
    /// change applies to lookups made after it.
    /// </summary>
    private static global::System.Globalization.CultureInfo resourceCulture;
    
    internal ResourceStrings2() {
    }
    
    internal static global::System.Resources.ResourceManager GetResourceManager() {
        // The first call builds the manager, and later calls return the stored instance, so every
        // accessor shares one manager and its cached resource sets.
        if (object.ReferenceEquals(resourceMan, null)) {
            global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager(StringTable.GetString(-1347860378), typeof(ResourceStrings2).Assembly);
            resourceMan = temp;
        }
        return resourceMan;
    }
    
    /// <summary>
    /// Returns whatever SetCulture last stored, which is null if it was never called.
    /// </summary>
    internal static global::System.Globalization.CultureInfo GetCulture() {
        return resourceCulture;
    }
    
    /// <summary>
    /// Passing null restores the default, in which ResourceManager resolves against the thread's
    /// current UI culture.
    /// </summary>
    internal static void SetCulture(global::System.Globalization.CultureInfo value) {
        resourceCulture = value;
    }
    
    internal static string ResourceString01() {
        // Each accessor resolves its key on every call and never caches the text, so the result
        // follows the culture in effect at call time. ResourceManager.GetString returns null when
        // the key is absent from the table.
        return GetResourceManager().GetString(StringTable.GetString(-1347877728), resourceCulture);
    }
    
    internal static string ResourceString02() {
        return GetResourceManager().GetString(StringTable.GetString(-1347867322), resourceCulture);
    }
    
    internal static string ResourceString03() {
        return GetResourceManager().GetString(StringTable.GetString(-1347865437), resourceCulture);
    }
    
    internal static string ResourceString04() {
        return GetResourceManager().GetString(StringTable.GetString(-1347865428), resourceCulture);
    }
    
    internal static string ResourceString05() {
        // If no resources at all can be found for the base name, GetString throws
        // MissingManifestResourceException instead of returning null.
        return GetResourceManager().GetString(StringTable.GetString(-1347860399), resourceCulture);
    }
    
    internal static string ResourceString06() {
        return GetResourceManager().GetString(StringTable.GetString(-1347860413), resourceCulture);
    }
    
    internal static string ResourceString07() {
        return GetResourceManager().GetString(StringTable.GetString(-1347860430), resourceCulture);
    }
    
    internal static string ResourceString08() {
        return GetResourceManager().GetString(StringTable.GetString(-1347860420), resourceCulture);
    }
    
    internal static string ResourceString09() {
        return GetResourceManager().GetString(StringTable.GetString(-1347860433), resourceCulture);
    }
    
    internal static string ResourceString10() {
        return GetResourceManager().GetString(StringTable.GetString(-1347866403), resourceCulture);
    }
    
    internal static string ResourceString11() {
        return GetResourceManager().GetString(StringTable.GetString(-1347860474), resourceCulture);
    }
    
    internal static string ResourceString12() {
        return GetResourceManager().GetString(StringTable.GetString(-1347860234), resourceCulture);
    }
    
    internal static string ResourceString13() {
        return GetResourceManager().GetString(StringTable.GetString(-1347865451), resourceCulture);
    }
    
    internal static string ResourceString14() {
        return GetResourceManager().GetString(StringTable.GetString(-1347865442), resourceCulture);
    }
    
    internal static string ResourceString15() {
        // A key present only in the neutral resources is still returned for a more specific
        // culture, because ResourceManager falls back through parent cultures.
        return GetResourceManager().GetString(StringTable.GetString(-1347860254), resourceCulture);
    }
    
    internal static string ResourceString16() {
        return GetResourceManager().GetString(StringTable.GetString(-1347860269), resourceCulture);
    }
    
    internal static string ResourceString17() {
        return GetResourceManager().GetString(StringTable.GetString(-1347860285), resourceCulture);
    }
    
    internal static string ResourceString18() {
        return GetResourceManager().GetString(StringTable.GetString(-1347860303), resourceCulture);
    }
    
    internal static string ResourceString19() {
        return GetResourceManager().GetString(StringTable.GetString(-1347860316), resourceCulture);
    }
    
    internal static string ResourceString20() {
        // The key comes from a numeric StringTable lookup, so renaming the method does not change
        // which resource it reads.
        return GetResourceManager().GetString(StringTable.GetString(-1347860325), resourceCulture);
    }
    
    internal static string ResourceString21() {
        return GetResourceManager().GetString(StringTable.GetString(-1347865423), resourceCulture);
    }
    
    internal static string ResourceString22() {
        return GetResourceManager().GetString(StringTable.GetString(-1347865414), resourceCulture);
    }
    
    internal static string ResourceString23() {
        return GetResourceManager().GetString(StringTable.GetString(-1347860109), resourceCulture);
    }
    
    internal static string ResourceString24() {
        return GetResourceManager().GetString(StringTable.GetString(-1347860127), resourceCulture);
    }
    
    internal static string ResourceString25() {
        return GetResourceManager().GetString(StringTable.GetString(-1347877432), resourceCulture);
    }
    
    internal static string ResourceString26() {
        return GetResourceManager().GetString(StringTable.GetString(-1347860115), resourceCulture);
    }
    
    internal static string ResourceString27() {
        return GetResourceManager().GetString(StringTable.GetString(-1347860132), resourceCulture);
    }
    
    internal static string ResourceString28() {
        return GetResourceManager().GetString(StringTable.GetString(-1347877412), resourceCulture);
    }
    
    internal static string ResourceString29() {
        return GetResourceManager().GetString(StringTable.GetString(-1347860154), resourceCulture);
    }
    
    internal static string ResourceString30() {
        // The accessor does no formatting or trimming, so callers get the resource text exactly as
        // stored.
        return GetResourceManager().GetString(StringTable.GetString(-1347860171), resourceCulture);
    }
    
    internal static string ResourceString31() {
        return GetResourceManager().GetString(StringTable.GetString(-1347860188), resourceCulture);
    }
    
    internal static string ResourceString32() {
        return GetResourceManager().GetString(StringTable.GetString(-1347860206), resourceCulture);
    }
    
    internal static string ResourceString33() {
        return GetResourceManager().GetString(StringTable.GetString(-1347877714), resourceCulture);
    }
    
    internal static string ResourceString34() {
        return GetResourceManager().GetString(StringTable.GetString(-1347860221), resourceCulture);
    }
    
    internal static string ResourceString35() {
        return GetResourceManager().GetString(StringTable.GetString(-1347866250), resourceCulture);
    }
    
    internal static string ResourceString36() {
        return GetResourceManager().GetString(StringTable.GetString(-1347859981), resourceCulture);
    }
    
    internal static string ResourceString37() {
        return GetResourceManager().GetString(StringTable.GetString(-1347866266), resourceCulture);
    }
    
    internal static string ResourceString38() {
        return GetResourceManager().GetString(StringTable.GetString(-1347876343), resourceCulture);
    }
    
    internal static string ResourceString39() {
        return GetResourceManager().GetString(StringTable.GetString(-1347859970), resourceCulture);
    }
    
    internal static string ResourceString40() {
        // All forty accessors share this shape. Adding one means a new method with its own
        // StringTable key and a matching entry in the resource table, otherwise it returns null.
        return GetResourceManager().GetString(StringTable.GetString(-1347859990), resourceCulture);
    }
}
