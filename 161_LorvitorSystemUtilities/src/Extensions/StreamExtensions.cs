/*
 * Reads a seekable stream into byte arrays: the whole stream, an evenly spaced sample of it, or
 * one fixed-size chunk. Every method moves Position, so the stream must support seeking and its
 * earlier position is lost. ToByteArray is the fallback whenever the stream is small enough to
 * return whole.
 */
using System;
using System.IO;

namespace Lorvitor.SystemUtilities.Extensions {
    public static class StreamExtensions {
        public static byte[] ToByteArray(this Stream stream) {
            stream.Position = 0;
            var buffer = new byte[stream.Length];

            var readOffset = 0;
            // Read may return fewer bytes than asked, so the loop carries on from the running
            // offset until Length bytes are in the buffer.
            while (readOffset < stream.Length) {
                readOffset += stream.Read(buffer, readOffset, Convert.ToInt32(stream.Length) - readOffset);
            }

            return buffer;
        }

        /// <summary>
        /// Gets a number of samples from the middle to the end of a stream.
        /// </summary>
        public static byte[] SampleToByteArray(this Stream stream, int totalSize, int numberOfSamples) {
            stream.Position = 0;
            // A stream no larger than totalSize, or a non-positive size or count, is returned
            // whole.
            if (stream.Length <= totalSize || numberOfSamples <= 0 || totalSize <= 0) {
                return stream.ToByteArray();
            }

            // Example: a length of 100, totalSize 10 and three samples give 3 bytes per sample,
            // read at 0, 33 and 66 into offsets 0, 3 and 6.
            var sizePerSample = totalSize / numberOfSamples;
            var positionShift = stream.Length / numberOfSamples;
            long position = 0;
            var returnBytes = new byte[totalSize];
            var buffer = new byte[sizePerSample];

            for (var i = 0; i < numberOfSamples; i++) {
                stream.Seek(position, SeekOrigin.Begin);
                stream.Read(buffer, 0, sizePerSample);
                position += positionShift;
                buffer.CopyTo(returnBytes, i * sizePerSample);
            }

            //Copy the last bit, because the int division will have caused some bytes to be missed off the end
            var lastBitSize = totalSize - sizePerSample * (numberOfSamples - 1);
            // Continuing the example, lastBitSize is 10 - 3*2 = 4, so bytes 96 to 99 land at
            // offsets 6 to 9, replacing the third sample with the stream's last four bytes.
            var finalBuffer = new byte[lastBitSize];
            stream.Seek(stream.Length - lastBitSize, SeekOrigin.Begin);
            stream.Read(finalBuffer, 0, lastBitSize);
            finalBuffer.CopyTo(returnBytes, (numberOfSamples - 1) * sizePerSample);

            return returnBytes;
        }

        public static byte[] GetChunk(this Stream stream, int chunkSize, int chunkNumber) {
            if (chunkSize < 1) {
                throw new ArgumentException("Chunk size needs to be greater than zero");
            }

            // Chunks are numbered from 1, so a length of 10 with size 4 gives three chunks.
            var totalNumberOfChunks = (int)Math.Ceiling((double)stream.Length / chunkSize);
            if (totalNumberOfChunks < chunkNumber) {
                throw new ArgumentException(string.Format("Chunk number {0} does not exist, total number of chunks is {1}", chunkNumber, totalNumberOfChunks));
            }

            stream.Position = 0;
            // A stream that fits in one chunk comes back whole, whatever chunkNumber is.
            if (stream.Length <= chunkSize) {
                return stream.ToByteArray();
            }

            var position = chunkSize * (chunkNumber - 1);
            var bytesToRead = chunkSize;
            var buffer = new byte[chunkSize];
            // Only the last chunk can be short: in the example, chunk 3 starts at 8 and comes back
            // as a 2-byte array.
            if (totalNumberOfChunks == chunkNumber) {
                //its the last one
                bytesToRead = (int)(stream.Length - position);
                buffer = new byte[bytesToRead];
            }
            stream.Seek(position, SeekOrigin.Begin);
            stream.Read(buffer, 0, bytesToRead);

            return buffer;
        }

        public static byte[] GetLastChunk(this Stream stream, int chunkSize) {
            if (chunkSize < 1) {
                throw new ArgumentException("Chunk size needs to be greater than zero");
            }

            var totalNumberOfChunks = (int)Math.Ceiling((double)stream.Length / chunkSize);
            return stream.GetChunk(chunkSize, totalNumberOfChunks);
        }
    }
}
