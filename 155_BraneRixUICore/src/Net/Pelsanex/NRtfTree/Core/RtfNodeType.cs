/*
 * Kinds of node in a parsed RTF tree.
 */
namespace Net.Pelsanex.NRtfTree.Core
{
    public enum RtfNodeType
    {
        Root,
        Keyword,
        Control,
        Text,
        Group,
        None,
    }
}
