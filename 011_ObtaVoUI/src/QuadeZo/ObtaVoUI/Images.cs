using System.Drawing;

namespace QuadeZo.ObtaVoUI
{
    /// <summary>
    /// The device images the UI plugin asks for (no image came with the part): each a blank placeholder of its size.
    /// </summary>
    internal static class Images
    {
        internal enum Item { LifelinesNeuroR40MontageLarger, LifelinesNeuroR40MontageLarge, LifelinesNeuroR40MontageSmall }

        internal static Image Get(Item item)
        {
            int size = item == Item.LifelinesNeuroR40MontageLarger ? 128 : item == Item.LifelinesNeuroR40MontageLarge ? 48 : 16;
            return new Bitmap(size, size);
        }
    }
}
