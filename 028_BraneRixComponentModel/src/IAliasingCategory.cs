/*
 * A contract for a set of aliases identified by an ID. Each alias is keyed by a source type and an
 * AliasTypes value and can be added, removed or found, and the AliasUpdated event reports changes.
 */
namespace BraneRix.ComponentModel
{
    public interface IAliasingCategory
    {
        event AliasUpdateHandler AliasUpdated;
        string ID { get; }
        Alias[] Aliases { get; }
        Alias AddAlias(string sourceType, string newLabel, string newType, AliasTypes aliasType);
        Alias AddAlias(string sourceType, string newLabel, string newType, string location, AliasTypes aliasType);
        void AddAlias(Alias alias);
        bool RemoveAlias(string sourceType, AliasTypes aliasType);
        bool RemoveAlias(Alias alias);
        void RemoveAlias(int index);
        Alias Find(string sourceType, AliasTypes aliasType);
    }
}
