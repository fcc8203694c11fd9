/*
 * Renders one value from the event's context (application, system, user or thread name, thread
 * priority, or a named property) as a sized, optionally case-converted string. The constructor
 * clamps the widths. Format picks the value by property type, then pads or truncates it, and
 * finally applies the case rule. The StringBuilder overload just appends that result.
 */
using BraneRix.Logging;
using System;
using System.Text;

namespace BraneRix.Logging.Common.Pattern
{
	internal sealed class ContextPropertyToken : Token
	{
		private const char SPACE = ' ';
		private Alignment _alignment;
		private Case _case;
		private int _minimumWidth;
		private int _maximumWidth;
		private ContextPropertyType _propertyType;
		private string _propertyName;

		private ContextPropertyToken()
		{
		}

		public ContextPropertyToken(ContextPropertyType propertyType, string propertyName, string text, int minimumWidth, int maximumWidth, Alignment alignment, Case caseObject)
		{
			_type = TokenType.ContextProperty;
			_propertyType = propertyType;
			_propertyName = propertyName;
			_text = text;
			// Negative minimums become 0, and the maximum is raised to the minimum, so a minimum
			// of 5 with a maximum of 3 stores 5 and 5.
			_minimumWidth = Math.Max(minimumWidth, 0);
			_maximumWidth = Math.Max(_minimumWidth, maximumWidth);
			_alignment = alignment;
			_case = caseObject;
		}

		public ContextPropertyType PropertyType
		{
			get
			{
				return _propertyType;
			}
		}

		public string PropertyName
		{
			get
			{
				return _propertyName;
			}
		}

		public Alignment Alignment
		{
			get
			{
				return _alignment;
			}
		}

		public Case Case
		{
			get
			{
				return _case;
			}
		}

		public int MinimumWidth
		{
			get
			{
				return _minimumWidth;
			}
		}

		public int MaximumWidth
		{
			get
			{
				return _maximumWidth;
			}
		}

		public override string Format(Event _event)
		{
			Context context = _event.Context;
			string contextProperty = null;

			// With no context, or with a named property that is missing, the value stays null and
			// the token prints as blanks of the minimum width.
			if (context != null)
			{
				switch (_propertyType)
				{
					case ContextPropertyType.ApplicationName:
						contextProperty = context.ApplicationName;
						break;

					case ContextPropertyType.SystemName:
						contextProperty = context.SystemName;
						break;

					case ContextPropertyType.UserName:
						contextProperty = context.UserName;
						break;

					case ContextPropertyType.ThreadName:
						contextProperty = context.ThreadName;
						break;

					case ContextPropertyType.ThreadPriority:
						contextProperty = context.ThreadPriority.ToString();
						break;

					case ContextPropertyType.Property:
						object property = context.GetProperty(_propertyName);
						if (property != null)
						{
							contextProperty = property.ToString();
						}
						break;
				}
			}

			if (contextProperty == null)
			{
				if (_minimumWidth == 0)
				{
					contextProperty = string.Empty;
				}
				else
				{
					contextProperty = string.Empty.PadLeft(_minimumWidth, SPACE);
				}
			}
			else
			{
				if (contextProperty.Length < _minimumWidth)
				{
					switch (_alignment)
					{
						case Alignment.Center:
							// Worked example: width 10 and "abc" give (10-3)/2 = 3 leading spaces,
							// then PadRight fills to 10, so the odd extra space goes on the right.
							int spaceLength = (_minimumWidth - contextProperty.Length) / 2;
							if (spaceLength > 0)
							{
								contextProperty = contextProperty.PadLeft(contextProperty.Length + spaceLength, SPACE);
							}
							contextProperty = contextProperty.PadRight(_minimumWidth, SPACE);
							break;

						case Alignment.Left:
							contextProperty = contextProperty.PadRight(_minimumWidth, SPACE);
							break;

						case Alignment.Right:
							contextProperty = contextProperty.PadLeft(_minimumWidth, SPACE);
							break;

						case Alignment.Default:
							contextProperty = contextProperty.PadRight(_minimumWidth, SPACE);
							break;
					}
				}
				else if (contextProperty.Length > _maximumWidth)
				{
					// Truncation keeps the leading characters with no marker, so a maximum of 0
					// cuts any non-empty value to an empty string.
					contextProperty = contextProperty.Substring(0, _maximumWidth);
				}
			}

			// Case runs last, after padding or truncation, using the current-culture rules of
			// ToLower and ToUpper.
			switch (_case)
			{
				case Case.Lower:
					contextProperty = contextProperty.ToLower();
					break;

				case Case.Upper:
					contextProperty = contextProperty.ToUpper();
					break;
				case Case.Default:
					break;
			}
			return contextProperty;
		}
		
		public override void Format(Event e, StringBuilder sb)
		{
			sb.Append(this.Format(e));
		}
	}
}
