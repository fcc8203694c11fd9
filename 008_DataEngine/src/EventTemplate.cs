/*
 * Loads the display settings of one kind of event from a SettingsProperties bag and exposes them
 * through read-only properties. Every key that is missing falls back to a fixed default. All state
 * is filled in the constructor. Afterwards only ShortcutKey, DisplayType, Label and ShortLabel can
 * change, through the one set accessor and the public or internal Set methods. The border color
 * has no key of its own and is derived from the caption color.
 */
using System;

using System.Drawing;

using BraneRix.ComponentModel;
using BraneRix.DataEngine.EventTypes;

internal sealed class EventTemplate : IEventTemplate
{
    /// <summary>
    /// Length an event gets when none is given; settings store it as ticks.
    /// </summary>
    TimeSpan defaultDuration;
    long shortcutKey;
    string label;
    string shortLabel;
    bool canMove;
    bool showBackground;
    bool showCaption;
    bool showDuration;
    bool showPeakToPeak;
    bool showAverage;
    bool showMedian;
    bool showMinimum;
    bool showMaximum;
    bool showLabel;
    bool showOnAllSignals;
    bool showIcon;
    /// <summary>
    /// Set to -1 when the settings carry no icon index.
    /// </summary>
    int iconIndex;
    bool drawAsMark;
    bool drawAccented;
    bool showInOverviewList;
    bool subMarker;
    bool visible;
    EventDisplayType displayType;
    /// <summary>
    /// Caption, background and accent colors are stored in settings as HTML color strings.
    /// </summary>
    Color captionColor;
    Color borderColor;
    Color backgroundColor;
    Color accentedColor;
    /// <summary>
    /// Property definitions parsed from one XML string setting; the getter hands out this same
    /// array.
    /// </summary>
    IEventPropertyTemplate[] customProperties;

    /// <summary>
    /// Reads every setting in one pass, and each call supplies the value used when the key is
    /// absent. A bag with no keys gives a movable, visible template with caption and label shown,
    /// listed in the overview list, black caption on a transparent background, a red accent and a
    /// 10 second duration.
    /// </summary>
    public EventTemplate(SettingsProperties props)
    {
        // Enum.Parse is case-sensitive here and throws ArgumentException when the stored text is
        // neither a member name nor a number, so a bad DisplayType entry stops construction; a
        // missing key parses the name None.
        SetDisplayType((EventDisplayType)Enum.Parse(typeof(EventDisplayType), props.GetStringValue(EventTemplatePropertyKey.DisplayType, EventDisplayType.None.ToString())));
        SetShortLabel(props.GetStringValueOrDefault(EventTemplatePropertyKey.ShortLabel, String.Empty));
        // Example: a stored 50,000,000 ticks gives 5 seconds; a missing key gives 10 seconds,
        // which is 100,000,000 ticks.
        defaultDuration = TimeSpan.FromTicks(props.GetLongValue(EventTemplatePropertyKey.DefaultDuration, TimeSpan.FromSeconds(10).Ticks));
        canMove = props.GetBoolValue(EventTemplatePropertyKey.CanMove, true);
        showBackground = props.GetBoolValue(EventTemplatePropertyKey.ShowBackground, false);
        showCaption = props.GetBoolValue(EventTemplatePropertyKey.ShowCaption, true);
        showDuration = props.GetBoolValue(EventTemplatePropertyKey.ShowDuration, false);
        showPeakToPeak = props.GetBoolValue(EventTemplatePropertyKey.ShowPeakToPeak, false);
        showAverage = props.GetBoolValue(EventTemplatePropertyKey.ShowAverage, false);
        showMedian = props.GetBoolValue(EventTemplatePropertyKey.ShowMedian, false);
        showMinimum = props.GetBoolValue(EventTemplatePropertyKey.ShowMinimum, false);
        showMaximum = props.GetBoolValue(EventTemplatePropertyKey.ShowMaximum, false);
        showLabel = props.GetBoolValue(EventTemplatePropertyKey.ShowLabel, true);
        showOnAllSignals = props.GetBoolValue(EventTemplatePropertyKey.ShowOnAllSignals, false);
        showIcon = props.GetBoolValue(EventTemplatePropertyKey.ShowIcon, false);
        iconIndex = props.GetIntValue(EventTemplatePropertyKey.IconIndex, -1);
        drawAsMark = props.GetBoolValue(EventTemplatePropertyKey.DrawAsMark, false);
        drawAccented = props.GetBoolValue(EventTemplatePropertyKey.DrawAccented, false);
        showInOverviewList = props.GetBoolValue(EventTemplatePropertyKey.ShowInOverviewList, true);
        subMarker = props.GetBoolValue(EventTemplatePropertyKey.SubMarker, false);
        visible = props.GetBoolValue(EventTemplatePropertyKey.Visible, true);
        // Defaults are turned into HTML form first, so present and missing keys both pass through
        // ColorTranslator.FromHtml the same way.
        SetBackgroundColor(ColorTranslator.FromHtml(props.GetStringValue(EventTemplatePropertyKey.BackgroundColor, ColorTranslator.ToHtml(Color.Transparent))));
        SetAccentedColor(ColorTranslator.FromHtml(props.GetStringValue(EventTemplatePropertyKey.AccentedColor, ColorTranslator.ToHtml(Color.Red))));
        SetCaptionColor(ColorTranslator.FromHtml(props.GetStringValue(EventTemplatePropertyKey.CaptionColor, ColorTranslator.ToHtml(Color.Black))));
        // Must come after SetCaptionColor because it reads CaptionColor; moved earlier, it would
        // scale default(Color) instead of the loaded caption color.
        SetBorderColor(ColorMath.ScaleSaturation(CaptionColor, 0.5));
        SetCustomProperties(EventPropertyTemplate.FromXml(props.GetStringValue(EventTemplatePropertyKey.CustomProperties, String.Empty)));
        SetLabel(props.GetStringValueOrDefault(EventTemplatePropertyKey.Label, String.Empty));
        // Assigned through the set accessor, the only property that has one, so the value can also
        // be replaced after loading.
        this.ShortcutKey = props.GetLongValue(EventTemplatePropertyKey.ShortcutKey, 0);
    }

