/*
 * Abstract base of the EDF signal read responses: each subclass passes the width of one signal
 * field, checks the packet length against it and stores its parsed Descriptor in Data, which stays
 * null when parsing is skipped.
 */
using QuadeZo.ObtaVo.Models;

namespace QuadeZo.ObtaVo.Models.Responses
{
    public abstract class EdfSignalsDescriptorReadResponse : ReadResponsePacket
    {
        /// <summary>
        /// Width of one field in characters, as given by the subclass constructor.
        /// </summary>
        protected int ElementSize;
        private Descriptor _data;

        public EdfSignalsDescriptorReadResponse(int elementSize)
        {
            this.ElementSize = elementSize;
            this.Description = nameof(EdfSignalsDescriptorReadResponse);
        }

        public EdfSignalsDescriptorReadResponse(ReadResponsePacket packet, int elementSize) : base(packet)
        {
            this.ElementSize = elementSize;
            this.Description = nameof(EdfSignalsDescriptorReadResponse);
        }

        public Descriptor Data { get => _data; set => _data = value; }


    }
}
