/*
 * Holds one mapping entry that pairs a source type with a destination type, a label, a location, a
 * unit and a mapping kind. The constructors fill different subsets of these, and the destination
 * string can be read back as a parsed MarkerType.
 */
namespace Lorvitor.ComponentModel
{
	public class MappingItem
	{
		public MappingItem()
		{
			// Only the parameterless constructor sets Signal; the other constructors take the kind
			// as an argument.
			MappingType = MappingType.Signal;
		}

		public MappingItem(string sourceType, string newLabel, string newType, string location, MappingType mappingType)
		{
			SourceType = sourceType;
			Label = newLabel;
			DestinationType = newType;
			Location = location;
			MappingType = mappingType;
		}
		
		public MappingItem(string sourceType, string newLabel, string newType, string location, MappingType mappingType, string unit)
		{
			SourceType = sourceType;
			Label = newLabel;
			DestinationType = newType;
			Location = location;
			MappingType = mappingType;
			Unit = unit;
		}

		public MappingItem(int id, string sourceType, string newLabel, string newType, string location, MappingType mappingType, string unit)
		{
			Id = id;
			SourceType = sourceType;
			Label = newLabel;
			DestinationType = newType;
			Location = location;
			MappingType = mappingType;
			Unit = unit;
		}

		public int Id { get; set; }

		public string Category { get; set; }

		public MappingType MappingType { get; set; }

		public string SourceType { get; set; }

		public string DestinationType { get; set; }
		
		public string Label { get; set; }

		public string Location { get; set; }

		public string Unit { get; set; }

		public bool IsDefault { get; set; }

		/// <summary>
		/// Compares every property except Id, so two items with different ids but equal content
		/// count as equal; a null other throws.
		/// </summary>
		public bool Equals(MappingItem other)
		{
			return Category == other.Category && 
				MappingType == other.MappingType && 
				SourceType == other.SourceType && 
				DestinationType == other.DestinationType && 
				Label == other.Label && 
				Location == other.Location && 
				Unit == other.Unit && 
				IsDefault == other.IsDefault;
		}

		public override string ToString() => string.Format("{0}->{1}", SourceType, DestinationType);

		/// <summary>
		/// Parsed from DestinationType on every read, so each access yields a new MarkerType.
		/// </summary>
		public MarkerType MarkerType => MarkerType.Parse(DestinationType);
	}
}
