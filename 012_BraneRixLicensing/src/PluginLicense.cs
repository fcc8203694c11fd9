/// <summary>
/// A License whose InvokePlugin forwards both strings to the IPluginInvoker given at construction;
/// the parameterless form stores null as the invoker. LicenseKey resolves a fixed id through
/// StringDecoder, and Dispose does nothing.
/// </summary>
internal sealed class PluginLicense : System.ComponentModel.License
{
    // Design-time licence of BasicLicenseProvider: no invoker.
    public PluginLicense() : this(null) { }

    public PluginLicense(IPluginInvoker invoker)         {
            this.m_callbackHandler = invoker;
        }

    public BraneRix.Licensing.PluginProperty InvokePlugin(string p0, string p1)
        {
            return this.m_callbackHandler.Invoke(p0, p1);
        }

    public override void Dispose()
    {
        }

    public override string LicenseKey
        {
            get
            {
                return StringDecoder.ResolveString(-1565764278);
            }
        }

    private IPluginInvoker m_callbackHandler;
}
