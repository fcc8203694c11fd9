/*
 * Maps an enum match to Visible and a non-match to Collapsed; a "ShowWhenNot-" parameter inverts
 * this.
 */
using Microsoft.UI.Xaml;

namespace SharedUi.Helpers.Converters;

public class EnumToVisibilityConverter : WhenNotValueConverterBase
{
	public override string WhenNotPrefix => "ShowWhenNot-";
	
	public override object MatchValue => Visibility.Visible;
	
	public override object NotMatchValue => Visibility.Collapsed;
}
