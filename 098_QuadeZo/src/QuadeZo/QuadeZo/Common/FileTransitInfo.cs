/*
 * Tracks one file transfer: its state, an integer result, the total chunk count and the last
 * processed chunk number, all set by callers.
 */
namespace QuadeZo.QuadeZo.Common
{
    public class FileTransitInfo
    {
        public enum TransitState { Requested, Done, Failed, NotStarted, Ongoing }
        private int mResult;
        private TransitState mFileTransitState;
        public uint TotalChunkCount;
        /// <summary>
        /// Starts at -1, so no chunk counts as processed yet.
        /// </summary>
        public int LastProcessedChunkNo = -1;

        public FileTransitInfo(TransitState fileTransitState)
        {
            FileTransitState = fileTransitState;
            // Result starts at -1 whatever the initial state; only callers change it afterwards.
            Result = -1;
        }       

        public int Result
        {
            get
            {
                return mResult;
            }

            set
            {
                mResult = value;
            }
        }

        public TransitState FileTransitState
        {
            get
            {
                return mFileTransitState;
            }

            set
            {
                mFileTransitState = value;
            }
        }
    }
}
