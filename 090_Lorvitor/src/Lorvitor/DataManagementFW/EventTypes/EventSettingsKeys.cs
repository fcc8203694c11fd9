// Settings names and keys of the event catalogue (event classes, groups and types), only the members
// this part calls. Where this part names a setting in plain text (EventTypes, EventUtilities: the
// "eventTypes" category and the type's "Name") that text is used; the other texts are hidden strings:
// each key is the placeholder of the hidden string that reads the same setting, this part's own
// (StringResources: EventTemplate, EventClassCollection) where it has one, else the older twin's
// (StringTable: EventClassSettings, EventGroup, EventTypeDefinition, LegacyMarkerMigrator).
// Both accessors decode nothing.
namespace Lorvitor.DataManagementFW.EventTypes
{
	internal static class SettingsNames
	{
		internal static readonly string EventClass = StringResources.GetString(546773636);
		internal static readonly string EventGroup = StringTable.GetString(-1347867103);
		internal const string EventType = "eventTypes";
	}

	internal static class EventClassSettings
	{
		internal static readonly string Name = StringResources.GetString(546773861);
		internal static readonly string Label = StringResources.GetString(546773951);
		internal static readonly string IsScoring = StringTable.GetString(-1347867014);
		internal static readonly string IsPeriod = StringTable.GetString(-1347867030);
	}

	internal static class EventGroupSettings
	{
		internal static readonly string Name = StringResources.GetString(546773861);
		internal static readonly string Label = StringResources.GetString(546773951);
		internal static readonly string Description = StringTable.GetString(-1347873789);
		internal static readonly string EventTypes = StringTable.GetString(-1347867083);
	}

	internal static class EventTypeSettings
	{
		internal const string Name = "Name";
		internal static readonly string Label = StringResources.GetString(546773951);
		internal static readonly string ShortLabel = StringResources.GetString(546773738);
		internal static readonly string LocationGroup = StringTable.GetString(-1347868649);
		internal static readonly string SingleClickLocationGroups = StringTable.GetString(-1347868660);
		internal static readonly string DefaultDuration = StringResources.GetString(546774003);
		internal static readonly string ShortcutKey = StringResources.GetString(546773899);
		internal static readonly string CanMove = StringResources.GetString(546773776);
		internal static readonly string ShowBackground = StringResources.GetString(546773917);
		internal static readonly string ShowCaption = StringResources.GetString(546773616);
		internal static readonly string ShowDuration = StringResources.GetString(546773570);
		internal static readonly string ShowPeakToPeak = StringResources.GetString(546773527);
		internal static readonly string ShowInAllSignals = StringResources.GetString(546773566);
		internal static readonly string AlwaysDrawInstance = StringResources.GetString(546773932);
		internal static readonly string DrawAccented = StringResources.GetString(546773979);
		internal static readonly string ShowInOverviewList = StringResources.GetString(546773591);
		internal static readonly string SubMarker = StringResources.GetString(546773757);
		internal static readonly string Visible = StringResources.GetString(546773709);
		// EventManager.SaveEventTypes stores the display type under this key; EventTemplate reads it back.
		internal static readonly string DrawState = StringResources.GetString(546773961);
		internal static readonly string CaptionColor = StringResources.GetString(546773790);
		internal static readonly string BackgroundColor = StringResources.GetString(546773818);
		internal static readonly string AccentedColor = StringResources.GetString(546773798);
		internal static readonly string CustomProperties = StringResources.GetString(546773237);
	}

	/// <summary>Values of the draw state; a type that is never drawn gets no location group.</summary>
	internal static class DrawStates
	{
		internal static readonly string Draw = StringTable.GetString(-1347868461);
		internal static readonly string NeverDraw = StringTable.GetString(-1347868450);
	}

	/// <summary>Class names with a reserved meaning.</summary>
	internal static class ReservedStringDictionary
	{
		internal static readonly string PeriodStartKey = StringTable.GetString(-1347868630);
		internal static readonly string ColorHighlightKey = StringTable.GetString(-1347876762);
	}

	internal static class Delimeters
	{
		// Event group type lists are joined with ';' (see EventManager.SaveEventGroups, MarkerGroup's schema).
		internal const char SemiColon = ';';
	}
}
