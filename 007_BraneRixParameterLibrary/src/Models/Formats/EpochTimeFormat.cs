/*
 * Output format registered for DateTime results under its own identifier, label and description.
 * Values pass through the inherited FormatValue unchanged.
 */
using BraneRix.CommonStrings;

namespace BraneRix.ParameterLibrary.Models.Formats
{
    public class EpochTimeFormat : MethodFormat
    {
        public EpochTimeFormat()
            : base(uid: "5DBC1745-DB35-413C-BE03-95D3E1A16967", 
                    label: Strings.FormatLabelEpochTime, 
                    baseDescription: Strings.FormatEpochTime, 
                    outputType: MethodOutputType.DateTime) {}

        public override string FormatValueAsString(MethodArguments args, object value)
        {
            return null;
        }
    }
}
