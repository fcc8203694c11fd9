/// <summary>
/// Adapts an AllowedPlugin to the database interface. Its schema uses a different table name from
/// AllowedPlugin's own schema.
/// </summary>
internal sealed class AllowedPluginRecord : BraneRix.ComponentModel.IDbSerializable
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

    BraneRix.ComponentModel.DbSchema BraneRix.ComponentModel.IDbSerializable.GetSchema()         {
            BraneRix.ComponentModel.DbSchema schema = new BraneRix.ComponentModel.DbSchema(StringDecoder.ResolveString(-1565764166), StringDecoder.ResolveString(-1565764691));
            schema.AddField(StringDecoder.ResolveString(-1565764193), BraneRix.ComponentModel.FieldType.String, true);
            schema.AddField(StringDecoder.ResolveString(-1565764206), BraneRix.ComponentModel.FieldType.String);
            return schema;
        }

    void BraneRix.ComponentModel.IDbSerializable.WriteTo(BraneRix.ComponentModel.Record record)
        {
            ((BraneRix.ComponentModel.IDbSerializable)m_allowedPlugin).WriteTo(record);
        }

    /// <summary>
    /// Replaces the wrapped plugin rather than filling the old one, so any reference returned
    /// earlier by GetPlugin is left unchanged.
    /// </summary>
    void BraneRix.ComponentModel.IDbSerializable.ReadFrom(BraneRix.ComponentModel.Record record)
       {
            m_allowedPlugin = new BraneRix.Licensing.AllowedPlugin();
            ((BraneRix.ComponentModel.IDbSerializable)m_allowedPlugin).ReadFrom(record);
        }

	private BraneRix.Licensing.AllowedPlugin m_allowedPlugin;
}
