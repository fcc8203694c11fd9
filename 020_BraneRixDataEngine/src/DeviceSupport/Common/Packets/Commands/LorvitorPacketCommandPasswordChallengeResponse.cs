/*
 * Builds and parses the password challenge-response command and computes its 32-byte response.
 * CalculatePasswordChallengeResponse hashes the challenge together with the username and password.
 * The byte-array constructor wraps the result in a command, and serialization writes it unchanged
 * as the payload.
 */
using System;
using System.Security.Cryptography;
using System.Text;


namespace BraneRix.DataEngine.DeviceSupport.Common.Packets.Commands
{
    public class LorvitorPacketCommandPasswordChallengeResponse : LorvitorPacketCommand
    {
        const int ChallengeResponseSize = 32;
        private const uint CommandPayloadBaseSize = ChallengeResponseSize;
        public const uint PacketPayloadSize = 2 + CommandPayloadBaseSize;

        private readonly byte[] _challengeResponse;

        public byte[] ChallengeResponse
        {
            get { return _challengeResponse; }
        }

        public LorvitorPacketCommandPasswordChallengeResponse(LorvitorRawDataContainer data)
            : base(data)
        {
            // Parsing always takes 32 bytes, and Read throws an IOException if fewer remain.
            _challengeResponse = new byte[ChallengeResponseSize];
            data.Read(_challengeResponse, 0, _challengeResponse.Length);
        }

        /// <summary>
        /// The payload size follows the array length; a SHA-256 result gives the 32 bytes that the
        /// parsing constructor expects.
        /// </summary>
        public LorvitorPacketCommandPasswordChallengeResponse(byte[] challengeResponse)
            : base(COMMAND_PASSWORD_CHALLENGE_RESPONSE, (uint)challengeResponse.Length)
        {
            _challengeResponse = challengeResponse;
        }

        public override byte[] GetSerializedPacket()
        {
            LorvitorRawDataContainer data = this.CreateSerializedData();
            data.WriteBytes(_challengeResponse);
            return data.GeneratePacket();
        }

        public static byte[] CalculatePasswordChallengeResponse(byte[] challenge, string username, byte[] password)
        {
            byte[] usernameBytes = Encoding.UTF8.GetBytes(username);

            // Concatenates the challenge, the UTF-8 username and the password in that order. For
            // example, a 16-byte challenge, the username "ab" and a 4-byte password give a 22-byte
            // buffer.
            byte[] buf = new byte[challenge.Length + usernameBytes.Length + password.Length];
            int pos = 0;

            System.Array.Copy(challenge, 0, buf, pos, challenge.Length);
            pos += challenge.Length;
            System.Array.Copy(usernameBytes, 0, buf, pos, usernameBytes.Length);
            pos += usernameBytes.Length;
            System.Array.Copy(password, 0, buf, pos, password.Length);


            byte[] challengeResponse = null;
            using (SHA256 mySHA256 = SHA256.Create())
            {
                // SHA-256 always yields 32 bytes, which matches ChallengeResponseSize.
                challengeResponse = mySHA256.ComputeHash(buf);
            }

            return challengeResponse;
        }
    }
}
