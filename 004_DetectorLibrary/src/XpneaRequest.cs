/*
 * Pairs an XpneaInput with a primary flag, both fixed at construction and read back through the
 * two getters.
 */
using BraneRix.DetectorLibrary.Components;

internal sealed class XpneaRequest
{
    private XpneaInput m_input;
    private bool m_isPrimary;

    public XpneaRequest(XpneaInput input, bool isPrimary)
    {
        this.m_input = input;
        this.m_isPrimary = isPrimary;
    }

    public XpneaInput GetInput()
    {
        return m_input;
    }

    public bool GetIsPrimaryFlag()
    {
        return m_isPrimary;
    }
}
