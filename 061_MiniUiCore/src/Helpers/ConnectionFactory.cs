/*
 * Extension methods on IServiceProvider that build the config and upload connections to the
 * recording server from the parsed command-line arguments. Both pass the same four values, Host,
 * RecordingId, ScoringId and UserId, plus a typed logger resolved from the container.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using MiniUi.Core.Contracts.Services;
using MiniUi.Core.Models;
using Lorvitor.RecordingServerCore;

namespace MiniUi.Core.Helpers;

public static class ConnectionFactory
{
    public static RecordingServerConfigConnection CreateRecordingServerConfigConnection(this IServiceProvider serviceProvider)
    {
        // ICommandLineArgWrapper is resolved again for each argument. If its Arguments is null,
        // the null-conditional access passes null for all four values rather than throwing.
        // GetRequiredService throws if either service is not registered.
        return new RecordingServerConfigConnection(serviceProvider.GetRequiredService<ICommandLineArgWrapper>().Arguments?.Host,
                                                    serviceProvider.GetRequiredService<ICommandLineArgWrapper>().Arguments?.RecordingId,
                                                    serviceProvider.GetRequiredService<ICommandLineArgWrapper>().Arguments?.ScoringId,
                                                    serviceProvider.GetRequiredService<ICommandLineArgWrapper>().Arguments?.UserId,
                                                    serviceProvider.GetRequiredService<ILogger<RecordingServerConfigConnection>>());

    }

    /// <summary>
    /// Same argument mapping as the config connection; only the connection type and its logger
    /// differ.
    /// </summary>
    public static RecordingServerUploadConnection CreateRecordingServerUploadConnection(this IServiceProvider serviceProvider)
    {
        return new RecordingServerUploadConnection(serviceProvider.GetRequiredService<ICommandLineArgWrapper>().Arguments?.Host,
                                                        serviceProvider.GetRequiredService<ICommandLineArgWrapper>().Arguments?.RecordingId,
                                                        serviceProvider.GetRequiredService<ICommandLineArgWrapper>().Arguments?.ScoringId,
                                                        serviceProvider.GetRequiredService<ICommandLineArgWrapper>().Arguments?.UserId,
                                                        serviceProvider.GetRequiredService<ILogger<RecordingServerUploadConnection>>());
    } 
}
