/*
 * Package for the login challenge: Challenge returns the whole payload, and ToString reports only
 * the package Size.
 */
namespace BraneRix.DataEngine.DeviceSupport
{
    public class LoginChallengePackage : DataPackage
    {
        public LoginChallengePackage()
            : base()
        {
        }

        public byte[] Challenge { get { return this.Payload; } }

        public override string ToString()
        {
            return string.Format("Login Challenge: Size={0:D}", this.Size);
        }

        public static DataPackage CreatePackage()
        {
            return new LoginChallengePackage();
        }
    }
}
