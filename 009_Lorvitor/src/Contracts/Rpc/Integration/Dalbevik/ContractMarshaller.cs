// Written for this build (from its callers: the *ServiceClient classes written beside the contract's messages).
// The recording server's gRPC contract (the protoc output of its .proto files) came with no part: the messages
// written for this build are plain classes, not protobuf messages, so they have no wire format. A call's request
// cannot be put on the wire, so the call fails as a call to a server that cannot be reached does: with gRPC's
// Unavailable status (RpcException), raised when the call invoker serializes the request.
using Grpc.Core;

namespace Lorvitor.Contracts.Rpc.Integration.Dalbevik
{
    internal static class ContractMarshaller
    {
        public static Marshaller<T> Of<T>() where T : class =>
            new Marshaller<T>(
                _ => throw new RpcException(new Status(StatusCode.Unavailable,
                    $"No recording server can be reached: {typeof(T).Name} has no wire format in this build (the server's gRPC contract is not here)")),
                _ => throw new RpcException(new Status(StatusCode.Unavailable,
                    $"No recording server can be reached: {typeof(T).Name} has no wire format in this build (the server's gRPC contract is not here)")));

        public static Method<TRequest, TResponse> Unary<TRequest, TResponse>(string service, string name)
            where TRequest : class where TResponse : class =>
            new Method<TRequest, TResponse>(MethodType.Unary, service, name, Of<TRequest>(), Of<TResponse>());
    }
}
