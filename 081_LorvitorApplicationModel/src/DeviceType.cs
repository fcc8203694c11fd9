using System.Drawing;

namespace Lorvitor.ApplicationModel
{
    /// <summary>
    /// Used to represent a device type in combobox lists
    /// </summary>
    public class DeviceType
    {
        /// <summary>
        /// Used as a combobox item, so ToString supplies the text that is shown.
        /// </summary>
        public string DeviceId { get; set; }
        public string Name { get; set; }
        public Image Image { get; set; }
        public string Description { get; set; }


        public override string ToString()
        {
            return Name;
        }
    }
}
