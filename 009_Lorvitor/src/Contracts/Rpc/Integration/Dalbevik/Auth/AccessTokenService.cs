using System;
using System.CodeDom.Compiler;
using System.Reflection;
using System.Threading;
using Google.Protobuf;
using Grpc.Core;

namespace Lorvitor.Contracts.Rpc.Integration.Dalbevik.Auth
{
    public static class AccessTokenService
    {
        private static readonly string __ServiceName = "Lorvitor.Contracts.Rpc.Integration.Dalbevik.Auth.AccessTokenService";

        [GeneratedCode("grpc_csharp_plugin", null)]
        private static void __Helper_SerializeMessage(IMessage message, SerializationContext context)
        {
            if (message is IBufferMessage)
            {
                context.SetPayloadLength(message.CalculateSize());
                message.WriteTo(context.GetBufferWriter());
                context.Complete();
                return;
            }

            context.Complete(message.ToByteArray());
        }

        [GeneratedCode("grpc_csharp_plugin", null)]
        private static class __Helper_MessageCache<T>
        {
            public static readonly bool IsBufferMessage =
                typeof(IBufferMessage).GetTypeInfo().IsAssignableFrom(typeof(T));
        }

        [GeneratedCode("grpc_csharp_plugin", null)]
        private static T __Helper_DeserializeMessage<T>(DeserializationContext context, MessageParser<T> parser)
            where T : IMessage<T>
        {
            if (__Helper_MessageCache<T>.IsBufferMessage)
            {
                return parser.ParseFrom(context.PayloadAsReadOnlySequence());
            }

            return parser.ParseFrom(context.PayloadAsNewBuffer());
        }

        [GeneratedCode("grpc_csharp_plugin", null)]
        private static readonly Marshaller<GetAccessTokenRequest> __Marshaller_Lorvitor_Contracts_Rpc_Integration_Dalbevik_Auth_GetAccessTokenRequest =
            Marshallers.Create<GetAccessTokenRequest>(__Helper_SerializeMessage,
                context => __Helper_DeserializeMessage(context, GetAccessTokenRequest.Parser));

        [GeneratedCode("grpc_csharp_plugin", null)]
        private static readonly Marshaller<GetAccessTokenResponse> __Marshaller_Lorvitor_Contracts_Rpc_Integration_Dalbevik_Auth_GetAccessTokenResponse =
            Marshallers.Create<GetAccessTokenResponse>(__Helper_SerializeMessage,
                context => __Helper_DeserializeMessage(context, GetAccessTokenResponse.Parser));

        [GeneratedCode("grpc_csharp_plugin", null)]
        private static readonly Method<GetAccessTokenRequest, GetAccessTokenResponse> __Method_GetAccessToken =
            new Method<GetAccessTokenRequest, GetAccessTokenResponse>(
                MethodType.Unary,
                __ServiceName,
                "GetAccessToken",
                __Marshaller_Lorvitor_Contracts_Rpc_Integration_Dalbevik_Auth_GetAccessTokenRequest,
                __Marshaller_Lorvitor_Contracts_Rpc_Integration_Dalbevik_Auth_GetAccessTokenResponse);

        public static Google.Protobuf.Reflection.ServiceDescriptor Descriptor
        {
            get { return AccessTokenReflection.Descriptor.Services[0]; }
        }

        public class AccessTokenServiceClient : ClientBase<AccessTokenServiceClient>
        {
            [GeneratedCode("grpc_csharp_plugin", null)]
            public AccessTokenServiceClient(ChannelBase channel) : base(channel)
            {
            }

            [GeneratedCode("grpc_csharp_plugin", null)]
            public AccessTokenServiceClient(CallInvoker callInvoker) : base(callInvoker)
            {
            }

            [GeneratedCode("grpc_csharp_plugin", null)]
            protected AccessTokenServiceClient() : base()
            {
            }

            [GeneratedCode("grpc_csharp_plugin", null)]
            protected AccessTokenServiceClient(ClientBaseConfiguration configuration) : base(configuration)
            {
            }

            [GeneratedCode("grpc_csharp_plugin", null)]
            public virtual GetAccessTokenResponse GetAccessToken(GetAccessTokenRequest request, Metadata headers = null,
                DateTime? deadline = null, CancellationToken cancellationToken = default(CancellationToken))
            {
                return GetAccessToken(request, new CallOptions(headers, deadline, cancellationToken));
            }

            [GeneratedCode("grpc_csharp_plugin", null)]
            public virtual GetAccessTokenResponse GetAccessToken(GetAccessTokenRequest request, CallOptions options)
            {
                return CallInvoker.BlockingUnaryCall(__Method_GetAccessToken, null, options, request);
            }

            [GeneratedCode("grpc_csharp_plugin", null)]
            public virtual AsyncUnaryCall<GetAccessTokenResponse> GetAccessTokenAsync(GetAccessTokenRequest request,
                Metadata headers = null, DateTime? deadline = null,
                CancellationToken cancellationToken = default(CancellationToken))
            {
                return GetAccessTokenAsync(request, new CallOptions(headers, deadline, cancellationToken));
            }

            [GeneratedCode("grpc_csharp_plugin", null)]
            public virtual AsyncUnaryCall<GetAccessTokenResponse> GetAccessTokenAsync(GetAccessTokenRequest request, CallOptions options)
            {
                return CallInvoker.AsyncUnaryCall(__Method_GetAccessToken, null, options, request);
            }

            [GeneratedCode("grpc_csharp_plugin", null)]
            protected override AccessTokenServiceClient NewInstance(ClientBaseConfiguration configuration)
            {
                return new AccessTokenServiceClient(configuration);
            }
        }
    }
}
