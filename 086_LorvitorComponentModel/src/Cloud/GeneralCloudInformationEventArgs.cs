/*
 * Carries a free-form cloud notice with a severity and text; the static factories fix the severity
 * so callers pass only the message.
 */
namespace Lorvitor.ComponentModel.Cloud
{
    public class GeneralCloudInformationEventArgs : ICloudInformationEventArgs
    {
        public CloudInformationType Type { get; }

        public string Text { get; }

        /// <summary>
        /// Public, so callers can also pair any CloudInformationType with any text directly.
        /// </summary>
        public GeneralCloudInformationEventArgs(CloudInformationType type, string text)
        {
            Type = type;
            Text = text;
        }

        public static GeneralCloudInformationEventArgs Error(string text)
        {
            return new GeneralCloudInformationEventArgs(CloudInformationType.Error, text);
        }

        public static GeneralCloudInformationEventArgs Success(string text)
        {
            return new GeneralCloudInformationEventArgs(CloudInformationType.Success, text);
        }
        public static GeneralCloudInformationEventArgs Information(string text)
        {
            return new GeneralCloudInformationEventArgs(CloudInformationType.Information, text);
        }

        public static GeneralCloudInformationEventArgs Warning(string text)
        {
            return new GeneralCloudInformationEventArgs(CloudInformationType.Warning, text);
        }
    }
}
