/*
 * Disposable packet contract exposing a name, its byte count and raw bytes, the payload bytes, and
 * a byte-string rendering.
 */
using System;
using QuadeZo.ObtaVo.Models;

namespace QuadeZo.ObtaVo.Models
{
    public interface IComPacket : IDisposable
    {
        string Name { get; }
        int ByteCount { get; }
        byte[] PacketBytes { get; }

        byte[] GetPayloadBytes();


        string ToByteString();
    }
}
