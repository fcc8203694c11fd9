/*
 * Keeps in-flight file transfers in three concurrent maps keyed by string: download requests,
 * upload requests and the byte payloads for uploads.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using QuadeZo.QuadeZo.Common;
using log4net;
using Lorvitor.SystemUtilities;
using System.Timers;

internal sealed class FileTransferCache
{
    private static readonly ILog Log = LogManager.GetLogger(typeof(FileTransferCache));

    private readonly IDictionary<string, FileTransitInfo> _downloadRequest = new ConcurrentDictionary<string, FileTransitInfo>();

    private readonly IDictionary<string, FileTransitInfo> _uploadRequest = new ConcurrentDictionary<string, FileTransitInfo>();

    /// <summary>
    /// Upload bytes are kept apart from the upload request, so both maps must be updated under the
    /// same key.
    /// </summary>
    private readonly IDictionary<string, byte[]> _uploadData = new ConcurrentDictionary<string, byte[]>();
}
