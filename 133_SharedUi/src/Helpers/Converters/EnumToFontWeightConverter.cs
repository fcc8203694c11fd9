using Microsoft.UI.Text;

namespace SharedUi.Helpers.Converters;

public class EnumToFontWeightConverter : WhenNotValueConverterBase
{
	private bool? _canGetFontWeights;
	/// <summary>
	/// The result of the first probe is cached, so FontWeights is touched at most once per
	/// converter instance when it succeeds or fails.
	/// </summary>
	private bool CanGetFontWeights
	{
		get
		{
			if (_canGetFontWeights != null)
			{
				return _canGetFontWeights.Value;
			}

			try
			{
				// ReSharper disable once UnusedVariable
				var dummy = FontWeights.Bold;
				_canGetFontWeights = true;
			}
			catch (Exception )
			{
				_canGetFontWeights = false;
			}

			return _canGetFontWeights.Value;
		}
	}
	
	public override string WhenNotPrefix => "BoldWhenNot-";

    // FontWeights.Bold throws an Object Resolution error when called in a UI Unit Test
	public override object MatchValue => CanGetFontWeights ? FontWeights.Bold : "Bold";

	public override object NotMatchValue => CanGetFontWeights ? FontWeights.Normal : "Normal";
}
