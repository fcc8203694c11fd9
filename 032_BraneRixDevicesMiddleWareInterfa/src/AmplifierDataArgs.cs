/*
 * Carries one native data block from the middleware to subscribers: Amplifier's data callback
 * builds one per block and raises its Data event with it, and the values set in the constructor
 * never change afterwards.
 */
using System;

using BraneRix.ComponentModel;

namespace BraneRix.Devices.MiddleWareInterface
{
    /// <summary>
    /// Holds Datablock data along with Amplifier events
    /// </summary>
    public class AmplifierDataArgs : EventArgs
    {
        int _blockID;
        IntPtr _dataBuffer;
        uint _byteSize;
        IntPtr _ptr;

        /// <summary>
        /// The pointers are stored as given, so this object neither copies nor frees the memory
        /// they refer to.
        /// </summary>
        public AmplifierDataArgs(int blockID, IntPtr dataBuffer, uint byteSize, IntPtr ptr)
        {
            this._blockID = blockID;
            this._dataBuffer = dataBuffer;
            this._byteSize = byteSize;
            this._ptr = ptr;


        }

        public int BlockID
        {
            get { return this._blockID; }
        }

        public IntPtr DataBuffer
        {
            get { return this._dataBuffer; }
        }

        public uint ByteSize
        {
            get { return this._byteSize; }
        }

        public IntPtr Ptr
        {
            get { return this._ptr; }
        }

}
}
