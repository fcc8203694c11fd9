/*
 * Builds and parses the PIN challenge-response command. CalculateChallengeResponse hashes the
 * challenge followed by the UTF-8 PIN with SHA-256. The 32-byte digest is passed to the byte-array
 * constructor and written unchanged as the payload.
 */
using System;
using System.Security.Cryptography;
using System.Text;


namespace BraneRix.DataEngine.DeviceSupport.Common.Packets.Commands
{
    public class LorvitorPacketCommandPinChallengeResponse : LorvitorPacketCommand
    {

        const int ChallengeResponseSize = 32;
        private const uint CommandPayloadBaseSize = ChallengeResponseSize;
        public const uint PacketPayloadSize = 2 + CommandPayloadBaseSize;

        private readonly byte[] _challengeResponse;

        public byte[] ChallengeResponse
        {
            get { return _challengeResponse; }
        }

        public LorvitorPacketCommandPinChallengeResponse(LorvitorRawDataContainer data)
            : base(data)
        {
            // Reads a fixed 32 bytes; Read throws an IOException when fewer remain in the
            // container.
            _challengeResponse = new byte[ChallengeResponseSize];
            data.Read(_challengeResponse, 0, _challengeResponse.Length);
        }

        /// <summary>
        /// The payload size is taken from the array length, which is 32 for a SHA-256 digest.
        /// </summary>
        public LorvitorPacketCommandPinChallengeResponse(byte[] challengeResponse)
            : base(LorvitorPacketCommand.COMMAND_PIN_CHALLENGE_RESPONSE, (uint)challengeResponse.Length)
        {
            _challengeResponse = challengeResponse;
        }

        public override byte[] GetSerializedPacket()
        {
            LorvitorRawDataContainer data = this.CreateSerializedData();

            data.WriteBytes(_challengeResponse);

            return data.GeneratePacket();
        }

        public static byte[] CalculateChallengeResponse(byte[] challenge, string pin)
        {

            byte[] pinBytes = Encoding.UTF8.GetBytes(pin);

            // The buffer holds the challenge and then the PIN bytes; a 16-byte challenge with PIN
            // "1234" gives 20 bytes to hash.
            byte[] buf = new byte[challenge.Length + pinBytes.Length];
            int pos = 0;

            System.Array.Copy(challenge, 0, buf, pos, challenge.Length);
            pos += challenge.Length;
            System.Array.Copy(pinBytes, 0, buf, pos, pinBytes.Length);

            byte[] challengeResponse = null;
            using (SHA256 mySHA256 = SHA256.Create())
            {
                // The digest is 32 bytes whatever the input length.
                challengeResponse = mySHA256.ComputeHash(buf);
            }

            return challengeResponse;
        }
    }
}
