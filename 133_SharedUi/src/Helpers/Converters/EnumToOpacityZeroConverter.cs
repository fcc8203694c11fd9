namespace SharedUi.Helpers.Converters;

/// <summary>
/// Convert Enum values to opacity values
/// </summary>
public class EnumToOpacityZeroConverter : EnumToVisibilityConverter
{
	public override object MatchValue { get; } = 1.0;
	
	public override object NotMatchValue { get; } = 0.0;
}
