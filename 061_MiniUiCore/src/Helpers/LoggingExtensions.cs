/*
 * Logging helpers that capture the calling member's name through CallerMemberName and write it
 * together with a message or an Error<string> value.
 */
using Microsoft.Extensions.Logging;
using OneOf.Types;
using System.Runtime.CompilerServices;

namespace MiniUi.Core.Helpers;

public static class LoggingExtensions
{

    public static void LogCallerInfo<T>(this ILogger<T> logger, string message = "", [CallerMemberName] string memberName = "")
    {
        if (logger is null || string.IsNullOrEmpty(message) && string.IsNullOrEmpty(memberName)) return;

        // Constructors report their member name as ".ctor", so a bare call from a constructor logs
        // "Constructed".
        if (memberName.EndsWith("ctor") && string.IsNullOrEmpty(message)) message = "Constructed";

        if (string.IsNullOrEmpty(message))
        {
            logger.LogInformation("At {MemberName}", memberName);
        }
        else
        {
            logger.LogInformation("At {MemberName}: {Message}", memberName, message);
        }
    }

    public static void LogErrorString<T>(this ILogger<T> logger, Error<string> error, string message = "",
        [CallerMemberName] string memberName = "", params object[]? args)
    {
        if (!string.IsNullOrEmpty(message))
        {
            // The message is used as a structured-logging template filled from args. It is logged
            // as a separate entry before the error itself.
            logger.LogError(message, args);
        }

        logger.LogError("Error with message {Value} at {MemberName}", error.Value, memberName);
    }

}
