using System.Xml;

namespace Lorvitor.DataManagement.DeviceSupport
{
	/// <summary>
	/// One EXG channel choice (label, signal type, unit, high-pass filter) of the EXGChannels setting, written from its
	/// caller, the /preferences task; a channel's XML node holds one child element per member, named as the member.
	/// </summary>
	public class EXGChannel
	{
		public EXGChannel(string label, string signalType, string unit, bool hpFilter)
		{
			Label = label;
			SignalType = signalType;
			Unit = unit;
			HPFilter = hpFilter;
		}

		public string Label { get; }
		public string SignalType { get; }
		public string Unit { get; }
		public bool HPFilter { get; set; }

		/// <summary>The channel of a node; null for no node or a node without a label.</summary>
		public static EXGChannel FromXml(XmlNode node)
		{
			string label = node?[nameof(Label)]?.InnerText;
			if (string.IsNullOrEmpty(label))
				return null;
			bool.TryParse(node[nameof(HPFilter)]?.InnerText, out bool hpFilter);
			return new EXGChannel(label, node[nameof(SignalType)]?.InnerText ?? string.Empty, node[nameof(Unit)]?.InnerText ?? string.Empty, hpFilter);
		}
	}
}
