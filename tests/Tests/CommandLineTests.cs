/*
 * Checks the command-line parser, the help printers, a device configuration read from XML and the
 * license command's parameter parsing. Internal types are reached by name through reflection and
 * Activator. The Get and Find helpers read parser members without compile-time access to their
 * types. Console output is captured to compare help text column by column.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using BraneRix.ComponentModel;
using Xunit;

namespace Tests
{
    // CommandLineParser and MainRunner are internal to Core: reached through reflection.
    public class CommandLineTests
    {
        /// <summary>
        /// Holds the assembly that contains the internal types, found through a public type it
        /// defines.
        /// </summary>
        private static readonly Assembly Core = typeof(BraneRix.ComponentModel.ICommandLineHandler).Assembly;
        /// <summary>
        /// Covers public and non-public instance members, used for the constructor and for member
        /// lookups.
        /// </summary>
        private const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        /// <summary>
        /// Creates a parser with the main command through a constructor that may be non-public,
        /// runs Parse on the arguments, and returns the parser for Get and Find.
        /// </summary>
        private static object Parse(string mainCommand, params string[] args)
        {
            var type = Core.GetType("BraneRix.Viewer.CommandLineParser", true);
            var parser = Activator.CreateInstance(type, All, null, new object[] { mainCommand }, null);
            // The string[] is wrapped in an object[], so Invoke passes it as one argument instead
            // of spreading it.
            type.GetMethod("Parse").Invoke(parser, new object[] { args });
            return parser;
        }

        /// <summary>
        /// Tries a property first. A field is looked up when no such property exists or when the
        /// property's value is null, and null comes back if neither gives a value.
        /// </summary>
        private static object Get(object o, string name) =>
            o.GetType().GetProperty(name, All)?.GetValue(o) ?? o.GetType().GetField(name, All)?.GetValue(o);

        private static object Find(object parser, string sw) =>
            parser.GetType().GetMethod("FindSwitch", All).Invoke(parser, new object[] { sw });

        [Fact]
        public void Parser_TakesMainCommandAndSwitchesWithTheirValues_CaseInsensitive()
        {
            // "/LORVITOR" matches the main command "lorvitor" regardless of case, and each value
            // belongs to the switch before it.
            var parser = Parse("lorvitor", "/LORVITOR", "/exportsignals", @"C:\rec", "/Out", "a", "b");

            // The main entry's switch is kept as "lorvitor", without the slash.
            Assert.Equal("lorvitor", Get(Get(parser, "MainEntry"), "Switch"));
            var entries = (Array)Get(parser, "Entries");
            // Switches are kept lowercased, so "/Out" is stored as "/out".
            Assert.Equal(new[] { "/exportsignals", "/out" }, entries.Cast<object>().Select(e => (string)Get(e, "Switch")));
            // FindSwitch matches regardless of case: "/EXPORTSIGNALS" finds "/exportsignals".
            Assert.Equal(new[] { @"C:\rec" }, (System.Collections.Generic.List<string>)Get(Find(parser, "/EXPORTSIGNALS"), "Data"));
            Assert.Equal(new[] { "a", "b" }, (System.Collections.Generic.List<string>)Get(Find(parser, "/out"), "Data"));
            // A switch that was never given yields null.
            Assert.Null(Find(parser, "/details"));
        }

        [Fact]
        public void Parser_SkipsAnOtherFirstArgument_AndValuesBeforeAnySwitch()
        {
            // "open" is not the main command, so there is no main entry. "loose" comes before any
            // switch and is dropped, and "/a" appears twice.
            var parser = Parse("lorvitor", "open", "loose", "/a", "1", "/a", "2");

            Assert.Null(Get(parser, "MainEntry"));
            var first = Find(parser, "/a");
            // a repeated switch: FindSwitch gives the first one
            Assert.Equal(new[] { "1" }, (System.Collections.Generic.List<string>)Get(first, "Data"));
            // Both "/a" entries are kept.
            Assert.Equal(2, ((Array)Get(parser, "Entries")).Length);
        }

        // MainRunner.Run's handler scan (Assembly.GetTypes over Core) fails under Mono (no PresentationFramework for
        // EventData), so its help is checked through the methods that print it.
        private static string Help(string method, object description)
        {
            // Points Console.Out at a StringWriter, calls a private static method of MainRunner,
            // and returns what it printed. The finally block restores the old writer even if the
            // call throws.
            var type = Core.GetType("BraneRix.Viewer.MainRunner", true);
            var old = Console.Out;
            var sw = new StringWriter();
            Console.SetOut(sw);
            try
            {
                // The parameter type is given so that only a method taking one argument of the
                // description's type is chosen.
                type.GetMethod(method, BindingFlags.NonPublic | BindingFlags.Static, null, new[] { description.GetType() }, null)
                    .Invoke(null, new[] { description });
            }
            finally { Console.SetOut(old); }
            return sw.ToString();
        }

        [Fact]
        public void MainRunner_ListsAHandlersSwitchWithItsSummaryAtColumn21()
        {
            var nl = Environment.NewLine;
            // " /lorvitor" is 10 characters, and 11 spaces bring the summary to index 21.
            Assert.Equal(" /lorvitor" + new string(' ', 11) + "Runs the Lorvitor tasks" + nl,
                Help("WriteCommandHelp", new CommandDescription("/lorvitor", "Runs the Lorvitor tasks", "", "", "")));
            // an argument of 20 characters or more keeps one space before its summary
            Assert.Equal(" /averyveryverylongswitch x" + nl,
                Help("WriteCommandHelp", new CommandDescription("/averyveryverylongswitch", "x", "", "", "")));
        }

        [Fact]
        public void MainRunner_HandlerHelp_ListsItsOptionsAtColumn15AndTheExample()
        {
            // Arguments in order: switch, summary, description, example, argument text, then two
            // options. The first option also has a second line of text.
            var description = new CommandDescription("/lorvitor", "s", "Runs tasks on a recording.", "/lorvitor /details C:\\rec", "<task> <path>",
                new CommandOption("/details", "writes details.json", "beside the recording"),
                new CommandOption("/exportsignals", "writes the signals"));
            // "\r" is removed so lines split the same whether the newline is "\r\n" or "\n".
            var lines = Help("PrintSpecificHelp", description).Replace("\r", "").Split('\n');
            var program = Core.GetType("BraneRix.Viewer.MainRunner").GetProperty("ProgramName").GetValue(null);

            // The first line is the usage: program name, switch and argument text.
            Assert.Equal(program + " /lorvitor <task> <path>", lines[0]);
            Assert.Equal("Runs tasks on a recording.", lines[2]);
            Assert.Equal("options:", lines[4]);
            // "  /details" is 10 characters, and 5 spaces bring the option's text to column 15.
            Assert.Equal("  /details     writes details.json", lines[5]);
            // An option's further text goes on its own line, indented 15 spaces.
            Assert.Equal(new string(' ', 15) + "beside the recording", lines[6]);
            // a name past column 15 keeps one space (it threw before)
            Assert.Equal("  /exportsignals writes the signals", lines[7]);
            Assert.Equal("example:", lines[9]);
            // The example is printed indented four spaces and prefixed with the program name.
            Assert.Equal("    " + program + " /lorvitor /details C:\\rec", lines[10]);
        }

        [Fact]
        public void ConsoleDeviceConfiguration_T3_TakesTwoBipolarChannels_RefusesAThirdAndExg()
        {
            // Two EMG channels, numbered 2 and 3, plus one EXG channel.
            var doc = new System.Xml.XmlDocument();
            doc.LoadXml("<Root><Configuration><RecordingID>R1</RecordingID><Pressure>Cannula</Pressure><SnoreSound>1</SnoreSound>" +
                "<Channel><Number>2</Number><Label>Leg</Label><Type>EMG</Type><Unit>uV</Unit></Channel>" +
                "<Channel><Number>3</Number><Label>Arm</Label><Type>EMG</Type><Unit>uV</Unit></Channel>" +
                "<EXGChannel><Number>1</Number></EXGChannel></Configuration></Root>");
            var config = new Lorvitor.SelveZa.Models.ConsoleDeviceConfiguration("TelmeTec.T3Device");

            Assert.True(config.InitializeFromXml(doc));
            Assert.Equal("R1", config.RecordingId);
            // SnoreSound 1 turns on RecordSound.
            Assert.True(config.RecordSound);
            Assert.Equal(BraneRix.DataEngine.DeviceSupport.PressureType.Cannula, config.ConfiguredPressureType);
            Assert.Equal(new[] { "2", "3" }, config.BiPolarChannelInfos.Select(c => c.ChannelNumber));
            Assert.Equal("Leg", config.BiPolarChannelInfos[0].Label);
            // Reading still succeeds, but exactly two errors are recorded. Their keys, sorted,
            // must be these two.
            Assert.Equal(new[] { 624, 628 }, config.Errors.Select(e => e.Key).OrderBy(k => k));
            var empty = new Lorvitor.SelveZa.Models.ConsoleDeviceConfiguration("TelmeTec.A1Device");
            // An empty root fails to initialise and leaves a single error, key 608.
            Assert.False(empty.InitializeFromXml(new System.Xml.XmlDocument { InnerXml = "<Root/>" }));
            Assert.Equal(608, empty.Errors.Single().Key);
        }

        [Fact]
        public void LicenseUpgrade_TakesTheIdentifierAfterTheCommand_AndRejectsASwitchInItsPlace()
        {
            // Creates LicenseCommand through its non-public constructor, puts the arguments into
            // its private _args field, runs ParseParameters with a logger that prints nothing, and
            // returns the private _parameters.
            object Parsed(params string[] args)
            {
                var type = Core.GetType("BraneRix.Viewer.CommandLineHandlers.LicenseCommand", true);
                var command = Activator.CreateInstance(type, true);
                type.GetField("_args", All).SetValue(command, args);
                // Four no-op delegates, so parsing writes nothing out.
                var quiet = new GenericLogger(s => { }, s => { }, s => { }, () => { });
                type.GetMethod("ParseParameters", All).Invoke(command, new object[] { quiet });
                return type.GetField("_parameters", All).GetValue(command);
            }

            // The command name matches regardless of case, and the argument after it becomes
            // LicenseID.
            Assert.Equal("ABC-123", Get(Parsed("License-Upgrade", "ABC-123"), "LicenseID"));
            // A switch in place of the identifier, or no identifier at all, leaves the parameters
            // null.
            Assert.Null(Parsed("license-upgrade", "/x"));
            Assert.Null(Parsed("license-upgrade"));
        }
    }
}
