/*
 * Describes how one event type is drawn and handled. The constructor reads every value once from a
 * SettingsProperties, with a default for each missing entry. Most values go into readonly fields.
 * Label, short label, display type, shortcut key, accent flag and accent colour can still be
 * changed later through setters or internal methods. The border colour is not read from settings;
 * it is derived from the caption colour.
 */
using System;
using System.Drawing;
using Lorvitor.ComponentModel;
using Lorvitor.DataManagementFW.EventTypes;

internal sealed class EventTemplate : IEventTemplate
{
	private readonly TimeSpan defaultDuration;

	/// <summary>
	/// Defaults to 0 when settings hold no shortcut.
	/// </summary>
	private long shortcutKey;

	private string label;

	private string shortLabel;

	private readonly bool canMove;

	private readonly bool showBackground;

	private readonly bool showCaption;

	private readonly bool showDuration;

	private readonly bool showPeakToPeak;

	private readonly bool showLabel;

	private readonly bool showOnAllSignals;

	private readonly bool drawAsMark;

	private bool drawAccented;

	private readonly bool showInOverviewList;

	private readonly bool subMarker;

	private readonly bool visible;

	private EventDisplayType displayType;

	private readonly Color captionColor;

	private readonly Color borderColor;

	private readonly Color backgroundColor;

	private Color accentedColor;

	/// <summary>
	/// Parsed once from XML held in settings. The getter returns this same array instance, so
	/// callers can change its elements.
	/// </summary>
	private readonly IEventPropertyTemplate[] customProperties;

	public TimeSpan DefaultDuration
	{
		get
		{
			return defaultDuration;
		}
	}

	public long ShortcutKey
	{
		get
		{
			return shortcutKey;
		}
		set
		{
			shortcutKey = value;
		}
	}

	public string Label
	{
		get
		{
			return label;
		}
	}

	/// <summary>
	/// Internal, so only code in this assembly can rename the template after it is built.
	/// </summary>
	internal void SetLabel(string value)
	{
		label = value;
	}

	public string ShortLabel
	{
		get
		{
			return shortLabel;
		}
	}

	internal void SetShortLabel(string value)
	{
		shortLabel = value;
	}

	public bool CanMove
	{
		get
		{
			return canMove;
		}
	}

	public bool ShowBackground
	{
		get
		{
			return showBackground;
		}
	}

	public bool ShowCaption
	{
		get
		{
			return showCaption;
		}
	}

	public bool ShowDuration
	{
		get
		{
			return showDuration;
		}
	}

	public bool ShowPeakToPeak
	{
		get
		{
			return showPeakToPeak;
		}
	}

	public bool ShowLabel
	{
		get
		{
			return showLabel;
		}
	}

	public bool ShowOnAllSignals
	{
		get
		{
			return showOnAllSignals;
		}
	}

	public bool DrawAsMark
	{
		get
		{
			return drawAsMark;
		}
	}

	public bool DrawAccented
	{
		get
		{
			return drawAccented;
		}
		set
		{
			drawAccented = value;
		}
	}

	public bool ShowInOverviewList
	{
		get
		{
			return showInOverviewList;
		}
	}

	public bool SubMarker
	{
		get
		{
			return subMarker;
		}
	}

	public bool Visible
	{
		get
		{
			return visible;
		}
	}

	public EventDisplayType DisplayType
	{
		get
		{
			return displayType;
		}
	}

	/// <summary>
	/// Public, unlike SetLabel and SetShortLabel, so any caller can change the display type after
	/// construction.
	/// </summary>
	public void SetDisplayType(EventDisplayType value)
	{
		displayType = value;
	}

	public Color CaptionColor
	{
		get
		{
			return captionColor;
		}
	}

	public Color BorderColor
	{
		get
		{
			return borderColor;
		}
	}

	public Color BackgroundColor
	{
		get
		{
			return backgroundColor;
		}
	}

	public Color AccentedColor
	{
		get
		{
			return accentedColor;
		}
		set
		{
			accentedColor = value;
		}
	}

	public IEventPropertyTemplate[] CustomProperties
	{
		get
		{
			return customProperties;
		}
	}

	public EventTemplate(SettingsProperties settings)
	{
		// The stored text must exactly match the name of an EventDisplayType member, because this
		// Enum.Parse overload is case-sensitive. Any other text throws ArgumentException. A
		// missing entry falls back to the name of the enum's zero value.
		SetDisplayType((EventDisplayType)Enum.Parse(typeof(EventDisplayType), settings.GetStringValue(StringResources.GetString(546773961), default(EventDisplayType).ToString())));
		SetShortLabel(settings.GetStringValueOrDefault(StringResources.GetString(546773738), string.Empty));
		// Duration is stored as ticks. When absent it defaults to 10 seconds, which is 100,000,000
		// ticks.
		defaultDuration = TimeSpan.FromTicks(settings.GetLongValue(StringResources.GetString(546774003), TimeSpan.FromSeconds(10.0).Ticks));
		canMove = settings.GetBoolValue(StringResources.GetString(546773776), true);
		showBackground = settings.GetBoolValue(StringResources.GetString(546773917), false);
		showCaption = settings.GetBoolValue(StringResources.GetString(546773616), true);
		showDuration = settings.GetBoolValue(StringResources.GetString(546773570), false);
		showPeakToPeak = settings.GetBoolValue(StringResources.GetString(546773527), false);
		showLabel = settings.GetBoolValue(StringResources.GetString(546773550), true);
		showOnAllSignals = settings.GetBoolValue(StringResources.GetString(546773566), false);
		drawAsMark = settings.GetBoolValue(StringResources.GetString(546773932), false);
		// Goes through the public setter rather than the field. The result is the same, since the
		// setter only assigns.
		DrawAccented = settings.GetBoolValue(StringResources.GetString(546773979), false);
		showInOverviewList = settings.GetBoolValue(StringResources.GetString(546773591), true);
		subMarker = settings.GetBoolValue(StringResources.GetString(546773757), false);
		visible = settings.GetBoolValue(StringResources.GetString(546773709), true);
		// Colours are stored as HTML colour strings. The defaults are produced with
		// ColorTranslator.ToHtml so they round-trip through FromHtml: transparent background, red
		// accent and black caption.
		backgroundColor = ColorTranslator.FromHtml(settings.GetStringValue(StringResources.GetString(546773818), ColorTranslator.ToHtml(Color.Transparent)));
		AccentedColor = ColorTranslator.FromHtml(settings.GetStringValue(StringResources.GetString(546773798), ColorTranslator.ToHtml(Color.Red)));
		captionColor = ColorTranslator.FromHtml(settings.GetStringValue(StringResources.GetString(546773790), ColorTranslator.ToHtml(Color.Black)));
		// Must stay after the caption colour is read, because it reads CaptionColor and applies
		// ModifySaturation with a factor of 0.5.
		borderColor = ColorHelper.ModifySaturation(CaptionColor, 0.5);
		// An empty string is passed to the parser when the entry is missing.
		customProperties = EventPropertyTemplate.FromXml(settings.GetStringValue(StringResources.GetString(546773237), string.Empty));
		// Uses the same resource id under which EventClassCollection.CreateSettings stores the
		// marker type's name.
		SetLabel(settings.GetStringValueOrDefault(StringResources.GetString(546773951), string.Empty));
		// Defaults to 0 when absent.
		ShortcutKey = settings.GetLongValue(StringResources.GetString(546773899), 0L);
	}
}
