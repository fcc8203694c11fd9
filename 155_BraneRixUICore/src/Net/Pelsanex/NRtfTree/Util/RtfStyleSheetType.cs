/*
 * Style scopes that an RTF style sheet entry can apply to.
 */
namespace Net.Pelsanex.NRtfTree.Util
{
    public enum RtfStyleSheetType
    {
        None,
        Character,
        Paragraph,
        Section,
        Table,
    }
}
