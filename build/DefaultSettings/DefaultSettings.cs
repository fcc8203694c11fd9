// A build step (see DefaultSettings.csproj): writes the installation's default settings database, in its plainest working
// form, to the file given: a new database made by the program's own data classes holding the program's version, as the
// program writes it into a new user database (Application.WriteVersionToUserDatabase), and the event catalogue, saved by
// the program's EventManager as it saves the options' event types and groups, and the signal groups the program names.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using BraneRix.Data.Sqlite;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.DataManagementFW.EventTypes;

static class DefaultSettings
{
    // one colour a family, in turn
    static readonly Color[] Colors = { Color.RoyalBlue, Color.SeaGreen, Color.DarkOrange, Color.Crimson, Color.MediumPurple,
        Color.Teal, Color.Goldenrod, Color.SaddleBrown, Color.DeepPink, Color.SlateGray };

    static void Main(string[] args)
    {
        var file = Path.GetFullPath(args[0]);
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        File.Delete(file);
        using (var data = DefaultData.Create(file))
        {
            data.WriteVersion(new Version(System.Windows.Forms.Application.ProductVersion));
            WriteEventCatalogue(data);
            WriteSignalGroups(data);
        }
        Console.WriteLine("Default settings database: " + file);
    }

    // A family is a class of FullTypes, its marker types one name ("Sleep" of "Sleep-REM"): an event class of that name
    // (scoring for the sleep stages and the positions, which the hypnogram and position views draw), an event type a
    // marker type in the family's colour, and an event group of the family's name holding its types; the sleep group holds
    // the stages FullTypes orders for display (Sleep.SleepGroup).
    static void WriteEventCatalogue(IData data)
    {
        var types = new List<IEventType>();
        var groups = new List<IEventGroup>();
        foreach (var family in typeof(FullTypes).GetNestedTypes())
        {
            var fields = family.GetFields().Where(f => f.FieldType == typeof(MarkerType)).ToArray();
            var @class = new CatalogueClass { Name = ((MarkerType)fields[0].GetValue(null)).Name.ToString(), Label = family.Name,
                IsScoring = family == typeof(FullTypes.Sleep) || family == typeof(FullTypes.Position) };
            var color = Colors[groups.Count % Colors.Length];
            var own = fields.Select(f => new CatalogueType { Type = (MarkerType)f.GetValue(null), Class = @class, BackgroundColor = color, CaptionColor = color,
                Label = f.Name == "Default" ? family.Name : family.Name + " " + f.Name }).ToArray();
            types.AddRange(own);
            var members = family == typeof(FullTypes.Sleep) ? own.Where(t => FullTypes.Sleep.SleepGroup.Contains(t.Type)).ToArray() : own;
            groups.Add(new CatalogueGroup { Name = family.Name, Types = members });
        }
        EventManager.SaveEventTypes(types, data);
        EventManager.SaveEventGroups(groups, data);
    }

    // the signal groups the program finds by name: the legs' (the start page's leg movement view)
    static void WriteSignalGroups(IData data)
    {
        var groups = new BraneRix.DataEngine.SignalTyping.SignalGroups();
        groups.Add("LimbMovement", "LimbMovement", new[] { SignalTypes.LimbMovement, SignalTypes.LimbMovementLeft, SignalTypes.LimbMovementRight });
        groups.Add("LimbMovementLeft", "LimbMovementLeft", new[] { SignalTypes.LimbMovementLeft });
        groups.Add("LimbMovementRight", "LimbMovementRight", new[] { SignalTypes.LimbMovementRight });
        BraneRix.DataEngine.SignalTyping.SignalTypeDataManager.SaveToExportDb(data, groups);
    }

    class CatalogueClass : IEventClass
    {
        public string Name { get; set; }
        public string Label { get; set; }
        public bool IsScoring { get; set; }
        public bool IsPeriod { get; set; }
    }

    // an event type and its display settings: the colours given, the rest as EventManager reads a type that has no value
    class CatalogueType : IEventType, IEventTemplate
    {
        public MarkerType Type { get; set; }
        public string Name { get { return Type.ToString(); } }
        public IEventTemplate Properties { get { return this; } }
        public string LocationGroup { get; } = string.Empty;
        public string[] SingleClickLocationGroups { get; set; } = new string[0];
        public IEventClass Class { get; set; }
        public bool IsScoring { get { return Class.IsScoring; } }
        public bool IsPeriod { get; }
        public bool IsPeriodEvent { get; }
        public bool NeverDrawDisabled { get; }
        public TimeSpan DefaultDuration { get; } = TimeSpan.FromSeconds(10.0);
        public long ShortcutKey { get; set; }
        public string Label { get; set; }
        public string ShortLabel { get; } = string.Empty;
        public bool CanMove { get; } = true;
        public bool ShowBackground { get; }
        public bool ShowCaption { get; } = true;
        public bool ShowDuration { get; }
        public bool ShowPeakToPeak { get; }
        public bool ShowLabel { get; } = true;
        public bool ShowOnAllSignals { get; }
        public bool ShowInOverviewList { get; } = true;
        public bool DrawAsMark { get; }
        public bool DrawAccented { get; set; }
        public bool SubMarker { get; }
        public bool Visible { get; } = true;
        public EventDisplayType DisplayType { get; }
        public Color CaptionColor { get; set; }
        public Color BackgroundColor { get; set; }
        public Color BorderColor { get; }
        public Color AccentedColor { get; set; } = Color.Red;
        public IEventPropertyTemplate[] CustomProperties { get; } = new IEventPropertyTemplate[0];

        public override string ToString()
        {
            return Name;
        }
    }

    class CatalogueGroup : IEventGroup
    {
        public string Name { get; set; }
        public string Label { get { return Name; } }
        public string Description { get; } = string.Empty;
        public IEventType[] Types { get; set; }
        public bool HasScoringEvents { get { return Types.Any(t => t.IsScoring); } }

        public bool Contains(MarkerType markerType)
        {
            return Types.Any(t => t.Type.IsTheSameTypeAs(markerType));
        }
    }
}
