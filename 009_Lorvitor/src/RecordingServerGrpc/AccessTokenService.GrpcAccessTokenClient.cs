/*
 * Carries a new access token string to event handlers, exposing it read-only through
 * AccessTokenString once constructed.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Grpc.Core;

namespace Lorvitor.RecordingServerGrpc
{
    public class AccessTokenChangedEventArgs : EventArgs
    {
        public AccessTokenChangedEventArgs(string accessTokenString)
        {
            AccessTokenString = accessTokenString;
        }

        public string AccessTokenString { get; }
    }
}
