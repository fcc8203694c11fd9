using System;

namespace Lorvitor.ComponentModel
{
	/// <summary>
	/// Names the resource key (in <see cref="ResourceType"/>) of an enum value's display text.
	/// Written from its callers (OnlineStatus, ValueCompare, StartRelation,...).
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class EnumDescriptionAttribute : Attribute
	{
		public EnumDescriptionAttribute(string resourceKey, Type resourceType)
		{
			ResourceKey = resourceKey;
			ResourceType = resourceType;
		}

		public string ResourceKey { get; }
		public Type ResourceType { get; }
	}

	/// <summary>
	/// Names the value of a [Flags] enum that stands for "no flag" (by value and by name).
	/// Written from its callers (Features, LoadOptions, SessionConstraints, RecordingExportCaps).
	/// </summary>
	[AttributeUsage(AttributeTargets.Enum)]
	public sealed class FlagsBaseEnumAttribute : Attribute
	{
		public FlagsBaseEnumAttribute(int baseValue, string baseName)
		{
			BaseValue = baseValue;
			BaseName = baseName;
		}

		public int BaseValue { get; }
		public string BaseName { get; }
	}

	/// <summary>
	/// The resource class the EnumDescription keys point into (its .resx did not come with the part);
	/// only named through typeof(NsrStrings).
	/// </summary>
	internal class NsrStrings
	{
	}
}
