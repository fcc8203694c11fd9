/*
 * Parses the process's command line once at start-up and keeps the result in static state, so
 * every instance reads the same values through Arguments. Initialize stores the logger and then
 * parses. It must run before anything reads Arguments, AuthorityUrl or TenantId, which stay null
 * until a parse succeeds. Only the last argument is handed to ArgumentParseResult.Parse.
 */
using System.ComponentModel;
using Microsoft.Extensions.Logging;
using MiniUi.Core.Contracts.Services;
using MiniUi.Core.Models;
using Lorvitor.ComponentModel;
using ZenlaTia.Models;
using OneOf;
using OneOf.Types;

namespace MiniUi.Core.Helpers;
public class CommandLineArgWrapper : ICommandLineArgWrapper
{
    /// <summary>
    /// Static and set only by Initialize; Parse logs through it on its first line, so the logger
    /// must be stored before parsing.
    /// </summary>
    private static ILogger<CommandLineArgWrapper> _logger;

    private static ArgumentParseResult _argumentParseResult;

    private static void Parse(string[] values)
    {
        if (values == null || !values.Any())
        {
            _logger.LogInformation("No command line arguments.");
            return;
        }

        _logger.LogInformation("Got command line arguments: {vals}", string.Join(", ", values));

        // The last argument is always set when the application is started from the recording UI.
        OneOf<ArgumentParseResult, Exception> result = ArgumentParseResult.Parse(values.Last());
        // A failed parse only logs the exception and leaves _argumentParseResult as it was, so on
        // a first failure the block below is skipped.
        result.Switch(
            res => { _argumentParseResult = res; },
            ex => { _logger.LogError(ex, "Error parsing command line argument"); }
        );

        if (_argumentParseResult != null)
        {
            TenantId = _argumentParseResult.TenantId;

            // Convert host endpoint into valid authority endpoint using tenant id
            AuthorityUrl = ServerEndpointModel.ToTenantAuthorityEndpoint(_argumentParseResult.Url, TenantId);

            // Lists every property of the parsed result as "Name: value" through TypeDescriptor,
            // with null values shown as empty text.
            var propertyValues = TypeDescriptor.GetProperties(_argumentParseResult).OfType<PropertyDescriptor>()
                .Select(x => $"{x.Name}: {x.GetValue(_argumentParseResult)?.ToString()}");
            _logger.LogInformation("Set command line argumets parsed: {parsed}", string.Join(", ", propertyValues));
        }
    }

    public static void Initialize(ILogger<CommandLineArgWrapper> logger, string[] values)
    {
        _logger = logger;
        Parse(values);
    }

    public ArgumentParseResult Arguments => _argumentParseResult;

    public static string AuthorityUrl { get; private set; } = null;

    public static string TenantId { get; private set; } = null;
}
