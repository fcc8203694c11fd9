using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Globalization;
using System.Resources;
using BraneRix.DataEngine;

[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0"), DebuggerNonUserCode]
internal sealed class ResourceStrings
{
	// Fields
	private static System.Resources.ResourceManager resourceMan;
	private static System.Globalization.CultureInfo resourceCulture;

	// Methods
	internal ResourceStrings()
	{
	}

	internal static System.Resources.ResourceManager ResourceManager()
	{
		if (object.ReferenceEquals(resourceMan, null))
		{
			System.Resources.ResourceManager manager =new System.Resources.ResourceManager(StringTable.GetString(-1347858901), typeof(ResourceStrings).Assembly);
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
		return ResourceManager().GetString(StringTable.GetString(-1347858922), resourceCulture);
	}

	internal static string LocalizedString02()
	{
		return ResourceManager().GetString(StringTable.GetString(-1347858929), resourceCulture);
	}

	internal static string LocalizedString03()
	{
		return ResourceManager().GetString(StringTable.GetString(-1347858733), resourceCulture);
	}

	internal static string LocalizedString04()
	{
		return ResourceManager().GetString(StringTable.GetString(-1347858744), resourceCulture);
	}

	internal static string LocalizedString05()
	{
		return ResourceManager().GetString(StringTable.GetString(-1347858777), resourceCulture);
	}

	internal static string LocalizedString06()
	{
		return ResourceManager().GetString(StringTable.GetString(-1347858813), resourceCulture);
	}

	internal static string LocalizedString07()
	{
		return ResourceManager().GetString(StringTable.GetString(-1347858583), resourceCulture);
	}

	internal static string LocalizedString08()
	{
		return ResourceManager().GetString(StringTable.GetString(-1347858614), resourceCulture);
	}

	internal static string LocalizedString09()
	{
		return ResourceManager().GetString(StringTable.GetString(-1347858654), resourceCulture);
	}

	internal static string LocalizedString10()
	{
		return ResourceManager().GetString(StringTable.GetString(-1347858688), resourceCulture);
	}

	internal static string LocalizedString11()
	{
		return ResourceManager().GetString(StringTable.GetString(-1347858437), resourceCulture);
	}

	internal static string LocalizedString12()
	{
		return ResourceManager().GetString(StringTable.GetString(-1347858472), resourceCulture);
	}

	internal static string LocalizedString13()
	{
		return ResourceManager().GetString(StringTable.GetString(-1347858484), resourceCulture);
	}

	internal static string LocalizedString14()
	{
		return ResourceManager().GetString(StringTable.GetString(-1347858526), resourceCulture);
	}
}
