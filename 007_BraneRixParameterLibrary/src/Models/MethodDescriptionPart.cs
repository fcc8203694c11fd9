/*
 * Holds one piece of a parsed method description: either plain text or a link that carries the id
 * and name from its tag together with the content to display. Instances come only from the static
 * factories, which fix the PartType.
 */
namespace BraneRix.ParameterLibrary.Models
{
	public class MethodDescriptionPart
	{
		/// <summary>
		/// Kind of a part; every kind except Text is a link built from a tag.
		/// </summary>
		public enum PartType
		{
			Text,
			Period,
			Marker,
			Signal,
			Seconds,
			PositiveValue,
			Value
		}

		public static MethodDescriptionPart Text(string content)
		{
			// Text parts have a null Id and Name, and their content is the literal text.
			return new MethodDescriptionPart(PartType.Text, null, null, content);
		}

		/// <summary>
		/// MT tags become Marker parts through this factory; as in the other link factories, a null
		/// text makes the name the displayed content.
		/// </summary>
		public static MethodDescriptionPart TypeLink(string id, string name, string text = null)
		{
			return new MethodDescriptionPart(PartType.Marker, id, name, text ?? name);
		}

		public static MethodDescriptionPart SignalLink(string id, string name, string text = null)
		{
			return new MethodDescriptionPart(PartType.Signal, id, name, text ?? name);
		}

		public static MethodDescriptionPart SecondsLink(string id, string name, string text = null)
		{
			return new MethodDescriptionPart(PartType.Seconds, id, name, text ?? name);
		}

		public static MethodDescriptionPart PeriodLink(string id, string name, string text = null)
		{
			return new MethodDescriptionPart(PartType.Period, id, name, text ?? name);
		}

		public static MethodDescriptionPart PositiveValueLink(string id, string name, string text = null)
		{
			return new MethodDescriptionPart(PartType.PositiveValue, id, name, text ?? name);
		}

		public static MethodDescriptionPart ValueLink(string id, string name, string text = null)
		{
			return new MethodDescriptionPart(PartType.Value, id, name, text ?? name);
		}

		private MethodDescriptionPart(PartType type, string id, string name, string content)
		{
			Content = content;
			Type = type;
			Id = id;
			Name = name;
		}

		/// <summary>
		/// Id is the tag's id segment, which is empty when the tag has none.
		/// </summary>
		public string Id { get; private set; }
		public string Name { get; private set; }
		public PartType Type { get; private set; }
		public string Content { get; private set; }
	}
}
