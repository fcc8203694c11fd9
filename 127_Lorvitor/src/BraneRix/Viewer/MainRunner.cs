/*
 * Entry logic for the console program. With no arguments it prints general help; with help as the
 * first argument it prints help for one command. Otherwise it runs every locally activated
 * command-line handler that accepts the arguments. Handlers are found by reflection over the
 * program's assembly and created fresh on each call. StartTask and EndTask reach handlers through
 * CommandActivationInfo and bracket each task's console output.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using log4net;
using BraneRix.CommonStrings;
using BraneRix.ComponentModel;

namespace BraneRix.Viewer
{
	internal class MainRunner
	{
    private static ILog _logger = LogManager.GetLogger(typeof(MainRunner));
    
		private string[] _args;
		private bool _running;
		private ILogger _logger2;

		private ManualResetEvent _showProgressWaitHandle = new ManualResetEvent(false);
		private Thread _progressThread;
		

		public MainRunner(params string[] args)
		{
			_args = args;
		}

		public void Run()
		{
			if (_args.Length == 0)
			{
				PrintGeneralHelp();
				return;
			}

			// Only the first argument is checked for help, case-insensitively, so help appearing
			// later is passed on to handlers.
			if (_args[0].ToLower() == "help")
			{
				PrintSpecificHelp(_args);
				return;
			}

			TestAndExecuteCommandline(CommandlineActivation.Local);
		}

		private static void PrintSpecificHelp(string[] args)
		{
			if (args.Length > 1)
			{
				var argTest = args[1];

				var handlers = GetCommandLineHandlers();
				foreach (var handler in handlers)
				{
					var info = handler.Description;
					// The command after help is matched case-insensitively against each handler's
					// argument. No match falls back to general help.
					if (string.Compare(info.Argument, argTest, System.StringComparison.InvariantCultureIgnoreCase) == 0)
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
			Console.WriteLine("".PadLeft(4) + ProgramName + " " + info.Example);
		}

		private static void WriteOptionHelp(CommandOption option)
		{
			string name = "".PadLeft(2) + option.Name;
			// Option names are indented by 2 and descriptions start at column 15. For example,
			// /path gives "  /path" of length 7 plus 8 spaces. Continuation lines are indented 15.
			int col = 15 - name.Length;
			for (int i = 0; i < option.DescriptionLines.Length; ++i)
			{
				if (i == 0)
					Console.WriteLine(name + "".PadLeft(col) + option.DescriptionLines[0]);
				else
					Console.WriteLine("".PadLeft(15) + option.DescriptionLines[i]);
			}
		}
		
		private static void PrintGeneralHelp()
		{
			var version = GetVersion();

			// Only major, minor and revision are printed; the build number is skipped.
			Console.WriteLine("{0} version {1}.{2}.{3}", new object[] { ProgramName, version.Major, version.Minor, version.Revision });
			Console.WriteLine();
			Console.WriteLine("Available commands:");

			var handlers = GetCommandLineHandlers();
			
			foreach (var handler in handlers)
			{
				var info = handler.Description;
				// Handlers without a description are left out of the list.
				if (info!=null) WriteCommandHelp(info);
			}

			Console.WriteLine();
			Console.Write("Use \"{0} help <command>\" for a detailed help of each command", ProgramName);
		}

		private static void WriteCommandHelp(CommandDescription description)
		{
			// Summaries start after a 20-character column, so "info" gets 16 spaces. Arguments of
			// 20 characters or more get one space.
			var col = description.Argument.Length < 20 ? 20 - description.Argument.Length : 1;
			Console.WriteLine("".PadLeft(1) + description.Argument + "".PadLeft(col) + description.Summary);
		}

		public static string ProgramName
		{
			get
			{
				// The name comes from the app domain name without its extension, so renaming the
				// executable changes the name shown in help.
				return Path.GetFileNameWithoutExtension(AppDomain.CurrentDomain.FriendlyName);
			}
		}

		private static Version GetVersion()
		{
			return new Version(System.Windows.Forms.Application.ProductVersion);
		}
		
		/// <summary>
    /// This method is called by the <see cref="CommandActivationInfo"/> instance
    /// on start. 
    /// </summary>
    /// <param name="taskName">
    /// Name of the task about to execute. This argument may be used if we
    /// want to show the name of the task to the user.
    /// </param>
		private void StartTask(string taskName)
		{
			Console.Write(taskName + " ");
			_running = true;
			// _running and the wait handle mark a task as in progress until EndTask clears them.
			_showProgressWaitHandle.Set();
		}

    /// <summary>
    /// This method is called by the <see cref="CommandActivationInfo"/> instance
    /// on end.
    /// </summary>
		private void EndTask()
		{
			_running = false;
			Console.WriteLine();
			this._showProgressWaitHandle.Reset();
		}

		/// <summary>
    /// Activates every command line handler that accepts the arguments
    /// for the given activation.
    /// </summary>
    /// <param name="activation">
    /// If this is a local activation or a remote one.
    /// </param>
    /// <returns>
    /// <c>True</c> if a handler was activated.
    /// </returns>
    private bool TestAndExecuteCommandline(CommandlineActivation activation)
		{
			_logger2 = new GenericLogger(Console.Write, Console.Write, Console.Error.Write, Console.WriteLine);

      var info = new CommandActivationInfo(_logger2, StartTask, EndTask);
			var handlers = GetCommandLineHandlers();
			var handled = false;
			
      foreach (var handler in handlers)
			{
				// Every matching handler is activated, not just the first. An exception in one is
				// logged and written to standard error, and the loop continues without setting
				// handled for that handler.
				if (handler.Activation == activation && handler.CanHandle(_args))
				{
					try
					{
						handler.Activate(null, info, _args);
						handled = true;
					}
					catch (Exception e)
					{
						_logger.ErrorFormat("Exception - handler: {0}, message {1}", handler.Description, e.Message);
						Console.Error.WriteLine(e.ToString());
						Console.Error.WriteLine(e.StackTrace);
					}
				}
			}

			return handled;
		}

    private static IEnumerable<ICommandLineHandler> GetCommandLineHandlers()
		{
			var handlers = new List<ICommandLineHandler>();
			var assembly = typeof(Program).Assembly;
			var types = assembly.GetTypes();

			foreach (var type in types)
			{
				// Any type assignable to the interface is tried. Types that can't be created with
				// a parameterless constructor throw, and are logged and skipped.
				if (typeof(ICommandLineHandler).IsAssignableFrom(type))
				{
					try
					{
						var instance = Activator.CreateInstance(type) as ICommandLineHandler;
						if (instance != null)
							handlers.Add(instance);
					}
					catch (Exception e)
					{
						_logger.Error("Error when generating handlers", e);
					}
				}
			}

			return handlers.ToArray();
		}
	}
}
