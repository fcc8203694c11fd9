/*
 * Strongly typed accessor over one embedded string resource table: each static method fetches one
 * string by a fixed key through a shared, lazily built ResourceManager, using the culture last
 * passed to SetCulture. Only the manager is kept here; every call asks the manager again, and it
 * holds its own per-culture resource sets, so a culture change takes effect on the next call. A
 * key found in no fallback resource set makes the matching method return null.
 */
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

[DebuggerNonUserCode, GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
sealed class DialogText {
	/// <summary>
	/// Created on first use by GetResourceManager and kept in a static field; every accessor
	/// reaches it through that method, never by reading this field directly.
	/// </summary>
	static ResourceManager resourceManager;

	/// <summary>
	/// Null until SetCulture is called; while it is null, GetString uses the calling thread's
	/// CurrentUICulture, so the same call can return different languages on different threads.
	/// </summary>
	static CultureInfo culture;

	/// <summary>
	/// All members are static, so callers never need an instance; the constructor does nothing.
	/// </summary>
	internal DialogText() {
	}

	internal static ResourceManager GetResourceManager() {
		// The base name from StringLookup.tz must match an embedded resource in this assembly; if
		// it does not, the first GetString call, not this method, throws
		// MissingManifestResourceException.
		if (object.ReferenceEquals(DialogText.resourceManager, null)) {
			DialogText.resourceManager = new ResourceManager(StringLookup.tz(2104465332), typeof(DialogText).Assembly);
		}
		return DialogText.resourceManager;
	}

	internal static CultureInfo GetCulture() {
		// Returns the stored override, which is null until SetCulture sets it.
		return DialogText.culture;
	}

	internal static void SetCulture(CultureInfo value) {
		// The field is static, so this changes the culture for every accessor at once; passing
		// null returns to the thread's UI culture.
		DialogText.culture = value;
	}

	internal static string GetDefaultText() {
		// Looks the key up in the stored culture, then its parent cultures, then the neutral
		// resources, and returns null if every level lacks it.
		return DialogText.GetResourceManager().GetString(StringLookup.tz(2104465225), DialogText.culture);
	}

	/// <summary>
	/// Text01 through Text73 differ only in the integer passed to StringLookup.tz; the method name
	/// plays no part in choosing the resource entry.
	/// </summary>
	internal static string Text01() {
		return DialogText.GetResourceManager().GetString(StringLookup.tz(2104465261), DialogText.culture);
	}

	internal static string Text02() {
		return DialogText.GetResourceManager().GetString(StringLookup.tz(2104465273), DialogText.culture);
	}

	/// <summary>
	/// The key string is produced through StringLookup.tz on every call; only the ResourceManager
	/// is kept between calls.
	/// </summary>
	internal static string Text03() {
		return DialogText.GetResourceManager().GetString(StringLookup.tz(2104465153), DialogText.culture);
	}

	internal static string Text04() {
		return DialogText.GetResourceManager().GetString(StringLookup.tz(2104465169), DialogText.culture);
	}

	internal static string Text05() {
		return DialogText.GetResourceManager().GetString(StringLookup.tz(2104465210), DialogText.culture);
	}

	/// <summary>
	/// The culture is read from the static field when the call runs, so a SetCulture made after
	/// startup changes what this returns on its next call.
	/// </summary>
	internal static string Text06() {
		return DialogText.GetResourceManager().GetString(StringLookup.tz(2104464600), DialogText.culture);
	}

	internal static string Text07() {
		return DialogText.GetResourceManager().GetString(StringLookup.tz(2104464634), DialogText.culture);
	}

	internal static string Text08() {
		return DialogText.GetResourceManager().GetString(StringLookup.tz(2104464541), DialogText.culture);
	}

	/// <summary>
	/// If the entry holds an object that is not a string, ResourceManager.GetString throws
	/// InvalidOperationException instead of converting it.
	/// </summary>
	internal static string Text09() {
		return DialogText.GetResourceManager().GetString(StringLookup.tz(2104464554), DialogText.culture);
	}

	internal static string Text10() {
		return DialogText.GetResourceManager().GetString(StringLookup.tz(2104464561), DialogText.culture);
	}

	internal static string Text11() {
		return DialogText.GetResourceManager().GetString(StringLookup.tz(2104464479), DialogText.culture);
	}

	/// <summary>
	/// The key must match the stored entry exactly, since the manager's IgnoreCase is never set and
	/// lookups stay case-sensitive.
	/// </summary>
	internal static string Text12() {
		return DialogText.GetResourceManager().GetString(StringLookup.tz(2104464485), DialogText.culture);
	}

	internal static string Text13() {
		return DialogText.GetResourceManager().GetString(StringLookup.tz(2104464389), DialogText.culture);
	}

	internal static string Text14() {
		return DialogText.GetResourceManager().GetString(StringLookup.tz(2104464429), DialogText.culture);
	}

	/// <summary>
	/// The text comes back exactly as stored; any placeholders in it are left for the caller to
	/// fill, for example with string.Format.
	/// </summary>
	internal static string Text15() {
		return DialogText.GetResourceManager().GetString(StringLookup.tz(2104464439), DialogText.culture);
	}

	internal static string Text16() {
		return DialogText.GetResourceManager().GetString(StringLookup.tz(2104464857), DialogText.culture);
	}

	internal static string Text17() {
		return DialogText.GetResourceManager().GetString(StringLookup.tz(2104464874), DialogText.culture);
	}

	/// <summary>
	/// ResourceManager lookups can run on several threads at once, but the one static culture field
	/// applies to all of them.
	/// </summary>
	internal static string Text18() {
		return DialogText.GetResourceManager().GetString(StringLookup.tz(2104464777), DialogText.culture);
	}

	internal static string Text19() {
		return DialogText.GetResourceManager().GetString(StringLookup.tz(2104464787), DialogText.culture);
	}

	internal static string Text20() {
		return DialogText.GetResourceManager().GetString(StringLookup.tz(2104464819), DialogText.culture);
	}

	internal static string Text21() {
		return DialogText.GetResourceManager().GetString(StringLookup.tz(2104464725), DialogText.culture);
	}

	internal static string Text22() {
		return DialogText.GetResourceManager().GetString(StringLookup.tz(2104464761), DialogText.culture);
	}

	internal static string Text23() {
		return DialogText.GetResourceManager().GetString(StringLookup.tz(2104464651), DialogText.culture);
	}

	/// <summary>
	/// An entry stored as an empty string is returned as empty, which differs from the null
	/// returned when the key is absent.
	/// </summary>
	internal static string Text24() {
		return DialogText.GetResourceManager().GetString(StringLookup.tz(2104464668), DialogText.culture);
	}

	internal static string Text25() {
		return DialogText.GetResourceManager().GetString(StringLookup.tz(2104464675), DialogText.culture);
	}

	internal static string Text26() {
		return DialogText.GetResourceManager().GetString(StringLookup.tz(2104464067), DialogText.culture);
	}

	internal static string Text27() {
		return DialogText.GetResourceManager().GetString(StringLookup.tz(2104464086), DialogText.culture);
	}

	internal static string Text28() {
		return DialogText.GetResourceManager().GetString(StringLookup.tz(2104464113), DialogText.culture);
	}

	internal static string Text29() {
		return DialogText.GetResourceManager().GetString(StringLookup.tz(2104464031), DialogText.culture);
	}

	internal static string Text30() {
		return DialogText.GetResourceManager().GetString(StringLookup.tz(2104464018), DialogText.culture);
	}

	/// <summary>
	/// The first lookup in a new culture makes the manager load that culture's resources, so that
	/// call can take longer than the ones after it.
	/// </summary>
	internal static string Text31() {
		return DialogText.GetResourceManager().GetString(StringLookup.tz(2104464051), DialogText.culture);
	}

	internal static string Text32() {
		return DialogText.GetResourceManager().GetString(StringLookup.tz(2104463961), DialogText.culture);
	}

	internal static string Text33() {
		return DialogText.GetResourceManager().GetString(StringLookup.tz(2104463992), DialogText.culture);
	}

	internal static string Text34() {
		return DialogText.GetResourceManager().GetString(StringLookup.tz(2104463896), DialogText.culture);
	}

	internal static string Text35() {
		return DialogText.GetResourceManager().GetString(StringLookup.tz(2104463916), DialogText.culture);
	}

	internal static string Text36() {
		return DialogText.GetResourceManager().GetString(StringLookup.tz(2104463925), DialogText.culture);
	}

	internal static string Text37() {
		return DialogText.GetResourceManager().GetString(StringLookup.tz(2104464343), DialogText.culture);
	}

	internal static string Text38() {
		return DialogText.GetResourceManager().GetString(StringLookup.tz(2104464379), DialogText.culture);
	}

	internal static string Text39() {
		return DialogText.GetResourceManager().GetString(StringLookup.tz(2104464259), DialogText.culture);
	}

	internal static string Text40() {
		return DialogText.GetResourceManager().GetString(StringLookup.tz(2104464282), DialogText.culture);
	}

	/// <summary>
	/// Whichever accessor runs first triggers manager creation, so a missing resource base name
	/// shows up as an exception from that accessor.
	/// </summary>
	internal static string Text41() {
		return DialogText.GetResourceManager().GetString(StringLookup.tz(2104464292), DialogText.culture);
	}

	internal static string Text42() {
		return DialogText.GetResourceManager().GetString(StringLookup.tz(2104464202), DialogText.culture);
	}

	internal static string Text43() {
		return DialogText.GetResourceManager().GetString(StringLookup.tz(2104464221), DialogText.culture);
	}

	internal static string Text44() {
		return DialogText.GetResourceManager().GetString(StringLookup.tz(2104464224), DialogText.culture);
	}

	internal static string Text45() {
		return DialogText.GetResourceManager().GetString(StringLookup.tz(2104464137), DialogText.culture);
	}

	internal static string Text46() {
		return DialogText.GetResourceManager().GetString(StringLookup.tz(2104464151), DialogText.culture);
	}

	internal static string Text47() {
		return DialogText.GetResourceManager().GetString(StringLookup.tz(2104464162), DialogText.culture);
	}

	internal static string Text48() {
		return DialogText.GetResourceManager().GetString(StringLookup.tz(2104463554), DialogText.culture);
	}

	internal static string Text49() {
		return DialogText.GetResourceManager().GetString(StringLookup.tz(2104463594), DialogText.culture);
	}

	internal static string Text50() {
		return DialogText.GetResourceManager().GetString(StringLookup.tz(2104461800), DialogText.culture);
	}

	internal static string Text51() {
		return DialogText.GetResourceManager().GetString(StringLookup.tz(2104463496), DialogText.culture);
	}

	internal static string Text52() {
		return DialogText.GetResourceManager().GetString(StringLookup.tz(2104463535), DialogText.culture);
	}

	internal static string Text53() {
		return DialogText.GetResourceManager().GetString(StringLookup.tz(2104463539), DialogText.culture);
	}

	/// <summary>
	/// A culture that has its own resources but lacks this key still falls back to the parent and
	/// neutral entries for this key alone.
	/// </summary>
	internal static string Text54() {
		return DialogText.GetResourceManager().GetString(StringLookup.tz(2104463455), DialogText.culture);
	}

	internal static string Text55() {
		return DialogText.GetResourceManager().GetString(StringLookup.tz(2104463459), DialogText.culture);
	}

	internal static string Text56() {
		return DialogText.GetResourceManager().GetString(StringLookup.tz(2104463361), DialogText.culture);
	}

	internal static string Text57() {
		return DialogText.GetResourceManager().GetString(StringLookup.tz(2104463401), DialogText.culture);
	}

	internal static string Text58() {
		return DialogText.GetResourceManager().GetString(StringLookup.tz(2104461638), DialogText.culture);
	}

	internal static string Text59() {
		return DialogText.GetResourceManager().GetString(StringLookup.tz(2104463819), DialogText.culture);
	}

	internal static string Text60() {
		return DialogText.GetResourceManager().GetString(StringLookup.tz(2104463850), DialogText.culture);
	}

	internal static string Text61() {
		return DialogText.GetResourceManager().GetString(StringLookup.tz(2104463859), DialogText.culture);
	}

	internal static string Text62() {
		return DialogText.GetResourceManager().GetString(StringLookup.tz(2104463761), DialogText.culture);
	}

	internal static string Text63() {
		return DialogText.GetResourceManager().GetString(StringLookup.tz(2104463806), DialogText.culture);
	}

	internal static string Text64() {
		return DialogText.GetResourceManager().GetString(StringLookup.tz(2104463709), DialogText.culture);
	}

	internal static string Text65() {
		return DialogText.GetResourceManager().GetString(StringLookup.tz(2104463722), DialogText.culture);
	}

	/// <summary>
	/// The returned string is a fresh lookup result each time, so callers should compare results by
	/// value, not by reference.
	/// </summary>
	internal static string Text66() {
		return DialogText.GetResourceManager().GetString(StringLookup.tz(2104461115), DialogText.culture);
	}

	internal static string Text67() {
		return DialogText.GetResourceManager().GetString(StringLookup.tz(2104463736), DialogText.culture);
	}

	internal static string Text68() {
		return DialogText.GetResourceManager().GetString(StringLookup.tz(2104463620), DialogText.culture);
	}

	internal static string Text69() {
		return DialogText.GetResourceManager().GetString(StringLookup.tz(2104463653), DialogText.culture);
	}

	internal static string Text70() {
		return DialogText.GetResourceManager().GetString(StringLookup.tz(2104461074), DialogText.culture);
	}

	internal static string Text71() {
		return DialogText.GetResourceManager().GetString(StringLookup.tz(2104467147), DialogText.culture);
	}

	internal static string Text72() {
		return DialogText.GetResourceManager().GetString(StringLookup.tz(2104467179), DialogText.culture);
	}

	/// <summary>
	/// Last accessor; it follows the same lookup, fallback and null rules as Text01.
	/// </summary>
	internal static string Text73() {
		return DialogText.GetResourceManager().GetString(StringLookup.tz(2104467190), DialogText.culture);
	}
}
