/*
 * Kinds of token read from an RTF stream.
 */
namespace Net.Pelsanex.NRtfTree.Core
{
    public enum RtfTokenType
    {
        None,
        Keyword,
        Control,
        Text,
        Eof,
        GroupStart,
        GroupEnd,
    }
}
