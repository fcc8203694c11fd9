/*
 * Paragraph alignments used when building RTF text.
 */
namespace Net.Pelsanex.NRtfTree.Util
{
    public enum TextAlignment
    {
        Left,
        Right,
        Centered,
        Justified
    }
}
