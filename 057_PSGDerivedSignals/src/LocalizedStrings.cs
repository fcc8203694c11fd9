using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
[DebuggerNonUserCode]
internal sealed class LocalizedStrings
{
	private static ResourceManager resourceManager;

	private static CultureInfo culture;

	internal LocalizedStrings()
	{
	}

	internal static ResourceManager GetResourceManager()
	{
		if (object.ReferenceEquals(resourceManager, null))
		{
			ResourceManager manager = new ResourceManager(StringResolver.ResolveString(-848570899), typeof(LocalizedStrings).Assembly);
			resourceManager = manager;
		}

		return resourceManager;
	}

	internal static CultureInfo GetCulture()
	{
		return culture;
	}

	internal static void SetCulture(CultureInfo value)
	{
		culture = value;
	}

	internal static string LocalizedText01()
	{
		return GetResourceManager().GetString(StringResolver.ResolveString(-848570910), culture);
	}

	internal static string LocalizedText02()
	{
		return GetResourceManager().GetString(StringResolver.ResolveString(-848570930), culture);
	}

	internal static string LocalizedText03()
	{
		return GetResourceManager().GetString(StringResolver.ResolveString(-848570949), culture);
	}

	internal static string LocalizedText04()
	{
		return GetResourceManager().GetString(StringResolver.ResolveString(-848570968), culture);
	}

	internal static string LocalizedText05()
	{
		return GetResourceManager().GetString(StringResolver.ResolveString(-848570978), culture);
	}

	internal static string LocalizedText06()
	{
		return GetResourceManager().GetString(StringResolver.ResolveString(-848570999), culture);
	}

	internal static string LocalizedText07()
	{
		return GetResourceManager().GetString(StringResolver.ResolveString(-848571020), culture);
	}

	internal static string LocalizedText08()
	{
		return GetResourceManager().GetString(StringResolver.ResolveString(-848571040), culture);
	}

	internal static string LocalizedText09()
	{
		return GetResourceManager().GetString(StringResolver.ResolveString(-848571056), culture);
	}

	internal static string LocalizedText10()
	{
		return GetResourceManager().GetString(StringResolver.ResolveString(-848571071), culture);
	}

	internal static string LocalizedText11()
	{
		return GetResourceManager().GetString(StringResolver.ResolveString(-848571092), culture);
	}

	internal static string LocalizedText12()
	{
		return GetResourceManager().GetString(StringResolver.ResolveString(-848571112), culture);
	}

	internal static string LocalizedText13()
	{
		return GetResourceManager().GetString(StringResolver.ResolveString(-848571127), culture);
	}

	internal static string LocalizedText14()
	{
		return GetResourceManager().GetString(StringResolver.ResolveString(-848571653), culture);
	}

	internal static string LocalizedText15()
	{
		return GetResourceManager().GetString(StringResolver.ResolveString(-848571677), culture);
	}

	internal static string LocalizedText16()
	{
		return GetResourceManager().GetString(StringResolver.ResolveString(-848571693), culture);
	}

	internal static string LocalizedText17()
	{
		return GetResourceManager().GetString(StringResolver.ResolveString(-848571713), culture);
	}

	internal static string LocalizedText18()
	{
		return GetResourceManager().GetString(StringResolver.ResolveString(-848571732), culture);
	}

	internal static string LocalizedText19()
	{
		return GetResourceManager().GetString(StringResolver.ResolveString(-848571742), culture);
	}

	internal static string LocalizedText20()
	{
		return GetResourceManager().GetString(StringResolver.ResolveString(-848571765), culture);
	}

	internal static string LocalizedText21()
	{
		return GetResourceManager().GetString(StringResolver.ResolveString(-848571784), culture);
	}

	internal static string LocalizedText22()
	{
		return GetResourceManager().GetString(StringResolver.ResolveString(-848571802), culture);
	}

	internal static string LocalizedText23()
	{
		return GetResourceManager().GetString(StringResolver.ResolveString(-848571822), culture);
	}

	internal static string LocalizedText24()
	{
		return GetResourceManager().GetString(StringResolver.ResolveString(-848571841), culture);
	}

	internal static string LocalizedText25()
	{
		return GetResourceManager().GetString(StringResolver.ResolveString(-848571859), culture);
	}

	internal static string LocalizedText26()
	{
		return GetResourceManager().GetString(StringResolver.ResolveString(-848571876), culture);
	}

	internal static string LocalizedText27()
	{
		return GetResourceManager().GetString(StringResolver.ResolveString(-848571889), culture);
	}

	internal static string LocalizedText28()
	{
		return GetResourceManager().GetString(StringResolver.ResolveString(-848571394), culture);
	}
}
