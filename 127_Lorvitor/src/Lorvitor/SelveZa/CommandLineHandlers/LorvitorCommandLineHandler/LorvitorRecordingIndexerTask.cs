/*
 * Runs an interactive console loop that drives the application's recording indexer. Execute turns
 * on console mode, starts folder monitoring and creates one workspace that is not added to the
 * library, then reads lines from standard input. ParseCommand tokenizes each line and maps its
 * first word to an IInteractiveCommand, which Execute runs against the indexer between START: and
 * FINISHED: markers. The loop ends on end of input or on a line that is exactly quit or exit,
 * after which the application is closed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

using Lorvitor.ApplicationModel;
using Lorvitor.SelveZa.Models;

using BraneRix.UI.Core;

namespace Lorvitor.SelveZa.CommandLineHandlers.LorvitorCommandLineHandler
{
    public class LorvitorRecordingIndexerTask : LorvitorCommandLineTask
    {

        private const string AddAndScanCommandKey = "addandscan";
        private const string ListGroupsCommandKey = "listgroups";
        private const string RescanLocationCommandKey = "rescanlocation";
        private const string GetRecordingsCommandKey = "getrecordings";
        private const string GetGroupIsBusyCommandKey = "getgroupisbusy";
        private const string GroupIsInErrorCommandKey = "groupisinerror";
        private const string GetGroupScannedNamesCommandKey = "getgroupscannednames";
        private const string GetGroupLastScanTimeCommandKey = "getgrouplastscantime";
        private const string ClearGroupCommandKey = "cleargroup";
        private const string AddReferenceCommandKey = "addreference";
        private const string MoveRecordingsCommandKey = "moverecordings";
        private const string IsAnyGroupBusyKey = "isanygroupbusy";
        private const string WaitForNobodyBusyKey = "waitfornobodybusy";
        private const string WaitForNoFolderProcessingTaskKey = "waitfornofolderprocessing";

        /// <summary>
        /// Help text keyed by command word and handed to HelpCommand; each key is also a case label
        /// in ParseCommand.
        /// </summary>
        private readonly Dictionary<string, string> _commandHelp = new Dictionary<string, string> {
            { AddAndScanCommandKey, $"Add a location and scan it. Usage: {AddAndScanCommandKey} <location>" },
            { ListGroupsCommandKey, $"List all groups." },
            { RescanLocationCommandKey, $"Rescan a location. Usage: {RescanLocationCommandKey} <location>" },
            { GetRecordingsCommandKey, $"Get recordings in a location. Usage: {GetRecordingsCommandKey} <location>" },
            { GetGroupIsBusyCommandKey, $"Check if a group is busy. Usage: {GetGroupIsBusyCommandKey} <group_id>" },
            { GroupIsInErrorCommandKey, $"Check if a group is in error state. Usage: {GroupIsInErrorCommandKey} <group_id>" },
            { GetGroupScannedNamesCommandKey, $"Get scanned folder names for a group. Usage: {GetGroupScannedNamesCommandKey} <group_id>" },
            { GetGroupLastScanTimeCommandKey, $"Get the last scan time for a group. Usage: {GetGroupLastScanTimeCommandKey} <group_id>" },
            { ClearGroupCommandKey, $"Clear a group. Usage: {ClearGroupCommandKey} <group_id>" },
            { AddReferenceCommandKey, $"Add a reference. Usage: {AddReferenceCommandKey} <reference_id> <recPath0> ... <recPathN>" },
            { MoveRecordingsCommandKey, $"Move recordings. Usage: {MoveRecordingsCommandKey} <source_location> <destination_location> <recId0> ... <recIdN>" },
            { IsAnyGroupBusyKey, "Checks if any groups is busy" },
            { WaitForNobodyBusyKey, "Waits for all groups to be not busy. 5 sec sleep interval between checking" },
            { WaitForNoFolderProcessingTaskKey, "Waits for all pending processing tasks to finish. 5 sec sleep interval between checking" },
        };

        public override string Name { get { return "Recording Indexer"; } }

        public override string Description { get { return "Recording Indexer"; } }

        public override string[] Usages
        {
            get
            {
                return new string[0];
            }
        }

        protected override Task<bool> Execute(ILorvitorCommandContext context)
        {
            Console.WriteLine("Type 'quit' or 'exit' to exit the program.");

            var indexer = context.Application.RecordingIndexer;
            // ConsoleMode is a static flag, so it is set for the whole RecordingIndexer type, not
            // only for this indexer instance.
            RecordingIndexer.ConsoleMode = true;

            indexer.LibraryManager.StartMonitoringFolders();

            // This workspace is created once, reused for every line, and passed only to
            // MoveRecordings.
            var workspace = new BraneRix.UI.Core.Workspace(true, context.Application)
            {
                AddToLibrary = false
            };

            // Main loop for reading and processing commands.
            while (true)
            {
                string input = Console.ReadLine();
                // A null line, which means end of input, ends the loop just as quit or exit do.
                if (input == null)
                {
                    break;
                }

                IInteractiveCommand command = ParseCommand(input, workspace, _commandHelp);

                try
                {
                    // Markers use the command class name in upper case: ListGroups prints
                    // START:LISTGROUPS and FINISHED:LISTGROUPS. FINISHED is skipped when Run
                    // throws.
                    Console.WriteLine("START:" + command.GetType().Name.ToUpper());
                    command.Run(indexer);
                    Console.WriteLine("FINISHED:" + command.GetType().Name.ToUpper());
                }
                catch (Exception e)
                {
                    // A failing command is printed with its stack trace, and the loop continues
                    // with the next line.
                    Console.WriteLine("Exception caught. " + e.Message + ", " + e.StackTrace);
                }

                // The exit test compares the whole line, lower-cased. QUIT exits, but "quit now"
                // runs DoNothing and keeps looping, as does " quit" with a leading space.
                if (input.ToLower().Equals("quit") || input.ToLower().Equals("exit"))
                {
                    break;
                }
            }

            // Reached after quit, exit or end of input alike.
            context.Application.Close();
            return Task.FromResult(true);
        }

        /// <summary>
        /// Tokens are either a double-quoted run or a run of non-space characters, with surrounding
        /// quotes stripped: addandscan "C:\My Data" gives [addandscan, C:\My Data]. Only the first
        /// token is lower-cased, so arguments keep their case. A blank or all-space line yields no
        /// tokens and becomes DoNothing.
        /// </summary>
        private static IInteractiveCommand ParseCommand(string input, IWorkspace workspace, Dictionary<string, string> commandHelp)
        {
            string[] parts = Regex.Matches(input, @"[\""].+?[\""]|[^ ]+")
                .Cast<Match>()
                .Select(m => m.Value.Trim('"'))
                .ToArray();

            if (parts.Length == 0)
            {
                return new DoNothing();
            }

            // Commands that need arguments index parts directly. A missing argument throws inside
            // this try, the exception is printed and the line becomes UnknownCommand; for example,
            // getrecordings with no location fails on parts[1].
            try
            {
                switch (parts[0].ToLower())
                {
                    case AddAndScanCommandKey:
                        return new AddLocationAndScan(parts[1]);

                    case ListGroupsCommandKey:
                        return new ListGroups();

                    case RescanLocationCommandKey:
                        return new ReScanLocation(parts[1]);

                    case GetRecordingsCommandKey:
                        return new GetRecordingsInLocation(parts[1]);

                    case GetGroupIsBusyCommandKey:
                        return new GetGroupStatus(parts[1]);

                    case GroupIsInErrorCommandKey:
                        return new GroupIsInError(parts[1]);

                    case GetGroupScannedNamesCommandKey:
                        return new GetGroupsScannedNames(parts[1]);

                    case GetGroupLastScanTimeCommandKey:
                        return new GetGroupLastScanTime(parts[1]);

                    case ClearGroupCommandKey:
                        return new ClearGroup(parts[1]);

                    case IsAnyGroupBusyKey:
                        return new IsAnyGroupBusy();

                    case WaitForNobodyBusyKey:
                        return new WaitForNobodyBusy();

                    case WaitForNoFolderProcessingTaskKey:
                        return new WaitForNoFolderProcessingTask();

                    case AddReferenceCommandKey:
                        // With only the command word, parts.Length - 2 is -1 and allocating the
                        // array throws, which the catch turns into UnknownCommand. With just a
                        // reference id the path list is empty, and addreference R a b gives
                        // filePaths [a, b].
                        string[] filePaths = new string[parts.Length - 2];
                        Array.Copy(parts, 2, filePaths, 0, parts.Length - 2);
                        return new AddReference(parts[1], filePaths);

                    case MoveRecordingsCommandKey:
                        // Tokens from the fourth on are the recording ids: moverecordings S D id1
                        // id2 gives guids [id1, id2]. Fewer than three tokens make the length
                        // negative, which throws and becomes UnknownCommand.
                        string[] guids = new string[parts.Length - 3];
                        Array.Copy(parts, 3, guids, 0, parts.Length - 3);
                        return new MoveRecordings(parts[1], parts[2], guids, workspace);

                    case "help":
                        return new HelpCommand(commandHelp);

                    case "exit":
                    case "quit":
                    // An empty token arises from a bare "" on the line, which the second pattern
                    // matches and the quote trim empties.
                    case "":
                        return new DoNothing();

                    default:
                        return new UnknownCommand(parts);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("Exception occurred. " + e.StackTrace + " " + e.Message);
                return new UnknownCommand(parts);
            }
        }
    }
}
