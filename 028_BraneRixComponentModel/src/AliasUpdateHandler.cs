/*
 * Handler signature for the AliasUpdated event, carrying AliasEventArgs.
 */
namespace BraneRix.ComponentModel
{
    public delegate void AliasUpdateHandler(object sender, AliasEventArgs e);
}
