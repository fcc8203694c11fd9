/*
 * Checks that an aliasing category loaded from XML takes its ID and keeps only the items that have
 * a source. It also checks that AddAlias returns the alias already held for a repeated source and
 * kind, but adds a new alias when only the kind differs.
 */
using System.Xml;
using BraneRix.ComponentModel;
using BraneRix.DataEngine.Aliasing;
using Xunit;

namespace Tests
{
    public class AliasingTests
    {
        [Fact]
        public void Category_loads_its_id_and_items_and_keeps_one_alias_per_source_and_kind()
        {
            var doc = new XmlDocument();
            // The second item has no SourceType, and the single alias asserted below shows it is
            // not loaded.
            doc.LoadXml("<Category><ID>EDF</ID>"
                      + "<Item><SourceType>EEG C3-A2</SourceType><Label>C3</Label><Type>EEG</Type><AliasType>Signal</AliasType></Item>"
                      + "<Item><Label>no source</Label></Item></Category>");
            var category = new AliasingCategory(string.Empty);
            ((IPersistsXML)category).Load(doc.DocumentElement);

            Assert.Equal("EDF", category.ID);
            var loaded = Assert.Single(category.Aliases);
            // the one held is kept
            Assert.Same(loaded, category.AddAlias("EEG C3-A2", "other", "EOG", AliasTypes.Signal));
            Assert.NotSame(loaded, category.AddAlias("EEG C3-A2", "C3 marker", "EEG", AliasTypes.Marker));
            Assert.Equal(2, category.Aliases.Length);
        }
    }
}