    #region IEventTemplate Members

    public TimeSpan DefaultDuration
    {
        get { return defaultDuration; }
    }
    private void SetDefaultDuration(TimeSpan value)
    {
        defaultDuration = value;
    }

    /// <summary>
    /// Defaults to 0 when the setting is missing.
    /// </summary>
    public long ShortcutKey
    {
        get { return shortcutKey; }
        set { shortcutKey = value; }
    }

    public string Label
    {
        get { return label; }
    }
    /// <summary>
    /// Internal, so other code in the assembly can rename the template after loading; SetShortLabel
    /// works the same way.
    /// </summary>
    internal void SetLabel(string value)
    {
        label = value;
    }

    public string ShortLabel
    {
        get { return shortLabel; }
    }
    internal void SetShortLabel(string value)
    {
        shortLabel = value;
    }

    public bool CanMove
    {
        get { return canMove; }
    }
    private void SetCanMove(bool value)
    {
        canMove = value;
    }

    public bool ShowBackground
    {
        get { return showBackground; }
    }
    private void SetShowBackground(bool value)
    {
        showBackground = value;
    }

    public bool ShowCaption
    {
        get { return showCaption; }
    }
    private void SetShowCaption(bool value)
    {
        showCaption = value;
    }

    public bool ShowDuration
    {
        get { return showDuration; }
    }
    private void SetShowDuration(bool value)
    {
        showDuration = value;
    }

    public bool ShowPeakToPeak
    {
        get { return showPeakToPeak; }
    }
    private void SetShowPeakToPeak(bool value)
    {
        showPeakToPeak = value;
    }

    public bool ShowAverage
    {
        get { return showAverage; }
    }
    private void SetShowAverage(bool value)
    {
        showAverage = value;
    }

    public bool ShowMedian
    {
        get { return showMedian; }
    }
    private void SetShowMedian(bool value)
    {
        showMedian = value;
    }

    public bool ShowMinimum
    {
        get { return showMinimum; }
    }
    private void SetShowMinimum(bool value)
    {
        showMinimum = value;
    }

    public bool ShowMaximum
    {
        get { return showMaximum; }
    }
    private void SetShowMaximum(bool value)
    {
        showMaximum = value;
    }

    public bool ShowLabel
    {
        get { return showLabel; }
    }
    private void SetShowLabel(bool value)
    {
        showLabel = value;
    }

    public bool ShowOnAllSignals
    {
        get { return showOnAllSignals; }
    }
    private void SetShowOnAllSignals(bool value)
    {
        showOnAllSignals = value;
    }

    public bool ShowIcon
    {
        get { return showIcon; }
    }
    private void SetShowIcon(bool value)
    {
        showIcon = value;
    }

    public int IconIndex
    {
        get { return iconIndex; }
    }
    private void SetIconIndex(int value)
    {
        iconIndex = value;
    }

    public bool DrawAsMark
    {
        get { return drawAsMark; }
    }
    private void SetDrawAsMark(bool value)
    {
        drawAsMark = value;
    }

    public bool DrawAccented
    {
        get { return drawAccented; }
    }
    private void SetDrawAccented(bool value)
    {
        drawAccented = value;
    }

    public bool ShowInOverviewList
    {
        get { return showInOverviewList; }
    }
    private void SetShowInOverviewList(bool value)
    {
        showInOverviewList = value;
    }

    public bool SubMarker
    {
        get { return subMarker; }
    }
    private void SetSubMarker(bool value)
    {
        subMarker = value;
    }

    public bool Visible
    {
        get { return visible; }
    }
    private void SetVisible(bool value)
    {
        visible = value;
    }

    public EventDisplayType DisplayType
    {
        get { return displayType; }
    }
    /// <summary>
    /// Public, so the display type can be changed after construction even though the property has
    /// only a getter.
    /// </summary>
    public void SetDisplayType(EventDisplayType value)
    {
        displayType = value;
    }

    public Color CaptionColor
    {
        get { return captionColor; }
    }
    private void SetCaptionColor(Color value)
    {
        captionColor = value;
    }

    /// <summary>
    /// Never read from settings; it is set only in the constructor, from the caption color.
    /// </summary>
    public Color BorderColor
    {
        get { return borderColor; }
    }
    private void SetBorderColor(Color value)
    {
        borderColor = value;
    }

    public Color BackgroundColor
    {
        get { return backgroundColor; }
    }
    private void SetBackgroundColor(Color value)
    {
        backgroundColor = value;
    }

    public Color AccentedColor 
    {
        get { return accentedColor; }
    }
    private void SetAccentedColor(Color value)
    {
        accentedColor = value;
    }

    /// <summary>
    /// Returns the stored array itself, so changes a caller makes to its elements show up in this
    /// template.
    /// </summary>
    public IEventPropertyTemplate[] CustomProperties
    {
        get { return customProperties; }
    }
    private void SetCustomProperties(IEventPropertyTemplate[] value)
    {
        customProperties = value;
    }
    #endregion
}
