/*
 * Settable sheet ID, Right flag and split size, with a parameterless constructor so serializers
 * can create it.
 */
using System.Xml.Serialization;
using Lorvitor.ComponentModel;
using Newtonsoft.Json;

namespace Lorvitor.ApplicationModel
{
    public class SheetLink
    {
        public string SheetId { get; set; }
        public bool Right { get; set; }
        public float SplitSizeInPercents { get; set; }

        public SheetLink()
        {
        }
    }
}
