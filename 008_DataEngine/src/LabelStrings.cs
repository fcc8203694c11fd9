using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Globalization;
using System.Resources;
using BraneRix.DataEngine;

[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0"), DebuggerNonUserCode]
internal sealed class LabelStrings
{
	// Fields
	private static System.Resources.ResourceManager resourceMan;
	private static System.Globalization.CultureInfo resourceCulture;

	// Methods
	internal LabelStrings()
	{
	}

	internal static System.Resources.ResourceManager ResourceManager()
	{
		if (object.ReferenceEquals(resourceMan, null))
		{
			System.Resources.ResourceManager manager =new System.Resources.ResourceManager(StringTable.GetString(-1347866551), typeof(LabelStrings).Assembly);
			resourceMan = manager;
		}
		return resourceMan;
	}

	internal static System.Globalization.CultureInfo GetCulture()
	{
		return resourceCulture;
	}

	internal static void SetCulture(System.Globalization.CultureInfo value)
	{
		resourceCulture = value;
	}

	internal static string LocalizedString01()
	{
		return ResourceManager().GetString(StringTable.GetString(-1347866572), resourceCulture);
	}

	internal static string LocalizedString02()
	{
		return ResourceManager().GetString(StringTable.GetString(-1347866584), resourceCulture);
	}

	internal static string LocalizedString03()
	{
		return ResourceManager().GetString(StringTable.GetString(-1347866598), resourceCulture);
	}

	internal static string LocalizedString04()
	{
		return ResourceManager().GetString(StringTable.GetString(-1347866614), resourceCulture);
	}

	internal static string LocalizedString05()
	{
		return ResourceManager().GetString(StringTable.GetString(-1347866376), resourceCulture);
	}

	internal static string LocalizedString06()
	{
		return ResourceManager().GetString(StringTable.GetString(-1347866390), resourceCulture);
	}

	internal static string LocalizedString07()
	{
		return ResourceManager().GetString(StringTable.GetString(-1347865387), resourceCulture);
	}

	internal static string LocalizedString08()
	{
		return ResourceManager().GetString(StringTable.GetString(-1347866403), resourceCulture);
	}

	internal static string LocalizedString09()
	{
		return ResourceManager().GetString(StringTable.GetString(-1347865465), resourceCulture);
	}

	internal static string LocalizedString10()
	{
		return ResourceManager().GetString(StringTable.GetString(-1347866425), resourceCulture);
	}

	internal static string LocalizedString11()
	{
		return ResourceManager().GetString(StringTable.GetString(-1347866442), resourceCulture);
	}

	internal static string LocalizedString12()
	{
		return ResourceManager().GetString(StringTable.GetString(-1347866459), resourceCulture);
	}

	internal static string LocalizedString13()
	{
		return ResourceManager().GetString(StringTable.GetString(-1347866474), resourceCulture);
	}

	internal static string LocalizedString14()
	{
		return ResourceManager().GetString(StringTable.GetString(-1347866490), resourceCulture);
	}

	internal static string LocalizedString15()
	{
		return ResourceManager().GetString(StringTable.GetString(-1347866250), resourceCulture);
	}

	internal static string LocalizedString16()
	{
		return ResourceManager().GetString(StringTable.GetString(-1347866266), resourceCulture);
	}

	internal static string LocalizedString17()
	{
		return ResourceManager().GetString(StringTable.GetString(-1347866281), resourceCulture);
	}

	internal static string LocalizedString18()
	{
		return ResourceManager().GetString(StringTable.GetString(-1347866294), resourceCulture);
	}

	internal static string LocalizedString19()
	{
		return ResourceManager().GetString(StringTable.GetString(-1347866307), resourceCulture);
	}
}
