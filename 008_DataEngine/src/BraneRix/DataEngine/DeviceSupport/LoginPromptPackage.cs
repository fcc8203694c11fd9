/*
 * Package carrying the login prompt; each access to Prompt reads it again through the base
 * GetString with arguments 0 and 5.
 */
using System.Text;

namespace BraneRix.DataEngine.DeviceSupport
{
    public class LoginPromptPackage : DataPackage
    {
        public LoginPromptPackage()
            : base()
        {
        }

        public string Prompt { get { return this.GetString(0,5); } }

        public override string ToString()
        {
            return string.Format("Login Prompt: Prompt={0}", this.Prompt);
        }

        public static DataPackage CreatePackage()
        {
            return new LoginPromptPackage();
        }
    }
}
