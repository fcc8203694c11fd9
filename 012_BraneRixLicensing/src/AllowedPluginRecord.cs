/// <summary>
/// Adapts an AllowedPlugin to the IDbSerializable contract by holding one instance and forwarding
/// WriteTo and ReadFrom to it, while building its own schema. That schema uses the same two Text
/// field names that AllowedPlugin writes, the first flagged true, but its second name argument
/// differs and it registers no HasMany for properties. ReadFrom swaps in a fresh plugin before
/// loading, so an instance obtained earlier from GetPlugin is not updated.
/// </summary>
internal sealed class AllowedPluginRecord : Lorvitor.ComponentModel.IDbSerializable
{
    public AllowedPluginRecord(BraneRix.Licensing.AllowedPlugin allowedPlugin)
    {
            this.m_allowedPlugin = allowedPlugin;
        }

    public AllowedPluginRecord()
        {
            this.m_allowedPlugin = new BraneRix.Licensing.AllowedPlugin();
        }

    public BraneRix.Licensing.AllowedPlugin GetPlugin()         {
            return m_allowedPlugin;
        }

    Lorvitor.ComponentModel.DbSchema Lorvitor.ComponentModel.IDbSerializable.GetSchema()         {
            Lorvitor.ComponentModel.DbSchema schema = new Lorvitor.ComponentModel.DbSchema(StringDecoder.ResolveString(-1565764166), StringDecoder.ResolveString(-1565764691));
            schema.AddField(StringDecoder.ResolveString(-1565764193), Lorvitor.ComponentModel.FieldType.Text, true);
            schema.AddField(StringDecoder.ResolveString(-1565764206), Lorvitor.ComponentModel.FieldType.Text);
            return schema;
        }

    void Lorvitor.ComponentModel.IDbSerializable.WriteTo(Lorvitor.ComponentModel.Record record)
        {
            ((Lorvitor.ComponentModel.IDbSerializable)m_allowedPlugin).WriteTo(record);
        }

    void Lorvitor.ComponentModel.IDbSerializable.ReadFrom(Lorvitor.ComponentModel.Record record)
       {
            m_allowedPlugin = new BraneRix.Licensing.AllowedPlugin();
            ((Lorvitor.ComponentModel.IDbSerializable)m_allowedPlugin).ReadFrom(record);
        }

	private BraneRix.Licensing.AllowedPlugin m_allowedPlugin;
}
