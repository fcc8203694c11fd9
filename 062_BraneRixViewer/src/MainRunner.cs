/*
 * Console front end: with no arguments it prints general help, with "help <command>" one handler's
 * detailed help, and otherwise it runs every command handler in this assembly that claims the
 * arguments. Handlers are found by reflection and created fresh on each lookup. While a handler
 * step runs, StartTask and EndTask toggle a flag and a reset event that let a background thread
 * print a waiting marker every second through the shared logger.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.IO;
using System.Reflection;
using BraneRix.ComponentModel;

namespace BraneRix.Viewer
{
    public class MainRunner
    {
        private string[] _args;
        private bool _running;

        private ILogger _logger;

        private ManualResetEvent _showProgressWaitHandle;
        private Thread _progressThread;

        public MainRunner(params string[] args)
        {
            _args = args;
        }

        /// <summary>
        /// The progress thread is started before dispatch and aborted after it. As a background
        /// thread it cannot keep the process alive, and errors while stopping it are ignored.
        /// </summary>
        public void Run()
        {
            _showProgressWaitHandle = new ManualResetEvent(false);
            _progressThread = new Thread(OnShowProgress);
            _progressThread.IsBackground = true;
            _progressThread.Priority = ThreadPriority.BelowNormal;
            _progressThread.Start();

            if (_args.Length == 0)
            {
                PrintGeneralHelp();
            }
            else if (_args[0].ToLower() == "help")
            {
                PrintSpecificHelp(_args);
            }
            else
            {
                TestAndExecuteCommandline(CommandlineActivation.Compiled);
            }

            //kill thread
            try
            {
                if (_progressThread != null && _progressThread.IsAlive)
                {
                    _progressThread.Abort();
                    _progressThread.Join();
                    _showProgressWaitHandle.Close();
                }
            }
            catch { }
        }

        // whether one of the console handlers takes the arguments (Program.Main asks before its own start)
        public static bool CanHandle(string[] args)
        {
            return 
                System.Linq.Enumerable.Any(GetCommandLineHandlers(), h => h.Activation == CommandlineActivation.Compiled && h.CanHandle(args));
        }

        private static void PrintSpecificHelp(string[] args)
        {
            // args[1] is matched case-insensitively against each handler's Argument. With no
            // second argument or no match, general help is printed instead.
            if (args.Length > 1)
            {
                string toHelpOn = args[1];
                foreach (var commandLineHandle in GetCommandLineHandlers())
                {
                    var info = commandLineHandle.Description;
                    if (string.Compare(info.Argument, toHelpOn, StringComparison.InvariantCultureIgnoreCase) == 0)
                    {
                        PrintSpecificHelp(info);
                        return;
                    }
                }
            }
            PrintGeneralHelp();
        }

        private static void PrintSpecificHelp(CommandDescription info)
        {
            Console.WriteLine("{0} {1} {2}", ProgramName, info.Argument, info.ArgumentSummary);
            Console.WriteLine();
            Console.WriteLine(info.FullDescription);
            Console.WriteLine();
            if (info.Options.Length > 0)
            {
                Console.WriteLine("options:");
                foreach (var option in info.Options)
                {
                    WriteOptionHelp(option);
                }
                Console.WriteLine();
            }
            Console.WriteLine("example:");
            Console.WriteLine("".PadLeft(4) + MainRunner.ProgramName + " " + info.Example);
        }

        private static void WriteOptionHelp(CommandOption option)
        {
            var name = "".PadLeft(2) + option.Name;
            // Aligns descriptions to column 15; longer names keep one space, as in WriteCommandHelp.
            var padSize = name.Length < 15 ? 15 - name.Length : 1;
            // Continuation lines of a description are indented a full 15 columns to sit under the
            // first. Example: "  /ids" is 6 long and gets 9 spaces, so its text starts at column
            // 15.
            for (int i = 0; i < option.DescriptionLines.Length; i++)
            {
                if (i == 0)
                    Console.WriteLine(name + "".PadLeft(padSize) + option.DescriptionLines[i]);
                else
                    Console.WriteLine("".PadLeft(15) + option.DescriptionLines[i]);
            }
        }

        private static void PrintGeneralHelp()
        {
            var version = GetVersion();
            // The Build part of the version is not printed, and handlers returning a null
            // description are left out of the list.
            Console.WriteLine("{0} version {1}.{2}.{3}", ProgramName, version.Major, version.Minor, version.Revision);
            Console.WriteLine();
            Console.WriteLine("Available commands:");

            foreach (var commandLineHandle in GetCommandLineHandlers())
            {
                var help = commandLineHandle.Description;
                if (help != null)
                {
                    WriteCommandHelp(help);
                }
            }
            Console.WriteLine();
            Console.Write("Use \"{0} help <command>\" for a detailed help of each command", ProgramName);
        }

        private static void WriteCommandHelp(CommandDescription description)
        {
            // One leading space plus padding to 20 puts each summary at column 21: "wfl" gets 17
            // spaces, while an argument of 20 or more characters gets one.
            var padding = description.Argument.Length < 20 ? 20 - description.Argument.Length : 1;
            Console.WriteLine("".PadLeft(1) + description.Argument + "".PadLeft(padding) + description.Summary);
        }

        public static string ProgramName
        {
            get
            {
                return Path.GetFileNameWithoutExtension(AppDomain.CurrentDomain.FriendlyName);
            }
        }

       
        private static Version GetVersion()
        {
            // Version's constructor needs a dotted numeric string, so a product version with other
            // text would throw here.
            return new Version(System.Windows.Forms.Application.ProductVersion);
        }

        #region Launching the show

        /// <summary>
        /// Set releases the progress thread, which keeps printing while _running is true. EndTask
        /// clears the flag and resets the event, so the thread blocks again at WaitOne.
        /// </summary>
        private void StartTask(string taskName)
        {
            Console.Write(taskName + " ");
            _running = true;
            _showProgressWaitHandle.Set();
            
        }

        private void EndTask()
        {
            _running = false;
            Console.WriteLine();
            _showProgressWaitHandle.Reset();
        }

        /// <summary>
        /// _logger is only assigned in TestAndExecuteCommandline, the only path that wires up
        /// StartTask, so this loop only reaches the logger after it is set.
        /// </summary>
        private void OnShowProgress()
        {
            while (true)
            {
                _showProgressWaitHandle.WaitOne();
                while (_running)
                {
                    Thread.Sleep(1000);
                    _logger.WriteIsWaiting();
                }
            }
        }

        /// <summary>
        /// Every matching handler is activated, not only the first. An exception from one is
        /// written to standard error and does not stop the others, and only a handler whose
        /// Activate returns counts toward the result.
        /// </summary>
        private bool TestAndExecuteCommandline(CommandlineActivation activation)
        {
            _logger = new GenericLogger(Console.Write, Console.Write, Console.Error.Write,
                new System.Action(Console.WriteLine )                 );
            var info = new CommandActivationInfo(_logger, StartTask, EndTask);

            var handlers = GetCommandLineHandlers();
            bool foundToActivate = false;
            foreach (var commandLineHandler in handlers)
            {
                if (commandLineHandler.Activation == activation && commandLineHandler.CanHandle(_args))
                {
                    try
                    {
                        commandLineHandler.Activate(null, info, _args);
                        foundToActivate = true;
                    }
                    catch (Exception ex)
                    {
                        Console.Error.WriteLine(ex.ToString());
                    }
                }

            }
            return foundToActivate;
        }

        /// <summary>
        /// Every type assignable to the handler interface is created with its parameterless
        /// constructor. Types that cannot be created this way, such as abstract ones or ones
        /// without such a constructor, are skipped by the catch.
        /// </summary>
        private static IEnumerable<ICommandLineHandler> GetCommandLineHandlers()
        {
            List<ICommandLineHandler> handlers = new List<ICommandLineHandler>();

            Assembly thisAssembly = typeof(MainRunner).Assembly;
            var types = thisAssembly.GetTypes();

            foreach (Type t in types)
            {
                if (typeof(BraneRix.ComponentModel.ICommandLineHandler).IsAssignableFrom(t))
                {
                    try
                    {
                        ICommandLineHandler handler = Activator.CreateInstance(t) as ICommandLineHandler;
                        if (handler != null)
                        {
                            handlers.Add(handler);
                        }
                    }
                    catch { }
                }

            }
            return handlers.ToArray();
        }
        #endregion
    }
}
