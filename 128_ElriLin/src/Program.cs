/*
 * Reads exactly one command-line argument, turns its action into an executable path under the
 * folder above the app's base directory, and launches that executable with the argument. Logging
 * to a daily rolling file is set up first, and every failure is logged before Main returns. Route
 * works through a static logger that RouteTest can replace, and a delegate that does the actual
 * process start.
 */
using System.Diagnostics;
using System.IO.Abstractions;
using Microsoft.Extensions.Logging;
using MiniUi.Core.Models;
using Lorvitor.ComponentModel;
using OneOf;
using Serilog;

namespace ElriLin;

public static class Program
{
    /// <summary>
    /// Both fields are assigned in Main; Route can later overwrite _logger with a supplied logger.
    /// </summary>
    private static Microsoft.Extensions.Logging.ILoggerFactory _loggerFactory = null!;
    private static Microsoft.Extensions.Logging.ILogger _logger = null!;

    public static void Main(string[] args)
    {
        LoggingDefaults.Initialize(new FileSystem());

        var loggerConfig = new LoggerConfiguration()
            .WriteTo.File(
                LoggingDefaults.GetLogPath("elriLin.log"),
                restrictedToMinimumLevel: Serilog.Events.LogEventLevel.Debug,
                outputTemplate: LoggingDefaults.SerilogFileMessageTemplate,
                rollingInterval: RollingInterval.Day
            );

        var logger = loggerConfig.CreateLogger();
        _loggerFactory = new Microsoft.Extensions.Logging.LoggerFactory().AddSerilog(logger);
        _logger = _loggerFactory.CreateLogger("ElriLin");

        _logger.LogInformation("Got args: {args}", args);
        // Any other count is logged and Main exits without parsing.
        if (args.Length != 1)
        {
            _logger.LogError(
                "Invalid number of arguments. Please provide exactly one argument."
            );
            return;
        }
        OneOf<ArgumentParseResult, Exception> parseResult = ArgumentParseResult.Parse(args[0]);

        // On failure the exception side is logged; on success parsed carries the action.
        if (!parseResult.TryPickT0(out var parsed, out var ex))
        {
            _logger.LogError(ex, "Error parsing arguments");
            return;
        }

        try
        {
            _logger.LogInformation("Routing to {Action}", parsed.Action);
            // BaseDirectory normally ends in a separator, so GetParent returns the base folder
            // itself and Parent goes one level up, e.g. C:\App\bin\ gives C:\App. The result is
            // null at a drive root.
            var parentFolder = Directory.GetParent(AppDomain.CurrentDomain.BaseDirectory)?.Parent?.FullName;
            // The unparsed argument string is passed through, not the parsed result.
            Route(parsed.Action, args[0], parentFolder, _defaultStartProcess);
        }
        catch (Exception exception)
        {
            _logger.LogError(exception, "Exception occurred while routing");
        }
    }

    // This method is used for testing purposes
    public static void RouteTest(string action, string args, string parentFolder, Action<Process> processStarter, Microsoft.Extensions.Logging.ILogger logger)
    {
        Route(action, args, parentFolder, processStarter, logger);
    }

    private static void Route(string action, string args, string? parentFolder, Action<Process> processStarter, Microsoft.Extensions.Logging.ILogger? logger = null)
    {
        // The replacement stays in the static field for later calls.
        if (logger is not null)
        {
            _logger = logger;
        }
        // Runs before the null check, so an unknown action throws ArgumentException even when
        // parentFolder is null.
        var exeToStart = GetExeName(action);
        if(parentFolder == null)
        {
            throw new NullReferenceException("Unable to determine path");
        }
        // Shared executable needs the action as a switch, e.g. action "Online" with args "x"
        // becomes "/online x".
        if(exeToStart.Contains("Dalbevik.exe"))
        {
            args = "/" + action.ToLower() + " " + args;
        }

        var path = Path.Combine(parentFolder, exeToStart);

        var psi = new ProcessStartInfo
        {
            UseShellExecute = true,
            FileName = path,
            Arguments = args,
        };


        var stdOut = new List<string>();
        var process = new Process()
        {
            StartInfo = psi,
        };

        process.OutputDataReceived += (_, dataArgs) =>
        {
            stdOut.Add(dataArgs.Data!);
        };

        // A start failure is logged, not rethrown.
        try
        {
            _logger.LogInformation("Starting {FileName}", process.StartInfo.FileName);
            processStarter(process);
        }
        catch (Exception processException)
        {
            _logger.LogError(processException, "Failed to start {FileName}", process.StartInfo.FileName);
        }
    }

    private static string GetExeName(string action)
    {

        // Lowercased first, so "Upload" and "upload" both match.
        return action.ToLower() switch
        {
            "configure" => Path.Combine("MiniUis", "Config", "ConfigMiniUi.exe"),
            "upload" => Path.Combine("MiniUis", "Upload", "UploadMiniUi.exe"),
            "online" => "Dalbevik.exe",
            "recording" => "Dalbevik.exe",
            "settings" => "Dalbevik.exe",
            _ => throw new ArgumentException($"Action {action} is not linked to any known application"),
        };
    }

    /// <summary>
    /// Used by Main; tests pass their own starter through RouteTest.
    /// </summary>
    private static void _defaultStartProcess(Process process)
    {
        process.Start();
    }
}
