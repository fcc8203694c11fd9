/*
 * Tracks file transfers with a device in both directions, keyed by filename. For downloads,
 * RequestFile clears old state, asks the command manager for the file and marks it Requested.
 * AddPacket appends each received chunk to a byte cache, and an empty chunk marks the file Done;
 * GetDownloadedFile hands out the bytes only after that. For uploads, UploadFile sends 256-byte
 * chunks plus an empty terminator, and acknowledgement events pass through SetPutFileResult to
 * move the outgoing state to Ongoing, Done or Failed. The dictionaries are concurrent, but each
 * direction is also locked so that read-then-update steps happen as one unit.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using log4net;
using BraneRix.DataEngine.DeviceSupport.Common.Events;
using BraneRix.DataEngine.DeviceSupport.Common.Packets;

namespace QuadeZo.QuadeZo.Common
{
    internal class LorvitorOnlineDeviceFileManager
    {
        private static readonly ILog Logger = LogManager.GetLogger("LorvitorOnlineDeviceFileManager");
        /// <summary>
        /// Upper bound, in bytes, for each chunk that UploadFile sends.
        /// </summary>
        private const int MaxChunkLength = 256;
        /// <summary>
        /// The compressed (GZip + Base64) recording template.
        /// </summary>
        public const string DefaultCompressedRecordingTemplates =
            "H4sICIwqd1QC/3RtcGZpbGUA7Z1bb5tIHMW/CurTrrTY3G0k6lXiOK61uVhxtkr7shpg7KBysbikyX76nQHfIG7iraFK6XnyzB88l3Nm8IDnJ6w/HwNfeKBx4kXh+3dyR3on0NCJXC9cvH+XpXNRNt79ObBuqBPFPHhLg6VPUprsiQ2sKxLQwSwloUtiV5jOxlY3D1nrUyZnA0N3NKrarqj1FEXUqDIXid43REJdicqSSWivb3V3vrCtaHImdAfWh5PZB/55SxYJ/zyjD55Db5+WdHAVPV5S13OI3zmRi7jV3TluzdLMfcqTeeO2WVZK4sTeMmU6lHogzKNYIIGdsdZE8ZOQJbQjTELHz1yaCNGjF9CUxn8Io+FYYN8SfC+whSB6oAENU175tlhrGkdLGqceV283PUlpMLD+ok+8A6zOfy4zP/WGURhSh1VqdfkhK2/n7ClhJ3dOo8inJGQ65Y3/SPyMDm7jjHW3SFvdotBt0ackZQ3Ne7unwFkaM4HL5V146b2XBdUiu7tNL2WG94Q12d+mViNidDeW1yPhgtgsfm51i4Q1i7J45c4N+cos2eatv0MvHXy0uvnnxvfiDJ5a1XKVBTaNB6yKcsA6j+KApINJmMqG1V3lrPMsdLgfvIRJcuotI5/EA4l1b5Nh8bNhEWKfLHdDk6UX5yOgCO8GrEmwpC4JHTq8p84X3pBKxJqxIUkH8kiUeqyLeca6ns8TmvLiVqnCkNHluDPLbD58iC+ery2ZETYhmEU3fKIpEvtWKbLp+x7tlbL2SgPaK23UXqlBe7WsvdyA9mobtZdr0F4ra3/ZhPhaS8QfjcXLOjTXK5o3cbHRW6R5HdeYXlnz6yY0N9qj+XUdmhsVzZu4tvRapHkd15Z+WfOh2oDm/fZozvU5WnOzornWgOZmizTXatBclio3S00MdF5JW1Q/r2Oky9Vb1CaGuiy3SPVaxnrl5nTUxA+p3Jbb0+uxOKrjl1Su3JaOmlgyymqLVD96zXg6rY704bgJ0Y+7OZJ/gOhKRz9I9r/Gx2teGecXdJ4KF3TRhPBGa4S/HHduPdsjvpeITKwOV+14KypPY268xX1jXvRa60Uu27FmnNhuFNDwZFi2ZBVu4vGw8lYMkb75U9DRFd1UdK2n9kyzbzB3+q+5wyvqXK7+6xEnoZuxxj/QzkbIvTYd6tLtfRSTx6pJRbQJj9RfyqO1jkdZtDL6rOJRUQtvvtDgnNLevl/5Jel1e7Z6iS9NHfn/zZwXXGluEultNOWFuXKwJyeZ60UfIz8LaOVXhx8Q1kcOdGR3H8A3vTDevBf9jiFp2kErgVkYxbQzCh+oHy3ZPOGqHXv1chzqU9Zm1vd/7squ3Aknj15y+AxZHDxDem/eFakjSZLZM3RDfc2VcUwevPSpc/fiHPk+Rz6VHfnUmCP9NjryqQFHPpcd+dyYI2YbHflcjyPTmCZJFtPqwviKJMQX1kcPd8UJPijXB++1kH4OZ1RJl/u6ZGo93TR7ykE/+GvpxCHrX+aTTq7osfea61Krq7FLknxp3C35p3DrKLO4jsd6dFE8VCg9KStCh9py8ffdwTtm3v4Ukl+z4CILvJB/7bg18ektW/amZFFZEa+Cwm+2n9E0itL735vYuST//D6slBJP10IdeY8SEj9avOwJyc9pxBClPYYUSh7nxpDd8LzsxQM7oxEn1PY4wVU88ipVbBx/5VJVnNSIG1qLLlSFTP/XkO52Z/1sOi1lyvDFloeYnO3SEFdR6IWqrEvXK2BhjUVwvqJIzWjssQU0K2BzNS14i6kXzrx/Kd8CuE7yWOFFDmKwImcpazpr+eBkseBLE++Bj7rdA9Ypydy8Y6bBlyabrHVGUpIXy25EN2lrSmJ218A6EbKSVhlrlkbLUy9NcrHWaevcj74OozCNI3/AZGcjYifAvkPidBgFAcczuuX8ifOlCEXL0hmb7OqEaeb7vGk7J1VC+0/MO8g3M++Lsy7s+tctWdvdg9ccQtwIX730Xri9p3HgJTk88ozAUQzJNlV1LipEVUXNNVSRmKYuurbTk9W5adv8GdJPR+Ckmz6DxgGNAxoHNA5oHNA4oHFA44DGAY0DGgc0Dmgc0DigcUDjgMYBjQMa59emceTqturtA9Ma9yDKP+q/C/m7/7t4nUQYPaY0Dok/jb7SuHj6yKrbEy2fmSvFt308j+5sZOCP6vmjZnHrQLHx5Do+fvMJoCtAV4CuAF0BugJ0BegK0BWgK0BXgK4AXQG6AnQF6ArQFaArQFeArgBdAboCdAXoCtAVoCtAV4CuAF0Buvo1oasbOqcxZQNtN73dqLEJrefjc8Sm2HT9bFIX+9/3Da3uTj3d3fq/FwDbA3xppkTMniuJjuGYokaoKtrq3BRlU9ZcR+q7uqTUAnxdh2wi0ZqwrxxkqwfkAm0F2gq0FWgr0FagrUBbgbYCbQXaCrQVaCvQVqCtQFuBtgJtBdoKtBXefQQMBxgOMBxgOMBwgOEAwwGGAwwHGA4wHGA4wHCA4QDDAYYDDAcYDjAcYDjAcIDhAMMBhgMMBxgOMJwfhuE0+E6cfl9yqWLYok3NvqgZ+ly0tb4jUkWR+grt6zbV3ygiUf97b4BLAJcALgFcArgEcAngEsAlgEsAlwAuAVwCuARwCeASwCWASwCXAC6Bl9Pg5TSgYkDFgIoBFQMqBlQMqBhQMaBiQMWAigEVAyoGVAyoGFAxoGJAxYCKARUDKgZUDKgYUDGgYkDFgIoBFVMnFfPWX1ryPJYM/gMFvhK3eM4AAA==";

        /// <summary>
        /// The compressed (gzip + base64) biocal template.
        /// </summary>
        public const string DefaultCompressedBiocalTemplates =
            "H4sICIezWFQC/3RtcGZpbGUA7Vfbbts4EP0VIs/LWpREUgRUF9luthsgWQd1gT7zMrSE0JIhUXHy9zuyHSdeN266F6BA6xfTQ4riOXPmDF2+u18GcgddX7fN2zP2Jjkj0NjW1c3i7dkQPWXi7N20vOlaC27ooH82npZ/6iVMr+dXn8rJZljOI6ym5eVv09zoIueZoaZIC5oz76nxqaG5AJs7I6RMoZzgwvLcRnz39NdQN7cEHqAnlBBOYr2EvpzsZsuP0A8hTi8egJhxZU/6qh2CIwYI3NUOmkjahlzMPpC+XjQ69ET3ZA0hjN8XF/twOdltVb6vdNNA6PejKS4rJ48/nqKz59HJ02OTLdo9ZmaYyQqTUTAFp7lniiqmclowndnCe+tFfoD5fWh72GLWjSMdBH1PfNshEiDLuhkiHDEwM1HXDTG6B+QBNtBWOkbomtdDOwEiU0pqCYpyxRymy1tqpOfUgyqgEEWiuDwAMVtB851hkIx7VfiMCpMwFJ8CWmgEIhOZCg/W8MQdYxiPbzcZWbZDrFCGL6mQXDa2Azy9I8uhtwGIxgV3dXwg66oOjxu0uOtJPNevxGMzzo1JJXUcUpqDBqoyIahxnmshLM/5YTHN1zqEdo0Q0hcgPCIgmAc8xxGOo+r6N0Amzyzj7+4xj8i77hy5mX/46SI/XeT7wcBNonOZc8qcSChK0VOVW02VFDm3AlgmDzH80Y5KwrLC2h/PzhLSg20bd6zAc1QUNtNV3ekxThZ6WCD2bmiID/pksX28vPmCvM7rzmPFvw6ZF4mTuUQD0QX6Y84LWtjUUg74MTJVEg7L6rKp9OgOmBq43wz3zkLIEbhPVdth+sbV2rgW06fDvp6eCg5zt6oweW/I5wqTX4/vwGsHGZXgwAewsSfDaje9ee/RtGvXzevJOkGJThkygi0jwURjslG1SoOkqVbAUytVlvGvUBKrrh0WFWnGcsx27MTx7I8z27aQveBKJ1gYYZ7kYVj9z5LJGVNZmmXU5RZdSShBdeHl2IykyRQ2okwd8HPVtrckgI8bioy2tyS2xKLDQvcLCeNsVy+qL00fK+q5Ie8EtIOOTXbV9nVEA9QWWy7y3Z2s/tkPeofgzDqfjrmTIBCPS6kSpqCsSADjmjlgx272aGfbI8XuYVQeJmobBtR6t8SrxsO3ecA/zN1/IGMtjM6tSqmTSUbzQibU2DSlghfYpKRSaaYPWPg9wD0CxkpGl97IOcBiW9UY2Cp4jHz9puU296x9kn3d9XH0wP2mI1ebjfe7niLj5ur6x7s8Tp79D/0L3dQJRrsOAAA=";

        /// <summary>
        /// The compressed (gzip + base64) bipolar sensors template.
        /// </summary>
        public const string DefaultCompressedBipolarSensorsTemplates =
            "H4sICJOzWFQC/3RtcGZpbGUA7Zrfc6IwEMf/Fcb3A+nDPaV0KtqOU3+Nen2PumrmIGESsHp//YXgD4Q41/bQUeFJ2F3WwPfjJllET2vfM1bABWH0sWab9ZoBdMpmhC4ea1E4/2H/rD05aARUMC52Bw7qYR+c58mM+UCNAYE/DFnKhlwcwoLxjTMEERCOQ3mMrL0VdTGh400Aym922QpkihBZezvq4Al42eSJEY2iiQpSVnMbg6ydGf2iJDQsB71EdBrKe4qPmzDHkReOsB948r6GcijOQx1ZOjvqEkr8yD8y9nBPjk/jkDezPhGtcaC2aJCAeZg7NrIOJ6jtBzDDdAruEqa/HTm0jAW11iFwir0B+wD+jr0I4iiN9ThSPZMeo5CJTZ5VWzRd9WXxpzxLCZaY0wbpf47WRI5369yfyae/hUILx7A9OBcaKnUGjDadRVL5FZQaDvvK4WiwcGl0YCFyaLS6r1okpN0ckwnBHhF5IlL5MjxIY4YA5x1Z6vMTHFQgnBmEVus1j0DrBAKxPau8Mh5rHst5TqHtOPrTQsvc9X8qXS+B0m8apd0TSr/plHYvrvRD8UqX4DfdgXlotDaQl7t/Qu6+Ru5DllxFn4c3W9LrJZFfTbuFTO2HdPmZ3bxpFkpQCoZksSygFqTSZCBQnqoaXDsBxZWDVD5NPbhtHEpQEKQy8Z4ee1/CIXVVloeUK8ODuyS0QuF6URgvgftsyqLAg+91iF489jEGP8hTcZw7A0baafawwF6fx/xUfaKCGbELYIRxvD5Pg/k4t7a/nIRUZFxl9eBKvjO0l3eqn+wsV1hcLRYDCpHP5nJi+B4VAw5CRBzyVKQzZ4tFylWtN651LmlwGSD8Ly08u1gIkOPUvHHYZbtsR/LCytv38bYp0SppFhWpvpGkvKcGZXlw2PYKCuVhm/OumlQlIELtCImQF59lI7rNrNuGKtd/bkLLs3JoupdZN1i7/zv9BXWxSsggJQAA";

        /// <summary>
        /// Incoming and outgoing transfer states are kept apart, so the same filename can have a
        /// download and an upload tracked at once.
        /// </summary>
        private readonly IDictionary<string, FileTransitInfo> _incomingFileStates = new ConcurrentDictionary<string, FileTransitInfo>();
        private readonly IDictionary<string, FileTransitInfo> _outgoingFileStates = new ConcurrentDictionary<string, FileTransitInfo>();
        /// <summary>
        /// Holds the download bytes assembled so far for each filename.
        /// </summary>
        private readonly IDictionary<string, byte[]> _fileCache = new ConcurrentDictionary<string, byte[]>();

        /// <summary>
        /// Removes the file from the cache and from both state maps. C# locks are re-entrant, so
        /// RequestFile can call this while it holds the incoming lock without deadlocking.
        /// </summary>
        public void FlushFile(string filename)
        {
            _fileCache.Remove(filename);
            lock (_incomingFileStates)
            {
                _incomingFileStates.Remove(filename);
            }
            lock (_outgoingFileStates)
            {
                _outgoingFileStates.Remove(filename);
            }
        }

        /// <summary>
        /// Accepts only LorvitorPacketFile; any other packet type makes the cast throw. Data is
        /// appended in arrival order, and ChunkNo is recorded but not used to place bytes.
        /// </summary>
        public void AddPacket(LorvitorPacket packet)
        {
            var filePacket = (LorvitorPacketFile)packet;

            byte[] pastChunk;
            if (!_fileCache.TryGetValue(filePacket.Filename, out pastChunk))
            {
                pastChunk = new byte[0];
            }

            // Each chunk allocates a new array holding old and new data. For example, 512 cached
            // bytes plus a 256-byte chunk give a 768-byte array.
            var newChunk = new byte[pastChunk.Length + filePacket.Data.Length];
            Array.Copy(pastChunk, newChunk, pastChunk.Length);
            Array.Copy(filePacket.Data, 0, newChunk, pastChunk.Length, filePacket.Data.Length);

            // The cache is updated before the state lock is taken. GetDownloadedFile still returns
            // nothing until the state below reaches Done.
            _fileCache[filePacket.Filename] = newChunk;

            lock (_incomingFileStates)
            {
                FileTransitInfo transitInfo;
                if (!_incomingFileStates.TryGetValue(filePacket.Filename, out transitInfo))
                {
                    transitInfo = new FileTransitInfo(FileTransitInfo.TransitState.NotStarted);
                }

                // Overwritten on every packet, so it holds the number of the most recent chunk,
                // the terminator included.
                transitInfo.LastProcessedChunkNo = (int)filePacket.ChunkNo;
                // An empty chunk is the end-of-file marker. If chunks 0 to 2 carry data and the
                // terminator arrives as chunk 3, TotalChunkCount becomes 4, which counts the
                // terminator.
                if (filePacket.Data.Length == 0)
                {
                    transitInfo.TotalChunkCount = filePacket.ChunkNo + 1;
                    transitInfo.FileTransitState = FileTransitInfo.TransitState.Done;
                    transitInfo.Result = 0;
                }

                // Stores the entry back, which also covers the case where a new NotStarted entry
                // was created above.
                _incomingFileStates[filePacket.Filename] = transitInfo;
            }
        }

        /// <summary>
        /// Maps an upload acknowledgement to a state: errorCode 0 with isLastChunk gives Done, 0
        /// without it gives Ongoing, and any other code gives Failed. Once Failed, later
        /// acknowledgements are ignored, so the first error code is the one kept.
        /// </summary>
        private void SetPutFileResult(string filename, int errorCode, uint chunkNo, bool isLastChunk)
        {
            lock (_outgoingFileStates)
            {
                FileTransitInfo transitInfo;
                if (_outgoingFileStates.TryGetValue(filename, out transitInfo))
                {
                    if (transitInfo.FileTransitState == FileTransitInfo.TransitState.Failed)
                        return; // only need to catch first failure, all others are probably void since the file is the same
                }
                else
                {
                    transitInfo = new FileTransitInfo(FileTransitInfo.TransitState.Failed); //only used if we can't get a state to update
                }
                // For example, errorCode 0 with isLastChunk false gives Ongoing. Acknowledgements
                // for a filename with no entry still create one here.
                transitInfo.FileTransitState = (errorCode == 0 ? (isLastChunk ? FileTransitInfo.TransitState.Done : FileTransitInfo.TransitState.Ongoing) : FileTransitInfo.TransitState.Failed);
                transitInfo.Result = errorCode;
                transitInfo.LastProcessedChunkNo = (int)chunkNo;
                Logger.DebugFormat("[FILESTATE][setPutFileResult] Putting {0} outgoing state to {1}", filename, transitInfo.FileTransitState);
                _outgoingFileStates[filename] = transitInfo;
            }
        }

        /// <summary>
        /// When no entry exists it returns a fresh NotStarted instance that is not added to the
        /// dictionary.
        /// </summary>
        public FileTransitInfo IncomingFileTransitInfo(string filename)
        {
            FileTransitInfo transitInfo;
            lock (_incomingFileStates)
            {
                if (!_incomingFileStates.TryGetValue(filename, out transitInfo))
                {
                    transitInfo = new FileTransitInfo(FileTransitInfo.TransitState.NotStarted);
                }
            }
            return transitInfo;
        }

        /// <summary>
        /// Same lookup as IncomingFileTransitInfo, but for uploads; a fresh NotStarted result is
        /// likewise not stored.
        /// </summary>
        public FileTransitInfo OutgoingFileTransitInfo(string filename)
        {
            FileTransitInfo transitInfo;
            lock (_outgoingFileStates)
            {
                if (!_outgoingFileStates.TryGetValue(filename, out transitInfo))
                {
                    transitInfo = new FileTransitInfo(FileTransitInfo.TransitState.NotStarted);
                }
            }
            return transitInfo;
        }

        /// <summary>
        /// Resets the outgoing state to Requested, which also clears an earlier Failed state that
        /// would otherwise block SetPutFileResult. It then sends every chunk without waiting for
        /// acknowledgements; those arrive later through FileChunkUploadRequestedResponse. The
        /// return value counts the terminator: 600 bytes go out as chunks 0 and 1 (256 bytes each),
        /// chunk 2 (88 bytes) and empty chunk 3, and the method returns 4. Empty data sends only
        /// the terminator as chunk 0 and returns 1.
        /// </summary>
        public uint UploadFile(byte[] data, string filename, LorvitorOnlineDeviceCommandManager cmdManager)
        {
            uint offset = 0;
            uint chunkNo = 0;

            lock (_outgoingFileStates)
            {
                _outgoingFileStates[filename] = new FileTransitInfo(FileTransitInfo.TransitState.Requested);
            }
            while (offset < data.Length)
            {
                // The last chunk is whatever remains, so only that one can be shorter than
                // MaxChunkLength.
                var chunkSize = (uint)Math.Min(MaxChunkLength, data.Length - offset);
                var chunkData = new byte[chunkSize];
                Array.Copy(data, offset, chunkData, 0, chunkData.Length);

                cmdManager.PutFileChunk(filename, chunkNo++, chunkData);
                offset += chunkSize;
            }

            //send an empty chunkdata to indicate our work is done
            cmdManager.PutFileChunk(filename, chunkNo++, new byte[0]);
            return chunkNo;
        }

        /// <summary>
        /// Done and Failed both count as cache hits, so no new request is sent; FlushFile must be
        /// called first to fetch such a file again. NotStarted, Requested and Ongoing files are
        /// flushed and requested again.
        /// </summary>
        public void RequestFile(LorvitorOnlineDeviceCommandManager cmdManager, string filename)
        {
            lock (_incomingFileStates)
            {
                FileTransitInfo transitInfo;
                if (_incomingFileStates.TryGetValue(filename, out transitInfo))
                {
                    if (transitInfo.FileTransitState == FileTransitInfo.TransitState.Done || transitInfo.FileTransitState == FileTransitInfo.TransitState.Failed)
                    {
                        Logger.DebugFormat("[FILESTATE][requestFile] Got file cache hit ({0}, status: {1})", filename, transitInfo.FileTransitState);
                        return;
                    }
                }

                FlushFile(filename);
                cmdManager.GetFile(filename);
                Logger.DebugFormat("[FILESTATE][requestFile] Putting {0} state to {1}", filename, FileTransitInfo.TransitState.Requested);
                // Written after FlushFile has removed the entry, so the new transfer starts with
                // an empty cache.
                _incomingFileStates[filename] = new FileTransitInfo(FileTransitInfo.TransitState.Requested);
            }
        }

        /// <summary>
        /// Returns null unless the file is in state Done and has cached bytes.
        /// </summary>
        public byte[] GetDownloadedFile(string filename)
        {
            byte[] data = null;
            lock (_incomingFileStates)
            {
                FileTransitInfo transitInfo;
                if (_incomingFileStates.TryGetValue(filename, out transitInfo))
                {
                    if (transitInfo.FileTransitState == FileTransitInfo.TransitState.Done)
                    {
                        _fileCache.TryGetValue(filename, out data);
                    }
                }
            }
            return data;
        }

        /// <summary>
        /// Handler for upload acknowledgements; it forwards the event fields to SetPutFileResult.
        /// </summary>
        public void FileChunkUploadRequestedResponse(object sender, FileChunkUploadRequestEventArgs e)
        {
            SetPutFileResult(e.Filename, e.Result, e.ChunkNo, e.IsLastChunk);
        }

        /// <summary>
        /// Only Result -1 is handled; a successful download is marked Done later by the empty chunk
        /// in AddPacket. If no incoming entry exists, the Failed state is set on an instance that
        /// is not stored.
        /// </summary>
        public void FileDownloadRequestedResponse(object sender, FileDownloadRequestEventArgs e)
        {
            if (e.Result == -1)
            {
                IncomingFileTransitInfo(e.Filename).FileTransitState = FileTransitInfo.TransitState.Failed;
            }
        }
    }
}
