using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

[DebuggerNonUserCode]
[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
internal sealed class ResourceStrings
{
	private static ResourceManager resourceMan = null;
	
	private static CultureInfo resourceCulture = null;
	
	internal ResourceStrings()
	{
	}
	
	internal static ResourceManager GetResourceManager()
	{
		if (ReferenceEquals(resourceMan, null))
		{
			ResourceManager resourceManager = (resourceMan = new ResourceManager(global::StringDecoder.LookUpString(2056494002), typeof(ResourceStrings).Assembly));
		}
		return resourceMan;
	}
	
	internal static CultureInfo GetCulture()
	{
		return resourceCulture;
	}
	
	internal static void SetCulture(CultureInfo value)
	{
		resourceCulture = value;
	}
	
	internal static string GetMessageText()
	{
		return GetResourceManager().GetString(global::StringDecoder.LookUpString(2056494009), resourceCulture);
	}
	
	internal static string GetTitleText()
	{
		return GetResourceManager().GetString(global::StringDecoder.LookUpString(2056493905), resourceCulture);
	}
}
